/*
 * Creates, seeds and upgrades the SQL Server objects behind text and messenger notifications. It
 * sends one T-SQL batch at a time through ExecuteCommand, in a fixed order. Tables come first,
 * then added columns and key defaults, then seed rows for four document types and their fields,
 * then fill-in updates, then stored procedures, which are created and later altered to their
 * current shape. Rows link through plain GUID columns with no foreign keys: a template points at a
 * document type, parameters point at a template, and a link row maps each parameter to a field
 * whose query reads one value for the document passed as @GID.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every schema step in sequence, and later steps depend on earlier ones, so the steps
        /// must not be reordered. The defaults need the tables, the fill-in update needs the Query
        /// column, and the altered template procedures need the SMS and WhatsApp columns. A CREATE
        /// succeeds only when its object is absent, and the ALTERs that follow bring an existing
        /// object to its current definition.
        /// </summary>
        private void SMSSettings()
        {
            // Link table in which each row ties one template parameter (GParameterID) to one
            // document field (ActionFieldID). Both columns are nullable and unconstrained, and
            // these rows are the only join between template parameters and field queries.
            var txt = "CREATE TABLE [dbo].[SMSActionToParameter](\r\n\t[SMSActionToParameterID] [uniqueidentifier] NOT NULL,\r\n\t[GParameterID] [uniqueidentifier] NULL,\r\n\t[ActionFieldID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_SMSActionToParameter] PRIMARY KEY CLUSTERED\r\n(\r\n\t[SMSActionToParameterID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(txt);
            // Holds one row per value a document type can supply. FieldQuery holds a SELECT that
            // expects @GID and returns one value. Because that column is nvarchar(max), the table
            // also names TEXTIMAGE_ON. FieldName and FieldCaption are capped at 50 characters.
            txt = "CREATE TABLE [dbo].[SMSActionField](\r\n\t[ActionFieldID] [uniqueidentifier] NOT NULL,\r\n\t[ActionTableID] [uniqueidentifier] NULL,\r\n\t[FieldName] [nvarchar](50) NULL,\r\n\t[FieldCaption] [nvarchar](50) NULL,\r\n\t[FieldQuery] [nvarchar](max) NULL,\r\n CONSTRAINT [PK_SMSActionField] PRIMARY KEY CLUSTERED\r\n(\r\n\t[ActionFieldID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            ExecuteCommand(txt);
            // Holds one row per document type that can trigger a notification. TableName names its
            // source table and Query holds a listing query over that table's documents.
            txt = "CREATE TABLE [dbo].[SMSActionTable](\r\n\t[ActionTableID] [uniqueidentifier] NOT NULL,\r\n\t[ActionName] [nvarchar](50) NULL,\r\n\t[TableName] [nvarchar](50) NULL,\r\n    [Query] [nvarchar](max) NULL,\r\n CONSTRAINT [PK_SMSActionTable] PRIMARY KEY CLUSTERED\r\n(\r\n\t[ActionTableID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(txt);
            // Adds Query to an existing SMSActionTable that lacks it. The fill-in update and the
            // action-table procedures below read and write this column, so it must be in place
            // before them.
            txt = "ALTER TABLE [dbo].[SMSActionTable] ADD [Query] [nvarchar](max) NULL";
            ExecuteCommand(txt);
            // Provider settings. usp_SmsSettingsInsertUpdate inserts into this table only when it
            // is empty, and otherwise rewrites the rows already there.
            txt = "CREATE TABLE [dbo].[SmsSettings](\r\n\t[SMSSettingId] [uniqueidentifier] NOT NULL,\r\n\t[Method] [nvarchar](10) NULL,\r\n\t[APIKey] [nvarchar](200) NULL,\r\n\t[UserName] [nvarchar](50) NULL,\r\n\t[Password] [nvarchar](50) NULL,\r\n\t[VerifyUrl] [nvarchar](200) NULL,\r\n\t[BulkUrl] [nvarchar](200) NULL,\r\n\t[LineNumber] [nvarchar](50) NULL,\r\n CONSTRAINT [PK_SmsSetting_1] PRIMARY KEY CLUSTERED\r\n(\r\n\t[SMSSettingId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(txt);
            // Adds SmsCompany as a non-null int. Because the column carries a default, rows
            // already in the table receive 0 instead of failing the NOT NULL rule.
            txt = "Alter Table SmsSettings ADD SmsCompany int not null default(0)";
            ExecuteCommand(txt);
            // Stores parameter values per activity. GCRMActivityID is the key, and P1 to P10 are
            // ten positional text slots of up to 50 characters each.
            txt = "CREATE TABLE [dbo].[SMSTemplateValue](\r\n\t[GCRMActivityID] [uniqueidentifier] NOT NULL,\r\n\t[P1] [nvarchar](50) NULL,\r\n\t[P2] [nvarchar](50) NULL,\r\n\t[P3] [nvarchar](50) NULL,\r\n\t[P4] [nvarchar](50) NULL,\r\n\t[P5] [nvarchar](50) NULL,\r\n\t[P6] [nvarchar](50) NULL,\r\n\t[P7] [nvarchar](50) NULL,\r\n\t[P8] [nvarchar](50) NULL,\r\n\t[P9] [nvarchar](50) NULL,\r\n\t[P10] [nvarchar](50) NULL,\r\n CONSTRAINT [PK_SMSTemplateValue] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GCRMActivityID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(txt);
            // Template definitions. GTemplateID is the row key. TemplateId is a separate text
            // identifier, checked by usp_SMSTemplateSelectByTemplateId. GActionTableId ties the
            // template to one document type, and Active filters it in the by-type lookup.
            txt = "CREATE TABLE [dbo].[SMSTemplate](\r\n\t[GTemplateID] [uniqueidentifier] NOT NULL,\r\n\t[TemplateName] [nvarchar](50) NULL,\r\n\t[TemplateId] [nvarchar](50) NULL,\r\n\t[TemplateText] [nvarchar](500) NULL,\r\n\t[GActionTableId] [uniqueidentifier] NULL,\r\n\t[Active] [bit] NULL,\r\n CONSTRAINT [PK_SMSTemplate] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GTemplateID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(txt);
            // Adds the SMS channel flag. Because it is NOT NULL with default 1, existing templates
            // start with the flag set.
            txt = "ALTER TABLE [dbo].[SMSTemplate] ADD [SMS]  [bit] default(1)  NOT NULL";
            ExecuteCommand(txt);
            // Adds the WhatsApp flag in the same way, so existing templates get 1. Both flag
            // columns must exist before the template procedures are altered to read and write
            // them.
            txt = "ALTER TABLE [dbo].[SMSTemplate] ADD [WhatsApp] [bit]  default(1)  NOT NULL";
            ExecuteCommand(txt);
            // Template parameters. GTemplateID ties each parameter to a template, and OrderNo sets
            // its position in the parameter listings.
            txt = "CREATE TABLE [dbo].[SMSTemplateParameter](\r\n\t[GParameterID] [uniqueidentifier] NOT NULL,\r\n\t[GTemplateID] [uniqueidentifier] NULL,\r\n\t[ParameterName] [nvarchar](50) NULL,\r\n\t[OrderNo] [int] NULL,\r\n CONSTRAINT [PK_SMSTemplateParameter] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GParameterID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(txt);
            // Adds column defaults in one batch: every key gets newid() and Active gets 1. An
            // INSERT that omits these columns therefore still gets a fresh GUID and an active
            // template. A procedure that lists the column and passes NULL does not get the
            // default.
            txt = "ALTER TABLE [dbo].[SMSActionToParameter] ADD  CONSTRAINT [DF_SMSActionToParameter_SMSActionToParameterID]  DEFAULT (newid()) FOR [SMSActionToParameterID]\r\nALTER TABLE [dbo].[SMSActionField] ADD  CONSTRAINT [DF_SMSActionField_ActionFieldID]  DEFAULT (newid()) FOR [ActionFieldID]\r\nALTER TABLE [dbo].[SMSActionTable] ADD  CONSTRAINT [DF_SMSActionTable_SMSActionID]  DEFAULT (newid()) FOR [ActionTableID]\r\nALTER TABLE [dbo].[SmsSettings] ADD  CONSTRAINT [DF_SmsSettings_SMSSettingId]  DEFAULT (newid()) FOR [SMSSettingId]\r\nALTER TABLE [dbo].[SMSTemplate] ADD  CONSTRAINT [DF_SMSTemplate_GTemplateID]  DEFAULT (newid()) FOR [GTemplateID]\r\nALTER TABLE [dbo].[SMSTemplate] ADD  CONSTRAINT [DF_SMSTemplate_Active]  DEFAULT ((1)) FOR [Active]\r\nALTER TABLE [dbo].[SMSTemplateParameter] ADD  CONSTRAINT [DF_SMSTemplateParameter_GParameterID]  DEFAULT (newid()) FOR [GParameterID]";
            ExecuteCommand(txt);
            // Seeds four document types and their fields with fixed GUIDs, which the later UPDATEs
            // and guarded seeds refer to. A field is tied to its type only by sharing its
            // ActionTableID. Fields are inserted before their types, which is allowed because no
            // foreign keys are declared. Fields with a NULL FieldQuery carry no query of their
            // own. The sale-invoice price sums each detail row's net amount: Quantity 2, UnitPrice
            // 100, Discount 10, Discount_Koli 5, OtherCost 3 and OtherCost_Koli 2 give 200 - 10 -
            // 5 + 3 + 2 = 190.
            txt = "\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'8a1d4c48-b93a-4c5a-8a01-036d635677e0', N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'DaryaftDate', N'تاریخ دریافت', N'Select DaryaftDate from tblDaryaft where GDaryaftID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'ec50df40-9428-47f5-8a65-104a594ffc41', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'SaleFactorPrice', N'مبلغ فاکتور', N'SELECT FORMAT(SUM(Quantity * UnitPrice - Discount - Discount_Koli + OtherCost + OtherCost_Koli), ''#.########'') AS price FROM SaleFactorDetail WHERE GSaleFactorMasterID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'bd4313b7-e196-404b-a6db-123843f9d5ad', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'CurrentDebit', N'مانده بدهی فعلی', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'e970329c-cdad-40fe-bc1a-291910c22ee6', N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'CustName', N'نام مشتری', N'Select top 1 CustName from tblCustomer where GSubDetailID in (select top 1 GTafzilID from DaryaftDetail where GDaryaftID = @GID)')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'b363186e-21ca-4555-983b-4406f70bd0e2', N'b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'CustName', N'نام مشتری', N'Select top 1 CustName from tblCustomer where GSubDetailID in (select GTafzilID from tblOrderStock where GOrderStockID = @GID)')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'eb1dd4dc-d6ee-45ca-a2fe-5671406b26d3', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'ReceiptStockPrice', N'مبلغ فاکتور', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'8a1740d5-50b1-493c-ba02-607b7402feb2', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'ReceiptStockDate', N'تاریخ فاکتور', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'e02e4687-cbba-471c-a3a6-7c01d4adb7ee', N'b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'OrderStockNo', N'شماره حواله', N'Select OrderStockNo from tblOrderStock where GOrderStockID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'1b0a4e00-5330-4851-a139-81a5732b9983', N'b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'OrderStockDate', N'تاریخ حواله', N'Select OrderStockDate from tblOrderStock where GOrderStockID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'3f3d8b31-fc28-4320-827d-820986b1490f', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'PreviousDebit', N'مانده بدهی قبلی', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'68731b6a-c608-4c8c-acfe-836eb89a9e64', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'SaleFactorDate', N'تاریخ فاکتور', N'Select SaleFactorDate From SaleFactorMaster WHERE GSaleFactorMasterID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'9986e9e4-3aea-4a9d-a095-ac8d79433ebe', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'ReceiptStockNo', N'شماره فاکتور', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'66f44526-13a5-4431-aa70-b57d4785059a', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'CustName', N'نام مشتری', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'381e49d2-8ae9-4ca5-b04f-d0d75812b8b0', N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'DaryaftNo', N'شماره دریافت', N'Select DaryaftNo from tblDaryaft where GDaryaftID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'9d3bd20a-6529-4318-b658-e9bdd25cc964', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'SaleFactorNo', N'شماره فاکتور', N'Select SaleFactorNo From SaleFactorMaster WHERE GSaleFactorMasterID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'ade1f445-2e2f-4f6e-b769-f47e0b54cac2', N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'DaryaftPrice', N'مبلغ دریافت', N'SELECT FORMAT(TotPrice, ''#.########'') AS TotPrice FROM tblDaryaft WHERE GDaryaftID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'62f5dc74-09c3-44b7-9f64-fd11b2f9361e', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'CustName', N'نام مشتری', N'Select top 1 CustName from tblCustomer where GCustomerID in (select GCustomerID from SaleFactorMaster where GSaleFactorMasterID = @GID)')\r\nINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES (N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'دریافت وجه', N'tblDaryaft')\r\nINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES (N'b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'حواله انبار', N'tblOrderStock')\r\nINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES (N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'فاکتور خرید', N'tblReceiptStock')\r\nINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES (N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'فاکتور فروش', N'SaleFactorMaster')";
            ExecuteCommand(txt);
            // Fills Query for the four seeded types only where it is still NULL, so a query
            // already changed through usp_SMSActionTableUpdate is kept. Each listing query returns
            // the document key, a customer key and the document date, in that column order.
            txt = "Update [dbo].[SMSActionTable] SET Query = N'select d.GDaryaftID ,tmp.GCustomerID, d.DaryaftDate  from tblDaryaft d outer apply (select top 1 tblCustomer.GCustomerID from DaryaftDetail inner join tblCustomer on DaryaftDetail.GTafzilID = tblCustomer.GSubDetailID where DaryaftDetail.GDaryaftID = d.GDaryaftID ) tmp' WHERE [ActionTableID] = N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e' AND Query is null\r\n                       Update [dbo].[SMSActionTable] SET Query = N'Select o.GOrderStockID , c.GCustomerID , o.OrderStockDate from tblOrderStock o inner join tblCustomer c on o.GTafzilID = c.GSubDetailID' WHERE [ActionTableID] = N'b34b82c6-dfbe-4ab9-a5d2-71433582b671' AND Query is null\r\n                       Update [dbo].[SMSActionTable] SET Query = N'Select GReceiptStockID, GCustID, ReceiptStockDate from tblReceiptStock' WHERE [ActionTableID] = N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d' AND Query is null\r\n                       Update [dbo].[SMSActionTable] SET Query = N'Select GSaleFactorMasterID, GCustomerID, SaleFactorDate from SaleFactorMaster' WHERE [ActionTableID] = N'1e23bb73-92de-4bcb-b419-b10ad6ba9771' AND Query is null";
            ExecuteCommand(txt);
            // Inserts the purchase-invoice type and the fields that have no query again, using the
            // same GUIDs as the seed above. The primary keys let each of these rows exist only
            // once, so a database that already holds them keeps a single copy.
            txt = "\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'bd4313b7-e196-404b-a6db-123843f9d5ad', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'CurrentDebit', N'مانده بدهی فعلی', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'eb1dd4dc-d6ee-45ca-a2fe-5671406b26d3', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'ReceiptStockPrice', N'مبلغ فاکتور', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'8a1740d5-50b1-493c-ba02-607b7402feb2', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'ReceiptStockDate', N'تاریخ فاکتور', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'3f3d8b31-fc28-4320-827d-820986b1490f', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'PreviousDebit', N'مانده بدهی قبلی', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'9986e9e4-3aea-4a9d-a095-ac8d79433ebe', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'ReceiptStockNo', N'شماره فاکتور', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'66f44526-13a5-4431-aa70-b57d4785059a', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'CustName', N'نام مشتری', NULL)\r\nINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES (N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'فاکتور خرید', N'tblReceiptStock')";
            ExecuteCommand(txt);
            // Adds a short-ID field for sale invoices. Its query returns the first 8 characters of
            // the document GUID in text form; for example, @GID
            // 1e23bb73-92de-4bcb-b419-b10ad6ba9771 gives 1e23bb73.
            txt = "INSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'f3a9c7d2-8b41-4e6f-a5d3-2c9e7b1a6f84', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'MiniId', N'آیدی کوتاه فاکتور', N'SELECT LEFT(CONVERT(nvarchar(36), @GID), 8)')";
            ExecuteCommand(txt);
            // Overwrites the sale-invoice price query by its fixed key, so an existing row also
            // gets the formatted form. FORMAT with '#.########' shows up to eight decimals and
            // drops the decimal point when none remain: 190 gives 190 and 190.5 gives 190.5. A
            // document with no detail rows sums to NULL, and FORMAT then returns NULL.
            txt = "UPDATE [dbo].[SMSActionField] SET\r\n    [FieldQuery] = 'SELECT FORMAT(SUM(Quantity * UnitPrice - Discount - Discount_Koli + OtherCost + OtherCost_Koli), ''#.########'') AS price FROM SaleFactorDetail WHERE GSaleFactorMasterID = @GID'\r\nWHERE [ActionFieldID] = 'ec50df40-9428-47f5-8a65-104a594ffc41'";
            ExecuteCommand(txt);
            // Applies the same overwrite to the receipt-amount query. It formats TotPrice of the
            // tblDaryaft row whose GDaryaftID equals @GID.
            txt = "UPDATE [dbo].[SMSActionField] SET\r\n    [FieldQuery] = 'SELECT FORMAT(TotPrice, ''#.########'') AS TotPrice FROM tblDaryaft WHERE GDaryaftID = @GID'\r\nWHERE [ActionFieldID] = 'ade1f445-2e2f-4f6e-b769-f47e0b54cac2'";
            ExecuteCommand(txt);
            // Answers whether any template already uses the given text TemplateId. It always
            // returns one row with a bit column res: 1 when at least one row matches, 0 otherwise.
            // A NULL @TemplateId gives 0, because = never matches NULL.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateSelectByTemplateId]\r\n(\r\n\t@TemplateId nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nIF EXISTS (SELECT TOP 1 1 from [SMSTemplate] WHERE [TemplateId] = @TemplateId)\r\nBEGIN\r\n\tSELECT CAST(1 AS BIT) res\r\nEND\r\nELSE\r\nBEGIN\r\n\tSELECT CAST(0 AS BIT) res\r\nEND";
            ExecuteCommand(txt);
            // Lists the active templates of one document type. A version below replaces it and
            // also returns the channel flags.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateSelectByGActionTableID]\r\n(\r\n\t@GActionTableID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateText],\r\n\t[TemplateId],\r\n\t[Active],\r\n\t[GActionTableId]\r\nFROM\r\n\t[SMSTemplate]\r\nWHERE\r\n\t[GActionTableId] = @GActionTableID AND Active = 1";
            ExecuteCommand(txt);
            // Rewrites every editable column of the template with the given key. A key with no
            // matching row changes nothing. It is altered below to take the channel flags.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateUpdate]\r\n(\r\n\t@GTemplateID uniqueidentifier,\r\n\t@TemplateName nvarchar(50),\r\n\t@TemplateText nvarchar(500),\r\n\t@TemplateId nvarchar(50),\r\n\t@Active bit,\r\n\t@GActionTableId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSTemplate]\r\nSET\r\n\t[TemplateText] = @TemplateText,\r\n\t[TemplateName] = @TemplateName,\r\n\t[GActionTableId] = @GActionTableId,\r\n\t[Active] = @Active,\r\n\t[TemplateId] = @TemplateId\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID";
            ExecuteCommand(txt);
            // Lists every template, active or not. It is altered below to include the channel
            // flags.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateSelectAll]\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateText],\r\n\t[TemplateId],\r\n\t[Active],\r\n\t[GActionTableId]\r\nFROM\r\n\t[SMSTemplate]";
            ExecuteCommand(txt);
            // Returns the template with the given GTemplateID, which is at most one row because
            // that column is the primary key.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateSelect]\r\n(\r\n\t@GTemplateID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateText],\r\n\t[TemplateId],\r\n\t[Active],\r\n\t[GActionTableId]\r\nFROM\r\n\t[SMSTemplate]\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID";
            ExecuteCommand(txt);
            // Inserts with a caller-supplied GTemplateID. Because the column is listed, the
            // newid() default does not apply and the caller must pass a key.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateInsert]\r\n(\r\n\t@GTemplateID uniqueidentifier,\r\n\t@TemplateName nvarchar(50),\r\n\t@TemplateId nvarchar(50),\r\n\t@TemplateText nvarchar(500),\r\n\t@Active bit,\r\n\t@GActionTableId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [SMSTemplate] (\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateId],\r\n\t[TemplateText],\r\n\t[Active],\r\n\t[GActionTableId]\r\n) VALUES (\r\n\t@GTemplateID,\r\n\t@TemplateName,\r\n\t@TemplateId,\r\n\t@TemplateText,\r\n\t@Active,\r\n\t@GActionTableId\r\n)";
            ExecuteCommand(txt);
            // Deletes only the template row. With no foreign keys, its parameters and their link
            // rows stay until usp_SMSTemplateParameterDeleteByGTemplateID and
            // usp_SMSActionToParameterDelete remove them.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateDelete]\r\n(\r\n\t@GTemplateID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSTemplate]\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID";
            ExecuteCommand(txt);
            // Current by-type lookup. It keeps the filter on GActionTableId and Active = 1 and now
            // also returns the SMS and WhatsApp flags.
            txt = "ALTER PROCEDURE [dbo].[usp_SMSTemplateSelectByGActionTableID] (\r\n\t@GActionTableID uniqueidentifier\r\n)\r\nAS\r\nSELECT\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateText],\r\n\t[TemplateId],\r\n\t[Active],\r\n\t[SMS],\r\n\t[WhatsApp],\r\n\t[GActionTableId]\r\nFROM\r\n\t[SMSTemplate]\r\nWHERE\r\n\t[GActionTableId] = @GActionTableID AND Active = 1";
            ExecuteCommand(txt);
            // Current update signature, which adds @SMS and @WhatsApp. Both columns are NOT NULL,
            // so passing NULL for either fails the update.
            txt = "ALTER PROCEDURE [dbo].[usp_SMSTemplateUpdate] (\r\n\t@GTemplateID uniqueidentifier,\r\n\t@TemplateName nvarchar(50),\r\n\t@TemplateText nvarchar(500),\r\n\t@TemplateId nvarchar(50),\r\n\t@Active bit,\r\n\t@SMS bit,\r\n\t@WhatsApp bit,\r\n\t@GActionTableId uniqueidentifier\r\n)\r\nAS\r\nUPDATE\r\n\t[SMSTemplate]\r\nSET\r\n\t[TemplateText] = @TemplateText,\r\n\t[TemplateName] = @TemplateName,\r\n\t[GActionTableId] = @GActionTableId,\r\n\t[Active] = @Active,\r\n\t[SMS] = @SMS,\r\n\t[WhatsApp] = @WhatsApp,\r\n\t[TemplateId] = @TemplateId\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID";
            ExecuteCommand(txt);
            // Current list of all templates, now including both channel flags.
            txt = "ALTER PROCEDURE [dbo].[usp_SMSTemplateSelectAll] AS\r\nSELECT\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateText],\r\n\t[TemplateId],\r\n\t[Active],\r\n\t[SMS],\r\n\t[WhatsApp],\r\n\t[GActionTableId]\r\nFROM\r\n\t[SMSTemplate]";
            ExecuteCommand(txt);
            // Current single-template read, keyed by GTemplateID, now including both channel
            // flags.
            txt = "ALTER PROCEDURE [dbo].[usp_SMSTemplateSelect] (\r\n\t@GTemplateID uniqueidentifier\r\n)\r\nAS\r\nSELECT\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateText],\r\n\t[TemplateId],\r\n\t[Active],\r\n\t[SMS],\r\n\t[WhatsApp],\r\n\t[GActionTableId]\r\nFROM\r\n\t[SMSTemplate]\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID";
            ExecuteCommand(txt);
            // Current insert, which adds the channel flags. The flag columns are listed, so their
            // defaults of 1 do not apply. Callers must pass both values, and a NULL fails the NOT
            // NULL rule.
            txt = "ALTER PROCEDURE [dbo].[usp_SMSTemplateInsert] (\r\n\t@GTemplateID uniqueidentifier,\r\n\t@TemplateName nvarchar(50),\r\n\t@TemplateId nvarchar(50),\r\n\t@TemplateText nvarchar(500),\r\n\t@Active bit,\r\n\t@SMS bit,\r\n\t@WhatsApp bit,\r\n\t@GActionTableId uniqueidentifier\r\n)\r\nAS\r\nINSERT INTO [SMSTemplate] (\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateId],\r\n\t[TemplateText],\r\n\t[Active],\r\n\t[SMS],\r\n\t[WhatsApp],\r\n\t[GActionTableId]\r\n) VALUES (\r\n\t@GTemplateID,\r\n\t@TemplateName,\r\n\t@TemplateId,\r\n\t@TemplateText,\r\n\t@Active,\r\n\t@SMS,\r\n\t@WhatsApp,\r\n\t@GActionTableId\r\n)";
            ExecuteCommand(txt);
            // Overwrites all ten slots of one activity's value row. A slot passed as NULL is
            // cleared, so callers must send every value, not only the ones that changed.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateValueUpdate]\r\n(\r\n\t@GCRMActivityID uniqueidentifier,\r\n\t@P1 nvarchar(50),\r\n\t@P2 nvarchar(50),\r\n\t@P3 nvarchar(50),\r\n\t@P4 nvarchar(50),\r\n\t@P5 nvarchar(50),\r\n\t@P6 nvarchar(50),\r\n\t@P7 nvarchar(50),\r\n\t@P8 nvarchar(50),\r\n\t@P9 nvarchar(50),\r\n\t@P10 nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSTemplateValue]\r\nSET\r\n\t[P1] = @P1,\r\n\t[P2] = @P2,\r\n\t[P3] = @P3,\r\n\t[P4] = @P4,\r\n\t[P5] = @P5,\r\n\t[P6] = @P6,\r\n\t[P7] = @P7,\r\n\t[P8] = @P8,\r\n\t[P9] = @P9,\r\n\t[P10] = @P10\r\nWHERE\r\n\t[GCRMActivityID] = @GCRMActivityID";
            ExecuteCommand(txt);
            // Lists the value rows of all activities in no fixed order.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateValueSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GCRMActivityID],\r\n\t[P1],\r\n\t[P2],\r\n\t[P3],\r\n\t[P4],\r\n\t[P5],\r\n\t[P6],\r\n\t[P7],\r\n\t[P8],\r\n\t[P9],\r\n\t[P10]\r\nFROM\r\n\t[SMSTemplateValue]";
            ExecuteCommand(txt);
            // Returns the value row of one activity, at most one because GCRMActivityID is the
            // key.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateValueSelect]\r\n(\r\n\t@GCRMActivityID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GCRMActivityID],\r\n\t[P1],\r\n\t[P2],\r\n\t[P3],\r\n\t[P4],\r\n\t[P5],\r\n\t[P6],\r\n\t[P7],\r\n\t[P8],\r\n\t[P9],\r\n\t[P10]\r\nFROM\r\n\t[SMSTemplateValue]\r\nWHERE\r\n\t[GCRMActivityID] = @GCRMActivityID";
            ExecuteCommand(txt);
            // Deletes one activity's value row; a key with no row deletes nothing.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateValueDelete]\r\n(\r\n\t@GCRMActivityID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSTemplateValue]\r\nWHERE\r\n\t[GCRMActivityID] = @GCRMActivityID";
            ExecuteCommand(txt);
            // Creates the value row for an activity. A second insert for the same GCRMActivityID
            // violates the primary key, so an existing row must go through the update procedure.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateValueInsert]\r\n(\r\n\t@GCRMActivityID uniqueidentifier,\r\n\t@P1 nvarchar(50),\r\n\t@P2 nvarchar(50),\r\n\t@P3 nvarchar(50),\r\n\t@P4 nvarchar(50),\r\n\t@P5 nvarchar(50),\r\n\t@P6 nvarchar(50),\r\n\t@P7 nvarchar(50),\r\n\t@P8 nvarchar(50),\r\n\t@P9 nvarchar(50),\r\n\t@P10 nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [SMSTemplateValue] (\r\n\t[GCRMActivityID],\r\n\t[P1],\r\n\t[P2],\r\n\t[P3],\r\n\t[P4],\r\n\t[P5],\r\n\t[P6],\r\n\t[P7],\r\n\t[P8],\r\n\t[P9],\r\n\t[P10]\r\n) VALUES (\r\n\t@GCRMActivityID,\r\n\t@P1,\r\n\t@P2,\r\n\t@P3,\r\n\t@P4,\r\n\t@P5,\r\n\t@P6,\r\n\t@P7,\r\n\t@P8,\r\n\t@P9,\r\n\t@P10\r\n)";
            ExecuteCommand(txt);
            // Rewrites the template, name and position of one parameter. Moving it to another
            // template is done by passing a different @GTemplateID.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterUpdate]\r\n(\r\n\t@GParameterID uniqueidentifier,\r\n\t@GTemplateID uniqueidentifier,\r\n\t@ParameterName nvarchar(50),\r\n\t@OrderNo int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSTemplateParameter]\r\nSET\r\n\t[GTemplateID] = @GTemplateID,\r\n\t[ParameterName] = @ParameterName,\r\n\t[OrderNo] = @OrderNo\r\nWHERE\r\n\t[GParameterID] = @GParameterID";
            ExecuteCommand(txt);
            // Lists a template's parameters in OrderNo order, each with the FieldQuery of the
            // field it maps to. The inner joins drop any parameter that has no link row or whose
            // link points at a missing field. A parameter with two link rows appears twice.
            // Parameters with equal OrderNo come back in no fixed order.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterSelectByGTemplateID]\r\n(\r\n\t@GTemplateID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT tp.*, sa.FieldQuery\r\nFROM [SMSTemplateParameter] tp INNER JOIN\r\n\tSMSActionToParameter a2p ON tp.GParameterID = a2p.GParameterID INNER JOIN\r\n\tSMSActionField sa on a2p.ActionFieldID = sa.ActionFieldID\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID\r\nOrder By OrderNo";
            ExecuteCommand(txt);
            // Returns one parameter by its key, without the linked field.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterSelect]\r\n(\r\n\t@GParameterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GParameterID],\r\n\t[GTemplateID],\r\n\t[ParameterName],\r\n\t[OrderNo]\r\nFROM\r\n\t[SMSTemplateParameter]\r\nWHERE\r\n\t[GParameterID] = @GParameterID";
            ExecuteCommand(txt);
            // Lists the parameters of all templates sorted only by OrderNo, so rows of different
            // templates interleave: OrderNo 1 of every template comes before any OrderNo 2.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterSelectAll]\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GParameterID],\r\n\t[GTemplateID],\r\n\t[ParameterName],\r\n\t[OrderNo]\r\nFROM\r\n\t[SMSTemplateParameter]\r\nOrder By OrderNo";
            ExecuteCommand(txt);
            // Inserts a parameter with a caller-supplied key, so the newid() default does not
            // apply here.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterInsert] (\r\n\t@GParameterID uniqueidentifier,\r\n\t@GTemplateID uniqueidentifier,\r\n\t@ParameterName nvarchar(50),\r\n\t@OrderNo int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [SMSTemplateParameter] (\r\n\t[GParameterID],\r\n\t[GTemplateID],\r\n\t[ParameterName],\r\n\t[OrderNo]\r\n) VALUES (\r\n\t@GParameterID,\r\n\t@GTemplateID,\r\n\t@ParameterName,\r\n\t@OrderNo\r\n)";
            ExecuteCommand(txt);
            // Removes every parameter of one template. Their link rows in SMSActionToParameter are
            // not touched.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterDeleteByGTemplateID] (\r\n\t@GTemplateID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSTemplateParameter]\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID";
            ExecuteCommand(txt);
            // Removes a single parameter by key. Its link rows remain, and they no longer join in
            // the by-template listing.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterDelete] (\r\n\t@GParameterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSTemplateParameter]\r\nWHERE\r\n\t[GParameterID] = @GParameterID";
            ExecuteCommand(txt);
            // Updates the settings row with the given key. Here @SmsCompany is typed as int.
            txt = "CREATE PROCEDURE [dbo].[usp_SmsSettingsUpdate]\r\n(\r\n\t@SMSSettingId uniqueidentifier,\r\n\t@Method nvarchar(10),\r\n\t@APIKey nvarchar(200),\r\n\t@UserName nvarchar(50),\r\n\t@Password nvarchar(50),\r\n\t@VerifyUrl nvarchar(200),\r\n\t@BulkUrl nvarchar(200),\r\n\t@SmsCompany int,\r\n\t@LineNumber nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SmsSettings]\r\nSET\r\n\t[Method] = @Method,\r\n\t[APIKey] = @APIKey,\r\n\t[UserName] = @UserName,\r\n\t[Password] = @Password,\r\n\t[VerifyUrl] = @VerifyUrl,\r\n\t[BulkUrl] = @BulkUrl,\r\n\t[SmsCompany] = @SmsCompany,\r\n\t[LineNumber] = @LineNumber\r\nWHERE\r\n\t[SMSSettingId] = @SMSSettingId";
            ExecuteCommand(txt);
            // Keeps the settings as one logical row. When the table has any row, the UPDATE has no
            // WHERE, so it rewrites every row, key included, to the passed values. Only an empty
            // table gets an INSERT. @SmsCompany arrives as text and is converted to the int column
            // on write, so it must hold a number such as 2.
            txt = "CREATE PROCEDURE [dbo].[usp_SmsSettingsInsertUpdate]\r\n(\r\n\t@SMSSettingId uniqueidentifier,\r\n\t@Method nvarchar(10),\r\n\t@APIKey nvarchar(200),\r\n\t@UserName nvarchar(50),\r\n\t@Password nvarchar(50),\r\n\t@VerifyUrl nvarchar(200),\r\n\t@BulkUrl nvarchar(200),\r\n\t@SmsCompany nvarchar(200),\r\n\t@LineNumber nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nIF EXISTS (SELECT TOP 1 1 FROM [SmsSettings])\r\nBEGIN\r\n    UPDATE [SmsSettings] SET\r\n\t    [Method] = @Method,\r\n\t    [APIKey] = @APIKey,\r\n\t    [UserName] = @UserName,\r\n\t    [Password] = @Password,\r\n\t    [VerifyUrl] = @VerifyUrl,\r\n\t    [BulkUrl] = @BulkUrl,\r\n\t    [SmsCompany] = @SmsCompany,\r\n\t    [LineNumber] = @LineNumber,\r\n        [SMSSettingId] = @SMSSettingId\r\nEND\r\nELSE\r\nBEGIN\r\n    INSERT INTO [SmsSettings]\r\n    (\r\n\t    [SMSSettingId],\r\n\t    [Method],\r\n\t    [APIKey],\r\n\t    [UserName],\r\n\t    [Password],\r\n\t    [VerifyUrl],\r\n\t    [BulkUrl],\r\n\t    [SmsCompany],\r\n\t    [LineNumber]\r\n    ) VALUES (\r\n\t    @SMSSettingId,\r\n\t    @Method,\r\n\t    @APIKey,\r\n\t    @UserName,\r\n\t    @Password,\r\n\t    @VerifyUrl,\r\n\t    @BulkUrl,\r\n\t    @SmsCompany,\r\n\t    @LineNumber\r\n)\r\nEND";
            ExecuteCommand(txt);
            // Alters the same procedure to the identical body, so a database where the procedure
            // already exists ends up with this definition.
            txt = "ALTER PROCEDURE [dbo].[usp_SmsSettingsInsertUpdate]\r\n(\r\n\t@SMSSettingId uniqueidentifier,\r\n\t@Method nvarchar(10),\r\n\t@APIKey nvarchar(200),\r\n\t@UserName nvarchar(50),\r\n\t@Password nvarchar(50),\r\n\t@VerifyUrl nvarchar(200),\r\n\t@BulkUrl nvarchar(200),\r\n\t@SmsCompany nvarchar(200),\r\n\t@LineNumber nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nIF EXISTS (SELECT TOP 1 1 FROM [SmsSettings])\r\nBEGIN\r\n    UPDATE [SmsSettings] SET\r\n\t    [Method] = @Method,\r\n\t    [APIKey] = @APIKey,\r\n\t    [UserName] = @UserName,\r\n\t    [Password] = @Password,\r\n\t    [VerifyUrl] = @VerifyUrl,\r\n\t    [BulkUrl] = @BulkUrl,\r\n\t    [SmsCompany] = @SmsCompany,\r\n\t    [LineNumber] = @LineNumber,\r\n        [SMSSettingId] = @SMSSettingId\r\nEND\r\nELSE\r\nBEGIN\r\n    INSERT INTO [SmsSettings]\r\n    (\r\n\t    [SMSSettingId],\r\n\t    [Method],\r\n\t    [APIKey],\r\n\t    [UserName],\r\n\t    [Password],\r\n\t    [VerifyUrl],\r\n\t    [BulkUrl],\r\n\t    [SmsCompany],\r\n\t    [LineNumber]\r\n    ) VALUES (\r\n\t    @SMSSettingId,\r\n\t    @Method,\r\n\t    @APIKey,\r\n\t    @UserName,\r\n\t    @Password,\r\n\t    @VerifyUrl,\r\n\t    @BulkUrl,\r\n\t    @SmsCompany,\r\n\t    @LineNumber\r\n)\r\nEND";
            ExecuteCommand(txt);
            // SELECT * returns whatever columns SmsSettings has, SmsCompany included, in the
            // table's column order.
            txt = "CREATE PROCEDURE [dbo].[usp_SmsSettingsSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\t[SmsSettings]";
            ExecuteCommand(txt);
            // Returns the settings row with the given key, with the same open column list as the
            // list-all procedure.
            txt = "CREATE PROCEDURE [dbo].[usp_SmsSettingsSelect]\r\n(\r\n\t@SMSSettingId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\t[SmsSettings]\r\nWHERE\r\n\t[SMSSettingId] = @SMSSettingId";
            ExecuteCommand(txt);
            // Plain insert that does not check for an existing row. It can add a second settings
            // row, which the insert-or-update procedure would then overwrite together with the
            // first.
            txt = "CREATE PROCEDURE [dbo].[usp_SmsSettingsInsert]\r\n(\r\n\t@SMSSettingId uniqueidentifier,\r\n\t@Method nvarchar(10),\r\n\t@APIKey nvarchar(200),\r\n\t@UserName nvarchar(50),\r\n\t@Password nvarchar(50),\r\n\t@VerifyUrl nvarchar(200),\r\n\t@BulkUrl nvarchar(200),\r\n\t@SmsCompany nvarchar(200),\r\n\t@LineNumber nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [SmsSettings] (\r\n\t[SMSSettingId],\r\n\t[Method],\r\n\t[APIKey],\r\n\t[UserName],\r\n\t[Password],\r\n\t[VerifyUrl],\r\n\t[BulkUrl],\r\n\t[SmsCompany],\r\n\t[LineNumber]\r\n) VALUES (\r\n\t@SMSSettingId,\r\n\t@Method,\r\n\t@APIKey,\r\n\t@UserName,\r\n\t@Password,\r\n\t@VerifyUrl,\r\n\t@BulkUrl,\r\n\t@SmsCompany,\r\n\t@LineNumber\r\n)";
            ExecuteCommand(txt);
            // Deletes the settings row with the given key; afterwards the insert-or-update
            // procedure inserts a fresh row if the table is empty.
            txt = "CREATE PROCEDURE [dbo].[usp_SmsSettingsDelete]\r\n(\r\n\t@SMSSettingId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SmsSettings]\r\nWHERE\r\n\t[SMSSettingId] = @SMSSettingId";
            ExecuteCommand(txt);
            // Repoints one link row at another parameter or field.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterUpdate]\r\n(\r\n\t@SMSActionToParameterID uniqueidentifier,\r\n\t@GParameterID uniqueidentifier,\r\n\t@ActionFieldID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSActionToParameter]\r\nSET\r\n\t[GParameterID] = @GParameterID,\r\n\t[ActionFieldID] = @ActionFieldID\r\nWHERE\r\n\t[SMSActionToParameterID] = @SMSActionToParameterID";
            ExecuteCommand(txt);
            // Returns every link row of one parameter; nothing in the schema limits a parameter to
            // a single link.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterSelectByGParameterID]\r\n(\r\n\t@GParameterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[SMSActionToParameterID],\r\n\t[GParameterID],\r\n\t[ActionFieldID]\r\nFROM\r\n\t[SMSActionToParameter]\r\nWHERE\r\n\t[GParameterID] = @GParameterID";
            ExecuteCommand(txt);
            // Lists all link rows without any join or ordering.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[SMSActionToParameterID],\r\n\t[GParameterID],\r\n\t[ActionFieldID]\r\nFROM\r\n\t[SMSActionToParameter]";
            ExecuteCommand(txt);
            // Lists the links of all parameters of one template, with each parameter's name, order
            // and template key. The inner join leaves out parameters that have no link.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterSelectAllByGTemplateId]\r\n(\r\n\t@GTemplateId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT Satp.SMSActionToParameterID, Satp.GParameterID, Satp.ActionFieldID, stp.ParameterName, stp.OrderNo, stp.GTemplateID\r\nFROM   dbo.SMSActionToParameter AS Satp INNER JOIN dbo.SMSTemplateParameter AS stp ON Satp.GParameterID = stp.GParameterID\r\nWHERE  stp.GTemplateID = @GTemplateID";
            ExecuteCommand(txt);
            // Returns one link row by its own key.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterSelect]\r\n(\r\n\t@SMSActionToParameterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[SMSActionToParameterID],\r\n\t[GParameterID],\r\n\t[ActionFieldID]\r\nFROM\r\n\t[SMSActionToParameter]\r\nWHERE\r\n\t[SMSActionToParameterID] = @SMSActionToParameterID";
            ExecuteCommand(txt);
            // Inserts a link with a caller-supplied key, so the newid() default does not apply.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterInsert]\r\n(\r\n\t@SMSActionToParameterID uniqueidentifier,\r\n\t@GParameterID uniqueidentifier,\r\n\t@ActionFieldID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [SMSActionToParameter] (\r\n\t[SMSActionToParameterID],\r\n\t[GParameterID],\r\n\t[ActionFieldID]\r\n) VALUES (\r\n\t@SMSActionToParameterID,\r\n\t@GParameterID,\r\n\t@ActionFieldID\r\n)";
            ExecuteCommand(txt);
            // Deletes one link row by its own key, leaving the parameter and field rows in place.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterDelete]\r\n(\r\n\t@SMSActionToParameterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSActionToParameter]\r\nWHERE\r\n\t[SMSActionToParameterID] = @SMSActionToParameterID";
            ExecuteCommand(txt);
            // Rewrites the name, listing query and source table of one document type.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionTableUpdate]\r\n(\r\n\t@ActionTableID uniqueidentifier,\r\n\t@ActionName nvarchar(50),\r\n\t@Query nvarchar(max),\r\n\t@TableName nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSActionTable]\r\nSET\r\n\t[ActionName] = @ActionName,\r\n\t[Query] = @Query,\r\n\t[TableName] = @TableName\r\nWHERE\r\n\t[ActionTableID] = @ActionTableID";
            ExecuteCommand(txt);
            // Returns every column of every document type, Query included.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionTableSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\t[SMSActionTable]";
            ExecuteCommand(txt);
            // Returns every column of one document type by key.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionTableSelect] (\r\n\t@ActionTableID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\t[SMSActionTable]\r\nWHERE\r\n\t[ActionTableID] = @ActionTableID";
            ExecuteCommand(txt);
            // Generates the key itself with NEWID and returns it as a one-row result column named
            // ID. Unlike the other insert procedures, the caller passes no key and reads it back
            // from the result.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionTableInsert]\r\n(\r\n\t@ActionName nvarchar(50),\r\n    @Query nvarchar(max),\r\n\t@TableName nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @ActionTableID Uniqueidentifier = NEWID()\r\nINSERT INTO [SMSActionTable] (\r\n\t[ActionTableID],\r\n\t[ActionName],\r\n\t[Query],\r\n\t[TableName]\r\n) VALUES (\r\n\t@ActionTableID,\r\n\t@ActionName,\r\n\t@Query,\r\n\t@TableName\r\n)\r\nSelect @ActionTableID AS ID\r\n";
            ExecuteCommand(txt);
            // The ALTERs that follow restate the action-table procedures with the same bodies, so
            // a database that already has them gets these definitions.
            txt = "Alter PROCEDURE [dbo].[usp_SMSActionTableUpdate]\r\n(\r\n\t@ActionTableID uniqueidentifier,\r\n\t@ActionName nvarchar(50),\r\n\t@Query nvarchar(max),\r\n\t@TableName nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSActionTable]\r\nSET\r\n\t[ActionName] = @ActionName,\r\n\t[Query] = @Query,\r\n\t[TableName] = @TableName\r\nWHERE\r\n\t[ActionTableID] = @ActionTableID";
            ExecuteCommand(txt);
            // Restated list of all document types.
            txt = "Alter PROCEDURE [dbo].[usp_SMSActionTableSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\t[SMSActionTable]";
            ExecuteCommand(txt);
            // Restated single-type read by key.
            txt = "Alter PROCEDURE [dbo].[usp_SMSActionTableSelect] (\r\n\t@ActionTableID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\t[SMSActionTable]\r\nWHERE\r\n\t[ActionTableID] = @ActionTableID";
            ExecuteCommand(txt);
            // Restated insert, which still generates the key and returns it as ID.
            txt = "Alter PROCEDURE [dbo].[usp_SMSActionTableInsert]\r\n(\r\n\t@ActionName nvarchar(50),\r\n    @Query nvarchar(max),\r\n\t@TableName nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @ActionTableID Uniqueidentifier = NEWID()\r\nINSERT INTO [SMSActionTable] (\r\n\t[ActionTableID],\r\n\t[ActionName],\r\n\t[Query],\r\n\t[TableName]\r\n) VALUES (\r\n\t@ActionTableID,\r\n\t@ActionName,\r\n\t@Query,\r\n\t@TableName\r\n)\r\nSELECT @ActionTableID as ID\r\n";
            ExecuteCommand(txt);
            // Deletes the document type only. Its fields, and any templates whose GActionTableId
            // points at it, remain.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionTableDelete]\r\n(\r\n\t@ActionTableID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSActionTable]\r\nWHERE\r\n\t[ActionTableID] = @ActionTableID";
            ExecuteCommand(txt);
            // Rewrites every column of one field, including which document type it belongs to.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionFieldUpdate]\r\n(\r\n\t@ActionFieldID uniqueidentifier,\r\n\t@ActionTableID uniqueidentifier,\r\n\t@FieldName nvarchar(50),\r\n\t@FieldQuery nvarchar(max),\r\n\t@FieldCaption nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSActionField]\r\nSET\r\n\t[ActionTableID] = @ActionTableID,\r\n\t[FieldName] = @FieldName,\r\n\t[FieldQuery] = @FieldQuery,\r\n\t[FieldCaption] = @FieldCaption\r\nWHERE\r\n\t[ActionFieldID] = @ActionFieldID";
            ExecuteCommand(txt);
            // Lists the fields of one document type, in no fixed order.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionFieldSelectByActionTableID]\r\n(\r\n\t@ActionTableID uniqueidentifier\r\n)AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[ActionFieldID],\r\n\t[ActionTableID],\r\n\t[FieldName],\r\n\t[FieldQuery],\r\n\t[FieldCaption]\r\nFROM\r\n\t[SMSActionField]\r\nWHERE\r\n\tActionTableID = @ActionTableID";
            ExecuteCommand(txt);
            // Lists the fields of all document types, in no fixed order.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionFieldSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[ActionFieldID],\r\n\t[ActionTableID],\r\n\t[FieldName],\r\n\t[FieldQuery],\r\n\t[FieldCaption]\r\nFROM\r\n\t[SMSActionField]";
            ExecuteCommand(txt);
            // Returns one field by its key.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionFieldSelect] (\r\n\t@ActionFieldID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[ActionFieldID],\r\n\t[ActionTableID],\r\n\t[FieldName],\r\n\t[FieldQuery],\r\n\t[FieldCaption]\r\nFROM\r\n\t[SMSActionField]\r\nWHERE\r\n\t[ActionFieldID] = @ActionFieldID";
            ExecuteCommand(txt);
            // Inserts a field with a caller-supplied key, so the newid() default does not apply.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionFieldInsert] (\r\n\t@ActionFieldID uniqueidentifier,\r\n\t@ActionTableID uniqueidentifier,\r\n\t@FieldName nvarchar(50),\r\n\t@FieldQuery nvarchar(max),\r\n\t@FieldCaption nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [SMSActionField] (\r\n\t[ActionFieldID],\r\n\t[ActionTableID],\r\n\t[FieldName],\r\n\t[FieldQuery],\r\n\t[FieldCaption]\r\n) VALUES (\r\n\t@ActionFieldID,\r\n\t@ActionTableID,\r\n\t@FieldName,\r\n\t@FieldQuery,\r\n\t@FieldCaption\r\n)\r\n";
            ExecuteCommand(txt);
            // Deletes a field. Link rows that point at it then drop out of
            // usp_SMSTemplateParameterSelectByGTemplateID because of its inner joins.
            txt = "CREATE PROCEDURE [dbo].[usp_SMSActionFieldDelete] (\r\n\t@ActionFieldID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSActionField]\r\nWHERE\r\n\t[ActionFieldID] = @ActionFieldID";
            ExecuteCommand(txt);
            // Fallback seed that runs only when SMSActionTable is empty. It inserts three of the
            // document types with the same fixed GUIDs, leaving out the purchase invoice. On a
            // database where the main seed succeeded, it inserts nothing.
            txt = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[SMSActionTable])\r\nBEGIN\r\n\tINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES ('95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'دریافت وجه', 'tblDaryaft')\r\n\tINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES ('b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'حواله انبار', 'tblOrderStock')\r\n\tINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES ('1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'فاکتور فروش', 'SaleFactorMaster')\r\nEND";
            ExecuteCommand(txt);
            // Same guard for SMSActionField: only an empty table receives these eleven fields.
            // They include the formatted price queries but none of the NULL-query fields or the
            // short-ID field.
            txt = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[SMSActionField])\r\nBEGIN\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('8a1d4c48-b93a-4c5a-8a01-036d635677e0', '95605aa4-ca5c-41c5-a4b3-021459cf7e8e', 'DaryaftDate', N'تاریخ دریافت', 'Select DaryaftDate from tblDaryaft where GDaryaftID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('ec50df40-9428-47f5-8a65-104a594ffc41', '1e23bb73-92de-4bcb-b419-b10ad6ba9771', 'SaleFactorPrice', N'مبلغ فاکتور', 'SELECT FORMAT(SUM(Quantity * UnitPrice - Discount - Discount_Koli + OtherCost + OtherCost_Koli), ''#.########'') AS price FROM SaleFactorDetail WHERE GSaleFactorMasterID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('e970329c-cdad-40fe-bc1a-291910c22ee6', '95605aa4-ca5c-41c5-a4b3-021459cf7e8e', 'CustName', N'نام مشتری', 'Select top 1 CustName from tblCustomer where GSubDetailID in (select top 1 GTafzilID from DaryaftDetail where GDaryaftID = @GID)')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('b363186e-21ca-4555-983b-4406f70bd0e2', 'b34b82c6-dfbe-4ab9-a5d2-71433582b671', 'CustName', N'نام مشتری', 'Select top 1 CustName from tblCustomer where GSubDetailID in (select GTafzilID from tblOrderStock where GOrderStockID = @GID)')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('e02e4687-cbba-471c-a3a6-7c01d4adb7ee', 'b34b82c6-dfbe-4ab9-a5d2-71433582b671', 'OrderStockNo', N'شماره حواله', 'Select OrderStockNo from tblOrderStock where GOrderStockID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('1b0a4e00-5330-4851-a139-81a5732b9983', 'b34b82c6-dfbe-4ab9-a5d2-71433582b671', 'OrderStockDate', N'تاریخ حواله', 'Select OrderStockDate from tblOrderStock where GOrderStockID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('68731b6a-c608-4c8c-acfe-836eb89a9e64', '1e23bb73-92de-4bcb-b419-b10ad6ba9771', 'SaleFactorDate', N'تاریخ فاکتور', 'Select SaleFactorDate From SaleFactorMaster WHERE GSaleFactorMasterID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('381e49d2-8ae9-4ca5-b04f-d0d75812b8b0', '95605aa4-ca5c-41c5-a4b3-021459cf7e8e', 'DaryaftNo', N'شماره دریافت', 'Select DaryaftNo from tblDaryaft where GDaryaftID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('9d3bd20a-6529-4318-b658-e9bdd25cc964', '1e23bb73-92de-4bcb-b419-b10ad6ba9771', 'SaleFactorNo', N'شماره فاکتور', 'Select SaleFactorNo From SaleFactorMaster WHERE GSaleFactorMasterID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('ade1f445-2e2f-4f6e-b769-f47e0b54cac2', '95605aa4-ca5c-41c5-a4b3-021459cf7e8e', 'DaryaftPrice', N'مبلغ دریافت', 'SELECT FORMAT(TotPrice, ''#.########'') AS TotPrice FROM tblDaryaft WHERE GDaryaftID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('62f5dc74-09c3-44b7-9f64-fd11b2f9361e', '1e23bb73-92de-4bcb-b419-b10ad6ba9771', 'CustName', N'نام مشتری', 'Select top 1 CustName from tblCustomer where GCustomerID in (select GCustomerID from SaleFactorMaster where GSaleFactorMasterID = @GID)')\r\nEND";
            ExecuteCommand(txt);
        }
    }
}
