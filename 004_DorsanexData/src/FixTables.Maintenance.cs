/*
 * Creates the tables of a repair-and-maintenance schema under [ast] by passing SQL strings to
 * ExecuteCommand: one CREATE TABLE per table, then a single batch that adds defaults, foreign keys
 * and check constraints. The tables form a hierarchy. A repair order owns items, and an item owns
 * numbered attempts. Costs, used parts, inspections, attachments, status history, stock links and
 * asset-operation links belong to an item, and optionally to an attempt. Lookup tables for
 * statuses, transitions, failure types, repair types, workshops and settings are scoped by
 * GCompanyID plus a code. The run needs the [ast] schema to exist and none of these tables or
 * constraint names to be present yet.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Reuses one command variable for 20 ExecuteCommand calls: 19 table creations followed by
        /// one constraint batch. No table declares a foreign key inline, so the nineteen CREATE
        /// TABLE statements can run in any order among themselves. The final batch must run last,
        /// because its foreign keys name tables from every earlier step. For example,
        /// MaintenanceStockLink, created third, points at MaintenanceRepairAttempt, which is
        /// created last. No step checks for existing objects, so the method assumes a database
        /// where none of them exist.
        /// </summary>
        private void Maintenance()
        {
            // Holds the statuses each company defines, grouped by StatusTypeCode. The three-column
            // unique constraint does two jobs. First, it keeps codes distinct per company and
            // type: company A may have type 1 code 10 and type 2 code 10, but a second A/1/10 row
            // is rejected. Second, it is the key that the composite foreign keys from transitions
            // and history point at. SQL Server only accepts a primary key or unique constraint as
            // a foreign-key target, so removing or reshaping it breaks those foreign keys. IsFinal
            // defaults to 0 and DisplayOrder must be zero or more.
            string command = @"CREATE TABLE [ast].[MaintenanceStatus](
	[MaintenanceStatusID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceStatusID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[StatusTypeCode] [tinyint] NOT NULL,
	[StatusCode] [int] NOT NULL,
	[StatusTitle] [nvarchar](150) NOT NULL,
	[DisplayOrder] [int] NOT NULL,
	[IsFinal] [bit] NOT NULL,
	[IsActive] [bit] NOT NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceStatus] PRIMARY KEY CLUSTERED 
(
	[MaintenanceStatusID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceStatus_CompanyTypeCode] UNIQUE NONCLUSTERED 
(
	[GCompanyID] ASC,
	[StatusTypeCode] ASC,
	[StatusCode] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceStatus_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceStatusID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // Every table follows the same key pattern. An int or bigint IDENTITY primary key is
            // the clustered index, and a GUID column gets its own unique nonclustered constraint.
            // All foreign keys in the final batch reference the GUID columns through these
            // UQ_..._GID constraints, never the identity values. The identity therefore only
            // orders rows physically, while the GUID is the value other tables store.
            ExecuteCommand(command);
            // Lists the allowed moves between statuses of one company and status type. Both
            // foreign keys reuse GCompanyID and StatusTypeCode together with FromStatusCode or
            // ToStatusCode, so both ends must exist as statuses of that same company and type. The
            // route constraint includes OperationCode, so 10 to 20 under operation 1 and 10 to 20
            // under operation 2 can coexist, while repeating either one is rejected. The NotSame
            // check rejects a route such as 10 to 10.
            command = @"CREATE TABLE [ast].[MaintenanceStatusTransition](
	[MaintenanceStatusTransitionID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceStatusTransitionID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[StatusTypeCode] [tinyint] NOT NULL,
	[FromStatusCode] [int] NOT NULL,
	[ToStatusCode] [int] NOT NULL,
	[OperationCode] [int] NOT NULL,
	[IsActive] [bit] NOT NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceStatusTransition] PRIMARY KEY CLUSTERED 
(
	[MaintenanceStatusTransitionID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceStatusTransition_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceStatusTransitionID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceStatusTransition_Route] UNIQUE NONCLUSTERED 
(
	[GCompanyID] ASC,
	[StatusTypeCode] ASC,
	[FromStatusCode] ASC,
	[ToStatusCode] ASC,
	[OperationCode] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // ROWGUIDCOL only marks the column as the table's row GUID; it does not fill it.
            // Values come from the newid() default added in the final batch. Until that batch has
            // run, an insert that leaves the GUID column out fails, because the column is NOT
            // NULL.
            ExecuteCommand(command);
            // Connects a repair order, and optionally one of its items or attempts, to stock
            // documents: receipt, order or transfer. StockOperationTypeCode is limited to 1
            // through 7 by a later check. Another check requires at least one of GReceiptStockID,
            // GOrderStockID or GTransferID to be set, so a row with only item-level IDs fails. The
            // document GUIDs have no foreign key, and apart from the GUID nothing is unique, so
            // the same document may be linked several times.
            command = @"CREATE TABLE [ast].[MaintenanceStockLink](
	[MaintenanceStockLinkID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceStockLinkID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairOrderID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairOrderItemID] [uniqueidentifier] NULL,
	[GMaintenanceRepairAttemptID] [uniqueidentifier] NULL,
	[StockOperationTypeCode] [tinyint] NOT NULL,
	[GReceiptStockID] [uniqueidentifier] NULL,
	[GReceiptStockItemID] [uniqueidentifier] NULL,
	[GOrderStockID] [uniqueidentifier] NULL,
	[GOrderStockItemID] [uniqueidentifier] NULL,
	[GTransferID] [uniqueidentifier] NULL,
	[Description] [nvarchar](1000) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceStockLink] PRIMARY KEY CLUSTERED 
(
	[MaintenanceStockLinkID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceStockLink_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceStockLinkID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // The audit columns (GCreatedBy, CreatedDate, GLastUpdatedBy, LastUpdatedDate, GOkBy,
            // OkDate) repeat in every table. They are nullable and get no default or foreign key
            // here. The dates are 10-character strings with no format check, so sorting or
            // comparing them is a text comparison, and the writer decides their layout.
            ExecuteCommand(command);
            // Records each status change of an order, with item and attempt optional. It uses a
            // bigint identity instead of int. Only NewStatusCode is covered by a foreign key, a
            // composite one with GCompanyID and StatusTypeCode. OldStatusCode and OperationCode
            // are nullable and unconstrained, so any int or null is accepted there.
            // OperationDateTime defaults to sysdatetime() and, as datetime2(0), keeps whole
            // seconds only. A time ending in .7 seconds is rounded when stored.
            command = @"CREATE TABLE [ast].[MaintenanceStatusHistory](
	[MaintenanceStatusHistoryID] [bigint] IDENTITY(1,1) NOT NULL,
	[GMaintenanceStatusHistoryID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairOrderID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairOrderItemID] [uniqueidentifier] NULL,
	[GMaintenanceRepairAttemptID] [uniqueidentifier] NULL,
	[StatusTypeCode] [tinyint] NOT NULL,
	[OldStatusCode] [int] NULL,
	[NewStatusCode] [int] NOT NULL,
	[OperationCode] [int] NULL,
	[OperationDateTime] [datetime2](0) NOT NULL,
	[GUserID] [uniqueidentifier] NULL,
	[Description] [nvarchar](1000) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceStatusHistory] PRIMARY KEY CLUSTERED 
(
	[MaintenanceStatusHistoryID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceStatusHistory_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceStatusHistoryID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // The tables created so far have no foreign keys yet. Between these calls, rows could
            // be inserted that the final batch would then reject, because that batch adds its
            // foreign keys and checks WITH CHECK against existing data.
            ExecuteCommand(command);
            // Holds one settings row per company, enforced by UQ_ast_MaintenanceSetting_Company,
            // so a second row for the same GCompanyID fails. The four inventory GUIDs and four
            // kind codes are nullable and have no foreign key. Defaults added later are:
            // RepairOrderPrefix N'RT', RequireFinalInspection 1, and 0 for
            // AllowDirectWorkshopSend, AllowInstallWithoutInspection and
            // AllowScrapWithoutInspection. Nothing in the schema ties the prefix to
            // MaintenanceRepairOrder.RepairOrderNo.
            command = @"CREATE TABLE [ast].[MaintenanceSetting](
	[MaintenanceSettingID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceSettingID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[GRemovedPartInvID] [uniqueidentifier] NULL,
	[GWorkshopInvID] [uniqueidentifier] NULL,
	[GRepairedPartInvID] [uniqueidentifier] NULL,
	[GScrapInvID] [uniqueidentifier] NULL,
	[RemovedPartReciveKindCode] [int] NULL,
	[InstallOrderKindCode] [int] NULL,
	[RepairConsumeOrderKindCode] [int] NULL,
	[ScrapOrderKindCode] [int] NULL,
	[RepairOrderPrefix] [nvarchar](10) NOT NULL,
	[RequireFinalInspection] [bit] NOT NULL,
	[AllowDirectWorkshopSend] [bit] NOT NULL,
	[AllowInstallWithoutInspection] [bit] NOT NULL,
	[AllowScrapWithoutInspection] [bit] NOT NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceSetting] PRIMARY KEY CLUSTERED 
(
	[MaintenanceSettingID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceSetting_Company] UNIQUE NONCLUSTERED 
(
	[GCompanyID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceSetting_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceSettingID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // Settings rows are not referenced by any foreign key below. They can be removed
            // without first deleting rows elsewhere.
            ExecuteCommand(command);
            // Lists parts consumed by an item, with the attempt optional. Later checks apply these
            // rules: Quantity must be above zero, with four decimals allowed; UnitPrice is null or
            // zero or more, in whole units; and SourceTypeCode must be 1 or 2. A further check
            // requires GOrderStockID whenever SourceTypeCode is 1. A row with source 1 and no
            // order document is rejected, while source 2 with no document passes. GKalaID and the
            // stock GUIDs have no foreign key.
            command = @"CREATE TABLE [ast].[MaintenanceRepairUsedPart](
	[MaintenanceRepairUsedPartID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceRepairUsedPartID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairOrderItemID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairAttemptID] [uniqueidentifier] NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[GKalaSerialID] [uniqueidentifier] NULL,
	[SerialNo] [nvarchar](100) NULL,
	[Quantity] [decimal](18, 4) NOT NULL,
	[UnitPrice] [decimal](18, 0) NULL,
	[SourceTypeCode] [tinyint] NOT NULL,
	[GOrderStockID] [uniqueidentifier] NULL,
	[GOrderStockItemID] [uniqueidentifier] NULL,
	[Description] [nvarchar](1000) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceRepairUsedPart] PRIMARY KEY CLUSTERED 
(
	[MaintenanceRepairUsedPartID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceRepairUsedPart_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceRepairUsedPartID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // Used-part rows reference both the item and the attempt by GUID only. Nothing here
            // checks that the attempt belongs to that same item.
            ExecuteCommand(command);
            // Defines each company's repair types. The pair (GCompanyID, RepairTypeCode) is
            // unique, so codes repeat only across companies. RepairCategoryCode is limited to 1
            // through 5 by a later check, DisplayOrder must be zero or more with default 0, and
            // IsActive defaults to 1. Order items point at this table through
            // GMaintenanceRepairTypeID, so a type in use cannot be deleted.
            command = @"CREATE TABLE [ast].[MaintenanceRepairType](
	[MaintenanceRepairTypeID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceRepairTypeID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[RepairTypeCode] [nvarchar](20) NOT NULL,
	[RepairTypeTitle] [nvarchar](150) NOT NULL,
	[RepairCategoryCode] [tinyint] NOT NULL,
	[Description] [nvarchar](500) NULL,
	[DisplayOrder] [int] NOT NULL,
	[IsActive] [bit] NOT NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceRepairType] PRIMARY KEY CLUSTERED 
(
	[MaintenanceRepairTypeID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceRepairType_CompanyCode] UNIQUE NONCLUSTERED 
(
	[GCompanyID] ASC,
	[RepairTypeCode] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceRepairType_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceRepairTypeID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // The foreign keys added later have no ON DELETE clause. Deleting a failure type,
            // repair type or workshop that is still referenced fails instead of cascading.
            ExecuteCommand(command);
            // The central row of a repair order. The SubjectFields check splits it into two
            // shapes, with AND binding before OR. Type 1 needs GKalaID set and GChattelsID null,
            // while GKalaSerialID and GSourceChattelsID stay free. Type 2 needs GChattelsID set
            // and GKalaID, GKalaSerialID and GSourceChattelsID all null. For example, type 2 with
            // a serial ID fails. Quantity defaults to 1 and must exceed 0. Costs and
            // FailureAssetCounter are null or non-negative. CurrentStatusCode has no foreign key
            // to the status table.
            command = @"CREATE TABLE [ast].[MaintenanceRepairOrderItem](
	[MaintenanceRepairOrderItemID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceRepairOrderItemID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GMaintenanceRepairOrderID] [uniqueidentifier] NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[MaintenanceSubjectTypeCode] [tinyint] NOT NULL,
	[GKalaID] [uniqueidentifier] NULL,
	[GKalaSerialID] [uniqueidentifier] NULL,
	[SerialNo] [nvarchar](100) NULL,
	[GSourceChattelsID] [uniqueidentifier] NULL,
	[GChattelsID] [uniqueidentifier] NULL,
	[Quantity] [decimal](18, 4) NOT NULL,
	[GMaintenanceFailureTypeID] [uniqueidentifier] NULL,
	[GMaintenanceRepairTypeID] [uniqueidentifier] NULL,
	[FailureDescription] [nvarchar](2000) NULL,
	[FailureDate] [nvarchar](10) NULL,
	[FailureAssetCounter] [decimal](18, 2) NULL,
	[CurrentStatusCode] [int] NOT NULL,
	[DecisionCode] [int] NULL,
	[EstimatedCost] [decimal](18, 0) NULL,
	[ActualCost] [decimal](18, 0) NULL,
	[WarrantyUntil] [nvarchar](10) NULL,
	[FinalDescription] [nvarchar](2000) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceRepairOrderItem] PRIMARY KEY CLUSTERED 
(
	[MaintenanceRepairOrderItemID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceRepairOrderItem_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceRepairOrderItemID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // This table is created before MaintenanceRepairOrder, which it references. That order
            // only works because its foreign keys are added in the final batch rather than inline.
            ExecuteCommand(command);
            // The header of a repair request. RepairOrderNo is unique per company and
            // FinancialYear, so "100" can appear in years 1402 and 1403 but only once in each.
            // FinancialYear must be above 0. PriorityCode is null or between 1 and 5, so 0 and 6
            // are rejected and 3 passes. StatusCode and RepairOrderDate are required, but
            // StatusCode has no foreign key, and the date is a 10-character string with no format
            // check.
            command = @"CREATE TABLE [ast].[MaintenanceRepairOrder](
	[MaintenanceRepairOrderID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceRepairOrderID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[RepairOrderNo] [nvarchar](20) NOT NULL,
	[RepairOrderDate] [nvarchar](10) NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[StatusCode] [int] NOT NULL,
	[PriorityCode] [tinyint] NULL,
	[RequestDescription] [nvarchar](2000) NULL,
	[GRequestedBy] [uniqueidentifier] NULL,
	[RequestDate] [nvarchar](10) NULL,
	[Description] [nvarchar](1000) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceRepairOrder] PRIMARY KEY CLUSTERED 
(
	[MaintenanceRepairOrderID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceRepairOrder_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceRepairOrderID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceRepairOrder_No] UNIQUE NONCLUSTERED 
(
	[GCompanyID] ASC,
	[FinancialYear] ASC,
	[RepairOrderNo] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // Items, stock links, history, attachments and asset-operation links all reference
            // this table's GUID. Its rows therefore cannot be deleted while any of those rows
            // remain.
            ExecuteCommand(command);
            // Lists repair workshops per company. WorkshopCode is unique within a company.
            // WorkshopTypeCode is limited to 1 or 2, and DefaultRepairDays and DefaultWarrantyDays
            // are null or zero or more. GSubDetailID has no foreign key. Attempts reference a
            // workshop by GMaintenanceWorkshopID, and the attempt's location check decides when
            // that reference is required.
            command = @"CREATE TABLE [ast].[MaintenanceWorkshop](
	[MaintenanceWorkshopID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceWorkshopID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[WorkshopCode] [nvarchar](20) NOT NULL,
	[WorkshopName] [nvarchar](200) NOT NULL,
	[WorkshopTypeCode] [tinyint] NOT NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[ContactPerson] [nvarchar](150) NULL,
	[Phone] [nvarchar](50) NULL,
	[DefaultRepairDays] [int] NULL,
	[DefaultWarrantyDays] [int] NULL,
	[Description] [nvarchar](500) NULL,
	[IsActive] [bit] NOT NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceWorkshop] PRIMARY KEY CLUSTERED 
(
	[MaintenanceWorkshopID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceWorkshop_CompanyCode] UNIQUE NONCLUSTERED 
(
	[GCompanyID] ASC,
	[WorkshopCode] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceWorkshop_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceWorkshopID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // IsActive defaults to 1 and is not part of any unique constraint. A deactivated
            // workshop still holds its code, and re-adding the same code for that company fails.
            ExecuteCommand(command);
            // Holds per-company rules for a single item kind identified by GKalaID. The pair
            // (GCompanyID, GKalaID) is unique and ignores IsActive, so an inactive row still
            // blocks a new one for the same pair. MaxRepairCount, MaxRepairCost and
            // DefaultWarrantyDays are null or zero or more. NeedFinalInspection defaults to 1 and
            // IsActive defaults to 1.
            command = @"CREATE TABLE [ast].[MaintenanceKalaSetting](
	[MaintenanceKalaSettingID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceKalaSettingID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[MaxRepairCount] [int] NULL,
	[MaxRepairCost] [decimal](18, 0) NULL,
	[DefaultWarrantyDays] [int] NULL,
	[NeedFinalInspection] [bit] NOT NULL,
	[IsActive] [bit] NOT NULL,
	[Description] [nvarchar](500) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceKalaSetting] PRIMARY KEY CLUSTERED 
(
	[MaintenanceKalaSettingID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceKalaSetting_CompanyKala] UNIQUE NONCLUSTERED 
(
	[GCompanyID] ASC,
	[GKalaID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceKalaSetting_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceKalaSettingID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // None of the settings columns are enforced against repair rows by the schema. Limits
            // such as MaxRepairCount or MaxRepairCost only take effect where code reads and
            // applies them.
            ExecuteCommand(command);
            // Records inspections of an item, with the attempt optional. InspectionTypeCode is
            // limited to 1 through 3. InspectionResultCode is an unchecked int. InspectionDate is
            // required as a 10-character string, and AssetCounter is null or zero or more with two
            // decimals. There is no uniqueness beyond the GUID, so an item can have any number of
            // inspections of the same type.
            command = @"CREATE TABLE [ast].[MaintenanceInspection](
	[MaintenanceInspectionID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceInspectionID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairOrderItemID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairAttemptID] [uniqueidentifier] NULL,
	[InspectionTypeCode] [tinyint] NOT NULL,
	[InspectionDate] [nvarchar](10) NOT NULL,
	[InspectionResultCode] [int] NOT NULL,
	[GInspectorUserID] [uniqueidentifier] NULL,
	[Description] [nvarchar](2000) NULL,
	[AssetCounter] [decimal](18, 2) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceInspection] PRIMARY KEY CLUSTERED 
(
	[MaintenanceInspectionID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceInspection_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceInspectionID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // The attempt foreign key is on a nullable column. A row with
            // GMaintenanceRepairAttemptID null skips that check, and only the item reference is
            // verified.
            ExecuteCommand(command);
            // Defines each company's failure types, with FailureTypeCode unique per company.
            // DisplayOrder must be zero or more with default 0, and IsActive defaults to 1. Order
            // items reference a failure type through GMaintenanceFailureTypeID, which is nullable
            // on the item, so an item need not name a failure type.
            command = @"CREATE TABLE [ast].[MaintenanceFailureType](
	[MaintenanceFailureTypeID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceFailureTypeID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[FailureTypeCode] [nvarchar](20) NOT NULL,
	[FailureTypeTitle] [nvarchar](150) NOT NULL,
	[Description] [nvarchar](500) NULL,
	[DisplayOrder] [int] NOT NULL,
	[IsActive] [bit] NOT NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceFailureType] PRIMARY KEY CLUSTERED 
(
	[MaintenanceFailureTypeID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceFailureType_CompanyCode] UNIQUE NONCLUSTERED 
(
	[GCompanyID] ASC,
	[FailureTypeCode] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceFailureType_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceFailureTypeID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // The five lookup tables (status, transition, repair type, failure type, workshop) are
            // keyed by company plus a code, while the transaction tables use GUID foreign keys.
            // Only the status tables compare GCompanyID inside a foreign key.
            ExecuteCommand(command);
            // Stores attachment metadata, not file content: a required FileName of up to 255
            // characters and a FilePath of up to 1000. It uses a bigint identity. The order is
            // required, and item and attempt are optional, each with its own foreign key.
            // AttachmentTypeCode is an unchecked int.
            command = @"CREATE TABLE [ast].[MaintenanceAttachment](
	[MaintenanceAttachmentID] [bigint] IDENTITY(1,1) NOT NULL,
	[GMaintenanceAttachmentID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairOrderID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairOrderItemID] [uniqueidentifier] NULL,
	[GMaintenanceRepairAttemptID] [uniqueidentifier] NULL,
	[AttachmentTypeCode] [int] NOT NULL,
	[FileName] [nvarchar](255) NOT NULL,
	[FilePath] [nvarchar](1000) NOT NULL,
	[Description] [nvarchar](1000) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceAttachment] PRIMARY KEY CLUSTERED 
(
	[MaintenanceAttachmentID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceAttachment_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceAttachmentID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // Attachment rows reference order, item and attempt separately. Nothing in the schema
            // checks that the chosen item belongs to the chosen order.
            ExecuteCommand(command);
            // Tracks which part (GKalaID, optional serial) is fitted to which asset (GChattelsID).
            // IsCurrent defaults to 1. The RemoveDate check requires RemoveDate once IsCurrent is
            // 0: a row with IsCurrent 0 and no RemoveDate fails, while IsCurrent 1 with a date
            // passes. Install and remove counters are null or zero or more. The optional
            // GMaintenanceRepairOrderItemID has a foreign key, but the stock document GUIDs do
            // not.
            command = @"CREATE TABLE [ast].[MaintenanceAssetPartInstallation](
	[MaintenanceAssetPartInstallationID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceAssetPartInstallationID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[GChattelsID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[GKalaSerialID] [uniqueidentifier] NULL,
	[SerialNo] [nvarchar](100) NULL,
	[InstallDate] [nvarchar](10) NOT NULL,
	[InstallAssetCounter] [decimal](18, 2) NULL,
	[RemoveDate] [nvarchar](10) NULL,
	[RemoveAssetCounter] [decimal](18, 2) NULL,
	[GInstallOrderStockID] [uniqueidentifier] NULL,
	[GInstallOrderStockItemID] [uniqueidentifier] NULL,
	[GRemoveReceiptStockID] [uniqueidentifier] NULL,
	[GRemoveReceiptStockItemID] [uniqueidentifier] NULL,
	[GMaintenanceRepairOrderItemID] [uniqueidentifier] NULL,
	[IsCurrent] [bit] NOT NULL,
	[Description] [nvarchar](1000) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceAssetPartInstallation] PRIMARY KEY CLUSTERED 
(
	[MaintenanceAssetPartInstallationID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceAssetPartInstallation_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceAssetPartInstallationID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // Nothing unique restricts current installations. Several rows with IsCurrent 1 for
            // the same asset and part are accepted by the schema.
            ExecuteCommand(command);
            // Links repair work to an asset operation identified by (AssetOperationTypeCode,
            // GAssetOperationID). Type is limited to 1 through 4. The unique constraint lets each
            // operation be linked only once per company, so a second link to the same type and ID
            // fails even from another order. Order and item are required, the attempt is optional,
            // and GChattelsID has no foreign key.
            command = @"CREATE TABLE [ast].[MaintenanceAssetOperationLink](
	[MaintenanceAssetOperationLinkID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceAssetOperationLinkID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairOrderID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairOrderItemID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairAttemptID] [uniqueidentifier] NULL,
	[GChattelsID] [uniqueidentifier] NOT NULL,
	[AssetOperationTypeCode] [tinyint] NOT NULL,
	[GAssetOperationID] [uniqueidentifier] NOT NULL,
	[Description] [nvarchar](1000) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceAssetOperationLink] PRIMARY KEY CLUSTERED 
(
	[MaintenanceAssetOperationLinkID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceAssetOperationLink_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceAssetOperationLinkID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceAssetOperationLink_Operation] UNIQUE NONCLUSTERED 
(
	[GCompanyID] ASC,
	[AssetOperationTypeCode] ASC,
	[GAssetOperationID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // The operation link requires both the order and the item GUID, checked by two
            // separate foreign keys. Their mutual consistency is not part of any key.
            ExecuteCommand(command);
            // Maps machines to asset records. The pair (GCompanyID, GMachineID) is unique, so a
            // machine maps to at most one row per company whether active or not. GChattelsID is
            // not unique, so several machines may point at the same asset. Neither GUID has a
            // foreign key here.
            command = @"CREATE TABLE [ast].[MaintenanceAssetMachineLink](
	[MaintenanceAssetMachineLinkID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceAssetMachineLinkID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[GChattelsID] [uniqueidentifier] NOT NULL,
	[GMachineID] [uniqueidentifier] NOT NULL,
	[IsActive] [bit] NOT NULL,
	[Description] [nvarchar](500) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceAssetMachineLink] PRIMARY KEY CLUSTERED 
(
	[MaintenanceAssetMachineLinkID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceAssetMachineLink_CompanyMachine] UNIQUE NONCLUSTERED 
(
	[GCompanyID] ASC,
	[GMachineID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceAssetMachineLink_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceAssetMachineLinkID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // IsActive defaults to 1. Since uniqueness ignores it, moving a machine to a different
            // asset means updating the existing row rather than adding an active one beside it.
            ExecuteCommand(command);
            // Records costs against an item, with the attempt optional. Amount must be zero or
            // more and is stored with no decimals in decimal(18,0). CostTypeCode is limited to 1
            // through 7. IsCapitalExpenditure defaults to 0. InvoiceNo and GSubDetailID are free
            // and unchecked, so the same invoice number may appear on many rows.
            command = @"CREATE TABLE [ast].[MaintenanceRepairCost](
	[MaintenanceRepairCostID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceRepairCostID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairOrderItemID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairAttemptID] [uniqueidentifier] NULL,
	[CostDate] [nvarchar](10) NOT NULL,
	[CostTypeCode] [tinyint] NOT NULL,
	[Amount] [decimal](18, 0) NOT NULL,
	[InvoiceNo] [nvarchar](50) NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[IsCapitalExpenditure] [bit] NOT NULL,
	[Description] [nvarchar](1000) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceRepairCost] PRIMARY KEY CLUSTERED 
(
	[MaintenanceRepairCostID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceRepairCost_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceRepairCostID] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // Cost rows are not summed into ActualCost on the item or the attempt by anything in
            // this schema. Those totals are separate columns that must be written explicitly.
            ExecuteCommand(command);
            // One row per attempt to repair an item, created last because seven tables point at
            // it: stock links, history, used parts, inspections, attachments, asset-operation
            // links and costs. The pair (item, AttemptNo) is unique and AttemptNo must exceed 0,
            // so attempts 1 and 2 can coexist but a second 2 fails. RepairLocationTypeCode is 1 or
            // 2. The Workshop check lets type 1 omit GMaintenanceWorkshopID but requires it for
            // type 2. Costs and WarrantyDays are null or non-negative.
            command = @"CREATE TABLE [ast].[MaintenanceRepairAttempt](
	[MaintenanceRepairAttemptID] [int] IDENTITY(1,1) NOT NULL,
	[GMaintenanceRepairAttemptID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NOT NULL,
	[GMaintenanceRepairOrderItemID] [uniqueidentifier] NOT NULL,
	[GMaintenanceWorkshopID] [uniqueidentifier] NULL,
	[AttemptNo] [int] NOT NULL,
	[StatusCode] [int] NOT NULL,
	[RepairLocationTypeCode] [tinyint] NOT NULL,
	[SendDate] [nvarchar](10) NULL,
	[ExpectedReturnDate] [nvarchar](10) NULL,
	[ReturnDate] [nvarchar](10) NULL,
	[RepairRequest] [nvarchar](2000) NULL,
	[RepairDescription] [nvarchar](4000) NULL,
	[WorkshopResult] [nvarchar](2000) NULL,
	[WarrantyDays] [int] NULL,
	[WarrantyUntil] [nvarchar](10) NULL,
	[EstimatedCost] [decimal](18, 0) NULL,
	[ActualCost] [decimal](18, 0) NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [nvarchar](10) NULL,
 CONSTRAINT [PK_ast_MaintenanceRepairAttempt] PRIMARY KEY CLUSTERED 
(
	[MaintenanceRepairAttemptID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceRepairAttempt_GID] UNIQUE NONCLUSTERED 
(
	[GMaintenanceRepairAttemptID] ASC
) ON [PRIMARY],
 CONSTRAINT [UQ_ast_MaintenanceRepairAttempt_ItemAttempt] UNIQUE NONCLUSTERED 
(
	[GMaintenanceRepairOrderItemID] ASC,
	[AttemptNo] ASC
) ON [PRIMARY]
) ON [PRIMARY]";
            // From here on, all nineteen tables exist. This is the precondition for the next
            // batch, whose foreign keys reference them in arbitrary order.
            ExecuteCommand(command);
            // One batch adds every default, foreign key and check constraint, with statements
            // separated only by line breaks, which SQL Server accepts within a batch. Each WITH
            // CHECK ADD validates existing rows, and the tables are expected to be empty here.
            // Each following CHECK CONSTRAINT keeps that constraint enabled. In each check, AND
            // binds before OR, which matters in SubjectFields and Priority. Constraint names must
            // be unique within the schema.
            command = @"ALTER TABLE [ast].[MaintenanceStatus] ADD  CONSTRAINT [DF_ast_MaintenanceStatus_GID]  DEFAULT (newid()) FOR [GMaintenanceStatusID]
ALTER TABLE [ast].[MaintenanceStatus] ADD  CONSTRAINT [DF_ast_MaintenanceStatus_DisplayOrder]  DEFAULT ((0)) FOR [DisplayOrder]
ALTER TABLE [ast].[MaintenanceStatus] ADD  CONSTRAINT [DF_ast_MaintenanceStatus_IsFinal]  DEFAULT ((0)) FOR [IsFinal]
ALTER TABLE [ast].[MaintenanceStatus] ADD  CONSTRAINT [DF_ast_MaintenanceStatus_IsActive]  DEFAULT ((1)) FOR [IsActive]
ALTER TABLE [ast].[MaintenanceStatusTransition] ADD  CONSTRAINT [DF_ast_MaintenanceStatusTransition_GID]  DEFAULT (newid()) FOR [GMaintenanceStatusTransitionID]
ALTER TABLE [ast].[MaintenanceStatusTransition] ADD  CONSTRAINT [DF_ast_MaintenanceStatusTransition_IsActive]  DEFAULT ((1)) FOR [IsActive]
ALTER TABLE [ast].[MaintenanceStockLink] ADD  CONSTRAINT [DF_ast_MaintenanceStockLink_GID]  DEFAULT (newid()) FOR [GMaintenanceStockLinkID]
ALTER TABLE [ast].[MaintenanceStatusHistory] ADD  CONSTRAINT [DF_ast_MaintenanceStatusHistory_GID]  DEFAULT (newid()) FOR [GMaintenanceStatusHistoryID]
ALTER TABLE [ast].[MaintenanceStatusHistory] ADD  CONSTRAINT [DF_ast_MaintenanceStatusHistory_OperationDateTime]  DEFAULT (sysdatetime()) FOR [OperationDateTime]
ALTER TABLE [ast].[MaintenanceSetting] ADD  CONSTRAINT [DF_ast_MaintenanceSetting_GID]  DEFAULT (newid()) FOR [GMaintenanceSettingID]
ALTER TABLE [ast].[MaintenanceSetting] ADD  CONSTRAINT [DF_ast_MaintenanceSetting_RepairOrderPrefix]  DEFAULT (N'RT') FOR [RepairOrderPrefix]
ALTER TABLE [ast].[MaintenanceSetting] ADD  CONSTRAINT [DF_ast_MaintenanceSetting_RequireFinalInspection]  DEFAULT ((1)) FOR [RequireFinalInspection]
ALTER TABLE [ast].[MaintenanceSetting] ADD  CONSTRAINT [DF_ast_MaintenanceSetting_AllowDirectWorkshopSend]  DEFAULT ((0)) FOR [AllowDirectWorkshopSend]
ALTER TABLE [ast].[MaintenanceSetting] ADD  CONSTRAINT [DF_ast_MaintenanceSetting_AllowInstallWithoutInspection]  DEFAULT ((0)) FOR [AllowInstallWithoutInspection]
ALTER TABLE [ast].[MaintenanceSetting] ADD  CONSTRAINT [DF_ast_MaintenanceSetting_AllowScrapWithoutInspection]  DEFAULT ((0)) FOR [AllowScrapWithoutInspection]
ALTER TABLE [ast].[MaintenanceRepairUsedPart] ADD  CONSTRAINT [DF_ast_MaintenanceRepairUsedPart_GID]  DEFAULT (newid()) FOR [GMaintenanceRepairUsedPartID]
ALTER TABLE [ast].[MaintenanceRepairType] ADD  CONSTRAINT [DF_ast_MaintenanceRepairType_GID]  DEFAULT (newid()) FOR [GMaintenanceRepairTypeID]
ALTER TABLE [ast].[MaintenanceRepairType] ADD  CONSTRAINT [DF_ast_MaintenanceRepairType_DisplayOrder]  DEFAULT ((0)) FOR [DisplayOrder]
ALTER TABLE [ast].[MaintenanceRepairType] ADD  CONSTRAINT [DF_ast_MaintenanceRepairType_IsActive]  DEFAULT ((1)) FOR [IsActive]
ALTER TABLE [ast].[MaintenanceRepairOrderItem] ADD  CONSTRAINT [DF_ast_MaintenanceRepairOrderItem_GID]  DEFAULT (newid()) FOR [GMaintenanceRepairOrderItemID]
ALTER TABLE [ast].[MaintenanceRepairOrderItem] ADD  CONSTRAINT [DF_ast_MaintenanceRepairOrderItem_Quantity]  DEFAULT ((1)) FOR [Quantity]
ALTER TABLE [ast].[MaintenanceRepairOrder] ADD  CONSTRAINT [DF_ast_MaintenanceRepairOrder_GID]  DEFAULT (newid()) FOR [GMaintenanceRepairOrderID]
ALTER TABLE [ast].[MaintenanceWorkshop] ADD  CONSTRAINT [DF_ast_MaintenanceWorkshop_GID]  DEFAULT (newid()) FOR [GMaintenanceWorkshopID]
ALTER TABLE [ast].[MaintenanceWorkshop] ADD  CONSTRAINT [DF_ast_MaintenanceWorkshop_IsActive]  DEFAULT ((1)) FOR [IsActive]
ALTER TABLE [ast].[MaintenanceKalaSetting] ADD  CONSTRAINT [DF_ast_MaintenanceKalaSetting_GID]  DEFAULT (newid()) FOR [GMaintenanceKalaSettingID]
ALTER TABLE [ast].[MaintenanceKalaSetting] ADD  CONSTRAINT [DF_ast_MaintenanceKalaSetting_NeedFinalInspection]  DEFAULT ((1)) FOR [NeedFinalInspection]
ALTER TABLE [ast].[MaintenanceKalaSetting] ADD  CONSTRAINT [DF_ast_MaintenanceKalaSetting_IsActive]  DEFAULT ((1)) FOR [IsActive]
ALTER TABLE [ast].[MaintenanceInspection] ADD  CONSTRAINT [DF_ast_MaintenanceInspection_GID]  DEFAULT (newid()) FOR [GMaintenanceInspectionID]
ALTER TABLE [ast].[MaintenanceFailureType] ADD  CONSTRAINT [DF_ast_MaintenanceFailureType_GID]  DEFAULT (newid()) FOR [GMaintenanceFailureTypeID]
ALTER TABLE [ast].[MaintenanceFailureType] ADD  CONSTRAINT [DF_ast_MaintenanceFailureType_DisplayOrder]  DEFAULT ((0)) FOR [DisplayOrder]
ALTER TABLE [ast].[MaintenanceFailureType] ADD  CONSTRAINT [DF_ast_MaintenanceFailureType_IsActive]  DEFAULT ((1)) FOR [IsActive]
ALTER TABLE [ast].[MaintenanceAttachment] ADD  CONSTRAINT [DF_ast_MaintenanceAttachment_GID]  DEFAULT (newid()) FOR [GMaintenanceAttachmentID]
ALTER TABLE [ast].[MaintenanceAssetPartInstallation] ADD  CONSTRAINT [DF_ast_MaintenanceAssetPartInstallation_GID]  DEFAULT (newid()) FOR [GMaintenanceAssetPartInstallationID]
ALTER TABLE [ast].[MaintenanceAssetPartInstallation] ADD  CONSTRAINT [DF_ast_MaintenanceAssetPartInstallation_IsCurrent]  DEFAULT ((1)) FOR [IsCurrent]
ALTER TABLE [ast].[MaintenanceAssetOperationLink] ADD  CONSTRAINT [DF_ast_MaintenanceAssetOperationLink_GID]  DEFAULT (newid()) FOR [GMaintenanceAssetOperationLinkID]
ALTER TABLE [ast].[MaintenanceAssetMachineLink] ADD  CONSTRAINT [DF_ast_MaintenanceAssetMachineLink_GID]  DEFAULT (newid()) FOR [GMaintenanceAssetMachineLinkID]
ALTER TABLE [ast].[MaintenanceAssetMachineLink] ADD  CONSTRAINT [DF_ast_MaintenanceAssetMachineLink_IsActive]  DEFAULT ((1)) FOR [IsActive]
ALTER TABLE [ast].[MaintenanceRepairCost] ADD  CONSTRAINT [DF_ast_MaintenanceRepairCost_GID]  DEFAULT (newid()) FOR [GMaintenanceRepairCostID]
ALTER TABLE [ast].[MaintenanceRepairCost] ADD  CONSTRAINT [DF_ast_MaintenanceRepairCost_IsCapitalExpenditure]  DEFAULT ((0)) FOR [IsCapitalExpenditure]
ALTER TABLE [ast].[MaintenanceRepairAttempt] ADD  CONSTRAINT [DF_ast_MaintenanceRepairAttempt_GID]  DEFAULT (newid()) FOR [GMaintenanceRepairAttemptID]
ALTER TABLE [ast].[MaintenanceStatusTransition]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceStatusTransition_FromStatus] FOREIGN KEY([GCompanyID], [StatusTypeCode], [FromStatusCode])
REFERENCES [ast].[MaintenanceStatus] ([GCompanyID], [StatusTypeCode], [StatusCode])
ALTER TABLE [ast].[MaintenanceStatusTransition] CHECK CONSTRAINT [FK_ast_MaintenanceStatusTransition_FromStatus]
ALTER TABLE [ast].[MaintenanceStatusTransition]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceStatusTransition_ToStatus] FOREIGN KEY([GCompanyID], [StatusTypeCode], [ToStatusCode])
REFERENCES [ast].[MaintenanceStatus] ([GCompanyID], [StatusTypeCode], [StatusCode])
ALTER TABLE [ast].[MaintenanceStatusTransition] CHECK CONSTRAINT [FK_ast_MaintenanceStatusTransition_ToStatus]
ALTER TABLE [ast].[MaintenanceStockLink]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceStockLink_Attempt] FOREIGN KEY([GMaintenanceRepairAttemptID])
REFERENCES [ast].[MaintenanceRepairAttempt] ([GMaintenanceRepairAttemptID])
ALTER TABLE [ast].[MaintenanceStockLink] CHECK CONSTRAINT [FK_ast_MaintenanceStockLink_Attempt]
ALTER TABLE [ast].[MaintenanceStockLink]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceStockLink_Item] FOREIGN KEY([GMaintenanceRepairOrderItemID])
REFERENCES [ast].[MaintenanceRepairOrderItem] ([GMaintenanceRepairOrderItemID])
ALTER TABLE [ast].[MaintenanceStockLink] CHECK CONSTRAINT [FK_ast_MaintenanceStockLink_Item]
ALTER TABLE [ast].[MaintenanceStockLink]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceStockLink_Order] FOREIGN KEY([GMaintenanceRepairOrderID])
REFERENCES [ast].[MaintenanceRepairOrder] ([GMaintenanceRepairOrderID])
ALTER TABLE [ast].[MaintenanceStockLink] CHECK CONSTRAINT [FK_ast_MaintenanceStockLink_Order]
ALTER TABLE [ast].[MaintenanceStatusHistory]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceStatusHistory_Attempt] FOREIGN KEY([GMaintenanceRepairAttemptID])
REFERENCES [ast].[MaintenanceRepairAttempt] ([GMaintenanceRepairAttemptID])
ALTER TABLE [ast].[MaintenanceStatusHistory] CHECK CONSTRAINT [FK_ast_MaintenanceStatusHistory_Attempt]
ALTER TABLE [ast].[MaintenanceStatusHistory]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceStatusHistory_Item] FOREIGN KEY([GMaintenanceRepairOrderItemID])
REFERENCES [ast].[MaintenanceRepairOrderItem] ([GMaintenanceRepairOrderItemID])
ALTER TABLE [ast].[MaintenanceStatusHistory] CHECK CONSTRAINT [FK_ast_MaintenanceStatusHistory_Item]
ALTER TABLE [ast].[MaintenanceStatusHistory]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceStatusHistory_NewStatus] FOREIGN KEY([GCompanyID], [StatusTypeCode], [NewStatusCode])
REFERENCES [ast].[MaintenanceStatus] ([GCompanyID], [StatusTypeCode], [StatusCode])
ALTER TABLE [ast].[MaintenanceStatusHistory] CHECK CONSTRAINT [FK_ast_MaintenanceStatusHistory_NewStatus]
ALTER TABLE [ast].[MaintenanceStatusHistory]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceStatusHistory_Order] FOREIGN KEY([GMaintenanceRepairOrderID])
REFERENCES [ast].[MaintenanceRepairOrder] ([GMaintenanceRepairOrderID])
ALTER TABLE [ast].[MaintenanceStatusHistory] CHECK CONSTRAINT [FK_ast_MaintenanceStatusHistory_Order]
ALTER TABLE [ast].[MaintenanceRepairUsedPart]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceRepairUsedPart_Attempt] FOREIGN KEY([GMaintenanceRepairAttemptID])
REFERENCES [ast].[MaintenanceRepairAttempt] ([GMaintenanceRepairAttemptID])
ALTER TABLE [ast].[MaintenanceRepairUsedPart] CHECK CONSTRAINT [FK_ast_MaintenanceRepairUsedPart_Attempt]
ALTER TABLE [ast].[MaintenanceRepairUsedPart]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceRepairUsedPart_Item] FOREIGN KEY([GMaintenanceRepairOrderItemID])
REFERENCES [ast].[MaintenanceRepairOrderItem] ([GMaintenanceRepairOrderItemID])
ALTER TABLE [ast].[MaintenanceRepairUsedPart] CHECK CONSTRAINT [FK_ast_MaintenanceRepairUsedPart_Item]
ALTER TABLE [ast].[MaintenanceRepairOrderItem]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceRepairOrderItem_FailureType] FOREIGN KEY([GMaintenanceFailureTypeID])
REFERENCES [ast].[MaintenanceFailureType] ([GMaintenanceFailureTypeID])
ALTER TABLE [ast].[MaintenanceRepairOrderItem] CHECK CONSTRAINT [FK_ast_MaintenanceRepairOrderItem_FailureType]
ALTER TABLE [ast].[MaintenanceRepairOrderItem]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceRepairOrderItem_Order] FOREIGN KEY([GMaintenanceRepairOrderID])
REFERENCES [ast].[MaintenanceRepairOrder] ([GMaintenanceRepairOrderID])
ALTER TABLE [ast].[MaintenanceRepairOrderItem] CHECK CONSTRAINT [FK_ast_MaintenanceRepairOrderItem_Order]
ALTER TABLE [ast].[MaintenanceRepairOrderItem]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceRepairOrderItem_RepairType] FOREIGN KEY([GMaintenanceRepairTypeID])
REFERENCES [ast].[MaintenanceRepairType] ([GMaintenanceRepairTypeID])
ALTER TABLE [ast].[MaintenanceRepairOrderItem] CHECK CONSTRAINT [FK_ast_MaintenanceRepairOrderItem_RepairType]
ALTER TABLE [ast].[MaintenanceInspection]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceInspection_Attempt] FOREIGN KEY([GMaintenanceRepairAttemptID])
REFERENCES [ast].[MaintenanceRepairAttempt] ([GMaintenanceRepairAttemptID])
ALTER TABLE [ast].[MaintenanceInspection] CHECK CONSTRAINT [FK_ast_MaintenanceInspection_Attempt]
ALTER TABLE [ast].[MaintenanceInspection]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceInspection_Item] FOREIGN KEY([GMaintenanceRepairOrderItemID])
REFERENCES [ast].[MaintenanceRepairOrderItem] ([GMaintenanceRepairOrderItemID])
ALTER TABLE [ast].[MaintenanceInspection] CHECK CONSTRAINT [FK_ast_MaintenanceInspection_Item]
ALTER TABLE [ast].[MaintenanceAttachment]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceAttachment_Attempt] FOREIGN KEY([GMaintenanceRepairAttemptID])
REFERENCES [ast].[MaintenanceRepairAttempt] ([GMaintenanceRepairAttemptID])
ALTER TABLE [ast].[MaintenanceAttachment] CHECK CONSTRAINT [FK_ast_MaintenanceAttachment_Attempt]
ALTER TABLE [ast].[MaintenanceAttachment]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceAttachment_Item] FOREIGN KEY([GMaintenanceRepairOrderItemID])
REFERENCES [ast].[MaintenanceRepairOrderItem] ([GMaintenanceRepairOrderItemID])
ALTER TABLE [ast].[MaintenanceAttachment] CHECK CONSTRAINT [FK_ast_MaintenanceAttachment_Item]
ALTER TABLE [ast].[MaintenanceAttachment]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceAttachment_Order] FOREIGN KEY([GMaintenanceRepairOrderID])
REFERENCES [ast].[MaintenanceRepairOrder] ([GMaintenanceRepairOrderID])
ALTER TABLE [ast].[MaintenanceAttachment] CHECK CONSTRAINT [FK_ast_MaintenanceAttachment_Order]
ALTER TABLE [ast].[MaintenanceAssetPartInstallation]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceAssetPartInstallation_RepairItem] FOREIGN KEY([GMaintenanceRepairOrderItemID])
REFERENCES [ast].[MaintenanceRepairOrderItem] ([GMaintenanceRepairOrderItemID])
ALTER TABLE [ast].[MaintenanceAssetPartInstallation] CHECK CONSTRAINT [FK_ast_MaintenanceAssetPartInstallation_RepairItem]
ALTER TABLE [ast].[MaintenanceAssetOperationLink]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceAssetOperationLink_Attempt] FOREIGN KEY([GMaintenanceRepairAttemptID])
REFERENCES [ast].[MaintenanceRepairAttempt] ([GMaintenanceRepairAttemptID])
ALTER TABLE [ast].[MaintenanceAssetOperationLink] CHECK CONSTRAINT [FK_ast_MaintenanceAssetOperationLink_Attempt]
ALTER TABLE [ast].[MaintenanceAssetOperationLink]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceAssetOperationLink_Item] FOREIGN KEY([GMaintenanceRepairOrderItemID])
REFERENCES [ast].[MaintenanceRepairOrderItem] ([GMaintenanceRepairOrderItemID])
ALTER TABLE [ast].[MaintenanceAssetOperationLink] CHECK CONSTRAINT [FK_ast_MaintenanceAssetOperationLink_Item]
ALTER TABLE [ast].[MaintenanceAssetOperationLink]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceAssetOperationLink_Order] FOREIGN KEY([GMaintenanceRepairOrderID])
REFERENCES [ast].[MaintenanceRepairOrder] ([GMaintenanceRepairOrderID])
ALTER TABLE [ast].[MaintenanceAssetOperationLink] CHECK CONSTRAINT [FK_ast_MaintenanceAssetOperationLink_Order]
ALTER TABLE [ast].[MaintenanceRepairCost]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceRepairCost_Attempt] FOREIGN KEY([GMaintenanceRepairAttemptID])
REFERENCES [ast].[MaintenanceRepairAttempt] ([GMaintenanceRepairAttemptID])
ALTER TABLE [ast].[MaintenanceRepairCost] CHECK CONSTRAINT [FK_ast_MaintenanceRepairCost_Attempt]
ALTER TABLE [ast].[MaintenanceRepairCost]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceRepairCost_Item] FOREIGN KEY([GMaintenanceRepairOrderItemID])
REFERENCES [ast].[MaintenanceRepairOrderItem] ([GMaintenanceRepairOrderItemID])
ALTER TABLE [ast].[MaintenanceRepairCost] CHECK CONSTRAINT [FK_ast_MaintenanceRepairCost_Item]
ALTER TABLE [ast].[MaintenanceRepairAttempt]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceRepairAttempt_Item] FOREIGN KEY([GMaintenanceRepairOrderItemID])
REFERENCES [ast].[MaintenanceRepairOrderItem] ([GMaintenanceRepairOrderItemID])
ALTER TABLE [ast].[MaintenanceRepairAttempt] CHECK CONSTRAINT [FK_ast_MaintenanceRepairAttempt_Item]
ALTER TABLE [ast].[MaintenanceRepairAttempt]  WITH CHECK ADD  CONSTRAINT [FK_ast_MaintenanceRepairAttempt_Workshop] FOREIGN KEY([GMaintenanceWorkshopID])
REFERENCES [ast].[MaintenanceWorkshop] ([GMaintenanceWorkshopID])
ALTER TABLE [ast].[MaintenanceRepairAttempt] CHECK CONSTRAINT [FK_ast_MaintenanceRepairAttempt_Workshop]
ALTER TABLE [ast].[MaintenanceStatus]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceStatus_DisplayOrder] CHECK  (([DisplayOrder]>=(0)))
ALTER TABLE [ast].[MaintenanceStatus] CHECK CONSTRAINT [CK_ast_MaintenanceStatus_DisplayOrder]
ALTER TABLE [ast].[MaintenanceStatusTransition]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceStatusTransition_NotSame] CHECK  (([FromStatusCode]<>[ToStatusCode]))
ALTER TABLE [ast].[MaintenanceStatusTransition] CHECK CONSTRAINT [CK_ast_MaintenanceStatusTransition_NotSame]
ALTER TABLE [ast].[MaintenanceStockLink]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceStockLink_Document] CHECK  (([GReceiptStockID] IS NOT NULL OR [GOrderStockID] IS NOT NULL OR [GTransferID] IS NOT NULL))
ALTER TABLE [ast].[MaintenanceStockLink] CHECK CONSTRAINT [CK_ast_MaintenanceStockLink_Document]
ALTER TABLE [ast].[MaintenanceStockLink]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceStockLink_Operation] CHECK  (([StockOperationTypeCode]=(7) OR [StockOperationTypeCode]=(6) OR [StockOperationTypeCode]=(5) OR [StockOperationTypeCode]=(4) OR [StockOperationTypeCode]=(3) OR [StockOperationTypeCode]=(2) OR [StockOperationTypeCode]=(1)))
ALTER TABLE [ast].[MaintenanceStockLink] CHECK CONSTRAINT [CK_ast_MaintenanceStockLink_Operation]
ALTER TABLE [ast].[MaintenanceRepairUsedPart]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairUsedPart_CompanyWarehouseDoc] CHECK  (([SourceTypeCode]<>(1) OR [GOrderStockID] IS NOT NULL))
ALTER TABLE [ast].[MaintenanceRepairUsedPart] CHECK CONSTRAINT [CK_ast_MaintenanceRepairUsedPart_CompanyWarehouseDoc]
ALTER TABLE [ast].[MaintenanceRepairUsedPart]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairUsedPart_Quantity] CHECK  (([Quantity]>(0)))
ALTER TABLE [ast].[MaintenanceRepairUsedPart] CHECK CONSTRAINT [CK_ast_MaintenanceRepairUsedPart_Quantity]
ALTER TABLE [ast].[MaintenanceRepairUsedPart]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairUsedPart_Source] CHECK  (([SourceTypeCode]=(2) OR [SourceTypeCode]=(1)))
ALTER TABLE [ast].[MaintenanceRepairUsedPart] CHECK CONSTRAINT [CK_ast_MaintenanceRepairUsedPart_Source]
ALTER TABLE [ast].[MaintenanceRepairUsedPart]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairUsedPart_UnitPrice] CHECK  (([UnitPrice] IS NULL OR [UnitPrice]>=(0)))
ALTER TABLE [ast].[MaintenanceRepairUsedPart] CHECK CONSTRAINT [CK_ast_MaintenanceRepairUsedPart_UnitPrice]
ALTER TABLE [ast].[MaintenanceRepairType]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairType_Catery] CHECK  (([RepairCategoryCode]=(5) OR [RepairCategoryCode]=(4) OR [RepairCategoryCode]=(3) OR [RepairCategoryCode]=(2) OR [RepairCategoryCode]=(1)))
ALTER TABLE [ast].[MaintenanceRepairType] CHECK CONSTRAINT [CK_ast_MaintenanceRepairType_Catery]
ALTER TABLE [ast].[MaintenanceRepairType]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairType_DisplayOrder] CHECK  (([DisplayOrder]>=(0)))
ALTER TABLE [ast].[MaintenanceRepairType] CHECK CONSTRAINT [CK_ast_MaintenanceRepairType_DisplayOrder]
ALTER TABLE [ast].[MaintenanceRepairOrderItem]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairOrderItem_ActualCost] CHECK  (([ActualCost] IS NULL OR [ActualCost]>=(0)))
ALTER TABLE [ast].[MaintenanceRepairOrderItem] CHECK CONSTRAINT [CK_ast_MaintenanceRepairOrderItem_ActualCost]
ALTER TABLE [ast].[MaintenanceRepairOrderItem]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairOrderItem_EstimatedCost] CHECK  (([EstimatedCost] IS NULL OR [EstimatedCost]>=(0)))
ALTER TABLE [ast].[MaintenanceRepairOrderItem] CHECK CONSTRAINT [CK_ast_MaintenanceRepairOrderItem_EstimatedCost]
ALTER TABLE [ast].[MaintenanceRepairOrderItem]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairOrderItem_FailureCounter] CHECK  (([FailureAssetCounter] IS NULL OR [FailureAssetCounter]>=(0)))
ALTER TABLE [ast].[MaintenanceRepairOrderItem] CHECK CONSTRAINT [CK_ast_MaintenanceRepairOrderItem_FailureCounter]
ALTER TABLE [ast].[MaintenanceRepairOrderItem]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairOrderItem_Quantity] CHECK  (([Quantity]>(0)))
ALTER TABLE [ast].[MaintenanceRepairOrderItem] CHECK CONSTRAINT [CK_ast_MaintenanceRepairOrderItem_Quantity]
ALTER TABLE [ast].[MaintenanceRepairOrderItem]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairOrderItem_SubjectFields] CHECK  (([MaintenanceSubjectTypeCode]=(1) AND [GKalaID] IS NOT NULL AND [GChattelsID] IS NULL OR [MaintenanceSubjectTypeCode]=(2) AND [GChattelsID] IS NOT NULL AND [GKalaID] IS NULL AND [GKalaSerialID] IS NULL AND [GSourceChattelsID] IS NULL))
ALTER TABLE [ast].[MaintenanceRepairOrderItem] CHECK CONSTRAINT [CK_ast_MaintenanceRepairOrderItem_SubjectFields]
ALTER TABLE [ast].[MaintenanceRepairOrderItem]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairOrderItem_SubjectType] CHECK  (([MaintenanceSubjectTypeCode]=(2) OR [MaintenanceSubjectTypeCode]=(1)))
ALTER TABLE [ast].[MaintenanceRepairOrderItem] CHECK CONSTRAINT [CK_ast_MaintenanceRepairOrderItem_SubjectType]
ALTER TABLE [ast].[MaintenanceRepairOrder]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairOrder_FinancialYear] CHECK  (([FinancialYear]>(0)))
ALTER TABLE [ast].[MaintenanceRepairOrder] CHECK CONSTRAINT [CK_ast_MaintenanceRepairOrder_FinancialYear]
ALTER TABLE [ast].[MaintenanceRepairOrder]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairOrder_Priority] CHECK  (([PriorityCode] IS NULL OR [PriorityCode]>=(1) AND [PriorityCode]<=(5)))
ALTER TABLE [ast].[MaintenanceRepairOrder] CHECK CONSTRAINT [CK_ast_MaintenanceRepairOrder_Priority]
ALTER TABLE [ast].[MaintenanceWorkshop]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceWorkshop_RepairDays] CHECK  (([DefaultRepairDays] IS NULL OR [DefaultRepairDays]>=(0)))
ALTER TABLE [ast].[MaintenanceWorkshop] CHECK CONSTRAINT [CK_ast_MaintenanceWorkshop_RepairDays]
ALTER TABLE [ast].[MaintenanceWorkshop]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceWorkshop_Type] CHECK  (([WorkshopTypeCode]=(2) OR [WorkshopTypeCode]=(1)))
ALTER TABLE [ast].[MaintenanceWorkshop] CHECK CONSTRAINT [CK_ast_MaintenanceWorkshop_Type]
ALTER TABLE [ast].[MaintenanceWorkshop]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceWorkshop_WarrantyDays] CHECK  (([DefaultWarrantyDays] IS NULL OR [DefaultWarrantyDays]>=(0)))
ALTER TABLE [ast].[MaintenanceWorkshop] CHECK CONSTRAINT [CK_ast_MaintenanceWorkshop_WarrantyDays]
ALTER TABLE [ast].[MaintenanceKalaSetting]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceKalaSetting_MaxRepairCost] CHECK  (([MaxRepairCost] IS NULL OR [MaxRepairCost]>=(0)))
ALTER TABLE [ast].[MaintenanceKalaSetting] CHECK CONSTRAINT [CK_ast_MaintenanceKalaSetting_MaxRepairCost]
ALTER TABLE [ast].[MaintenanceKalaSetting]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceKalaSetting_MaxRepairCount] CHECK  (([MaxRepairCount] IS NULL OR [MaxRepairCount]>=(0)))
ALTER TABLE [ast].[MaintenanceKalaSetting] CHECK CONSTRAINT [CK_ast_MaintenanceKalaSetting_MaxRepairCount]
ALTER TABLE [ast].[MaintenanceKalaSetting]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceKalaSetting_WarrantyDays] CHECK  (([DefaultWarrantyDays] IS NULL OR [DefaultWarrantyDays]>=(0)))
ALTER TABLE [ast].[MaintenanceKalaSetting] CHECK CONSTRAINT [CK_ast_MaintenanceKalaSetting_WarrantyDays]
ALTER TABLE [ast].[MaintenanceInspection]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceInspection_AssetCounter] CHECK  (([AssetCounter] IS NULL OR [AssetCounter]>=(0)))
ALTER TABLE [ast].[MaintenanceInspection] CHECK CONSTRAINT [CK_ast_MaintenanceInspection_AssetCounter]
ALTER TABLE [ast].[MaintenanceInspection]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceInspection_Type] CHECK  (([InspectionTypeCode]=(3) OR [InspectionTypeCode]=(2) OR [InspectionTypeCode]=(1)))
ALTER TABLE [ast].[MaintenanceInspection] CHECK CONSTRAINT [CK_ast_MaintenanceInspection_Type]
ALTER TABLE [ast].[MaintenanceFailureType]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceFailureType_DisplayOrder] CHECK  (([DisplayOrder]>=(0)))
ALTER TABLE [ast].[MaintenanceFailureType] CHECK CONSTRAINT [CK_ast_MaintenanceFailureType_DisplayOrder]
ALTER TABLE [ast].[MaintenanceAssetPartInstallation]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceAssetPartInstallation_InstallCounter] CHECK  (([InstallAssetCounter] IS NULL OR [InstallAssetCounter]>=(0)))
ALTER TABLE [ast].[MaintenanceAssetPartInstallation] CHECK CONSTRAINT [CK_ast_MaintenanceAssetPartInstallation_InstallCounter]
ALTER TABLE [ast].[MaintenanceAssetPartInstallation]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceAssetPartInstallation_RemoveCounter] CHECK  (([RemoveAssetCounter] IS NULL OR [RemoveAssetCounter]>=(0)))
ALTER TABLE [ast].[MaintenanceAssetPartInstallation] CHECK CONSTRAINT [CK_ast_MaintenanceAssetPartInstallation_RemoveCounter]
ALTER TABLE [ast].[MaintenanceAssetPartInstallation]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceAssetPartInstallation_RemoveDate] CHECK  (([IsCurrent]=(1) OR [RemoveDate] IS NOT NULL))
ALTER TABLE [ast].[MaintenanceAssetPartInstallation] CHECK CONSTRAINT [CK_ast_MaintenanceAssetPartInstallation_RemoveDate]
ALTER TABLE [ast].[MaintenanceAssetOperationLink]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceAssetOperationLink_Type] CHECK  (([AssetOperationTypeCode]=(4) OR [AssetOperationTypeCode]=(3) OR [AssetOperationTypeCode]=(2) OR [AssetOperationTypeCode]=(1)))
ALTER TABLE [ast].[MaintenanceAssetOperationLink] CHECK CONSTRAINT [CK_ast_MaintenanceAssetOperationLink_Type]
ALTER TABLE [ast].[MaintenanceRepairCost]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairCost_Amount] CHECK  (([Amount]>=(0)))
ALTER TABLE [ast].[MaintenanceRepairCost] CHECK CONSTRAINT [CK_ast_MaintenanceRepairCost_Amount]
ALTER TABLE [ast].[MaintenanceRepairCost]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairCost_Type] CHECK  (([CostTypeCode]=(7) OR [CostTypeCode]=(6) OR [CostTypeCode]=(5) OR [CostTypeCode]=(4) OR [CostTypeCode]=(3) OR [CostTypeCode]=(2) OR [CostTypeCode]=(1)))
ALTER TABLE [ast].[MaintenanceRepairCost] CHECK CONSTRAINT [CK_ast_MaintenanceRepairCost_Type]
ALTER TABLE [ast].[MaintenanceRepairAttempt]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairAttempt_ActualCost] CHECK  (([ActualCost] IS NULL OR [ActualCost]>=(0)))
ALTER TABLE [ast].[MaintenanceRepairAttempt] CHECK CONSTRAINT [CK_ast_MaintenanceRepairAttempt_ActualCost]
ALTER TABLE [ast].[MaintenanceRepairAttempt]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairAttempt_AttemptNo] CHECK  (([AttemptNo]>(0)))
ALTER TABLE [ast].[MaintenanceRepairAttempt] CHECK CONSTRAINT [CK_ast_MaintenanceRepairAttempt_AttemptNo]
ALTER TABLE [ast].[MaintenanceRepairAttempt]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairAttempt_EstimatedCost] CHECK  (([EstimatedCost] IS NULL OR [EstimatedCost]>=(0)))
ALTER TABLE [ast].[MaintenanceRepairAttempt] CHECK CONSTRAINT [CK_ast_MaintenanceRepairAttempt_EstimatedCost]
ALTER TABLE [ast].[MaintenanceRepairAttempt]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairAttempt_LocationType] CHECK  (([RepairLocationTypeCode]=(2) OR [RepairLocationTypeCode]=(1)))
ALTER TABLE [ast].[MaintenanceRepairAttempt] CHECK CONSTRAINT [CK_ast_MaintenanceRepairAttempt_LocationType]
ALTER TABLE [ast].[MaintenanceRepairAttempt]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairAttempt_WarrantyDays] CHECK  (([WarrantyDays] IS NULL OR [WarrantyDays]>=(0)))
ALTER TABLE [ast].[MaintenanceRepairAttempt] CHECK CONSTRAINT [CK_ast_MaintenanceRepairAttempt_WarrantyDays]
ALTER TABLE [ast].[MaintenanceRepairAttempt]  WITH CHECK ADD  CONSTRAINT [CK_ast_MaintenanceRepairAttempt_Workshop] CHECK  (([RepairLocationTypeCode]=(1) OR [GMaintenanceWorkshopID] IS NOT NULL))
ALTER TABLE [ast].[MaintenanceRepairAttempt] CHECK CONSTRAINT [CK_ast_MaintenanceRepairAttempt_Workshop]";
            // Runs the constraint batch. Because object names are unique per schema in SQL Server,
            // running it again against a database that already has these constraint names makes
            // the ADD statements fail.
            ExecuteCommand(command);
        }
    }
}
