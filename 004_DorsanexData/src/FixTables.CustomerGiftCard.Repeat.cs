/*
 * Upgrades an existing gift card schema on SQL Server by sending T-SQL batches through
 * ExecuteCommand, one batch per call. CustomerGiftCard adds a status code column and a serial
 * number column to dbo.CustomerGiftCard. It then rewrites the insert, select, select-by-customer,
 * select-all and update procedures so they read and write those two columns. GiftStatus creates
 * the lookup table that the rewritten select procedures join on, and seeds it with codes 1 and 9.
 * The column change must reach the database before the procedure rewrites, because each procedure
 * names the new columns of an already existing table.
 */
using System;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs six batches in a fixed order: first the table change, then five ALTER PROCEDURE
        /// statements. Each of those statements fails if its procedure does not already exist in
        /// the database. The columns are added with a plain ALTER TABLE ADD, so SQL Server rejects
        /// that first batch on a second run against the same database because the columns are
        /// already there.
        /// </summary>
        private void CustomerGiftCard()
        {
            // GiftStatusCode is NOT NULL with a default constraint, so SQL Server fills every
            // existing row with 1 while adding it. Older cards therefore get the status code 1
            // that GiftStatus() seeds, and their GiftSerialNo stays NULL.
            String sql ="ALTER TABLE dbo.CustomerGiftCard ADD GiftStatusCode int NOT NULL CONSTRAINT DF_CustomerGiftCard_GiftStatusCode DEFAULT 1,\r\n"
                        + "GiftSerialNo nvarchar(100) NULL";
            ExecuteCommand(sql);

            // The procedure makes the new card ID itself with NEWID() instead of taking it as a
            // parameter. The final SELECT returns that ID as a one-row, one-column result set
            // named CustomerGiftCardID. SET NOCOUNT ON suppresses the insert's row-count message,
            // so that SELECT is the result the caller reads.
            sql ="ALTER PROCEDURE [dbo].[usp_CustomerGiftCardInsert] (\r\n"
                    + "    @GCustomerID uniqueidentifier,\r\n"
                    + "    @GiftCardNo nvarchar(50),\r\n"
                    + "    @GEshterakTypeId uniqueidentifier,\r\n"
                    + "    @AwardRemainCount int,\r\n"
                    + "    @AwardUnitPrice decimal(18, 0),\r\n"
                    + "    @ExpireDate nvarchar(10),\r\n"
                    + "    @ExpireTime nvarchar(5),\r\n"
                    + "    @GCreatedBy uniqueidentifier,\r\n"
                    + "    @CreatedDate nvarchar(10),\r\n"
                    + "    @GLastUpdatedBy uniqueidentifier,\r\n"
                    + "    @LastUpdatedDate nvarchar(10),\r\n"
                    + "    @GiftStatusCode int,\r\n"
                    + "    @GiftSerialNo nvarchar(100)\r\n"
                    + ")\r\n"
                    + "AS\r\n"
                    + "SET NOCOUNT ON\r\n"
                    + "DECLARE @CustomerGiftCardID uniqueidentifier\r\n"
                    + "SET @CustomerGiftCardID = NEWID()\r\n"
                    + "INSERT INTO [CustomerGiftCard] (\r\n"
                    + "    [CustomerGiftCardID],\r\n"
                    + "    [GCustomerID],\r\n"
                    + "    [GiftCardNo],\r\n"
                    + "    [GEshterakTypeId],\r\n"
                    + "    [AwardRemainCount],\r\n"
                    + "    [AwardUnitPrice],\r\n"
                    + "    [ExpireDate],\r\n"
                    + "    [ExpireTime],\r\n"
                    + "    [GCreatedBy],\r\n"
                    + "    [CreatedDate],\r\n"
                    + "    [GLastUpdatedBy],\r\n"
                    + "    [LastUpdatedDate],\r\n"
                    + "    [GiftStatusCode],\r\n"
                    + "    [GiftSerialNo]\r\n"
                    + ") VALUES (\r\n"
                    + "    @CustomerGiftCardID,\r\n"
                    + "    @GCustomerID,\r\n"
                    + "    @GiftCardNo,\r\n"
                    + "    @GEshterakTypeId,\r\n"
                    + "    @AwardRemainCount,\r\n"
                    + "    @AwardUnitPrice,\r\n"
                    + "    @ExpireDate,\r\n"
                    + "    @ExpireTime,\r\n"
                    + "    @GCreatedBy,\r\n"
                    + "    @CreatedDate,\r\n"
                    + "    @GLastUpdatedBy,\r\n"
                    + "    @LastUpdatedDate,\r\n"
                    + "    @GiftStatusCode,\r\n"
                    + "    @GiftSerialNo\r\n"
                    + ")\r\n"
                    + "SELECT @CustomerGiftCardID AS CustomerGiftCardID";
            ExecuteCommand(sql);


            // Returns one card joined to GiftStatus, tblCustomer, EshterakType and the creating
            // and updating users. The INNER JOIN on GiftStatus returns nothing for a card whose
            // code has no GiftStatus row, while the LEFT joins keep the card and give NULL columns
            // when those rows are missing. AwardUnitPrice is reduced by the sum of Sadere *
            // GiftUnitPrice over the card's GiftKardex rows. For example, a stored 500000 with
            // rows (2, 100000) and (1, 50000) comes back as 500000 - 250000 = 250000. With no rows
            // SUM yields NULL, ISNULL turns it into 0, and the stored value is returned.
            sql = "ALTER PROCEDURE [dbo].[usp_CustomerGiftCardSelect] (\r\n"
                        + "\t@CustomerGiftCardID uniqueidentifier\r\n"
                        + ")\r\n"
                        + "AS\r\n"
                        + "SET NOCOUNT ON\r\n"
                        + "SELECT dbo.CustomerGiftCard.CustomerGiftCardID, dbo.CustomerGiftCard.GCustomerID, dbo.CustomerGiftCard.GiftCardNo, dbo.CustomerGiftCard.GEshterakTypeId,\r\n"
                        + "    dbo.CustomerGiftCard.AwardRemainCount, dbo.CustomerGiftCard.ExpireDate, dbo.CustomerGiftCard.ExpireTime, dbo.CustomerGiftCard.GCreatedBy,\r\n"
                        + "    dbo.CustomerGiftCard.CreatedDate, dbo.CustomerGiftCard.GLastUpdatedBy, dbo.CustomerGiftCard.LastUpdatedDate, dbo.tblCustomer.CustNo,\r\n"
                        + "    dbo.tblCustomer.CustName, dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, dbo.EshterakType.EshterakTypeCode,\r\n"
                        + "    dbo.EshterakType.EshterakTypeName, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, dbo.CustomerGiftCard.GiftStatusCode,\r\n"
                        + "    dbo.CustomerGiftCard.AwardUnitPrice - ISNULL(Kardexx.SaderePrice, 0) AS AwardUnitPrice, dbo.GiftStatus.GiftStatusName, GiftSerialNo\r\n"
                        + "FROM  dbo.CustomerGiftCard INNER JOIN\r\n"
                        + "    dbo.GiftStatus ON dbo.CustomerGiftCard.GiftStatusCode = dbo.GiftStatus.GiftStatusCode LEFT OUTER JOIN\r\n"
                        + "    dbo.tblCustomer ON dbo.CustomerGiftCard.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n"
                        + "    dbo.EshterakType ON dbo.CustomerGiftCard.GEshterakTypeId = dbo.EshterakType.GEshterakTypeId LEFT OUTER JOIN\r\n"
                        + "    dbo.TUA_User AS TUA_User_1 ON TUA_User_1.GuCode = dbo.CustomerGiftCard.GLastUpdatedBy LEFT OUTER JOIN\r\n"
                        + "    dbo.TUA_User ON dbo.CustomerGiftCard.GCreatedBy = dbo.TUA_User.GuCode OUTER APPLY\r\n"
                        + "    (SELECT SUM(Sadere * GiftUnitPrice) AS SaderePrice FROM GiftKardex WHERE [CustomerGiftCardID] = CustomerGiftCard.CustomerGiftCardID) AS Kardexx\r\n"
                        + "WHERE [CustomerGiftCardID] = @CustomerGiftCardID";
            ExecuteCommand(sql);


            // Lists every card of one customer with the same joins as the single-card select but
            // without the GiftKardex step. AwardUnitPrice here is the stored value, not the
            // reduced one. The INNER JOIN leaves out cards whose GiftStatusCode has no match in
            // GiftStatus.
            sql ="ALTER PROCEDURE [dbo].[usp_CustomerGiftCardSelectByGCustomerID] (\r\n"
                    + "        \t@GCustomerID uniqueidentifier\r\n"
                    + ")\r\n"
                    + "AS\r\n"
                    + "SET NOCOUNT ON\r\n"
                    + "SELECT dbo.CustomerGiftCard.CustomerGiftCardID, dbo.CustomerGiftCard.GCustomerID, dbo.CustomerGiftCard.GiftCardNo, GiftSerialNo,\r\n"
                    + "        dbo.CustomerGiftCard.GEshterakTypeId, dbo.CustomerGiftCard.AwardRemainCount, dbo.CustomerGiftCard.AwardUnitPrice,\r\n"
                    + "        dbo.CustomerGiftCard.ExpireDate, dbo.CustomerGiftCard.ExpireTime, dbo.CustomerGiftCard.GCreatedBy, dbo.CustomerGiftCard.CreatedDate,\r\n"
                    + "        dbo.CustomerGiftCard.GLastUpdatedBy, dbo.CustomerGiftCard.LastUpdatedDate, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,\r\n"
                    + "        dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, dbo.EshterakType.EshterakTypeCode, dbo.EshterakType.EshterakTypeName,\r\n"
                    + "        dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, dbo.CustomerGiftCard.GiftStatusCode, dbo.GiftStatus.GiftStatusName\r\n"
                    + "FROM   dbo.CustomerGiftCard INNER JOIN dbo.GiftStatus ON dbo.CustomerGiftCard.GiftStatusCode = dbo.GiftStatus.GiftStatusCode LEFT OUTER JOIN\r\n"
                    + "        dbo.tblCustomer ON dbo.CustomerGiftCard.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n"
                    + "        dbo.EshterakType ON dbo.CustomerGiftCard.GEshterakTypeId = dbo.EshterakType.GEshterakTypeId LEFT OUTER JOIN\r\n"
                    + "        dbo.TUA_User AS TUA_User_1 ON TUA_User_1.GuCode = dbo.CustomerGiftCard.GLastUpdatedBy LEFT OUTER JOIN\r\n"
                    + "        dbo.TUA_User ON dbo.CustomerGiftCard.GCreatedBy = dbo.TUA_User.GuCode\r\n"
                    + "WHERE dbo.CustomerGiftCard.GCustomerID = @GCustomerID";

            ExecuteCommand(sql);

            // Uses the same column list and joins as the by-customer procedure but has no WHERE
            // clause, so it returns every card that has a matching GiftStatus row.
            sql ="ALTER PROCEDURE [dbo].[usp_CustomerGiftCardSelectAll] AS\r\n"
                    + "SET NOCOUNT ON\r\n"
                    + "SELECT dbo.CustomerGiftCard.CustomerGiftCardID, dbo.CustomerGiftCard.GCustomerID, dbo.CustomerGiftCard.GiftCardNo, GiftSerialNo,\r\n"
                    + "        dbo.CustomerGiftCard.GEshterakTypeId, dbo.CustomerGiftCard.AwardRemainCount, dbo.CustomerGiftCard.AwardUnitPrice,\r\n"
                    + "        dbo.CustomerGiftCard.ExpireDate, dbo.CustomerGiftCard.ExpireTime, dbo.CustomerGiftCard.GCreatedBy, dbo.CustomerGiftCard.CreatedDate,\r\n"
                    + "        dbo.CustomerGiftCard.GLastUpdatedBy, dbo.CustomerGiftCard.LastUpdatedDate, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,\r\n"
                    + "        dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, dbo.EshterakType.EshterakTypeCode, dbo.EshterakType.EshterakTypeName,\r\n"
                    + "        dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, dbo.CustomerGiftCard.GiftStatusCode, dbo.GiftStatus.GiftStatusName\r\n"
                    + "FROM   dbo.CustomerGiftCard INNER JOIN dbo.GiftStatus ON dbo.CustomerGiftCard.GiftStatusCode = dbo.GiftStatus.GiftStatusCode LEFT OUTER JOIN\r\n"
                    + "        dbo.tblCustomer ON dbo.CustomerGiftCard.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n"
                    + "        dbo.EshterakType ON dbo.CustomerGiftCard.GEshterakTypeId = dbo.EshterakType.GEshterakTypeId LEFT OUTER JOIN\r\n"
                    + "        dbo.TUA_User AS TUA_User_1 ON TUA_User_1.GuCode = dbo.CustomerGiftCard.GLastUpdatedBy LEFT OUTER JOIN\r\n"
                    + "        dbo.TUA_User ON dbo.CustomerGiftCard.GCreatedBy = dbo.TUA_User.GuCode";
            ExecuteCommand(sql);


            // Overwrites every column of the row identified by CustomerGiftCardID, including
            // GCreatedBy and CreatedDate. Callers must therefore pass the current values for
            // fields they do not mean to change. An ID that matches no row updates nothing and
            // raises no error.
            sql ="ALTER PROCEDURE [dbo].[usp_CustomerGiftCardUpdate] (\r\n"
                    + "    @CustomerGiftCardID uniqueidentifier,\r\n"
                    + "    @GCustomerID uniqueidentifier,\r\n"
                    + "    @GiftCardNo nvarchar(50),\r\n"
                    + "    @GEshterakTypeId uniqueidentifier,\r\n"
                    + "    @AwardRemainCount int,\r\n"
                    + "    @AwardUnitPrice decimal(18, 0),\r\n"
                    + "    @ExpireDate nvarchar(10),\r\n"
                    + "    @ExpireTime nvarchar(5),\r\n"
                    + "    @GCreatedBy uniqueidentifier,\r\n"
                    + "    @CreatedDate nvarchar(10),\r\n"
                    + "    @GLastUpdatedBy uniqueidentifier,\r\n"
                    + "    @LastUpdatedDate nvarchar(10),\r\n"
                    + "    @GiftStatusCode int,\r\n"
                    + "    @GiftSerialNo nvarchar(100)\r\n"
                    + ")\r\n"
                    + "AS\r\n"
                    + "SET NOCOUNT ON\r\n"
                    + "UPDATE\r\n"
                    + "    [CustomerGiftCard]\r\n"
                    + "SET\r\n"
                    + "    [GCustomerID] = @GCustomerID,\r\n"
                    + "    [GiftCardNo] = @GiftCardNo,\r\n"
                    + "    [GEshterakTypeId] = @GEshterakTypeId,\r\n"
                    + "    [AwardRemainCount] = @AwardRemainCount,\r\n"
                    + "    [AwardUnitPrice] = @AwardUnitPrice,\r\n"
                    + "    [ExpireDate] = @ExpireDate,\r\n"
                    + "    [ExpireTime] = @ExpireTime,\r\n"
                    + "    [GCreatedBy] = @GCreatedBy,\r\n"
                    + "    [CreatedDate] = @CreatedDate,\r\n"
                    + "    [GLastUpdatedBy] = @GLastUpdatedBy,\r\n"
                    + "    [LastUpdatedDate] = @LastUpdatedDate,\r\n"
                    + "    [GiftStatusCode] = @GiftStatusCode,\r\n"
                    + "    [GiftSerialNo] = @GiftSerialNo\r\n"
                    + "WHERE\r\n"
                    + "    [CustomerGiftCardID] = @CustomerGiftCardID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the status lookup table that the CustomerGiftCard select procedures INNER JOIN
        /// on. CREATE TABLE fails if the table already exists, so this method runs once per
        /// database.
        /// </summary>
        private void GiftStatus()
        {
            // GiftStatusCode is the clustered primary key, so each code can appear only once, and
            // repeating the seed inserts below is rejected.
            String sql ="CREATE TABLE [dbo].[GiftStatus](\r\n"
                        + "\t[GiftStatusCode] [int] NOT NULL,\r\n"
                        + "\t[GiftStatusName] [nvarchar](50) NOT NULL,\r\n"
                        + " CONSTRAINT [PK_GiftStatus] PRIMARY KEY CLUSTERED\r\n"
                        + "(\r\n"
                        + "\t[GiftStatusCode] ASC\r\n"
                        + ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n"
                        + ") ON [PRIMARY]";
            ExecuteCommand(sql);

            // Code 1 matches the default given to existing and new CustomerGiftCard rows. A card
            // holding any code other than 1 or 9 drops out of all three select procedures because
            // of their INNER JOIN on this table.
            sql ="INSERT INTO GiftStatus (GiftStatusCode, GiftStatusName) VALUES (1, N'ثبت شده')\r\n"
                    + "INSERT INTO GiftStatus (GiftStatusCode, GiftStatusName) VALUES (9, N'ابطال شده')";
            ExecuteCommand(sql);
        }
    }
}
