/*
 * Creates the SQL Server tables, column defaults, seed rows, stored procedures and views that back
 * the CRMFactorGhest, CRMActivityResult and customer satisfaction tour data. Each step builds one
 * SQL batch as a string and passes it to ExecuteCommand. The calls are ordered so that tables, and
 * the CSTourDesc column, exist before the procedures and views that name them. Most procedures and
 * views are first created with a placeholder body and then given their real definition with ALTER.
 * Each CREATE or ALTER of a procedure or view gets its own call because SQL Server requires such a
 * statement to start its batch.
 */
using System.Windows.Forms;
using DORSANEX.CommonLibrary;

namespace DORSANEX.CRM.Win
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates CRMFactorGhest, which uses an int identity as the clustered key and keeps a
        /// separate GUID column. Its column defaults are attached in a later batch.
        /// </summary>
        private void CRMFactorGhest()
        {

            string SQL = @"CREATE TABLE [dbo].[CRMFactorGhest](
	[CRMFactorGhestID] [int] IDENTITY(1,1) NOT NULL,
	[GCRMFactorGhestID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GhestNo] [int] NOT NULL,
	[GhestDate] [datetime] NOT NULL,
	[GhestPrice] [decimal](18, 0) NOT NULL,
	[PayDate] [datetime] NULL,
	[PayPrice] [decimal](18, 0) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GCRMFactorServiceID] [uniqueidentifier] NULL,
	[GDaryaftID] [uniqueidentifier] NULL,
	[UserCreate] [bit] NOT NULL,
	[DaryaftTypeCode] [tinyint] NOT NULL,
 CONSTRAINT [PK_CRMFactorGhest] PRIMARY KEY CLUSTERED 
