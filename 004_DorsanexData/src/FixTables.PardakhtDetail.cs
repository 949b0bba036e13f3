/*
 * Brings the PardakhtDetail schema up to date by running a fixed sequence of SQL statements
 * through ExecuteCommand. The statements add the bank-detail and ArticleTypeCode columns, widen
 * two columns, and then redefine the insert procedure and the view to use them. The column changes
 * run first because the procedure and view refer to those columns.
 */
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {

        private void PardakhtDetail()
        {
            // Adds the four bank-detail columns as nullable, so existing rows need no values.
            string Sql = @"ALTER TABLE dbo.PardakhtDetail ADD
	ShebaNo nvarchar(50) NULL,
	OwnerName nvarchar(250) NULL,
	AccountNo nvarchar(50) NULL,
	CardNo nvarchar(50) NULL";
            ExecuteCommand(Sql);
            Sql = @"ALTER TABLE dbo.PardakhtDetail ADD OwnerName nvarchar(250) NULL";
            ExecuteCommand(Sql);
            // decimal(26, 8) gives eight decimal places for foreign-currency amounts, while the
            // procedure's @Price stays decimal(18, 0).
            Sql = @"ALTER TABLE dbo.PardakhtDetail ALTER COLUMN CurrencyPrice decimal(26, 8)";
            ExecuteCommand(Sql);
            // Targets the ArgessBkp schema, not dbo, so the description width also changes in that
            // copy of the table.
            Sql = @"ALTER TABLE ArgessBkp.PardakhtDetail ALTER COLUMN [pDescription] nvarchar(500)";
            ExecuteCommand(Sql);
            // NOT NULL with DEFAULT 0 fills every existing row with 0, so the column can be added
            // to a populated table.
            Sql = @"ALTER TABLE PardakhtDetail ADD ArticleTypeCode int NOT NULL CONSTRAINT DF_PardakhtDetail_ArticleTypeCode DEFAULT 0";
            ExecuteCommand(Sql);
            // The procedure creates the row key itself with NEWID() and returns it through the
            // final SELECT. @ArticleTypeCode defaults to 0, so calls that leave it out still
            // succeed.
            Sql = @"ALTER PROCEDURE [dbo].[usp_PardakhtDetailInsert]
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
            ExecuteCommand(Sql);
            // LEFT joins keep detail rows that have no matching account, sub-detail or currency.
            // ISNULL turns missing names into empty text, so an account named A with no
            // sub-details gives CustName "A //  //  // ".
            Sql = @"ALTER VIEW [dbo].[View_PardakhtDetail]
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
            ExecuteCommand(Sql);
        }
    }
}
