/*
 * Upgrades the customer gift card schema in a fixed order. It first adds a status code and a
 * serial number to each card, then redefines the card insert, select and update procedures so they
 * carry those two values. A separate step creates and seeds the status lookup table that the
 * select procedures join to. Each SQL statement is passed to ExecuteCommand on its own, and the
 * whole sequence is meant to run once against a database that does not yet have these columns or
 * the table.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs the table change before the procedure changes, because every procedure body below
        /// names GiftStatusCode or GiftSerialNo and would not compile against the table without
        /// them.
        /// </summary>
        private void CustomerGiftCard()
        {
            // Because the new status column is NOT NULL with a default, existing rows are filled
            // with 1, which matches the first code seeded by GiftStatus; existing rows get NULL
            // for GiftSerialNo. A second run raises an error because the columns already exist.
            string sql = @"ALTER TABLE dbo.CustomerGiftCard ADD GiftStatusCode int NOT NULL CONSTRAINT DF_CustomerGiftCard_GiftStatusCode DEFAULT 1,
GiftSerialNo nvarchar(100) NULL";
            ExecuteCommand(sql);

            // Generates the key on the server with NEWID and returns it as a one-row, one-column
            // result. SET NOCOUNT ON keeps the insert's row count message out of the results, so a
            // caller reading the first result gets the new id.
            sql = @"ALTER PROCEDURE [dbo].[usp_CustomerGiftCardInsert] (
    @GCustomerID uniqueidentifier,
    @GiftCardNo nvarchar(50),
    @GEshterakTypeId uniqueidentifier,
    @AwardRemainCount int,
    @AwardUnitPrice decimal(18, 0),
    @ExpireDate nvarchar(10),
    @ExpireTime nvarchar(5),
    @GCreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @GiftStatusCode int,
    @GiftSerialNo nvarchar(100)
)
AS
SET NOCOUNT ON
DECLARE @CustomerGiftCardID uniqueidentifier
SET @CustomerGiftCardID = NEWID()
INSERT INTO [CustomerGiftCard] (
    [CustomerGiftCardID],
    [GCustomerID],
    [GiftCardNo],
    [GEshterakTypeId],
    [AwardRemainCount],
    [AwardUnitPrice],
    [ExpireDate],
    [ExpireTime],
    [GCreatedBy],
    [CreatedDate],
    [GLastUpdatedBy],
    [LastUpdatedDate],
    [GiftStatusCode],
    [GiftSerialNo]
) VALUES (
    @CustomerGiftCardID,
    @GCustomerID,
    @GiftCardNo,
    @GEshterakTypeId,
    @AwardRemainCount,
    @AwardUnitPrice,
    @ExpireDate,
    @ExpireTime,
    @GCreatedBy,
    @CreatedDate,
    @GLastUpdatedBy,
    @LastUpdatedDate,
    @GiftStatusCode,
    @GiftSerialNo
)
SELECT @CustomerGiftCardID AS CustomerGiftCardID";
            ExecuteCommand(sql);

            // Returns the card's remaining value, not its stored price: AwardUnitPrice minus the
            // sum of Sadere * GiftUnitPrice over the card's GiftKardex rows. For example, a price
            // of 500 with kardex rows (2 × 100) and (1 × 50) gives 500 − 250 = 250. With no kardex
            // rows the SUM is NULL, ISNULL turns it into 0, and the full 500 comes back. The INNER
            // JOIN on GiftStatus drops a card whose status code has no lookup row; the other joins
            // are outer, so missing customers, types or users yield NULL names.
            sql = @"ALTER PROCEDURE [dbo].[usp_CustomerGiftCardSelect] (
	@CustomerGiftCardID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.CustomerGiftCard.CustomerGiftCardID, dbo.CustomerGiftCard.GCustomerID, dbo.CustomerGiftCard.GiftCardNo, dbo.CustomerGiftCard.GEshterakTypeId,
    dbo.CustomerGiftCard.AwardRemainCount, dbo.CustomerGiftCard.ExpireDate, dbo.CustomerGiftCard.ExpireTime, dbo.CustomerGiftCard.GCreatedBy,
    dbo.CustomerGiftCard.CreatedDate, dbo.CustomerGiftCard.GLastUpdatedBy, dbo.CustomerGiftCard.LastUpdatedDate, dbo.tblCustomer.CustNo,
    dbo.tblCustomer.CustName, dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, dbo.EshterakType.EshterakTypeCode,
    dbo.EshterakType.EshterakTypeName, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, dbo.CustomerGiftCard.GiftStatusCode,
    dbo.CustomerGiftCard.AwardUnitPrice - ISNULL(Kardexx.SaderePrice, 0) AS AwardUnitPrice, dbo.GiftStatus.GiftStatusName, GiftSerialNo
FROM  dbo.CustomerGiftCard INNER JOIN
    dbo.GiftStatus ON dbo.CustomerGiftCard.GiftStatusCode = dbo.GiftStatus.GiftStatusCode LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.CustomerGiftCard.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.EshterakType ON dbo.CustomerGiftCard.GEshterakTypeId = dbo.EshterakType.GEshterakTypeId LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON TUA_User_1.GuCode = dbo.CustomerGiftCard.GLastUpdatedBy LEFT OUTER JOIN
    dbo.TUA_User ON dbo.CustomerGiftCard.GCreatedBy = dbo.TUA_User.GuCode OUTER APPLY
    (SELECT SUM(Sadere * GiftUnitPrice) AS SaderePrice FROM GiftKardex WHERE [CustomerGiftCardID] = CustomerGiftCard.CustomerGiftCardID) AS Kardexx
WHERE [CustomerGiftCardID] = @CustomerGiftCardID";
            ExecuteCommand(sql);

            // Uses the same joins as the single-card select but returns the stored AwardUnitPrice
            // without subtracting kardex usage. A customer with no cards, or only cards whose
            // status has no lookup row, yields an empty result.
            sql = @"ALTER PROCEDURE [dbo].[usp_CustomerGiftCardSelectByGCustomerID] (
        	@GCustomerID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.CustomerGiftCard.CustomerGiftCardID, dbo.CustomerGiftCard.GCustomerID, dbo.CustomerGiftCard.GiftCardNo, GiftSerialNo,
        dbo.CustomerGiftCard.GEshterakTypeId, dbo.CustomerGiftCard.AwardRemainCount, dbo.CustomerGiftCard.AwardUnitPrice,
        dbo.CustomerGiftCard.ExpireDate, dbo.CustomerGiftCard.ExpireTime, dbo.CustomerGiftCard.GCreatedBy, dbo.CustomerGiftCard.CreatedDate,
        dbo.CustomerGiftCard.GLastUpdatedBy, dbo.CustomerGiftCard.LastUpdatedDate, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,
        dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, dbo.EshterakType.EshterakTypeCode, dbo.EshterakType.EshterakTypeName,
        dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, dbo.CustomerGiftCard.GiftStatusCode, dbo.GiftStatus.GiftStatusName
FROM   dbo.CustomerGiftCard INNER JOIN dbo.GiftStatus ON dbo.CustomerGiftCard.GiftStatusCode = dbo.GiftStatus.GiftStatusCode LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.CustomerGiftCard.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.EshterakType ON dbo.CustomerGiftCard.GEshterakTypeId = dbo.EshterakType.GEshterakTypeId LEFT OUTER JOIN
        dbo.TUA_User AS TUA_User_1 ON TUA_User_1.GuCode = dbo.CustomerGiftCard.GLastUpdatedBy LEFT OUTER JOIN
        dbo.TUA_User ON dbo.CustomerGiftCard.GCreatedBy = dbo.TUA_User.GuCode
WHERE dbo.CustomerGiftCard.GCustomerID = @GCustomerID";
            ExecuteCommand(sql);

            // Returns every card with the same columns and joins as the per-customer select,
            // including the INNER JOIN that filters out cards with an unmatched status code.
            sql = @"ALTER PROCEDURE [dbo].[usp_CustomerGiftCardSelectAll] AS
SET NOCOUNT ON
SELECT dbo.CustomerGiftCard.CustomerGiftCardID, dbo.CustomerGiftCard.GCustomerID, dbo.CustomerGiftCard.GiftCardNo, GiftSerialNo,
        dbo.CustomerGiftCard.GEshterakTypeId, dbo.CustomerGiftCard.AwardRemainCount, dbo.CustomerGiftCard.AwardUnitPrice,
        dbo.CustomerGiftCard.ExpireDate, dbo.CustomerGiftCard.ExpireTime, dbo.CustomerGiftCard.GCreatedBy, dbo.CustomerGiftCard.CreatedDate,
        dbo.CustomerGiftCard.GLastUpdatedBy, dbo.CustomerGiftCard.LastUpdatedDate, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,
        dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, dbo.EshterakType.EshterakTypeCode, dbo.EshterakType.EshterakTypeName,
        dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, dbo.CustomerGiftCard.GiftStatusCode, dbo.GiftStatus.GiftStatusName
FROM   dbo.CustomerGiftCard INNER JOIN dbo.GiftStatus ON dbo.CustomerGiftCard.GiftStatusCode = dbo.GiftStatus.GiftStatusCode LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.CustomerGiftCard.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.EshterakType ON dbo.CustomerGiftCard.GEshterakTypeId = dbo.EshterakType.GEshterakTypeId LEFT OUTER JOIN
        dbo.TUA_User AS TUA_User_1 ON TUA_User_1.GuCode = dbo.CustomerGiftCard.GLastUpdatedBy LEFT OUTER JOIN
        dbo.TUA_User ON dbo.CustomerGiftCard.GCreatedBy = dbo.TUA_User.GuCode";
            ExecuteCommand(sql);

            // Overwrites every column, including the creator and creation date, so callers must
            // send the existing values back unchanged. An id that matches no row updates nothing
            // and raises no error.
            sql = @"ALTER PROCEDURE [dbo].[usp_CustomerGiftCardUpdate] (
    @CustomerGiftCardID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @GiftCardNo nvarchar(50),
    @GEshterakTypeId uniqueidentifier,
    @AwardRemainCount int,
    @AwardUnitPrice decimal(18, 0),
    @ExpireDate nvarchar(10),
    @ExpireTime nvarchar(5),
    @GCreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @GiftStatusCode int,
    @GiftSerialNo nvarchar(100)
)
AS
SET NOCOUNT ON
UPDATE
    [CustomerGiftCard]
SET
    [GCustomerID] = @GCustomerID,
    [GiftCardNo] = @GiftCardNo,
    [GEshterakTypeId] = @GEshterakTypeId,
    [AwardRemainCount] = @AwardRemainCount,
    [AwardUnitPrice] = @AwardUnitPrice,
    [ExpireDate] = @ExpireDate,
    [ExpireTime] = @ExpireTime,
    [GCreatedBy] = @GCreatedBy,
    [CreatedDate] = @CreatedDate,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [LastUpdatedDate] = @LastUpdatedDate,
    [GiftStatusCode] = @GiftStatusCode,
    [GiftSerialNo] = @GiftSerialNo
WHERE
    [CustomerGiftCardID] = @CustomerGiftCardID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Must exist with code 1 before the select procedures run. Their INNER JOIN on this table
        /// would otherwise hide every card, including those given the default of 1.
        /// </summary>
        private void GiftStatus()
        {
            // Clustered primary key on the code with IGNORE_DUP_KEY OFF, so inserting a code that
            // already exists fails rather than being skipped.
            string sql = @"CREATE TABLE [dbo].[GiftStatus](
	[GiftStatusCode] [int] NOT NULL,
	[GiftStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_GiftStatus] PRIMARY KEY CLUSTERED
(
	[GiftStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
            
            // Seeds codes 1 and 9 in one batch. Code 1 is the default given to cards by the column
            // added in CustomerGiftCard. Running it again fails on the primary key.
            sql = @"INSERT INTO GiftStatus (GiftStatusCode, GiftStatusName) VALUES (1, N'ثبت شده')
INSERT INTO GiftStatus (GiftStatusCode, GiftStatusName) VALUES (9, N'ابطال شده')";
            ExecuteCommand(sql);
        }
    }
}
