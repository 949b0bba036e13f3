/*
 * Builds or updates SQL Server objects and seed rows for several CRM areas by passing hand-written
 * T-SQL strings, one batch per call, to ExecuteCommand on this partial FixTables class. Each
 * private method covers one area: tables, views, stored procedures, an index, or fixed lookup
 * rows. CREATE statements expect the object not to exist yet, and ALTER statements expect it to
 * exist already. UserToKartableForms declares a foreign key into KartableForms, so KartableForms
 * must run first. The methods share no state beyond the database they change.
 */
using System.Windows.Forms;
using DORSANEX.CRMDAL;

namespace DORSANEX.CRM.Win
{
    public partial class FixTables
    {
        #region GarantyBuyers
        /// <summary>
        /// Creates the Buyers table and a view that joins each buyer to its serial, seller,
        /// customer, item and sale factor. Every join is INNER, so a buyer appears in the view only
        /// when all five related rows exist. For example, a buyer whose QRCodeId matches no
        /// SaleSerial.GSaleSerialID is left out.
        /// </summary>
        private void GarantyBuyers()
        {
            // Id has no default value, so every insert must supply its own uniqueidentifier.
            // Mobile is limited to 11 characters and ShopKey to 10.
            string commandString = @"CREATE TABLE [dbo].[Buyers](
	                            [Id] [uniqueidentifier] NOT NULL,
	                            [FirstName] [nvarchar](50) NOT NULL,
	                            [LastName] [nvarchar](50) NOT NULL,
	                            [ProvinceId] [uniqueidentifier] NULL,
	                            [CityId] [uniqueidentifier] NULL,
	                            [Address] [nvarchar](500) NULL,
	                            [PostalCode] [nvarchar](10) NULL,
	                            [Mobile] [nvarchar](11) NOT NULL,
	                            [ShopKey] [nvarchar](10) NOT NULL,
	                            [RegDate] [datetime] NOT NULL,
	                            [Birthday] [nvarchar](10) NULL,
	                            [QRCodeId] [uniqueidentifier] NOT NULL,
	                            [GSellersId] [uniqueidentifier] NOT NULL,
	                            [StartWarrantyDate] [datetime] NULL,
	                            [RegCode] [nvarchar](20) NULL,
                             CONSTRAINT [PK_Buyers] PRIMARY KEY CLUSTERED 
                            (
	                            [Id] ASC
                            ) ON [PRIMARY]
                            ) ON [PRIMARY] ";

            // SQL Server requires CREATE VIEW to be the only statement in its batch, so the table
            // and the view go in separate calls.
            ExecuteCommand(commandString);

            // This one-column stub only makes sure the view exists. If the view is already there,
            // this CREATE fails, but the ALTER below still applies the real definition, so the
            // full view text lives in one place.
            commandString = @"CREATE VIEW[dbo].[View_GarantyBuyers]
                            AS 
                        SELECT 1 AS Id  ";

            ExecuteCommand(commandString);

            // The view is built with ALTER, so the same definition is applied whether the stub
            // above was just created or the view already existed.
            commandString = @"ALTER VIEW [dbo].[View_GarantyBuyers]
                        AS
                        SELECT dbo.Buyers.Id, dbo.Buyers.FirstName, dbo.Buyers.LastName, dbo.Buyers.ProvinceId, dbo.Buyers.CityId, dbo.Buyers.Address, dbo.Buyers.PostalCode, dbo.Buyers.Mobile, dbo.Buyers.ShopKey, dbo.Buyers.RegDate, 
                               dbo.Buyers.Birthday, dbo.Buyers.QRCodeId, dbo.Buyers.GSellersId, dbo.Buyers.StartWarrantyDate, dbo.Buyers.RegCode, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, 
                               dbo.SaleFactorMaster.SaleFactorNo, dbo.SaleFactorMaster.SaleFactorDate, dbo.SaleSerial.SerialNo
                        FROM   dbo.Buyers INNER JOIN
                               dbo.SaleSerial ON dbo.Buyers.QRCodeId = dbo.SaleSerial.GSaleSerialID INNER JOIN
                               dbo.Sellers ON dbo.Buyers.GSellersId = dbo.Sellers.Id INNER JOIN
                               dbo.tblCustomer ON dbo.Sellers.GCustomerId = dbo.tblCustomer.GCustomerID INNER JOIN
                               dbo.tblKala ON dbo.SaleSerial.GKalaID = dbo.tblKala.GKalaID INNER JOIN
                               dbo.SaleFactorMaster ON dbo.SaleSerial.GOperID = dbo.SaleFactorMaster.GSaleFactorMasterID  ";
            // Runs only after the stub step, because ALTER VIEW needs an existing view to change.
            ExecuteCommand(commandString);
        }

