/*
 * Builds the SQL Server storage for message templates in one pass: seven tables, their key
 * defaults, seed rows for three source actions, and stored procedures that read and write each
 * table. SMSSettings hands each statement or batch to ExecuteCommand in a fixed order. Tables
 * exist before the defaults and seed rows that name them, and each procedure is created before the
 * ALTER PROCEDURE that later adds the SMS and WhatsApp flags. Tables relate only by matching
 * uniqueidentifier values; no foreign keys are declared, so nothing here cascades a delete or
 * rejects a link to a missing row.
 */
using DORSANEX.CommonLibrary;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace DORSANEX.CRM.Win
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every step in sequence with no existence checks, so order is the only thing that
        /// keeps dependencies right. How a failing CREATE or ALTER is handled, and whether later
        /// steps still run, is left to ExecuteCommand. Each CREATE or ALTER PROCEDURE goes in its
        /// own call because SQL Server requires it to be the only statement in its batch.
        /// </summary>
        private void SMSSettings()
        {
            // Link table: each row joins one template parameter (GParameterID) to one action field
            // (ActionFieldID). Both columns are nullable, so a row can point at nothing, and the
            // inner joins in the parameter queries below then drop it.
            string temp = @"CREATE TABLE [dbo].[SMSActionToParameter](
	[SMSActionToParameterID] [uniqueidentifier] NOT NULL,
	[GParameterID] [uniqueidentifier] NULL,
	[ActionFieldID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_SMSActionToParameter] PRIMARY KEY CLUSTERED 
(
	[SMSActionToParameterID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(temp);

            // One row per value an action can supply. FieldQuery is nvarchar(max) holding SQL
            // text, which is why this table also names TEXTIMAGE_ON for its large-value data.
            temp = @"CREATE TABLE [dbo].[SMSActionField](
	[ActionFieldID] [uniqueidentifier] NOT NULL,
	[ActionTableID] [uniqueidentifier] NULL,
	[FieldName] [nvarchar](50) NULL,
	[FieldCaption] [nvarchar](50) NULL,
	[FieldQuery] [nvarchar](max) NULL,
 CONSTRAINT [PK_SMSActionField] PRIMARY KEY CLUSTERED 
(
	[ActionFieldID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            ExecuteCommand(temp);

            // One row per action. TableName is the source table whose key the action's field
            // queries receive as @GID.
            temp = @"CREATE TABLE [dbo].[SMSActionTable](
	[ActionTableID] [uniqueidentifier] NOT NULL,
	[ActionName] [nvarchar](50) NULL,
	[TableName] [nvarchar](50) NULL,
 CONSTRAINT [PK_SMSActionTable] PRIMARY KEY CLUSTERED 
(
	[ActionTableID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(temp);

            // Provider configuration. Method allows 10 characters, and APIKey and both URLs allow
            // 200. The usp_SmsSettings procedures further down are the only code here that touches
            // it.
            temp = @"CREATE TABLE [dbo].[SmsSettings](
	[SMSSettingId] [uniqueidentifier] NOT NULL,
	[Method] [nvarchar](10) NULL,
	[APIKey] [nvarchar](200) NULL,
	[UserName] [nvarchar](50) NULL,
	[Password] [nvarchar](50) NULL,
	[VerifyUrl] [nvarchar](200) NULL,
	[BulkUrl] [nvarchar](200) NULL,
	[LineNumber] [nvarchar](50) NULL,
 CONSTRAINT [PK_SmsSetting_1] PRIMARY KEY CLUSTERED 
(
	[SMSSettingId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(temp);

            // Keyed by GCRMActivityID, so an activity has at most one row. It offers exactly ten
            // fixed slots, P1 to P10, of 50 characters each, so no more than ten values per
            // activity fit here.
            temp = @"CREATE TABLE [dbo].[SMSTemplateValue](
	[GCRMActivityID] [uniqueidentifier] NOT NULL,
	[P1] [nvarchar](50) NULL,
	[P2] [nvarchar](50) NULL,
	[P3] [nvarchar](50) NULL,
	[P4] [nvarchar](50) NULL,
	[P5] [nvarchar](50) NULL,
	[P6] [nvarchar](50) NULL,
	[P7] [nvarchar](50) NULL,
	[P8] [nvarchar](50) NULL,
	[P9] [nvarchar](50) NULL,
	[P10] [nvarchar](50) NULL,
 CONSTRAINT [PK_SMSTemplateValue] PRIMARY KEY CLUSTERED 
(
	[GCRMActivityID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(temp);

            // GTemplateID is the key. TemplateId is a separate text identifier with no unique
            // constraint, and usp_SMSTemplateSelectByTemplateId only tests whether it exists.
            // GActionTableId holds an ActionTableID value from SMSActionTable.
            temp = @"CREATE TABLE [dbo].[SMSTemplate](
	[GTemplateID] [uniqueidentifier] NOT NULL,
	[TemplateName] [nvarchar](50) NULL,
	[TemplateId] [nvarchar](50) NULL,
	[TemplateText] [nvarchar](500) NULL,
	[GActionTableId] [uniqueidentifier] NULL,
	[Active] [bit] NULL,
 CONSTRAINT [PK_SMSTemplate] PRIMARY KEY CLUSTERED 
(
	[GTemplateID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(temp);

            // Adding a NOT NULL column with a default fills every existing row with 1, so this
            // succeeds even if templates already exist. New rows that omit the column get 1 too.
            // The ALTER PROCEDUREs further down read this column, so it must be added before them.
            temp = @"ALTER TABLE [dbo].[SMSTemplate] ADD [SMS]  [bit] default(1)  NOT NULL";
            ExecuteCommand(temp);

            // Same pattern as SMS, so a template starts out enabled for both channels unless a
            // value is given.
            temp = @"ALTER TABLE [dbo].[SMSTemplate] ADD [WhatsApp] [bit]  default(1)  NOT NULL";
            ExecuteCommand(temp);

            // OrderNo gives a parameter's position, and the parameter list queries sort by it.
            // Nothing makes (GTemplateID, OrderNo) unique, so two parameters can share a position,
            // and their relative order is then unspecified.
            temp = @"CREATE TABLE [dbo].[SMSTemplateParameter](
	[GParameterID] [uniqueidentifier] NOT NULL,
	[GTemplateID] [uniqueidentifier] NULL,
	[ParameterName] [nvarchar](50) NULL,
	[OrderNo] [int] NULL,
 CONSTRAINT [PK_SMSTemplateParameter] PRIMARY KEY CLUSTERED 
(
	[GParameterID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(temp);

            // Runs as one batch after all tables exist. A newid() default applies only when an
            // INSERT omits the key column. The insert procedures below list the key explicitly, so
            // callers must pass a non-null ID or the NOT NULL key rejects the row. Active also
            // defaults to 1 here.
            temp = @"ALTER TABLE [dbo].[SMSActionToParameter] ADD  CONSTRAINT [DF_SMSActionToParameter_SMSActionToParameterID]  DEFAULT (newid()) FOR [SMSActionToParameterID]
ALTER TABLE [dbo].[SMSActionField] ADD  CONSTRAINT [DF_SMSActionField_ActionFieldID]  DEFAULT (newid()) FOR [ActionFieldID]
ALTER TABLE [dbo].[SMSActionTable] ADD  CONSTRAINT [DF_SMSActionTable_SMSActionID]  DEFAULT (newid()) FOR [ActionTableID]
ALTER TABLE [dbo].[SmsSettings] ADD  CONSTRAINT [DF_SmsSettings_SMSSettingId]  DEFAULT (newid()) FOR [SMSSettingId]
ALTER TABLE [dbo].[SMSTemplate] ADD  CONSTRAINT [DF_SMSTemplate_GTemplateID]  DEFAULT (newid()) FOR [GTemplateID]
ALTER TABLE [dbo].[SMSTemplate] ADD  CONSTRAINT [DF_SMSTemplate_Active]  DEFAULT ((1)) FOR [Active]
ALTER TABLE [dbo].[SMSTemplateParameter] ADD  CONSTRAINT [DF_SMSTemplateParameter_GParameterID]  DEFAULT (newid()) FOR [GParameterID]";
            ExecuteCommand(temp);

            // Seeds three actions and eleven fields: four for the tblDaryaft action, three for
            // tblOrderStock and four for SaleFactorMaster. Fields go in before their actions,
            // which works because no foreign key checks ActionTableID. Each FieldQuery selects one
            // column from rows keyed by @GID; for the tblOrderStock action, @GID is a
            // GOrderStockID. Customer names come from tblCustomer by different links: GSubDetailID
            // against GTafzilID for the first two actions, GCustomerID for SaleFactorMaster.
            temp = @"INSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'8a1d4c48-b93a-4c5a-8a01-036d635677e0', N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'DaryaftDate', N'تاریخ دریافت', N'Select DaryaftDate from tblDaryaft where GDaryaftID = @GID')
INSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'ec50df40-9428-47f5-8a65-104a594ffc41', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'SaleFactorPrice', N'مبلغ فاکتور', N'Select SUM(Quantity * UnitPrice - Discount - Discount_Koli + OtherCost + OtherCost_Koli) AS price from SaleFactorDetail where GSaleFactorMasterID = @GID')
INSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'e970329c-cdad-40fe-bc1a-291910c22ee6', N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'CustName', N'نام مشتری', N'Select top 1 CustName from tblCustomer where GSubDetailID in (select top 1 GTafzilID from DaryaftDetail where GDaryaftID = @GID)')
INSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'b363186e-21ca-4555-983b-4406f70bd0e2', N'b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'CustName', N'نام مشتری', N'Select top 1 CustName from tblCustomer where GSubDetailID in (select GTafzilID from tblOrderStock where GOrderStockID = @GID)')
INSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'e02e4687-cbba-471c-a3a6-7c01d4adb7ee', N'b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'OrderStockNo', N'شماره حواله', N'Select OrderStockNo from tblOrderStock where GOrderStockID = @GID')
INSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'1b0a4e00-5330-4851-a139-81a5732b9983', N'b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'OrderStockDate', N'تاریخ حواله', N'Select OrderStockDate from tblOrderStock where GOrderStockID = @GID')
INSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'68731b6a-c608-4c8c-acfe-836eb89a9e64', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'SaleFactorDate', N'تاریخ فاکتور', N'Select SaleFactorDate From SaleFactorMaster WHERE GSaleFactorMasterID = @GID')
INSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'381e49d2-8ae9-4ca5-b04f-d0d75812b8b0', N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'DaryaftNo', N'شماره دریافت', N'Select DaryaftNo from tblDaryaft where GDaryaftID = @GID')
INSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'9d3bd20a-6529-4318-b658-e9bdd25cc964', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'SaleFactorNo', N'شماره فاکتور', N'Select SaleFactorNo From SaleFactorMaster WHERE GSaleFactorMasterID = @GID')
INSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'ade1f445-2e2f-4f6e-b769-f47e0b54cac2', N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'DaryaftPrice', N'مبلغ دریافت', N'select TotPrice from tblDaryaft where GDaryaftID = @GID')
INSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'62f5dc74-09c3-44b7-9f64-fd11b2f9361e', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'CustName', N'نام مشتری', N'Select top 1 CustName from tblCustomer where GCustomerID in (select GCustomerID from SaleFactorMaster where GSaleFactorMasterID = @GID)')
INSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES (N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'دریافت وجه', N'tblDaryaft')
INSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES (N'b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'حواله انبار', N'tblOrderStock')
INSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES (N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'فاکتور فروش', N'SaleFactorMaster')";
            ExecuteCommand(temp);

            // Replaces the sale-price query seeded above, matched by its ActionFieldID; if that
            // row is absent nothing changes. Each detail row gives Quantity * UnitPrice minus both
            // discounts plus both other costs, and these are summed. For example, 2 * 100 - 10 - 0
            // + 5 + 0 = 195. FORMAT with '#.########' turns the sum into text without trailing
            // zeros, so 195.0000 becomes "195". The doubled single quotes pass through the C#
            // verbatim string unchanged and become one quote inside the SQL literal.
            temp = @"UPDATE [dbo].[SMSActionField] SET 
    [FieldQuery] = 'SELECT FORMAT(SUM(Quantity * UnitPrice - Discount - Discount_Koli + OtherCost + OtherCost_Koli), ''#.########'') AS price FROM SaleFactorDetail WHERE GSaleFactorMasterID = @GID'
WHERE [ActionFieldID] = 'ec50df40-9428-47f5-8a65-104a594ffc41'";
            ExecuteCommand(temp);

            // Same text formatting for TotPrice, so both price fields return strings rather than
            // decimals; the output column keeps the name TotPrice.
            temp = @"UPDATE [dbo].[SMSActionField] SET 
    [FieldQuery] = 'SELECT FORMAT(TotPrice, ''#.########'') AS TotPrice FROM tblDaryaft WHERE GDaryaftID = @GID'
WHERE [ActionFieldID] = 'ade1f445-2e2f-4f6e-b769-f47e0b54cac2'";
            ExecuteCommand(temp);

            // Always returns one row with one bit column, res. It is 1 when any template carries
            // this TemplateId and 0 otherwise, so a caller can read the value without testing for
            // an empty result. The table itself does not keep TemplateId values distinct.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateSelectByTemplateId] 
(
	@TemplateId nvarchar(50)
)
AS

SET NOCOUNT ON

IF EXISTS (SELECT TOP 1 1 from [SMSTemplate] WHERE [TemplateId] = @TemplateId)
BEGIN
	SELECT CAST(1 AS BIT) res
END
ELSE
BEGIN
	SELECT CAST(0 AS BIT) res
END";

            ExecuteCommand(temp);

            // Only templates whose Active is 1; rows with 0 or NULL are both left out. Redefined
            // further down to also return SMS and WhatsApp.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateSelectByGActionTableID] 
(
	@GActionTableID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT
	[GTemplateID],
	[TemplateName],
	[TemplateText],
	[TemplateId],
	[Active],
	[GActionTableId]
FROM
	[SMSTemplate]
WHERE
	[GActionTableId] = @GActionTableID AND Active = 1";
            ExecuteCommand(temp);

            // First form, without channel flags, redefined below. It overwrites every listed
            // column, so callers must pass current values for anything they mean to keep.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateUpdate] 
(
	@GTemplateID uniqueidentifier,
	@TemplateName nvarchar(50),
	@TemplateText nvarchar(500),
	@TemplateId nvarchar(50),
	@Active bit,
	@GActionTableId uniqueidentifier
)
AS

SET NOCOUNT ON

UPDATE
	[SMSTemplate]
SET
	[TemplateText] = @TemplateText,
	[TemplateName] = @TemplateName,
	[GActionTableId] = @GActionTableId,
	[Active] = @Active,
	[TemplateId] = @TemplateId
WHERE
	[GTemplateID] = @GTemplateID";
            ExecuteCommand(temp);

            // Returns every template, active or not. There is no ORDER BY, so row order is
            // unspecified.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateSelectAll] 
AS

SET NOCOUNT ON

SELECT
	[GTemplateID],
	[TemplateName],
	[TemplateText],
	[TemplateId],
	[Active],
	[GActionTableId]
FROM
	[SMSTemplate]";
            ExecuteCommand(temp);

            // Returns one template by key, or no row when the key is absent.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateSelect] 
(
	@GTemplateID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT
	[GTemplateID],
	[TemplateName],
	[TemplateText],
	[TemplateId],
	[Active],
	[GActionTableId]
FROM
	[SMSTemplate]
WHERE
	[GTemplateID] = @GTemplateID";
            ExecuteCommand(temp);

            // Without channel parameters, SMS and WhatsApp take their column default of 1 until
            // this is redefined below.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateInsert] 
(
	@GTemplateID uniqueidentifier,
	@TemplateName nvarchar(50),
	@TemplateId nvarchar(50),
	@TemplateText nvarchar(500),
	@Active bit,
	@GActionTableId uniqueidentifier
)
AS

SET NOCOUNT ON


INSERT INTO [SMSTemplate] (
	[GTemplateID],
	[TemplateName],
	[TemplateId],
	[TemplateText],
	[Active],
	[GActionTableId]
) VALUES (
	@GTemplateID,
	@TemplateName,
	@TemplateId,
	@TemplateText,
	@Active,
	@GActionTableId
)";
            ExecuteCommand(temp);

            // Removes the template row only. Its SMSTemplateParameter rows and their links stay
            // until deleted through their own procedures, such as
            // usp_SMSTemplateParameterDeleteByGTemplateID.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateDelete]
(
	@GTemplateID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[SMSTemplate]
WHERE
	[GTemplateID] = @GTemplateID";
            ExecuteCommand(temp);

            // The name and parameter list stay the same, but the result now has SMS and WhatsApp
            // ahead of GActionTableId. Readers by column name are unaffected. By zero-based
            // ordinal, GActionTableId moves from 5 to 7. The active filter is unchanged.
            temp = @"ALTER PROCEDURE [dbo].[usp_SMSTemplateSelectByGActionTableID] (
	@GActionTableID uniqueidentifier
)
AS

SELECT
	[GTemplateID],
	[TemplateName],
	[TemplateText],
	[TemplateId],
	[Active],
	[SMS],
	[WhatsApp],
	[GActionTableId]
FROM
	[SMSTemplate]
WHERE
	[GActionTableId] = @GActionTableID AND Active = 1";
            ExecuteCommand(temp);

            // @SMS and @WhatsApp have no defaults, so after this every caller must pass all eight
            // parameters; a call with the earlier six fails.
            temp = @"ALTER PROCEDURE [dbo].[usp_SMSTemplateUpdate] (
	@GTemplateID uniqueidentifier,
	@TemplateName nvarchar(50),
	@TemplateText nvarchar(500),
	@TemplateId nvarchar(50),
	@Active bit,
	@SMS bit,
	@WhatsApp bit,
	@GActionTableId uniqueidentifier
)
AS



UPDATE
	[SMSTemplate]
SET
	[TemplateText] = @TemplateText,
	[TemplateName] = @TemplateName,
	[GActionTableId] = @GActionTableId,
	[Active] = @Active,
	[SMS] = @SMS,
	[WhatsApp] = @WhatsApp,
	[TemplateId] = @TemplateId
WHERE
	[GTemplateID] = @GTemplateID";
            ExecuteCommand(temp);

            // Same column change as the select-by-action form, with GActionTableId now last at
            // ordinal 7; still unordered.
            temp = @"ALTER PROCEDURE [dbo].[usp_SMSTemplateSelectAll] AS



SELECT
	[GTemplateID],
	[TemplateName],
	[TemplateText],
	[TemplateId],
	[Active],
	[SMS],
	[WhatsApp],
	[GActionTableId]
FROM
	[SMSTemplate]";
            ExecuteCommand(temp);

            // Same eight columns as the other redefined selects, for one key; no row when the key
            // is absent.
            temp = @"ALTER PROCEDURE [dbo].[usp_SMSTemplateSelect] (
	@GTemplateID uniqueidentifier
)
AS



SELECT
	[GTemplateID],
	[TemplateName],
	[TemplateText],
	[TemplateId],
	[Active],
	[SMS],
	[WhatsApp],
	[GActionTableId]
FROM
	[SMSTemplate]
WHERE
	[GTemplateID] = @GTemplateID";
            ExecuteCommand(temp);

            // Needs all eight parameters. A NULL for @SMS or @WhatsApp is inserted explicitly and
            // rejected by the NOT NULL columns, because their default of 1 applies only when the
            // column is omitted.
            temp = @"ALTER PROCEDURE [dbo].[usp_SMSTemplateInsert] (
	@GTemplateID uniqueidentifier,
	@TemplateName nvarchar(50),
	@TemplateId nvarchar(50),
	@TemplateText nvarchar(500),
	@Active bit,
	@SMS bit,
	@WhatsApp bit,
	@GActionTableId uniqueidentifier
)
AS

INSERT INTO [SMSTemplate] (
	[GTemplateID],
	[TemplateName],
	[TemplateId],
	[TemplateText],
	[Active],
	[SMS],
	[WhatsApp],
	[GActionTableId]
) VALUES (
	@GTemplateID,
	@TemplateName,
	@TemplateId,
	@TemplateText,
	@Active,
	@SMS,
	@WhatsApp,
	@GActionTableId
)";
            ExecuteCommand(temp);

            // Overwrites all ten slots of one activity's row, so slots the caller isn't changing
            // must be passed their current values. When no row exists for the activity, nothing is
            // updated and no error is raised.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateValueUpdate] 
(
	@GCRMActivityID uniqueidentifier,
	@P1 nvarchar(50),
	@P2 nvarchar(50),
	@P3 nvarchar(50),
	@P4 nvarchar(50),
	@P5 nvarchar(50),
	@P6 nvarchar(50),
	@P7 nvarchar(50),
	@P8 nvarchar(50),
	@P9 nvarchar(50),
	@P10 nvarchar(50)
)
AS

SET NOCOUNT ON

UPDATE
	[SMSTemplateValue]
SET
	[P1] = @P1,
	[P2] = @P2,
	[P3] = @P3,
	[P4] = @P4,
	[P5] = @P5,
	[P6] = @P6,
	[P7] = @P7,
	[P8] = @P8,
	[P9] = @P9,
	[P10] = @P10
WHERE
	[GCRMActivityID] = @GCRMActivityID";
            ExecuteCommand(temp);

            // Every stored value row, unordered.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateValueSelectAll] AS

SET NOCOUNT ON

SELECT
	[GCRMActivityID],
	[P1],
	[P2],
	[P3],
	[P4],
	[P5],
	[P6],
	[P7],
	[P8],
	[P9],
	[P10]
FROM
	[SMSTemplateValue]";
            ExecuteCommand(temp);

            // One activity's ten slots, or no row if that activity has none.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateValueSelect] 
(
	@GCRMActivityID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT
	[GCRMActivityID],
	[P1],
	[P2],
	[P3],
	[P4],
	[P5],
	[P6],
	[P7],
	[P8],
	[P9],
	[P10]
FROM
	[SMSTemplateValue]
WHERE
	[GCRMActivityID] = @GCRMActivityID";
            ExecuteCommand(temp);

            // Deletes the activity's single value row; no row matching is not an error.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateValueDelete] 
(
	@GCRMActivityID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[SMSTemplateValue]
WHERE
	[GCRMActivityID] = @GCRMActivityID";
            ExecuteCommand(temp);

            // Adds the single row for an activity. A second insert with the same GCRMActivityID
            // violates the primary key, so callers choose between this and the update, for example
            // by first checking usp_SMSTemplateValueSelect.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateValueInsert] 
(
	@GCRMActivityID uniqueidentifier,
	@P1 nvarchar(50),
	@P2 nvarchar(50),
	@P3 nvarchar(50),
	@P4 nvarchar(50),
	@P5 nvarchar(50),
	@P6 nvarchar(50),
	@P7 nvarchar(50),
	@P8 nvarchar(50),
	@P9 nvarchar(50),
	@P10 nvarchar(50)
)
AS

SET NOCOUNT ON

INSERT INTO [SMSTemplateValue] (
	[GCRMActivityID],
	[P1],
	[P2],
	[P3],
	[P4],
	[P5],
	[P6],
	[P7],
	[P8],
	[P9],
	[P10]
) VALUES (
	@GCRMActivityID,
	@P1,
	@P2,
	@P3,
	@P4,
	@P5,
	@P6,
	@P7,
	@P8,
	@P9,
	@P10
)";
            ExecuteCommand(temp);

            // Changing GTemplateID moves the parameter to another template. Its
            // SMSActionToParameter links follow GParameterID, so they move with it.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterUpdate] 
(
	@GParameterID uniqueidentifier,
	@GTemplateID uniqueidentifier,
	@ParameterName nvarchar(50),
	@OrderNo int
)
AS

SET NOCOUNT ON

UPDATE
	[SMSTemplateParameter]
SET
	[GTemplateID] = @GTemplateID,
	[ParameterName] = @ParameterName,
	[OrderNo] = @OrderNo
WHERE
	[GParameterID] = @GParameterID";
            ExecuteCommand(temp);

            // For one template, returns each parameter with the FieldQuery of its linked action
            // field, sorted by OrderNo. The inner joins leave out a parameter with no link, or
            // whose link names a missing field, and repeat a parameter that has two links. The
            // unqualified GTemplateID resolves to tp because neither joined table has that column.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterSelectByGTemplateID] 
(
	@GTemplateID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT tp.*, sa.FieldQuery  
FROM [SMSTemplateParameter] tp INNER JOIN 
	SMSActionToParameter a2p ON tp.GParameterID = a2p.GParameterID INNER JOIN 
	SMSActionField sa on a2p.ActionFieldID = sa.ActionFieldID
WHERE
	[GTemplateID] = @GTemplateID
Order By OrderNo";
            ExecuteCommand(temp);

            // One parameter by key, without its field query.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterSelect] 
(
	@GParameterID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT
	[GParameterID],
	[GTemplateID],
	[ParameterName],
	[OrderNo]
FROM
	[SMSTemplateParameter]
WHERE
	[GParameterID] = @GParameterID";
            ExecuteCommand(temp);

            // All parameters of all templates, sorted only by OrderNo, so parameters from
            // different templates interleave.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterSelectAll] 
AS

SET NOCOUNT ON

SELECT
	[GParameterID],
	[GTemplateID],
	[ParameterName],
	[OrderNo]
FROM
	[SMSTemplateParameter]
Order By OrderNo";
            ExecuteCommand(temp);

            // GParameterID must be supplied and non-null; the newid() default does not apply
            // because the column is listed.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterInsert] (
	@GParameterID uniqueidentifier,
	@GTemplateID uniqueidentifier,
	@ParameterName nvarchar(50),
	@OrderNo int
)
AS

SET NOCOUNT ON

INSERT INTO [SMSTemplateParameter] (
	[GParameterID],
	[GTemplateID],
	[ParameterName],
	[OrderNo]
) VALUES (
	@GParameterID,
	@GTemplateID,
	@ParameterName,
	@OrderNo
)";
            ExecuteCommand(temp);

            // Removes every parameter of a template at once. Their SMSActionToParameter rows
            // remain and must be deleted separately.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterDeleteByGTemplateID] (
	@GTemplateID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[SMSTemplateParameter]
WHERE
	[GTemplateID] = @GTemplateID";
            ExecuteCommand(temp);

            // Deletes one parameter; its links in SMSActionToParameter are left as they are.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterDelete] (
	@GParameterID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[SMSTemplateParameter]
WHERE
	[GParameterID] = @GParameterID";
            ExecuteCommand(temp);

            // Updates only the row whose key matches; with a different ID it changes nothing.
            temp = @"CREATE PROCEDURE [dbo].[usp_SmsSettingsUpdate] 
(
	@SMSSettingId uniqueidentifier,
	@Method nvarchar(10),
	@APIKey nvarchar(200),
	@UserName nvarchar(50),
	@Password nvarchar(50),
	@VerifyUrl nvarchar(200),
	@BulkUrl nvarchar(200),
	@LineNumber nvarchar(50)
)
AS

SET NOCOUNT ON

UPDATE
	[SmsSettings]
SET
	[Method] = @Method,
	[APIKey] = @APIKey,
	[UserName] = @UserName,
	[Password] = @Password,
	[VerifyUrl] = @VerifyUrl,
	[BulkUrl] = @BulkUrl,
	[LineNumber] = @LineNumber
WHERE
	[SMSSettingId] = @SMSSettingId";
            ExecuteCommand(temp);

            // If the table has any row, the UPDATE, which has no WHERE clause, applies the passed
            // values to every existing row, including SMSSettingId. Otherwise one row is inserted.
            // Either way the caller's ID ends up as the key, and used alone this procedure never
            // adds a second row.
            temp = @"CREATE PROCEDURE [dbo].[usp_SmsSettingsInsertUpdate] 
(
	@SMSSettingId uniqueidentifier,
	@Method nvarchar(10),
	@APIKey nvarchar(200),
	@UserName nvarchar(50),
	@Password nvarchar(50),
	@VerifyUrl nvarchar(200),
	@BulkUrl nvarchar(200),
	@LineNumber nvarchar(50)
)
AS

SET NOCOUNT ON

IF EXISTS (SELECT TOP 1 1 FROM [SmsSettings])
BEGIN
    UPDATE [SmsSettings] SET
	    [Method] = @Method,
	    [APIKey] = @APIKey,
	    [UserName] = @UserName,
	    [Password] = @Password,
	    [VerifyUrl] = @VerifyUrl,
	    [BulkUrl] = @BulkUrl,
	    [LineNumber] = @LineNumber,
        [SMSSettingId] = @SMSSettingId
END
ELSE 
BEGIN
    INSERT INTO [SmsSettings] 
    (
	    [SMSSettingId],
	    [Method],
	    [APIKey],
	    [UserName],
	    [Password],
	    [VerifyUrl],
	    [BulkUrl],
	    [LineNumber]
    ) VALUES (
	    @SMSSettingId,
	    @Method,
	    @APIKey,
	    @UserName,
	    @Password,
	    @VerifyUrl,
	    @BulkUrl,
	    @LineNumber
)
END";
            ExecuteCommand(temp);

            // Every settings row, unordered; when the upsert is the only writer this is at most
            // one row.
            temp = @"CREATE PROCEDURE [dbo].[usp_SmsSettingsSelectAll] AS

SET NOCOUNT ON

SELECT
	[SMSSettingId],
	[Method],
	[APIKey],
	[UserName],
	[Password],
	[VerifyUrl],
	[BulkUrl],
	[LineNumber]
FROM
	[SmsSettings]";
            ExecuteCommand(temp);

            temp = @"CREATE PROCEDURE [dbo].[usp_SmsSettingsSelect] 
(
	@SMSSettingId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT
	[SMSSettingId],
	[Method],
	[APIKey],
	[UserName],
	[Password],
	[VerifyUrl],
	[BulkUrl],
	[LineNumber]
FROM
	[SmsSettings]
WHERE
	[SMSSettingId] = @SMSSettingId";
            ExecuteCommand(temp);

            // Adds a row without checking for an existing one, unlike usp_SmsSettingsInsertUpdate.
            temp = @"CREATE PROCEDURE [dbo].[usp_SmsSettingsInsert] 
(
	@SMSSettingId uniqueidentifier,
	@Method nvarchar(10),
	@APIKey nvarchar(200),
	@UserName nvarchar(50),
	@Password nvarchar(50),
	@VerifyUrl nvarchar(200),
	@BulkUrl nvarchar(200),
	@LineNumber nvarchar(50)
)
AS

SET NOCOUNT ON

INSERT INTO [SmsSettings] (
	[SMSSettingId],
	[Method],
	[APIKey],
	[UserName],
	[Password],
	[VerifyUrl],
	[BulkUrl],
	[LineNumber]
) VALUES (
	@SMSSettingId,
	@Method,
	@APIKey,
	@UserName,
	@Password,
	@VerifyUrl,
	@BulkUrl,
	@LineNumber
)";
            ExecuteCommand(temp);

            // Deletes one settings row by key.
            temp = @"CREATE PROCEDURE [dbo].[usp_SmsSettingsDelete] 
(
	@SMSSettingId uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[SmsSettings]
WHERE
	[SMSSettingId] = @SMSSettingId";
            ExecuteCommand(temp);

            // Re-points one link to another parameter or field.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionToParameterUpdate] 
(
	@SMSActionToParameterID uniqueidentifier,
	@GParameterID uniqueidentifier,
	@ActionFieldID uniqueidentifier
)
AS

SET NOCOUNT ON

UPDATE
	[SMSActionToParameter]
SET
	[GParameterID] = @GParameterID,
	[ActionFieldID] = @ActionFieldID
WHERE
	[SMSActionToParameterID] = @SMSActionToParameterID";
            ExecuteCommand(temp);

            // Can return several links, since nothing makes GParameterID unique in
            // SMSActionToParameter.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionToParameterSelectByGParameterID] 
(
	@GParameterID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT
	[SMSActionToParameterID],
	[GParameterID],
	[ActionFieldID]
FROM
	[SMSActionToParameter]
WHERE
	[GParameterID] = @GParameterID";
            ExecuteCommand(temp);

            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionToParameterSelectAll] AS

SET NOCOUNT ON

SELECT
	[SMSActionToParameterID],
	[GParameterID],
	[ActionFieldID]
FROM
	[SMSActionToParameter]";
            ExecuteCommand(temp);

            // Links for all of one template's parameters, with each parameter's name and order.
            // The inner join drops links whose parameter is gone, and there is no ORDER BY, so
            // callers needing OrderNo order must sort.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionToParameterSelectAllByGTemplateId] 
(
	@GTemplateId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT Satp.SMSActionToParameterID, Satp.GParameterID, Satp.ActionFieldID, stp.ParameterName, stp.OrderNo, stp.GTemplateID
FROM   dbo.SMSActionToParameter AS Satp INNER JOIN dbo.SMSTemplateParameter AS stp ON Satp.GParameterID = stp.GParameterID
WHERE  stp.GTemplateID = @GTemplateID";
            ExecuteCommand(temp);

            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionToParameterSelect] 
(
	@SMSActionToParameterID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT
	[SMSActionToParameterID],
	[GParameterID],
	[ActionFieldID]
FROM
	[SMSActionToParameter]
WHERE
	[SMSActionToParameterID] = @SMSActionToParameterID";
            ExecuteCommand(temp);

            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionToParameterInsert] 
(
	@SMSActionToParameterID uniqueidentifier,
	@GParameterID uniqueidentifier,
	@ActionFieldID uniqueidentifier
)
AS

SET NOCOUNT ON

INSERT INTO [SMSActionToParameter] (
	[SMSActionToParameterID],
	[GParameterID],
	[ActionFieldID]
) VALUES (
	@SMSActionToParameterID,
	@GParameterID,
	@ActionFieldID
)";
            ExecuteCommand(temp);

            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionToParameterDelete] 
(
	@SMSActionToParameterID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[SMSActionToParameter]
WHERE
	[SMSActionToParameterID] = @SMSActionToParameterID";
            ExecuteCommand(temp);

            // Renaming TableName does not touch the FieldQuery text of the action's fields, which
            // name their tables directly.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionTableUpdate]
(
	@ActionTableID uniqueidentifier,
	@ActionName nvarchar(50),
	@TableName nvarchar(50)
)
AS

SET NOCOUNT ON

UPDATE
	[SMSActionTable]
SET
	[ActionName] = @ActionName,
	[TableName] = @TableName
WHERE
	[ActionTableID] = @ActionTableID";
            ExecuteCommand(temp);

            // All actions, unordered.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionTableSelectAll] AS

SET NOCOUNT ON

SELECT
	[ActionTableID],
	[ActionName],
	[TableName]
FROM
	[SMSActionTable]";
            ExecuteCommand(temp);

            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionTableSelect] (
	@ActionTableID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT
	[ActionTableID],
	[ActionName],
	[TableName]
FROM
	[SMSActionTable]
WHERE
	[ActionTableID] = @ActionTableID";
            ExecuteCommand(temp);

            // ActionTableID must be supplied, since the column is listed and its default is
            // skipped.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionTableInsert] 
(
	@ActionTableID uniqueidentifier,
	@ActionName nvarchar(50),
	@TableName nvarchar(50)
)
AS

SET NOCOUNT ON

INSERT INTO [SMSActionTable] (
	[ActionTableID],
	[ActionName],
	[TableName]
) VALUES (
	@ActionTableID,
	@ActionName,
	@TableName
)";
            ExecuteCommand(temp);

            // Deleting an action leaves its fields and any templates still holding its ID.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionTableDelete] 
(
	@ActionTableID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[SMSActionTable]
WHERE
	[ActionTableID] = @ActionTableID";
            ExecuteCommand(temp);

            // Replaces the stored query text in full. The seeded queries each select one column
            // filtered by @GID, and the updated text is stored as given.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionFieldUpdate] 
(
	@ActionFieldID uniqueidentifier,
	@ActionTableID uniqueidentifier,
	@FieldName nvarchar(50),
	@FieldQuery nvarchar(max),
	@FieldCaption nvarchar(50)
)
AS

SET NOCOUNT ON

UPDATE
	[SMSActionField]
SET
	[ActionTableID] = @ActionTableID,
	[FieldName] = @FieldName,
	[FieldQuery] = @FieldQuery,
	[FieldCaption] = @FieldCaption
WHERE
	[ActionFieldID] = @ActionFieldID";
            ExecuteCommand(temp);

            // Fields of one action, unordered.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionFieldSelectByActionTableID] 
(
	@ActionTableID uniqueidentifier
)AS

SET NOCOUNT ON

SELECT
	[ActionFieldID],
	[ActionTableID],
	[FieldName],
	[FieldQuery],
	[FieldCaption]
FROM
	[SMSActionField]
WHERE 
	ActionTableID = @ActionTableID";
            ExecuteCommand(temp);

            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionFieldSelectAll] AS

SET NOCOUNT ON

SELECT
	[ActionFieldID],
	[ActionTableID],
	[FieldName],
	[FieldQuery],
	[FieldCaption]
FROM
	[SMSActionField]";
            ExecuteCommand(temp);

            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionFieldSelect] (
	@ActionFieldID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT
	[ActionFieldID],
	[ActionTableID],
	[FieldName],
	[FieldQuery],
	[FieldCaption]
FROM
	[SMSActionField]
WHERE
	[ActionFieldID] = @ActionFieldID";
            ExecuteCommand(temp);

            // All five values are written as given; ActionFieldID must be non-null.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionFieldInsert] (
	@ActionFieldID uniqueidentifier,
	@ActionTableID uniqueidentifier,
	@FieldName nvarchar(50),
	@FieldQuery nvarchar(max),
	@FieldCaption nvarchar(50)
)
AS

SET NOCOUNT ON

INSERT INTO [SMSActionField] (
	[ActionFieldID],
	[ActionTableID],
	[FieldName],
	[FieldQuery],
	[FieldCaption]
) VALUES (
	@ActionFieldID,
	@ActionTableID,
	@FieldName,
	@FieldQuery,
	@FieldCaption
)";
            ExecuteCommand(temp);

            // Deletes one field; SMSActionToParameter rows pointing at it remain and drop out of
            // the parameter query's inner join.
            temp = @"CREATE PROCEDURE [dbo].[usp_SMSActionFieldDelete] (
	@ActionFieldID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[SMSActionField]
WHERE
	[ActionFieldID] = @ActionFieldID";
            ExecuteCommand(temp);
        }
    }
}
