/*
 * Upgrades the SanadKala stock-entry table in place by sending a fixed series of T-SQL statements,
 * one string at a time, through ExecuteCommand. The steps run in this order: make the GSanadKalaID
 * values unique; rebuild the primary key and indexes; widen the quantity columns; add and fill
 * TotalPrice; add the cost-breakdown columns; install date-checking triggers; redefine
 * View_SanadKala; and create the rounding-correction procedures. The order matters because each
 * step depends on earlier ones. The triggers and the view name the price columns, so those columns
 * must already exist. usp_SanadKalaFix10R reads the view, so the view must already expose
 * TotalPrice and its split into in and out values. The only state the steps share is the strSql
 * variable, which each step overwrites before the next call.
 */
namespace Dorsanex.Data
{
   public partial class FixTables
   {
      /// <summary>
      /// Each step reuses strSql and calls ExecuteCommand once. The SQL defines one CREATE or ALTER
      /// of a trigger, view or procedure per string, because T-SQL requires such a statement to
      /// stand alone at the start of its batch.
      /// </summary>
      private void View_SanadKala()
      {
         // Gives a fresh NEWID() to every row whose GSanadKalaID is shared with another row, so no
         // two rows keep the same value. This must run first: the update trigger,
         // usp_SanadKalaUpdateZero and usp_SanadKalaFix10R all match rows by GSanadKalaID, and a
         // duplicate would make one logical row update several physical ones. Every member of a
         // duplicate group is re-keyed, not just the extras, so none of them keeps its old value.
         string strSql = @"UPDATE SanadKala SET GSanadKalaID = NEWID()
WHERE GSanadKalaID IN (
						SELECT GSanadKalaID
						FROM SanadKala
						GROUP BY GSanadKalaID
						HAVING COUNT(*) > 1)";
         ExecuteCommand(strSql);
         // Drops the existing primary key so the table can be re-keyed under the name PK_SndKala.
         // The new key is a clustered key on the integer SanadKalaID rather than on any of the
         // G-prefixed columns.
         strSql = @"ALTER TABLE dbo.SanadKala DROP CONSTRAINT PK_SanadKala";
         ExecuteCommand(strSql);
         // The clustered key makes SanadKalaID the physical order of the table. IGNORE_DUP_KEY =
         // OFF makes any insert that repeats a SanadKalaID fail outright rather than being
         // silently skipped.
         strSql = @"ALTER TABLE dbo.SanadKala ADD CONSTRAINT
	PK_SndKala PRIMARY KEY CLUSTERED
	(
	 SanadKalaID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
         ExecuteCommand(strSql);

         // Removes the KalaID, InvID and OperID columns. From here on, every join and filter in
         // the view, triggers and procedures uses the G-prefixed uniqueidentifier columns instead.
         strSql = @"ALTER TABLE dbo.SanadKala DROP COLUMN KalaID, InvID, OperID";
         ExecuteCommand(strSql);

         // Indexes the (GKalaID, GInvID) pair. Both correction procedures group and filter stock
         // rows by this pair, and every view branch joins on these two columns.
         strSql = @"CREATE NONCLUSTERED INDEX IX_SanadKala_InvKala ON dbo.SanadKala
	(
	GKalaID,
	GInvID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
         ExecuteCommand(strSql);
         // GOperID is the column every branch of View_SanadKala uses to join a stock row to its
         // operation header table, so an index on it serves each of those joins.
         strSql = @"CREATE NONCLUSTERED INDEX IX_SanadKala_Oper ON dbo.SanadKala
	(
	GOperID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
         ExecuteCommand(strSql);

         // Sets the primary and secondary-unit quantities to decimal(20, 8), which holds eight
         // fractional digits. The same decimal(20, 8) type is used for @Varede and @Sadere inside
         // usp_SanadKalaUpdateZero.
         strSql = @"ALTER TABLE SanadKala ALTER COLUMN Varede decimal(20, 8)
ALTER TABLE SanadKala ALTER COLUMN SecUnitVarede decimal(20, 8)
ALTER TABLE SanadKala ALTER COLUMN Sadere decimal(20, 8)
ALTER TABLE SanadKala ALTER COLUMN SecUnitSadere decimal(20, 8)";
         ExecuteCommand(strSql);

         // The NOT NULL column with a default of 0 lets existing rows get a value immediately. The
         // two updates below then fill in real totals, and they treat a 0 as "not yet computed".
         strSql = @"ALTER TABLE dbo.SanadKala ADD TotalPrice decimal(25, 8) NOT NULL CONSTRAINT DF_SanadKala_TotalPrice DEFAULT 0";
         ExecuteCommand(strSql);
         
         // Computes TotalPrice as UnitPrice times the moved quantity plus OtherCost, for rows with
         // a full 10-character date. Only one of Varede and Sadere is expected to be non-zero, so
         // their sum is the moved quantity. Rows with a non-zero OtherCost are recomputed even if
         // they already have a total. For example, UnitPrice 1500, Varede 3, Sadere 0 and
         // OtherCost 200 give 1500 * 3 + 200 = 4700.
         strSql = @"UPDATE SanadKala SET TotalPrice = UnitPrice * (Varede + Sadere) + OtherCost WHERE (TotalPrice = 0 OR OtherCost <> 0) AND LEN(OperDate) = 10";
         ExecuteCommand(strSql);
         
         // Handles the OperKind 132 rows, which have an empty OperDate and so are skipped by the
         // previous update. Only rows still at 0 are filled.
         strSql = @"UPDATE SanadKala SET TotalPrice = UnitPrice * (Varede + Sadere) + OtherCost WHERE TotalPrice = 0 AND LEN(OperDate) = 0 AND OperKind = 132";
         ExecuteCommand(strSql);

         // Rounds every total to a whole number. The third argument 0 to ROUND means round rather
         // than truncate, so 4700.6 becomes 4701 and 4700.4 becomes 4700. Rounding first means the
         // narrowing to decimal(25, 0) below has no fractional part left to lose.
         strSql = @"UPDATE SanadKala SET TotalPrice = ROUND(TotalPrice, 0, 0)";
         ExecuteCommand(strSql);

         // From here on TotalPrice holds whole amounts only. Every value written to it later is
         // therefore stored without a fraction, including the corrections made by the procedures.
         strSql = @"ALTER TABLE dbo.SanadKala ALTER COLUMN TotalPrice decimal(25, 0) NOT NULL";
         ExecuteCommand(strSql);

         // Adds four whole-number cost-breakdown columns, all defaulting to 0. The triggers, the
         // view and the procedures only copy or expose these columns; nothing in this upgrade
         // computes their values.
         strSql = @"ALTER TABLE dbo.SanadKala ADD
	DirectPaymentPrice decimal(25, 0) NOT NULL CONSTRAINT DF_SanadKala_DPP DEFAULT 0,
	OverHeadPrice decimal(25, 0) NOT NULL CONSTRAINT DF_SanadKala_OHP DEFAULT 0,
	SumKalaPrice decimal(25, 0) NOT NULL CONSTRAINT DF_SanadKala_SKP DEFAULT 0,
	SumOtherPrice decimal(25, 0) NOT NULL CONSTRAINT DF_SanadKala_SOP DEFAULT 0";
         ExecuteCommand(strSql);

         // Because this is an INSTEAD OF trigger, the table insert never happens on its own; the
         // trigger's own INSERT ... SELECT FROM inserted is the only write. A single invalid row
         // anywhere in the batch makes the EXISTS true, and the whole statement is rejected. Dates
         // are checked as fixed-position text: the year is in characters 1–4, the month in 6–7 and
         // the day in 9–10. The checks compare these as strings, so '09' < '10' holds. OperKind
         // 132 rows are checked the other way round: their OperDate must be empty.
         strSql = @"CREATE TRIGGER [dbo].[BadSanadKalaDateForInsert]
ON [dbo].[SanadKala]
INSTEAD OF INSERT
AS
BEGIN
   IF EXISTS(
			      SELECT 1
			      FROM inserted
			      WHERE (OperKind <> 132
					AND (LEN(OperDate) <> 10
						 OR SUBSTRING(OperDate, 1, 4) <> FinancialYear
						 OR SUBSTRING(OperDate, 6, 2) < '01'
						 OR SUBSTRING(OperDate, 6, 2) > '12'
						 OR SUBSTRING(OperDate, 9, 2) < '01'
						 OR (SUBSTRING(OperDate, 6, 2) < '07' AND SUBSTRING(OperDate, 9, 2) > '31')
						 OR (SUBSTRING(OperDate, 6, 2) BETWEEN '07' AND '11' AND SUBSTRING(OperDate, 9, 2) > '30')
						 OR (SUBSTRING(OperDate, 6, 2) = '12' AND (FinancialYear + 1) % 4 = 0 AND SUBSTRING(OperDate, 9, 2) > '30')
						 OR (SUBSTRING(OperDate, 6, 2) = '12' AND (FinancialYear + 1) % 4 <> 0 AND SUBSTRING(OperDate, 9, 2) > '29')))
					OR (OperKind = 132 AND LEN(OperDate) > 0)
		   )
   BEGIN
      RAISERROR (N'تاریخ وارد شده اشتباه می باشد.', 10, 1)
      ROLLBACK TRANSACTION
   END
   ELSE
   BEGIN
		INSERT INTO [dbo].[SanadKala] (OperDate, OperKind, Varede, Sadere, UnitPrice, OtherCost, FinancialYear, OperNo, RadyabiNo, SefareshNo,
			GSanadKalaID, GCompanyID, GInvID, GKalaID, GOperID, GOperKind, GKalaSecUnitID, SecUnitSadere, SecUnitVarede, IsAward, Descript)
		SELECT OperDate, OperKind, Varede, Sadere, UnitPrice, OtherCost, FinancialYear, OperNo, RadyabiNo, SefareshNo,
			GSanadKalaID, GCompanyID, GInvID, GKalaID, GOperID, GOperKind, GKalaSecUnitID, SecUnitSadere, SecUnitVarede, IsAward, Descript
		FROM inserted
   END
END";
         ExecuteCommand(strSql);

         // Applies the same date checks as the insert trigger. It then rewrites every listed
         // column of each target row from the inserted pseudo-table, matching rows by
         // GSanadKalaID; this is why the first step makes that column unique. The month-12 check
         // adds 1 to FinancialYear and tests divisibility by 4. For FinancialYear 1403, 1404 % 4 =
         // 0, so day 30 is allowed; for 1402, 1403 % 4 = 3, so 29 is the last valid day.
         strSql = @"CREATE TRIGGER [dbo].[BadSanadKalaDateForUpdate]
ON [dbo].[SanadKala]
INSTEAD OF UPDATE
AS
BEGIN
   IF EXISTS(
			      SELECT 1
			      FROM inserted
			      WHERE (OperKind <> 132
					AND (LEN(OperDate) <> 10
						 OR SUBSTRING(OperDate, 1, 4) <> FinancialYear
						 OR SUBSTRING(OperDate, 6, 2) < '01'
						 OR SUBSTRING(OperDate, 6, 2) > '12'
						 OR SUBSTRING(OperDate, 9, 2) < '01'
						 OR (SUBSTRING(OperDate, 6, 2) < '07' AND SUBSTRING(OperDate, 9, 2) > '31')
						 OR (SUBSTRING(OperDate, 6, 2) BETWEEN '07' AND '11' AND SUBSTRING(OperDate, 9, 2) > '30')
						 OR (SUBSTRING(OperDate, 6, 2) = '12' AND (FinancialYear + 1) % 4 = 0 AND SUBSTRING(OperDate, 9, 2) > '30')
						 OR (SUBSTRING(OperDate, 6, 2) = '12' AND (FinancialYear + 1) % 4 <> 0 AND SUBSTRING(OperDate, 9, 2) > '29')))
					OR (OperKind = 132 AND LEN(OperDate) > 0)
		   )
   BEGIN
      RAISERROR(N'تاریخ وارد شده اشتباه می باشد.', 10, 1)
      ROLLBACK TRANSACTION
   END
   ELSE
   BEGIN
    UPDATE [dbo].[SanadKala] SET
		[OperDate] = I.OperDate, [OperKind] = I.OperKind, [Varede] = I.Varede, [Sadere] = I.Sadere, [UnitPrice] = I.UnitPrice, [OtherCost] = I.OtherCost,
		[FinancialYear] = I.FinancialYear, [OperNo] = I.OperNo,[RadyabiNo] = I.RadyabiNo, [SefareshNo] = I.SefareshNo, [GSanadKalaID] = I.GSanadKalaID,
		[GCompanyID] = I.GCompanyID, [GInvID] = I.GInvID, [GKalaID] = I.GKalaID, [GOperID] = I.GOperID, [GOperKind] = I.GOperKind,
		[GKalaSecUnitID] = I.GKalaSecUnitID, [SecUnitSadere] = I.SecUnitSadere, [SecUnitVarede] = I.SecUnitVarede, [IsAward] = I.IsAward, [Descript] = I.Descript
	  FROM inserted AS I INNER JOIN SanadKala ON SanadKala.GSanadKalaID = I.GSanadKalaID
    WHERE SanadKala.GSanadKalaID = I.GSanadKalaID
   END
END";
         ExecuteCommand(strSql);

         // Replaces the insert trigger created above. In this version the year-prefix check is not
         // applied; the month and day checks still use FinancialYear for the month-12 limit. The
         // INSERT column list also gains TotalPrice and the four breakdown columns. Any column
         // left out of this list would get its default rather than the value the caller supplied,
         // because this INSERT is the only write path for new rows.
         strSql = @"ALTER TRIGGER [dbo].[BadSanadKalaDateForInsert]
ON [dbo].[SanadKala]
INSTEAD OF INSERT
AS
BEGIN
   IF EXISTS(
			      SELECT 1
			      FROM inserted --INNER JOIN (SELECT * FROM Jalnovo_Config..Years WHERE DBName = CAST(DB_NAME() AS nvarchar(50))) AS YY ON inserted.FinancialYear = YY.yYear
			      WHERE (OperKind <> 132
					AND (LEN(OperDate) <> 10
						 --OR SUBSTRING(OperDate, 1, 4) <> FinancialYear
						 --OR OperDate < FromDate
						 --OR OperDate > ToDate
						 OR SUBSTRING(OperDate, 6, 2) < '01'
						 OR SUBSTRING(OperDate, 6, 2) > '12'
						 OR SUBSTRING(OperDate, 9, 2) < '01'
						 OR (SUBSTRING(OperDate, 6, 2) < '07' AND SUBSTRING(OperDate, 9, 2) > '31')
						 OR (SUBSTRING(OperDate, 6, 2) BETWEEN '07' AND '11' AND SUBSTRING(OperDate, 9, 2) > '30')
						 OR (SUBSTRING(OperDate, 6, 2) = '12' AND (FinancialYear + 1) % 4 = 0 AND SUBSTRING(OperDate, 9, 2) > '30')
						 OR (SUBSTRING(OperDate, 6, 2) = '12' AND (FinancialYear + 1) % 4 <> 0 AND SUBSTRING(OperDate, 9, 2) > '29')))
					OR (OperKind = 132 AND LEN(OperDate) > 0)
		   )
   BEGIN
      RAISERROR (N'تاریخ وارد شده اشتباه می باشد.', 10, 1)
      ROLLBACK TRANSACTION
   END
   ELSE
   BEGIN
		INSERT INTO [dbo].[SanadKala] (OperDate, OperKind, Varede, Sadere, UnitPrice, OtherCost, FinancialYear, OperNo, RadyabiNo, SefareshNo,
			GSanadKalaID, GCompanyID, GInvID, GKalaID, GOperID, GOperKind, GKalaSecUnitID, SecUnitSadere, SecUnitVarede, IsAward, Descript, TotalPrice,
            DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice)
		SELECT OperDate, OperKind, Varede, Sadere, UnitPrice, OtherCost, FinancialYear, OperNo, RadyabiNo, SefareshNo,
			GSanadKalaID, GCompanyID, GInvID, GKalaID, GOperID, GOperKind, GKalaSecUnitID, SecUnitSadere, SecUnitVarede, IsAward, Descript, TotalPrice,
            DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
		FROM inserted
   END
END";
         ExecuteCommand(strSql);

         // Replaces the update trigger in the same way as the insert trigger. The year-prefix
         // check is not applied, and TotalPrice plus the four breakdown columns are copied from
         // inserted. Without these additions, updates to those columns would be silently ignored,
         // since this trigger performs the only UPDATE.
         strSql = @"ALTER TRIGGER [dbo].[BadSanadKalaDateForUpdate]
ON [dbo].[SanadKala]
INSTEAD OF UPDATE
AS
BEGIN
   IF EXISTS(
			      SELECT 1
			      FROM inserted --INNER JOIN (SELECT * FROM Jalnovo_Config..Years WHERE DBName = CAST(DB_NAME() AS nvarchar(50))) AS YY ON inserted.FinancialYear = YY.yYear
			      WHERE (OperKind <> 132
					AND (LEN(OperDate) <> 10
						 --OR SUBSTRING(OperDate, 1, 4) <> FinancialYear
						 --OR OperDate < FromDate
						 --OR OperDate > ToDate
						 OR SUBSTRING(OperDate, 6, 2) < '01'
						 OR SUBSTRING(OperDate, 6, 2) > '12'
						 OR SUBSTRING(OperDate, 9, 2) < '01'
						 OR (SUBSTRING(OperDate, 6, 2) < '07' AND SUBSTRING(OperDate, 9, 2) > '31')
						 OR (SUBSTRING(OperDate, 6, 2) BETWEEN '07' AND '11' AND SUBSTRING(OperDate, 9, 2) > '30')
						 OR (SUBSTRING(OperDate, 6, 2) = '12' AND (FinancialYear + 1) % 4 = 0 AND SUBSTRING(OperDate, 9, 2) > '30')
						 OR (SUBSTRING(OperDate, 6, 2) = '12' AND (FinancialYear + 1) % 4 <> 0 AND SUBSTRING(OperDate, 9, 2) > '29')))
					OR (OperKind = 132 AND LEN(OperDate) > 0)
		   )
   BEGIN
      RAISERROR(N'تاریخ وارد شده اشتباه می باشد.', 10, 1)
      ROLLBACK TRANSACTION
   END
   ELSE
   BEGIN
    UPDATE [dbo].[SanadKala] SET
		[OperDate] = I.OperDate, [OperKind] = I.OperKind, [Varede] = I.Varede, [Sadere] = I.Sadere, [UnitPrice] = I.UnitPrice, [OtherCost] = I.OtherCost,
		[FinancialYear] = I.FinancialYear, [OperNo] = I.OperNo,[RadyabiNo] = I.RadyabiNo, [SefareshNo] = I.SefareshNo, [GSanadKalaID] = I.GSanadKalaID,
		[GCompanyID] = I.GCompanyID, [GInvID] = I.GInvID, [GKalaID] = I.GKalaID, [GOperID] = I.GOperID, [GOperKind] = I.GOperKind, [GKalaSecUnitID] = I.GKalaSecUnitID,
		[SecUnitSadere] = I.SecUnitSadere, [SecUnitVarede] = I.SecUnitVarede, [IsAward] = I.IsAward, [Descript] = I.Descript, [TotalPrice] = I.TotalPrice,
        [DirectPaymentPrice] = I.DirectPaymentPrice, [OverHeadPrice] = I.OverHeadPrice, [SumKalaPrice] = I.SumKalaPrice, [SumOtherPrice] = I.SumOtherPrice
	  FROM inserted AS I INNER JOIN SanadKala ON SanadKala.GSanadKalaID = I.GSanadKalaID
    WHERE SanadKala.GSanadKalaID = I.GSanadKalaID
   END
END";
         ExecuteCommand(strSql);

         strSql = @"ALTER VIEW [dbo].[View_SanadKala]
AS
SELECT  N'موجودی اول دوره' AS OperName, SndKla.OperDate, SndKla.Varede, SndKla.Sadere, SndKla.Varede * Scale AS VaredeScale, SndKla.Sadere * Scale AS SadereScale,
        SndKla.UnitPrice, SndKla.TotalPrice AS VaredePrice, 0 AS SaderePrice, '' AS OperNo, ISNULL(SndKla.RadyabiNo, '') AS RadyabiNo,
		ISNULL(SndKla.SefareshNo, '') AS SefareshNo, SndKla.FinancialYear, SndKla.GInvID, SndKla.GKalaID, SndKla.OperKind, SndKla.GOperID, SndKla.SanadKalaID,
		SndKla.GSanadKalaID, SndKla.OtherCost, '' AS AtfNo, '' AS TafzilName, 0 AS OperKindCode, 0 AS FILO, SndKla.GKalaSecUnitID, Su.SecUnitName,
        SndKla.SecUnitVarede, SndKla.SecUnitSadere, '' AS OperKindName, '' AS StockOperKindCode , '' AS OperDesc, '' AS OperNo2, IsAward, GGroupID,
        ISNULL(Descript, '') AS Descript, SndKla.TotalPrice, DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM  dbo.SanadKala AS SndKla INNER JOIN
        dbo.tblKala ON SndKla.GKalaID = dbo.tblKala.GKalaID INNER JOIN
        dbo.tblInv ON SndKla.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS Su ON SndKla.GKalaSecUnitID = Su.GSecUnitID
WHERE SndKla.OperKind = 132
UNION ALL
SELECT  dbo.OperKind.Title AS OperName, SndKla.OperDate, SndKla.Varede, SndKla.Sadere, SndKla.Varede * Scale AS VaredeScale,
        SndKla.Sadere * Scale AS SadereScale, SndKla.UnitPrice, CASE SndKla.Varede WHEN 0 THEN 0 ELSE SndKla.TotalPrice END AS VaredePrice,
        CASE SndKla.Sadere WHEN 0 THEN 0 ELSE SndKla.TotalPrice END AS SaderePrice, dbo.tblReceiptStock.ReceiptStockNo AS OperNo,
        ISNULL(SndKla.RadyabiNo, '') AS RadyabiNo, ISNULL(SndKla.SefareshNo, '') AS SefareshNo, SndKla.FinancialYear,
        SndKla.GInvID, SndKla.GKalaID, SndKla.OperKind, SndKla.GOperID, SndKla.SanadKalaID, SndKla.GSanadKalaID, SndKla.OtherCost,
		dbo.tblReceiptStock.AtfNo, dbo.tblSubDetailGroup.SubDetailName AS TafzilName, dbo.tblReceiptStock.ReciveKindCode, 1 AS FILO,
		SndKla.GKalaSecUnitID, Sec1.SecUnitName, SndKla.SecUnitVarede, SndKla.SecUnitSadere, dbo.StockReciveKind.ReciveKindName
        AS OperKindName, dbo.StockReciveKind.ReciveKindCode AS StockOperKindCode, dbo.tblReceiptStock.ReceiptStockDesc AS OperDesc,
        ISNULL(dbo.SaleReturnFactorMaster.SaleReturnFactorNo, '') AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript,
        SndKla.TotalPrice, DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM  dbo.SanadKala AS SndKla INNER JOIN
        dbo.OperKind ON SndKla.OperKind = dbo.OperKind.Code INNER JOIN
        dbo.tblReceiptStock ON SndKla.GOperID = dbo.tblReceiptStock.GReceiptStockID INNER JOIN
        dbo.tblKala AS tblKala_1 ON SndKla.GKalaID = tblKala_1.GKalaID INNER JOIN
        dbo.tblInv AS tblInv_1 ON SndKla.GInvID = tblInv_1.GInvID INNER JOIN
        dbo.tblSubDetailGroup ON dbo.tblReceiptStock.GCustID = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN
        dbo.SaleReturnFactorMaster ON dbo.tblReceiptStock.GReceiptStockID = dbo.SaleReturnFactorMaster.GRecieptStockId LEFT OUTER JOIN
        dbo.StockReciveKind ON dbo.tblReceiptStock.ReciveKindCode = dbo.StockReciveKind.ReciveKindCode LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS Sec1 ON SndKla.GKalaSecUnitID = Sec1.GSecUnitID
WHERE   SndKla.OperKind = 133
UNION ALL
SELECT  DISTINCT OperKind_1.Title AS OperName, SndKla.OperDate, 0 AS Varede, SndKla.Sadere, SndKla.Varede * Scale AS VaredeScale, SndKla.Sadere * Scale AS SadereScale,
		SndKla.UnitPrice, 0 AS VaredePrice, SndKla.TotalPrice AS SaderePrice, Ors.OrderStockNo AS OperNo, ISNULL(SndKla.RadyabiNo, '') AS RadyabiNo,
        ISNULL(SndKla.SefareshNo, '') AS SefareshNo, SndKla.FinancialYear, SndKla.GInvID, SndKla.GKalaID, SndKla.OperKind,
		SndKla.GOperID, SndKla.SanadKalaID, SndKla.GSanadKalaID, SndKla.OtherCost, Ors.OrderStockNo, Sdtl.SubDetailName AS TafzilName,
        Ors.OrderKindCode AS OperKindCode, 17 AS FILO, SndKla.GKalaSecUnitID, Su.SecUnitName, SndKla.SecUnitVarede, SndKla.SecUnitSadere,
		[dbo].[StockOrderKind].OrderKindName AS OperKindName, [dbo].[StockOrderKind].OrderKindCode AS StockOperKindCode , Ors.OrderStockDesc AS OperDesc,
		'' AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript, SndKla.TotalPrice, DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM  dbo.SanadKala AS SndKla INNER JOIN
        dbo.OperKind AS OperKind_1 ON SndKla.OperKind = OperKind_1.Code INNER JOIN
        dbo.tblOrderStock AS Ors ON SndKla.GOperID = Ors.GOrderStockID INNER JOIN
        dbo.tblKala AS tblKala_2 ON SndKla.GKalaID = tblKala_2.GKalaID INNER JOIN
        dbo.tblInv AS tblInv_2 ON SndKla.GInvID = tblInv_2.GInvID INNER JOIN
        dbo.tblSubDetailGroup AS Sdtl ON Ors.GTafzilID = Sdtl.GSubDetailID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS Su ON SndKla.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
        [dbo].[StockOrderKind] ON Ors.OrderKindCode = [dbo].[StockOrderKind].OrderKindCode
WHERE   SndKla.OperKind = 134
UNION ALL
SELECT  N'تعدیل موجودی' AS OperName, SndKla.OperDate, SndKla.Varede, SndKla.Sadere, SndKla.Varede * Scale AS VaredeScale, SndKla.Sadere * Scale AS SadereScale,
        SndKla.UnitPrice, CASE WHEN SndKla.Varede + SndKla.Sadere = 0 THEN SndKla.TotalPrice WHEN SndKla.Varede = 0 THEN 0 ELSE SndKla.TotalPrice END AS VaredePrice,
        CASE SndKla.Sadere WHEN 0 THEN 0 ELSE SndKla.TotalPrice END AS SaderePrice, Sib.StockInventoryBalancingNo AS OperNo, ISNULL(SndKla.RadyabiNo, '') AS RadyabiNo,
        ISNULL(SndKla.SefareshNo, '') AS SefareshNo, SndKla.FinancialYear, SndKla.GInvID, SndKla.GKalaID, SndKla.OperKind, SndKla.GOperID, SndKla.SanadKalaID,
        SndKla.GSanadKalaID, SndKla.OtherCost, Sib.StockInventoryBalancingNo AS AtfNo, '' AS TafzilName, 136 AS OperKindCode,
        CASE WHEN Sadere > 0 THEN 14 ELSE 2 END AS FILO, SndKla.GKalaSecUnitID, Sec3.SecUnitName, SndKla.SecUnitVarede, SndKla.SecUnitSadere,
		CASE WHEN SndKla.Sadere > 0 THEN N'تعدیل کاهشی' ELSE N'تعدیل افزایشی' END AS OperKindName, CASE WHEN SndKla.Varede > 0 THEN '1' ELSE '2' END AS StockOperKindCode,
		'' AS OperDesc, '' AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript, SndKla.TotalPrice, DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM  dbo.SanadKala AS SndKla INNER JOIN
        dbo.StockInventoryBalancing AS Sib ON SndKla.GOperID = Sib.GStockInventoryBalancingID INNER JOIN
        dbo.tblKala AS tblKala_5 ON SndKla.GKalaID = tblKala_5.GKalaID INNER JOIN
        dbo.tblInv AS tblInv_5 ON SndKla.GInvID = tblInv_5.GInvID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS Sec3 ON SndKla.GKalaSecUnitID = Sec3.GSecUnitID
WHERE   SndKla.OperKind = 136
UNION ALL
SELECT  N'کسری/سرک انبارگردانی' AS OperName, SndKla.OperDate, SndKla.Varede, SndKla.Sadere, SndKla.Varede * Scale AS VaredeScale, SndKla.Sadere * Scale AS SadereScale,
        SndKla.UnitPrice, CASE SndKla.Varede WHEN 0 THEN 0 ELSE TotalPrice END AS VaredePrice, CASE SndKla.Sadere WHEN 0 THEN 0 ELSE TotalPrice END AS SaderePrice, dbo.StoreWield.StoreWieldNumber AS OperNo,
		ISNULL(SndKla.RadyabiNo, '') AS RadyabiNo, ISNULL(SndKla.SefareshNo, '') AS SefareshNo, SndKla.FinancialYear, SndKla.GInvID, SndKla.GKalaID, SndKla.OperKind,
		SndKla.GOperID, SndKla.SanadKalaID, SndKla.GSanadKalaID, SndKla.OtherCost, dbo.StoreWield.StoreWieldNumber AS AtfNo, '' AS TafzilName,
		139 AS OperKindCode, CASE WHEN Varede > 0 THEN 3 ELSE 13 END AS FILO, SndKla.GKalaSecUnitID, sec2.SecUnitName, SndKla.SecUnitVarede, SndKla.SecUnitSadere,
        CASE WHEN SndKla.Varede > 0 THEN N'انبارگردانی افزایش' ELSE N'انبارگردانی کاهش' END AS OperKindName,
		CASE WHEN SndKla.Varede > 0 THEN '1' ELSE '2' END AS StockOperKindCode , '' AS OperDesc, '' AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript,
        SndKla.TotalPrice, DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM  dbo.SanadKala AS SndKla INNER JOIN TblKala ON SndKla.GKalaID = TblKala.GKalaID INNER JOIN
        dbo.StoreWield ON SndKla.GOperID = dbo.StoreWield.GStoreWieldID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS sec2 ON SndKla.GKalaSecUnitID = sec2.GSecUnitID
WHERE   SndKla.OperKind = 139
UNION ALL
SELECT  N'انتقال بین انبارها' AS OperName, SndKla.OperDate, SndKla.Varede, SndKla.Sadere, SndKla.Varede * Scale AS VaredeScale, SndKla.Sadere * Scale AS SadereScale,
        SndKla.UnitPrice, CASE SndKla.Varede WHEN 0 THEN 0 ELSE TotalPrice END AS VaredePrice, CASE SndKla.Sadere WHEN 0 THEN 0 ELSE TotalPrice END AS SaderePrice, Tr.TransferNo AS OperNo,
		ISNULL(SndKla.RadyabiNo, '') AS RadyabiNo, ISNULL(SndKla.SefareshNo, '') AS SefareshNo, SndKla.FinancialYear, SndKla.GInvID, SndKla.GKalaID, SndKla.OperKind,
		SndKla.GOperID, SndKla.SanadKalaID, SndKla.GSanadKalaID, SndKla.OtherCost, Tr.AtfNo, '[' + Inv_F.InvName + N'] به [' + Inv_T.InvName + ']' AS TafzilName, 135 AS OperKindCode,
		CASE WHEN Sadere > 0 THEN 11 WHEN Varede > 0 AND InvKalaTypeId = 2 THEN 4 WHEN Varede > 0 AND InvKalaTypeId = 3 THEN 6 WHEN Varede > 0 AND InvKalaTypeId = 1 THEN 8 ELSE 4 END AS FILO,
		SndKla.GKalaSecUnitID, Su.SecUnitName, SndKla.SecUnitVarede, SndKla.SecUnitSadere,
        CASE WHEN SndKla.Varede > 0 THEN N'انتقال بین انبار وارده' ELSE N'انتقال بین انبار صادره' END AS OperKindName,
        CASE WHEN SndKla.Varede > 0 THEN '1' ELSE '2' END AS StockOperKindCode, '' AS OperDesc, '' AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript,
        SndKla.TotalPrice, DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM   dbo.SanadKala AS SndKla INNER JOIN
        dbo.tblTransfer AS Tr ON SndKla.GOperID = Tr.GTransferID INNER JOIN
        dbo.tblKala AS tblKala_4 ON SndKla.GKalaID = tblKala_4.GKalaID INNER JOIN
        dbo.tblInv AS tblInv_4 ON SndKla.GInvID = tblInv_4.GInvID INNER JOIN
        dbo.tblInv AS Inv_T ON Tr.GToInvID = Inv_T.GInvID INNER JOIN
        dbo.tblInv AS Inv_F ON Tr.GFromInvID = Inv_F.GInvID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS Su ON SndKla.GKalaSecUnitID = Su.GSecUnitID
WHERE   SndKla.OperKind = 135
UNION ALL
SELECT  N'مونتاژ و برش' AS OperName, SndKla.OperDate, SndKla.Varede, SndKla.Sadere, SndKla.Varede * Scale AS VaredeScale, SndKla.Sadere * Scale AS SadereScale,
        SndKla.UnitPrice, CASE SndKla.Varede WHEN 0 THEN 0 ELSE TotalPrice END AS VaredePrice, CASE SndKla.Sadere WHEN 0 THEN 0 ELSE TotalPrice END AS SaderePrice,
		Kass.KalaAssemblyNo AS OperNo, ISNULL(SndKla.RadyabiNo, '') AS RadyabiNo, ISNULL(SndKla.SefareshNo, '') AS SefareshNo, SndKla.FinancialYear, SndKla.GInvID,
		SndKla.GKalaID, SndKla.OperKind, SndKla.GOperID, SndKla.SanadKalaID, SndKla.GSanadKalaID, SndKla.OtherCost, Kass.KalaAssemblyAtf AS AtfNo, '' AS TafzilName,
		CASE Kass.IsMontaj WHEN 1 THEN 1 ELSE CASE Kass.IsHamgen WHEN 1 THEN 2 ELSE 11 END END AS OperKindCode,
		CASE WHEN Sadere > 0 THEN 12 WHEN Varede > 0 AND InvKalaTypeId = 3 THEN 5 WHEN Varede > 0 AND InvKalaTypeId = 1 THEN 7 ELSE 5 END AS FILO, SndKla.GKalaSecUnitID,
		Su.SecUnitName, SndKla.SecUnitVarede, SndKla.SecUnitSadere, CASE WHEN SndKla.Varede > 0 THEN N'مونتاژ و برش افزایش' ELSE N'مونتاژ و برش کاهش' END AS OperKindName,
        CASE WHEN SndKla.Varede > 0 THEN '1' ELSE '2' END AS StockOperKindCode, '' AS OperDesc, '' AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript,
        SndKla.TotalPrice, DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM dbo.SanadKala AS SndKla INNER JOIN
        dbo.KalaAssembly AS Kass ON SndKla.GOperID = Kass.GKalaAssemblyID INNER JOIN
        dbo.tblKala AS tblKala_4 ON SndKla.GKalaID = tblKala_4.GKalaID INNER JOIN
        dbo.tblInv AS tblInv_4 ON SndKla.GInvID = tblInv_4.GInvID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS Su ON SndKla.GKalaSecUnitID = Su.GSecUnitID
WHERE   SndKla.OperKind = 140
UNION ALL
SELECT  N'بسته بندی و پک' AS OperName, SndKla.OperDate, SndKla.Varede, SndKla.Sadere, SndKla.Varede * Scale AS VaredeScale, SndKla.Sadere * Scale AS SadereScale,
        SndKla.UnitPrice, CASE SndKla.Varede WHEN 0 THEN 0 ELSE TotalPrice END AS VaredePrice, CASE SndKla.Sadere WHEN 0 THEN 0 ELSE TotalPrice END AS SaderePrice,
		Kass.MontajNo AS OperNo, ISNULL(SndKla.RadyabiNo, '') AS RadyabiNo, ISNULL(SndKla.SefareshNo, '') AS SefareshNo, SndKla.FinancialYear, SndKla.GInvID,
		SndKla.GKalaID, SndKla.OperKind, SndKla.GOperID, SndKla.SanadKalaID, SndKla.GSanadKalaID, SndKla.OtherCost, Kass.MontajAtf AS AtfNo, '' AS TafzilName,
		CASE Kass.IsMontaj WHEN 1 THEN 1 ELSE 11 END AS OperKindCode,
		CASE WHEN Sadere > 0 THEN 12 WHEN Varede > 0 AND InvKalaTypeId = 3 THEN 5 WHEN Varede > 0 AND InvKalaTypeId = 1 THEN 7 ELSE 5 END AS FILO, SndKla.GKalaSecUnitID, Su.SecUnitName,
        SndKla.SecUnitVarede, SndKla.SecUnitSadere, CASE WHEN SndKla.Varede > 0 THEN N'بسته بندی و پک افزایش' ELSE N'بسته بندی و پک کاهش' END AS OperKindName,
        CASE WHEN SndKla.Varede > 0 THEN '1' ELSE '2' END AS StockOperKindCode, '' AS OperDesc, '' AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript, SndKla.TotalPrice,
        DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM dbo.SanadKala AS SndKla INNER JOIN
        dbo.Montaj AS Kass ON SndKla.GOperID = Kass.GMontajID INNER JOIN
        dbo.tblKala AS tblKala_4 ON SndKla.GKalaID = tblKala_4.GKalaID INNER JOIN
        dbo.tblInv AS tblInv_4 ON SndKla.GInvID = tblInv_4.GInvID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS Su ON SndKla.GKalaSecUnitID = Su.GSecUnitID
WHERE   SndKla.OperKind = 141
UNION ALL
SELECT  N'حواله به پیمانکار' AS OperName, SndKla.OperDate, SndKla.Varede, SndKla.Sadere, SndKla.Varede * Scale AS VaredeScale, SndKla.Sadere * Scale AS SadereScale,
        SndKla.UnitPrice, CASE SndKla.Varede WHEN 0 THEN 0 ELSE TotalPrice END AS VaredePrice, CASE SndKla.Sadere WHEN 0 THEN 0 ELSE TotalPrice END AS SaderePrice,
        ShpMc.ShippingToMCNo AS OperNo, ISNULL(SndKla.RadyabiNo, '') AS RadyabiNo, ISNULL(SndKla.SefareshNo, '') AS SefareshNo, SndKla.FinancialYear, SndKla.GInvID,
        SndKla.GKalaID, SndKla.OperKind, SndKla.GOperID, SndKla.SanadKalaID, SndKla.GSanadKalaID, SndKla.OtherCost, ShpMc.ShippingToMCAtf AS AtfNo, ShpMc.CustName AS TafzilName,
		141 AS OperKindCode, CASE WHEN Varede > 0 THEN 6 ELSE 16 END AS FILO, SndKla.GKalaSecUnitID, Su.SecUnitName, SndKla.SecUnitVarede, SndKla.SecUnitSadere,
        N'حواله به پیمانکار' AS OperKindName, '1' AS StockOperKindCode , '' AS OperDesc, '' AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript, SndKla.TotalPrice,
        DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM  dbo.SanadKala AS SndKla INNER JOIN
        dbo.View_ShippingToMC AS ShpMc ON SndKla.GOperID = ShpMc.GShippingToMCID INNER JOIN
        dbo.tblKala AS Kla ON SndKla.GKalaID = Kla.GKalaID INNER JOIN
        dbo.tblInv AS Inv4 ON SndKla.GInvID = Inv4.GInvID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS Su ON SndKla.GKalaSecUnitID = Su.GSecUnitID
WHERE   SndKla.OperKind = 142
UNION ALL
SELECT  N'رسید از پیمانکار' AS OperName, SndKla.OperDate, SndKla.Varede, SndKla.Sadere, SndKla.Varede * Scale AS VaredeScale, SndKla.Sadere * Scale AS SadereScale,
        SndKla.UnitPrice, CASE SndKla.Varede WHEN 0 THEN 0 ELSE TotalPrice END AS VaredePrice, CASE SndKla.Sadere WHEN 0 THEN 0 ELSE TotalPrice END AS SaderePrice,
        rsvMc.ReceiveFromMCNo AS OperNo, ISNULL(SndKla.RadyabiNo, '') AS RadyabiNo, ISNULL(SndKla.SefareshNo, '') AS SefareshNo, SndKla.FinancialYear, SndKla.GInvID,
        SndKla.GKalaID, SndKla.OperKind, SndKla.GOperID, SndKla.SanadKalaID, SndKla.GSanadKalaID, SndKla.OtherCost, rsvMc.ReceiveFromMCAtf AS AtfNo,
		rsvMc.CustName AS TafzilName, 142 AS OperKindCode, CASE WHEN Varede > 0 THEN 7 ELSE 16 END AS FILO, SndKla.GKalaSecUnitID, Su.SecUnitName, SndKla.SecUnitVarede,
		SndKla.SecUnitSadere, N'رسید از پیمانکار' AS OperKindName, '2' AS StockOperKindCode , '' AS OperDesc, '' AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript,
        SndKla.TotalPrice, DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM  dbo.SanadKala AS SndKla INNER JOIN
        dbo.View_ReceiveFromMC AS rsvMc ON SndKla.GOperID = rsvMc.GReceiveFromMCID INNER JOIN
        dbo.tblKala AS Kla ON SndKla.GKalaID = Kla.GKalaID INNER JOIN
        dbo.tblInv AS Inv4 ON SndKla.GInvID = Inv4.GInvID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS Su ON SndKla.GKalaSecUnitID = Su.GSecUnitID
WHERE   SndKla.OperKind = 143
UNION ALL
SELECT  N'فروش داخلی' AS OperName, SndKla.OperDate, SndKla.Varede, SndKla.Sadere, SndKla.Varede * Scale AS VaredeScale, SndKla.Sadere * Scale AS SadereScale,
        SndKla.UnitPrice, CASE SndKla.Varede WHEN 0 THEN 0 ELSE TotalPrice END AS VaredePrice, CASE SndKla.Sadere WHEN 0 THEN 0 ELSE TotalPrice END AS SaderePrice, Ils.InternalSaleNo AS OperNo,
		ISNULL(SndKla.RadyabiNo, '') AS RadyabiNo, ISNULL(SndKla.SefareshNo, '') AS SefareshNo, SndKla.FinancialYear, SndKla.GInvID, SndKla.GKalaID, SndKla.OperKind,
		SndKla.GOperID, SndKla.SanadKalaID, SndKla.GSanadKalaID, SndKla.OtherCost, Ils.AtfNo, '[' + Inv_F.InvName + N'] به [' + Inv_T.InvName + ']' AS TafzilName,
		135 AS OperKindCode, CASE WHEN Varede > 0 THEN 4 ELSE 11 END AS FILO, SndKla.GKalaSecUnitID, Su.SecUnitName, SndKla.SecUnitVarede, SndKla.SecUnitSadere,
        CASE WHEN SndKla.Varede > 0 THEN N'خرید داخلی' ELSE N'فروش داخلی' END AS OperKindName, CASE WHEN SndKla.Varede > 0 THEN '1' ELSE '2' END AS StockOperKindCode,
		'' AS OperDesc, '' AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript, SndKla.TotalPrice, DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM   dbo.SanadKala AS SndKla INNER JOIN
        dbo.InternalSale AS Ils ON SndKla.GOperID = Ils.GInternalSaleId INNER JOIN
        dbo.tblKala AS tblKala_4 ON SndKla.GKalaID = tblKala_4.GKalaID INNER JOIN
        dbo.tblInv AS tblInv_4 ON SndKla.GInvID = tblInv_4.GInvID INNER JOIN
        dbo.tblInv AS Inv_T ON Ils.GToInvID = Inv_T.GInvID INNER JOIN
        dbo.tblInv AS Inv_F ON Ils.GFromInvID = Inv_F.GInvID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS Su ON SndKla.GKalaSecUnitID = Su.GSecUnitID
WHERE   SndKla.OperKind = 144
UNION ALL
SELECT  N'ارسال به انبار پیمانکار' AS OperName, Snkl.OperDate, Snkl.Varede, Snkl.Sadere, Snkl.Varede * Scale AS VaredeScale, Snkl.Sadere * Scale AS SadereScale,
        Snkl.UnitPrice, CASE SnKl.Varede WHEN 0 THEN 0 ELSE TotalPrice END AS VaredePrice, CASE SnKl.Sadere WHEN 0 THEN 0 ELSE TotalPrice END AS SaderePrice,
		Kass.SendKalaToPymankarNo AS OperNo, ISNULL(Snkl.RadyabiNo, '') AS RadyabiNo, ISNULL(Snkl.SefareshNo, '') AS SefareshNo, Snkl.FinancialYear, Snkl.GInvID,
		Snkl.GKalaID, Snkl.OperKind, Snkl.GOperID, Snkl.SanadKalaID, Snkl.GSanadKalaID, Snkl.OtherCost, Kass.AtfNo, '' AS TafzilName,
		CASE WHEN Snkl.Varede > 0 THEN 7 ELSE 17 END AS OperKindCode, CASE WHEN Varede > 0 THEN 7 ELSE 17 END AS FILO, Snkl.GKalaSecUnitID, Su.SecUnitName,
        Snkl.SecUnitVarede, Snkl.SecUnitSadere, CASE WHEN Snkl.Varede > 0 THEN N'ارسال به انبار پیمانکار' ELSE N'ارسال به پیماکار از انبار مواد و کالا' END AS OperKindName,
        CASE WHEN Snkl.Varede > 0 THEN '1' ELSE '2' END AS StockOperKindCode, '' AS OperDesc, '' AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript,
        Snkl.TotalPrice, DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM dbo.SanadKala AS Snkl INNER JOIN
        dbo.SendKalaToPymankar AS Kass ON Snkl.GOperID = Kass.GSendKalaToPymankarID INNER JOIN
        dbo.tblKala AS tblKala_4 ON Snkl.GKalaID = tblKala_4.GKalaID INNER JOIN
        dbo.tblInv AS tblInv_4 ON Snkl.GInvID = tblInv_4.GInvID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS Su ON Snkl.GKalaSecUnitID = Su.GSecUnitID
WHERE   Snkl.OperKind = 147
UNION ALL
SELECT  N'برون سپاری-دریافت از پیمانکار' AS OperName, Snkl.OperDate, Snkl.Varede, Snkl.Sadere, Snkl.Varede * Scale AS VaredeScale, Snkl.Sadere * Scale AS SadereScale,
        Snkl.UnitPrice, CASE SnKl.Varede WHEN 0 THEN 0 ELSE TotalPrice END AS VaredePrice, CASE SnKl.Sadere WHEN 0 THEN 0 ELSE TotalPrice END AS SaderePrice,
		Kass.GetKalaFromPymankarNo AS OperNo, ISNULL(Snkl.RadyabiNo, '') AS RadyabiNo, ISNULL(Snkl.SefareshNo, '') AS SefareshNo, Snkl.FinancialYear,
		Snkl.GInvID, Snkl.GKalaID, Snkl.OperKind, Snkl.GOperID, Snkl.SanadKalaID, Snkl.GSanadKalaID, Snkl.OtherCost, Kass.AtfNo, '' AS TafzilName,
		OperNo AS OperKindCode, CASE WHEN Varede > 0 THEN 8 ELSE 18 END AS FILO, Snkl.GKalaSecUnitID, Su.SecUnitName, Snkl.SecUnitVarede, Snkl.SecUnitSadere,
        CASE WHEN Snkl.Sadere > 0 AND Snkl.OperNo = '18' THEN N'برون سپاری-مواد مصرفی پیمانکار' WHEN Snkl.Sadere > 0 AND Snkl.OperNo = '12' THEN N'برون سپاری-مواد برگشتی پیمانکار' ELSE N'برون سپاری-دریافت از پیمانکار' END AS OperKindName,
        CASE WHEN Snkl.Varede > 0 THEN '1' ELSE '2' END AS StockOperKindCode, '' AS OperDesc, '' AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript, Snkl.TotalPrice,
        DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM dbo.SanadKala AS Snkl INNER JOIN
        dbo.GetKalaFromPymankar AS Kass ON Snkl.GOperID = Kass.GGetKalaFromPymankarID INNER JOIN
        dbo.tblKala AS tblKala_4 ON Snkl.GKalaID = tblKala_4.GKalaID INNER JOIN
        dbo.tblInv AS tblInv_4 ON Snkl.GInvID = tblInv_4.GInvID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS Su ON Snkl.GKalaSecUnitID = Su.GSecUnitID
WHERE   Snkl.OperKind = 148
UNION ALL
SELECT  N'تولید' AS OperName, SndKla.OperDate, SndKla.Varede, SndKla.Sadere, SndKla.Varede * Scale AS VaredeScale, SndKla.Sadere * Scale AS SadereScale,
		SndKla.UnitPrice, CASE SndKla.Varede WHEN 0 THEN 0 ELSE TotalPrice END AS VaredePrice, CASE SndKla.Sadere WHEN 0 THEN 0 ELSE TotalPrice END AS SaderePrice, Pd.ProductionNo AS OperNo,
		ISNULL(SndKla.RadyabiNo, '') AS RadyabiNo, ISNULL(SndKla.SefareshNo, '') AS SefareshNo, SndKla.FinancialYear, SndKla.GInvID, SndKla.GKalaID, SndKla.OperKind,
		SndKla.GOperID, SndKla.SanadKalaID, SndKla.GSanadKalaID, SndKla.OtherCost, Pd.Atf, '' AS TafzilName, ISNULL(tt.OperKindCode, 1) AS OperKindCode,
        CASE WHEN Sadere > 0 THEN 15 WHEN Varede > 0 AND InvKalaTypeId = 3 THEN 5 WHEN Varede > 0 AND InvKalaTypeId = 1 THEN 7 ELSE 5 END AS FILO, SndKla.GKalaSecUnitID,
		sec4.SecUnitName, SndKla.SecUnitVarede, SndKla.SecUnitSadere, CASE WHEN SndKla.Varede > 0 THEN N'تولید افزایش' ELSE N'تولید کاهش' END AS OperKindName,
		CASE WHEN SndKla.Varede > 0 THEN '1' ELSE '2' END AS StockOperKindCode, '' AS OperDesc, '' AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript, SndKla.TotalPrice,
        DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM  dbo.SanadKala AS SndKla INNER JOIN
        dbo.Production AS Pd ON SndKla.GOperID = Pd.GProductionId INNER JOIN
        dbo.tblKala AS tblKala_3 ON SndKla.GKalaID = tblKala_3.GKalaID INNER JOIN
        dbo.tblInv AS tblInv_3 ON SndKla.GInvID = tblInv_3.GInvID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS sec4 ON SndKla.GKalaSecUnitID = sec4.GSecUnitID OUTER APPLY
            (SELECT ProductionLossKindId + 1 AS OperKindCode
                FROM  ProductionLossProduct AS Plp
                WHERE Plp.GProductionId = Pd.GProductionId AND Plp.GKalaId = SndKla.GKalaID AND Plp.Amount = SndKla.Varede AND Plp.GInvID = SndKla.GInvID AND SefareshNo = SndKla.SefareshNo AND RadyabiNo = SndKla.RadyabiNo) AS tt
WHERE   SndKla.OperKind = 150
UNION ALL
SELECT  N'تکمیل محصول' AS OperName, SndKla.OperDate, SndKla.Varede, SndKla.Sadere, SndKla.Varede * Scale AS VaredeScale, SndKla.Sadere * Scale AS SadereScale,
        SndKla.UnitPrice, CASE SndKla.Varede WHEN 0 THEN 0 ELSE TotalPrice END AS VaredePrice, CASE SndKla.Sadere WHEN 0 THEN 0 ELSE TotalPrice END AS SaderePrice,
        dbo.PinpProduct.PinpProductNo AS OperNo, ISNULL(SndKla.RadyabiNo, '') AS RadyabiNo, ISNULL(SndKla.SefareshNo, '') AS SefareshNo, SndKla.FinancialYear,
        SndKla.GInvID, SndKla.GKalaID, SndKla.OperKind, SndKla.GOperID, SndKla.SanadKalaID, SndKla.GSanadKalaID, SndKla.OtherCost, dbo.PinpProduct.AtfNo,
		'' AS TafzilName, tt1.OperKindCode, CASE WHEN Sadere > 0 THEN 16 WHEN Varede > 0 AND InvKalaTypeId = 3 THEN 5 WHEN Varede > 0 AND InvKalaTypeId = 1 THEN 7 ELSE 5 END AS FILO,
		SndKla.GKalaSecUnitID, sec4.SecUnitName, SndKla.SecUnitVarede, SndKla.SecUnitSadere, CASE WHEN SndKla.Varede > 0 THEN N'تکمیل افزایش' ELSE N'تکمیل کاهش' END AS OperKindName,
        CASE WHEN SndKla.Varede > 0 THEN '1' ELSE '2' END AS StockOperKindCode, '' AS OperDesc, '' AS OperNo2, IsAward, GGroupID, ISNULL(Descript, '') AS Descript, SndKla.TotalPrice,
        DirectPaymentPrice, OverHeadPrice, SumKalaPrice, SumOtherPrice
FROM dbo.SanadKala AS SndKla INNER JOIN
        dbo.PinpProduct ON SndKla.GOperID = dbo.PinpProduct.GPinpProductID INNER JOIN
        dbo.tblKala AS tblKala_3 ON SndKla.GKalaID = tblKala_3.GKalaID INNER JOIN
        dbo.tblInv AS tblInv_3 ON SndKla.GInvID = tblInv_3.GInvID LEFT OUTER JOIN
        dbo.tblSecondaryUnits AS sec4 ON SndKla.GKalaSecUnitID = sec4.GSecUnitID OUTER APPLY
            (SELECT CASE ISNULL(MAX(Amount), 0) WHEN 0 THEN 2 ELSE 1 END AS OperKindCode
                FROM  dbo.PinpProduct AS Pnp
                WHERE Pnp.GPinpProductID = SndKla.GOperID AND Pnp.GPinpKalaID = SndKla.GKalaID AND Pnp.GInvID = SndKla.GInvID) AS tt1
WHERE   SndKla.OperKind = 151";
         ExecuteCommand(strSql);

         // Widens SanadKalaId to BIGINT after the view has been redefined. The procedures below
         // number their rows with ROW_NUMBER, which also returns bigint.
         strSql = @"ALTER TABLE dbo.SanadKala DROP CONSTRAINT PK_SndKala
ALTER TABLE dbo.SanadKala ALTER COLUMN SanadKalaId BIGINT NOT NULL
ALTER TABLE dbo.SanadKala ADD CONSTRAINT
	PK_SndKala PRIMARY KEY CLUSTERED
	(
	 SanadKalaID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
         ExecuteCommand(strSql);

         // Creates a placeholder body so that an object named usp_SanadKalaUpdateZero exists. The
         // ALTER PROCEDURE that follows then installs the real logic.
         strSql = @"CREATE PROCEDURE [dbo].[usp_SanadKalaUpdateZero]
AS
SELECT TOP 1 * FROM SanadKala";
         ExecuteCommand(strSql);

         strSql = @"ALTER PROCEDURE [dbo].[usp_SanadKalaUpdateZero]
AS
BEGIN
	SELECT ROW_NUMBER() OVER (ORDER BY OperDate, FILO, CASE WHEN FILO IN (4, 7, 8, 11, 15) THEN CAST(OperNo AS INT) ELSE FILO END) AS SanadKalaID,
		GSanadKalaID, GKalaID, GInvID, OperDate, OperKind, GOperID, Varede, Sadere, VaredeScale, SadereScale, TotalPrice, FinancialYear, OperNo, AtfNo, GKalaSecUnitID,
		SecUnitName, SecUnitVarede, SecUnitSadere, TafzilName, OperKindName, OperDesc, OperNo2, SefareshNo, RadyabiNo, UnitPrice, Varede AS Remain, VaredePrice AS RemainPrice
	INTO #SanadKala
	FROM  Calc.SanadKala
	ORDER BY OperDate, FILO, CASE WHEN FILO IN (4, 7, 8, 11, 15) THEN CAST(OperNo AS INT) ELSE FILO END
	UPDATE #SanadKala SET Remain = 0, RemainPrice = 0
	DECLARE @GKalaID uniqueidentifier, @GInvID uniqueidentifier
	DECLARE @CountRemain decimal(20, 8), @PriceRemain decimal(18, 0)
	DECLARE @GSanadKalaID uniqueidentifier
	DECLARE @Varede decimal(20, 8), @Sadere decimal(20, 8), @TotalPrice decimal(18, 0)
	DECLARE MY_CURSOR CURSOR LOCAL STATIC READ_ONLY FORWARD_ONLY FOR
	SELECT DISTINCT GKalaID, GInvID FROM  #SanadKala
	OPEN MY_CURSOR
	FETCH NEXT FROM MY_CURSOR INTO @GKalaID, @GInvID
	WHILE @@FETCH_STATUS = 0
	BEGIN
		SET @CountRemain = 0
		SET @PriceRemain = 0
		DECLARE SN_CURSOR CURSOR LOCAL STATIC READ_ONLY FORWARD_ONLY FOR
		SELECT GSanadKalaID, Varede, Sadere, TotalPrice FROM #SanadKala WHERE GInvID = @GInvID AND GKalaID = @GKalaID ORDER BY SanadKalaID
		OPEN SN_CURSOR
		FETCH NEXT FROM SN_CURSOR INTO @GSanadKalaID, @Varede, @Sadere, @TotalPrice
		WHILE @@FETCH_STATUS = 0
		BEGIN
			SET @CountRemain = @CountRemain + @Varede - @Sadere
			SET @PriceRemain = @PriceRemain + CASE WHEN @Sadere > 0 THEN -1 ELSE 1 END * @TotalPrice
			UPDATE #SanadKala SET Remain = @CountRemain, RemainPrice = @PriceRemain WHERE GSanadKalaID = @GSanadKalaID
			IF @CountRemain = 0 SET @PriceRemain = 0
			FETCH NEXT FROM SN_CURSOR INTO @GSanadKalaID, @Varede, @Sadere, @TotalPrice
		END
		CLOSE SN_CURSOR
		DEALLOCATE SN_CURSOR
		FETCH NEXT FROM MY_CURSOR INTO @GKalaID, @GInvID
	END
	CLOSE MY_CURSOR
	DEALLOCATE MY_CURSOR
	DECLARE @RecordCounts nvarchar(10)
	SELECT @RecordCounts = MIN(OperDate) FROM #SanadKala WHERE Remain = 0 AND RemainPrice <> 0 AND OperKind IN (140, 135)
	UPDATE #SanadKala SET TotalPrice = TotalPrice + RemainPrice
	WHERE Remain = 0 AND RemainPrice <> 0
	UPDATE Calc.SanadKala SET TotalPrice = #SanadKala.TotalPrice
	FROM Calc.SanadKala INNER JOIN #SanadKala ON Calc.SanadKala.GSanadKalaID = #SanadKala.GSanadKalaID
	UPDATE Calc.SanadKala SET UnitPrice = CASE Varede + Sadere WHEN 0 THEN TotalPrice ELSE TotalPrice / (Varede + Sadere) END
	DROP TABLE #SanadKala
	SELECT @RecordCounts AS RecordCounts
END";
         ExecuteCommand(strSql);

         // Sums the view up to @ToDate within @FinancialYear for each item, stock location,
         // SefareshNo and RadyabiNo. It keeps only groups whose net quantity is exactly 0 and
         // whose net value, VaredePrice minus SaderePrice, has an absolute value between 0.001 and
         // 11. For each such group it picks the latest row with Sadere greater than 0, by
         // OperDate, and adds the group's net value to that row's TotalPrice. @ToDate is
         // compared as text, so both it and OperDate must use the same fixed-width yyyy/mm/dd form
         // for "<=" to follow date order. A group with no qualifying issue row gets a NULL
         // GSanadKalaID from the OUTER APPLY; the inner join in the final UPDATE then matches
         // nothing, and the group is left unchanged. Because the procedure reads View_SanadKala,
         // only OperKinds present in the view take part.
         strSql = @"CREATE PROCEDURE [dbo].[usp_SanadKalaFix10R]
(
	@FinancialYear int,
	@ToDate nvarchar(10)
)
AS
BEGIN
	SELECT GKalaID, GInvID, SefareshNo, RadyabiNo, SUM(VaredePrice - SaderePrice) AS SPrice, SUM(Varede - Sadere) AS Tedad
	INTO #TmpSndKala
	FROM View_SanadKala
	WHERE OperDate <= @ToDate AND FinancialYear = @FinancialYear
	GROUP BY GKalaID, GInvID, SefareshNo, RadyabiNo
	HAVING SUM(Varede - Sadere) = 0 AND ABS(SUM(VaredePrice - SaderePrice)) BETWEEN 0.001 AND 11
	SELECT GSanadKalaID, SPrice
	INTO #SanadKala
	FROM #TmpSndKala OUTER APPLY
		(SELECT TOP 1 GSanadKalaID FROM View_SanadKala AS SK
		 WHERE SK.GKalaID = #TmpSndKala.GKalaID AND SK.GInvID = #TmpSndKala.GInvID AND SK.SefareshNo = #TmpSndKala.SefareshNo AND SK.RadyabiNo = #TmpSndKala.RadyabiNo
			AND OperDate <= @ToDate
			AND FinancialYear = @FinancialYear
			AND Sadere > 0
		 ORDER BY OperDate DESC) AS SSKK
	UPDATE SanadKala SET
		TotalPrice = TotalPrice + SPrice
	FROM SanadKala INNER JOIN #SanadKala ON SanadKala.GSanadKalaID = #SanadKala.GSanadKalaID
END";
         ExecuteCommand(strSql);

         // Redefines usp_SanadKalaFix10R with the same parameters and the same body as the CREATE
         // above. Running this statement leaves the procedure's definition as shown, whatever body
         // it had after the earlier CREATE.
         strSql = @"ALTER PROCEDURE [dbo].[usp_SanadKalaFix10R]
(
	@FinancialYear int,
	@ToDate nvarchar(10)
)
AS
BEGIN
	SELECT GKalaID, GInvID, SefareshNo, RadyabiNo, SUM(VaredePrice - SaderePrice) AS SPrice, SUM(Varede - Sadere) AS Tedad
	INTO #TmpSndKala
	FROM View_SanadKala
	WHERE OperDate <= @ToDate AND FinancialYear = @FinancialYear
	GROUP BY GKalaID, GInvID, SefareshNo, RadyabiNo
	HAVING SUM(Varede - Sadere) = 0 AND ABS(SUM(VaredePrice - SaderePrice)) BETWEEN 0.001 AND 11
	SELECT GSanadKalaID, SPrice
	INTO #SanadKala
	FROM #TmpSndKala OUTER APPLY
		(SELECT TOP 1 GSanadKalaID FROM View_SanadKala AS SK
		 WHERE SK.GKalaID = #TmpSndKala.GKalaID AND SK.GInvID = #TmpSndKala.GInvID AND SK.SefareshNo = #TmpSndKala.SefareshNo AND SK.RadyabiNo = #TmpSndKala.RadyabiNo
			AND OperDate <= @ToDate
			AND FinancialYear = @FinancialYear
			AND Sadere > 0
		 ORDER BY OperDate DESC) AS SSKK
	UPDATE SanadKala SET
		TotalPrice = TotalPrice + SPrice
	FROM SanadKala INNER JOIN #SanadKala ON SanadKala.GSanadKalaID = #SanadKala.GSanadKalaID
END";
         ExecuteCommand(strSql);
      }
   }
}