        #endregion

        #region CRMReceptionSetting
        /// <summary>
        /// Creates a single-table store for reception settings, holding only a key and a Url of up
        /// to 250 characters. No default is declared on the key column here, so inserts must supply
        /// it.
        /// </summary>
        private void CRMReceptionSetting()
        {
            // ROWGUIDCOL only flags the column as the row's GUID. It does not generate values,
            // unlike the newid() defaults added for the Kartable tables.
            string commandString = @"CREATE TABLE [dbo].[CRMReceptionSetting](
	[GCRMReceptionSettingId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[Url] [nvarchar](250) NOT NULL,
 CONSTRAINT [PK_GCRMReceptionSetting] PRIMARY KEY CLUSTERED 
(
	[GCRMReceptionSettingId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(commandString);
        }
        #endregion

        #region CRMActivityKind
        /// <summary>
        /// Upserts fixed activity-kind rows with IDs 1 to 8, then 70, 80 and 90, each with a set
        /// name and GUID. Every block uses the same if-missing-insert, else-update pattern, so
        /// running it again leaves exactly one row per ID and restores any name or GUID that was
        /// changed.
        /// </summary>
        private void CRMActivityKind()
        {
            // IDENTITY_INSERT must be ON to write an explicit value into the identity column
            // CRMActivityKindID. It is switched OFF right after, because SQL Server allows only
            // one table per session to have it ON at a time.
            string commandString = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 1)
BEGIN
	SET IDENTITY_INSERT CRMActivityKind ON
	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID])
	VALUES (1, N'نامه', 'abf3ae86-5b4d-44d8-8dcf-7f7745ae3de6')
	SET IDENTITY_INSERT CRMActivityKind OFF
END
ELSE
BEGIN
	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'نامه', GCRMActivityKindID = 'abf3ae86-5b4d-44d8-8dcf-7f7745ae3de6'
	WHERE [CRMActivityKindID] = 1
END";

            // Each ID goes in its own batch, so a failure on one kind does not stop the batches
            // after it from being sent.
            ExecuteCommand(commandString);

            commandString = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 2)
BEGIN
	SET IDENTITY_INSERT CRMActivityKind ON
	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID])
	VALUES (2, N'فکس', 'e556bcd3-18d8-4f5a-82f9-453688e373b0')
	SET IDENTITY_INSERT CRMActivityKind OFF
END
ELSE
BEGIN
	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'فکس', GCRMActivityKindID = 'e556bcd3-18d8-4f5a-82f9-453688e373b0'
	WHERE [CRMActivityKindID] = 2
END";

            ExecuteCommand(commandString);

            commandString = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 3)
BEGIN
	SET IDENTITY_INSERT CRMActivityKind ON
	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID])
	VALUES (3, N'تلفن', 'c69e1c5f-bc1b-4e17-8366-fc53d7a13e5b')
	SET IDENTITY_INSERT CRMActivityKind OFF
END
ELSE
BEGIN
	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'تلفن', GCRMActivityKindID = 'c69e1c5f-bc1b-4e17-8366-fc53d7a13e5b'
	WHERE [CRMActivityKindID] = 3
END";

            ExecuteCommand(commandString);

            commandString = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 4)
BEGIN
	SET IDENTITY_INSERT CRMActivityKind ON
	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID])
	VALUES (4, N'ایمیل', 'd9a4a998-f8dc-458b-b93d-47cca33e4144')
	SET IDENTITY_INSERT CRMActivityKind OFF
END
ELSE
BEGIN
	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'ایمیل', GCRMActivityKindID = 'd9a4a998-f8dc-458b-b93d-47cca33e4144'
	WHERE [CRMActivityKindID] = 4
