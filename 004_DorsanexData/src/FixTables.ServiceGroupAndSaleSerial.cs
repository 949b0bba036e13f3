/*
 * Brings the sales database schema forward by sending one DDL statement at a time to
 * ExecuteCommand, with one method per area: service groups and their eight account slots, customer
 * sale requests, general sale items, sold serial numbers and pre-factor elements. Within each
 * method the order matters. A table is created before columns are added to it, and each view or
 * procedure is written only after the columns it names exist. Views and procedures that may not
 * exist yet are first created as a one-line stub and then replaced with ALTER, so the ALTER always
 * has an object to rewrite. The methods share no state other than the database itself.
 */
using System;
using System.Data.SqlClient;


namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates ServiceGroup and adds eight account slots: Recivable, Forosh, Discount, Ezafat,
        /// Tax, Vat, BForosh and BT. Each slot gets an AccID plus a Kind and ID pair for levels 4,
        /// 5 and 6. It then rebuilds the two views that read the table. Every slot has the same
        /// seven columns, so a new slot needs seven ADD statements here and matching joins and
        /// aliases in View_ServiceGroupWithAcc.
        /// </summary>
        void ServiceGroup()
        {
            // SGroupID is the clustered key but has no default, so every insert must supply the
            // GUID. GParentGroupID lets one group sit under another, but no foreign key enforces
            // that link.
            var cmmText = @"CREATE TABLE [dbo].[ServiceGroup](
	                            [SGroupName] [nvarchar](50) NOT NULL,
	                            [SGroupCode] [nvarchar](50) NOT NULL,
	                            [SGroupID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	                            [GCompanyID] [uniqueidentifier] NULL,
	                            [GParentGroupID] [uniqueidentifier] NULL,
                             CONSTRAINT [PK_ServiceGroup] PRIMARY KEY CLUSTERED 
                            (
	                            [SGroupID] ASC
                            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                            ) ON [PRIMARY]";
            ExecuteCommand(cmmText);

            // Each column is added in its own statement and its own batch. A duplicate-column
            // error on a database that already has one of these columns therefore does not undo
            // the columns added by the other statements.
            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableAccID] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            // Each Kind column is an int paired with the uniqueidentifier that follows it. The
            // view joins only the ID, so Kind values pass through exactly as stored.
            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableTafzil4Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableTafzil5Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableTafzil6Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [RecivableTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);


            // The Forosh slot repeats the Recivable pattern. The view resolves ForoshAccID through
            // alias CF and the three level IDs through sdgF4 to sdgF6.
            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshAccID] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshTafzil4Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshTafzil5Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshTafzil6Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [ForoshTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);


            // The Discount slot uses the same seven columns, with view aliases CD and sdgD4 to
            // sdgD6.
            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountAccID] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountTafzil4Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountTafzil5Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountTafzil6Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [DiscountTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);


            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatAccID] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatTafzil4Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatTafzil5Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatTafzil6Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [EzafatTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);


            // The Tax and Vat slots below follow the same shape, with view aliases CT/sdgT and
            // CV/sdgV.
            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [TaxAccID] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [TaxTafzil4Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [TaxTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [TaxTafzil5Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [TaxTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [TaxTafzil6Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [TaxTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);


            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [VatAccID] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [VatTafzil4Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [VatTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [VatTafzil5Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [VatTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [VatTafzil6Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [VatTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);


            // The BForosh slot uses view aliases BF and sdgBF4 to sdgBF6.
            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshAccID] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshTafzil4Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshTafzil5Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshTafzil6Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BForoshTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);




            // The BT slot is the last one, and the view must not be rebuilt until after it. The
            // view resolves it through aliases BT and sdgBT4 to sdgBT6.
            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BTAccID] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BTTafzil4Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BTTafzilID4] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BTTafzil5Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BTTafzilID5] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BTTafzil6Kind] [int] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[ServiceGroup] ADD [BTTafzilID6] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);



            // The stub guarantees View_ServiceGroupWithAcc exists, so the ALTER below can give it
            // its real body on a database that never had the view.
            cmmText = @"CREATE VIEW View_ServiceGroupWithAcc AS SELECT 1 AS Id";
            ExecuteCommand(cmmText);

            // SQL Server fixes the column list behind sg.* when the view is created or altered.
            // That is why this statement must run after every slot column is added; columns added
            // to ServiceGroup later stay hidden until the view is altered again. LEFT OUTER JOIN
            // keeps every group, giving null codes and names when an ID is null or matches
            // nothing. Each GAccID and GSubDetailID must match at most one row, or the group
            // appears more than once.
            cmmText = @"ALTER VIEW View_ServiceGroupWithAcc
AS
SELECT sg.*, CR.AccCode AS RecivableAccCode, CR.AccName AS RecivableAccName,
	CF.AccCode AS ForoshAccCode, CF.AccName AS ForoshAccName,
	CD.AccCode AS DiscountAccCode, CD.AccName AS DiscountAccName,
	CE.AccCode AS EzafatAccCode, CE.AccName AS EzafatAccName,
	CT.AccCode AS TaxAccCode, CT.AccName AS TaxAccName,
	CV.AccCode AS VatAccCode, CV.AccName AS VatAccName,
    BF.AccCode AS BForoshAccCode, BF.AccName AS BForoshAccName,
    BT.AccCode AS BTAccCode, BT.AccName AS BTAccName,
	sdgR4.SubDetailCode AS RecivableTafzilID4Code, sdgR4.SubDetailName AS RecivableTafzilID4Name,
	sdgR5.SubDetailCode AS RecivableTafzilID5Code, sdgR5.SubDetailName AS RecivableTafzilID5Name,
	sdgR6.SubDetailCode AS RecivableTafzilID6Code, sdgR6.SubDetailName AS RecivableTafzilID6Name,
	sdgF4.SubDetailCode AS ForoshTafzilID4Code, sdgF4.SubDetailName AS ForoshTafzilID4Name,
	sdgF5.SubDetailCode AS ForoshTafzilID5Code, sdgF5.SubDetailName AS ForoshTafzilID5Name,
	sdgF6.SubDetailCode AS ForoshTafzilID6Code, sdgF6.SubDetailName AS ForoshTafzilID6Name,
	sdgD4.SubDetailCode AS DiscountTafzilID4Code, sdgD4.SubDetailName AS DiscountTafzilID4Name,
	sdgD5.SubDetailCode AS DiscountTafzilID5Code, sdgD5.SubDetailName AS DiscountTafzilID5Name,
	sdgD6.SubDetailCode AS DiscountTafzilID6Code, sdgD6.SubDetailName AS DiscountTafzilID6Name,
	sdgE4.SubDetailCode AS EzafatTafzilID4Code, sdgE4.SubDetailName AS EzafatTafzilID4Name,
	sdgE5.SubDetailCode AS EzafatTafzilID5Code, sdgE5.SubDetailName AS EzafatTafzilID5Name,
	sdgE6.SubDetailCode AS EzafatTafzilID6Code, sdgE6.SubDetailName AS EzafatTafzilID6Name,
	sdgT4.SubDetailCode AS TaxTafzilID4Code, sdgT4.SubDetailName AS TaxTafzilID4Name,
	sdgT5.SubDetailCode AS TaxTafzilID5Code, sdgT5.SubDetailName AS TaxTafzilID5Name,
	sdgT6.SubDetailCode AS TaxTafzilID6Code, sdgT6.SubDetailName AS TaxTafzilID6Name,
	sdgV4.SubDetailCode AS VatTafzilID4Code, sdgV4.SubDetailName AS VatTafzilID4Name,
	sdgV5.SubDetailCode AS VatTafzilID5Code, sdgV5.SubDetailName AS VatTafzilID5Name,
	sdgV6.SubDetailCode AS VatTafzilID6Code, sdgV6.SubDetailName AS VatTafzilID6Name,
	sdgBF4.SubDetailCode AS BForoshTafzilID4Code, sdgBF4.SubDetailName AS BForoshTafzilID4Name,
	sdgBF5.SubDetailCode AS BForoshTafzilID5Code, sdgBF5.SubDetailName AS BForoshTafzilID5Name,
	sdgBF6.SubDetailCode AS BForoshTafzilID6Code, sdgBF6.SubDetailName AS BForoshTafzilID6Name,
	sdgBT4.SubDetailCode AS BTTafzilID4Code, sdgBT4.SubDetailName AS BTTafzilID4Name,
	sdgBT5.SubDetailCode AS BTTafzilID5Code, sdgBT5.SubDetailName AS BTTafzilID5Name,
	sdgBT6.SubDetailCode AS BTTafzilID6Code, sdgBT6.SubDetailName AS BTTafzilID6Name
FROM ServiceGroup AS sg LEFT OUTER JOIN
    dbo.tblCoding AS CR ON sg.RecivableAccID = CR.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS CF ON sg.ForoshAccID = CF.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS CD ON sg.DiscountAccID = CD.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS CE ON sg.EzafatAccID = CE.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS CT ON sg.TaxAccID = CT.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS CV ON sg.VatAccID = CV.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS BF ON sg.BForoshAccID = BF.GAccID LEFT OUTER JOIN
    dbo.tblCoding AS BT ON sg.BTAccID = BT.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgR4 ON sg.RecivableTafzilID4 = sdgR4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgR5 ON sg.RecivableTafzilID5 = sdgR5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgR6 ON sg.RecivableTafzilID6 = sdgR6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgF4 ON sg.ForoshTafzilID4 = sdgF4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgF5 ON sg.ForoshTafzilID5 = sdgF5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgF6 ON sg.ForoshTafzilID6 = sdgF6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgD4 ON sg.DiscountTafzilID4 = sdgD4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgD5 ON sg.DiscountTafzilID5 = sdgD5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgD6 ON sg.DiscountTafzilID6 = sdgD6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgE4 ON sg.EzafatTafzilID4 = sdgE4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgE5 ON sg.EzafatTafzilID5 = sdgE5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgE6 ON sg.EzafatTafzilID6 = sdgE6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgT4 ON sg.TaxTafzilID4 = sdgT4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgT5 ON sg.TaxTafzilID5 = sdgT5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgT6 ON sg.TaxTafzilID6 = sdgT6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgV4 ON sg.VatTafzilID4 = sdgV4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgV5 ON sg.VatTafzilID5 = sdgV5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgV6 ON sg.VatTafzilID6 = sdgV6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgBF4 ON sg.BForoshTafzilID4 = sdgBF4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgBF5 ON sg.BForoshTafzilID5 = sdgBF5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgBF6 ON sg.BForoshTafzilID6 = sdgBF6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgBT4 ON sg.BTTafzilID4 = sdgBT4.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdgBT5 ON sg.BTTafzilID5 = sdgBT5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdgBT6 ON sg.BTTafzilID6 = sdgBT6.GSubDetailID ";
            ExecuteCommand(cmmText);


            // SGroupID is the column View_ServiceInfo joins on, so it has to be added before that
            // view is altered further down.
            cmmText = @"ALTER TABLE [ServiceInfo] ADD SGroupID [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [ServiceInfo] ADD Barcode [nvarchar](50) NULL";
            ExecuteCommand(cmmText);

            // These five columns are added in one statement. If any one of them already exists,
            // SQL Server rejects the whole ALTER and none of the five is added.
            cmmText = @"ALTER TABLE [ServiceInfo] ADD
    IsBuy [bit] NULL,
    IsSale [bit] NULL,
    IsTolid [bit] NULL,
    IsAfterSale [bit] NULL,
    YektaIdentity nvarchar(50) NULL";
            ExecuteCommand(cmmText);


            cmmText = @"ALTER TABLE [ServiceInfo] ADD YektaVahed [nvarchar](20) NULL";
            ExecuteCommand(cmmText);

            // The same all-or-nothing rule holds for these three columns: an existing YektaName,
            // YektaDedicate or YektaDedicateName blocks the other two.
            cmmText = @"ALTER TABLE [ServiceInfo] ADD
    YektaName [nvarchar](400) NULL,
    YektaDedicate [nvarchar](50) NULL,
    YektaDedicateName [nvarchar](400) NULL";
            ExecuteCommand(cmmText);

            // This stub gives the ALTER below an existing view to replace.
            cmmText = @"CREATE VIEW View_ServiceInfo AS SELECT 1 AS Id";
            ExecuteCommand(cmmText);

            // The INNER JOIN drops ServiceInfo rows whose SGroupID is null or points to no group.
            // The dbo.ServiceInfo.* list is bound at this ALTER, so it has to come after every
            // ServiceInfo column added above.
            cmmText = @"ALTER VIEW [dbo].[View_ServiceInfo]
AS
SELECT dbo.ServiceGroup.SGroupName, dbo.ServiceGroup.SGroupCode, dbo.ServiceInfo.*
FROM   dbo.ServiceInfo INNER JOIN dbo.ServiceGroup ON dbo.ServiceInfo.SGroupID = dbo.ServiceGroup.SGroupID";
            ExecuteCommand(cmmText);
        }


        /// <summary>
        /// Creates the detail and master tables for customer sale requests, then adds OrderStatus
        /// to the master. The two tables share GSaleRequestMasterID, but no foreign key ties them.
        /// The detail table can therefore be created first, and deleting a master row leaves its
        /// detail rows in place.
        /// </summary>
        void Create_CustomerSaleRequest()
        {
            // GSaleRequestDetailID defaults to NEWID() when an insert omits it, and GKalaId is the
            // only required reference. The amounts, percents and prices are nullable
            // decimal(18,2), which keeps up to 16 digits before the point and rounds to two
            // places; for example, 12.345 is stored as 12.35.
            var cmdText = @"CREATE TABLE CustomerSaleRequestDetail(
                                     [GSaleRequestMasterID] UNIQUEIDENTIFIER   NOT NULL
                                    ,[GSaleRequestDetailID] UNIQUEIDENTIFIER   NOT NULL PRIMARY KEY DEFAULT (NEWID())
                                    ,[GKalaId] UNIQUEIDENTIFIER				   NOT NULL
                                    ,[GKalaSecUnitID] UNIQUEIDENTIFIER		   NULL
                                    ,[GAwardKalaID] UNIQUEIDENTIFIER		   NULL
                                    ,[Quantity] Decimal(18,2)				   NULL
                                    ,[UnitPrice] Decimal(18,2)				   NULL
                                    ,[SecUnitQuantity] Decimal(18,2)		   NULL
                                    ,[AwardAmount] Decimal(18,2)			   NULL
                                    ,[VATTax] Decimal(18,2)					   NULL
                                    ,[VATTaxPercent] Decimal(18,2)			   NULL
                                    ,[VATAvarez] Decimal(18,2)				   NULL
                                    ,[VATAvarezPercent] Decimal(18,2)		   NULL
                                    ,[DiscountPercent] Decimal(18,2)		   NULL
                                    ,[QFPrice] Decimal(18,2)				   NULL
                                    ,[QFPriceD] Decimal(18,2)				   NULL)";

            ExecuteCommand(cmdText);

            // SaleRequestNo, AtfNo, Discount, GCustomerID and AccYear are NOT NULL with no
            // default, so every insert must provide them. SaleRequestDateTime falls back to the
            // server's GETDATE() when omitted.
            cmdText = @"CREATE TABLE CustomerSaleRequestMaster(
                                     GSaleRequestMasterID UNIQUEIDENTIFIER    NOT NULL  PRIMARY KEY DEFAULT (NEWID())
                                	,SaleRequestNo nvarchar(50) NOT NULL
                                	,AtfNo nvarchar(50) NOT NULL
                                	,Discount decimal(18,2) NOT NULL
                                	,SaleRequestDateTime DATETIME  NOT NULL DEFAULT (GETDATE())
                                	,GCustomerID UNIQUEIDENTIFIER NOT NULL
                                	,AccYear int NOT NULL)";

            ExecuteCommand(cmdText);


            // Because the new column is NOT NULL with a default, SQL Server fills existing rows
            // with 1, and inserts that omit OrderStatus also get 1. A tinyint holds 0 to 255.
            cmdText = @"ALTER TABLE CustomerSaleRequestMaster ADD OrderStatus tinyint NOT Null DEFAULT 1";
            ExecuteCommand(cmdText);

        }

        /// <summary>
        /// Creates SaleFactorGeneralKala, a tree of named entries in which GParentID refers to
        /// another row's GID. It then adds CSKalaGroupId and widens GName.
        /// </summary>
        void SaleFactorGeneralKala()
        {
            // GID has no default, so callers must supply it. Kind, Level and Orderby are required
            // ints, and nothing checks their range or that Level matches the depth implied by
            // GParentID.
            var cmmText = @"CREATE TABLE [dbo].[SaleFactorGeneralKala](
	[GID] [uniqueidentifier] ROWGUIDCOL NOT NULL,
	[GParentID] [uniqueidentifier] ,
	[Kind] [int] NOT NULL,
    [Level] [int] NOT NULL,
    [Orderby] [int] NOT NULL,
    [GName] nvarchar(50) NOT NULL,
    CONSTRAINT [PK_SaleFactorGeneralKala] PRIMARY KEY CLUSTERED 
(
	[GID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[SaleFactorGeneralKala] ADD CSKalaGroupId int null";
            ExecuteCommand(cmmText);

            // Widening GName from 50 to 100 characters keeps every existing name intact. NOT NULL
            // is repeated because ALTER COLUMN would otherwise apply the session's default
            // nullability.
            cmmText = @"ALTER TABLE [dbo].[SaleFactorGeneralKala] ALTER COLUMN [GName] nvarchar(100) NOT NULL";
            ExecuteCommand(cmmText);
        }


        /// <summary>
        /// Creates SaleSerial, reshapes it, and installs procedures to delete and insert its rows.
        /// The insert procedure is altered last because it names GInvID and GKalaSerialID, which
        /// exist only after the ADD steps above.
        /// </summary>
        void Alter_SaleSerial()
        {
            // SaleSerialID is an identity counter filled by the server, but the clustered primary
            // key is GSaleSerialID. OperationDate is stored as text of up to ten characters, and
            // Description is NOT NULL, so an insert with a null description fails.
            var cmmText = @"CREATE TABLE [dbo].[SaleSerial](
	[SaleSerialID] [int] IDENTITY(1,1) NOT NULL,
	[GSaleSerialID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[GSanadKalaID] [uniqueidentifier] NULL,
	[OperKind] [tinyint] NOT NULL,
	[OperationType] [tinyint] NOT NULL,
	[GOperID] [uniqueidentifier] NOT NULL,
	[SerialNo] [nvarchar](50) NOT NULL,
	[Quantity] [decimal](18, 4) NOT NULL,
	[GSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](18, 4) NOT NULL,
	[OperationDate] [nvarchar](10) NOT NULL,
	[Description] [nvarchar](250) NOT NULL,
    CONSTRAINT [PK_SaleSerial] PRIMARY KEY CLUSTERED 
(
	[GSaleSerialID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmmText);


            // This named default gives GSaleSerialID a newsequentialid() value whenever an insert
            // omits it, which keeps new keys ordered under the clustered index. Inserts that pass
            // their own GUID bypass it.
            cmmText = @"ALTER TABLE [dbo].[SaleSerial] ADD CONSTRAINT [DF_SaleSerial_GSaleSerialID]  DEFAULT (newsequentialid()) FOR [GSaleSerialID]";
            ExecuteCommand(cmmText);



            // Both columns change from decimal(18, 4) to decimal(20, 8) in one batch. The new type
            // holds 12 digits before the point and 8 after, for example 123456789012.12345678, so
            // an existing value with more than 12 integer digits makes the conversion fail.
            cmmText = @"ALTER TABLE SaleSerial ALTER COLUMN Quantity decimal(20, 8) NOT NULL
ALTER TABLE SaleSerial ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL";
            ExecuteCommand(cmmText);


            // Dropping GSanadKalaID deletes its values from every row; that data cannot be
            // recovered from this table afterwards.
            cmmText = @"ALTER TABLE [dbo].[SaleSerial] DROP COLUMN [GSanadKalaID]";
            ExecuteCommand(cmmText);

            cmmText = @"ALTER TABLE [dbo].[SaleSerial] ADD [GKalaSerialID] [uniqueidentifier] NULL";
            ExecuteCommand(cmmText);

            // Unlike GKalaSerialID above, GInvId has no NULL keyword, so its nullability follows
            // the connection's ANSI null default setting.
            cmmText = @"ALTER TABLE SaleSerial ADD GInvId uniqueidentifier";
            ExecuteCommand(cmmText);




            // Removes every serial row recorded under one GOperID, and SET NOCOUNT ON suppresses
            // the row-count message. Unlike the insert procedure it is created without a stub and
            // ALTER, so an existing procedure of this name keeps its current body.
            cmmText = @"CREATE PROCEDURE [dbo].[usp_SaleSerialDeleteByOperation] (
	@GOperID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SaleSerial]
WHERE
	[GOperID] = @GOperID";
            ExecuteCommand(cmmText);


            // This stub exists only so the ALTER below has a procedure to rewrite.
            cmmText = @"CREATE PROCEDURE [dbo].[usp_SaleSerialInsert]
AS
SELECT * FROM [SaleSerial]";
            ExecuteCommand(cmmText);



            // Makes the row key with NEWID() instead of the column default, and lets the identity
            // fill SaleSerialID. Every other value is passed straight through, so a null for
            // SecUnitQuantity or Description makes the insert fail. The decimal(20, 8) parameters
            // match the widened columns, so quantities are not rounded to four places on the way
            // in.
            cmmText = @"ALTER PROCEDURE [dbo].[usp_SaleSerialInsert]
(
	@GKalaID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaSerialID uniqueidentifier,
	@OperKind tinyint,
	@GOperID uniqueidentifier,
	@SerialNo nvarchar(50),
	@Quantity decimal(20, 8),
	@GSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@OperationDate nvarchar(10),
	@Description nvarchar(250),
    @OperationType tinyint
)
AS
SET NOCOUNT ON
DECLARE @GSaleSerialID uniqueidentifier
SET @GSaleSerialID = NEWID()
INSERT INTO [SaleSerial]
(
	[GSaleSerialID],
	[GKalaID],
	[GInvID],
	[GKalaSerialID],
	[OperKind],
	[GOperID],
	[SerialNo],
	[Quantity],
	[GSecUnitID],
	[SecUnitQuantity],
	[OperationDate],
	[Description],
    [OperationType]
) VALUES (
	@GSaleSerialID,
	@GKalaID,
	@GInvID,
	@GKalaSerialID,
	@OperKind,
	@GOperID,
	@SerialNo,
	@Quantity,
	@GSecUnitID,
	@SecUnitQuantity,
	@OperationDate,
	@Description,
    @OperationType
)
SELECT @GSaleSerialID AS GSaleSerialID";
            ExecuteCommand(cmmText);
        }

        /// <summary>
        /// Adds ReasonTitle to PreFactorElement and rewrites usp_PreFactorElementInsert to store
        /// it. Both are ALTER statements, so the table and the procedure must already exist. The
        /// column must be added first because SQL Server checks the columns of an existing table
        /// when the procedure is altered.
        /// </summary>
        void PreFactorElement()
        {
            var cmmText = @"ALTER TABLE dbo.PreFactorElement ADD ReasonTitle nvarchar(100) NULL";
            ExecuteCommand(cmmText);

            // ElementPrice is decimal(18, 0), so a fractional price is rounded to a whole number;
            // for example, 1250.6 becomes 1251. ElementPercent, as decimal(5, 2), holds at most
            // 999.99. The new GPreFactorElementID comes from NEWID() and is returned as a one-row
            // result for the caller to read.
            cmmText = @"ALTER PROCEDURE [dbo].[usp_PreFactorElementInsert] (
	@GPreFactorMasterID uniqueidentifier,
	@GSaleElementID uniqueidentifier,
	@ElementPrice decimal(18, 0),
	@ElementPercent decimal(5,2),
	@GCompanyID uniqueidentifier,
	@ReasonTitle nvarchar(100)
)
AS
SET NOCOUNT ON
DECLARE @GPreFactorElementID uniqueidentifier
SET @GPreFactorElementID = NEWID()
INSERT INTO [PreFactorElement] (
	[GPreFactorElementID],
	[GPreFactorMasterID],
	[GSaleElementID],
	[ElementPrice],
	[ElementPercent],
	[GCompanyID],
	[ReasonTitle]
) VALUES (
	@GPreFactorElementID,
	@GPreFactorMasterID,
	@GSaleElementID,
	@ElementPrice,
	@ElementPercent,
	@GCompanyID,
	@ReasonTitle
)
SELECT @GPreFactorElementID AS GPreFactorElementID";
            ExecuteCommand(cmmText);
        }
    }
}