(
	[CRMFactorGhestID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            // This CREATE has no existence check, so SQL Server rejects it on a database that
            // already has the table.
            ExecuteCommand(SQL);//--1

            // The four defaults run as one batch. Example: an insert that supplies only GhestNo,
            // GhestDate and GhestPrice gets PayPrice 0, UserCreate 0, DaryaftTypeCode 1 and a
            // fresh newid() GUID. The nullable columns (PayDate, GCompanyID, GCRMFactorServiceID,
            // GDaryaftID) stay NULL.
            SQL = @"ALTER TABLE [dbo].[CRMFactorGhest] ADD  CONSTRAINT [DF_CRMFactorGhest_PayPrice]  DEFAULT ((0)) FOR [PayPrice]
ALTER TABLE [dbo].[CRMFactorGhest] ADD  CONSTRAINT [DF_CRMFactorGhest_GCRMFactorGhestID]  DEFAULT (newid()) FOR [GCRMFactorGhestID]
ALTER TABLE [dbo].[CRMFactorGhest] ADD  CONSTRAINT [DF_CRMFactorGhest_UserCreate]  DEFAULT ((0)) FOR [UserCreate]
ALTER TABLE [dbo].[CRMFactorGhest] ADD  CONSTRAINT [DF_CRMFactorGhest_DaryaftTypeCode]  DEFAULT ((1)) FOR [DaryaftTypeCode]";

            ExecuteCommand(SQL);//--2

            SQL = @"";

            ExecuteCommand(SQL);//--3
        }

        /// <summary>
        /// Creates CRMActivityResult, keyed only by a GUID, and then seeds two rows with fixed keys
        /// and titles.
        /// </summary>
        private void CRMActivityResult()
        {
            string SQL = @"CREATE TABLE [dbo].[CRMActivityResult](
	[GCRMActivityResultID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[CRMActivityResultTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_CRMActivityResult] PRIMARY KEY CLUSTERED 
(
	[GCRMActivityResultID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(SQL);//--1

            // The newid() default covers rows inserted without a key. The seed rows below supply
            // literal GUIDs, so those two rows have the same key in every database this runs on.
            SQL = @"ALTER TABLE [dbo].[CRMActivityResult] ADD  CONSTRAINT [DF_CRMActivityResult_GCRMActivityResultID]  DEFAULT (newid()) FOR [GCRMActivityResultID]";

            ExecuteCommand(SQL);//--2

            // This is an upsert. If no row has this key, the row is inserted; otherwise only its
            // title is overwritten. Rerunning the batch therefore never collides with the primary
            // key, and it resets the title to the text given here.
            SQL = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityResult] WHERE [GCRMActivityResultID] = '093b25c6-b8db-46da-88db-b57af1787352')
BEGIN
	INSERT INTO [CRMActivityResult] ([GCRMActivityResultID], [CRMActivityResultTitle])
	VALUES ('093b25c6-b8db-46da-88db-b57af1787352' , N'پیامک ارسال شد')
END
ELSE
BEGIN
	UPDATE [CRMActivityResult] SET [CRMActivityResultTitle] = N'پیامک ارسال شد'
	WHERE [GCRMActivityResultID] = '093b25c6-b8db-46da-88db-b57af1787352'
END";

            ExecuteCommand(SQL);//--3

            // The second seed row uses the same insert-or-update pattern, in its own batch,
            // independent of the first.
            SQL = @"IF NOT EXISTS (SELECT 1 FROM [CRMActivityResult] WHERE [GCRMActivityResultID] = '71bfcd81-b947-4c5b-97ef-9332c552e83c')
BEGIN
	INSERT INTO [CRMActivityResult] ([GCRMActivityResultID], [CRMActivityResultTitle])
	VALUES ('71bfcd81-b947-4c5b-97ef-9332c552e83c' , N'خطا در ارسال پیامک')
END
ELSE
BEGIN
	UPDATE [CRMActivityResult] SET [CRMActivityResultTitle] = N'خطا در ارسال پیامک'
	WHERE [GCRMActivityResultID] = '71bfcd81-b947-4c5b-97ef-9332c552e83c'
END";

            ExecuteCommand(SQL);//--4
        }


        /// <summary>
        /// Builds the customer satisfaction schema in dependency order. First come the parameter,
        /// tour, tour-detail and result tables. Then come the tour insert, tour update and detail
        /// insert procedures, and finally three views that join these tables to user, activity-kind
        /// and customer data.
        /// </summary>
        private void CustomerSatisfaction()
        {
            // Parameter rows are keyed by GUID alone. CustomerSatisfactionResult.GCSParamID points
            // at them, and View_CustomerSatisfactionResult joins on that key.
            string SQL = @"CREATE TABLE [dbo].[CustomerSatisfactionParams](
	[GCSParamID] [uniqueidentifier] NOT NULL,
	[CSTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_CustomerSatisfactionParams] PRIMARY KEY CLUSTERED 
(
	[GCSParamID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(SQL);//--1

            SQL = "ALTER TABLE [dbo].[CustomerSatisfactionParams] ADD  CONSTRAINT [DF_CustomerSatisfactionParams_GCSParamID]  DEFAULT (newid()) FOR [GCSParamID]";
            ExecuteCommand(SQL);//--2

            // The clustered primary key is the GUID. The identity int is only a running number.
            // Dates are stored as nvarchar(10) text, so any ordering or range test on them
            // compares strings. The updated, ok and takmil columns are nullable and start empty.
            SQL = @"CREATE TABLE [dbo].[CustomerSatisfactionTour](
	[CustomerSatisfactionTourID] [int] IDENTITY(1,1) NOT NULL,
	[GCustomerSatisfactionTourID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[CSTourNumber] [nvarchar](10) NOT NULL,
	[CSTourYear] [int] NOT NULL,
	[CSTourFromDate] [nvarchar](10) NOT NULL,
	[CSTourToDate] [nvarchar](10) NOT NULL,
	[CSTourStatusCode] [tinyint] NOT NULL,
	[GuCode] [uniqueidentifier] NOT NULL,
	[CRMActivityKindCode] [int] NOT NULL,
	[SaveToCRM] [bit] NOT NULL,
	[GCreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
	[GTakmilBy] [uniqueidentifier] NULL,
	[LastTakmilDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_CustomerSatisfactionTour] PRIMARY KEY CLUSTERED 
(
	[GCustomerSatisfactionTourID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(SQL);//--3

            SQL = "ALTER TABLE [dbo].[CustomerSatisfactionTour] ADD  CONSTRAINT [DF_CustomerSatisfactionTour_GCustomerSatisfactionTourID]  DEFAULT (newid()) FOR [GCustomerSatisfactionTourID]";
            ExecuteCommand(SQL);//--4

            // CSTourDesc is added as a nullable column after the table exists. It must come before
            // the ALTER PROCEDURE and ALTER VIEW batches below, because SQL Server checks column
            // names on existing tables when compiling them.
            SQL = "ALTER TABLE [dbo].[CustomerSatisfactionTour] ADD CSTourDesc nvarchar(200)";
            ExecuteCommand(SQL);//--4

            // One detail row links a customer to a tour through GCustomerSatisfactionTourID. No
            // foreign key is declared, so that link exists only through the values the procedures
            // write and the joins in the views.
            SQL = @"CREATE TABLE [dbo].[CustomerSatisfactionTourDetail](
	[GCSTourDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCustomerSatisfactionTourID] [uniqueidentifier] NOT NULL,
	[GCustomerID] [uniqueidentifier] NOT NULL,
	[TourDate] [nvarchar](10) NOT NULL,
	[RowNo] [int] NOT NULL,
	[LastBedehiPrice] [decimal](18, 0) NOT NULL,
	[LastFactorDate] [nvarchar](10) NOT NULL,
	[CSTourDetailStatusCode] [int] NOT NULL,
 CONSTRAINT [PK_CustomerSatisfactionTourDetail] PRIMARY KEY CLUSTERED 
(
	[GCSTourDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(SQL);//--5

            SQL = "ALTER TABLE [dbo].[CustomerSatisfactionTourDetail] ADD  CONSTRAINT [DF_CustomerSatisfactionTourDetail_CustomerSatisfactionTourDetailID]  DEFAULT (newid()) FOR [GCSTourDetailID]";
            ExecuteCommand(SQL);//--6

            // Each result row ties one tour-detail row to one parameter. CreatedDate and
            // LastUpdatedDate here are nvarchar(50), not the 10-character dates used on the tour
            // table.
            SQL = @"CREATE TABLE [dbo].[CustomerSatisfactionResult](
	[GCSResultID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCSTourDetailID] [uniqueidentifier] NOT NULL,
	[RegDate] [nvarchar](10) NOT NULL,
	[GCSParamID] [uniqueidentifier] NOT NULL,
	[Result] [int] NOT NULL,
	[ResultDesc] [nvarchar](500) NOT NULL,
	[CreatedBy] [uniqueidentifier] NOT NULL,
	[CreatedDate] [nvarchar](50) NOT NULL,
	[LastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](50) NULL,
 CONSTRAINT [PK_CustomerSatisfactionResult] PRIMARY KEY CLUSTERED 
(
	[GCSResultID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(SQL);//--7

            SQL = "ALTER TABLE [dbo].[CustomerSatisfactionResult] ADD  CONSTRAINT [DF_CustomerSatisfactionResult_GCSResultID]  DEFAULT (newid()) FOR [GCSResultID]";
            ExecuteCommand(SQL);//--8

            //procudures
            SQL = @"CREATE PROCEDURE [dbo].[usp_CustomerSatisfactionTourInsert]
AS 
SELECT * FROM [CustomerSatisfactionTour]";
            ExecuteCommand(SQL);//--9

            // The procedure generates the GUID itself with NEWID() instead of relying on the
            // column default, so that it can return the key. It does so with the final SELECT, as
            // a one-row result named GCustomerSatisfactionTourId. The server fills the identity
            // column, and SET NOCOUNT ON keeps row-count messages out of what the caller reads.
            string procedures = @"ALTER PROCEDURE [dbo].[usp_CustomerSatisfactionTourInsert] 
(
	@CSTourNumber nvarchar(10),
	@CSTourYear int,
	@CSTourFromDate nvarchar(10),
	@CSTourToDate nvarchar(10),
    @CSTourStatusCode tinyint,
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@GOkBy uniqueidentifier,
	@OkDate nvarchar(10),
	@GTakmilBy uniqueidentifier,
	@LastTakmilDate nvarchar(10),
    @GuCode uniqueidentifier,
	@CRMActivityKindCode int,
	@SaveToCRM bit,
    @CSTourDesc nvarchar(200)
)
AS

SET NOCOUNT ON

DECLARE @GCustomerSatisfactionTourId uniqueidentifier
SET @GCustomerSatisfactionTourId = NEWID()

INSERT INTO [CustomerSatisfactionTour] (
	[GCustomerSatisfactionTourId],
	[CSTourNumber],
	[CSTourDesc],
	[CSTourYear],
	[CSTourFromDate],
	[CSTourToDate],
    [CSTourStatusCode],
	[GCreatedBy],
	[CreatedDate],
	[GLastUpdatedBy],
	[LastUpdatedDate],
	[GOkBy],
	[OkDate],
	[GTakmilBy],
	[LastTakmilDate],
    [GuCode],
	[CRMActivityKindCode],
	[SaveToCRM]
) VALUES (
	@GCustomerSatisfactionTourId,
	@CSTourNumber,
	@CSTourDesc,
	@CSTourYear,
	@CSTourFromDate,
	@CSTourToDate,
    @CSTourStatusCode,
	@GCreatedBy,
	@CreatedDate,
	@GLastUpdatedBy,
	@LastUpdatedDate,
	@GOkBy,
	@OkDate,
	@GTakmilBy,
	@LastTakmilDate,
    @GuCode,
	@CRMActivityKindCode,
	@SaveToCRM
)

SELECT @GCustomerSatisfactionTourId AS GCustomerSatisfactionTourId";
            ExecuteCommand(procedures);//--10

            SQL = @"CREATE PROCEDURE [dbo].[usp_CustomerSatisfactionTourUpdate]
AS 
SELECT * FROM [CustomerSatisfactionTour]";
            ExecuteCommand(SQL);//--11

            // Every column is overwritten, including GCreatedBy and CreatedDate, so the caller
            // must pass the current values of fields it does not mean to change. A GUID that
            // matches no row updates nothing and raises no error.
            procedures = @"ALTER PROCEDURE [dbo].[usp_CustomerSatisfactionTourUpdate] 
(
	@GCustomerSatisfactionTourId uniqueidentifier,
	@CSTourNumber nvarchar(10),
	@CSTourYear int,
	@CSTourFromDate nvarchar(10),
	@CSTourToDate nvarchar(10),
    @CSTourStatusCode tinyint,
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@GOkBy uniqueidentifier,
	@OkDate nvarchar(10),
	@GTakmilBy uniqueidentifier,
	@LastTakmilDate nvarchar(10),
    @GuCode uniqueidentifier,
	@CRMActivityKindCode int,
	@SaveToCRM bit,
    @CSTourDesc nvarchar(200)
)
AS

SET NOCOUNT ON

UPDATE
	[CustomerSatisfactionTour]
SET
	[CSTourNumber] = @CSTourNumber,
	[CSTourDesc] = @CSTourDesc,
	[CSTourYear] = @CSTourYear,
	[CSTourFromDate] = @CSTourFromDate,
	[CSTourToDate] = @CSTourToDate,
	[CSTourStatusCode] = @CSTourStatusCode,
	[GCreatedBy] = @GCreatedBy,
	[CreatedDate] = @CreatedDate,
	[GLastUpdatedBy] = @GLastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
	[GOkBy] = @GOkBy,
	[OkDate] = @OkDate,
	[GTakmilBy] = @GTakmilBy,
	[LastTakmilDate] = @LastTakmilDate,
    [GuCode] = @GuCode,
	[CRMActivityKindCode] = @CRMActivityKindCode,
	[SaveToCRM] = @SaveToCRM
WHERE
	[GCustomerSatisfactionTourId] = @GCustomerSatisfactionTourId";
            ExecuteCommand(procedures);//--12


            // Unlike the tour procedures, this one is created in a single step with its full body
            // and no following ALTER. It uses the same NEWID() plus SELECT pattern to return the
            // new GCSTourDetailID.
            SQL = @"CREATE PROCEDURE [dbo].[usp_CustomerSatisfactionTourDetailInsert] (
	@GCustomerSatisfactionTourId uniqueidentifier,
	@GCustomerId uniqueidentifier,
	@TourDate nvarchar(10),
	@RowNo int,
	@LastBedehiPrice decimal(18, 0),
	@LastFactorDate nvarchar(10),
	@CSTourDetailStatusCode int
)
AS

SET NOCOUNT ON

DECLARE @GCSTourDetailID uniqueidentifier
SET @GCSTourDetailID = NEWID()

INSERT INTO [CustomerSatisfactionTourDetail] (
	[GCSTourDetailID],
	[GCustomerSatisfactionTourId],
	[GCustomerId],
	[TourDate],
	[RowNo],
	[LastBedehiPrice],
	[LastFactorDate],
	[CSTourDetailStatusCode]
) VALUES (
	@GCSTourDetailID,
	@GCustomerSatisfactionTourId,
	@GCustomerId,
	@TourDate,
	@RowNo,
	@LastBedehiPrice,
	@LastFactorDate,
	@CSTourDetailStatusCode
)

SELECT @GCSTourDetailID AS GCSTourDetailID";
            ExecuteCommand(SQL);//--13

            // This placeholder view exists only so that the ALTER VIEW below has an object to
            // redefine.
            SQL = @"CREATE VIEW [dbo].[View_CustomerSatisfactionTour]
AS 
SELECT * FROM [CustomerSatisfactionTour]";
            ExecuteCommand(SQL);//--14

            // The INNER JOIN to CRMActivityKind drops any tour whose CRMActivityKindCode has no
            // matching CRMActivityKindID. The LEFT joins to TUA_User keep tours whose user GUIDs
            // are NULL or unmatched, leaving those name columns NULL. The CASE maps status code 1,
            // code 2 and every other value to three different titles. The join on GuCode exposes
            // the user's uID as UserId.
            string views = @"ALTER VIEW [dbo].[View_CustomerSatisfactionTour]
AS
SELECT CSTour.CustomerSatisfactionTourID, CSTour.GCustomerSatisfactionTourID, CSTour.CSTourNumber, CSTour.CSTourDesc, CSTour.CSTourYear, CSTour.CSTourFromDate, 
    CSTour.CSTourToDate, CASE CSTour.CSTourStatusCode WHEN 1 THEN ثبت شده' WHEN 2 THEN تائید شده' ELSE تKamیل شده' END AS CSTourStatusTitle, 
	CSTour.GuCode, CSTour.CRMActivityKindCode, CSTour.SaveToCRM, CSTour.GCreatedBy, CSTour.CreatedDate, CSTour.GLastUpdatedBy, CSTour.LastUpdatedDate, 
	CSTour.CSTourStatusCode, CSTour.GOkBy, CSTour.OkDate, CSTour.GTakmilBy, CSTour.LastTakmilDate, Karshenas.uID AS UserId, Creator.uName AS CreatedByName, 
	dbo.CRMActivityKind.CRMActivityKindName, Updator.uName AS LastUpdatedByName, Okeyer.uName AS OkByName, Takmiler.uName AS TakmilByName
FROM dbo.CustomerSatisfactionTour AS CSTour INNER JOIN
    dbo.CRMActivityKind ON CSTour.CRMActivityKindCode = dbo.CRMActivityKind.CRMActivityKindID LEFT OUTER JOIN
    dbo.TUA_User AS Okeyer ON CSTour.GOkBy = Okeyer.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Takmiler ON CSTour.GTakmilBy = Takmiler.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Updator ON CSTour.GLastUpdatedBy = Updator.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Creator ON CSTour.GCreatedBy = Creator.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Karshenas ON CSTour.GuCode = Karshenas.GuCode";
            ExecuteCommand(views);//--15

            // This placeholder also selects from CustomerSatisfactionTour. Only the ALTER below
            // gives the view its detail columns.
            SQL = @"CREATE VIEW [dbo].[View_CustomerSatisfactionTourDetail]
AS 
SELECT * FROM [CustomerSatisfactionTour]";
            ExecuteCommand(SQL);//--16

            // Both joins are INNER, so a detail row appears only when its customer exists in
            // View_Customer and its tour row exists. View_Customer must already exist when this
            // batch runs. Status code 1 maps to one title and every other value to the other.
            views = @"ALTER VIEW [dbo].[View_CustomerSatisfactionTourDetail]
AS
SELECT  CSTourDetail.GCSTourDetailID, CSTourDetail.GCustomerSatisfactionTourID, CSTourDetail.GCustomerID, CSTourDetail.TourDate, CSTourDetail.RowNo, 
    CSTourDetail.LastBedehiPrice, CSTourDetail.LastFactorDate, CSTourDetail.CSTourDetailStatusCode, Cust.Code AS CustNo, Cust.PreName, Cust.Name AS CustName, 
    Cust.Address, Cust.Phone, Cust.Mobile, Cust.FaxNo, Cust.EshterakNo, Cust.CompanyName, Cust.RegistNo, Cust.PostCode, Cust.CityTelCode, Cust.ProvinceName, 
    Cust.CityNameFarsi, CASE CSTourDetail.CSTourDetailStatusCode WHEN 1 THEN ویزیت نشده' ELSE ویزیت شده' END AS CSTourDetailStatusTitle, 
    dbo.CustomerSatisfactionTour.CSTourNumber, dbo.CustomerSatisfactionTour.CSTourYear, dbo.CustomerSatisfactionTour.CSTourFromDate, 
    dbo.CustomerSatisfactionTour.CSTourToDate, dbo.CustomerSatisfactionTour.CSTourStatusCode, dbo.CustomerSatisfactionTour.CSTourDesc
FROM  dbo.CustomerSatisfactionTourDetail AS CSTourDetail INNER JOIN
    dbo.View_Customer AS Cust ON CSTourDetail.GCustomerID = Cust.GCustomerID INNER JOIN
    dbo.CustomerSatisfactionTour ON CSTourDetail.GCustomerSatisfactionTourID = dbo.CustomerSatisfactionTour.GCustomerSatisfactionTourID";
            ExecuteCommand(views);//--17

            // This placeholder view gives the ALTER in the next batch an object to replace.
            SQL = @"CREATE VIEW [dbo].[View_CustomerSatisfactionResult]
AS 
SELECT * FROM [CustomerSatisfactionTour]";
            ExecuteCommand(SQL);//--18

            // The INNER joins require both the parameter row and the creating user to exist. The
            // last updater is LEFT joined, so rows never updated (LastUpdatedBy NULL) still
            // appear, with LastUpdatedByName NULL.
            views = @"ALTER VIEW [dbo].[View_CustomerSatisfactionResult]
AS
SELECT  dbo.CustomerSatisfactionResult.GCSResultID, dbo.CustomerSatisfactionResult.GCSTourDetailID, dbo.CustomerSatisfactionResult.RegDate, 
        dbo.CustomerSatisfactionResult.GCSParamID, dbo.CustomerSatisfactionResult.Result, dbo.CustomerSatisfactionResult.ResultDesc, 
        dbo.CustomerSatisfactionResult.CreatedBy, dbo.CustomerSatisfactionResult.CreatedDate, dbo.CustomerSatisfactionResult.LastUpdatedBy, 
        dbo.CustomerSatisfactionResult.LastUpdatedDate, dbo.CustomerSatisfactionParams.CSTitle, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName
FROM    dbo.CustomerSatisfactionResult INNER JOIN dbo.CustomerSatisfactionParams ON 
        dbo.CustomerSatisfactionResult.GCSParamID = dbo.CustomerSatisfactionParams.GCSParamID INNER JOIN dbo.TUA_User ON 
        dbo.CustomerSatisfactionResult.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN dbo.TUA_User AS TUA_User_1 ON 
        dbo.CustomerSatisfactionResult.LastUpdatedBy = TUA_User_1.GuCode";
            ExecuteCommand(views);//--19
        }
    }
}