END";

            ExecuteCommand(commandString);

            commandString = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 5)
BEGIN
	SET IDENTITY_INSERT CRMActivityKind ON
	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID])
	VALUES (5, N'قرارملاقات', 'f69431ad-9206-400f-9594-5d6f8747a541')
	SET IDENTITY_INSERT CRMActivityKind OFF
END
ELSE
BEGIN
	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'قرارملاقات', GCRMActivityKindID = 'f69431ad-9206-400f-9594-5d6f8747a541'
	WHERE [CRMActivityKindID] = 5
END";

            ExecuteCommand(commandString);

            commandString = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 6)
BEGIN
	SET IDENTITY_INSERT CRMActivityKind ON
	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID])
	VALUES (6, N'وظیفه(Task)', 'b3a5e5a9-6c2b-47e0-8937-e726bc35dbf9')
	SET IDENTITY_INSERT CRMActivityKind OFF
END
ELSE
BEGIN
	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'وظیفه(Task)', GCRMActivityKindID = 'b3a5e5a9-6c2b-47e0-8937-e726bc35dbf9'
	WHERE [CRMActivityKindID] = 6
END";

            ExecuteCommand(commandString);

            commandString = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 7)
BEGIN
	SET IDENTITY_INSERT CRMActivityKind ON
	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID])
	VALUES (7, N'خدمات', 'b9b7a74d-abc5-49bb-9d05-1f12efc74261')
	SET IDENTITY_INSERT CRMActivityKind OFF
END
ELSE
BEGIN
	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'خدمات', GCRMActivityKindID = 'b9b7a74d-abc5-49bb-9d05-1f12efc74261'
	WHERE [CRMActivityKindID] = 7
END";

            ExecuteCommand(commandString);

            commandString = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 8)
BEGIN
	SET IDENTITY_INSERT CRMActivityKind ON
	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID])
	VALUES (8, N'تمدید قرارداد', '07c1aca4-97a9-4b03-b86a-3892fbe3f6e7')
	SET IDENTITY_INSERT CRMActivityKind OFF
END
ELSE
BEGIN
	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'تمدید قرارداد', GCRMActivityKindID = '07c1aca4-97a9-4b03-b86a-3892fbe3f6e7'
	WHERE [CRMActivityKindID] = 8
END";

            ExecuteCommand(commandString);

            // The IDs jump from 8 to 70, 80 and 90. The IF NOT EXISTS check keys on each exact ID,
            // so these gaps are kept as written and are not renumbered.
            commandString = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 70)
BEGIN
	SET IDENTITY_INSERT CRMActivityKind ON
	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID])
	VALUES (70, N'پیامک خدماتی', '6E9A213D-BE39-420A-A739-0AE26FE3D458')
	SET IDENTITY_INSERT CRMActivityKind OFF
END
ELSE
BEGIN
	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'پیامک خدماتی', GCRMActivityKindID = '6E9A213D-BE39-420A-A739-0AE26FE3D458'
	WHERE [CRMActivityKindID] = 70
END";

            ExecuteCommand(commandString);

            commandString = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 80)
BEGIN
	SET IDENTITY_INSERT CRMActivityKind ON
	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID])
	VALUES (80, N'پیامک تبلیغاتی', 'DEDEC03C-719E-40CA-BD03-1DC9709641E6')
	SET IDENTITY_INSERT CRMActivityKind OFF
END
ELSE
BEGIN
	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'پیامک تبلیغاتی', GCRMActivityKindID = 'DEDEC03C-719E-40CA-BD03-1DC9709641E6'
	WHERE [CRMActivityKindID] = 80
END";

            ExecuteCommand(commandString);

            commandString = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 90)
BEGIN
	SET IDENTITY_INSERT CRMActivityKind ON
	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID])
	VALUES (90, N'پیام واتس اپ', 'DEE0516F-B64F-42B1-B3A6-3B5BF124C892')
	SET IDENTITY_INSERT CRMActivityKind OFF
END
ELSE
BEGIN
	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'پیام واتس اپ', GCRMActivityKindID = 'DEE0516F-B64F-42B1-B3A6-3B5BF124C892'
	WHERE [CRMActivityKindID] = 90
