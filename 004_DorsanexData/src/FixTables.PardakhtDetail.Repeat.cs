/*
 * Sends a fixed sequence of schema statements for the PardakhtDetail table, each through
 * ExecuteCommand: column additions and widenings first, then the insert procedure and view that
 * use those columns. The order matters because the procedure and view text name ShebaNo,
 * OwnerName, AccountNo, CardNo and ArticleTypeCode, which must already exist.
 */
using Dorsanex.Data;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void PardakhtDetail()
        {
            // The four bank columns are nullable, so existing rows need no values when they are
            // added.
            string query = @"ALTER TABLE dbo.PardakhtDetail ADD
	ShebaNo nvarchar(50) NULL,
	OwnerName nvarchar(250) NULL,
	AccountNo nvarchar(50) NULL,
	CardNo nvarchar(50) NULL";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.PardakhtDetail ADD OwnerName nvarchar(250) NULL";
            ExecuteCommand(query);

            // decimal(26, 8) allows 18 digits before the point and 8 after, matching
            // @CurrencyPrice in the procedure below.
            query = @"ALTER TABLE dbo.PardakhtDetail ALTER COLUMN CurrencyPrice decimal(26, 8)";
            ExecuteCommand(query);

            query = @"ALTER TABLE ArgessBkp.PardakhtDetail ALTER COLUMN [pDescription] nvarchar(500)";
            ExecuteCommand(query);

            // The named default lets a NOT NULL column be added to a table with rows, giving each
            // row 0; the procedure's default of 0 does the same for callers that omit
            // @ArticleTypeCode.
            query = @"ALTER TABLE PardakhtDetail ADD ArticleTypeCode int NOT NULL CONSTRAINT DF_PardakhtDetail_ArticleTypeCode DEFAULT 0";
            ExecuteCommand(query);

            // The procedure creates the key with NEWID and returns it as a one-row result named
            // GPardakhtDetailID.
            query = @"ALTER PROCEDURE [dbo].[usp_PardakhtDetailInsert]
(
	@GPardakhtID uniqueidentifier,
	@GAccID uniqueidentifier,
	@GTafzilID uniqueidentifier,
	@GTafzilID5 uniqueidentifier,
	@GTafzilID6 uniqueidentifier,
	@Price decimal(18, 0),
	@GCurrencyTypeID uniqueidentifier,
	@CurrencyPrice decimal(26, 8),
	@CurrencyRate money,
	@pDescription nvarchar(500),
	@GCompanyID uniqueidentifier,
    @ShebaNo nvarchar(50),
    @OwnerName nvarchar(250),
	@AccountNo nvarchar(50),
	@CardNo nvarchar(50),
    @ArticleTypeCode int = 0
)
AS
SET NOCOUNT ON
Declare @GPardakhtDetailID uniqueidentifier
Set @GPardakhtDetailID = NEWID()
INSERT INTO [PardakhtDetail] (
	[GPardakhtDetailID],
	[GPardakhtID],
	[GAccID],
	[GTafzilID],
	[GTafzilID5],
	[GTafzilID6],
	[Price],
	[GCurrencyTypeID],
	[CurrencyPrice],
	[CurrencyRate],
	[pDescription],
	[GCompanyID],
    [ShebaNo],
    [OwnerName],
	[AccountNo],
	[CardNo],
    [ArticleTypeCode]
) VALUES (
	@GPardakhtDetailID,
	@GPardakhtID,
	@GAccID,
	@GTafzilID,
	@GTafzilID5,
	@GTafzilID6,
	@Price,
	@GCurrencyTypeID,
	@CurrencyPrice,
	@CurrencyRate,
	@pDescription,
	@GCompanyID,
    @ShebaNo,
    @OwnerName,
	@AccountNo,
	@CardNo,
    @ArticleTypeCode
)
SELECT @GPardakhtDetailID AS GPardakhtDetailID";
            ExecuteCommand(query);

            // LEFT OUTER joins keep rows whose account, currency or sub-details are missing;
            // ISNULL turns each missing name into an empty string, so a row with only AccName X
            // yields 'X //  //  // '.
            query = @"ALTER VIEW [dbo].[View_PardakhtDetail]
AS
SELECT Pd.PardakhtDetailID, Pd.GPardakhtDetailID, Pd.GPardakhtID, Pd.GAccID, Pd.GTafzilID, Pd.GTafzilID5, Pd.GTafzilID6, Pd.Price,
	Pd.GCurrencyTypeID, Pd.CurrencyPrice, Pd.CurrencyRate, ISNULL(dbo.tblCoding.AccName, '') + ' // ' + ISNULL(Sdtl4.SubDetailName, '')
    + ' // ' + ISNULL(Sdtl5.SubDetailName, '') + ' // ' + ISNULL(Sdtl6.SubDetailName, '') AS CustName, Sdtl5.GSubDetailID,
    Sdtl4.SubDetailName, Sdtl4.SubDetailCode, Sdtl5.SubDetailName AS SubDetailName5, Sdtl5.SubDetailCode AS SubDetailCode5,
	Sdtl6.SubDetailName AS SubDetailName6, Sdtl6.SubDetailCode AS SubDetailCode6, dbo.tblCoding.AccCode, dbo.tblCoding.AccName,
	CT.CurrencyTypeName, Pd.pDescription, Pd.GCompanyID, Pd.CardNo, Pd.AccountNo, Pd.ShebaNo, Pd.OwnerName, Pd.ArticleTypeCode
FROM dbo.PardakhtDetail AS Pd LEFT OUTER JOIN
    dbo.CurrencyType AS CT ON Pd.GCurrencyTypeID = CT.GCurrencyTypeID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl5 ON Sdtl5.GSubDetailID = Pd.GTafzilID5 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Pd.GTafzilID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Pd.GTafzilID = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding ON Pd.GAccID = dbo.tblCoding.GAccID";
            ExecuteCommand(query);
        }
    }
}
