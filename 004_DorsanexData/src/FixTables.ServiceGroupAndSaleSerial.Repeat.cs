/*
 * Brings a SQL Server schema up to the shape the data layer expects by sending fixed T-SQL text
 * through ExecuteCommand, one statement or small batch per call. Each private method covers one
 * area: service groups and their account-mapping view, customer sale requests, the sale-factor
 * general item tree, sale serial numbers with their procedures, and pre-factor elements. Inside a
 * method the order matters: tables are created, then columns are added or changed, and only then
 * are views and procedures defined over them, because those definitions name the new columns. How
 * a failing statement, such as a CREATE on an existing table, affects the later calls depends on
 * ExecuteCommand.
 */
using System;
using System.ComponentModel;

using System.Data.OleDb;
using System.Data.SqlClient;


namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the ServiceGroup table, widens it with eight blocks of account-mapping columns,
        /// defines View_ServiceGroupWithAcc over them, then links ServiceInfo to groups and defines
        /// View_ServiceInfo; each step relies on the columns added by the steps before it.
        /// </summary>
        private void ServiceGroup()
        {
            // SGroupID is the clustered key and is marked ROWGUIDCOL but gets no DEFAULT here, so
            // every insert must supply its own GUID; GParentGroupID and GCompanyID are nullable
            // and carry no foreign key, so the group tree and company link are not enforced by the
            // database.
            string commandText = "CREATE TABLE [dbo].[ServiceGroup](" +
                                "[SGroupName] [nvarchar](50) NOT NULL," +
                                "[SGroupCode] [nvarchar](50) NOT NULL," +
                                "[SGroupID] [uniqueidentifier] ROWGUIDCOL  NOT NULL," +
                                "[GCompanyID] [uniqueidentifier] NULL," +
                                "[GParentGroupID] [uniqueidentifier] NULL," +
                                " CONSTRAINT [PK_ServiceGroup] PRIMARY KEY CLUSTERED" +
                                "(" +
                                "[SGroupID] ASC" +
                                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" +
                                ") ON [PRIMARY]";
            ExecuteCommand(commandText);


            // Every mapping block follows one pattern: an AccID plus three pairs of TafzilNKind
            // (int) and TafzilIDN (uniqueidentifier) for N = 4, 5 and 6, giving seven columns per
            // prefix and 7 × 8 = 56 columns over the Recivable, Forosh, Discount, Ezafat, Tax,
            // Vat, BForosh and BT blocks; all are nullable, so existing rows receive NULL.
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableAccID] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            // The Kind columns are stored only; the view below joins the AccID and TafzilID
            // columns but never reads any Kind column.
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableTafzil4Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableTafzil5Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableTafzil6Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);

            // Same seven-column pattern as the Recivable block; the view joins ForoshAccID to
            // alias CF and the three ForoshTafzilID columns to sdgF4 to sdgF6.
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshAccID] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshTafzil4Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshTafzil5Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshTafzil6Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);

            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountAccID] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountTafzil4Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountTafzil5Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountTafzil6Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);

            // Ezafat block; in the view its AccID maps to alias CE and its detail columns to sdgE4
            // to sdgE6.
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatAccID] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatTafzil4Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatTafzil5Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatTafzil6Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);

            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [TaxAccID] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [TaxTafzil4Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [TaxTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [TaxTafzil5Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [TaxTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [TaxTafzil6Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [TaxTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);

            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [VatAccID] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [VatTafzil4Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [VatTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [VatTafzil5Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [VatTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [VatTafzil6Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [VatTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);

            // BForosh block; its aliases in the view are BF and sdgBF4 to sdgBF6, two-letter forms
            // that differ from the single-letter aliases of the earlier blocks.
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshAccID] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshTafzil4Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshTafzil5Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshTafzil6Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);

            // BT block, the last of the eight; the view reaches it through aliases BT and sdgBT4
            // to sdgBT6.
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BTAccID] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BTTafzil4Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BTTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BTTafzil5Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BTTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BTTafzil6Kind] [int] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [dbo].[ServiceGroup] ADD [BTTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);

            // CREATE VIEW must be the only statement in its batch and fails if the view exists,
            // while ALTER VIEW needs the view to exist; running a one-column stub first and then
            // the ALTER leaves the full definition in place whether or not the view was already
            // there.
            commandText = "CREATE VIEW View_ServiceGroupWithAcc AS SELECT 1 AS Id";
            ExecuteCommand(commandText);
            // Joins each of the 8 AccID columns to tblCoding on GAccID, adding AccCode and
            // AccName, and each of the 24 TafzilID columns to tblSubDetailGroup on GSubDetailID,
            // adding SubDetailCode and SubDetailName; every join is LEFT OUTER, so a group with a
            // NULL or unmatched id still appears once, with NULL code and name for that slot.
            commandText = "ALTER VIEW View_ServiceGroupWithAcc\r\nAS\r\nSELECT sg.*, CR.AccCode AS RecivableAccCode, CR.AccName AS RecivableAccName,\r\n" +
                    "	CF.AccCode AS ForoshAccCode, CF.AccName AS ForoshAccName,\r\n" +
                    "	CD.AccCode AS DiscountAccCode, CD.AccName AS DiscountAccName,\r\n" +
                    "	CE.AccCode AS EzafatAccCode, CE.AccName AS EzafatAccName,\r\n" +
                    "	CT.AccCode AS TaxAccCode, CT.AccName AS TaxAccName,\r\n" +
                    "	CV.AccCode AS VatAccCode, CV.AccName AS VatAccName,\r\n" +
                    "    BF.AccCode AS BForoshAccCode, BF.AccName AS BForoshAccName,\r\n" +
                    "    BT.AccCode AS BTAccCode, BT.AccName AS BTAccName,\r\n" +
                    "	sdgR4.SubDetailCode AS RecivableTafzilID4Code, sdgR4.SubDetailName AS RecivableTafzilID4Name,\r\n" +
                    "	sdgR5.SubDetailCode AS RecivableTafzilID5Code, sdgR5.SubDetailName AS RecivableTafzilID5Name,\r\n" +
                    "	sdgR6.SubDetailCode AS RecivableTafzilID6Code, sdgR6.SubDetailName AS RecivableTafzilID6Name,\r\n" +
                    "	sdgF4.SubDetailCode AS ForoshTafzilID4Code, sdgF4.SubDetailName AS ForoshTafzilID4Name,\r\n" +
                    "	sdgF5.SubDetailCode AS ForoshTafzilID5Code, sdgF5.SubDetailName AS ForoshTafzilID5Name,\r\n" +
                    "	sdgF6.SubDetailCode AS ForoshTafzilID6Code, sdgF6.SubDetailName AS ForoshTafzilID6Name,\r\n" +
                    "	sdgD4.SubDetailCode AS DiscountTafzilID4Code, sdgD4.SubDetailName AS DiscountTafzilID4Name,\r\n" +
                    "	sdgD5.SubDetailCode AS DiscountTafzilID5Code, sdgD5.SubDetailName AS DiscountTafzilID5Name,\r\n" +
                    "	sdgD6.SubDetailCode AS DiscountTafzilID6Code, sdgD6.SubDetailName AS DiscountTafzilID6Name,\r\n" +
                    "	sdgE4.SubDetailCode AS EzafatTafzilID4Code, sdgE4.SubDetailName AS EzafatTafzilID4Name,\r\n" +
                    "	sdgE5.SubDetailCode AS EzafatTafzilID5Code, sdgE5.SubDetailName AS EzafatTafzilID5Name,\r\n" +
                    "	sdgE6.SubDetailCode AS EzafatTafzilID6Code, sdgE6.SubDetailName AS EzafatTafzilID6Name,\r\n" +
                    "	sdgT4.SubDetailCode AS TaxTafzilID4Code, sdgT4.SubDetailName AS TaxTafzilID4Name,\r\n" +
                    "	sdgT5.SubDetailCode AS TaxTafzilID5Code, sdgT5.SubDetailName AS TaxTafzilID5Name,\r\n" +
                    "	sdgT6.SubDetailCode AS TaxTafzilID6Code, sdgT6.SubDetailName AS TaxTafzilID6Name,\r\n" +
                    "	sdgV4.SubDetailCode AS VatTafzilID4Code, sdgV4.SubDetailName AS VatTafzilID4Name,\r\n" +
                    "	sdgV5.SubDetailCode AS VatTafzilID5Code, sdgV5.SubDetailName AS VatTafzilID5Name,\r\n" +
                    "	sdgV6.SubDetailCode AS VatTafzilID6Code, sdgV6.SubDetailName AS VatTafzilID6Name,\r\n" +
                    "	sdgBF4.SubDetailCode AS BForoshTafzilID4Code, sdgBF4.SubDetailName AS BForoshTafzilID4Name,\r\n" +
                    "	sdgBF5.SubDetailCode AS BForoshTafzilID5Code, sdgBF5.SubDetailName AS BForoshTafzilID5Name,\r\n" +
                    "	sdgBF6.SubDetailCode AS BForoshTafzilID6Code, sdgBF6.SubDetailName AS BForoshTafzilID6Name,\r\n" +
                    "	sdgBT4.SubDetailCode AS BTTafzilID4Code, sdgBT4.SubDetailName AS BTTafzilID4Name,\r\n" +
                    "	sdgBT5.SubDetailCode AS BTTafzilID5Code, sdgBT5.SubDetailName AS BTTafzilID5Name,\r\n" +
                    "	sdgBT6.SubDetailCode AS BTTafzilID6Code, sdgBT6.SubDetailName AS BTTafzilID6Name\r\n" +
                    "FROM ServiceGroup AS sg LEFT OUTER JOIN\r\n" +
                    "    dbo.tblCoding AS CR ON sg.RecivableAccID = CR.GAccID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblCoding AS CF ON sg.ForoshAccID = CF.GAccID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblCoding AS CD ON sg.DiscountAccID = CD.GAccID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblCoding AS CE ON sg.EzafatAccID = CE.GAccID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblCoding AS CT ON sg.TaxAccID = CT.GAccID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblCoding AS CV ON sg.VatAccID = CV.GAccID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblCoding AS BF ON sg.BForoshAccID = BF.GAccID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblCoding AS BT ON sg.BTAccID = BT.GAccID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgR4 ON sg.RecivableTafzilID4 = sdgR4.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "	dbo.tblSubDetailGroup AS sdgR5 ON sg.RecivableTafzilID5 = sdgR5.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgR6 ON sg.RecivableTafzilID6 = sdgR6.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgF4 ON sg.ForoshTafzilID4 = sdgF4.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "	dbo.tblSubDetailGroup AS sdgF5 ON sg.ForoshTafzilID5 = sdgF5.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgF6 ON sg.ForoshTafzilID6 = sdgF6.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgD4 ON sg.DiscountTafzilID4 = sdgD4.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "	dbo.tblSubDetailGroup AS sdgD5 ON sg.DiscountTafzilID5 = sdgD5.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgD6 ON sg.DiscountTafzilID6 = sdgD6.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgE4 ON sg.EzafatTafzilID4 = sdgE4.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "	dbo.tblSubDetailGroup AS sdgE5 ON sg.EzafatTafzilID5 = sdgE5.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgE6 ON sg.EzafatTafzilID6 = sdgE6.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgT4 ON sg.TaxTafzilID4 = sdgT4.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "	dbo.tblSubDetailGroup AS sdgT5 ON sg.TaxTafzilID5 = sdgT5.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgT6 ON sg.TaxTafzilID6 = sdgT6.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgV4 ON sg.VatTafzilID4 = sdgV4.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "	dbo.tblSubDetailGroup AS sdgV5 ON sg.VatTafzilID5 = sdgV5.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgV6 ON sg.VatTafzilID6 = sdgV6.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgBF4 ON sg.BForoshTafzilID4 = sdgBF4.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "	dbo.tblSubDetailGroup AS sdgBF5 ON sg.BForoshTafzilID5 = sdgBF5.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgBF6 ON sg.BForoshTafzilID6 = sdgBF6.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgBT4 ON sg.BTTafzilID4 = sdgBT4.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "	dbo.tblSubDetailGroup AS sdgBT5 ON sg.BTTafzilID5 = sdgBT5.GSubDetailID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSubDetailGroup AS sdgBT6 ON sg.BTTafzilID6 = sdgBT6.GSubDetailID ";
            // SQL Server fixes the column list of sg.* when the view is altered, so this runs
            // after all 56 ADDs to include them; columns added to ServiceGroup later stay out of
            // the view until it is altered or refreshed again.
            ExecuteCommand(commandText);

            // ServiceInfo is not created in this method, so these ALTERs need that table to exist
            // already; SGroupID must be added before View_ServiceInfo is defined, because the view
            // joins on it.
            commandText = "ALTER TABLE [ServiceInfo] ADD SGroupID [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [ServiceInfo] ADD Barcode [nvarchar](50) NULL";
            ExecuteCommand(commandText);
            // A single ALTER TABLE adding several columns either adds all of them or none, so if
            // any one of IsBuy, IsSale, IsTolid, IsAfterSale or YektaIdentity already exists, the
            // other four are not added by this statement.
            commandText = "ALTER TABLE [ServiceInfo] ADD\r\n" +
                    "    IsBuy [bit] NULL,\r\n" +
                    "    IsSale [bit] NULL,\r\n" +
                    "    IsTolid [bit] NULL,\r\n" +
                    "    IsAfterSale [bit] NULL,\r\n" +
                    "    YektaIdentity nvarchar(50) NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE [ServiceInfo] ADD YektaVahed [nvarchar](20) NULL";
            ExecuteCommand(commandText);
            // The three Yekta columns are likewise added together; YektaName and YektaDedicateName
            // allow 400 characters, YektaDedicate 50.
            commandText = "ALTER TABLE [ServiceInfo] ADD\r\n" +
                    "    YektaName [nvarchar](400) NULL,\r\n" +
                    "    YektaDedicate [nvarchar](50) NULL,\r\n" +
                    "    YektaDedicateName [nvarchar](400) NULL";
            ExecuteCommand(commandText);

            // Same stub-then-alter pattern as View_ServiceGroupWithAcc, so the ALTER below works
            // on both new and existing databases.
            commandText = "CREATE VIEW View_ServiceInfo AS SELECT 1 AS Id";
            ExecuteCommand(commandText);
            // The INNER JOIN drops any ServiceInfo row whose SGroupID is NULL or points to no
            // ServiceGroup row, so services without a group do not appear in this view; each
            // listed row carries the group's name and code ahead of all ServiceInfo columns.
            commandText = "ALTER VIEW [dbo].[View_ServiceInfo]\r\n" +
                    "AS\r\n" +
                    "SELECT dbo.ServiceGroup.SGroupName, dbo.ServiceGroup.SGroupCode, dbo.ServiceInfo.*\r\n" +
                    "FROM   dbo.ServiceInfo INNER JOIN dbo.ServiceGroup ON dbo.ServiceInfo.SGroupID = dbo.ServiceGroup.SGroupID";
            ExecuteCommand(commandText);
        }

        /// <summary>
        /// Creates the detail and master tables for customer sale requests and then adds an order
        /// status to the master; the two tables are linked only by the shared GSaleRequestMasterID
        /// value, with no foreign key, which is why the detail table can be created first.
        /// </summary>
        private void Create_CustomerSaleRequest()
        {
            // Each detail row gets its own GUID key from NEWID() when none is given; GKalaId is
            // the only required reference, and all amount, tax and price columns are
            // decimal(18,2), so values are held to two fractional digits, for example 12.345 is
            // stored as 12.35.
            string commandText = "CREATE TABLE CustomerSaleRequestDetail(" +
                                 "[GSaleRequestMasterID] UNIQUEIDENTIFIER   NOT NULL" +
                                "," + "[GSaleRequestDetailID] UNIQUEIDENTIFIER   NOT NULL PRIMARY KEY DEFAULT (NEWID())" +
                                "," + "[GKalaId] UNIQUEIDENTIFIER				   NOT NULL" +
                                "," + "[GKalaSecUnitID] UNIQUEIDENTIFIER		   NULL" +
                                "," + "[GAwardKalaID] UNIQUEIDENTIFIER		   NULL" +
                                "," + "[Quantity] Decimal(18,2)				   NULL" +
                                "," + "[UnitPrice] Decimal(18,2)				   NULL" +
                                "," + "[SecUnitQuantity] Decimal(18,2)		   NULL" +
                                "," + "[AwardAmount] Decimal(18,2)			   NULL" +
                                "," + "[VATTax] Decimal(18,2)					   NULL" +
                                "," + "[VATTaxPercent] Decimal(18,2)			   NULL" +
                                "," + "[VATAvarez] Decimal(18,2)				   NULL" +
                                "," + "[VATAvarezPercent] Decimal(18,2)		   NULL" +
                                "," + "[DiscountPercent] Decimal(18,2)		   NULL" +
                                "," + "[QFPrice] Decimal(18,2)				   NULL" +
                                "," + "[QFPriceD] Decimal(18,2)				   NULL" +
                                ")";
            ExecuteCommand(commandText);

            // The primary key and its NEWID() default are declared inline, so SQL Server names
            // those constraints itself; SaleRequestDateTime defaults to the server's current time
            // via GETDATE() when an insert omits it.
            commandText = "CREATE TABLE CustomerSaleRequestMaster(" +
                                 "GSaleRequestMasterID UNIQUEIDENTIFIER    NOT NULL  PRIMARY KEY DEFAULT (NEWID())" +
                                "	,SaleRequestNo nvarchar(50) NOT NULL" +
                                "	,AtfNo nvarchar(50) NOT NULL" +
                                "	,Discount decimal(18,2) NOT NULL" +
                                "	,SaleRequestDateTime DATETIME  NOT NULL DEFAULT (GETDATE())" +
                                "	,GCustomerID UNIQUEIDENTIFIER NOT NULL" +
                                "	,AccYear int NOT NULL)";

            ExecuteCommand(commandText);
            // Because the new column is NOT NULL with a DEFAULT, SQL Server fills every existing
            // master row with 1 while adding it; a NOT NULL column without a default could not be
            // added to a table that already has rows.
            commandText = "ALTER TABLE CustomerSaleRequestMaster ADD OrderStatus tinyint NOT Null DEFAULT 1";
            ExecuteCommand(commandText);
        }

        /// <summary>
        /// Creates SaleFactorGeneralKala, a self-referencing list of named nodes, then adds
        /// CSKalaGroupId and widens GName.
        /// </summary>
        private void SaleFactorGeneralKala()
        {
            // GParentID is nullable and has no foreign key to GID, so root nodes use NULL and a
            // dangling parent id is not rejected; Kind, Level and Orderby are required integers,
            // and GID has no default, so callers supply it.
            string commandText = "CREATE TABLE [dbo].[SaleFactorGeneralKala](" +
                            "[GID] [uniqueidentifier] ROWGUIDCOL  NOT NULL," +
			                "[GParentID] [uniqueidentifier] ," +
                            "[Kind] [int] NOT NULL," +
                            "[Level] [int] NOT NULL," +
                            "[Orderby] [int] NOT NULL," +
                            "[GName] nvarchar(50) NOT NULL," +
                            " CONSTRAINT [PK_SaleFactorGeneralKala] PRIMARY KEY CLUSTERED" +
                            "(" +
                            "[GID] ASC" +
                            ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" +
                            ") ON [PRIMARY]";
            ExecuteCommand(commandText);
            // CSKalaGroupId is a nullable int, so existing rows get NULL.
            commandText = "ALTER TABLE [dbo].[SaleFactorGeneralKala] ADD CSKalaGroupId int null";
            ExecuteCommand(commandText);
            // The ALTER COLUMN repeats NOT NULL because an ALTER COLUMN that omits it can leave
            // the column nullable; widening from 50 to 100 characters keeps all existing names.
            commandText = "ALTER TABLE [dbo].[SaleFactorGeneralKala] ALTER COLUMN [GName] nvarchar(100) NOT NULL";
            ExecuteCommand(commandText);
        }

        /// <summary>
        /// Creates SaleSerial, adjusts its default, precision and columns, then defines the
        /// delete-by-operation and insert procedures; the insert procedure is defined last because
        /// SQL Server checks the column names of an existing table when it compiles the procedure,
        /// so GKalaSerialID and GInvId must already be added.
        /// </summary>
        private void Alter_SaleSerial()
        {
            // SaleSerialID is an IDENTITY counter starting at 1 and stepping by 1, but the
            // clustered primary key is GSaleSerialID, so uniqueness of a row is decided by the
            // GUID column; OperationDate is stored as text of at most 10 characters, not as a date
            // type.
            string commandText = "CREATE TABLE [dbo].[SaleSerial](" +
                                 "[SaleSerialID] [int] IDENTITY(1,1) NOT NULL," +
                                 "[GSaleSerialID] [uniqueidentifier] ROWGUIDCOL  NOT NULL," +
                                 "[GKalaID] [uniqueidentifier] NOT NULL," +
                                 "[GSanadKalaID] [uniqueidentifier] NULL," +
			                    "[OperKind] [tinyint] NOT NULL," +
			                    "[OperationType] [tinyint] NOT NULL," +
                                 "[GOperID] [uniqueidentifier] NOT NULL," +
                                 "[SerialNo] [nvarchar](50) NOT NULL," +
                                 "[Quantity] [decimal](18, 4) NOT NULL," +
                                 "[GSecUnitID] [uniqueidentifier] NULL," +
                                 "[SecUnitQuantity] [decimal](18, 4) NOT NULL," +
                                 "[OperationDate] [nvarchar](10) NOT NULL," +
                                 "[Description] [nvarchar](250) NOT NULL," +
                                 " CONSTRAINT [PK_SaleSerial] PRIMARY KEY CLUSTERED" +
                                 "(" +
                                 "[GSaleSerialID] ASC" +
                                 ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]" +
                                ") ON [PRIMARY]";
            ExecuteCommand(commandText);


            // newsequentialid() can only be used in a DEFAULT constraint, which is why it is
            // attached here by name; it applies only when an insert leaves GSaleSerialID out, and
            // usp_SaleSerialInsert below always passes a NEWID() value instead.
            commandText = "ALTER TABLE [dbo].[SaleSerial] ADD  CONSTRAINT [DF_SaleSerial_GSaleSerialID]  DEFAULT (newsequentialid()) FOR [GSaleSerialID]";
            ExecuteCommand(commandText);

            // Two ALTERs are sent as one batch, separated by a line break; decimal(20, 8) keeps 8
            // fractional digits but only 12 integer digits against 14 in decimal(18, 4), so a
            // stored value such as 1000000000000 (13 digits) fits the old type and makes this
            // conversion fail.
            commandText = "ALTER TABLE SaleSerial ALTER COLUMN Quantity decimal(20, 8) NOT NULL\r\n"
                        + "ALTER TABLE SaleSerial ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL";
            ExecuteCommand(commandText);

            // Dropping GSanadKalaID discards any data it held; none of the procedures defined in
            // this method refer to it.
            commandText = "ALTER TABLE [dbo].[SaleSerial] DROP COLUMN [GSanadKalaID]";
            ExecuteCommand(commandText);
            // GKalaSerialID and GInvId are added as nullable, so existing rows hold NULL and the
            // insert procedure may pass NULL for them.
            commandText = "ALTER TABLE [dbo].[SaleSerial] ADD [GKalaSerialID] [uniqueidentifier] NULL";
            ExecuteCommand(commandText);
            commandText = "ALTER TABLE SaleSerial ADD GInvId uniqueidentifier";
            ExecuteCommand(commandText);

            // Removes every SaleSerial row recorded for one operation id; a NULL @GOperID matches
            // no rows, since equality with NULL is never true, and SET NOCOUNT ON suppresses the
            // row-count message.
            commandText = "CREATE PROCEDURE [dbo].[usp_SaleSerialDeleteByOperation] (" + "\r\n" +
                                "	@GOperID uniqueidentifier" + "\r\n" +
                                ")" + "\r\n" +
                          "AS" + "\r\n" +
                          "SET NOCOUNT ON" + "\r\n" +
                          "DELETE FROM" + "\r\n" +
                          "	[SaleSerial]" + "\r\n" +
                          "WHERE" + "\r\n" +
                          "	[GOperID] = @GOperID";
            ExecuteCommand(commandText);

            // Stub that only ensures the procedure exists, so the ALTER PROCEDURE below succeeds
            // whether or not it was created before; the stub's body is replaced right away.
            commandText = "CREATE PROCEDURE [dbo].[usp_SaleSerialInsert]" + "\r\n" +
                          "AS" + "\r\n" +
                          "SELECT * FROM [SaleSerial]";
            ExecuteCommand(commandText);

            // Inserts one SaleSerial row under a freshly generated NEWID() key and returns that
            // key as a one-row, one-column result named GSaleSerialID; NULL for any NOT NULL
            // column (GKalaID, OperKind, OperationType, GOperID, SerialNo, Quantity,
            // SecUnitQuantity, OperationDate, Description) makes the insert fail, while GInvID,
            // GKalaSerialID and GSecUnitID accept NULL.
            commandText = "ALTER PROCEDURE [dbo].[usp_SaleSerialInsert]" + "\r\n" +
                            "(" + "\r\n" +
                            "	@GKalaID uniqueidentifier,"  + "\r\n" +
                            "	@GInvID uniqueidentifier,"  + "\r\n" +
                        "	@GKalaSerialID uniqueidentifier," + "\r\n" +
                        "	@OperKind tinyint,"  + "\r\n" +
                        "	@GOperID uniqueidentifier,"  + "\r\n" +
                        "	@SerialNo nvarchar(50),"  + "\r\n" +
                        "	@Quantity decimal(20, 8),"  + "\r\n" +
                        "	@GSecUnitID uniqueidentifier,"  + "\r\n" +
                        "	@SecUnitQuantity decimal(20, 8),"  + "\r\n" +
                        "	@OperationDate nvarchar(10),"  + "\r\n" +
                        "	@Description nvarchar(250)," + "\r\n" +
                             "    @OperationType tinyint" + "\r\n" +
                        ")" + "\r\n" +
                        "AS" + "\r\n" +
                        "SET NOCOUNT ON" + "\r\n" +
                        "DECLARE @GSaleSerialID uniqueidentifier" + "\r\n" +
                        "SET @GSaleSerialID = NEWID()" + "\r\n" +
                        "INSERT INTO [SaleSerial]" + "\r\n" +
                        "(" + "\r\n" +
                        "	[GSaleSerialID]," + "\r\n" +
                        "	[GKalaID]," + "\r\n" +
                        "	[GInvID]," + "\r\n" +
                         "	[GKalaSerialID]," + "\r\n" +
                        "	[OperKind]," + "\r\n" +
                        "	[GOperID]," + "\r\n" +
                        "	[SerialNo]," + "\r\n" +
                        "	[Quantity]," + "\r\n" +
                        "	[GSecUnitID]," + "\r\n" +
                        "	[SecUnitQuantity]," + "\r\n" +
                        "	[OperationDate]," + "\r\n" +
                        "	[Description]," + "\r\n" +
                         "    [OperationType]" + "\r\n" +
                        ") VALUES (" + "\r\n" +
                        "	@GSaleSerialID," + "\r\n" +
                        "	@GKalaID," + "\r\n" +
                        "	@GInvID," + "\r\n" +
                         "   	@GKalaSerialID," + "\r\n" +
                        "	@OperKind," + "\r\n" +
                        "	@GOperID," + "\r\n" +
                        "	@SerialNo," + "\r\n" +
                        "	@Quantity," + "\r\n" +
                        "	@GSecUnitID," + "\r\n" +
                        "	@SecUnitQuantity," + "\r\n" +
                        "	@OperationDate," + "\r\n" +
                        "	@Description," + "\r\n" +
                        "    @OperationType" + "\r\n" +
                        ")" + "\r\n" +
                        "SELECT @GSaleSerialID AS GSaleSerialID";

            // SET NOCOUNT ON in this body keeps the INSERT from sending a row-count message, so
            // the returned GUID is the only result a caller reads.
            ExecuteCommand(commandText);
        }

        /// <summary>
        /// Adds a reason title to pre-factor elements and redefines their insert procedure to store
        /// it; the column must be added first because the procedure's INSERT names it.
        /// </summary>
        private void PreFactorElement()
        {
            // ReasonTitle is nullable, so existing elements keep NULL.
            string commandText = "ALTER TABLE dbo.PreFactorElement ADD ReasonTitle nvarchar(100) NULL";
            ExecuteCommand(commandText);
            // Only ALTER is used here, so usp_PreFactorElementInsert must already exist in the
            // database; @ReasonTitle has no default value, so every call must now pass it, even as
            // NULL. @ElementPrice is decimal(18, 0) and has no fractional digits, and
            // @ElementPercent is decimal(5, 2), so it holds at most 999.99.
            commandText = "ALTER PROCEDURE [dbo].[usp_PreFactorElementInsert] (\r\n" +
                                "	@GPreFactorMasterID uniqueidentifier,\r\n" +
                                "	@GSaleElementID uniqueidentifier,\r\n" +
                                "	@ElementPrice decimal(18, 0),\r\n" +
                                "	@ElementPercent decimal(5,2),\r\n" +
                                "	@GCompanyID uniqueidentifier,\r\n" +
                                "	@ReasonTitle nvarchar(100)\r\n" +
                            ")\r\n" +
                            "AS\r\n" +
                            "SET NOCOUNT ON\r\n" +
                            "DECLARE @GPreFactorElementID uniqueidentifier\r\n" +
                            "SET @GPreFactorElementID = NEWID()\r\n" +
                            "INSERT INTO [PreFactorElement] (\r\n" +
                            "	[GPreFactorElementID],\r\n" +
                            "	[GPreFactorMasterID],\r\n" +
                            "	[GSaleElementID],\r\n" +
                            "	[ElementPrice],\r\n" +
                            "	[ElementPercent],\r\n" +
                            "	[GCompanyID],\r\n" +
                            "	[ReasonTitle]\r\n" +
                            ") VALUES (\r\n" +
                            "	@GPreFactorElementID,\r\n" +
                            "	@GPreFactorMasterID,\r\n" +
                            "	@GSaleElementID,\r\n" +
                            "	@ElementPrice,\r\n" +
                            "	@ElementPercent,\r\n" +
                            "	@GCompanyID,\r\n" +
                            "	@ReasonTitle\r\n" +
                            ")\r\n" +
                            "SELECT @GPreFactorElementID AS GPreFactorElementID";
            // Like the sale serial insert, the procedure returns the new GPreFactorElementID as a
            // one-row result after the insert.
            ExecuteCommand(commandText);
        }
    }
}
