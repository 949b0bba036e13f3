/*
 * Updates an existing SQL Server database's voucher printing objects by building each statement as
 * a string and handing it to ExecuteCommand one at a time, reusing the single query variable for
 * every step. The two views are altered first because the usp_ procedures read View_SanadInfo
 * columns such as StatusName, OperKindName, SanadDesc and SanadMosalsal, and SQL Server checks the
 * column names of an existing view when a procedure that uses it is altered or created. Sending
 * each view or procedure definition as its own call keeps every CREATE or ALTER as the only
 * statement in its batch, which SQL Server requires.
 */
using Dorsanex.Data.DataAccess;
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region Sanad

        /// <summary>
        /// Rebuilds the voucher print views, extends the print work table, then alters and creates
        /// the print procedures. The table columns are added before stp_PrintSanadNew is altered
        /// because that procedure inserts into DocDate and GSanadId, and SQL Server rejects a
        /// procedure body that names a column missing from an existing table. The two new
        /// procedures use CREATE, so a second run against the same database fails at those
        /// statements.
        /// </summary>
        private void SanadPrint()
        {
            // Each voucher line is joined to its account and to that account's parent, which
            // supplies the Kol columns. Both are inner joins, so a line whose account or parent is
            // missing from tblCoding is left out of every print procedure built on this view.
            // PriceKind is 1 when Debit is above zero and 2 otherwise, so a line with zero on both
            // sides counts as a credit. StatusName maps only the codes 9, 0, 1 and 2; any other
            // Status yields NULL. Users, sub details and OperKind are outer joins, so their
            // columns are NULL when nothing matches and the line still appears.
            string query = "ALTER VIEW [dbo].[View_SanadInfo]\r\n" +
                            "AS\r\n" +
                            "SELECT dbo.tblSanad.SanadID, dbo.tblSanad.GSanadID, dbo.tblSanad.SanadNo, dbo.tblSanad.SanadDate, dbo.tblSanad.SanadDesc, dbo.tblSanad.FinancialYear,\r\n" +
                            "\t0 AS KolAccID, NULL AS GKolAccID, tblCoding_1.AccCode AS KolAccCode, tblCoding_1.AccName AS KolAccName, 0 AS AccID, NULL AS GAccID, dbo.tblCoding.AccCode,\r\n" +
                            "\tdbo.tblCoding.AccName, dbo.tblSanadrad.GSubDetailID, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName, dbo.tblSanadrad.GSubDetailID5,\r\n" +
                            "\ttblSubDetailGroup_1.SubDetailCode AS SubDetailCode5, tblSubDetailGroup_1.SubDetailName AS SubDetailName5, dbo.tblSanadrad.GSubDetailID6, tblSanad.OperKind,\r\n" +
                            "\ttblSubDetailGroup_2.SubDetailCode AS SubDetailCode6, tblSubDetailGroup_2.SubDetailName AS SubDetailName6, dbo.tblSanadrad.Debit, dbo.tblSanadrad.Credit,\r\n" +
                            "\tdbo.tblSanadrad.[Description], CASE WHEN dbo.tblSanadrad.Debit > 0 THEN 1 ELSE 2 END AS PriceKind, dbo.tblSanadrad.SanadradID, dbo.tblSanadrad.GSanadradID,\r\n" +
                            "    dbo.TUA_User.uName AS CreatorName, TUA_User_1.uName AS UpdaterName, TUA_User_2.uName AS ConfirmName, tblSanad.SanadMosalsal, Title AS OperKindName,\r\n" +
                            "    CASE tblSanad.[Status] WHEN 9 THEN N'یادداشت' WHEN 0 THEN N'موقت' WHEN 1 THEN N'دائم' WHEN 2 THEN N'تصویب شده' END AS StatusName, tblSanad.[Status]\r\n" +
                            "FROM  dbo.tblSanad INNER JOIN\r\n" +
                            "\tdbo.tblSanadrad ON dbo.tblSanad.GSanadID = dbo.tblSanadrad.GSanadID INNER JOIN\r\n" +
                            "\tdbo.tblCoding ON dbo.tblSanadrad.GAccID = dbo.tblCoding.GAccID INNER JOIN\r\n" +
                            "\tdbo.tblCoding AS tblCoding_1 ON dbo.tblCoding.GParentID = tblCoding_1.GAccID LEFT OUTER JOIN\r\n" +
                            "\tdbo.TUA_User ON dbo.tblSanad.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN\r\n" +
                            "\tdbo.tblSubDetailGroup ON dbo.tblSanadrad.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN\r\n" +
                            "    dbo.tblSubDetailGroup AS tblSubDetailGroup_2 ON tblSubDetailGroup_2.GSubDetailID = dbo.tblSanadrad.GSubDetailID6 LEFT OUTER JOIN\r\n" +
                            "    dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON tblSubDetailGroup_1.GSubDetailID = dbo.tblSanadrad.GSubDetailID5 LEFT OUTER JOIN\r\n" +
                            "    dbo.TUA_User AS TUA_User_2 ON TUA_User_2.GuCode = dbo.tblSanad.OkBy LEFT OUTER JOIN\r\n" +
                            "\tdbo.TUA_User AS TUA_User_1 ON dbo.tblSanad.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN\r\n" +
                            "\tdbo.OperKind ON dbo.OperKind.Code = tblSanad.OperKind";
            // View_SanadInfo has no WHERE clause, so every status and operation kind reaches the
            // print procedures below, which narrow it themselves by SanadNo range, FinancialYear
            // and OperKind. KolAccID and AccID are the constant 0, and GKolAccID and GAccID are
            // NULL, so rows identify accounts only by code and name. The procedures group by
            // CreatorName, UpdaterName, ConfirmName, OperKindName and StatusName, so a voucher
            // with no matching user or kind still forms a single group, with NULL in those
            // columns. ALTER VIEW needs the view to exist already.
            ExecuteCommand(query);


            // Unlike View_SanadInfo, PriceKind here is 0 for a debit line and 1 otherwise, so the
            // two views cannot be compared on that column. GOperID is the voucher's own GSanadID
            // when OperKind is 110 and the stored GOperID for every other kind. As in
            // View_SanadInfo, the inner join to Kol drops any line whose account has no parent row
            // in tblCoding.
            query = "ALTER VIEW [dbo].[View_Sanadrad]\r\n" +
                            "AS\r\n" +
                            "SELECT Kol.GAccID AS GKolAccID, Kol.AccCode AS KolCode, Kol.AccName AS KolName, Srad.GSanadID, Srad.GSanadradID, Srad.SanadradID,\r\n" +
                            "    Srad.GAccID, Srad.Debit, Srad.Credit, Srad.AccKind, Srad.SerialId, Moin.AccCode, Moin.AccName, Srad.Description, Srad.GSubDetailID,\r\n" +
                            "\tSdtl4.SubDetailName, Sdtl4.SubDetailCode, Srad.GSubDetailID5, Srad.GSubDetailID6, Sdtl5.SubDetailName AS SubDetailName5,\r\n" +
                            "\tSdtl6.SubDetailName AS SubDetailName6, Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl5.SubDetailCode AS SubDetailCode5,\r\n" +
                            "\tSdtl4.GDetailID, Sdtl6.GDetailID AS GDetailID6, Sdtl5.GDetailID AS GDetailID5, CASE WHEN Srad.Debit > 0 THEN 0 ELSE 1 END AS PriceKind,\r\n" +
                            "\tSrad.GCurrencyTypeID, Srad.CurrencyPrice, Srad.CurrencyRate, Ct.CurrencyTypeName, Snd.SanadNo, Snd.SanadDate, Srad.GCompanyID,\r\n" +
                            "\tSnd.FinancialYear, Snd.OperKind, Srad.GSubDetailIDVAT, CASE Snd.OperKind WHEN 110 THEN Srad.GSanadID ELSE Snd.GOperID END AS GOperID,\r\n" +
                            "\tSnd.Status, Srad.VATKind, Srad.MashmolKind, Srad.CreatedBy, Srad.CreatedDate, dtl4.DetailName AS DetailName, dtl5.DetailName AS DetailName5,\r\n" +
                            "\tdtl6.DetailName AS DetailName6,\tCr.uName AS CreatedByName, Snd.CreatedDate AS MCreatedDate, Lu.uName AS LastUpdatedByName, LastUpdatedDate,\r\n" +
                            "\tSrad.ArticleTypeCode, Act.ArticleTypeName, Snd.SanadDesc, Srad.HasDuplicate, Srad.TaxId, Srad.TaxIdDateTime, Srad.TaxIdUserId\r\n" +
                            "FROM dbo.tblSanad AS Snd INNER JOIN\r\n" +
                            "    dbo.tblSanadrad AS Srad ON Srad.GSanadID = Snd.GSanadID INNER JOIN\r\n" +
                            "    dbo.tblCoding AS Moin ON Srad.GAccID = Moin.GAccID INNER JOIN\r\n" +
                            "    dbo.tblCoding AS Kol ON Moin.GParentID = Kol.GAccID LEFT OUTER JOIN\r\n" +
                            "    dbo.ArticleType AS Act ON Srad.ArticleTypeCode = Act.ArticleTypeCode LEFT OUTER JOIN\r\n" +
                            "    dbo.CurrencyType AS Ct ON Srad.GCurrencyTypeID = Ct.GCurrencyTypeID LEFT OUTER JOIN\r\n" +
                            "    dbo.tblSubDetailGroup AS Sdtl4 ON Srad.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN\r\n" +
                            "    dbo.tblDetailGroup AS dtl4 ON dtl4.GDetailID = Sdtl4.GDetailID LEFT OUTER JOIN\r\n" +
                            "    dbo.tblSubDetailGroup AS Sdtl5 ON Srad.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN\r\n" +
                            "    dbo.tblDetailGroup AS dtl5 ON dtl5.GDetailID = Sdtl5.GDetailID LEFT OUTER JOIN\r\n" +
                            "    dbo.tblSubDetailGroup AS Sdtl6 ON Srad.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN\r\n" +
                            "    dbo.tblDetailGroup AS dtl6 ON dtl6.GDetailID = Sdtl6.GDetailID LEFT OUTER JOIN\r\n" +
                            "    dbo.TUA_User AS Cr ON Snd.CreatedBy = Cr.GuCode LEFT OUTER JOIN\r\n" +
                            "    dbo.TUA_User AS Lu ON Snd.LastUpdatedBy = Lu.GuCode";
            // View_Sanadrad resolves each of the three sub detail levels twice: first to its sub
            // detail row, then through that row's GDetailID to tblDetailGroup, so DetailName,
            // DetailName5 and DetailName6 stay NULL whenever that level is empty. Srad.CreatedBy
            // and Srad.CreatedDate belong to the line, while MCreatedDate, CreatedByName and
            // LastUpdatedByName come from the voucher header. A line whose ArticleTypeCode or
            // currency has no match keeps its amounts and gets NULL names. For example, every line
            // of a voucher with OperKind 110 reports that voucher's own GSanadID as GOperID,
            // whatever Snd.GOperID holds.
            ExecuteCommand(query);


            // These add nullable columns to rows that already exist, so old rows get NULL. Running
            // the ADD statements again fails because the columns are already present.
            query = "ALTER TABLE dbo.tmpPrintSanad ADD DocDate nvarchar(10) NULL";
            // The width nvarchar(10) matches the @SanadDate parameter of stp_PrintSanadNew, which
            // copies that value straight into DocDate for every row it writes. A longer date
            // string is therefore already cut to ten characters at the parameter. DocDate is text,
            // not a date type, so nothing converts or checks the date format on insert.
            ExecuteCommand(query);
            // GSanadID is the key that stp_PrintSanadNew uses to delete, fill and read its rows.
            // Rows written before this column existed get NULL here. Because NULL never equals
            // @GSanadID, that procedure neither removes nor returns those rows.
            query = "ALTER TABLE dbo.tmpPrintSanad ADD GSanadID uniqueidentifier NULL";
            // The column is uniqueidentifier so that the procedure's final SELECT can join
            // tmpPrintSanad.GSanadID directly to tblSanad.GSanadID. That join is how each printed
            // row gets CreatedByName, OkByName, CreatedDate and OkDate from its own voucher.
            // Because it is an inner join, a row whose voucher is no longer in tblSanad drops out
            // of the result.
            ExecuteCommand(query);
            // DocNote is widened to nvarchar(MAX) to match the @DocNote and @Docdes variables, so
            // long line descriptions are stored without being cut off.
            query = "ALTER TABLE dbo.tmpPrintSanad ALTER COLUMN DocNote nvarchar(MAX) NULL";
            // NULL is written out so the column stays nullable after the type change. Changing a
            // column to the type it already has succeeds, unlike the two ADD statements, so this
            // step on its own can be repeated. Besides @Docdes and account names, DocNote also
            // receives the built sub detail text, which is held in @detailDes, an nvarchar(100)
            // variable.
            ExecuteCommand(query);

            // Fills tmpPrintSanad for the single voucher @GSanadID and returns it. Only that
            // voucher's earlier rows are removed first and only its rows are returned, so prints
            // of different vouchers leave each other's rows alone. @SanadNo and @SanadDate are only copied into
            // the output rows; the lines are chosen by @GSanadID alone.
            query = "ALTER PROCEDURE [dbo].[stp_PrintSanadNew]\r\n" +
                            "(\r\n" +
                            "\t@SanadNo nvarchar(10),\r\n" +
                            "\t@SanadDate nvarchar(10),\r\n" +
                            "\t@GSanadID uniqueidentifier\r\n" +
                            ")\r\n" +
                            "AS\r\n" +
                            "BEGIN\r\n" +
                            "    declare @DocType char(1)\r\n" +
                            "    declare @year smallint\r\n" +
                            "    DECLARE @code     nvarchar(25)\r\n" +
                            "    DECLARE @sumdebit numeric(18,0), @sumcredit numeric(18,0) ,@KSumDebit numeric(18,0)  ,@Ksumcredit numeric(18,0)\r\n" +
                            "    DECLARE @docdebit numeric(18,0) , @doccredit numeric(18,0) ,@DocPrice Numeric(18,0)\r\n" +
                            "    DECLARE @firstDoc INT , @lastDoc INT\r\n" +
                            "    DECLARE @PriceType  CHAR(1),@Flag Char(1), @Price Float\r\n" +
                            "    DECLARE @RowNo INT, @Gen   nvarchar(25)  ,@Aux   nvarchar(25)  ,@Det  nvarchar(25)\r\n" +
                            "    DECLARE @DocNote  nvarchar(MAX) , @Star Char(1), @Docdes nvarchar(MAX)\r\n" +
                            "    DECLARE @OldPriceType Char(1) , @OldGen nvarChar (25) ,  @OldAux nvarChar(25)\r\n" +
                            "    DECLARE @GAccId uniqueidentifier, @GSanadradID uniqueidentifier, @GSubDetailCode uniqueidentifier, @GDetailCode Smallint, @detailDes nvarchar(100)\r\n" +
                            "    DECLARE @GSubDetailCode5 uniqueidentifier, @detailDes5 nvarchar(100)\r\n" +
                            "    DECLARE @GSubDetailCode6 uniqueidentifier, @detailDes6 nvarchar(100)\r\n" +
                            "    DECLARE @Arz int, @ArzDes nvarchar(100)\r\n" +
                            "    DECLARE @Sub nvarchar(20),  @Sub5 nvarchar(20),  @Sub6 nvarchar(20)\r\n" +
                            "    ----\r\n" +
                            "    Declare @LenGroup int, @LenKol int, @LenMoin int\r\n" +
                            "    Select @LenGroup = LenGroup From tblOrganDesc\r\n" +
                            "    Select @LenKol = LenKol From tblOrganDesc\r\n" +
                            "    Select @LenMoin = LenMoein From tblOrganDesc\r\n" +
                            "    ----\r\n" +
                            "    ---\r\n" +
                            "    DECLARE @subdetailDes nvarchar(100)\r\n" +
                            "    ---\r\n" +
                            "    DECLARE @Type char(1)\r\n" +
                            "    DECLARE @No nvarchar(10)\r\n" +
                            "    DECLARE @Date nvarchar(10)\r\n" +
                            "    --------------------------------------\r\n" +
                            "    DELETE FROM tmpPrintSanad WHERE GSanadID = @GSanadID\r\n" +
                            "    SET @firstDoc = 1\r\n" +
                            "    SET @lastDoc  = 100\r\n" +
                            "    DECLARE Doc SCROLL CURSOR FOR\r\n" +
                            "    SELECT dbo.tblCoding.AccCode, dbo.tblSanadrad.Debit, dbo.tblSanadrad.Credit, dbo.tblSanadrad.Description,\r\n" +
                            "           dbo.tblSanadrad.GSanadradID, CASE dbo.tblSanadrad.Debit When 0 THEN 2 ELSE 1 END AS PriceType,\r\n" +
                            "           GSubDetailID, GSubDetailID5, GSubDetailID6\r\n" +
                            "    FROM dbo.tblCoding INNER JOIN\r\n" +
                            "\t\t dbo.tblSanadrad ON dbo.tblCoding.GAccID = dbo.tblSanadrad.GAccID INNER JOIN\r\n" +
                            "\t\t dbo.tblSanad ON dbo.tblSanad.GSanadID = dbo.tblSanadrad.GSanadID\r\n" +
                            "    WHERE dbo.tblSanadrad.GSanadID = @GSanadID\r\n" +
                            "    ORDER BY PriceType, AccCode\r\n" +
                            "    SET @Type= @DocType\r\n" +
                            "    SET @No = @SanadNo\r\n" +
                            "    SET @Date = @SanadDate\r\n" +
                            "    SET @OldPriceType = 0\r\n" +
                            "    SET @OldGen = 0\r\n" +
                            "    SET @OldAux = 0\r\n" +
                            "    SET @Star = ' '\r\n" +
                            "    SET @sumdebit = 0\r\n" +
                            "    SET @sumcredit = 0\r\n" +
                            "    SET @GSanadradID = null\r\n" +
                            "    SET @RowNo = 0\r\n" +
                            "    SET @DocPrice = 0\r\n" +
                            "    SET @GSubDetailCode = null\r\n" +
                            "    OPEN DOC\r\n" +
                            "    FETCH NEXT FROM Doc INTO @code , @DocDebit , @DocCredit , @Docdes , @GSanadradID, @PriceType, @GSubDetailCode, @GSubDetailCode5, @GSubDetailCode6\r\n" +
                            "    WHILE @@FETCH_STATUS = 0\r\n" +
                            "    BEGIN\r\n" +
                            "\t    print @code\r\n" +
                            "\t    SET @code = ltrim(rtrim(@code))\r\n" +
                            "\t    Set @Gen = substring(@code, 1, @LenGroup + @LenKol)\r\n" +
                            "\t    SET @Aux = substring(@code,@LenGroup + @LenKol + 1, @LenMoin)\r\n" +
                            "\t    IF (@gen  <>  @OldGen  OR @PriceType  <> @OldPriceType )\r\n" +
                            "\t    BEGIN\r\n" +
                            "\t\t    IF @PriceType = 2\r\n" +
                            "\t\t    BEGIN\r\n" +
                            "\t\t    SELECT @sumdebit = 0, @sumcredit = SUM(ISNULL(tblSanadrad.Credit,0)) FROM tblSanadrad\r\n" +
                            "\t\t    INNER JOIN tblCoding On tblCoding.GAccID = tblSanadrad.GAccID\r\n" +
                            "\t\t\t    WHERE GSanadID = @GSanadID AND SUBSTRING(tblCoding.AccCode,1,@LenGroup + @LenKol) = @Gen\r\n" +
                            "\t\t    END\r\n" +
                            "\t\t    ELSE\r\n" +
                            "\t\t    BEGIN\r\n" +
                            "\t\t    SELECT @sumdebit = SUM(ISNULL(tblSanadrad.Debit,0)), @sumcredit = 0 FROM tblSanadrad\r\n" +
                            "\t\t    INNER JOIN tblCoding On tblCoding.GAccID = tblSanadrad.GAccID\r\n" +
                            "\t\t\t    WHERE GSanadID = @GSanadID AND substring(tblCoding.AccCode,1,@LenGroup + @LenKol) = @Gen\r\n" +
                            "\t\t    END\r\n" +
                            "\t\t    SET @KSumDebit = @KSumDebit + @sumDebit\r\n" +
                            "\t\t    SET @KSumCredit = @KSumCredit + @sumCredit\r\n" +
                            "\t\t    IF @Aux <> 0\r\n" +
                            "\t\t    BEGIN\r\n" +
                            "\t\t\t     SET @Flag = 1\r\n" +
                            "\t\t\t     SET  @Star = ' '\r\n" +
                            "\t\t\t    SELECT  @DocNote = AccName  FROM tblCoding WHERE AccCode = @Gen  --And  AccLevel = 1\r\n" +
                            "\t\t\t    SET @RowNo = @RowNo +  1\r\n" +
                            "\t\t\t    INSERT INTO tmpPrintSanad (GSanadId, DocType, DocNo, DocDate, RowNo, Gen, Aux, DocNote, Price, Debit, Credit, PriceType, Star, SubDetailCode, SubDetailCode5, SubDetailCode6)\r\n" +
                            "\t\t\t\t\t     VALUES (@GSanadId, @Type, @SanadNo, @SanadDate, @RowNo, @Gen, 0, @DocNote, 0, @sumDebit, @sumCredit, @PriceType, @Star, 0, 0, 0)\r\n" +
                            "\t\t    END\r\n" +
                            "\t\t    SET @OldGen = @Gen\r\n" +
                            "\t\t    SET @OldAux = 0\r\n" +
                            "\t\t    SET @OldPriceType =  @PriceType\r\n" +
                            "\t    END\r\n" +
                            "\t    IF  @Aux =0\r\n" +
                            "\t    BEGIN\r\n" +
                            "\t\t    SET @Flag = 1\r\n" +
                            "\t\t    SET  @Star = ' '\r\n" +
                            "\t\t    SELECT  @DocNote = AccName  FROM tblCoding WHERE AccCode = @Gen  --And  AccLevel = 1\r\n" +
                            "\t\t    SET @RowNo = @RowNo +  1\r\n" +
                            "\t\t    INSERT INTO tmpPrintSanad (GSanadId, DocType,DocNo, DocDate,RowNo  , Gen , Aux  , DocNote,Price  , Debit , Credit  , PriceType ,Star ,GSubDetailID,GSubDetailID5,GSubDetailID6)\r\n" +
                            "\t\t\t     VALUES (@GSanadId, @Type, @SanadNo, @SanadDate,@RowNo, @Gen, 0, @DocNote, 0,  @DocDebit ,@DocCredit ,  @PriceType  ,@Star, @GSubDetailCode,@GSubDetailCode5,@GSubDetailCode6)\r\n" +
                            "\t    END\r\n" +
                            "\t    IF \t@Aux <> 0  --AND @Det = 0\r\n" +
                            "\t    BEGIN\r\n" +
                            "\t\t    --SET @SubDetailCode = 0\r\n" +
                            "\t\t    SET @Flag = 3\r\n" +
                            "\t\t    SET  @Star = '*'\r\n" +
                            "\t\t    SET @sumdebit  = @DocDebit\r\n" +
                            "\t\t    SET @SumCredit = @DocCredit\r\n" +
                            "\t\t    Select  @DocNote = AccName  FROM tblCoding WHERE AccCode = @Gen+@Aux  --And  AccLevel = 2\r\n" +
                            "\t\t    SET @RowNo = @RowNo +  1\r\n" +
                            "\t\t    IF @sumdebit > 0\r\n" +
                            "\t\t\t    SET @price = @sumdebit\r\n" +
                            "\t\t    ELSE\r\n" +
                            "\t\t\t    SET @price = @sumcredit\r\n" +
                            "\t\t    INSERT INTO tmpPrintSanad (GSanadId, DocType ,DocNo, DocDate , RowNo  , Gen , Aux , DocNote,Price  , Debit , Credit  , PriceType ,Star ,SubDetailCode,SubDetailCode5,SubDetailCode6)\r\n" +
                            "\t\t\t     VALUES (@GSanadId, @Type,@No, @Date ,@RowNo, 0, @aux, @DocNote, @Price,  0 ,0 ,  @PriceType ,@Star , '' ,'', '')\r\n" +
                            "\t    END\r\n" +
                            "\t    Select @GAccId = GAccId From tblCoding  Where AccCode = @Code\r\n" +
                            "\t    IF(@GSubDetailCode is not null and @GSubDetailCode <> '00000000-0000-0000-0000-000000000000' )\r\n" +
                            "\t    BEGIN\r\n" +
                            "\t\t    Select @Sub = SubDetailCode From tblSubDetailGroup Where GSubDetailID = @GSubDetailCode\r\n" +
                            "\t\t    SET  @Star = ' '\r\n" +
                            "\t\t\t    SELECT @subdetailDes = dbo.tblSubDetailGroup.SubDetailName , @detailDes = dbo.tblDetailGroup.DetailName\r\n" +
                            "\t\t\t    FROM   dbo.tblDetailGroup INNER JOIN\r\n" +
                            "                          dbo.tblSubDetailGroup ON dbo.tblDetailGroup.GDetailID = dbo.tblSubDetailGroup.GDetailID\r\n" +
                            "                          Where dbo.tblSubDetailGroup.GSubDetailID = @GSubDetailCode\r\n" +
                            "\t\t\t    SET @detailDes = ltrim(rtrim(@detailDes))+' / '+ltrim(rtrim(@subdetailDes ))\r\n" +
                            "\t\t\t    INSERT INTO tmpPrintSanad (GSanadId, DocType ,DocNo, DocDate, RowNo, Gen, Aux, DocNote, Price, Debit, Credit, PriceType, Star, SubDetailCode)\r\n" +
                            "\t\t\t\t    VALUES (@GSanadId, @Type ,@SanadNo, @SanadDate , 0, 0, 0, @Detaildes, 0, 0 ,0 , 0  ,@Star , @Sub )\r\n" +
                            "\t\t\t    SET @GSubDetailCode = null\r\n" +
                            "\t\t\t    --FETCH NEXT FROM Groupname  INTO @DetailCode , @SubDetailCode\r\n" +
                            "\t    END\r\n" +
                            "\t    IF(@GSubDetailCode5 is not null and @GSubDetailCode5 <> '00000000-0000-0000-0000-000000000000' )\r\n" +
                            "\t    BEGIN\r\n" +
                            "\t\t\t    Select @Sub = SubDetailCode From tblSubDetailGroup Where GSubDetailID = @GSubDetailCode5\r\n" +
                            "\t\t\t    SET  @Star = ' '\r\n" +
                            "\t\t\t    SELECT @subdetailDes = dbo.tblSubDetailGroup.SubDetailName , @detailDes = dbo.tblDetailGroup.DetailName\r\n" +
                            "\t\t\t    FROM   dbo.tblDetailGroup INNER JOIN\r\n" +
                            "                          dbo.tblSubDetailGroup ON dbo.tblDetailGroup.GDetailID = dbo.tblSubDetailGroup.GDetailID\r\n" +
                            "                          Where dbo.tblSubDetailGroup.GSubDetailID = @GSubDetailCode5\r\n" +
                            "\t\t\t    SET @detailDes = ltrim(rtrim(@detailDes))+' / '+ltrim(rtrim(@subdetailDes ))\r\n" +
                            "\t\t\t    INSERT INTO tmpPrintSanad (GSanadId, DocType, DocNo, DocDate, RowNo, Gen, Aux, DocNote, Price  , Debit , Credit  , PriceType ,Star ,SubDetailCode, SubDetailCode5,SubDetailCode6)\r\n" +
                            "\t\t\t\t    VALUES (@GSanadId, @Type ,@SanadNo, @SanadDate, 0, 0, 0, @Detaildes, 0, 0 ,0 , 0, @Star , @Sub, 'سطح 5', '' )\r\n" +
                            "\t\t\t    SET @GSubDetailCode5 = null\r\n" +
                            "\t\t\t    --FETCH NEXT FROM Groupname  INTO @DetailCode , @SubDetailCode\r\n" +
                            "\t    END\r\n" +
                            "\t    IF(@GSubDetailCode6 is not null and @GSubDetailCode6 <> '00000000-0000-0000-0000-000000000000' )\r\n" +
                            "\t    BEGIN\r\n" +
                            "\t\t\t    Select @Sub = SubDetailCode From tblSubDetailGroup Where GSubDetailID = @GSubDetailCode6\r\n" +
                            "\t\t\t    SET  @Star = ' '\r\n" +
                            "\t\t\t    SELECT @subdetailDes = dbo.tblSubDetailGroup.SubDetailName , @detailDes = dbo.tblDetailGroup.DetailName\r\n" +
                            "\t\t\t    FROM   dbo.tblDetailGroup INNER JOIN\r\n" +
                            "                          dbo.tblSubDetailGroup ON dbo.tblDetailGroup.GDetailID = dbo.tblSubDetailGroup.GDetailID\r\n" +
                            "                          Where dbo.tblSubDetailGroup.GSubDetailID = @GSubDetailCode6\r\n" +
                            "\t\t\t    SET @detailDes = ltrim(rtrim(@detailDes))+' / '+ltrim(rtrim(@subdetailDes ))\r\n" +
                            "\t\t\t    INSERT INTO tmpPrintSanad (GSanadId, DocType ,DocNo, DocDate ,RowNo  , Gen , Aux  , DocNote , Price  , Debit , Credit  , PriceType ,Star ,SubDetailCode, SubDetailCode5,SubDetailCode6)\r\n" +
                            "\t\t\t\t    VALUES (@GSanadId, @Type ,@SanadNo, @SanadDate, 0, 0, 0, @Detaildes, 0, 0 ,0 , 0  ,@Star , @Sub, 'سطح 6',  '')\r\n" +
                            "\t\t\t    SET @GSubDetailCode6 = null\r\n" +
                            "\t\t\t    --FETCH NEXT FROM Groupname  INTO @DetailCode , @SubDetailCode\r\n" +
                            "\t    END\r\n" +
                            "\t    SET @Flag = 2\r\n" +
                            "\t    SET @Star = ' '\r\n" +
                            "        INSERT INTO tmpPrintSanad (GSanadId, DocType, DocNo, DocDate, RowNo, Gen, Aux, DocNote,Price, Debit, Credit, PriceType, Star, SubDetailCode)\r\n" +
                            "\t\t\t     VALUES (@GSanadId, @Type ,@SanadNo, @SanadDate, 0, 0, 0, @Docdes, 0, 0 ,0 , 0, @Star , '0')\r\n" +
                            "\t    FETCH NEXT FROM Doc INTO @code , @DocDebit , @DocCredit , @Docdes , @GSanadradID, @PriceType, @GSubDetailCode, @GSubDetailCode5, @GSubDetailCode6\r\n" +
                            "    END\r\n" +
                            "    SET @Flag = 0\r\n" +
                            "    CLOSE doc\r\n" +
                            "    DEALLOCATE doc\r\n" +
                            "    SELECT TPS.GSanadID, ISNULL(DocType,'') AS DocType, DocNo, DocDate, RowNo, Gen, Aux, ISNULL(DocNote,'') AS DocNote,\r\n" +
                            "            Price, Debit, Credit, PriceType, Star, ISNULL(SubDetailCode,0) AS SubDetailCode, ISNULL(SubDetailCode5,0) AS SubDetailCode5,\r\n" +
                            "            ISNULL(SubDetailCode6,0) AS SubDetailCode6, Cr.uName AS CreatedByName, Ob.uName AS OkByName, Snd.CreatedDate, Snd.OkDate\r\n" +
                            "    FROM  tmpPrintSanad AS TPS INNER JOIN tblSanad AS Snd ON TPS.GSanadID = Snd.GSanadID LEFT OUTER JOIN\r\n" +
                            "\t\tTUA_User AS Cr ON Snd.CreatedBy = Cr.GuCode LEFT OUTER JOIN\r\n" +
                            "\t\tTUA_User AS Ob ON Snd.OkBy = Ob.GuCode\r\n" +
                            "    WHERE TPS.GSanadID = @GSanadID\r\n" +
                            "\tORDER BY id\r\n" +
                            "END";
            // Codes are split using the lengths in tblOrganDesc: with LenGroup 1, LenKol 2 and
            // LenMoin 3, code '101002' gives @Gen '101' and @Aux '002'. The cursor sorts by side
            // (a zero Debit counts as side 2), then by code, so lines that share a prefix arrive
            // together. When @Gen or the side changes and @Aux is not 0, a header row carries that
            // prefix's total for the side. A line whose @Aux is 0 is printed with its own amounts,
            // and any other line gets a starred row with its account name and Price. Each line
            // then adds one row per set sub detail level and one description row, both with RowNo
            // 0.
            ExecuteCommand(query);

            // Builds a four-level print for every voucher whose SanadNo lies between the two
            // bounds. aKind 1 is the Kol total, 2 the account total, 3 the sub detail line and 4
            // the plain line with its description. The bounds are nvarchar, so BETWEEN compares
            // text: with bounds '1' and '2', the number '100' is included and '3' is not.
            // @OperKind 0 selects every operation kind. RowNo casts SanadNo to BIGINT, so a
            // voucher number that is not numeric stops the whole call.
            query = "ALTER PROCEDURE [dbo].[usp_PrintSanadNew2]\r\n" +
                "(\r\n" +
                "    @SanadID1 nvarchar(10),\r\n" +
                "    @SanadID2 nvarchar(10),\r\n" +
                "    @FinancialYear int,\r\n" +
                "    @OperKind tinyint\r\n" +
                ")\r\n" +
                "As\r\n" +
                "SELECT TOP 100 PERCENT ROW_NUMBER() Over (ORDER BY CAST(SanadNo AS BIGINT), PriceKind, KolAccCode DESC, AccCode, SubDetailCode6, SubDetailCode5, SubDetailCode, SanadradId, JozPrice DESC) AS RowNo\r\n" +
                "    ,KolAccCode, AccCode, SubDetailCode, SubDetailCode5, SubDetailCode6, Debit, Credit, JozPrice, PriceKind, Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, aKind, SanadMosalsal\r\n" +
                "FROM   (SELECT KolAccCode, '' AS AccCode, '' AS SubDetailCode, '' AS SubDetailCode5, '' AS SubDetailCode6, SUM(Debit) AS Debit, SUM(Credit) AS Credit, 0 AS JozPrice,\r\n" +
                "                PriceKind, KolAccName AS Description, SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 1 AS aKind, SanadMosalsal\r\n" +
                "        FROM  dbo.View_SanadInfo\r\n" +
                "        WHERE  (SanadNo BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)\r\n" +
                "        GROUP BY KolAccCode, PriceKind, KolAccName, SanadID, SanadNo, SanadDate, CreatorName, UpdaterName, ConfirmName, SanadMosalsal\r\n" +
                "        UNION ALL\r\n" +
                "        SELECT KolAccCode, AccCode, '' AS SubDetailCode, '' AS SubDetailCode5, '' AS SubDetailCode6, 0 AS Debit, 0 AS Credit, SUM(Debit) + SUM(Credit) AS JozPrice,\r\n" +
                "                PriceKind, AccName AS Description, SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 2 AS aKind, SanadMosalsal\r\n" +
                "        FROM   dbo.View_SanadInfo\r\n" +
                "        WHERE  (SanadNo BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)\r\n" +
                "        GROUP BY KolAccCode, AccCode, PriceKind, AccName, SanadID, SanadNo, SanadDate, CreatorName, UpdaterName, ConfirmName, SanadMosalsal\r\n" +
                "        UNION ALL\r\n" +
                "        SELECT KolAccCode, AccCode, ISNULL(SubDetailCode, '') AS SubDetailCode, ISNULL(SubDetailCode5, '') AS SubDetailCode5, ISNULL(SubDetailCode6, '')\r\n" +
                "                AS SubDetailCode6, 0 AS Debit, 0 AS Credit, Debit + Credit AS JozPrice, PriceKind, ISNULL(SubDetailName, '') + '/' + ISNULL(SubDetailName5, '')\r\n" +
                "                + '/' + ISNULL(SubDetailName6, '') AS Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, 3 AS aKind, SanadMosalsal\r\n" +
                "        FROM   dbo.View_SanadInfo\r\n" +
                "        WHERE  GSubDetailID IS NOT NULL AND (SanadNo BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)\r\n" +
                "        UNION ALL\r\n" +
                "        SELECT KolAccCode, AccCode, ISNULL(SubDetailCode, '') AS SubDetailCode, ISNULL(SubDetailCode5, '') AS SubDetailCode5, ISNULL(SubDetailCode6, '')\r\n" +
                "                AS SubDetailCode6, 0 AS Debit, 0 AS Credit, 0 AS JozPrice, PriceKind, Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, 4 AS aKind, SanadMosalsal\r\n" +
                "        FROM   dbo.View_SanadInfo\r\n" +
                "        WHERE  (SanadNo BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)) AS Sanads\r\n" +
                "ORDER BY SanadID, PriceKind, KolAccCode DESC, AccCode, SubDetailCode6, SubDetailCode5, SubDetailCode, SanadradId, JozPrice DESC";
            // Within each voucher and side, the sort keys put the rows in print order. The aKind 1
            // row has AccCode '' and so comes before its accounts. The aKind 2 row has empty sub
            // detail codes and SanadradId 0, which puts it before the account's lines when their
            // ids are above 0. JozPrice DESC puts a line's aKind 3 row ahead of its aKind 4 row.
            // Example: debit lines of 300 and 200 on one account under Kol '101' give an aKind 1
            // row with Debit 500, an aKind 2 row with JozPrice 500, and aKind 3 rows with JozPrice
            // 300 and 200. RowNo follows the numeric SanadNo, but rows are returned in SanadID
            // order.
            ExecuteCommand(query);

            // Same ranges, filters and sort as usp_PrintSanadNew2, plus the voucher description,
            // operation kind name and status name. Levels 2 and 3 are DISTINCT rows with JozPrice
            // 0, so the amounts appear only on the Kol total (aKind 1) and on each line (aKind 4).
            // Level 3 is kept only where SubDetailCode is not empty, whereas usp_PrintSanadNew2
            // tests GSubDetailID for NULL.
            query = "ALTER PROCEDURE [dbo].[usp_PrintSanadNew21]\r\n" +
                "(\r\n" +
                "    @SanadID1 nvarchar(10),\r\n" +
                "    @SanadID2 nvarchar(10),\r\n" +
                "    @FinancialYear int,\r\n" +
                "    @OperKind Tinyint\r\n" +
                ")\r\n" +
                "As\r\n" +
                "SELECT  ROW_NUMBER() Over (ORDER BY CAST(SanadNo AS BIGINT), PriceKind, KolAccCode DESC, AccCode, SubDetailCode6, SubDetailCode5, SubDetailCode, SanadradId, JozPrice DESC) AS RowNo, SanadDesc, OperKindName, StatusName,\r\n" +
                "        KolAccCode, AccCode, SubDetailCode, SubDetailCode5, SubDetailCode6, Debit, Credit, JozPrice, PriceKind, [Description], SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, aKind, SanadMosalsal\r\n" +
                "FROM  (SELECT KolAccCode, '' AS AccCode, '' AS SubDetailCode, '' AS SubDetailCode5, '' AS SubDetailCode6, SUM(Debit) AS Debit, SUM(Credit) AS Credit, 0 AS JozPrice,\r\n" +
                "                PriceKind, KolAccName AS [Description], SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 1 AS aKind, SanadMosalsal, SanadDesc, OperKindName, StatusName\r\n" +
                "        FROM  dbo.View_SanadInfo\r\n" +
                "        WHERE  (SanadNo BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)\r\n" +
                "        GROUP BY KolAccCode, PriceKind, KolAccName, SanadID, SanadNo, SanadDate, CreatorName, UpdaterName, ConfirmName, SanadMosalsal, SanadDesc, OperKindName, StatusName\r\n" +
                "        UNION ALL\r\n" +
                "        SELECT DISTINCT KolAccCode, AccCode, '' AS SubDetailCode, '' AS SubDetailCode5, '' AS SubDetailCode6, 0 AS Debit, 0 AS Credit, 0 AS JozPrice,\r\n" +
                "                PriceKind, AccName AS [Description], SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 2 AS aKind, SanadMosalsal, SanadDesc, OperKindName, StatusName\r\n" +
                "        FROM   dbo.View_SanadInfo\r\n" +
                "        WHERE  (SanadNo BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)\r\n" +
                "        UNION ALL\r\n" +
                "        SELECT DISTINCT KolAccCode, AccCode, ISNULL(SubDetailCode, '') AS SubDetailCode, ISNULL(SubDetailCode5, '') AS SubDetailCode5, ISNULL(SubDetailCode6, '')\r\n" +
                "                AS SubDetailCode6, 0 AS Debit, 0 AS Credit, 0 AS JozPrice, PriceKind, ISNULL(SubDetailName, '') + '/' + ISNULL(SubDetailName5, '')\r\n" +
                "                + '/' + ISNULL(SubDetailName6, '') AS [Description], SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 3 AS aKind, SanadMosalsal, SanadDesc, OperKindName, StatusName\r\n" +
                "        FROM   dbo.View_SanadInfo\r\n" +
                "        WHERE  ISNULL(SubDetailCode, '') <> '' AND (SanadNo BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)\r\n" +
                "        UNION ALL\r\n" +
                "        SELECT KolAccCode, AccCode, ISNULL(SubDetailCode, '') AS SubDetailCode, ISNULL(SubDetailCode5, '') AS SubDetailCode5, ISNULL(SubDetailCode6, '') AS SubDetailCode6, 0 AS Debit,\r\n" +
                "                0 AS Credit, Debit + Credit AS JozPrice, PriceKind, [Description], SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, 4 AS aKind, SanadMosalsal, SanadDesc, OperKindName, StatusName\r\n" +
                "        FROM   dbo.View_SanadInfo\r\n" +
                "        WHERE  (SanadNo BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)) AS Sanads\r\n" +
                "ORDER BY SanadID, PriceKind, KolAccCode DESC, AccCode, SubDetailCode6, SubDetailCode5, SubDetailCode, SanadradId, JozPrice DESC";
            // Levels 2 and 3 are DISTINCT and carry SanadradId 0. So two lines on the same account
            // and side, with the same sub detail codes and names, produce one aKind 3 row here,
            // where usp_PrintSanadNew2 gives one per line. A line with only SubDetailCode5 or
            // SubDetailCode6 set gets no aKind 3 row, because the filter looks only at the first
            // level. Example: debit lines of 300 and 200 under Kol '101' give an aKind 1 row with
            // Debit 500 and aKind 4 rows with JozPrice 300 and 200. There is no TOP 100 PERCENT,
            // but the outer ORDER BY still fixes the returned order.
            ExecuteCommand(query);

            // Same layout as usp_PrintSanadNew2, but with no sub detail level: only Kol totals
            // (aKind 1), account totals with JozPrice (aKind 2) and the lines themselves (aKind
            // 4). The lines carry no amount here; the amounts are on the two total levels.
            query = "CREATE PROCEDURE [dbo].[usp_PrintSanadMoin]\r\n" +
                "(\r\n" +
                "    @SanadID1 nvarchar(10),\r\n" +
                "    @SanadID2 nvarchar(10),\r\n" +
                "    @FinancialYear int,\r\n" +
                "    @OperKind tinyint\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SELECT TOP 100 PERCENT ROW_NUMBER() Over (ORDER BY CAST(SanadNo AS BIGINT), PriceKind, KolAccCode DESC, AccCode, SanadradId, JozPrice DESC) AS RowNo,\r\n" +
                "    KolAccCode, AccCode, Debit, Credit, JozPrice, PriceKind, Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, aKind, SanadMosalsal\r\n" +
                "FROM   (SELECT KolAccCode, '' AS AccCode, SUM(Debit) AS Debit, SUM(Credit) AS Credit, 0 AS JozPrice,\r\n" +
                "                PriceKind, KolAccName AS Description, SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 1 AS aKind, SanadMosalsal\r\n" +
                "        FROM  dbo.View_SanadInfo\r\n" +
                "        WHERE  (SanadNo BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)\r\n" +
                "        GROUP BY KolAccCode, PriceKind, KolAccName, SanadID, SanadNo, SanadDate, CreatorName, UpdaterName, ConfirmName, SanadMosalsal\r\n" +
                "        UNION ALL\r\n" +
                "        SELECT KolAccCode, AccCode, 0 AS Debit, 0 AS Credit, SUM(Debit) + SUM(Credit) AS JozPrice,\r\n" +
                "                PriceKind, AccName AS Description, SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 2 AS aKind, SanadMosalsal\r\n" +
                "        FROM   dbo.View_SanadInfo\r\n" +
                "        WHERE  (SanadNo BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)\r\n" +
                "        GROUP BY KolAccCode, AccCode, PriceKind, AccName, SanadID, SanadNo, SanadDate, CreatorName, UpdaterName, ConfirmName, SanadMosalsal\r\n" +
                "        UNION ALL\r\n" +
                "        SELECT KolAccCode, AccCode, 0 AS Debit, 0 AS Credit, 0 AS JozPrice,\r\n" +
                "\t\t\t\tPriceKind, Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, 4 AS aKind, SanadMosalsal\r\n" +
                "        FROM   dbo.View_SanadInfo\r\n" +
                "        WHERE  (SanadNo BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)) AS Sanads\r\n" +
                "ORDER BY SanadID, PriceKind, KolAccCode DESC, AccCode, SanadradId, JozPrice DESC";
            // With no sub detail keys, rows within a voucher side sort by Kol code descending and
            // then by account code, and the Kol row comes first because its AccCode is ''.
            // Example: debit lines of 300 on '101001' and 200 on '101002' under Kol '101' give the
            // Kol row with Debit 500, then the '101001' row with JozPrice 300, then the '101002'
            // row with JozPrice 200. Each account row precedes its own lines when line ids are
            // above 0. JozPrice adds SUM(Debit) and SUM(Credit) over one PriceKind group, so on
            // the debit side it equals the debit total when those lines have zero credit.
            ExecuteCommand(query);

            // The shortest layout: the Kol total rows (aKind 1) followed by each line's
            // description (aKind 4). The line rows carry no account code and no amount, so amounts
            // appear only at the Kol level.
            query = "CREATE PROCEDURE [dbo].[usp_PrintSanadKol]\r\n" +
                "(\r\n" +
                "    @SanadID1 nvarchar(10),\r\n" +
                "    @SanadID2 nvarchar(10),\r\n" +
                "    @FinancialYear int,\r\n" +
                "    @OperKind tinyint\r\n" +
                ")\r\n" +
                "As\r\n" +
                "SELECT TOP 100 PERCENT ROW_NUMBER() Over (ORDER BY CAST(SanadNo AS BIGINT), PriceKind, KolAccCode DESC, SanadradId, JozPrice DESC) AS RowNo,\r\n" +
                "    KolAccCode, Debit, Credit, JozPrice, PriceKind, Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, aKind, SanadMosalsal\r\n" +
                "FROM   (SELECT KolAccCode, SUM(Debit) AS Debit, SUM(Credit) AS Credit, 0 AS JozPrice,\r\n" +
                "                PriceKind, KolAccName AS Description, SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 1 AS aKind, SanadMosalsal\r\n" +
                "        FROM  dbo.View_SanadInfo\r\n" +
                "        WHERE  (SanadNo BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)\r\n" +
                "        GROUP BY KolAccCode, PriceKind, KolAccName, SanadID, SanadNo, SanadDate, CreatorName, UpdaterName, ConfirmName, SanadMosalsal\r\n" +
                "        UNION ALL\r\n" +
                "        SELECT KolAccCode, 0 AS Debit, 0 AS Credit, 0 AS JozPrice,\r\n" +
                "\t\t\t\tPriceKind, Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, 4 AS aKind, SanadMosalsal\r\n" +
                "        FROM   dbo.View_SanadInfo\r\n" +
                "        WHERE  (SanadNo BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)) AS Sanads\r\n" +
                "ORDER BY SanadID, PriceKind, KolAccCode DESC, SanadradId, JozPrice DESC";
            // KolAccCode is the finest sort key here, so within one voucher side a Kol's line rows
            // are placed after their total row only by SanadradId. The total row's SanadradId of 0
            // puts it first when line ids are above 0. Example: debit lines of 300 and 200 under
            // Kol '101' and a credit line of 500 under Kol '201' come out in this order: the '101'
            // row with Debit 500, the two debit line descriptions, the '201' row with Credit 500,
            // then its line description. Because KolAccCode sorts descending, a debit Kol '102'
            // would come before '101'.
            ExecuteCommand(query);
        }
        #endregion
    }
}
