/*
 * Upgrades the received-cheque table tblChkd and the database objects built on it, as one fixed
 * sequence of SQL statements. Alter_Chkd builds each statement as a string and sends it on its own
 * through ExecuteCommand. The order matters: columns are added before they are backfilled, the
 * foreign key is dropped before the columns, and views and procedures are altered only after every
 * column they name exists. The view chain runs from View_DaryaftDetail to
 * View_ChkdBySubDetailGroup to View_UniqueCustomerBySubDetailID, so the per-customer cheque totals
 * at the end depend on the two views altered before them.
 */
namespace Dorsanex.Data
{
    #region USINGS

    using System.Data.SqlClient;
    using Dorsanex.Core;

    #endregion USINGS

    public partial class FixTables
    {

        /// <summary>
        /// Runs the whole tblChkd upgrade from top to bottom and keeps no state between statements.
        /// Each step relies on the ones before it, so a new step must go after the columns it reads
        /// or writes are added. A step that drops or renames a column must go before the view and
        /// procedure definitions below that name it.
        /// </summary>
        private void Alter_Chkd()
        {
            // Used as the {0} slot for the first steps. Later statements write the table name
            // directly as "tblChkd" or "dbo.tblChkd", so renaming the table means editing those
            // literals too.
            string tableName = "dbo.tblChkd";
            string fieldName = "CashDate";
            // Identifiers are spliced into the text with string.Format because DDL column and
            // table names cannot be passed as SQL parameters. Every value spliced here comes from
            // a literal in this method. The nvarchar(10) type means CashDate and, below, LockDate
            // hold dates as text, so the comparisons in the backfill steps order them as strings.
            string sqlCommand = string.Format("ALTER TABLE {0} ADD {1} nvarchar(10) NULL", tableName, fieldName);
            ExecuteCommand(sqlCommand);

            // LockDate must exist before either LockDate backfill below runs, because both UPDATE
            // statements assign it and test it for NULL.
            fieldName = "LockDate";
            sqlCommand = string.Format("ALTER TABLE {0} ADD {1} nvarchar(10) NULL", tableName, fieldName);
            ExecuteCommand(sqlCommand);
            // Right after the ADD, CashDate is NULL on every existing row, so every row receives
            // its DaryaftDate. A row whose DaryaftDate is NULL keeps a NULL CashDate. The IS NULL
            // guard leaves any CashDate that already has a value untouched.
            sqlCommand = string.Format("UPDATE {0} SET {1} = {2} WHERE {1} IS NULL", tableName, "CashDate", "DaryaftDate");
            ExecuteCommand(sqlCommand);

            // First of two LockDate passes. OUTER APPLY finds the latest TransDate among the
            // cheque's tblTransChkd rows, or NULL when it has none. ISNULL(Tr.LDate, DaryaftDate)
            // < DaryaftDate can only be true when a transaction exists and its latest date sorts
            // before DaryaftDate as a string. In that case LockDate becomes DaryaftDate. Example:
            // a DaryaftDate of '2020/05/10' and a latest TransDate of '2020/04/01' give a LockDate
            // of '2020/05/10'. A cheque with no transactions compares DaryaftDate with itself and
            // is skipped here.
            sqlCommand = string.Format("UPDATE {0} SET {1} = {2}\r\n" +
                                       "FROM {0} OUTER APPLY (SELECT MAX(TransDate) AS LDate FROM tblTransChkd WHERE GChkdID = tblChkd.GChkdID) AS Tr\r\n" +
                                       "WHERE ISNULL(Tr.LDate, {2}) < {2} AND {1} IS NULL", tableName, "LockDate", "DaryaftDate");
            ExecuteCommand(sqlCommand);

            // Second pass, covering every row the first pass left NULL. LockDate becomes the
            // latest TransDate, or DaryaftDate when the cheque has no transactions. Continuing the
            // example, a latest TransDate of '2020/06/02' gives '2020/06/02', and no transactions
            // gives '2020/05/10'. Together the two passes leave LockDate at the later of
            // DaryaftDate and the last transaction date. They must run in this order, because the
            // IS NULL guard stops this pass from overwriting the first pass's result.
            sqlCommand = string.Format("UPDATE {0} SET {1} = ISNULL(Tr.LDate, {2})\r\n" +
                                       "FROM {0} OUTER APPLY (SELECT MAX(TransDate) AS LDate FROM tblTransChkd WHERE GChkdID = tblChkd.GChkdID) AS Tr\r\n" +
                                       "WHERE {1} IS NULL", tableName, "LockDate", "DaryaftDate");
            ExecuteCommand(sqlCommand);


            fieldName = "DaryaftTypeCode";
            // Adding a NOT NULL column with a named DEFAULT makes SQL Server fill every existing
            // row with 1. The insert procedures below also default @DaryaftTypeCode to 1, so rows
            // written without the argument match the backfilled rows.
            sqlCommand = string.Format("ALTER TABLE {0} ADD {1} tinyint NOT NULL CONSTRAINT DF_tblChkd_DaryaftTypeCode DEFAULT 1", tableName, fieldName);
            ExecuteCommand(sqlCommand);

            // Both columns are nullable uniqueidentifiers. The views below LEFT JOIN each one to
            // tblSubDetailGroup, so a NULL here yields NULL codes and names rather than dropping
            // the cheque.
            sqlCommand = string.Format("ALTER TABLE {0} ADD {1} uniqueidentifier NULL, {2} uniqueidentifier NULL",
                tableName, "GSubDetailId5_Dar", "GSubDetailId6_Dar");
            ExecuteCommand(sqlCommand);

            // Runs before the column drop on the next statement, because SQL Server will not drop
            // a column that a foreign key constraint still references.
            sqlCommand = string.Format("ALTER TABLE {0} DROP CONSTRAINT FK_tblChkd_Cash", tableName);
            ExecuteCommand(sqlCommand);

            // All seven columns go in one statement. None of them is named by the view or
            // procedure definitions later in this method, so those ALTER statements do not depend
            // on them.
            sqlCommand = string.Format("ALTER TABLE {0} DROP COLUMN OperID, CashID, ParID, DarJarID, AccountId, SubDetailId_Dar, SubDetailId_Par", tableName);
            ExecuteCommand(sqlCommand);


            // No NULL option is given, so the column's nullability follows the session's default
            // settings. The procedure stp_tblChkdInsert below writes this column, and both views
            // select it.
            sqlCommand = string.Format("ALTER TABLE {0} Add IsRegSayad bit ", "tblChkd");
            ExecuteCommand(sqlCommand);

            sqlCommand = string.Format("ALTER TABLE {0} Add SayadDate nchar(10) ", "tblChkd");
            ExecuteCommand(sqlCommand);

            sqlCommand = string.Format("ALTER TABLE {0} Add SayadPeygiriNo nvarchar(100) ", "tblChkd");
            ExecuteCommand(sqlCommand);

            sqlCommand = string.Format("ALTER TABLE {0} Add SayadDesc nvarchar(250) ", "tblChkd");
            ExecuteCommand(sqlCommand);
            

            #region Owner* & GCashID2
            // The columns are added in one ALTER TABLE, and all are nullable. GCashID2 and
            // GCashID3 are later LEFT JOINed to Cash in both views to supply Cash2Name and
            // Cash3Name. The Owner* and ChkdBabat columns are written by all three insert and
            // update procedures below, with '' as their default argument.
            sqlCommand = string.Format("ALTER TABLE dbo.tblChkd ADD\r\n" +
	                                    "\tOwnerNationalId nvarchar(20) NULL,\r\n" +
	                                    "\tOwnerChkdType nvarchar(50) NULL,\r\n" +
	                                    "\tChkdBabat nvarchar(50) NULL,\r\n" +
	                                    "\tOwnerMantaghe nvarchar(50) NULL,\r\n" +
	                                    "\tGCashID2 uniqueidentifier NULL,\r\n" +
	                                    "\tGCashID3 uniqueidentifier NULL");
            ExecuteCommand(sqlCommand);
            #endregion

            // OrginalSarDate must exist before the backfill on the next statement and before the
            // procedures below, which write @SarDate into it.
            sqlCommand = string.Format("ALTER TABLE {0} Add OrginalSarDate nvarchar(10) ", "tblChkd");
            ExecuteCommand(sqlCommand);

            // Copies SarDate into every row whose OrginalSarDate is not exactly 10 characters
            // long. ISNULL turns a NULL into '', whose length 0 is not 10, so the freshly added
            // NULL column is filled on every existing row. A row that already holds a 10-character
            // value keeps it.
            sqlCommand = string.Format("UPDATE {0} SET OrginalSarDate = {1} WHERE LEN(ISNULL(OrginalSarDate, '')) <> 10", "tblChkd", "SarDate");
            ExecuteCommand(sqlCommand);

            // Redefines View_Chkd with every new column added above and none of the dropped ones.
            // Every join is a LEFT OUTER JOIN, so each tblChkd row appears exactly once even when
            // its cash, account or sub-detail references are NULL or unmatched. This holds as long
            // as each joined key matches at most one row. The usp_tblChkdSelectAll procedures
            // below read from this view with SELECT *, so their result columns change whenever
            // this column list changes.
            sqlCommand =    "ALTER VIEW [dbo].[View_Chkd]\r\n" +
	                            "AS\r\n" +
	                            "SELECT Ckd.ChkdID, Ckd.GChkdID, Ckd.CheckNo, Ckd.OrginalSarDate, Ckd.SarDate, Ckd.CheckPrice, Ckd.CheckFor, Ckd.CheckSubject, Ckd.DaryaftDate, Ckd.GOperID,\r\n" +
		                            "\tCkd.OperKind, Ckd.CheckStatus, Ckd.HesabNo, Ckd.BranchName, Ckd.GCashID, Ckd.GParID, Ckd.GDarJarID, Ckd.DarJarDate, Ckd.BackNumber,\r\n" +
		                            "\tdbo.Cash.GAccID, dbo.Cash.GTafzilID, dbo.Cash.GTafzilID5, dbo.Cash.GTafzilID6, dbo.Cash.GAccDarID, dbo.Cash.GDarTafzilID,\r\n" +
		                            "\tdbo.Cash.GDarTafzilID6, dbo.Cash.GDarTafzilID5, dbo.Cash.CashName, Ckd.VosolDate, Acn.AccountNo, Acn.AccountName, Acn.GBankID,\r\n" +
		                            "    Acn.GAccID AS GAccountNoAccId, Acn.GDarjID, Acn.GAccSubDetailID4, Acn.GAccSubDetailID5, Acn.GAccSubDetailID6, Acn.GBankSubDetailID4,\r\n" +
		                            "\tAcn.GBankSubDetailID5, Acn.GBankSubDetailID6, Acn.GDarjSubDetailID4, Acn.GDarjSubDetailID5, Ckd.GAccountId, Acn.GDarjSubDetailID6,\r\n" +
		                            "\tCkd.NaghdDate, Ckd.VakhastFromBankDate, Ckd.VakhastFromCustomerDate, Ckd.ReturnToCustomerDate, Ckd.GSubDetailId_Dar, Ckd.GSubDetailId_Par,\r\n" +
		                            "    SdtlD.SubDetailCode AS SubDetailCode_Dar, SdtlD.SubDetailName AS SubDetailName_Dar, Ckd.ReturnToCustomerTasvie, dbo.Cash.GAccVakhId,\r\n" +
		                            "\tSdtlP.SubDetailCode AS SubDetailCode_Par, SdtlP.SubDetailName AS SubDetailName_Par, dbo.Cash.GVakhTafzilId, dbo.Cash.GVakhTafzilId5,\r\n" +
		                            "\tdbo.Cash.GVakhTafzilId6, Ckd.GCompanyID, Acn.BankTypeId, Ckd.ReturnFromCustomerDate, Ckd.CashDate, Ckd.LockDate, Ckd.DaryaftTypeCode,\r\n" +
		                            "\tCkd.GSubDetailId5_Dar, SdtlD5.SubDetailCode AS SubDetailCode5_Dar, SdtlD5.SubDetailName AS SubDetailName5_Dar, Ckd.GSubDetailId6_Dar,\r\n" +
		                            "\tSdtlD6.SubDetailCode AS SubDetailCode6_Dar, SdtlD6.SubDetailName AS SubDetailName6_Dar, Ckd.IsRegSayad, Ckd.SayadDate, Ckd.SayadPeygiriNo,\r\n" +
		                            "\tCkd.SayadDesc, OwnerNationalId, OwnerChkdType, ChkdBabat, OwnerMantaghe, GCashID2, GCashID3, Cash2.CashName AS Cash2Name, Cash3.CashName AS Cash3Name\r\n" +
	                            "FROM dbo.tblChkd AS Ckd LEFT OUTER JOIN dbo.Cash ON Ckd.GCashID = dbo.Cash.GCashID LEFT OUTER JOIN\r\n" +
		                            "    dbo.tblSubDetailGroup AS SdtlD ON SdtlD.GSubDetailID = Ckd.GSubDetailId_Dar LEFT OUTER JOIN\r\n" +
		                            "    dbo.tblSubDetailGroup AS SdtlD5 ON SdtlD5.GSubDetailID = Ckd.GSubDetailId5_Dar LEFT OUTER JOIN\r\n" +
		                            "    dbo.tblSubDetailGroup AS SdtlD6 ON SdtlD6.GSubDetailID = Ckd.GSubDetailId6_Dar LEFT OUTER JOIN\r\n" +
		                            "    dbo.tblAccountNo AS Acn ON Acn.GAccountId = Ckd.GAccountId LEFT OUTER JOIN\r\n" +
		                            "    dbo.tblSubDetailGroup AS SdtlP ON Ckd.GSubDetailId_Par = SdtlP.GSubDetailID LEFT OUTER JOIN\r\n" +
		                            "\tdbo.Cash AS Cash2 ON Ckd.GCashID2 = Cash2.GCashID LEFT OUTER JOIN\r\n" +
		                            "\tdbo.Cash AS Cash3 ON Ckd.GCashID3 = Cash3.GCashID ";
            ExecuteCommand(sqlCommand);

            // View_Chkd2 differs from View_Chkd in two joins. The INNER JOIN to Cash drops cheques
            // whose GCashID has no Cash row. The LEFT JOIN to tblTransChkd repeats a cheque once
            // per transaction and adds that transaction's GTransChkdMasterId, OperKind and RowId.
            // Here OperKind therefore comes from the transaction, not from tblChkd as it does in
            // View_Chkd. A cheque with no transactions still appears once, with those three
            // columns NULL.
            sqlCommand = "ALTER VIEW [dbo].[View_Chkd2]\r\n" +
	                        "AS\r\n" +
	                        "SELECT Chkd.ChkdID, Chkd.GChkdID, Chkd.CheckNo, Chkd.OrginalSarDate, Chkd.SarDate, Chkd.CheckPrice, Chkd.CheckFor, Chkd.CheckSubject, Chkd.DaryaftDate, Chkd.GOperID,\r\n" +
		                        "    Chkd.CheckStatus, Chkd.HesabNo, Chkd.BranchName, Chkd.GCashID, Chkd.GParID, Chkd.GDarJarID, Chkd.DarJarDate, Chkd.BackNumber, Csh.GAccID,\r\n" +
		                        "\tCsh.GTafzilID, Csh.GTafzilID5, Csh.GTafzilID6, Csh.GAccDarID, Csh.GDarTafzilID, Csh.GDarTafzilID6, Csh.GDarTafzilID5, Csh.CashName, Chkd.VosolDate,\r\n" +
		                        "    TAc.AccountNo, TAc.AccountName, TAc.GAccID AS GAccountNoAccId, TAc.GBankID, TAc.GDarjID, TAc.GAccSubDetailID4, TAc.GAccSubDetailID5,\r\n" +
		                        "\tTAc.GAccSubDetailID6, TAc.GBankSubDetailID4, TAc.GBankSubDetailID5, TAc.GBankSubDetailID6, TAc.GDarjSubDetailID4, TAc.GDarjSubDetailID5,\r\n" +
		                        "    Chkd.GAccountId, TAc.GDarjSubDetailID6, TAc.BankTypeId, Chkd.NaghdDate, Chkd.VakhastFromBankDate, Chkd.VakhastFromCustomerDate, Chkd.ReturnToCustomerDate,\r\n" +
		                        "\tChkd.GSubDetailId_Dar, Chkd.GSubDetailId_Par, Chkd.ReturnToCustomerTasvie, SdtlD.SubDetailCode AS SubDetailCode_Dar, SdtlD.SubDetailName AS SubDetailName_Dar,\r\n" +
		                        "\tChkd.GCompanyID, SdtlP.SubDetailCode AS SubDetailCode_Par, SdtlP.SubDetailName AS SubDetailName_Par, Csh.GAccVakhId, Csh.GVakhTafzilId, Csh.GVakhTafzilId5,\r\n" +
		                        "    Csh.GVakhTafzilId6, Trns.GTransChkdMasterId, Trns.OperKind, Trns.RowId, Chkd.ReturnFromCustomerDate, CashDate, LockDate, Chkd.DaryaftTypeCode, Chkd.GSubDetailId5_Dar,\r\n" +
		                        "\tSdtlD5.SubDetailCode AS SubDetailCode5_Dar, SdtlD5.SubDetailName AS SubDetailName5_Dar, Chkd.GSubDetailId6_Dar, SdtlD6.SubDetailCode AS SubDetailCode6_Dar,\r\n" +
		                        "\tSdtlD6.SubDetailName AS SubDetailName6_Dar, Chkd.IsRegSayad, Chkd.SayadDate, Chkd.SayadPeygiriNo, Chkd.SayadDesc, OwnerNationalId, OwnerChkdType, ChkdBabat,\r\n" +
		                        "\tOwnerMantaghe, GCashID2, GCashID3, Cash2.CashName AS Cash2Name, Cash3.CashName AS Cash3Name\r\n" +
	                        "FROM dbo.tblChkd AS Chkd INNER JOIN dbo.Cash AS Csh ON Chkd.GCashID = Csh.GCashID LEFT OUTER JOIN\r\n" +
		                        "\tdbo.tblSubDetailGroup AS SdtlD ON SdtlD.GSubDetailID = Chkd.GSubDetailId_Dar LEFT OUTER JOIN\r\n" +
		                        "\tdbo.tblSubDetailGroup AS SdtlD5 ON SdtlD5.GSubDetailID = Chkd.GSubDetailId5_Dar LEFT OUTER JOIN\r\n" +
		                        "\tdbo.tblSubDetailGroup AS SdtlD6 ON SdtlD6.GSubDetailID = Chkd.GSubDetailId6_Dar LEFT OUTER JOIN\r\n" +
		                        "    dbo.tblSubDetailGroup AS SdtlP ON Chkd.GSubDetailId_Par = SdtlP.GSubDetailID LEFT OUTER JOIN\r\n" +
		                        "\tdbo.tblAccountNo AS TAc ON TAc.GAccountId = Chkd.GAccountId LEFT OUTER JOIN\r\n" +
		                        "    dbo.tblTransChkd AS Trns ON Chkd.GChkdID = Trns.GChkdID LEFT OUTER JOIN\r\n" +
		                        "\tdbo.Cash AS Cash2 ON Chkd.GCashID2 = Cash2.GCashID LEFT OUTER JOIN\r\n" +
		                        "\tdbo.Cash AS Cash3 ON Chkd.GCashID3 = Cash3.GCashID";
            ExecuteCommand(sqlCommand);

            #region Proc
            // Inserts one cheque under a fresh NEWID() key and returns that key as a one-row
            // result set named GChkdID, so callers read it from the result rather than an output
            // parameter. OrginalSarDate starts out equal to @SarDate. CashDate, LockDate and the
            // Sayad columns are not in the column list, so they start out NULL. Arguments from
            // @DaryaftTypeCode onward have defaults, so callers that omit them still work.
            sqlCommand = "ALTER PROCEDURE [dbo].[usp_tblChkdInsert]\r\n" +
                            "(\r\n" +
	                            "\t@CheckNo nvarchar(20),\r\n" +
	                            "\t@SarDate nvarchar(10),\r\n" +
	                            "\t@CheckPrice numeric(18, 0),\r\n" +
	                            "\t@CheckFor nvarchar(100),\r\n" +
	                            "\t@CheckSubject nvarchar(100),\r\n" +
	                            "\t@DaryaftDate nvarchar(10),\r\n" +
	                            "\t@GOperID uniqueidentifier,\r\n" +
	                            "\t@OperKind tinyint,\r\n" +
	                            "\t@CheckStatus char(1),\r\n" +
	                            "\t@HesabNo nvarchar(20),\r\n" +
	                            "\t@BranchName nvarchar(50),\r\n" +
	                            "\t@GCashID uniqueidentifier,\r\n" +
	                            "\t@GParID uniqueidentifier,\r\n" +
	                            "\t@GDarJarID uniqueidentifier,\r\n" +
	                            "\t@BackNumber nvarchar(50),\r\n" +
	                            "\t@DarJarDate nvarchar(10),\r\n" +
                                "    @GAccountId uniqueidentifier,\r\n" +
                                "    @VosolDate nvarchar(10),\r\n" +
                                "    @GSubDetailId_Dar uniqueidentifier,\r\n" +
                                "    @GSubDetailId_Par uniqueidentifier,\r\n" +
                                "    @GCompanyID uniqueidentifier,\r\n" +
                                "    @DaryaftTypeCode tinyint = 1,\r\n" +
                                "    @GSubDetailId5_Dar uniqueidentifier = NULL,\r\n" +
                                "    @GSubDetailId6_Dar uniqueidentifier = NULL,\r\n" +
                                "    @OwnerNationalId nvarchar(20) = '',\r\n" +
                                "    @OwnerChkdType nvarchar(50) = '',\r\n" +
                                "    @ChkdBabat nvarchar(50) = '',\r\n" +
	                            "\t@OwnerMantaghe nvarchar(50) = ''\r\n" +
                            ")\r\n" +
                            "AS\r\n" +
                            "SET NOCOUNT ON\r\n" +
                            "declare @GChkdID uniqueidentifier\r\n" +
                            "set @GChkdID = NEWID()\r\n" +
                            "INSERT INTO [tblChkd] (\r\n" +
	                            "\t[GChkdID],\r\n" +
	                            "\t[CheckNo],\r\n" +
	                            "\t[SarDate],\r\n" +
	                            "\t[OrginalSarDate],\r\n" +
	                            "\t[CheckPrice],\r\n" +
	                            "\t[CheckFor],\r\n" +
	                            "\t[CheckSubject],\r\n" +
	                            "\t[DaryaftDate],\r\n" +
	                            "\t[GOperID],\r\n" +
	                            "\t[OperKind],\r\n" +
	                            "\t[CheckStatus],\r\n" +
	                            "\t[HesabNo],\r\n" +
	                            "\t[BranchName],\r\n" +
	                            "\t[GCashID],\r\n" +
	                            "\t[GParID],\r\n" +
	                            "\t[GDarJarID],\r\n" +
	                            "\t[BackNumber],\r\n" +
	                            "\t[DarJarDate],\r\n" +
                                "    [GAccountId],\r\n" +
                                "    [VosolDate],\r\n" +
                                "    [GSubDetailId_Dar],\r\n" +
                                "    [GSubDetailId5_Dar],\r\n" +
                                "    [GSubDetailId6_Dar],\r\n" +
                                "    [GSubDetailId_Par],\r\n" +
                                "    [GCompanyID],\r\n" +
	                            "\t[DaryaftTypeCode],\r\n" +
                                "    [OwnerNationalId],\r\n" +
                                "    [OwnerChkdType],\r\n" +
                                "    [ChkdBabat],\r\n" +
	                            "\t[OwnerMantaghe]\r\n" +
                            ") VALUES (\r\n" +
	                            "\t@GChkdID,\r\n" +
	                            "\t@CheckNo,\r\n" +
	                            "\t@SarDate,\r\n" +
	                            "\t@SarDate,\r\n" +
	                            "\t@CheckPrice,\r\n" +
	                            "\t@CheckFor,\r\n" +
	                            "\t@CheckSubject,\r\n" +
	                            "\t@DaryaftDate,\r\n" +
	                            "\t@GOperID,\r\n" +
	                            "\t@OperKind,\r\n" +
	                            "\t@CheckStatus,\r\n" +
	                            "\t@HesabNo,\r\n" +
	                            "\t@BranchName,\r\n" +
	                            "\t@GCashID,\r\n" +
	                            "\t@GParID,\r\n" +
	                            "\t@GDarJarID,\r\n" +
	                            "\t@BackNumber,\r\n" +
	                            "\t@DarJarDate,\r\n" +
                                "    @GAccountId,\r\n" +
                                "    @VosolDate,\r\n" +
                                "    @GSubDetailId_Dar,\r\n" +
                                "    @GSubDetailId5_Dar,\r\n" +
                                "    @GSubDetailId6_Dar,\r\n" +
                                "    @GSubDetailId_Par,\r\n" +
                                "    @GCompanyID,\r\n" +
	                            "\t@DaryaftTypeCode,\r\n" +
                                "    @OwnerNationalId,\r\n" +
                                "    @OwnerChkdType,\r\n" +
                                "    @ChkdBabat,\r\n" +
	                            "\t@OwnerMantaghe\r\n" +
                            ")\r\n" +
                            "SELECT @GChkdID AS GChkdID";
            ExecuteCommand(sqlCommand);

            // Overwrites every listed column of the row whose GChkdID matches. If no row matches,
            // nothing changes and no error is raised. OrginalSarDate is reset to the new @SarDate
            // on every call. GCompanyID, CashDate, LockDate and the Sayad columns are not in the
            // SET list, so this procedure keeps their stored values.
            sqlCommand = "ALTER PROCEDURE [dbo].[usp_tblChkdUpdate]\r\n" +
                            "(\r\n" +
	                            "\t@GChkdID uniqueidentifier,\r\n" +
	                            "\t@CheckNo nvarchar(20),\r\n" +
	                            "\t@SarDate nvarchar(10),\r\n" +
	                            "\t@CheckPrice numeric(18, 0),\r\n" +
	                            "\t@CheckFor nvarchar(100),\r\n" +
	                            "\t@CheckSubject nvarchar(100),\r\n" +
	                            "\t@DaryaftDate nvarchar(10),\r\n" +
	                            "\t@GOperID uniqueidentifier,\r\n" +
	                            "\t@OperKind tinyint,\r\n" +
	                            "\t@CheckStatus char(1),\r\n" +
	                            "\t@HesabNo nvarchar(20),\r\n" +
	                            "\t@BranchName nvarchar(50),\r\n" +
	                            "\t@GCashID uniqueidentifier,\r\n" +
	                            "\t@GParID uniqueidentifier,\r\n" +
	                            "\t@GDarJarID uniqueidentifier,\r\n" +
	                            "\t@BackNumber nvarchar(50),\r\n" +
	                            "\t@DarJarDate nvarchar(10),\r\n" +
                                "    @GAccountId uniqueidentifier,\r\n" +
                                "    @VosolDate nvarchar(10),\r\n" +
                                "    @GSubDetailId_Dar uniqueidentifier,\r\n" +
                                "    @GSubDetailId_Par uniqueidentifier,\r\n" +
                                "    @DaryaftTypeCode tinyint = 1,\r\n" +
                                "    @GSubDetailId5_Dar uniqueidentifier = NULL,\r\n" +
                                "    @GSubDetailId6_Dar uniqueidentifier = NULL,\r\n" +
                                "    @OwnerNationalId nvarchar(20) = '',\r\n" +
                                "    @OwnerChkdType nvarchar(50) = '',\r\n" +
                                "    @ChkdBabat nvarchar(50) = '',\r\n" +
	                            "\t@OwnerMantaghe nvarchar(50) = ''\r\n" +
                            ")\r\n" +
                            "AS\r\n" +
                            "SET NOCOUNT ON\r\n" +
                            "UPDATE [tblChkd] SET\r\n" +
	                            "\t[CheckNo] = @CheckNo,\r\n" +
	                            "\t[SarDate] = @SarDate,\r\n" +
	                            "\t[OrginalSarDate] = @SarDate,\r\n" +
	                            "\t[CheckPrice] = @CheckPrice,\r\n" +
	                            "\t[CheckFor] = @CheckFor,\r\n" +
	                            "\t[CheckSubject] = @CheckSubject,\r\n" +
	                            "\t[DaryaftDate] = @DaryaftDate,\r\n" +
	                            "\t[GOperID] = @GOperID,\r\n" +
	                            "\t[OperKind] = @OperKind,\r\n" +
	                            "\t[CheckStatus] = @CheckStatus,\r\n" +
	                            "\t[HesabNo] = @HesabNo,\r\n" +
	                            "\t[BranchName] = @BranchName,\r\n" +
	                            "\t[GCashID] = @GCashID,\r\n" +
	                            "\t[GParID] = @GParID,\r\n" +
	                            "\t[GDarJarID] = @GDarJarID,\r\n" +
	                            "\t[BackNumber] = @BackNumber,\r\n" +
	                            "\t[DarJarDate] = @DarJarDate,\r\n" +
                                "    [GAccountId] = @GAccountId,\r\n" +
                                "    [VosolDate] = @VosolDate,\r\n" +
                                "    [GSubDetailId_Dar] = @GSubDetailId_Dar,\r\n" +
                                "    [GSubDetailId5_Dar] = @GSubDetailId5_Dar,\r\n" +
                                "    [GSubDetailId6_Dar] = @GSubDetailId6_Dar,\r\n" +
                                "    [GSubDetailId_Par] = @GSubDetailId_Par,\r\n" +
                                "    [DaryaftTypeCode] = @DaryaftTypeCode,\r\n" +
                                "    [OwnerNationalId] = @OwnerNationalId,\r\n" +
                                "    [OwnerChkdType] = @OwnerChkdType,\r\n" +
                                "    [ChkdBabat] = @ChkdBabat,\r\n" +
	                            "\t[OwnerMantaghe] = @OwnerMantaghe\r\n" +
                            "WHERE [GChkdID] = @GChkdID";
            ExecuteCommand(sqlCommand);

            // Upserts one cheque keyed by @GChkdID. If a row with that key exists, it is updated;
            // otherwise one is inserted with that same key. The body never assigns @GChkdID, so
            // the caller must supply the key, and the output value is the one passed in. Unlike
            // the usp_ procedures, this one also writes CashDate, LockDate and the Sayad columns.
            // On insert it sets ReturnToCustomerTasvie to 0. On update it leaves
            // ReturnToCustomerTasvie and GCompanyID as they were.
            sqlCommand = "ALTER PROCEDURE [dbo].[stp_tblChkdInsert]\r\n" +
                        "(\r\n" +
	                        "    @GChkdID uniqueidentifier output,\r\n" +
	                        "    @CheckNo nvarchar(20),\r\n" +
	                        "    @SarDate nvarchar(10),\r\n" +
	                        "    @CheckPrice numeric(18, 0),\r\n" +
	                        "    @CheckFor nvarchar(100),\r\n" +
	                        "    @CheckSubject nvarchar(100),\r\n" +
	                        "    @DaryaftDate nvarchar(10),\r\n" +
	                        "    @CashDate nvarchar(10),\r\n" +
	                        "    @LockDate nvarchar(10),\r\n" +
	                        "    @GOperID uniqueidentifier,\r\n" +
	                        "    @OperKind tinyint,\r\n" +
	                        "    @CheckStatus char(1),\r\n" +
	                        "    @HesabNo nvarchar(20),\r\n" +
	                        "    @BranchName nvarchar(50),\r\n" +
	                        "    @GCashID uniqueidentifier,\r\n" +
	                        "    @GParID uniqueidentifier,\r\n" +
	                        "    @GDarJarID uniqueidentifier,\r\n" +
	                        "    @BackNumber nvarchar(50),\r\n" +
	                        "    @DarJarDate nvarchar(10),\r\n" +
                            "    @GAccountId uniqueidentifier,\r\n" +
                            "    @VosolDate nvarchar(10),\r\n" +
                            "    @GSubDetailId_Dar uniqueidentifier,\r\n" +
                            "    @GSubDetailId_Par uniqueidentifier,\r\n" +
                            "    @GCompanyID uniqueidentifier,\r\n" +
                            "    @DaryaftTypeCode tinyint = 1,\r\n" +
                            "    @GSubDetailId5_Dar uniqueidentifier = NULL,\r\n" +
                            "    @GSubDetailId6_Dar uniqueidentifier = NULL,\r\n" +
                            "    @OwnerNationalId nvarchar(20) = '',\r\n" +
                            "    @OwnerChkdType nvarchar(50) = '',\r\n" +
                            "    @ChkdBabat nvarchar(50) = '',\r\n" +
	                        "\t@OwnerMantaghe nvarchar(50) = '',\r\n" +
	                        "\t@IsRegSayad bit = 0,\r\n" +
	                        "\t@SayadDate nvarchar(10) = '',\r\n" +
	                        "\t@SayadPeygiriNo nvarchar(100) = '',\r\n" +
	                        "\t@SayadDesc nvarchar(250) = ''\r\n" +
                        ")\r\n" +
                        "AS\r\n" +
                            "    SET NOCOUNT OFF\r\n" +
                        "IF EXISTS (SELECT 1 FROM tblChkd WHERE GChkdID = @GChkdID)\r\n" +
                        "BEGIN\r\n" +
                            "    UPDATE tblChkd SET [CheckNo] = @CheckNo,\r\n" +
                                "        [SarDate] = @SarDate,\r\n" +
	                            "\t    [OrginalSarDate] = @SarDate,\r\n" +
                                "        [CheckPrice] = @CheckPrice,\r\n" +
                                "        [CheckFor] = @CheckFor,\r\n" +
                                "        [CheckSubject] = @CheckSubject,\r\n" +
                                "        [DaryaftDate] = @DaryaftDate,\r\n" +
                                "        [CashDate] = @CashDate,\r\n" +
                                "        [LockDate] = @LockDate,\r\n" +
                                "        [GOperID] = @GOperID,\r\n" +
                                "        [OperKind] = @OperKind,\r\n" +
                                "        [CheckStatus] = @CheckStatus,\r\n" +
                                "        [HesabNo] = @HesabNo,\r\n" +
                                "        [BranchName] = @BranchName,\r\n" +
                                "        [GCashID] = @GCashID,\r\n" +
                                "        [GParID] = @GParID,\r\n" +
                                "        [GDarJarID] = @GDarJarID,\r\n" +
                                "        [BackNumber] = @BackNumber,\r\n" +
                                "        [DarJarDate] = @DarJarDate,\r\n" +
                                "        [GAccountId] = @GAccountId,\r\n" +
                                "        [VosolDate] = @VosolDate,\r\n" +
                                "        [GSubDetailId_Dar] = @GSubDetailId_Dar,\r\n" +
                                "        [GSubDetailId5_Dar] = @GSubDetailId5_Dar,\r\n" +
                                "        [GSubDetailId6_Dar] = @GSubDetailId6_Dar,\r\n" +
                                "        [GSubDetailId_Par] = @GSubDetailId_Par,\r\n" +
                                "        [DaryaftTypeCode] = @DaryaftTypeCode,\r\n" +
                                "        [OwnerNationalId] = @OwnerNationalId,\r\n" +
                                "        [OwnerChkdType] = @OwnerChkdType,\r\n" +
                                "        [ChkdBabat] = @ChkdBabat,\r\n" +
	                            "\t    [OwnerMantaghe] = @OwnerMantaghe,\r\n" +
	                            "\t    [IsRegSayad] = @IsRegSayad,\r\n" +
	                            "\t    [SayadDate] = @SayadDate,\r\n" +
	                            "\t    [SayadPeygiriNo] = @SayadPeygiriNo,\r\n" +
	                            "\t    [SayadDesc] = @SayadDesc\r\n" +
                            "    WHERE GChkdID = @GChkdID\r\n" +
                        "END\r\n" +
                        "ELSE\r\n" +
                        "BEGIN\r\n" +
                            "    INSERT INTO tblChkd(\r\n" +
                                "        [GChkdID],\r\n" +
                                "        [CheckNo],\r\n" +
                                "        [SarDate],\r\n" +
                                "        [OrginalSarDate],\r\n" +
                                "        [CheckPrice],\r\n" +
                                "        [CheckFor],\r\n" +
                                "        [CheckSubject],\r\n" +
                                "        [DaryaftDate],\r\n" +
                                "        [CashDate],\r\n" +
                                "        [LockDate],\r\n" +
                                "        [GOperID],\r\n" +
                                "        [OperKind],\r\n" +
                                "        [CheckStatus],\r\n" +
                                "        [HesabNo],\r\n" +
                                "        [BranchName],\r\n" +
                                "        [GCashID],\r\n" +
                                "        [GParID],\r\n" +
                                "        [GDarJarID],\r\n" +
                                "        [BackNumber],\r\n" +
                                "        [DarJarDate],\r\n" +
                                "        [GAccountId],\r\n" +
                                "        [VosolDate],\r\n" +
                                "        [GSubDetailId_Dar],\r\n" +
                                "        [GSubDetailId5_Dar],\r\n" +
                                "        [GSubDetailId6_Dar],\r\n" +
                                "        [GSubDetailId_Par],\r\n" +
                                "        [GCompanyID],\r\n" +
                                "        [ReturnToCustomerTasvie],\r\n" +
                                "        [DaryaftTypeCode],\r\n" +
                                "        [OwnerNationalId],\r\n" +
                                "        [OwnerChkdType],\r\n" +
                                "        [ChkdBabat],\r\n" +
	                            "\t    [OwnerMantaghe],\r\n" +
	                            "\t\t[IsRegSayad],\r\n" +
	                            "\t    [SayadDate],\r\n" +
	                            "\t    [SayadPeygiriNo],\r\n" +
	                            "\t    [SayadDesc]\r\n" +
                            "    ) VALUES (\r\n" +
                                "        @GChkdID,\r\n" +
                                "        @CheckNo,\r\n" +
                                "        @SarDate,\r\n" +
                                "        @SarDate,\r\n" +
                                "        @CheckPrice,\r\n" +
                                "        @CheckFor,\r\n" +
                                "        @CheckSubject,\r\n" +
                                "        @DaryaftDate,\r\n" +
                                "        @CashDate,\r\n" +
                                "        @LockDate,\r\n" +
                                "        @GOperID,\r\n" +
                                "        @OperKind,\r\n" +
                                "        @CheckStatus,\r\n" +
                                "        @HesabNo,\r\n" +
                                "        @BranchName,\r\n" +
                                "        @GCashID,\r\n" +
                                "        @GParID,\r\n" +
                                "        @GDarJarID,\r\n" +
                                "        @BackNumber,\r\n" +
                                "        @DarJarDate,\r\n" +
                                "        @GAccountId,\r\n" +
                                "        @VosolDate,\r\n" +
                                "        @GSubDetailId_Dar,\r\n" +
                                "        @GSubDetailId5_Dar,\r\n" +
                                "        @GSubDetailId6_Dar,\r\n" +
                                "        @GSubDetailId_Par,\r\n" +
                                "        @GCompanyID,\r\n" +
                                "        CAST(0 AS bit),\r\n" +
                                "        @DaryaftTypeCode,\r\n" +
                                "        @OwnerNationalId,\r\n" +
                                "        @OwnerChkdType,\r\n" +
                                "        @ChkdBabat,\r\n" +
	                            "\t    @OwnerMantaghe,\r\n" +
	                            "\t\t@IsRegSayad,\r\n" +
	                            "\t    @SayadDate,\r\n" +
	                            "\t    @SayadPeygiriNo,\r\n" +
	                            "\t    @SayadDesc\r\n" +
                            "    )\r\n" +
                        "END";
            ExecuteCommand(sqlCommand);

            // Creates the procedure with a first body. The ALTER that follows immediately replaces
            // it, so after both statements run, the second definition is the one in effect.
            sqlCommand = "CREATE PROCEDURE [dbo].[usp_tblChkdSelectAll_Kharj]\r\n" +
                            "(\r\n" +
	                            "    @GParID uniqueidentifier,\r\n" +
	                            "    @OperKind tinyint\r\n" +
                            ")\r\n" +
                            "AS\r\n" +
                            "SET NOCOUNT ON\r\n" +
                            "SELECT View_Chkd.*, ISNULL(MaxRowId, 0) AS MaxRowId, ISNULL(RowId, 0) AS RowId\r\n" +
	                            "FROM View_Chkd INNER JOIN tblTransChkd ON View_Chkd.GChkdID = tblTransChkd.GChkdID OUTER APPLY\r\n" +
	                            "\t(SELECT MAX(RowId) AS MaxRowId FROM tblTransChkd WHERE GChkdID = View_Chkd.GChkdID) AS Trns\r\n" +
                            "WHERE ISNULL(tblTransChkd.[GOperId], '00000000-0000-0000-0000-000000000000') = @GParID\r\n" +
	                            "    AND tblTransChkd.[OperKind] = @OperKind";
            ExecuteCommand(sqlCommand);

            // Returns one row per tblTransChkd transaction whose GOperId equals @GParID and whose
            // OperKind equals @OperKind, joined to that cheque's View_Chkd row. A NULL GOperId is
            // replaced by the fixed GUID literal, so such transactions match only when the caller
            // passes that same GUID. OUTER APPLY adds MaxRowId, the highest RowId across all of
            // the cheque's transactions. Each row thus carries both the matched RowId and the
            // cheque's highest RowId; for example, a match at RowId 2 with a MaxRowId of 3 shows
            // that the cheque has a later transaction. The SPar join adds the transaction's
            // GSubDetailID_Par code and name.
            sqlCommand = "ALTER PROCEDURE [dbo].[usp_tblChkdSelectAll_Kharj]\r\n" +
	                        "(\r\n" +
		                        "    @GParID uniqueidentifier,\r\n" +
		                        "    @OperKind tinyint = 119\r\n" +
	                        ")\r\n" +
                        "AS\r\n" +
	                        "BEGIN \r\n" +
		                        "\tSELECT View_Chkd.*, ISNULL(MaxRowId, 0) AS MaxRowId, ISNULL(RowId, 0) AS RowId, GSubDetailID, SubDetailCode, SubDetailName\r\n" +
		                        "\tFROM View_Chkd INNER JOIN tblTransChkd ON View_Chkd.GChkdID = tblTransChkd.GChkdID LEFT OUTER JOIN \r\n" +
						                        "\t\ttblSubDetailGroup AS SPar ON tblTransChkd.GSubDetailID_Par = SPar.GSubDetailID OUTER APPLY\r\n" +
		                        "\t\t(SELECT MAX(RowId) AS MaxRowId FROM tblTransChkd WHERE GChkdID = View_Chkd.GChkdID) AS Trns\r\n" +
		                        "\tWHERE ISNULL(tblTransChkd.[GOperId], '00000000-0000-0000-0000-000000000000') = @GParID\r\n" +
			                        "\t\tAND tblTransChkd.[OperKind] = @OperKind \r\n" +
	                        "END";
            ExecuteCommand(sqlCommand);

            // Filters View_Chkd on the cheque's own GOperID and OperKind columns, not on its
            // transactions. It returns one row per matching cheque with View_Chkd's full column
            // list.
            sqlCommand = "ALTER PROCEDURE [dbo].[usp_tblChkdSelectAll]\r\n" +
                            "(\r\n" +
	                                "    @GOperID uniqueidentifier,\r\n" +
	                                "    @OperKind tinyint\r\n" +
                            ")\r\n" +
                            "AS\r\n" +
                                "SET NOCOUNT ON\r\n" +
                            "SELECT * FROM View_Chkd\r\n" +
                            "WHERE\r\n" +
                                "    [GOperID] = @GOperID\r\n" +
                                "    AND\r\n" +
                                "    [OperKind] = @OperKind";
            ExecuteCommand(sqlCommand);
            #endregion Proc
            
            #region View_DaryaftDetail
            // Turns the three tafzil columns of DaryaftDetail into a single GTafzilID column. Each
            // branch of the UNION ALL keeps only values that are neither NULL nor the fixed GUID
            // literal. DISTINCT then removes repeated (GTafzilID, GDaryaftID, GAccID) triples.
            // Example: a row with GTafzilID = X, a NULL GTafzilID5 and GTafzilID6 = Y yields two
            // rows, X and Y. A second detail row of the same GDaryaftID and GAccID that also names
            // X adds nothing.
            sqlCommand = "ALTER VIEW [dbo].[View_DaryaftDetail]\r\n" +
	                        "AS\r\n" +
	                        "SELECT DISTINCT GTafzilID, GDaryaftID, GAccID\r\n" +
	                        "FROM  (SELECT     GAccID, GTafzilID, GDaryaftID\r\n" +
		                        "        FROM         dbo.DaryaftDetail\r\n" +
		                        "        WHERE     (NOT (GTafzilID IS NULL OR GTafzilID = '00000000-0000-0000-0000-000000000000'))\r\n" +
		                        "        UNION ALL\r\n" +
		                        "        SELECT     GAccID, GTafzilID5, GDaryaftID\r\n" +
		                        "        FROM         dbo.DaryaftDetail AS DaryaftDetail_2\r\n" +
		                        "        WHERE     (NOT (GTafzilID5 IS NULL OR GTafzilID5 = '00000000-0000-0000-0000-000000000000'))\r\n" +
		                        "        UNION ALL\r\n" +
		                        "        SELECT     GAccID, GTafzilID6, GDaryaftID\r\n" +
		                        "        FROM         dbo.DaryaftDetail AS DaryaftDetail_1\r\n" +
		                        "        WHERE     (NOT (GTafzilID6 IS NULL OR GTafzilID6 = '00000000-0000-0000-0000-000000000000'))) AS DDD";
            ExecuteCommand(sqlCommand);

            // Sums cheques per tafzil for cheques whose OperKind is 100. Each cheque is matched
            // through its GOperID and GSubDetailId_Dar to View_DaryaftDetail. The inner query
            // splits CheckPrice three ways: status '0' goes to KharjPrice, '2', '3' or '4' goes to
            // VosolPrice, and anything else, NULL included, goes to VosolNashodePrice. Example:
            // prices 100 with status '0', 200 with '3' and 50 with NULL give a ChkdCount of 3, a
            // ChkdPrice of 350, KharjPrice 100, VosolPrice 200 and VosolNashodePrice 50. A cheque
            // is counted once, however many GAccIDs list its tafzil under the same GDaryaftID.
            sqlCommand = "ALTER VIEW [dbo].[View_ChkdBySubDetailGroup]\r\n" +
	                        "AS\r\n" +
	                        "SELECT     COUNT(Chkd.ChkdID) AS ChkdCount, SUM(Chkd.CheckPrice) AS ChkdPrice, Ddt.GTafzilID, SUM(Chkd.KharjPrice) AS KharjPrice,\r\n" +
		                                    "                        SUM(Chkd.VosolPrice) AS VosolPrice, SUM(Chkd.VosolNashodePrice) AS VosolNashodePrice\r\n" +
	                        "FROM         (SELECT     ChkdID, CheckNo, SarDate, CheckPrice, DaryaftDate, OperKind, CASE WHEN ISNULL(CheckStatus, '') = '0' THEN 2 WHEN ISNULL(CheckStatus, '') IN ('2',\r\n" +
		                                    "                    '3', '4') THEN 3 ELSE 1 END AS ChkdStatus, BackNumber, VosolDate, NaghdDate, VakhastFromBankDate, VakhastFromCustomerDate, ReturnFromCustomerDate,\r\n" +
		                                    "                    ReturnToCustomerDate, GChkdID, GCashID, GParID, GDarJarID, GAccountId, GSubDetailId_Par, GSubDetailId_Dar, GSubDetailId5_Dar, GSubDetailId6_Dar, GOperID,\r\n" +
		                                    "                    CASE WHEN ISNULL(CheckStatus, '') = '0' THEN CheckPrice ELSE 0 END AS KharjPrice, CASE WHEN ISNULL(CheckStatus, '') IN ('2', '3', '4')\r\n" +
		                                    "                    THEN CheckPrice ELSE 0 END AS VosolPrice, CASE WHEN ISNULL(CheckStatus, '') NOT IN ('0', '2', '3', '4')\r\n" +
		                                    "                    THEN CheckPrice ELSE 0 END AS VosolNashodePrice\r\n" +
			                                    "                        FROM         dbo.tblChkd) AS Chkd INNER JOIN\r\n" +
			                                    "                        (SELECT DISTINCT GTafzilID, GDaryaftID FROM dbo.View_DaryaftDetail) AS Ddt ON Chkd.GOperID = Ddt.GDaryaftID AND Chkd.GSubDetailId_Dar = Ddt.GTafzilID\r\n" +
	                        "WHERE     (Chkd.OperKind = 100)\r\n" +
	                        "GROUP BY Ddt.GTafzilID";
            ExecuteCommand(sqlCommand);

            // Adds each customer's cheque totals from View_ChkdBySubDetailGroup by matching the
            // customer's GSubDetailID to GTafzilID. The INNER JOIN to tblDetailGroup leaves out
            // customers whose GDetailID has no group row. The LEFT JOIN keeps customers with no
            // cheques, and ISNULL turns their missing totals into 0. The summary has one row per
            // GTafzilID, so each customer still appears once as long as its GDetailID matches a
            // single tblDetailGroup row.
            sqlCommand = "ALTER VIEW [dbo].[View_UniqueCustomerBySubDetailID]\r\n" +
	                        "AS\r\n" +
	                        "SELECT Cust.CustID, Cust.Code, Cust.Name, Cust.Address, Cust.Phone, Cust.Mobile, Cust.FaxNo, Cust.SDID, Cust.GSDID, Cust.Status, Cust.SaleStatus,\r\n" +
		                        "    Cust.EshterakNo, Cust.Credit, Cust.CompanyName, Cust.EconomNo, Cust.RegistNo, Cust.PostCode, Cust.Email, Cust.WebSite, Cust.CustDesc,\r\n" +
		                        "    Cust.CityTelCode, Cust.CreditChkd, Cust.Semat, Cust.UserCount, Cust.CallStatus, Cust.Ranking, Cust.CallWithEmailSend, Cust.CallWithTel, Cust.CallWithFax,\r\n" +
		                        "    Cust.CallWithLetter, Cust.CustTypeCode, Cust.CreatedBy, Cust.CreatedDate, Cust.LastUpdatedBy, Cust.LastUpdatedDate, Cust.SubDetailCode,\r\n" +
		                        "    Cust.CityNameFarsi, Cust.CityNameLatin, Cust.ProvinceName, Cust.ProvinceNameLatin, Cust.CrmIndustryTitle, Cust.GCustomerID,\r\n" +
		                        "    Cust.GCompanyID, Cust.GCampainID, Cust.GKnowModeID, Cust.GCrmIndustryID, Cust.GProvinceID, Cust.GCityID, Cust.GSubDetailID, Cust.uID, Cust.GDetailID,\r\n" +
		                        "    Cust.NationalID, ISNULL(VwChkd.ChkdCount, 0) AS ChkdCount, ISNULL(VwChkd.ChkdPrice, 0) AS ChkdPrice, ISNULL(VwChkd.KharjPrice, 0) AS KharjPrice,\r\n" +
		                        "    ISNULL(VwChkd.VosolPrice, 0) AS VosolPrice, ISNULL(VwChkd.VosolNashodePrice, 0) AS VosolNashodePrice, dbo.tblDetailGroup.DetailName\r\n" +
	                        "FROM   dbo.View_Customer AS Cust INNER JOIN dbo.tblDetailGroup ON Cust.GDetailID = dbo.tblDetailGroup.GDetailID LEFT OUTER JOIN\r\n" +
		                        "    dbo.View_ChkdBySubDetailGroup AS VwChkd ON Cust.GSubDetailID = VwChkd.GTafzilID";
            ExecuteCommand(sqlCommand);
            #endregion View_DaryaftDetail
        }

    }
}
