/*
 * Builds the SQL Server objects behind SMS and WhatsApp message templates: tables, extra columns,
 * default constraints, seed rows and the stored procedures that read and write them. A single
 * method puts each T-SQL batch into one local string and passes it to ExecuteCommand, in a fixed
 * order. An action row names a source table and a row query, and its fields each hold a
 * single-value query over @GID. A template belongs to an action, its ordered parameters map to
 * fields through SMSActionToParameter, and SMSTemplateValue keeps up to ten values per activity.
 * Tables come before the constraints and procedures that name their columns, and each CREATE
 * PROCEDURE comes before the ALTER PROCEDURE that replaces its body.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs about seventy batches one after another with no transaction around them, so each
        /// batch that succeeds stays applied whatever later batches do. Many statements here are
        /// rejected when their object, column or key already exists. How the run carries on after
        /// such a rejection depends on ExecuteCommand. Keep every new step after the objects it
        /// refers to.
        /// </summary>
        public void SMSSettings()
        {
            // Reused for every batch; it holds only the text of the statement about to run.
            string command;
            // Join row between a template parameter (GParameterID) and an action field
            // (ActionFieldID). Both links are nullable uniqueidentifiers with no foreign key, so
            // rows can point at IDs that do not exist.
            command = "CREATE TABLE [dbo].[SMSActionToParameter](\r\n\t[SMSActionToParameterID] [uniqueidentifier] NOT NULL,\r\n\t[GParameterID] [uniqueidentifier] NULL,\r\n\t[ActionFieldID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_SMSActionToParameter] PRIMARY KEY CLUSTERED\r\n(\r\n\t[SMSActionToParameterID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(command);
	        
            // One row per value a template can insert. ActionTableID ties it to its action,
            // FieldCaption is the label, and FieldQuery is a query that reads one value through
            // @GID. nvarchar(max) puts FieldQuery in text/image storage, hence TEXTIMAGE_ON.
            command = "CREATE TABLE [dbo].[SMSActionField](\r\n\t[ActionFieldID] [uniqueidentifier] NOT NULL,\r\n\t[ActionTableID] [uniqueidentifier] NULL,\r\n\t[FieldName] [nvarchar](50) NULL,\r\n\t[FieldCaption] [nvarchar](50) NULL,\r\n\t[FieldQuery] [nvarchar](max) NULL,\r\n CONSTRAINT [PK_SMSActionField] PRIMARY KEY CLUSTERED\r\n(\r\n\t[ActionFieldID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            ExecuteCommand(command);
	        
            // One row per source of messages. TableName names the business table and Query lists
            // its rows as (row ID, customer ID, date).
            command = "CREATE TABLE [dbo].[SMSActionTable](\r\n\t[ActionTableID] [uniqueidentifier] NOT NULL,\r\n\t[ActionName] [nvarchar](50) NULL,\r\n\t[TableName] [nvarchar](50) NULL,\r\n    [Query] [nvarchar](max) NULL,\r\n CONSTRAINT [PK_SMSActionTable] PRIMARY KEY CLUSTERED\r\n(\r\n\t[ActionTableID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(command);
            // Adds Query where SMSActionTable exists without it. Where the column is already
            // there, SQL Server rejects the statement, so in both cases the table ends with a
            // single Query column.
            command = "ALTER TABLE [dbo].[SMSActionTable] ADD [Query] [nvarchar](max) NULL";
            ExecuteCommand(command);
	        
            // Provider connection settings. usp_SmsSettingsInsertUpdate below treats this table as
            // holding at most one row.
            command = "CREATE TABLE [dbo].[SmsSettings](\r\n\t[SMSSettingId] [uniqueidentifier] NOT NULL,\r\n\t[Method] [nvarchar](10) NULL,\r\n\t[APIKey] [nvarchar](200) NULL,\r\n\t[UserName] [nvarchar](50) NULL,\r\n\t[Password] [nvarchar](50) NULL,\r\n\t[VerifyUrl] [nvarchar](200) NULL,\r\n\t[BulkUrl] [nvarchar](200) NULL,\r\n\t[LineNumber] [nvarchar](50) NULL,\r\n CONSTRAINT [PK_SmsSetting_1] PRIMARY KEY CLUSTERED\r\n(\r\n\t[SMSSettingId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(command);
            // Because the new column is NOT NULL with a default, SQL Server gives every existing
            // row SmsCompany = 0. Once the column exists, running this again is rejected.
            command = "Alter Table SmsSettings ADD SmsCompany int not null default(0)";
            ExecuteCommand(command);
	        
            // Keyed by activity, with ten fixed parameter slots of up to 50 characters each. A
            // template can therefore fill at most ten values per activity.
            command = "CREATE TABLE [dbo].[SMSTemplateValue](\r\n\t[GCRMActivityID] [uniqueidentifier] NOT NULL,\r\n\t[P1] [nvarchar](50) NULL,\r\n\t[P2] [nvarchar](50) NULL,\r\n\t[P3] [nvarchar](50) NULL,\r\n\t[P4] [nvarchar](50) NULL,\r\n\t[P5] [nvarchar](50) NULL,\r\n\t[P6] [nvarchar](50) NULL,\r\n\t[P7] [nvarchar](50) NULL,\r\n\t[P8] [nvarchar](50) NULL,\r\n\t[P9] [nvarchar](50) NULL,\r\n\t[P10] [nvarchar](50) NULL,\r\n CONSTRAINT [PK_SMSTemplateValue] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GCRMActivityID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(command);
	        
            // GActionTableId ties a template to one SMSActionTable row. Active is nullable, and
            // the select-by-action procedure treats NULL the same as 0.
            command = "CREATE TABLE [dbo].[SMSTemplate](\r\n\t[GTemplateID] [uniqueidentifier] NOT NULL,\r\n\t[TemplateName] [nvarchar](50) NULL,\r\n\t[TemplateId] [nvarchar](50) NULL,\r\n\t[TemplateText] [nvarchar](500) NULL,\r\n\t[GActionTableId] [uniqueidentifier] NULL,\r\n\t[Active] [bit] NULL,\r\n CONSTRAINT [PK_SMSTemplate] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GTemplateID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(command);
            // NOT NULL with default 1, so every template that existed before this column was added
            // is marked for SMS. The ALTER PROCEDUREs further down read this column, and SQL
            // Server checks columns of existing tables when it compiles a procedure, so this must
            // run before them.
            command = "ALTER TABLE [dbo].[SMSTemplate] ADD [SMS]  [bit] default(1)  NOT NULL";
            ExecuteCommand(command);
            // Same rule for WhatsApp: existing templates get 1, and the procedures that list
            // WhatsApp depend on this running first.
            command = "ALTER TABLE [dbo].[SMSTemplate] ADD [WhatsApp] [bit]  default(1)  NOT NULL";
            ExecuteCommand(command);
	        
            // OrderNo sets the position of a parameter inside its template. The parameter-select
            // procedures sort by it, and SQL Server puts NULL OrderNo first.
            command = "CREATE TABLE [dbo].[SMSTemplateParameter](\r\n\t[GParameterID] [uniqueidentifier] NOT NULL,\r\n\t[GTemplateID] [uniqueidentifier] NULL,\r\n\t[ParameterName] [nvarchar](50) NULL,\r\n\t[OrderNo] [int] NULL,\r\n CONSTRAINT [PK_SMSTemplateParameter] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GParameterID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(command);
	        
            // Default constraints let rows be inserted without a key, because newid() fills it,
            // and set Active to 1 when Active is left out. A caller that passes Active explicitly
            // as NULL still stores NULL. The seven ALTERs form one batch; a constraint name that
            // already exists rejects its statement.
            command = "ALTER TABLE [dbo].[SMSActionToParameter] ADD  CONSTRAINT [DF_SMSActionToParameter_SMSActionToParameterID]  DEFAULT (newid()) FOR [SMSActionToParameterID]\r\nALTER TABLE [dbo].[SMSActionField] ADD  CONSTRAINT [DF_SMSActionField_ActionFieldID]  DEFAULT (newid()) FOR [ActionFieldID]\r\nALTER TABLE [dbo].[SMSActionTable] ADD  CONSTRAINT [DF_SMSActionTable_SMSActionID]  DEFAULT (newid()) FOR [ActionTableID]\r\nALTER TABLE [dbo].[SmsSettings] ADD  CONSTRAINT [DF_SmsSettings_SMSSettingId]  DEFAULT (newid()) FOR [SMSSettingId]\r\nALTER TABLE [dbo].[SMSTemplate] ADD  CONSTRAINT [DF_SMSTemplate_GTemplateID]  DEFAULT (newid()) FOR [GTemplateID]\r\nALTER TABLE [dbo].[SMSTemplate] ADD  CONSTRAINT [DF_SMSTemplate_Active]  DEFAULT ((1)) FOR [Active]\r\nALTER TABLE [dbo].[SMSTemplateParameter] ADD  CONSTRAINT [DF_SMSTemplateParameter_GParameterID]  DEFAULT (newid()) FOR [GParameterID]";
            ExecuteCommand(command);
            // Seeds 4 actions and 17 fields with fixed GUIDs. The fields link to the actions
            // through ActionTableID, and other statements in this method use the same IDs. Each
            // FieldQuery reads one value for the row whose ID is @GID. Fields stored with a NULL
            // FieldQuery have no query here. IGNORE_DUP_KEY is OFF, so each INSERT whose key is
            // already present is rejected by the primary key.
            command = "\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'8a1d4c48-b93a-4c5a-8a01-036d635677e0', N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'DaryaftDate', N'تاریخ دریافت', N'Select DaryaftDate from tblDaryaft where GDaryaftID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'ec50df40-9428-47f5-8a65-104a594ffc41', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'SaleFactorPrice', N'مبلغ فاکتور', N'SELECT FORMAT(SUM(Quantity * UnitPrice - Discount - Discount_Koli + OtherCost + OtherCost_Koli), ''#.########'') AS price FROM SaleFactorDetail WHERE GSaleFactorMasterID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'bd4313b7-e196-404b-a6db-123843f9d5ad', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'CurrentDebit', N'مانده بدهی فعلی', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'e970329c-cdad-40fe-bc1a-291910c22ee6', N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'CustName', N'نام مشتری', N'Select top 1 CustName from tblCustomer where GSubDetailID in (select top 1 GTafzilID from DaryaftDetail where GDaryaftID = @GID)')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'b363186e-21ca-4555-983b-4406f70bd0e2', N'b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'CustName', N'نام مشتری', N'Select top 1 CustName from tblCustomer where GSubDetailID in (select GTafzilID from tblOrderStock where GOrderStockID = @GID)')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'eb1dd4dc-d6ee-45ca-a2fe-5671406b26d3', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'ReceiptStockPrice', N'مبلغ فاکتور', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'8a1740d5-50b1-493c-ba02-607b7402feb2', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'ReceiptStockDate', N'تاریخ فاکتور', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'e02e4687-cbba-471c-a3a6-7c01d4adb7ee', N'b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'OrderStockNo', N'شماره حواله', N'Select OrderStockNo from tblOrderStock where GOrderStockID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'1b0a4e00-5330-4851-a139-81a5732b9983', N'b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'OrderStockDate', N'تاریخ حواله', N'Select OrderStockDate from tblOrderStock where GOrderStockID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'3f3d8b31-fc28-4320-827d-820986b1490f', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'PreviousDebit', N'مانده بدهی قبلی', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'68731b6a-c608-4c8c-acfe-836eb89a9e64', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'SaleFactorDate', N'تاریخ فاکتور', N'Select SaleFactorDate From SaleFactorMaster WHERE GSaleFactorMasterID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'9986e9e4-3aea-4a9d-a095-ac8d79433ebe', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'ReceiptStockNo', N'شماره فاکتور', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'66f44526-13a5-4431-aa70-b57d4785059a', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'CustName', N'نام مشتری', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'381e49d2-8ae9-4ca5-b04f-d0d75812b8b0', N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'DaryaftNo', N'شماره دریافت', N'Select DaryaftNo from tblDaryaft where GDaryaftID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'9d3bd20a-6529-4318-b658-e9bdd25cc964', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'SaleFactorNo', N'شماره فاکتور', N'Select SaleFactorNo From SaleFactorMaster WHERE GSaleFactorMasterID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'ade1f445-2e2f-4f6e-b769-f47e0b54cac2', N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'DaryaftPrice', N'مبلغ دریافت', N'SELECT FORMAT(TotPrice, ''#.########'') AS TotPrice FROM tblDaryaft WHERE GDaryaftID = @GID')\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'62f5dc74-09c3-44b7-9f64-fd11b2f9361e', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'CustName', N'نام مشتری', N'Select top 1 CustName from tblCustomer where GCustomerID in (select GCustomerID from SaleFactorMaster where GSaleFactorMasterID = @GID)')\r\nINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES (N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'دریافت وجه', N'tblDaryaft')\r\nINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES (N'b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'حواله انبار', N'tblOrderStock')\r\nINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES (N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'فاکتور خرید', N'tblReceiptStock')\r\nINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES (N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'فاکتور فروش', N'SaleFactorMaster')";
            ExecuteCommand(command);
            
            // Fills Query only where it is still NULL, so a query already stored for these four
            // actions is left unchanged. Each query returns row ID, customer ID and date. OUTER
            // APPLY keeps a receipt with no matching customer, giving a NULL customer. The inner
            // join drops an order whose GTafzilID matches no customer.
            command = "Update [dbo].[SMSActionTable] SET Query = N'select d.GDaryaftID ,tmp.GCustomerID, d.DaryaftDate  from tblDaryaft d outer apply (select top 1 tblCustomer.GCustomerID from DaryaftDetail inner join tblCustomer on DaryaftDetail.GTafzilID = tblCustomer.GSubDetailID where DaryaftDetail.GDaryaftID = d.GDaryaftID ) tmp' WHERE [ActionTableID] = N'95605aa4-ca5c-41c5-a4b3-021459cf7e8e' AND Query is null\r\n                       Update [dbo].[SMSActionTable] SET Query = N'Select o.GOrderStockID , c.GCustomerID , o.OrderStockDate from tblOrderStock o inner join tblCustomer c on o.GTafzilID = c.GSubDetailID' WHERE [ActionTableID] = N'b34b82c6-dfbe-4ab9-a5d2-71433582b671' AND Query is null\r\n                       Update [dbo].[SMSActionTable] SET Query = N'Select GReceiptStockID, GCustID, ReceiptStockDate from tblReceiptStock' WHERE [ActionTableID] = N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d' AND Query is null\r\n                       Update [dbo].[SMSActionTable] SET Query = N'Select GSaleFactorMasterID, GCustomerID, SaleFactorDate from SaleFactorMaster' WHERE [ActionTableID] = N'1e23bb73-92de-4bcb-b419-b10ad6ba9771' AND Query is null";
            ExecuteCommand(command);
            
            // Inserts again the six fields with a NULL query and the tblReceiptStock action from
            // the seed above, using the same GUIDs. A database that lacks those rows gets them;
            // where a key already exists, the primary key rejects that INSERT.
            command = "\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'bd4313b7-e196-404b-a6db-123843f9d5ad', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'CurrentDebit', N'مانده بدهی فعلی', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'eb1dd4dc-d6ee-45ca-a2fe-5671406b26d3', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'ReceiptStockPrice', N'مبلغ فاکتور', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'8a1740d5-50b1-493c-ba02-607b7402feb2', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'ReceiptStockDate', N'تاریخ فاکتور', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'3f3d8b31-fc28-4320-827d-820986b1490f', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'PreviousDebit', N'مانده بدهی قبلی', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'9986e9e4-3aea-4a9d-a095-ac8d79433ebe', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'ReceiptStockNo', N'شماره فاکتور', NULL)\r\nINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'66f44526-13a5-4431-aa70-b57d4785059a', N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'CustName', N'نام مشتری', NULL)\r\nINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES (N'd832fb2d-2a36-448a-9bb5-a46eb86fa14d', N'فاکتور خرید', N'tblReceiptStock')";
            ExecuteCommand(command);
            
            // MiniId gives the first eight characters of the row GUID's 36-character text. For a
            // row ID of 1e23bb73-92de-4bcb-b419-b10ad6ba9771, the query returns 1e23bb73.
            command = "INSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES (N'f3a9c7d2-8b41-4e6f-a5d3-2c9e7b1a6f84', N'1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'MiniId', N'آیدی کوتاه فاکتور', N'SELECT LEFT(CONVERT(nvarchar(36), @GID), 8)')";
            ExecuteCommand(command);
            command = "UPDATE [dbo].[SMSActionField] SET\r\n    [FieldQuery] = 'SELECT FORMAT(SUM(Quantity * UnitPrice - Discount - Discount_Koli + OtherCost + OtherCost_Koli), ''#.########'') AS price FROM SaleFactorDetail WHERE GSaleFactorMasterID = @GID'\r\nWHERE [ActionFieldID] = 'ec50df40-9428-47f5-8a65-104a594ffc41'";
            ExecuteCommand(command);
            // Rewrites the receipt amount query by its fixed ID in the same way. TotPrice 1250.5
            // comes out as "1250.5".
            command = "UPDATE [dbo].[SMSActionField] SET\r\n    [FieldQuery] = 'SELECT FORMAT(TotPrice, ''#.########'') AS TotPrice FROM tblDaryaft WHERE GDaryaftID = @GID'\r\nWHERE [ActionFieldID] = 'ade1f445-2e2f-4f6e-b769-f47e0b54cac2'";
            ExecuteCommand(command);
            
            // Returns one row with one bit column named res: 1 when any template already uses
            // @TemplateId, otherwise 0. A caller can check this before inserting a template.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateSelectByTemplateId]\r\n(\r\n\t@TemplateId nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nIF EXISTS (SELECT TOP 1 1 from [SMSTemplate] WHERE [TemplateId] = @TemplateId)\r\nBEGIN\r\n\tSELECT CAST(1 AS BIT) res\r\nEND\r\nELSE\r\nBEGIN\r\n\tSELECT CAST(0 AS BIT) res\r\nEND";
            ExecuteCommand(command);
            
            // Lists only templates whose Active is 1 for the given action, so a NULL or 0 Active
            // leaves the template out. The ALTER further down replaces this body with one that
            // also returns SMS and WhatsApp.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateSelectByGActionTableID]\r\n(\r\n\t@GActionTableID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateText],\r\n\t[TemplateId],\r\n\t[Active],\r\n\t[GActionTableId]\r\nFROM\r\n\t[SMSTemplate]\r\nWHERE\r\n\t[GActionTableId] = @GActionTableID AND Active = 1";
            ExecuteCommand(command);
            
            // Overwrites every editable column by GTemplateID. An unknown ID changes nothing and
            // raises no error. Text longer than a declared parameter length is cut short when it
            // is passed in, for example past 500 characters of TemplateText.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateUpdate]\r\n(\r\n\t@GTemplateID uniqueidentifier,\r\n\t@TemplateName nvarchar(50),\r\n\t@TemplateText nvarchar(500),\r\n\t@TemplateId nvarchar(50),\r\n\t@Active bit,\r\n\t@GActionTableId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSTemplate]\r\nSET\r\n\t[TemplateText] = @TemplateText,\r\n\t[TemplateName] = @TemplateName,\r\n\t[GActionTableId] = @GActionTableId,\r\n\t[Active] = @Active,\r\n\t[TemplateId] = @TemplateId\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID";
            ExecuteCommand(command);
            
            // Returns all templates whether active or not. It is redefined below to include SMS
            // and WhatsApp.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateSelectAll]\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateText],\r\n\t[TemplateId],\r\n\t[Active],\r\n\t[GActionTableId]\r\nFROM\r\n\t[SMSTemplate]";
            ExecuteCommand(command);
            
            // Looks up a template by key and returns zero or one row.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateSelect]\r\n(\r\n\t@GTemplateID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateText],\r\n\t[TemplateId],\r\n\t[Active],\r\n\t[GActionTableId]\r\nFROM\r\n\t[SMSTemplate]\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID";
            ExecuteCommand(command);
            
            // The caller supplies GTemplateID, so the newid() default is not used here. A
            // duplicate ID is rejected by the primary key.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateInsert]\r\n(\r\n\t@GTemplateID uniqueidentifier,\r\n\t@TemplateName nvarchar(50),\r\n\t@TemplateId nvarchar(50),\r\n\t@TemplateText nvarchar(500),\r\n\t@Active bit,\r\n\t@GActionTableId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [SMSTemplate] (\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateId],\r\n\t[TemplateText],\r\n\t[Active],\r\n\t[GActionTableId]\r\n) VALUES (\r\n\t@GTemplateID,\r\n\t@TemplateName,\r\n\t@TemplateId,\r\n\t@TemplateText,\r\n\t@Active,\r\n\t@GActionTableId\r\n)";
            ExecuteCommand(command);
            
            // Deletes only the template row. Its SMSTemplateParameter rows stay unless
            // usp_SMSTemplateParameterDeleteByGTemplateID is called as well.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateDelete]\r\n(\r\n\t@GTemplateID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSTemplate]\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID";
            ExecuteCommand(command);
            
            // From this point on, these ALTERs give the template procedures their current bodies
            // with the SMS and WhatsApp flags. Unlike the CREATE versions, these bodies have no
            // SET NOCOUNT ON. Each ALTER depends on its CREATE above and on the columns added
            // earlier.
            command = "ALTER PROCEDURE [dbo].[usp_SMSTemplateSelectByGActionTableID] (\r\n\t@GActionTableID uniqueidentifier\r\n)\r\nAS\r\nSELECT\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateText],\r\n\t[TemplateId],\r\n\t[Active],\r\n\t[SMS],\r\n\t[WhatsApp],\r\n\t[GActionTableId]\r\nFROM\r\n\t[SMSTemplate]\r\nWHERE\r\n\t[GActionTableId] = @GActionTableID AND Active = 1";
            ExecuteCommand(command);
            
            // Callers of the update must now pass @SMS and @WhatsApp, and the bodies have no
            // defaults for them. A call that supplies only the earlier six parameters is rejected.
            command = "ALTER PROCEDURE [dbo].[usp_SMSTemplateUpdate] (\r\n\t@GTemplateID uniqueidentifier,\r\n\t@TemplateName nvarchar(50),\r\n\t@TemplateText nvarchar(500),\r\n\t@TemplateId nvarchar(50),\r\n\t@Active bit,\r\n\t@SMS bit,\r\n\t@WhatsApp bit,\r\n\t@GActionTableId uniqueidentifier\r\n)\r\nAS\r\nUPDATE\r\n\t[SMSTemplate]\r\nSET\r\n\t[TemplateText] = @TemplateText,\r\n\t[TemplateName] = @TemplateName,\r\n\t[GActionTableId] = @GActionTableId,\r\n\t[Active] = @Active,\r\n\t[SMS] = @SMS,\r\n\t[WhatsApp] = @WhatsApp,\r\n\t[TemplateId] = @TemplateId\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID";
            ExecuteCommand(command);
            
            // All templates, now with both channel flags.
            command = "ALTER PROCEDURE [dbo].[usp_SMSTemplateSelectAll] AS\r\nSELECT\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateText],\r\n\t[TemplateId],\r\n\t[Active],\r\n\t[SMS],\r\n\t[WhatsApp],\r\n\t[GActionTableId]\r\nFROM\r\n\t[SMSTemplate]";
            ExecuteCommand(command);
            
            // Single-template lookup, now with both channel flags.
            command = "ALTER PROCEDURE [dbo].[usp_SMSTemplateSelect] (\r\n\t@GTemplateID uniqueidentifier\r\n)\r\nAS\r\nSELECT\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateText],\r\n\t[TemplateId],\r\n\t[Active],\r\n\t[SMS],\r\n\t[WhatsApp],\r\n\t[GActionTableId]\r\nFROM\r\n\t[SMSTemplate]\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID";
            ExecuteCommand(command);
            
            // The insert now takes both flags explicitly, so the column defaults of 1 apply only
            // to inserts that do not use this procedure.
            command = "ALTER PROCEDURE [dbo].[usp_SMSTemplateInsert] (\r\n\t@GTemplateID uniqueidentifier,\r\n\t@TemplateName nvarchar(50),\r\n\t@TemplateId nvarchar(50),\r\n\t@TemplateText nvarchar(500),\r\n\t@Active bit,\r\n\t@SMS bit,\r\n\t@WhatsApp bit,\r\n\t@GActionTableId uniqueidentifier\r\n)\r\nAS\r\nINSERT INTO [SMSTemplate] (\r\n\t[GTemplateID],\r\n\t[TemplateName],\r\n\t[TemplateId],\r\n\t[TemplateText],\r\n\t[Active],\r\n\t[SMS],\r\n\t[WhatsApp],\r\n\t[GActionTableId]\r\n) VALUES (\r\n\t@GTemplateID,\r\n\t@TemplateName,\r\n\t@TemplateId,\r\n\t@TemplateText,\r\n\t@Active,\r\n\t@SMS,\r\n\t@WhatsApp,\r\n\t@GActionTableId\r\n)";
            ExecuteCommand(command);
            
            // Replaces all ten values for one activity. Slots passed as NULL are cleared, and an
            // unknown activity ID updates nothing.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateValueUpdate]\r\n(\r\n\t@GCRMActivityID uniqueidentifier,\r\n\t@P1 nvarchar(50),\r\n\t@P2 nvarchar(50),\r\n\t@P3 nvarchar(50),\r\n\t@P4 nvarchar(50),\r\n\t@P5 nvarchar(50),\r\n\t@P6 nvarchar(50),\r\n\t@P7 nvarchar(50),\r\n\t@P8 nvarchar(50),\r\n\t@P9 nvarchar(50),\r\n\t@P10 nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSTemplateValue]\r\nSET\r\n\t[P1] = @P1,\r\n\t[P2] = @P2,\r\n\t[P3] = @P3,\r\n\t[P4] = @P4,\r\n\t[P5] = @P5,\r\n\t[P6] = @P6,\r\n\t[P7] = @P7,\r\n\t[P8] = @P8,\r\n\t[P9] = @P9,\r\n\t[P10] = @P10\r\nWHERE\r\n\t[GCRMActivityID] = @GCRMActivityID";
            ExecuteCommand(command);
            
            // Returns every activity's stored values with no filter.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateValueSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GCRMActivityID],\r\n\t[P1],\r\n\t[P2],\r\n\t[P3],\r\n\t[P4],\r\n\t[P5],\r\n\t[P6],\r\n\t[P7],\r\n\t[P8],\r\n\t[P9],\r\n\t[P10]\r\nFROM\r\n\t[SMSTemplateValue]";
            ExecuteCommand(command);
            
            // Looks up the values of one activity and returns zero or one row.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateValueSelect]\r\n(\r\n\t@GCRMActivityID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GCRMActivityID],\r\n\t[P1],\r\n\t[P2],\r\n\t[P3],\r\n\t[P4],\r\n\t[P5],\r\n\t[P6],\r\n\t[P7],\r\n\t[P8],\r\n\t[P9],\r\n\t[P10]\r\nFROM\r\n\t[SMSTemplateValue]\r\nWHERE\r\n\t[GCRMActivityID] = @GCRMActivityID";
            ExecuteCommand(command);
            
            // Removes the stored values of one activity.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateValueDelete]\r\n(\r\n\t@GCRMActivityID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSTemplateValue]\r\nWHERE\r\n\t[GCRMActivityID] = @GCRMActivityID";
            ExecuteCommand(command);
            
            // Stores the parameter values of one activity, one row per GCRMActivityID. A second
            // insert for the same activity is rejected by the primary key, so an existing row has
            // to go through the update procedure.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateValueInsert]\r\n(\r\n\t@GCRMActivityID uniqueidentifier,\r\n\t@P1 nvarchar(50),\r\n\t@P2 nvarchar(50),\r\n\t@P3 nvarchar(50),\r\n\t@P4 nvarchar(50),\r\n\t@P5 nvarchar(50),\r\n\t@P6 nvarchar(50),\r\n\t@P7 nvarchar(50),\r\n\t@P8 nvarchar(50),\r\n\t@P9 nvarchar(50),\r\n\t@P10 nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [SMSTemplateValue] (\r\n\t[GCRMActivityID],\r\n\t[P1],\r\n\t[P2],\r\n\t[P3],\r\n\t[P4],\r\n\t[P5],\r\n\t[P6],\r\n\t[P7],\r\n\t[P8],\r\n\t[P9],\r\n\t[P10]\r\n) VALUES (\r\n\t@GCRMActivityID,\r\n\t@P1,\r\n\t@P2,\r\n\t@P3,\r\n\t@P4,\r\n\t@P5,\r\n\t@P6,\r\n\t@P7,\r\n\t@P8,\r\n\t@P9,\r\n\t@P10\r\n)";
            ExecuteCommand(command);
            
            // Can also move a parameter to another template, because GTemplateID is among the
            // columns it overwrites.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterUpdate]\r\n(\r\n\t@GParameterID uniqueidentifier,\r\n\t@GTemplateID uniqueidentifier,\r\n\t@ParameterName nvarchar(50),\r\n\t@OrderNo int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSTemplateParameter]\r\nSET\r\n\t[GTemplateID] = @GTemplateID,\r\n\t[ParameterName] = @ParameterName,\r\n\t[OrderNo] = @OrderNo\r\nWHERE\r\n\t[GParameterID] = @GParameterID";
            ExecuteCommand(command);
            
            // Returns each parameter of a template in OrderNo order, together with the FieldQuery
            // of the field it maps to. Inner joins leave out parameters with no
            // SMSActionToParameter row. A parameter mapped to two fields appears twice.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterSelectByGTemplateID]\r\n(\r\n\t@GTemplateID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT tp.*, sa.FieldQuery\r\nFROM [SMSTemplateParameter] tp INNER JOIN\r\n\tSMSActionToParameter a2p ON tp.GParameterID = a2p.GParameterID INNER JOIN\r\n\tSMSActionField sa on a2p.ActionFieldID = sa.ActionFieldID\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID\r\nOrder By OrderNo";
            ExecuteCommand(command);
            
            // Looks up one parameter by key without its field query.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterSelect]\r\n(\r\n\t@GParameterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GParameterID],\r\n\t[GTemplateID],\r\n\t[ParameterName],\r\n\t[OrderNo]\r\nFROM\r\n\t[SMSTemplateParameter]\r\nWHERE\r\n\t[GParameterID] = @GParameterID";
            ExecuteCommand(command);
            
            // Returns every parameter of every template, sorted by OrderNo only, so the parameters
            // of different templates interleave.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterSelectAll]\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[GParameterID],\r\n\t[GTemplateID],\r\n\t[ParameterName],\r\n\t[OrderNo]\r\nFROM\r\n\t[SMSTemplateParameter]\r\nOrder By OrderNo";
            ExecuteCommand(command);
            
            // Adds one parameter to a template. The caller supplies both keys.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterInsert] (\r\n\t@GParameterID uniqueidentifier,\r\n\t@GTemplateID uniqueidentifier,\r\n\t@ParameterName nvarchar(50),\r\n\t@OrderNo int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [SMSTemplateParameter] (\r\n\t[GParameterID],\r\n\t[GTemplateID],\r\n\t[ParameterName],\r\n\t[OrderNo]\r\n) VALUES (\r\n\t@GParameterID,\r\n\t@GTemplateID,\r\n\t@ParameterName,\r\n\t@OrderNo\r\n)";
            ExecuteCommand(command);
            
            // Removes every parameter of a template in one statement. The SMSActionToParameter
            // rows that pointed to them are not touched here.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterDeleteByGTemplateID] (\r\n\t@GTemplateID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSTemplateParameter]\r\nWHERE\r\n\t[GTemplateID] = @GTemplateID";
            ExecuteCommand(command);
            
            // Removes a single parameter by key.
            command = "CREATE PROCEDURE [dbo].[usp_SMSTemplateParameterDelete] (\r\n\t@GParameterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSTemplateParameter]\r\nWHERE\r\n\t[GParameterID] = @GParameterID";
            ExecuteCommand(command);
            
            // Takes @SmsCompany as int, matching the column, and updates only the row with the
            // given SMSSettingId.
            command = "CREATE PROCEDURE [dbo].[usp_SmsSettingsUpdate]\r\n(\r\n\t@SMSSettingId uniqueidentifier,\r\n\t@Method nvarchar(10),\r\n\t@APIKey nvarchar(200),\r\n\t@UserName nvarchar(50),\r\n\t@Password nvarchar(50),\r\n\t@VerifyUrl nvarchar(200),\r\n\t@BulkUrl nvarchar(200),\r\n\t@SmsCompany int,\r\n\t@LineNumber nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SmsSettings]\r\nSET\r\n\t[Method] = @Method,\r\n\t[APIKey] = @APIKey,\r\n\t[UserName] = @UserName,\r\n\t[Password] = @Password,\r\n\t[VerifyUrl] = @VerifyUrl,\r\n\t[BulkUrl] = @BulkUrl,\r\n\t[SmsCompany] = @SmsCompany,\r\n\t[LineNumber] = @LineNumber\r\nWHERE\r\n\t[SMSSettingId] = @SMSSettingId";
            ExecuteCommand(command);
            
            // Upserts the settings. If any row exists, the UPDATE has no WHERE and rewrites every
            // row, including SMSSettingId. It therefore expects the table to hold at most one row.
            // Otherwise it inserts a row. @SmsCompany is text here and is converted to int on
            // store, so it must hold a number such as "2".
            command = "CREATE PROCEDURE [dbo].[usp_SmsSettingsInsertUpdate]\r\n(\r\n\t@SMSSettingId uniqueidentifier,\r\n\t@Method nvarchar(10),\r\n\t@APIKey nvarchar(200),\r\n\t@UserName nvarchar(50),\r\n\t@Password nvarchar(50),\r\n\t@VerifyUrl nvarchar(200),\r\n\t@BulkUrl nvarchar(200),\r\n\t@SmsCompany nvarchar(200),\r\n\t@LineNumber nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nIF EXISTS (SELECT TOP 1 1 FROM [SmsSettings])\r\nBEGIN\r\n    UPDATE [SmsSettings] SET\r\n\t    [Method] = @Method,\r\n\t    [APIKey] = @APIKey,\r\n\t    [UserName] = @UserName,\r\n\t    [Password] = @Password,\r\n\t    [VerifyUrl] = @VerifyUrl,\r\n\t    [BulkUrl] = @BulkUrl,\r\n\t    [SmsCompany] = @SmsCompany,\r\n\t    [LineNumber] = @LineNumber,\r\n        [SMSSettingId] = @SMSSettingId\r\nEND\r\nELSE\r\nBEGIN\r\n    INSERT INTO [SmsSettings]\r\n    (\r\n\t    [SMSSettingId],\r\n\t    [Method],\r\n\t    [APIKey],\r\n\t    [UserName],\r\n\t    [Password],\r\n\t    [VerifyUrl],\r\n\t    [BulkUrl],\r\n\t    [SmsCompany],\r\n\t    [LineNumber]\r\n    ) VALUES (\r\n\t    @SMSSettingId,\r\n\t    @Method,\r\n\t    @APIKey,\r\n\t    @UserName,\r\n\t    @Password,\r\n\t    @VerifyUrl,\r\n\t    @BulkUrl,\r\n\t    @SmsCompany,\r\n\t    @LineNumber\r\n)\r\nEND";
            ExecuteCommand(command);
            
            // Sets the same body again on a database that already has this procedure, so both new
            // and existing databases end up with one definition.
            command = "ALTER PROCEDURE [dbo].[usp_SmsSettingsInsertUpdate]\r\n(\r\n\t@SMSSettingId uniqueidentifier,\r\n\t@Method nvarchar(10),\r\n\t@APIKey nvarchar(200),\r\n\t@UserName nvarchar(50),\r\n\t@Password nvarchar(50),\r\n\t@VerifyUrl nvarchar(200),\r\n\t@BulkUrl nvarchar(200),\r\n\t@SmsCompany nvarchar(200),\r\n\t@LineNumber nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nIF EXISTS (SELECT TOP 1 1 FROM [SmsSettings])\r\nBEGIN\r\n    UPDATE [SmsSettings] SET\r\n\t    [Method] = @Method,\r\n\t    [APIKey] = @APIKey,\r\n\t    [UserName] = @UserName,\r\n\t    [Password] = @Password,\r\n\t    [VerifyUrl] = @VerifyUrl,\r\n\t    [BulkUrl] = @BulkUrl,\r\n\t    [SmsCompany] = @SmsCompany,\r\n\t    [LineNumber] = @LineNumber,\r\n        [SMSSettingId] = @SMSSettingId\r\nEND\r\nELSE\r\nBEGIN\r\n    INSERT INTO [SmsSettings]\r\n    (\r\n\t    [SMSSettingId],\r\n\t    [Method],\r\n\t    [APIKey],\r\n\t    [UserName],\r\n\t    [Password],\r\n\t    [VerifyUrl],\r\n\t    [BulkUrl],\r\n\t    [SmsCompany],\r\n\t    [LineNumber]\r\n    ) VALUES (\r\n\t    @SMSSettingId,\r\n\t    @Method,\r\n\t    @APIKey,\r\n\t    @UserName,\r\n\t    @Password,\r\n\t    @VerifyUrl,\r\n\t    @BulkUrl,\r\n\t    @SmsCompany,\r\n\t    @LineNumber\r\n)\r\nEND";
            ExecuteCommand(command);
            
            // SELECT * returns every settings column, including SmsCompany once it has been added.
            command = "CREATE PROCEDURE [dbo].[usp_SmsSettingsSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\t[SmsSettings]";
            ExecuteCommand(command);
            
            // Looks up settings by key and returns zero or one row.
            command = "CREATE PROCEDURE [dbo].[usp_SmsSettingsSelect]\r\n(\r\n\t@SMSSettingId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\t[SmsSettings]\r\nWHERE\r\n\t[SMSSettingId] = @SMSSettingId";
            ExecuteCommand(command);
            
            // Plain insert with the caller's ID. @SmsCompany is again text converted to the int
            // column.
            command = "CREATE PROCEDURE [dbo].[usp_SmsSettingsInsert]\r\n(\r\n\t@SMSSettingId uniqueidentifier,\r\n\t@Method nvarchar(10),\r\n\t@APIKey nvarchar(200),\r\n\t@UserName nvarchar(50),\r\n\t@Password nvarchar(50),\r\n\t@VerifyUrl nvarchar(200),\r\n\t@BulkUrl nvarchar(200),\r\n\t@SmsCompany nvarchar(200),\r\n\t@LineNumber nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [SmsSettings] (\r\n\t[SMSSettingId],\r\n\t[Method],\r\n\t[APIKey],\r\n\t[UserName],\r\n\t[Password],\r\n\t[VerifyUrl],\r\n\t[BulkUrl],\r\n\t[SmsCompany],\r\n\t[LineNumber]\r\n) VALUES (\r\n\t@SMSSettingId,\r\n\t@Method,\r\n\t@APIKey,\r\n\t@UserName,\r\n\t@Password,\r\n\t@VerifyUrl,\r\n\t@BulkUrl,\r\n\t@SmsCompany,\r\n\t@LineNumber\r\n)";
            ExecuteCommand(command);
            
            // Deletes settings by key. After that, usp_SmsSettingsInsertUpdate takes its insert
            // branch once the table is empty.
            command = "CREATE PROCEDURE [dbo].[usp_SmsSettingsDelete]\r\n(\r\n\t@SMSSettingId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SmsSettings]\r\nWHERE\r\n\t[SMSSettingId] = @SMSSettingId";
            ExecuteCommand(command);
            
            // Repoints an existing mapping to another parameter or field by its own key.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterUpdate]\r\n(\r\n\t@SMSActionToParameterID uniqueidentifier,\r\n\t@GParameterID uniqueidentifier,\r\n\t@ActionFieldID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSActionToParameter]\r\nSET\r\n\t[GParameterID] = @GParameterID,\r\n\t[ActionFieldID] = @ActionFieldID\r\nWHERE\r\n\t[SMSActionToParameterID] = @SMSActionToParameterID";
            ExecuteCommand(command);
            
            // Returns the field mappings of one parameter. Nothing stops a parameter from having
            // more than one.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterSelectByGParameterID]\r\n(\r\n\t@GParameterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[SMSActionToParameterID],\r\n\t[GParameterID],\r\n\t[ActionFieldID]\r\nFROM\r\n\t[SMSActionToParameter]\r\nWHERE\r\n\t[GParameterID] = @GParameterID";
            ExecuteCommand(command);
            
            // Returns every mapping with no filter.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[SMSActionToParameterID],\r\n\t[GParameterID],\r\n\t[ActionFieldID]\r\nFROM\r\n\t[SMSActionToParameter]";
            ExecuteCommand(command);
            
            // Joins mappings to parameters so the editor gets each mapping with its parameter's
            // name, order and template. Parameters without a mapping are not returned.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterSelectAllByGTemplateId]\r\n(\r\n\t@GTemplateId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT Satp.SMSActionToParameterID, Satp.GParameterID, Satp.ActionFieldID, stp.ParameterName, stp.OrderNo, stp.GTemplateID\r\nFROM   dbo.SMSActionToParameter AS Satp INNER JOIN dbo.SMSTemplateParameter AS stp ON Satp.GParameterID = stp.GParameterID\r\nWHERE  stp.GTemplateID = @GTemplateID";
            ExecuteCommand(command);
            
            // Looks up one mapping by its own key.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterSelect]\r\n(\r\n\t@SMSActionToParameterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[SMSActionToParameterID],\r\n\t[GParameterID],\r\n\t[ActionFieldID]\r\nFROM\r\n\t[SMSActionToParameter]\r\nWHERE\r\n\t[SMSActionToParameterID] = @SMSActionToParameterID";
            ExecuteCommand(command);
            
            // Links a parameter to an action field. The caller supplies the mapping ID.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterInsert]\r\n(\r\n\t@SMSActionToParameterID uniqueidentifier,\r\n\t@GParameterID uniqueidentifier,\r\n\t@ActionFieldID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [SMSActionToParameter] (\r\n\t[SMSActionToParameterID],\r\n\t[GParameterID],\r\n\t[ActionFieldID]\r\n) VALUES (\r\n\t@SMSActionToParameterID,\r\n\t@GParameterID,\r\n\t@ActionFieldID\r\n)";
            ExecuteCommand(command);
            
            // Removes one mapping by its own key.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionToParameterDelete]\r\n(\r\n\t@SMSActionToParameterID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSActionToParameter]\r\nWHERE\r\n\t[SMSActionToParameterID] = @SMSActionToParameterID";
            ExecuteCommand(command);
            
            // Overwrites name, table and row query of an action. Query takes nvarchar(max), so it
            // is never cut short.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionTableUpdate]\r\n(\r\n\t@ActionTableID uniqueidentifier,\r\n\t@ActionName nvarchar(50),\r\n\t@Query nvarchar(max),\r\n\t@TableName nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSActionTable]\r\nSET\r\n\t[ActionName] = @ActionName,\r\n\t[Query] = @Query,\r\n\t[TableName] = @TableName\r\nWHERE\r\n\t[ActionTableID] = @ActionTableID";
            ExecuteCommand(command);
            
            // SELECT * returns Query as well, once the column exists.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionTableSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\t[SMSActionTable]";
            ExecuteCommand(command);
            
            // Looks up one action by key.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionTableSelect] (\r\n\t@ActionTableID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\t[SMSActionTable]\r\nWHERE\r\n\t[ActionTableID] = @ActionTableID";
            ExecuteCommand(command);
            
            // The key is made inside with NEWID() and returned as a one-row result column named
            // ID. The caller reads that result to learn the new action's key.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionTableInsert]\r\n(\r\n\t@ActionName nvarchar(50),\r\n    @Query nvarchar(max),\r\n\t@TableName nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @ActionTableID Uniqueidentifier = NEWID()\r\nINSERT INTO [SMSActionTable] (\r\n\t[ActionTableID],\r\n\t[ActionName],\r\n\t[Query],\r\n\t[TableName]\r\n) VALUES (\r\n\t@ActionTableID,\r\n\t@ActionName,\r\n\t@Query,\r\n\t@TableName\r\n)\r\nSelect @ActionTableID AS ID\r\n";
            ExecuteCommand(command);
            
            // These ALTERs set the action procedures to the same bodies as the CREATEs above. A
            // database where they already existed under an older definition ends up with these.
            command = "Alter PROCEDURE [dbo].[usp_SMSActionTableUpdate]\r\n(\r\n\t@ActionTableID uniqueidentifier,\r\n\t@ActionName nvarchar(50),\r\n\t@Query nvarchar(max),\r\n\t@TableName nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSActionTable]\r\nSET\r\n\t[ActionName] = @ActionName,\r\n\t[Query] = @Query,\r\n\t[TableName] = @TableName\r\nWHERE\r\n\t[ActionTableID] = @ActionTableID";
            ExecuteCommand(command);
            
            command = "Alter PROCEDURE [dbo].[usp_SMSActionTableSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\t[SMSActionTable]";
            ExecuteCommand(command);
            
            command = "Alter PROCEDURE [dbo].[usp_SMSActionTableSelect] (\r\n\t@ActionTableID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t*\r\nFROM\r\n\t[SMSActionTable]\r\nWHERE\r\n\t[ActionTableID] = @ActionTableID";
            ExecuteCommand(command);
            
            // Same body as the CREATE: it still makes the key with NEWID() and returns it as ID.
            command = "Alter PROCEDURE [dbo].[usp_SMSActionTableInsert]\r\n(\r\n\t@ActionName nvarchar(50),\r\n    @Query nvarchar(max),\r\n\t@TableName nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @ActionTableID Uniqueidentifier = NEWID()\r\nINSERT INTO [SMSActionTable] (\r\n\t[ActionTableID],\r\n\t[ActionName],\r\n\t[Query],\r\n\t[TableName]\r\n) VALUES (\r\n\t@ActionTableID,\r\n\t@ActionName,\r\n\t@Query,\r\n\t@TableName\r\n)\r\nSELECT @ActionTableID as ID\r\n";
            ExecuteCommand(command);
            
            // Deletes the action row only. Its SMSActionField rows and the templates that point at
            // it remain.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionTableDelete]\r\n(\r\n\t@ActionTableID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSActionTable]\r\nWHERE\r\n\t[ActionTableID] = @ActionTableID";
            ExecuteCommand(command);
            
            // Can move a field to another action, and its FieldQuery text is stored as given.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionFieldUpdate]\r\n(\r\n\t@ActionFieldID uniqueidentifier,\r\n\t@ActionTableID uniqueidentifier,\r\n\t@FieldName nvarchar(50),\r\n\t@FieldQuery nvarchar(max),\r\n\t@FieldCaption nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n\t[SMSActionField]\r\nSET\r\n\t[ActionTableID] = @ActionTableID,\r\n\t[FieldName] = @FieldName,\r\n\t[FieldQuery] = @FieldQuery,\r\n\t[FieldCaption] = @FieldCaption\r\nWHERE\r\n\t[ActionFieldID] = @ActionFieldID";
            ExecuteCommand(command);
            
            // Returns the fields of one action, which an editor can offer as template parameters.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionFieldSelectByActionTableID]\r\n(\r\n\t@ActionTableID uniqueidentifier\r\n)AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[ActionFieldID],\r\n\t[ActionTableID],\r\n\t[FieldName],\r\n\t[FieldQuery],\r\n\t[FieldCaption]\r\nFROM\r\n\t[SMSActionField]\r\nWHERE\r\n\tActionTableID = @ActionTableID";
            ExecuteCommand(command);
            
            // Returns every field of every action.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionFieldSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[ActionFieldID],\r\n\t[ActionTableID],\r\n\t[FieldName],\r\n\t[FieldQuery],\r\n\t[FieldCaption]\r\nFROM\r\n\t[SMSActionField]";
            ExecuteCommand(command);
            
            // Looks up one field by key.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionFieldSelect] (\r\n\t@ActionFieldID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n\t[ActionFieldID],\r\n\t[ActionTableID],\r\n\t[FieldName],\r\n\t[FieldQuery],\r\n\t[FieldCaption]\r\nFROM\r\n\t[SMSActionField]\r\nWHERE\r\n\t[ActionFieldID] = @ActionFieldID";
            ExecuteCommand(command);
            
            // The caller supplies ActionFieldID. A FieldQuery is expected to read a single value
            // through @GID, as the seeded fields do.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionFieldInsert] (\r\n\t@ActionFieldID uniqueidentifier,\r\n\t@ActionTableID uniqueidentifier,\r\n\t@FieldName nvarchar(50),\r\n\t@FieldQuery nvarchar(max),\r\n\t@FieldCaption nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [SMSActionField] (\r\n\t[ActionFieldID],\r\n\t[ActionTableID],\r\n\t[FieldName],\r\n\t[FieldQuery],\r\n\t[FieldCaption]\r\n) VALUES (\r\n\t@ActionFieldID,\r\n\t@ActionTableID,\r\n\t@FieldName,\r\n\t@FieldQuery,\r\n\t@FieldCaption\r\n)\r\n";
            ExecuteCommand(command);
            
            // Deletes a field. Mappings in SMSActionToParameter that point to it are left in
            // place, and usp_SMSTemplateParameterSelectByGTemplateID then no longer returns those
            // parameters.
            command = "CREATE PROCEDURE [dbo].[usp_SMSActionFieldDelete] (\r\n\t@ActionFieldID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[SMSActionField]\r\nWHERE\r\n\t[ActionFieldID] = @ActionFieldID";
            ExecuteCommand(command);
            
            // Seeds three actions only when SMSActionTable is completely empty; one existing row
            // skips all three. The tblReceiptStock action is not part of this seed.
            command = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[SMSActionTable])\r\nBEGIN\r\n\tINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES ('95605aa4-ca5c-41c5-a4b3-021459cf7e8e', N'دریافت وجه', 'tblDaryaft')\r\n\tINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES ('b34b82c6-dfbe-4ab9-a5d2-71433582b671', N'حواله انبار', 'tblOrderStock')\r\n\tINSERT [dbo].[SMSActionTable] ([ActionTableID], [ActionName], [TableName]) VALUES ('1e23bb73-92de-4bcb-b419-b10ad6ba9771', N'فاکتور فروش', 'SaleFactorMaster')\r\nEND";
            ExecuteCommand(command);
            
            // Seeds 11 fields, all with queries, only when SMSActionField has no rows at all. The
            // GUIDs match the actions seeded just above and the field IDs used earlier, so the
            // fixed-ID updates above point at these same rows.
            command = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[SMSActionField])\r\nBEGIN\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('8a1d4c48-b93a-4c5a-8a01-036d635677e0', '95605aa4-ca5c-41c5-a4b3-021459cf7e8e', 'DaryaftDate', N'تاریخ دریافت', 'Select DaryaftDate from tblDaryaft where GDaryaftID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('ec50df40-9428-47f5-8a65-104a594ffc41', '1e23bb73-92de-4bcb-b419-b10ad6ba9771', 'SaleFactorPrice', N'مبلغ فاکتور', 'SELECT FORMAT(SUM(Quantity * UnitPrice - Discount - Discount_Koli + OtherCost + OtherCost_Koli), ''#.########'') AS price FROM SaleFactorDetail WHERE GSaleFactorMasterID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('e970329c-cdad-40fe-bc1a-291910c22ee6', '95605aa4-ca5c-41c5-a4b3-021459cf7e8e', 'CustName', N'نام مشتری', 'Select top 1 CustName from tblCustomer where GSubDetailID in (select top 1 GTafzilID from DaryaftDetail where GDaryaftID = @GID)')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('b363186e-21ca-4555-983b-4406f70bd0e2', 'b34b82c6-dfbe-4ab9-a5d2-71433582b671', 'CustName', N'نام مشتری', 'Select top 1 CustName from tblCustomer where GSubDetailID in (select GTafzilID from tblOrderStock where GOrderStockID = @GID)')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('e02e4687-cbba-471c-a3a6-7c01d4adb7ee', 'b34b82c6-dfbe-4ab9-a5d2-71433582b671', 'OrderStockNo', N'شماره حواله', 'Select OrderStockNo from tblOrderStock where GOrderStockID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('1b0a4e00-5330-4851-a139-81a5732b9983', 'b34b82c6-dfbe-4ab9-a5d2-71433582b671', 'OrderStockDate', N'تاریخ حواله', 'Select OrderStockDate from tblOrderStock where GOrderStockID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('68731b6a-c608-4c8c-acfe-836eb89a9e64', '1e23bb73-92de-4bcb-b419-b10ad6ba9771', 'SaleFactorDate', N'تاریخ فاکتور', 'Select SaleFactorDate From SaleFactorMaster WHERE GSaleFactorMasterID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('381e49d2-8ae9-4ca5-b04f-d0d75812b8b0', '95605aa4-ca5c-41c5-a4b3-021459cf7e8e', 'DaryaftNo', N'شماره دریافت', 'Select DaryaftNo from tblDaryaft where GDaryaftID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('9d3bd20a-6529-4318-b658-e9bdd25cc964', '1e23bb73-92de-4bcb-b419-b10ad6ba9771', 'SaleFactorNo', N'شماره فاکتور', 'Select SaleFactorNo From SaleFactorMaster WHERE GSaleFactorMasterID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('ade1f445-2e2f-4f6e-b769-f47e0b54cac2', '95605aa4-ca5c-41c5-a4b3-021459cf7e8e', 'DaryaftPrice', N'مبلغ دریافت', 'SELECT FORMAT(TotPrice, ''#.########'') AS TotPrice FROM tblDaryaft WHERE GDaryaftID = @GID')\r\n\tINSERT [dbo].[SMSActionField] ([ActionFieldID], [ActionTableID], [FieldName], [FieldCaption], [FieldQuery]) VALUES ('62f5dc74-09c3-44b7-9f64-fd11b2f9361e', '1e23bb73-92de-4bcb-b419-b10ad6ba9771', 'CustName', N'نام مشتری', 'Select top 1 CustName from tblCustomer where GCustomerID in (select GCustomerID from SaleFactorMaster where GSaleFactorMasterID = @GID)')\r\nEND";
            ExecuteCommand(command);
        }
    }

}
