/*
 * Brings the SaleFactorDetail table and the SQL Server objects built on it up to their current
 * shape. It does this by sending a fixed series of DDL and DML statements through ExecuteCommand,
 * one batch per call, in a set order. Columns are added first and existing rows are backfilled.
 * Only then are the NOT NULL rules, indexes and foreign keys that depend on the filled data
 * applied. Views and stored procedures follow, each created with CREATE and given its full body
 * with ALTER, so they can read the columns added earlier. The only state is the reused command
 * string Comm.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every schema step for SaleFactorDetail in sequence, and the order matters. A column
        /// must exist before an UPDATE fills it, and a backfill must finish before its column
        /// becomes NOT NULL. View_SaleFactorDetail must list a column before the procedures that
        /// select from it can return it. The method returns nothing, and what happens when one
        /// statement fails is decided by ExecuteCommand.
        /// </summary>
        private void SaleFactorDetail()
        {
            // GInvId is added as nullable so it can join a table that already holds rows. It is
            // filled from the master row and tightened to NOT NULL a few steps later.
            string Comm = "ALTER TABLE SaleFactorDetail ADD GInvId uniqueidentifier NULL";
            ExecuteCommand(Comm);
            Comm = "ALTER TABLE SaleFactorDetail ADD GOrderStockID uniqueidentifier NULL";
            ExecuteCommand(Comm);
            // Widens Descript to 500 characters, the same width as the @Descript nvarchar(500)
            // parameter of usp_SaleFactorDetailInsert and part of the unique index rebuilt below.
            Comm = "ALTER TABLE SaleFactorDetail ALTER COLUMN Descript nvarchar(500) NULL";
            ExecuteCommand(Comm);
            // Copies each invoice's GInvID from SaleFactorMaster onto its detail lines, touching
            // only rows whose GInvId is still NULL, so lines that already carry their own value
            // keep it. Example: a master with GInvID X and three detail lines with NULL GInvId
            // gives all three lines X. A detail line with no matching master row, or whose master
            // GInvID is NULL, stays NULL.
            Comm = "UPDATE dbo.SaleFactorDetail SET GInvId = dbo.SaleFactorMaster.GInvID" +
                     "\r\nFROM   dbo.SaleFactorDetail INNER JOIN dbo.SaleFactorMaster ON dbo.SaleFactorDetail.GSaleFactorMasterID = dbo.SaleFactorMaster.GSaleFactorMasterID" +
                     "\r\nWHERE  dbo.SaleFactorDetail.GInvId IS NULL";
            ExecuteCommand(Comm);
            // Must run after the backfill, because SQL Server refuses to make a column NOT NULL
            // while any row still holds NULL in it. A single line left NULL by the UPDATE above is
            // enough to block this step.
            Comm = "ALTER TABLE SaleFactorDetail ALTER COLUMN GInvId uniqueidentifier NOT NULL";
            ExecuteCommand(Comm);
            // The existing IX_SaleFactorDetail is dropped so it can be rebuilt with GInvId among
            // its key columns. CREATE INDEX with the same name fails while the old index is still
            // on the table.
            Comm = "DROP INDEX IX_SaleFactorDetail ON dbo.SaleFactorDetail";
            ExecuteCommand(Comm);
            // Makes the combination of item, inventory, description, order number, tracking number
            // and master unique. With IGNORE_DUP_KEY = ON, an INSERT that repeats an existing key
            // is not rejected with an error; SQL Server discards the duplicate row and issues a
            // warning. Building the index still fails if rows already in the table repeat a key.
            Comm = "CREATE UNIQUE NONCLUSTERED INDEX IX_SaleFactorDetail ON dbo.SaleFactorDetail" +
                     "\r\n(\r\n\tGKalaID,\r\n\tGInvId,\r\n\tDescript,\r\n\tSefareshNo,\r\n\tRadyabiNo,\r\n\tGSaleFactorMasterID\r\n) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(Comm);
            // Links every detail line to a tblInv row. With NO ACTION, deleting or re-keying a
            // tblInv row that detail lines still point to is refused rather than cascaded. Because
            // this runs after the NOT NULL step, every existing GInvId must already match a
            // tblInv.GInvID for the constraint to be added.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD CONSTRAINT" +
                     "\r\n\tFK_SaleFactorDetail_tblInv FOREIGN KEY" +
                     "\r\n\t(" +
                     "\r\n\t    GInvId" +
                     "\r\n\t) REFERENCES dbo.tblInv" +
                     "\r\n\t(" +
                     "\r\n\t    GInvID" +
                     "\r\n\t) ON UPDATE  NO ACTION" +
                     "\r\n\t ON DELETE  NO ACTION ";
            ExecuteCommand(Comm);

            // Adding a NOT NULL column to a table that has rows is allowed only because a default
            // is given, and existing rows receive 0. The same holds for every later ADD ... NOT
            // NULL ... DEFAULT in this method.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD SumCurrencyPrice money NOT NULL CONSTRAINT DF_SaleFactorDetail_SumCurrencyPrice DEFAULT ((0))";
            ExecuteCommand(Comm);
            // BrokerId is nullable and is joined to View_PersonToBroker with a LEFT OUTER JOIN in
            // View_SaleFactorDetail. Lines without a broker therefore still appear there, with
            // BrokerCode and BrokerName NULL.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD BrokerId uniqueidentifier NULL";
            ExecuteCommand(Comm);
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD PishDaryaftPrice decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorDetail_PishDaryaftPrice DEFAULT 0";
            ExecuteCommand(Comm);
            // CanChangeAward and CanChangeDiscount default to 1 both here and in
            // usp_SaleFactorDetailInsert. Existing rows and newly inserted lines allow these
            // changes unless a caller passes 0.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD CanChangeAward bit NOT NULL CONSTRAINT DF_SaleFactorDetail_CanChangeAward DEFAULT 1";
            ExecuteCommand(Comm);
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD CanChangeDiscount bit NOT NULL CONSTRAINT DF_SaleFactorDetail_CanChangeDiscount DEFAULT 1";
            ExecuteCommand(Comm);
            // Several columns can be added in one ALTER TABLE, separated by commas. The statement
            // is atomic, so if any one of the columns fails, none of them is added.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD" +
                     "\r\n\tFromSerial nvarchar(50) NULL," +
                     "\r\n\tToSerial nvarchar(50) NULL";
            ExecuteCommand(Comm);
            // SaleContractPercent is decimal(6, 2), so it holds values up to 9999.99 with two
            // decimals. SaleContractPrice is decimal(18, 0) and holds whole numbers only. Both
            // start at 0 for existing rows.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD" +
                   "\r\n\tSaleContractId uniqueidentifier NULL," +
                   "\r\n\tSaleContractPercent decimal(6, 2) NOT NULL CONSTRAINT DF_SaleFactorDetail_SaleContractPercent DEFAULT 0," +
                   "\r\n\tSaleContractPrice decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorDetail_SaleContractPrice DEFAULT 0";
            ExecuteCommand(Comm);

            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD UniqueId uniqueidentifier NOT NULL CONSTRAINT DF_SaleFactorDetail_UniqueId DEFAULT NEWID()";
            ExecuteCommand(Comm);

            // Gives a fresh NEWID() value to every row whose UniqueId is NULL or equal to the
            // literal used as the ISNULL fallback. Each matching row gets its own value, and rows
            // that already differ from that literal are left unchanged.
            Comm = "UPDATE dbo.SaleFactorDetail SET UniqueId = NEWID() WHERE ISNULL(UniqueId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(Comm);

            // GOperatorId is nullable and is joined to View_Operators with a LEFT OUTER JOIN in
            // the view below, so OperatorName is NULL wherever the column is unset.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD GOperatorId uniqueidentifier NULL";
            ExecuteCommand(Comm);

            // The Estelam dates are nvarchar(10), the same width as SaleFactorDate in the
            // procedures below. The insert procedure fills Estelam fields the caller omits with an
            // empty string, not NULL. CurrencyRate is later narrowed to four decimals.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD" +
                   "\r\n\tEstelamNo nvarchar(20) NULL," +
                   "\r\n\tEstelamDate nvarchar(10) NULL," +
                   "\r\n\tEstelamAnswerDate nvarchar(10) NULL," +
                   "\r\n\tGCurrencyTypeID uniqueidentifier NULL," +
                   "\r\n\tCurrencyRate money NOT NULL CONSTRAINT DF_SaleFactorDetail_CurrencyRate DEFAULT 0";
            ExecuteCommand(Comm);

            // GAttributeDetailID links to AttributeDetail through a LEFT OUTER JOIN in
            // View_SaleFactorDetail, so lines without an attribute still appear there.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD GAttributeDetailID uniqueidentifier NULL";
            ExecuteCommand(Comm);
            // SaleFactorDetailStatusCode defaults to 1 here and in the insert procedure. The other
            // columns are nullable, but the insert procedure fills the omitted text columns with
            // empty strings, PenaltyPercent and PenaltyPrice with 0, and leaves OkBy NULL.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD" +
                   "\r\n\tSaleFactorDetailStatusCode int NOT NULL CONSTRAINT DF_SaleFactorDetail_SaleFactorDetailStatusCode DEFAULT 1," +
                   "\r\n\tOkBy uniqueidentifier NULL," +
                   "\r\n\tOkDate nvarchar(50) NULL," +
                   "\r\n\tOkDesc nvarchar(250) NULL," +
                   "\r\n\tReasonOkNokDesc nvarchar(250) NULL," +
                   "\r\n\tFaniExpireDate nvarchar(10) NULL," +
                   "\r\n\tMaliExpireDate nvarchar(10) NULL," +
                   "\r\n\tMohlatTahvilDate nvarchar(10) NULL," +
                   "\r\n\tMainTahvilDate nvarchar(10) NULL," +
                   "\r\n\tPenaltyPercent decimal(18, 8) NULL," +
                   "\r\n\tPenaltyPrice decimal(18, 0) NULL";
            ExecuteCommand(Comm);

            // RowId starts at 0 for every existing row, and 0 is what the next UPDATE looks for
            // when it decides which lines still need a number.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD RowId int NOT NULL CONSTRAINT DF_SaleFactorDetail_RowId DEFAULT 0";
            ExecuteCommand(Comm);

            // Numbers the lines within each invoice from 1, in SaleFactorDetailID order. Example:
            // an invoice whose lines have SaleFactorDetailID 5, 9 and 12 gets RowId 1, 2 and 3.
            // The subquery numbers every line, so a line still at 0 in an invoice where others are
            // already set gets its position among all of them. Only rows with RowId 0 change.
            Comm = "UPDATE SaleFactorDetail SET RowId = NewRowId" +
                     "\r\nFROM SaleFactorDetail INNER JOIN" +
                        "\r\n\t(SELECT GSaleFactorDetailID, ROW_NUMBER() OVER (PARTITION BY GSaleFactorMasterID ORDER BY SaleFactorDetailID) AS NewRowId" +
                        "\r\n\t FROM SaleFactorDetail) AS PFD ON PFD.GSaleFactorDetailID = SaleFactorDetail.GSaleFactorDetailID" +
                        "\r\nWHERE RowId = 0";
            ExecuteCommand(Comm);
            // OtherCostPrice is decimal(18, 0), the same type as the @OtherCostPrice parameter of
            // the insert procedure. It holds whole numbers only, and a fractional value is rounded
            // when it is converted to this type.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD OtherCostPrice decimal(18, 0) NOT NULL CONSTRAINT DF_SaleFactorDetail_OtherCostPrice DEFAULT 0";
            ExecuteCommand(Comm);
            // Builds one comma-separated list of item names per invoice by using FOR XML PATH('')
            // as a string concatenator. Each name gets ' , ' appended. LEN ignores trailing
            // spaces, so LEN - 2 cuts off exactly the final ' ,'. For example, 'A , B , ' has LEN
            // 7, and LEFT(…, 5) gives 'A , B'. FOR XML PATH escapes XML characters, so a name
            // containing & comes out as &amp;. The inner join means only invoices with at least
            // one matching item appear.
            Comm = "CREATE VIEW [dbo].[View_SaleDetail]" +
                   "\r\nAS" +
                   "\r\nSELECT Main.GSaleFactorMasterID, LEFT(Main.Visitors, LEN(Main.Visitors) - 2) AS KalaS" +
                    "\r\nFROM" +
                        "\r\n    (" +
                        "\r\n        SELECT DISTINCT SFV2.GSaleFactorMasterID," +
                        "\r\n            (" +
                        "\r\n                SELECT VIS.KalaName + ' , ' AS [text()]" +
                        "\r\n                FROM View_KalaService VIS INNER JOIN SaleFactorDetail SFV ON VIS.GKalaID = SFV.GKalaID" +
                        "\r\n                WHERE SFV.GSaleFactorMasterID = SFV2.GSaleFactorMasterID" +
                        "\r\n                ORDER BY SFV.GSaleFactorMasterID" +
                        "\r\n                For XML PATH ('')" +
                        "\r\n            ) Visitors" +
                        "\r\n        FROM View_KalaService VIS2 INNER JOIN SaleFactorDetail SFV2 ON VIS2.GKalaID = SFV2.GKalaID" +
                        "\r\n    ) [Main]";
            // The inner DISTINCT leaves one row per invoice even though the join produces one row
            // per line. This works because the correlated subquery returns the same name list for
            // every line of an invoice. A line whose item has no row in View_KalaService is left
            // out of the list.
            ExecuteCommand(Comm);
            // Adds the second pair of per-line discount and other-cost columns.
            // usp_SaleFactorDetailSelectAllByKalaGroup sums them per group, and
            // usp_LastCustomerBuySelect adds them into its line totals.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD" +
                    "\r\n\tOtherCost_Koli2 decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_OtherCost_Koli2 DEFAULT 0," +
                    "\r\n\tDiscount_Koli2 decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_Discount_Koli2 DEFAULT 0";
            ExecuteCommand(Comm);
            // Three ALTER COLUMN statements in one batch raise Quantity, SecUnitQuantity and
            // AwardAmount to eight decimal places. This matches the decimal(20, 8) type that
            // usp_SaleFactorDetailInsert takes for these three parameters.
            Comm = "ALTER TABLE SaleFactorDetail ALTER COLUMN Quantity decimal(20, 8)" +
                    "\r\nALTER TABLE SaleFactorDetail ALTER COLUMN SecUnitQuantity decimal(20, 8)" +
                    "\r\nALTER TABLE SaleFactorDetail ALTER COLUMN AwardAmount decimal(20, 8)";
            ExecuteCommand(Comm);
            // AyarPrice defaults to 100 for existing rows, the same default as @AyarPrice in the
            // insert procedure. The other six columns start at 0.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD" +
                    "\r\n\tAyarPrice decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_AyarPrice DEFAULT 100," +
                    "\r\n\tRialPrice decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_RialPrice DEFAULT 0," +
                    "\r\n\tSepordeh10 decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_Sepordeh10 DEFAULT 0," +
                    "\r\n\tTadilJahani decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_TadilJahani DEFAULT 0," +
                    "\r\n\tFixed decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_Fixed DEFAULT 0," +
                    "\r\n\tRialFixed decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_RialFixed DEFAULT 0," +
                    "\r\n\tNerkhArzRooz decimal(20, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_NerkhArzRooz DEFAULT 0";
            ExecuteCommand(Comm);
            // ExtFld1 to ExtFld3 are nullable nvarchar(10). The insert procedure takes them as
            // nvarchar(10) parameters with a default of NULL.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD" +
                    "\r\n\tExtFld1 nvarchar(10) NULL," +
                    "\r\n\tExtFld2 nvarchar(10) NULL," +
                    "\r\n\tExtFld3 nvarchar(10) NULL";
            ExecuteCommand(Comm);
            // LastBuyPrice is decimal(18, 6), narrower than the decimal(20, 6) price columns added
            // just above. The insert procedure uses the same type for its parameter.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD\tLastBuyPrice decimal(18, 6) NOT NULL CONSTRAINT DF_SaleFactorDetail_LastBuyPrice DEFAULT 0";
            ExecuteCommand(Comm);
            // OrderStockUniqueId is nullable. The insert procedure takes it as its last parameter,
            // with a default of NULL.
            Comm = "ALTER TABLE dbo.SaleFactorDetail ADD OrderStockUniqueId uniqueidentifier NULL";
            ExecuteCommand(Comm);
            // CurrencyPrice and CurrencyRate are set to 4 decimal places. The insert procedure
            // takes CurrencyRate as decimal(20, 6), so digits past the fourth are rounded on
            // insert. CurrencyRate's default is dropped first, because SQL Server refuses to change
            // the type of a column bound to a default, and is added back afterwards.
            Comm = "ALTER TABLE SaleFactorDetail ALTER COLUMN CurrencyPrice decimal(20, 4)" +
                    "\r\nALTER TABLE SaleFactorDetail DROP CONSTRAINT DF_SaleFactorDetail_CurrencyRate" +
                    "\r\nALTER TABLE SaleFactorDetail ALTER COLUMN CurrencyRate decimal(20, 4) NOT NULL" +
                    "\r\nALTER TABLE SaleFactorDetail ADD CONSTRAINT DF_SaleFactorDetail_CurrencyRate DEFAULT 0 FOR CurrencyRate";
            ExecuteCommand(Comm);
            // When the view does not exist yet, CREATE gives it a SELECT * body. The ALTER that
            // follows then sets the real column list, and it works whether the view was just made
            // or was already there.
            Comm = "CREATE VIEW [dbo].[View_SaleFactorDetail]" +
                   "\r\nAS" +
                   "\r\nSELECT * FROM SaleFactorDetail";
            ExecuteCommand(Comm);
            // Returns one row per detail line, with its item, inventory and related lookup data.
            // The INNER JOINs to View_KalaService and tblInv drop any line whose item or inventory
            // has no match. Every other lookup is a LEFT OUTER JOIN, so a missing unit, award
            // item, broker, contract, operator, currency, attribute or approver leaves those
            // columns NULL. SaleFactorDetailStatusName is always an empty string.
            Comm = "ALTER VIEW [dbo].[View_SaleFactorDetail]" +
                   "\r\nAS" +
                   "\r\nSELECT Sfd.SaleFactorDetailID, Sfd.GSaleFactorDetailID, Sfd.GSaleFactorMasterID, Sfd.RowId, Sfd.Quantity, Sfd.GKalaID, Sfd.UnitPrice, Sfd.GKalaSecUnitID," +
                        "\r\n    Sfd.SecUnitQuantity, Sfd.SecUnitPrice, Kala.KalaNo, Sfd.CurrencyPrice, Kala.KalaName, Kala.vahed1, Sfd.OtherCostPrice, Sfd.OtherCost, Sfd.Discount, Kala.KalaDesc, Sfd.RadyabiNo," +
                        "\r\n    Sfd.SefareshNo, Sfd.CanChangeUnitPrice, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.GGroupID, Kala.GroupID, Sfd.FromSerial, Sfd.SaleType," +
                        "\r\n    Sfd.OtherCost_Koli, Sfd.OtherCost_Koli2, Sfd.Discount_Koli, Sfd.Discount_Koli2, Kala.FaniNo, Su.SecUnitName, Sfd.Descript, Sfd.GAwardKalaID, Sfd.AwardAmount," +
                        "\r\n    Sfd.ToSerial, AKala.KalaNo AS AwardKalaNo, AKala.KalaName AS AwardKalaName, AKala.vahed1 AS AwardVahed1, Kala.SerialForce, Kala.InvKalaTypeID, Sfd.OFFPercent," +
                        "\r\n    Sfd.OrginalUnitPrice, Sfd.GInvId, Inv.InvCode, Inv.InvName, Inv.GAccID, Inv.GTafzilID, Inv.GTafzilID5, Inv.GTafzilID6, Sfd.GOrderStockID, Sfd.SumCurrencyPrice," +
                        "\r\n    Kala.GroupCode, Kala.GroupName, Sfd.BrokerId, Br.BrokerCode, Br.BrokerName, Sfd.PishDaryaftPrice, Sfd.CanChangeAward, Sfd.SaleContractId, Vsc.CustNo, Vsc.CustName," +
                        "\r\n    Sfd.SaleContractPercent, Sfd.SaleContractPrice, Sfd.UniqueId, Sfd.GOperatorId, Opr.OperatorName, Sfd.EstelamNo, Sfd.EstelamDate, Sfd.EstelamAnswerDate," +
                        "\r\n    Sfd.GCurrencyTypeID, Cp.CurrencyTypeName, Cp.CurrencyTypeEName, Sfd.CurrencyRate, Sfd.GAttributeDetailID, Atd.AttributeDetailCode, Atd.AttributeDetailValue," +
                        "\r\n\tAtd.AttributeDetailDesc1, Atd.AttributeDetailDesc2, Atd.AttributeDetailDesc3, Atd.AttributeDetailDesc4, Sfd.SaleFactorDetailStatusCode, '' AS SaleFactorDetailStatusName," +
                        "\r\n\tSfd.OkBy, Sfd.OkDate, Sfd.OkDesc, Sfd.ReasonOkNokDesc, Sfd.FaniExpireDate, Sfd.MaliExpireDate, Sfd.MohlatTahvilDate, Sfd.MainTahvilDate, Sfd.PenaltyPercent, Sfd.PenaltyPrice," +
                        "\r\n    dbo.TUA_User.uName AS OkByName, Kala.YektaIdentity, Kala.YektaVahed, Kala.YektaName, Kala.YektaDedicate, Kala.YektaDedicateName, Sfd.CanChangeDiscount, Sfd.ExtFld1," +
                        "\r\n    Sfd.ExtFld2, Sfd.ExtFld3, Sfd.AyarPrice, Sfd.RialPrice, Sfd.Sepordeh10, Sfd.TadilJahani, Sfd.Fixed, Sfd.RialFixed, Sfd.NerkhArzRooz, Sfd.LastBuyPrice, Sfd.OrderStockUniqueId" +
                    "\r\nFROM dbo.SaleFactorDetail AS Sfd INNER JOIN" +
                        "\r\n    dbo.View_KalaService AS Kala ON Sfd.GKalaID = Kala.GKalaID INNER JOIN" +
                        "\r\n    dbo.tblInv AS Inv ON Sfd.GInvId = Inv.GInvID LEFT OUTER JOIN" +
                        "\r\n    dbo.TUA_User ON Sfd.OkBy = dbo.TUA_User.GuCode LEFT OUTER JOIN" +
                        "\r\n    dbo.tblSecondaryUnits AS Su ON Sfd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN" +
                        "\r\n    dbo.View_KalaService AS AKala ON Sfd.GAwardKalaID = AKala.GKalaID LEFT OUTER JOIN" +
                        "\r\n    dbo.View_PersonToBroker AS Br ON Sfd.BrokerId = Br.BrokerId LEFT OUTER JOIN" +
                        "\r\n    dbo.View_SaleContract AS Vsc ON Sfd.SaleContractId = Vsc.SaleContractId LEFT OUTER JOIN" +
                        "\r\n    dbo.View_Operators AS Opr ON Sfd.GOperatorId = Opr.GOperatorID LEFT OUTER JOIN" +
                        "\r\n    dbo.CurrencyType AS Cp ON Sfd.GCurrencyTypeID = Cp.GCurrencyTypeID LEFT OUTER JOIN" +
                        "\r\n    dbo.AttributeDetail AS Atd ON Sfd.GAttributeDetailID = Atd.GAttributeDetailID";
            // The two invoice-line procedures below read this view with SELECT *, so a column
            // added to SaleFactorDetail reaches them only if it is also listed in this view's
            // SELECT.
            ExecuteCommand(Comm);

            // Only ALTER is sent here, so this procedure must already exist in the database. It
            // returns every line of one invoice from View_SaleFactorDetail, in RowId order.
            Comm = "ALTER PROCEDURE [dbo].[usp_SaleFactorDetailSelectBySaleFactorMasterID]" +
                    "\r\n(" +
                    "\r\n    @GSaleFactorMasterID uniqueidentifier" +
                    "\r\n)" +
                    "\r\nAS" +
                    "\r\nSET NOCOUNT ON" +
                    "\r\nSELECT * FROM [dbo].[View_SaleFactorDetail]" +
                    "\r\nWHERE GSaleFactorMasterID = @GSaleFactorMasterID" +
                    "\r\nORDER BY RowId";
            ExecuteCommand(Comm);

            // Created with the simple body first, so the ALTER below always has an existing
            // procedure to change.
            Comm = "CREATE PROCEDURE [dbo].[usp_SaleFactorDetailSelectBySaleFactorMasterIdWithMojodi]" +
                    "\r\n(" +
                    "\r\n    @GSaleFactorMasterID uniqueidentifier" +
                    "\r\n)" +
                    "\r\nAS" +
                    "\r\nSET NOCOUNT ON" +
                    "\r\nSELECT * FROM  [dbo].[View_SaleFactorDetail]" +
                    "\r\nWHERE GSaleFactorMasterID = @GSaleFactorMasterID" +
                    "\r\nORDER BY RowId";

            ExecuteCommand(Comm);

            // For each line of one invoice, adds HighLighted, which is 0 when the item's stock
            // balance is negative and 1 otherwise. The balance sums Varede - Sadere from
            // View_SanadKala for the item, in the invoice's AccYear, up to its SaleFactorDate. It
            // leaves out the order-stock operations of invoices on the same date with a larger
            // SaleFactorNo, compared as text. Example: 10 in and 12 out gives -2, so HighLighted
            // is 0.
            Comm = "ALTER PROCEDURE [dbo].[usp_SaleFactorDetailSelectBySaleFactorMasterIdWithMojodi]" +
                   "\r\n(" +
                    "\r\n    @GSaleFactorMasterID uniqueidentifier" +
                    "\r\n)" +
                    "\r\nAS" +
                    "\r\nBEGIN" +
                    "\r\n\tDECLARE @SaleFactorDate nvarchar(10)" +
                    "\r\n\tDECLARE @SaleFactorNo nvarchar(10)" +
                    "\r\n\tDECLARE @FinancialYear int" +
                    "\r\n\tSELECT @SaleFactorNo = SaleFactorNo, @SaleFactorDate = SaleFactorDate, @FinancialYear = AccYear FROM SaleFactorMaster WHERE GSaleFactorMasterID = @GSaleFactorMasterID" +
                    "\r\n\tSELECT Sfo.OrderStockId INTO #Opers" +
                    "\r\n\tFROM dbo.SaleFactorDetail AS Sfd INNER JOIN dbo.SalefactorOrderStock AS Sfo ON Sfd.GSaleFactorMasterID = Sfo.SalefactorId INNER JOIN" +
                    "\r\n\t\t dbo.SaleFactorMaster AS Sfm ON Sfm.GSaleFactorMasterID = Sfd.GSaleFactorMasterID" +
                    "\r\n\tWHERE Sfm.SaleFactorDate = @SaleFactorDate AND Sfm.SaleFactorNo > @SaleFactorNo" +
                    "\r\n\tSELECT Sfd.*, CASE WHEN ISNULL(SK.Remain, 0) < 0 THEN 0 ELSE 1 END AS HighLighted" +
                    "\r\n\tFROM [dbo].[View_SaleFactorDetail] AS Sfd OUTER APPLY" +
                    "\r\n\t\t(SELECT TOP 1 SUM(Varede - Sadere) AS Remain FROM View_SanadKala AS Snk WHERE GKalaID = Sfd.GKalaID AND FinancialYear = @FinancialYear AND OperDate <= @SaleFactorDate" +
                    "\r\n\t\t\tAND ISNULL(GOperID, '00000000-0000-0000-0000-000000000000') NOT IN (SELECT OrderStockId FROM #Opers)) AS SK" +
                    "\r\n\tWHERE GSaleFactorMasterID = @GSaleFactorMasterID" +
                    "\r\n\tORDER BY RowId" +
                    "\r\n\tDROP TABLE #Opers" +
                    "\r\nEND";
            // SUM without GROUP BY always returns one row, so TOP 1 changes nothing and OUTER
            // APPLY adds exactly one Remain to each line; with no movements Remain is NULL, ISNULL
            // turns it into 0, and HighLighted is 1. A NULL GOperID is replaced by a literal
            // before NOT IN, because a NULL on the left side makes NOT IN unknown and would drop
            // that movement.
            ExecuteCommand(Comm);

            // Created with a plain SELECT * body, so the ALTER below has an existing procedure to
            // replace.
            Comm = "CREATE PROCEDURE [dbo].[usp_SaleFactorDetailSelectAllByKalaGroup]" +
                   "\r\n(" +
                   "\r\n    @GSaleFactorMasterID uniqueidentifier" +
                   "\r\n)" +
                   "\r\nAS" +
                   "\r\nSET NOCOUNT ON" +
                   "\r\nSELECT  *" +
                   "\r\nFROM  dbo.SaleFactorDetail" +
                   "\r\nWHERE GSaleFactorMasterID = @GSaleFactorMasterID";

            ExecuteCommand(Comm);

            // Returns an invoice's lines in two parts. For items whose KalaGroup is 1, lines are
            // summed per group, with the group code and name placed in KalaNo and KalaName. Lines
            // merge only when unit price, sale type, secondary unit, description and award item
            // also match. Items whose KalaGroup is 0 get one row per line, and items with any
            // other KalaGroup value appear in neither part.
            Comm = "ALTER PROCEDURE [dbo].[usp_SaleFactorDetailSelectAllByKalaGroup]" +
                   "\r\n(" +
                    "\r\n\t@GSaleFactorMasterID uniqueidentifier" +
                    "\r\n)" +
                    "\r\nAS" +
                    "\r\nSELECT sfd.GSaleFactorMasterID, SUM(sfd.Quantity) AS Quantity, sfd.UnitPrice, SUM(sfd.SecUnitQuantity) AS SecUnitQuantity, KalaS.GroupCode AS KalaNo," +
                        "\r\n    KalaS.GroupName AS KalaName, KalaS.vahed1, SUM(sfd.OtherCost) AS OtherCost, SUM(sfd.Discount) AS Discount, KalaS.GGroupID, KalaS.GroupID," +
                        "\r\n    sfd.SaleType, SUM(sfd.OtherCost_Koli) AS OtherCost_Koli, SUM(sfd.Discount_Koli) AS Discount_Koli, SUM(sfd.OtherCost_Koli2) AS OtherCost_Koli2," +
                        "\r\n    SUM(sfd.Discount_Koli2) AS Discount_Koli2, Su.SecUnitName, sfd.Descript, SUM(sfd.AwardAmount) AS AwardAmount, Kala.KalaNo AS AwardKalaNo," +
                        "\r\n    Kala.KalaName AS AwardKalaName, Kala.vahed1 AS AwardVahed1, SUM(sfd.OtherCostPrice) AS OtherCostPrice" +
                    "\r\nFROM  dbo.SaleFactorDetail AS Sfd INNER JOIN" +
                        "\r\n    dbo.View_KalaService AS KalaS ON sfd.GKalaID = KalaS.GKalaID LEFT OUTER JOIN" +
                        "\r\n    dbo.tblSecondaryUnits AS Su ON sfd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN" +
                        "\r\n    dbo.View_KalaService AS Kala ON sfd.GAwardKalaID = Kala.GKalaID" +
                    "\r\nWHERE KalaS.KalaGroup = 1" +
                    "\r\nGROUP BY sfd.GSaleFactorMasterID, sfd.UnitPrice, KalaS.GroupCode, KalaS.GroupName, KalaS.vahed1, KalaS.GGroupID, KalaS.GroupID," +
                    "\r\n\tsfd.SaleType, Su.SecUnitName, sfd.Descript, Kala.KalaNo, Kala.KalaName, Kala.vahed1" +
                    "\r\nHAVING (sfd.GSaleFactorMasterID = @GSaleFactorMasterID)" +
                    "\r\nUNION ALL" +
                    "\r\nSELECT sfd.GSaleFactorMasterID, sfd.Quantity, sfd.UnitPrice, sfd.SecUnitQuantity, KalaS.KalaNo, KalaS.KalaName, KalaS.vahed1, sfd.OtherCost, sfd.Discount," +
                    "\r\n\tKalaS.GGroupID, KalaS.GroupID, sfd.SaleType, sfd.OtherCost_Koli, sfd.Discount_Koli, sfd.OtherCost_Koli2, sfd.Discount_Koli2, Su.SecUnitName," +
                    "\r\n\tsfd.Descript, sfd.AwardAmount, Kala.KalaNo AS AwardKalaNo, Kala.KalaName AS AwardKalaName, Kala.vahed1 AS AwardVahed1, sfd.OtherCostPrice" +
                    "\r\nFROM  dbo.SaleFactorDetail AS Sfd INNER JOIN" +
                        "\r\n    dbo.View_KalaService AS KalaS ON sfd.GKalaID = KalaS.GKalaID LEFT OUTER JOIN" +
                        "\r\n    dbo.tblSecondaryUnits AS Su ON sfd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN" +
                        "\r\n    dbo.View_KalaService AS Kala ON sfd.GAwardKalaID = Kala.GKalaID" +
                    "\r\nWHERE KalaS.KalaGroup = 0  AND sfd.GSaleFactorMasterID = @GSaleFactorMasterID";
            // Example: two lines of one group at price 100 with quantities 3 and 2 become one row
            // with Quantity 5, while at prices 100 and 120 they stay as two rows. HAVING on
            // GSaleFactorMasterID works like a WHERE because that column is in the GROUP BY. UNION
            // ALL matches columns by position, so both SELECT lists must keep the same count and
            // order.
            ExecuteCommand(Comm);
            // Inserts one line under a newly generated GSaleFactorDetailID and returns that id as
            // a one-row result set. The caller must read the result set to learn the key. UniqueId
            // and RowId come from the caller and are not generated here. Optional parameters
            // default to the same values as the column defaults, for example AyarPrice 100 and
            // CanChangeDiscount 1 and CanChangeAward 1.
            Comm = "ALTER PROCEDURE [dbo].[usp_SaleFactorDetailInsert]" +
                   "\r\n(" +
                    "\r\n    @GSaleFactorMasterID uniqueidentifier," +
                    "\r\n    @UniqueId uniqueidentifier," +
                    "\r\n    @RowId int," +
                    "\r\n    @GKalaID uniqueidentifier," +
                    "\r\n    @Quantity decimal(20, 8)," +
                    "\r\n    @UnitPrice decimal(20, 6)," +
                    "\r\n    @GKalaSecUnitID uniqueidentifier," +
                    "\r\n    @SecUnitQuantity decimal(20, 8)," +
                    "\r\n    @SecUnitPrice decimal(20, 6)," +
                    "\r\n    @OtherCostPrice decimal(18, 0) = 0," +
                    "\r\n    @OtherCost decimal(20, 6)," +
                    "\r\n    @Discount decimal(20, 6)," +
                    "\r\n    @OtherCost_Koli decimal(20, 6)," +
                    "\r\n    @Discount_Koli decimal(20, 6)," +
                    "\r\n    @OtherCost_Koli2 decimal(20, 6)," +
                    "\r\n    @Discount_Koli2 decimal(20, 6)," +
                    "\r\n    @SefareshNo nvarchar(50)," +
                    "\r\n    @RadyabiNo nvarchar(50)," +
                    "\r\n    @GCompanyID uniqueidentifier," +
                    "\r\n    @Descript nvarchar(500)," +
                    "\r\n    @SaleType tinyint," +
                    "\r\n    @GAwardKalaID uniqueidentifier," +
                    "\r\n    @AwardAmount decimal(20, 8)," +
                    "\r\n    @CanChangeUnitPrice bit = 1," +
                    "\r\n    @CurrencyPrice decimal(20, 4) = 0," +
                    "\r\n    @OFFPercent decimal(18, 2) = 0," +
                    "\r\n    @OrginalUnitPrice decimal(20, 6) = 0," +
                    "\r\n    @GInvId uniqueidentifier," +
                    "\r\n    @GOrderStockID uniqueidentifier = NULL," +
                    "\r\n    @SumCurrencyPrice money = 0," +
                    "\r\n    @BrokerId uniqueidentifier = NULL," +
                    "\r\n    @PishDaryaftPrice decimal(18, 0) = 0," +
                    "\r\n    @CanChangeAward bit = 1," +
                    "\r\n    @CanChangeDiscount bit = 1," +
                    "\r\n    @FromSerial nvarchar(50) = NULL," +
                    "\r\n\t@ToSerial nvarchar(50) = NULL," +
                    "\r\n    @SaleContractId uniqueidentifier = NULL," +
                    "\r\n\t@SaleContractPercent decimal(6, 2) = 0," +
                    "\r\n\t@SaleContractPrice decimal(18, 0) = 0," +
                    "\r\n    @GOperatorId uniqueidentifier = NULL," +
                    "\r\n    @EstelamNo nvarchar(20) = ''," +
                    "\r\n\t@EstelamDate nvarchar(10) = ''," +
                    "\r\n\t@EstelamAnswerDate nvarchar(10) = ''," +
                    "\r\n\t@GCurrencyTypeID uniqueidentifier = NULL," +
                    "\r\n\t@CurrencyRate decimal(20, 6) = 0," +
                    "\r\n    @GAttributeDetailID uniqueidentifier = NULL," +
                    "\r\n    @SaleFactorDetailStatusCode int = 1," +
                    "\r\n\t@OkBy uniqueidentifier = NULL," +
                    "\r\n\t@OkDate nvarchar(50) = ''," +
                    "\r\n\t@OkDesc nvarchar(250) = ''," +
                    "\r\n\t@ReasonOkNokDesc nvarchar(250) = ''," +
                    "\r\n\t@FaniExpireDate nvarchar(10) = ''," +
                    "\r\n\t@MaliExpireDate nvarchar(10) = ''," +
                    "\r\n\t@MohlatTahvilDate nvarchar(10) = ''," +
                    "\r\n\t@MainTahvilDate nvarchar(10) = ''," +
                    "\r\n\t@PenaltyPercent decimal(18, 8) = 0," +
                    "\r\n\t@PenaltyPrice decimal(18, 0) = 0," +
                    "\r\n    @ExtFld1 nvarchar(10) = NULL," +
                    "\r\n    @ExtFld2 nvarchar(10) = NULL," +
                    "\r\n    @ExtFld3 nvarchar(10) = NULL," +
                    "\r\n    @AyarPrice decimal(20, 6) = 100," +
                    "\r\n\t@RialPrice decimal(20, 6) = 0," +
                    "\r\n\t@Sepordeh10 decimal(20, 6) = 0," +
                    "\r\n\t@TadilJahani decimal(20, 6) = 0," +
                    "\r\n\t@Fixed decimal(20, 6) = 0," +
                    "\r\n\t@RialFixed decimal(20, 6) = 0," +
                    "\r\n\t@NerkhArzRooz decimal(20, 6) = 0," +
                    "\r\n    @LastBuyPrice decimal(18, 6) = 0," +
                    "\r\n    @OrderStockUniqueId uniqueidentifier = NULL" +
                    "\r\n)" +
                    "\r\nAS" +
                    "\r\nSET NOCOUNT ON" +
                    "\r\nDECLARE @GSaleFactorDetailID uniqueidentifier" +
                    "\r\nSET @GSaleFactorDetailID = NEWID()" +
                    "\r\nINSERT INTO [SaleFactorDetail] (" +
                    "\r\n    [GSaleFactorDetailID]," +
                    "\r\n    [GSaleFactorMasterID]," +
                    "\r\n    [UniqueId]," +
                    "\r\n    [OrderStockUniqueId]," +
                    "\r\n    [RowId]," +
                    "\r\n    [GKalaID]," +
                    "\r\n    [Quantity]," +
                    "\r\n    [UnitPrice]," +
                    "\r\n    [GKalaSecUnitID]," +
                    "\r\n    [SecUnitQuantity]," +
                    "\r\n    [SecUnitPrice]," +
                    "\r\n    [OtherCostPrice]," +
                    "\r\n    [OtherCost]," +
                    "\r\n    [Discount]," +
                    "\r\n    [OtherCost_Koli]," +
                    "\r\n    [Discount_Koli]," +
                    "\r\n    [OtherCost_Koli2]," +
                    "\r\n    [Discount_Koli2]," +
                    "\r\n    [SefareshNo]," +
                    "\r\n    [RadyabiNo]," +
                    "\r\n    [GCompanyID]," +
                    "\r\n    [Descript]," +
                    "\r\n    [SaleType]," +
                    "\r\n    [GAwardKalaID]," +
                    "\r\n    [AwardAmount]," +
                    "\r\n    [CanChangeUnitPrice]," +
                    "\r\n    [CurrencyPrice]," +
                    "\r\n    [OFFPercent]," +
                    "\r\n    [OrginalUnitPrice]," +
                    "\r\n    [GInvId]," +
                    "\r\n    [GOrderStockID]," +
                    "\r\n    [SumCurrencyPrice]," +
                    "\r\n    [BrokerId]," +
                    "\r\n    [PishDaryaftPrice]," +
                    "\r\n    [CanChangeAward]," +
                    "\r\n    [CanChangeDiscount]," +
                    "\r\n    [FromSerial]," +
                    "\r\n\t[ToSerial]," +
                    "\r\n    [SaleContractId]," +
                    "\r\n\t[SaleContractPercent]," +
                    "\r\n\t[SaleContractPrice]," +
                    "\r\n\t[GOperatorId]," +
                    "\r\n    [EstelamNo]," +
                    "\r\n\t[EstelamDate]," +
                    "\r\n\t[EstelamAnswerDate]," +
                    "\r\n\t[GCurrencyTypeID]," +
                    "\r\n\t[CurrencyRate]," +
                    "\r\n    [GAttributeDetailID]," +
                    "\r\n    [SaleFactorDetailStatusCode]," +
                    "\r\n    [OkBy]," +
                    "\r\n    [OkDate]," +
                    "\r\n    [OkDesc]," +
                    "\r\n    [ReasonOkNokDesc]," +
                    "\r\n    [FaniExpireDate]," +
                    "\r\n    [MaliExpireDate]," +
                    "\r\n    [MohlatTahvilDate]," +
                    "\r\n    [MainTahvilDate]," +
                    "\r\n    [PenaltyPercent]," +
                    "\r\n    [PenaltyPrice]," +
                    "\r\n    [ExtFld1]," +
                    "\r\n    [ExtFld2]," +
                    "\r\n    [ExtFld3]," +
                    "\r\n    [AyarPrice]," +
                    "\r\n\t[RialPrice]," +
                    "\r\n\t[Sepordeh10]," +
                    "\r\n\t[TadilJahani]," +
                    "\r\n\t[Fixed]," +
                    "\r\n\t[RialFixed]," +
                    "\r\n\t[NerkhArzRooz]," +
                    "\r\n    [LastBuyPrice]" +
                    "\r\n) VALUES (" +
                    "\r\n    @GSaleFactorDetailID," +
                    "\r\n    @GSaleFactorMasterID," +
                    "\r\n    @UniqueId," +
                    "\r\n    @OrderStockUniqueId," +
                    "\r\n    @RowId," +
                    "\r\n    @GKalaID," +
                    "\r\n    @Quantity," +
                    "\r\n    @UnitPrice," +
                    "\r\n    @GKalaSecUnitID," +
                    "\r\n    @SecUnitQuantity," +
                    "\r\n    @SecUnitPrice," +
                    "\r\n    @OtherCostPrice," +
                    "\r\n    @OtherCost," +
                    "\r\n    @Discount," +
                    "\r\n    @OtherCost_Koli," +
                    "\r\n    @Discount_Koli," +
                    "\r\n    @OtherCost_Koli2," +
                    "\r\n    @Discount_Koli2," +
                    "\r\n    @SefareshNo," +
                    "\r\n    @RadyabiNo," +
                    "\r\n    @GCompanyID," +
                    "\r\n    @Descript," +
                    "\r\n    @SaleType," +
                    "\r\n    @GAwardKalaID," +
                    "\r\n    @AwardAmount," +
                    "\r\n    @CanChangeUnitPrice," +
                    "\r\n    @CurrencyPrice," +
                    "\r\n    @OFFPercent," +
                    "\r\n    @OrginalUnitPrice," +
                    "\r\n    @GInvId," +
                    "\r\n    @GOrderStockID," +
                    "\r\n    @SumCurrencyPrice," +
                    "\r\n    @BrokerId," +
                    "\r\n    @PishDaryaftPrice," +
                    "\r\n    @CanChangeAward," +
                    "\r\n    @CanChangeDiscount," +
                    "\r\n    @FromSerial," +
                    "\r\n\t@ToSerial," +
                    "\r\n    @SaleContractId," +
                    "\r\n\t@SaleContractPercent," +
                    "\r\n\t@SaleContractPrice," +
                    "\r\n\t@GOperatorId," +
                    "\r\n    @EstelamNo," +
                    "\r\n\t@EstelamDate," +
                    "\r\n\t@EstelamAnswerDate," +
                    "\r\n\t@GCurrencyTypeID," +
                    "\r\n\t@CurrencyRate," +
                    "\r\n    @GAttributeDetailID," +
                    "\r\n    @SaleFactorDetailStatusCode," +
                    "\r\n    @OkBy," +
                    "\r\n    @OkDate," +
                    "\r\n    @OkDesc," +
                    "\r\n    @ReasonOkNokDesc," +
                    "\r\n    @FaniExpireDate," +
                    "\r\n    @MaliExpireDate," +
                    "\r\n    @MohlatTahvilDate," +
                    "\r\n    @MainTahvilDate," +
                    "\r\n    @PenaltyPercent," +
                    "\r\n    @PenaltyPrice," +
                    "\r\n    @ExtFld1," +
                    "\r\n    @ExtFld2," +
                    "\r\n    @ExtFld3," +
                    "\r\n    @AyarPrice," +
                    "\r\n\t@RialPrice," +
                    "\r\n\t@Sepordeh10," +
                    "\r\n\t@TadilJahani," +
                    "\r\n\t@Fixed," +
                    "\r\n\t@RialFixed," +
                    "\r\n\t@NerkhArzRooz," +
                    "\r\n    @LastBuyPrice" +
                    "\r\n)" +
                    "\r\nSELECT @GSaleFactorDetailID AS GSaleFactorDetailID";
            // The column list and the VALUES list pair up by position, not by name, so
            // OrderStockUniqueId sits fourth in both even though it is the last parameter. A new
            // column must go in at the same position in both lists and also be added as a
            // parameter. Parameters without a default, such as @GKalaID, @Quantity and @GInvId,
            // must be passed by every caller, or the call fails.
            ExecuteCommand(Comm);

            // CREATE followed by the identical ALTER below leaves the view with this body whether
            // or not it existed before.
            Comm = "CREATE VIEW [dbo].[View_AllFactures]" +
                    "\r\nAS" +
                    "\r\nSELECT  SF.GSaleFactorMasterID, SF.SaleFactorNo, SF.SaleFactorDate, SF.AtfNo, SF.GCustomerID, SF.CustNo, SF.CustName, SF.Address, SF.Phone, SF.Mobile, SF.FaxNo," +
                        "\r\n    SF.EshterakNo, SF.CompanyName, SF.EconomNo, SF.RegistNo, SF.PostCode, SF.CityNameFarsi, SF.ProvinceName, KL.GroupCode, KL.GroupName, KL.KalaNo, KL.KalaName, KL.vahed1," +
                        "\r\n    KL.barCode, KL.SCALE, SFD.Quantity, SFD.UnitPrice, SFD.Discount, SFD.OtherCostPrice, SFD.OtherCost, SFD.Discount_Koli, SFD.OtherCost_Koli, SFD.Discount_Koli2, SFD.OtherCost_Koli2" +
                    "\r\nFROM   dbo.View_SaleFactorMaster AS SF INNER JOIN" +
                        "\r\n    dbo.SaleFactorDetail AS SFD ON SF.GSaleFactorMasterID = SFD.GSaleFactorMasterID INNER JOIN" +
                        "\r\n    dbo.View_KalaService AS KL ON SFD.GKalaID = KL.GKalaID";
            ExecuteCommand(Comm);
            Comm = "ALTER VIEW [dbo].[View_AllFactures]" +
                   "\r\nAS" +
                   "\r\nSELECT  SF.GSaleFactorMasterID, SF.SaleFactorNo, SF.SaleFactorDate, SF.AtfNo, SF.GCustomerID, SF.CustNo, SF.CustName, SF.Address, SF.Phone, SF.Mobile, SF.FaxNo," +
                       "\r\n    SF.EshterakNo, SF.CompanyName, SF.EconomNo, SF.RegistNo, SF.PostCode, SF.CityNameFarsi, SF.ProvinceName, KL.GroupCode, KL.GroupName, KL.KalaNo, KL.KalaName, KL.vahed1," +
                       "\r\n    KL.barCode, KL.SCALE, SFD.Quantity, SFD.UnitPrice, SFD.Discount, SFD.OtherCostPrice, SFD.OtherCost, SFD.Discount_Koli, SFD.OtherCost_Koli, SFD.Discount_Koli2, SFD.OtherCost_Koli2" +
                    "\r\nFROM   dbo.View_SaleFactorMaster AS SF INNER JOIN" +
                       "\r\n    dbo.SaleFactorDetail AS SFD ON SF.GSaleFactorMasterID = SFD.GSaleFactorMasterID INNER JOIN" +
                       "\r\n    dbo.View_KalaService AS KL ON SFD.GKalaID = KL.GKalaID";
            // Returns one row per detail line, joined with its header from View_SaleFactorMaster
            // and its item from View_KalaService. Lines without a match in either are left out.
            // usp_SaleReportByKalaGroup reads SaleFactorDate, GroupCode, GroupName, CustNo,
            // CustName, Quantity and UnitPrice from this view.
            ExecuteCommand(Comm);
            // Builds a cross-tab of sales amounts (Quantity * UnitPrice) per customer, with one
            // column per item group sold in the date range. The group names are wrapped with
            // QUOTENAME, so a name containing spaces or brackets still forms a valid column. The
            // dates are compared as nvarchar(10) text, so BETWEEN gives date order only when every
            // date has the same fixed-width format. If nothing was sold in the range, @columns
            // stays empty and an empty result with only the customer columns is returned.
            Comm = "CREATE PROCEDURE [dbo].[usp_SaleReportByKalaGroup]" +
                    "\r\n(" +
                    "\r\n    @FromDate NVARCHAR(10)," +
                    "\r\n    @ToDate\t  NVARCHAR(10)" +
                    "\r\n)" +
                    "\r\nAS" +
                    "\r\nDECLARE" +
                    "\r\n    @columns NVARCHAR(MAX) = ''," +
                    "\r\n    @sql\t NVARCHAR(MAX) = '';" +
                    "\r\n-- select the category names" +
                    "\r\nSELECT" +
                    "\r\n    @columns += QUOTENAME(GroupName) + ','" +
                    "\r\nFROM" +
                    "\r\n    KalaGroup INNER JOIN (SELECT DISTINCT GroupCode FROM View_AllFactures WHERE SaleFactorDate BETWEEN @FromDate AND @ToDate) AS SFF" +
                    "\r\n\t\tON KalaGroup.GroupCode = SFF.GroupCode" +
                    "\r\nORDER BY" +
                    "\r\n    GroupName;" +
                    "\r\n-- remove the Last comma" +
                    "\r\nIF @columns = '' BEGIN SELECT CustNo, CustName FROM View_AllFactures WHERE 1 = 0; RETURN; END" +
                    "\r\nSET @columns = LEFT(@columns, LEN(@columns) - 1);" +
                    "\r\n-- construct dynamic SQL" +
                    "\r\nSET @sql ='" +
                    "\r\nSELECT * FROM" +
                    "\r\n(" +
                    "\r\n    SELECT" +
                    "\r\n\t\tCustNo," +
                    "\r\n\t\tCustName," +
                    "\r\n        GroupName," +
                    "\r\n\t\tQuantity * UnitPrice AS QfPrice" +
                    "\r\n    FROM" +
                    "\r\n        View_AllFactures WHERE SaleFactorDate BETWEEN @FromDate AND @ToDate" +
                    "\r\n) t" +
                    "\r\nPIVOT(" +
                    "\r\n    SUM(QfPrice)" +
                    "\r\n    FOR GroupName IN ('+ @columns +')" +
                    "\r\n) AS pivot_table;';" +
                    "\r\n --Print @sql" +
                    "\r\n-- execute the dynamic SQL" +
                    "\r\nEXECUTE sp_executesql @sql, N'@FromDate NVARCHAR(10), @ToDate NVARCHAR(10)', @FromDate, @ToDate;";

            // Only the column list is pasted into the dynamic SQL; the two dates reach
            // sp_executesql as parameters. PIVOT groups by the columns of t it does not use,
            // CustNo and CustName, so each customer gets one row, and a group that customer did
            // not buy shows NULL. Example: lines of 2 × 50 and 1 × 30 in group A give 130 under
            // [A].
            ExecuteCommand(Comm);

            // Lists a customer's purchases of one item on other invoices dated on or before
            // @SaleFactorDate, newest first. SumPrice is Quantity * UnitPrice, minus the three
            // discount columns, plus the three other-cost columns. Example: 2 × 100 with discounts
            // 10, 0 and 5 and other costs 3, 0 and 0 gives 200 - 15 + 3 = 188.
            Comm = "CREATE PROCEDURE [dbo].[usp_LastCustomerBuySelect]" +
                    "\r\n(" +
                    "\r\n\t@GCustomerID uniqueidentifier," +
                    "\r\n\t@GKalaID uniqueidentifier," +
                    "\r\n\t@GSaleFactorMasterID uniqueidentifier," +
                    "\r\n\t@SaleFactorDate nvarchar(10)" +
                    "\r\n)" +
                    "\r\nAS" +
                    "\r\nSELECT SF.SaleFactorDate, SFD.Quantity, SFD.UnitPrice, SFD.Discount + SFD.Discount_Koli + SFD.Discount_Koli2 AS Discount," +
                        "\r\n    SFD.OtherCost + SFD.OtherCost_Koli + SFD.OtherCost_Koli2 AS OtherCost," +
                        "\r\n    (SFD.Quantity * SFD.UnitPrice) - SFD.Discount - SFD.Discount_Koli - SFD.Discount_Koli2 + SFD.OtherCost + SFD.OtherCost_Koli + SFD.OtherCost_Koli2 AS SumPrice" +
                    "\r\nFROM  dbo.View_SaleFactorMaster AS SF INNER JOIN dbo.SaleFactorDetail AS SFD ON SF.GSaleFactorMasterID = SFD.GSaleFactorMasterID" +
                    "\r\nWHERE SF.GCustomerID = @GCustomerID AND SFD.GKalaID = @GKalaID AND SF.SaleFactorDate <= @SaleFactorDate" +
                    "\r\n\tAND SF.GSaleFactorMasterID <> @GSaleFactorMasterID" +
                    "\r\nORDER BY SF.SaleFactorDate DESC";

            ExecuteCommand(Comm);

            // Same query as above, with OtherCostPrice added between Discount and OtherCost. The
            // invoice given in @GSaleFactorMasterID never appears in its own result. The dates are
            // compared as nvarchar text, so SaleFactorDate <= @SaleFactorDate follows text order.
            Comm = "ALTER PROCEDURE [dbo].[usp_LastCustomerBuySelect]" +
                    "\r\n(" +
                    "\r\n\t@GCustomerID uniqueidentifier," +
                    "\r\n\t@GKalaID uniqueidentifier," +
                    "\r\n\t@GSaleFactorMasterID uniqueidentifier," +
                    "\r\n\t@SaleFactorDate nvarchar(10)" +
                    "\r\n)" +
                    "\r\nAS" +
                    "\r\nSELECT SF.SaleFactorDate, SFD.Quantity, SFD.UnitPrice, SFD.Discount + SFD.Discount_Koli + SFD.Discount_Koli2 AS Discount," +
                        "\r\n    SFD.OtherCostPrice, SFD.OtherCost + SFD.OtherCost_Koli + SFD.OtherCost_Koli2 AS OtherCost," +
                        "\r\n    (SFD.Quantity * SFD.UnitPrice) - SFD.Discount - SFD.Discount_Koli - SFD.Discount_Koli2 + SFD.OtherCost + SFD.OtherCost_Koli + SFD.OtherCost_Koli2 AS SumPrice" +
                    "\r\nFROM  dbo.View_SaleFactorMaster AS SF INNER JOIN dbo.SaleFactorDetail AS SFD ON SF.GSaleFactorMasterID = SFD.GSaleFactorMasterID" +
                    "\r\nWHERE SF.GCustomerID = @GCustomerID AND SFD.GKalaID = @GKalaID AND SF.SaleFactorDate <= @SaleFactorDate" +
                    "\r\n\tAND SF.GSaleFactorMasterID <> @GSaleFactorMasterID" +
                    "\r\nORDER BY SF.SaleFactorDate DESC";

            ExecuteCommand(Comm);
        }
    }
}