END";

            ExecuteCommand(commandString);
        }
        #endregion

        #region KartableForms
        /// <summary>
        /// Creates KartableForms with a newid() default on its key, plus insert, select-all and
        /// delete procedures. This must run before UserToKartableForms, whose foreign key points at
        /// this table.
        /// </summary>
        private void KartableForms()
        {
            // RowId and OperKindCode together say which form a row stands for. OperKindCode is
            // matched against OperKind.Code by the select-all procedure below.
            string commandString = @"CREATE TABLE [dbo].[KartableForms](
	[KartableFormsId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[RowId] [int] NOT NULL,
	[OperKindCode] [tinyint] NOT NULL,
	[IsActive] [bit] NOT NULL,
 CONSTRAINT [PK_KartableForms] PRIMARY KEY CLUSTERED 
(
	[KartableFormsId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(commandString);

            // The default lets plain INSERTs that omit KartableFormsId still get a key. The insert
            // procedure below sets the key itself instead.
            commandString = @"ALTER TABLE [dbo].[KartableForms] ADD  CONSTRAINT [DF_KartableForms_KartableFormsId]  DEFAULT (newid()) FOR [KartableFormsId]";

            ExecuteCommand(commandString);

            // The procedure creates the GUID before inserting and returns it with the final
            // SELECT, so the caller gets the new key from the result set. SET NOCOUNT ON stops
            // row-count messages from arriving ahead of that result.
            commandString = @"CREATE PROCEDURE [dbo].[usp_KartableFormsInsert] 
(
	@RowId int,
	@OperKindCode tinyint,
	@IsActive bit
)
AS

SET NOCOUNT ON

DECLARE @KartableFormsId uniqueidentifier
SET @KartableFormsId = NEWID()

INSERT INTO [KartableForms] (
	[KartableFormsId],
	[RowId],
	[OperKindCode],
	[IsActive]
) VALUES (
	@KartableFormsId,
	@RowId,
	@OperKindCode,
	@IsActive
)

SELECT @KartableFormsId AS KartableFormsId";

            ExecuteCommand(commandString);

            // The INNER JOIN drops any KartableForms row whose OperKindCode has no matching
            // OperKind.Code. Such rows never appear in this list, even though they are still
            // stored.
            commandString = @"CREATE PROCEDURE [dbo].[usp_KartableFormsSelectAll] AS

SET NOCOUNT ON

SELECT dbo.KartableForms.KartableFormsId, dbo.KartableForms.RowId, dbo.KartableForms.OperKindCode, dbo.KartableForms.IsActive, dbo.OperKind.Title AS OperKindName
FROM   dbo.KartableForms INNER JOIN dbo.OperKind ON dbo.KartableForms.OperKindCode = dbo.OperKind.Code";

            ExecuteCommand(commandString);

            // Deleting a form also removes its user links through the ON DELETE CASCADE foreign
            // key that UserToKartableForms adds.
            commandString = @"CREATE PROCEDURE [dbo].[usp_KartableFormsDelete] 
(
	@KartableFormsId uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[KartableForms]
WHERE
	[KartableFormsId] = @KartableFormsId";

            ExecuteCommand(commandString);
        }
        #endregion

        #region UserToKartableForms
        /// <summary>
        /// Creates the user-to-form link table, its cascading foreign key, and procedures to
        /// insert, list and delete links.
        /// </summary>
        private void UserToKartableForms()
        {
            // CreateDateTime is stored as nvarchar(50), not as a date type. The text is kept
            // exactly as the caller passes it, and ordering by this column compares strings, not
            // dates.
            string commandString = @"CREATE TABLE [dbo].[UserToKartableForms](
	[UserToKartableFormsId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[KartableFormsId] [uniqueidentifier] NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[CreateDateTime] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_UserToKartableForms] PRIMARY KEY CLUSTERED 
(
	[UserToKartableFormsId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(commandString);

            // This one batch adds the newid() default, adds the foreign key WITH CHECK so existing
            // rows are validated, and then enables the constraint. Because of ON DELETE CASCADE,
            // deleting a KartableForms row removes its links.
            commandString = @"ALTER TABLE [dbo].[UserToKartableForms] ADD  CONSTRAINT [DF_UserToKartableForms_UserToKartableFormsId]  DEFAULT (newid()) FOR [UserToKartableFormsId]
ALTER TABLE [dbo].[UserToKartableForms]  WITH CHECK ADD  CONSTRAINT [FK_UserToKartableForms_KartableForms] FOREIGN KEY([KartableFormsId])
REFERENCES [dbo].[KartableForms] ([KartableFormsId])
ON DELETE CASCADE
ALTER TABLE [dbo].[UserToKartableForms] CHECK CONSTRAINT [FK_UserToKartableForms_KartableForms]";

            ExecuteCommand(commandString);

            // Works the same way as usp_KartableFormsInsert: it makes the GUID first, inserts the
            // row, and returns the GUID as UserToKartableFormsId.
            commandString = @"CREATE PROCEDURE [dbo].[usp_UserToKartableFormsInsert] 
(
	@KartableFormsId uniqueidentifier,
	@GuCode uniqueidentifier,
	@CreateDateTime nvarchar(50)
)
AS

SET NOCOUNT ON

DECLARE @UserToKartableFormsId uniqueidentifier
SET @UserToKartableFormsId = NEWID()

INSERT INTO [UserToKartableForms] (
	[UserToKartableFormsId],
	[KartableFormsId],
	[GuCode],
	[CreateDateTime]
) VALUES (
	@UserToKartableFormsId,
	@KartableFormsId,
	@GuCode,
	@CreateDateTime
)

SELECT @UserToKartableFormsId AS UserToKartableFormsId";

            ExecuteCommand(commandString);

            // The INNER JOIN to TUA_User leaves out any link whose GuCode has no user row. uName
            // and uID come from that user row.
            commandString = @"CREATE PROCEDURE [dbo].[usp_UserToKartableFormsSelectByKartableFormsId] 
(
	@KartableFormsId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT UserToKartableFormsId, KartableFormsId, dbo.UserToKartableForms.GuCode, CreateDateTime, uName, [uID]
FROM   dbo.UserToKartableForms INNER JOIN dbo.TUA_User ON dbo.UserToKartableForms.GuCode = dbo.TUA_User.GuCode
WHERE [KartableFormsId] = @KartableFormsId";

            ExecuteCommand(commandString);

            // Removes one link by its own key and leaves other links to the same form untouched.
            commandString = @"CREATE PROCEDURE [dbo].[usp_UserToKartableFormsDelete] 
(
	@UserToKartableFormsId uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[UserToKartableForms]
WHERE
	[UserToKartableFormsId] = @UserToKartableFormsId";

            ExecuteCommand(commandString);

            // Removes every link for a form while keeping the form itself. Deleting the form would
            // remove the same links through the cascade.
            commandString = @"CREATE PROCEDURE [dbo].[usp_UserToKartableFormsDeleteByKartableFormsId] 
(
	@KartableFormsId uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[UserToKartableForms]
WHERE
	[KartableFormsId] = @KartableFormsId";

            ExecuteCommand(commandString);
        }
        #endregion

        #region Operators
        /// <summary>
        /// Redefines View_Operators so it works only on a database where the view already exists.
        /// It lists operators from three sources in one shape: PersonToOperatorType 1 reads
        /// employees, 2 reads customers and 3 reads Tankhah rows.
        /// </summary>
        private void Operators()
        {
            // UNION ALL needs the same column count and compatible types in every branch. Empty
            // strings fill the contact columns a source lacks, and TankhahId is cast to
            // nvarchar(20) so OperatorCode stays text across all branches. UNION ALL keeps
            // duplicate rows, and a person whose type and source table do not match appears
            // nowhere.
            string commandString = @"ALTER View [dbo].[View_Operators]
AS
SELECT 'پرسنل' AS OperatorTypeName, dbo.tblEmploy.empCode AS OperatorCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS OperatorName,
    empTel AS Mobile,'' AS  Fax,'' AS  Phone, empAddress AS [Address], dbo.tblEmploy.GSubDetailID, dbo.PersonToOperator.GOperatorID, tblEmploy.GCompanyID
FROM   dbo.PersonToOperator INNER JOIN dbo.tblEmploy ON dbo.PersonToOperator.GOperatorID = dbo.tblEmploy.GempID
WHERE  (dbo.PersonToOperator.PersonToOperatorType = 1)
UNION ALL
SELECT 'مشتری' AS OperatorTypeName, dbo.tblCustomer.CustNo AS OperatorCode, dbo.tblCustomer.CustName AS OperatorName, Mobile, FaxNo,
    Phone, [Address], dbo.tblCustomer.GSubDetailID, dbo.PersonToOperator.GOperatorID, tblCustomer.GCompanyID
FROM   dbo.PersonToOperator INNER JOIN dbo.tblCustomer ON dbo.PersonToOperator.GOperatorID = dbo.tblCustomer.GCustomerID
WHERE  (dbo.PersonToOperator.PersonToOperatorType = 2)
UNION ALL
SELECT 'تنخواه دار' AS OperatorTypeName, CAST(dbo.Tankhah.TankhahId AS nvarchar(20)) AS OperatorCode, dbo.Tankhah.TankhahName AS OperatorName, '' AS Mobile,'' AS  Fax,
    '' AS  Phone,'' AS [Address], dbo.Tankhah.GTafzilID, dbo.PersonToOperator.GOperatorID, Tankhah.GCompanyID
FROM   dbo.PersonToOperator INNER JOIN dbo.Tankhah ON dbo.PersonToOperator.GOperatorID = dbo.Tankhah.GTankhahID
WHERE  (dbo.PersonToOperator.PersonToOperatorType = 3)";

            ExecuteCommand(commandString);
        }
        #endregion

        #region CrmMarketing

        /// <summary>
        /// Redefines the marketing-detail listing procedure, which returns every detail row for one
        /// campaign ID along with customer and industry columns.
        /// </summary>
        private void CrmMarketing()
        {
            // The RIGHT OUTER JOIN chain keeps every CrmMarketingDetail row for the campaign. For
            // example, a detail that has only GCrmPotentialCustomerID and a null GCustomerID still
            // comes back, with all tblCustomer and CrmIndustry columns null.
            string commandString = @"ALTER PROCEDURE [dbo].[usp_CrmMarketingDetailSelectAllByCrmMarketingID] (
	@GCrmMarketingID uniqueidentifier
)
AS

SET NOCOUNT ON
SELECT CrmMarketingDetail.GCrmMarketingDetailID, CrmMarketingDetail.CrmMarketingDetailID, CrmMarketingDetail.GCrmMarketingID, 
    CrmMarketingDetail.GCustomerID, CrmMarketingDetail.GCrmPotentialCustomerID, tblCustomer.CustName, tblCustomer.CompanyName, 
    tblCustomer.Phone, tblCustomer.Address, tblCustomer.FaxNo, tblCustomer.Semat, CrmIndustry.CrmIndustryTitle, tblCustomer.CustNo, 
    tblCustomer.Mobile, tblCustomer.EshterakNo, tblCustomer.EconomNo, tblCustomer.RegistNo, tblCustomer.PostCode, tblCustomer.Email, 
    tblCustomer.WebSite, tblCustomer.CustDesc, tblCustomer.CityTelCode, tblCustomer.PreName, tblCustomer.BirthDate, tblCustomer.RegisterDate
FROM   CrmIndustry RIGHT OUTER JOIN
    tblCustomer ON CrmIndustry.GCrmIndustryID = tblCustomer.GCrmIndustryID RIGHT OUTER JOIN
    CrmMarketingDetail ON tblCustomer.GCustomerID = CrmMarketingDetail.GCustomerID
WHERE  CrmMarketingDetail.GCrmMarketingID = @GCrmMarketingID";

            ExecuteCommand(commandString);
        }

        #endregion

        #region CRMFactorService

        /// <summary>
        /// Makes factor-service numbers unique within each AccYear, then enforces that with a
        /// unique index and redefines the listing procedure. The renumbering must run before the
        /// index, because CREATE UNIQUE INDEX fails while duplicate pairs remain.
        /// </summary>
        private void CRMFactorService()
        {
            // Runs only if some (AccYear, CRMFactorServiceNo) pair appears more than once. When it
            // runs, it renumbers every row in every year, not just the duplicates. Within each
            // year, rows are ordered by date, then old number, then ID, and numbered 1, 2, 3, and
            // so on. Each number is left-padded to six digits: RIGHT('000000' + '12', 6) gives
            // '000012'.
            string commandString = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[CRMFactorService] GROUP BY AccYear, CRMFactorServiceNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE CRMFactorService SET [CRMFactorServiceNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM CRMFactorService INNER JOIN (
		SELECT GCRMFactorServiceID, ROW_NUMBER() OVER (PARTITION BY AccYear ORDER BY CRMFactorServiceDate, CRMFactorServiceNo, CRMFactorServiceID) AS NID
		FROM CRMFactorService) AS PPT ON CRMFactorService.GCRMFactorServiceID = PPT.GCRMFactorServiceID
END";

            ExecuteCommand(commandString);

            // The key is (CRMFactorServiceNo, AccYear), so the same number can repeat in different
            // years but not within one year. IGNORE_DUP_KEY = OFF makes any duplicate insert or
            // update fail instead of being skipped.
            commandString = @"CREATE UNIQUE NONCLUSTERED INDEX IX_CRMFactorServiceNo ON dbo.CRMFactorService
	(
	CRMFactorServiceNo,
	AccYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

            ExecuteCommand(commandString);

            // Lists one year's factors with their reception, branch, account, customer and
            // audit-user names. CRMReception and Branches are INNER joins, so a factor missing
            // either one is left out. The account, customer and the three user lookups are LEFT
            // joins and return null when there is no match.
            commandString = @"ALTER PROCEDURE [dbo].[usp_CRMFactorServiceSelectAll]
(
    @AccYear int
)
AS
        
SET NOCOUNT ON
        
SELECT  FactorService.GCRMReceptionID, FactorService.GBranchID, FactorService.GCustomerID, FactorService.GCRMFactorServiceID, FactorService.AccYear, 
        FactorService.GCompanyID, FactorService.GCreatedBy, FactorService.CreatedDate, FactorService.GLastUpdatedBy, FactorService.LastUpdatedDate, 
        FactorService.GOkBy, FactorService.OkDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, 
        TUA_User_2.uName AS OkByName, FactorService.CRMFactorServiceID, FactorService.CRMFactorServiceNo, FactorService.CRMFactorServiceDate, 
        FactorService.CRMFactorServiceStatusCode, FactorService.CRMFactorServiceDesc, FactorService.CRMFactorServiceDescript1, 
        FactorService.CRMFactorServiceDescript2, FactorService.CRMFactorServiceDescript3, FactorService.CRMFactorServiceDescript4, 
        FactorService.CRMFactorServiceDescript5, FactorService.GOrderStockID, FactorService.GSanadID, FactorService.GSubDetailID, FactorService.GMDaryaftAccID, 
        dbo.tblCoding.AccCode AS MDaryaftAccCode, dbo.tblCoding.AccName AS MDaryaftAccName, dbo.Branches.BranchCode, dbo.Branches.BranchName, 
        dbo.CRMReception.CRMReceptionNo, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName
FROM  dbo.CRMFactorService AS FactorService INNER JOIN
        dbo.CRMReception ON FactorService.GCRMReceptionID = dbo.CRMReception.GCRMReceptionID INNER JOIN
        dbo.Branches ON FactorService.GBranchID = dbo.Branches.GBranchId LEFT OUTER JOIN
        dbo.tblCoding ON FactorService.GMDaryaftAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
        dbo.TUA_User AS TUA_User_1 ON TUA_User_1.GuCode = FactorService.GLastUpdatedBy LEFT OUTER JOIN   
        dbo.TUA_User AS TUA_User_2 ON FactorService.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
        dbo.TUA_User ON FactorService.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
        dbo.tblCustomer ON FactorService.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE AccYear = @AccYear
ORDER BY CAST(FactorService.CRMFactorServiceNo AS BIGINT) DESC";

            // The ORDER BY casts CRMFactorServiceNo to BIGINT so the numbers sort by value, newest
            // first. Every number in the selected year must therefore be all digits, or the cast
            // raises an error. The zero-padded numbers from the renumbering above meet this rule.
            ExecuteCommand(commandString);
        }

        #endregion
    }
}
