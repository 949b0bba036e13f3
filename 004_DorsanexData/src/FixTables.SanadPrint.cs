/*
 * Brings the voucher printing schema up to date through one fixed sequence of SQL batches in
 * SanadPrint. Each batch is held in the single strSQL variable and run by ExecuteCommand. The two
 * views are redefined first and tmpPrintSanad is widened next, because the procedures that follow
 * read those view columns and write those table columns. stp_PrintSanadNew walks one tblSanad
 * document with a cursor and stages rows in tmpPrintSanad. The four usp_ procedures build their
 * rows in a single query over View_SanadInfo for a range of SanadNo values.
 */
using System;
using System.Data.SqlClient;
using System.Data.Sql;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs each batch in the order below, and no result of ExecuteCommand is used here. ALTER
        /// VIEW and ALTER PROCEDURE need their objects to exist already. The two CREATE PROCEDURE
        /// batches fail if those procedures exist, and the two ADD batches fail if those columns
        /// exist.
        /// </summary>
        private void SanadPrint()
        {
            // Reused for every batch: each assignment replaces the previous statement text before
            // the next ExecuteCommand.
            string strSQL;

            // Gives one row per tblSanadrad line, with its tblSanad header, its tblCoding account
            // and that account's parent (tblCoding_1, reached through GParentID) as
            // KolAccCode/KolAccName. The INNER JOINs drop any line whose account or parent row is
            // missing. Users, sub-details and OperKind are LEFT joins, so they may be NULL.
            // KolAccID and AccID are fixed at 0. PriceKind is 1 only when Debit > 0, so a line
            // that is zero on both sides counts as 2. A Status outside 9, 0, 1 and 2 gives a NULL
            // StatusName.
            strSQL = @"ALTER VIEW [dbo].[View_SanadInfo]
AS
SELECT        dbo.tblSanad.SanadID, dbo.tblSanad.GSanadID, dbo.tblSanad.SanadNo, dbo.tblSanad.SanadDate, dbo.tblSanad.SanadDesc, dbo.tblSanad.FinancialYear,
		0 AS KolAccID, NULL AS GKolAccID,
		tblCoding_1.AccCode AS KolAccCode,
		tblCoding_1.AccName AS KolAccName,
		0 AS AccID, NULL AS GAccID,
		dbo.tblCoding.AccCode, dbo.tblCoding.AccName,
		dbo.tblSanadrad.GSubDetailID, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName,
		dbo.tblSanadrad.GSubDetailID5,
		tblSubDetailGroup_1.SubDetailCode AS SubDetailCode5,
		tblSubDetailGroup_1.SubDetailName AS SubDetailName5,
		dbo.tblSanadrad.GSubDetailID6, tblSanad.OperKind,
		tblSubDetailGroup_2.SubDetailCode AS SubDetailCode6,
		tblSubDetailGroup_2.SubDetailName AS SubDetailName6,
		dbo.tblSanadrad.Debit, dbo.tblSanadrad.Credit, dbo.tblSanadrad.[Description], 
		CASE WHEN dbo.tblSanadrad.Debit > 0 THEN 1 ELSE 2 END AS PriceKind, dbo.tblSanadrad.SanadradID,
        dbo.tblSanadrad.GSanadradID, dbo.TUA_User.uName AS CreatorName, TUA_User_1.uName AS UpdaterName, TUA_User_2.uName AS ConfirmName,
		tblSanad.SanadMosalsal, Title AS OperKindName,
        CASE tblSanad.[Status] WHEN 9 THEN N'یادداشت'
        WHEN 0 THEN N'موقت'
        WHEN 1 THEN N'دائم'
        WHEN 2 THEN N'تصویب شده' END AS StatusName, tblSanad.[Status]
FROM            dbo.tblSanad INNER JOIN
		dbo.tblSanadrad ON dbo.tblSanad.GSanadID = dbo.tblSanadrad.GSanadID INNER JOIN
		dbo.tblCoding ON dbo.tblSanadrad.GAccID = dbo.tblCoding.GAccID INNER JOIN
		dbo.tblCoding AS tblCoding_1 ON dbo.tblCoding.GParentID = tblCoding_1.GAccID LEFT OUTER JOIN
		dbo.TUA_User ON dbo.tblSanad.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
		dbo.tblSubDetailGroup ON dbo.tblSanadrad.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS tblSubDetailGroup_2 ON tblSubDetailGroup_2.GSubDetailID = dbo.tblSanadrad.GSubDetailID6 LEFT OUTER JOIN
        dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON tblSubDetailGroup_1.GSubDetailID = dbo.tblSanadrad.GSubDetailID5 LEFT OUTER JOIN
        dbo.TUA_User AS TUA_User_2 ON TUA_User_2.GuCode = dbo.tblSanad.OkBy LEFT OUTER JOIN
		dbo.TUA_User AS TUA_User_1 ON dbo.tblSanad.LastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
		dbo.OperKind ON dbo.OperKind.Code = tblSanad.OperKind";
            // The usp_ procedures below select OperKindName, StatusName, SanadDesc and
            // SanadMosalsal from this view, so it is redefined before they are altered or created.
            ExecuteCommand(strSQL);

            // A wider per-line view over the same tables. It adds currency, article type, VAT and
            // tax fields, and the tblDetailGroup name for each of the three sub-detail levels.
            // Unlike View_SanadInfo, PriceKind here is 0 for a line with Debit > 0 and 1
            // otherwise, so the two views do not agree on that column. GOperID takes the line's
            // own GSanadID when OperKind is 110, and the header's GOperID for any other value.
            strSQL = @"ALTER VIEW [dbo].[View_Sanadrad]
AS
SELECT        Kol.GAccID AS GKolAccID, Kol.AccCode AS KolCode, Kol.AccName AS KolName, Srad.GSanadID, Srad.GSanadradID, Srad.SanadradID,
    Srad.GAccID, Srad.Debit, Srad.Credit, Srad.AccKind, Srad.SerialId, Moin.AccCode, Moin.AccName, Srad.Description, Srad.GSubDetailID,
	Sdtl4.SubDetailName, Sdtl4.SubDetailCode, Srad.GSubDetailID5, Srad.GSubDetailID6, Sdtl5.SubDetailName AS SubDetailName5,
	Sdtl6.SubDetailName AS SubDetailName6, Sdtl6.SubDetailCode AS SubDetailCode6, Sdtl5.SubDetailCode AS SubDetailCode5,
	Sdtl4.GDetailID, Sdtl6.GDetailID AS GDetailID6, Sdtl5.GDetailID AS GDetailID5, CASE WHEN Srad.Debit > 0 THEN 0 ELSE 1 END AS PriceKind,
	Srad.GCurrencyTypeID, Srad.CurrencyPrice, Srad.CurrencyRate, Ct.CurrencyTypeName, Snd.SanadNo, Snd.SanadDate, Srad.GCompanyID,
	Snd.FinancialYear, Snd.OperKind, Srad.GSubDetailIDVAT, CASE Snd.OperKind WHEN 110 THEN Srad.GSanadID ELSE Snd.GOperID END AS GOperID,
	Snd.Status, Srad.VATKind, Srad.MashmolKind, Srad.CreatedBy, Srad.CreatedDate, dtl4.DetailName AS DetailName, dtl5.DetailName AS DetailName5,
	dtl6.DetailName AS DetailName6,	Cr.uName AS CreatedByName, Snd.CreatedDate AS MCreatedDate, Lu.uName AS LastUpdatedByName, LastUpdatedDate,
	Srad.ArticleTypeCode, Act.ArticleTypeName, Snd.SanadDesc, Srad.HasDuplicate, Srad.TaxId, Srad.TaxIdDateTime, Srad.TaxIdUserId
FROM dbo.tblSanad AS Snd INNER JOIN
    dbo.tblSanadrad AS Srad ON Srad.GSanadID = Snd.GSanadID INNER JOIN
    dbo.tblCoding AS Moin ON Srad.GAccID = Moin.GAccID INNER JOIN
    dbo.tblCoding AS Kol ON Moin.GParentID = Kol.GAccID LEFT OUTER JOIN
    dbo.ArticleType AS Act ON Srad.ArticleTypeCode = Act.ArticleTypeCode LEFT OUTER JOIN
    dbo.CurrencyType AS Ct ON Srad.GCurrencyTypeID = Ct.GCurrencyTypeID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON Srad.GSubDetailID = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblDetailGroup AS dtl4 ON dtl4.GDetailID = Sdtl4.GDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Srad.GSubDetailID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblDetailGroup AS dtl5 ON dtl5.GDetailID = Sdtl5.GDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Srad.GSubDetailID6 = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblDetailGroup AS dtl6 ON dtl6.GDetailID = Sdtl6.GDetailID LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON Snd.CreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON Snd.LastUpdatedBy = Lu.GuCode";
            // None of the procedures in this method reads View_Sanadrad.
            ExecuteCommand(strSQL);

            // stp_PrintSanadNew writes its @SanadDate parameter, also nvarchar(10), into DocDate
            // on the numbered rows it stages.
            strSQL = @"ALTER TABLE dbo.tmpPrintSanad ADD DocDate nvarchar(10) NULL";
            ExecuteCommand(strSQL);

            // Every insert in stp_PrintSanadNew sets GSanadID. Its final SELECT inner-joins on
            // this column to reach tblSanad for creator and approver names, so the column must be
            // filled for a row to be returned.
            strSQL = @"ALTER TABLE dbo.tmpPrintSanad ADD GSanadID uniqueidentifier NULL";
            ExecuteCommand(strSQL);

            // DocNote receives account names, joined detail names and each line's Description, all
            // held in nvarchar(MAX) variables in the procedure. Widening the column keeps a long
            // Description from overflowing it.
            strSQL = @"ALTER TABLE dbo.tmpPrintSanad ALTER COLUMN DocNote nvarchar(MAX) NULL";
            ExecuteCommand(strSQL);

            // Stages the print layout of the one tblSanad document given by @GSanadID and returns
            // it; @SanadNo and @SanadDate are only copied onto the staged rows. Every call first
            // removes only this document's rows from tmpPrintSanad. Each line's trimmed
            // AccCode is split using the tblOrganDesc lengths: @Gen takes its first
            // LenGroup+LenKol characters and @Aux the next LenMoin. The cursor visits lines with a
            // nonzero Debit (PriceType 1) before the rest (PriceType 2), then sorts by AccCode.
            strSQL = @"ALTER PROCEDURE [dbo].[stp_PrintSanadNew]
(
	@SanadNo nvarchar(10),
	@SanadDate nvarchar(10),
	@GSanadID uniqueidentifier
)
AS
BEGIN
    declare @DocType char(1)
    declare @year smallint
    DECLARE @code     nvarchar(25)
    DECLARE @sumdebit numeric(18,0), @sumcredit numeric(18,0) ,@KSumDebit numeric(18,0)  ,@Ksumcredit numeric(18,0)
    DECLARE @docdebit numeric(18,0) , @doccredit numeric(18,0) ,@DocPrice Numeric(18,0)
    DECLARE @firstDoc INT , @lastDoc INT 
    DECLARE @PriceType  CHAR(1),@Flag Char(1), @Price Float
    DECLARE @RowNo INT, @Gen   nvarchar(25)  ,@Aux   nvarchar(25)  ,@Det  nvarchar(25)
    DECLARE @DocNote  nvarchar(MAX) , @Star Char(1), @Docdes nvarchar(MAX)
    DECLARE @OldPriceType Char(1) , @OldGen nvarChar (25) ,  @OldAux nvarChar(25)
    DECLARE @GAccId uniqueidentifier, @GSanadradID uniqueidentifier, @GSubDetailCode uniqueidentifier, @GDetailCode Smallint, @detailDes nvarchar(100)
    DECLARE @GSubDetailCode5 uniqueidentifier, @detailDes5 nvarchar(100)
    DECLARE @GSubDetailCode6 uniqueidentifier, @detailDes6 nvarchar(100)
    DECLARE @Arz int, @ArzDes nvarchar(100)
    DECLARE @Sub nvarchar(20),  @Sub5 nvarchar(20),  @Sub6 nvarchar(20)
    ----
    Declare @LenGroup int, @LenKol int, @LenMoin int
    Select @LenGroup = LenGroup From tblOrganDesc
    Select @LenKol = LenKol From tblOrganDesc
    Select @LenMoin = LenMoein From tblOrganDesc
    ----
    ---
    DECLARE @subdetailDes nvarchar(100)
    ---
    DECLARE @Type char(1)
    DECLARE @No nvarchar(10)
    DECLARE @Date nvarchar(10)
    --------------------------------------
    DELETE FROM tmpPrintSanad WHERE GSanadID = @GSanadID
    SET @firstDoc = 1
    SET @lastDoc  = 100
    DECLARE Doc SCROLL CURSOR FOR 
    SELECT dbo.tblCoding.AccCode, dbo.tblSanadrad.Debit, dbo.tblSanadrad.Credit, dbo.tblSanadrad.Description,
           dbo.tblSanadrad.GSanadradID, CASE dbo.tblSanadrad.Debit When 0 THEN 2 ELSE 1 END AS PriceType,
           GSubDetailID, GSubDetailID5, GSubDetailID6
    FROM dbo.tblCoding INNER JOIN 
		 dbo.tblSanadrad ON dbo.tblCoding.GAccID = dbo.tblSanadrad.GAccID INNER JOIN
		 dbo.tblSanad ON dbo.tblSanad.GSanadID = dbo.tblSanadrad.GSanadID
    WHERE dbo.tblSanadrad.GSanadID = @GSanadID
    ORDER BY PriceType, AccCode
    SET @Type= @DocType
    SET @No = @SanadNo
    SET @Date = @SanadDate
    SET @OldPriceType = 0
    SET @OldGen = 0
    SET @OldAux = 0
    SET @Star = ' '
    SET @sumdebit = 0
    SET @sumcredit = 0
    SET @GSanadradID = null 
    SET @RowNo = 0
    SET @DocPrice = 0 
    SET @GSubDetailCode = null   
    OPEN DOC
    FETCH NEXT FROM Doc INTO @code , @DocDebit , @DocCredit , @Docdes , @GSanadradID, @PriceType, @GSubDetailCode, @GSubDetailCode5, @GSubDetailCode6
    WHILE @@FETCH_STATUS = 0
    BEGIN
	    print @code
	    SET @code = ltrim(rtrim(@code))
	    Set @Gen = substring(@code, 1, @LenGroup + @LenKol)
	    SET @Aux = substring(@code,@LenGroup + @LenKol + 1, @LenMoin)
	    IF (@gen  <>  @OldGen  OR @PriceType  <> @OldPriceType )
	    BEGIN
		    IF @PriceType = 2 
		    BEGIN 
		    SELECT @sumdebit = 0, @sumcredit = SUM(ISNULL(tblSanadrad.Credit,0)) FROM tblSanadrad 
		    INNER JOIN tblCoding On tblCoding.GAccID = tblSanadrad.GAccID
			    WHERE GSanadID = @GSanadID AND SUBSTRING(tblCoding.AccCode,1,@LenGroup + @LenKol) = @Gen
		    END
		    ELSE
		    BEGIN
		    SELECT @sumdebit = SUM(ISNULL(tblSanadrad.Debit,0)), @sumcredit = 0 FROM tblSanadrad
		    INNER JOIN tblCoding On tblCoding.GAccID = tblSanadrad.GAccID
			    WHERE GSanadID = @GSanadID AND substring(tblCoding.AccCode,1,@LenGroup + @LenKol) = @Gen
		    END
		    SET @KSumDebit = @KSumDebit + @sumDebit
		    SET @KSumCredit = @KSumCredit + @sumCredit
		    IF @Aux <> 0 
		    BEGIN
			     SET @Flag = 1
			     SET  @Star = ' '  
			    SELECT  @DocNote = AccName  FROM tblCoding WHERE AccCode = @Gen  --And  AccLevel = 1
			    SET @RowNo = @RowNo +  1
			    INSERT INTO tmpPrintSanad (GSanadId, DocType, DocNo, DocDate, RowNo, Gen, Aux, DocNote, Price, Debit, Credit, PriceType, Star, SubDetailCode, SubDetailCode5, SubDetailCode6)
					     VALUES (@GSanadId, @Type, @SanadNo, @SanadDate, @RowNo, @Gen, 0, @DocNote, 0, @sumDebit, @sumCredit, @PriceType, @Star, 0, 0, 0)
		    END 
		    SET @OldGen = @Gen
		    SET @OldAux = 0
		    SET @OldPriceType =  @PriceType
	    END
	    IF  @Aux =0
	    BEGIN
		    SET @Flag = 1
		    SET  @Star = ' '  
		    SELECT  @DocNote = AccName  FROM tblCoding WHERE AccCode = @Gen  --And  AccLevel = 1
		    SET @RowNo = @RowNo +  1
		    INSERT INTO tmpPrintSanad (GSanadId, DocType,DocNo, DocDate,RowNo  , Gen , Aux  , DocNote,Price  , Debit , Credit  , PriceType ,Star ,GSubDetailID,GSubDetailID5,GSubDetailID6)
			     VALUES (@GSanadId, @Type, @SanadNo, @SanadDate,@RowNo, @Gen, 0, @DocNote, 0,  @DocDebit ,@DocCredit ,  @PriceType  ,@Star, @GSubDetailCode,@GSubDetailCode5,@GSubDetailCode6)
	    END 
	    IF 	@Aux <> 0  --AND @Det = 0
	    BEGIN
		    --SET @SubDetailCode = 0
		    SET @Flag = 3
		    SET  @Star = '*'  
		    SET @sumdebit  = @DocDebit
		    SET @SumCredit = @DocCredit
		    Select  @DocNote = AccName  FROM tblCoding WHERE AccCode = @Gen+@Aux  --And  AccLevel = 2
		    SET @RowNo = @RowNo +  1
		    IF @sumdebit > 0 
			    SET @price = @sumdebit
		    ELSE
			    SET @price = @sumcredit
		    INSERT INTO tmpPrintSanad (GSanadId, DocType ,DocNo, DocDate , RowNo  , Gen , Aux , DocNote,Price  , Debit , Credit  , PriceType ,Star ,SubDetailCode,SubDetailCode5,SubDetailCode6)
			     VALUES (@GSanadId, @Type,@No, @Date ,@RowNo, 0, @aux, @DocNote, @Price,  0 ,0 ,  @PriceType ,@Star , '' ,'', '')
	    END 
	    Select @GAccId = GAccId From tblCoding  Where AccCode = @Code
	    IF(@GSubDetailCode is not null and @GSubDetailCode <> '00000000-0000-0000-0000-000000000000' )
	    BEGIN
		    Select @Sub = SubDetailCode From tblSubDetailGroup Where GSubDetailID = @GSubDetailCode
		    SET  @Star = ' '  
			    SELECT @subdetailDes = dbo.tblSubDetailGroup.SubDetailName , @detailDes = dbo.tblDetailGroup.DetailName
			    FROM   dbo.tblDetailGroup INNER JOIN
                          dbo.tblSubDetailGroup ON dbo.tblDetailGroup.GDetailID = dbo.tblSubDetailGroup.GDetailID
                          Where dbo.tblSubDetailGroup.GSubDetailID = @GSubDetailCode
			    SET @detailDes = ltrim(rtrim(@detailDes))+' / '+ltrim(rtrim(@subdetailDes ))
			    INSERT INTO tmpPrintSanad (GSanadId, DocType ,DocNo, DocDate, RowNo, Gen, Aux, DocNote, Price, Debit, Credit, PriceType, Star, SubDetailCode) 
				    VALUES (@GSanadId, @Type ,@SanadNo, @SanadDate , 0, 0, 0, @Detaildes, 0, 0 ,0 , 0  ,@Star , @Sub )
			    SET @GSubDetailCode = null
			    --FETCH NEXT FROM Groupname  INTO @DetailCode , @SubDetailCode
	    END
	    IF(@GSubDetailCode5 is not null and @GSubDetailCode5 <> '00000000-0000-0000-0000-000000000000' )
	    BEGIN
			    Select @Sub = SubDetailCode From tblSubDetailGroup Where GSubDetailID = @GSubDetailCode5
			    SET  @Star = ' '  
			    SELECT @subdetailDes = dbo.tblSubDetailGroup.SubDetailName , @detailDes = dbo.tblDetailGroup.DetailName
			    FROM   dbo.tblDetailGroup INNER JOIN
                          dbo.tblSubDetailGroup ON dbo.tblDetailGroup.GDetailID = dbo.tblSubDetailGroup.GDetailID
                          Where dbo.tblSubDetailGroup.GSubDetailID = @GSubDetailCode5
			    SET @detailDes = ltrim(rtrim(@detailDes))+' / '+ltrim(rtrim(@subdetailDes ))
			    INSERT INTO tmpPrintSanad (GSanadId, DocType, DocNo, DocDate, RowNo, Gen, Aux, DocNote, Price  , Debit , Credit  , PriceType ,Star ,SubDetailCode, SubDetailCode5,SubDetailCode6) 
				    VALUES (@GSanadId, @Type ,@SanadNo, @SanadDate, 0, 0, 0, @Detaildes, 0, 0 ,0 , 0, @Star , @Sub, 'سطح 5', '' )
			    SET @GSubDetailCode5 = null
			    --FETCH NEXT FROM Groupname  INTO @DetailCode , @SubDetailCode
	    END
	    IF(@GSubDetailCode6 is not null and @GSubDetailCode6 <> '00000000-0000-0000-0000-000000000000' )
	    BEGIN
			    Select @Sub = SubDetailCode From tblSubDetailGroup Where GSubDetailID = @GSubDetailCode6
			    SET  @Star = ' '  
			    SELECT @subdetailDes = dbo.tblSubDetailGroup.SubDetailName , @detailDes = dbo.tblDetailGroup.DetailName
			    FROM   dbo.tblDetailGroup INNER JOIN
                          dbo.tblSubDetailGroup ON dbo.tblDetailGroup.GDetailID = dbo.tblSubDetailGroup.GDetailID
                          Where dbo.tblSubDetailGroup.GSubDetailID = @GSubDetailCode6
			    SET @detailDes = ltrim(rtrim(@detailDes))+' / '+ltrim(rtrim(@subdetailDes ))
			    INSERT INTO tmpPrintSanad (GSanadId, DocType ,DocNo, DocDate ,RowNo  , Gen , Aux  , DocNote , Price  , Debit , Credit  , PriceType ,Star ,SubDetailCode, SubDetailCode5,SubDetailCode6) 
				    VALUES (@GSanadId, @Type ,@SanadNo, @SanadDate, 0, 0, 0, @Detaildes, 0, 0 ,0 , 0  ,@Star , @Sub, 'سطح 6',  '')
			    SET @GSubDetailCode6 = null
			    --FETCH NEXT FROM Groupname  INTO @DetailCode , @SubDetailCode
	    END 
	    SET @Flag = 2
	    SET @Star = ' '
        INSERT INTO tmpPrintSanad (GSanadId, DocType, DocNo, DocDate, RowNo, Gen, Aux, DocNote,Price, Debit, Credit, PriceType, Star, SubDetailCode)
			     VALUES (@GSanadId, @Type ,@SanadNo, @SanadDate, 0, 0, 0, @Docdes, 0, 0 ,0 , 0, @Star , '0')
	    FETCH NEXT FROM Doc INTO @code , @DocDebit , @DocCredit , @Docdes , @GSanadradID, @PriceType, @GSubDetailCode, @GSubDetailCode5, @GSubDetailCode6
    END 
    SET @Flag = 0
    CLOSE doc
    DEALLOCATE doc
    SELECT TPS.GSanadID, ISNULL(DocType,'') AS DocType, DocNo, DocDate, RowNo, Gen, Aux, ISNULL(DocNote,'') AS DocNote, 
            Price, Debit, Credit, PriceType, Star, ISNULL(SubDetailCode,0) AS SubDetailCode, ISNULL(SubDetailCode5,0) AS SubDetailCode5,
            ISNULL(SubDetailCode6,0) AS SubDetailCode6, Cr.uName AS CreatedByName, Ob.uName AS OkByName, Snd.CreatedDate, Snd.OkDate
    FROM  tmpPrintSanad AS TPS INNER JOIN tblSanad AS Snd ON TPS.GSanadID = Snd.GSanadID LEFT OUTER JOIN
		TUA_User AS Cr ON Snd.CreatedBy = Cr.GuCode LEFT OUTER JOIN
		TUA_User AS Ob ON Snd.OkBy = Ob.GuCode
	WHERE TPS.GSanadID = @GSanadID
	ORDER BY id
END";
            ExecuteCommand(strSQL);

            // For documents of @FinancialYear whose SanadNo is in range, returns four row kinds
            // tagged by aKind. Kind 1 is one row per parent account and PriceKind, with summed
            // Debit and Credit. Kind 2 is one row per account, with JozPrice = total Debit + total
            // Credit. Kind 3 is one row per line with a GSubDetailID, carrying the line amount and
            // the three sub-detail names joined by '/'. Kind 4 is one row per line with its
            // Description and no amounts. @OperKind 0 selects every OperKind. SanadNo is cast to
            // BIGINT for the range, so the range '1' to '2' takes only documents 1 and 2.
            strSQL = @"ALTER PROCEDURE [dbo].[usp_PrintSanadNew2]
(
    @SanadID1 nvarchar(10),
    @SanadID2 nvarchar(10),
    @FinancialYear int,
    @OperKind tinyint
)
As
SELECT TOP 100 PERCENT ROW_NUMBER() Over (ORDER BY CAST(SanadNo AS BIGINT), PriceKind, KolAccCode DESC, AccCode, SubDetailCode6, SubDetailCode5, SubDetailCode, SanadradId, JozPrice DESC) AS RowNo
    ,KolAccCode, AccCode, SubDetailCode, SubDetailCode5, SubDetailCode6, Debit, Credit, JozPrice, PriceKind, Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, aKind, SanadMosalsal
FROM   (SELECT KolAccCode, '' AS AccCode, '' AS SubDetailCode, '' AS SubDetailCode5, '' AS SubDetailCode6, SUM(Debit) AS Debit, SUM(Credit) AS Credit, 0 AS JozPrice,
                PriceKind, KolAccName AS Description, SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 1 AS aKind, SanadMosalsal
        FROM  dbo.View_SanadInfo
        WHERE  (CAST(SanadNo AS BIGINT) BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)
        GROUP BY KolAccCode, PriceKind, KolAccName, SanadID, SanadNo, SanadDate, CreatorName, UpdaterName, ConfirmName, SanadMosalsal
        UNION ALL
        SELECT KolAccCode, AccCode, '' AS SubDetailCode, '' AS SubDetailCode5, '' AS SubDetailCode6, 0 AS Debit, 0 AS Credit, SUM(Debit) + SUM(Credit) AS JozPrice,
                PriceKind, AccName AS Description, SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 2 AS aKind, SanadMosalsal
        FROM   dbo.View_SanadInfo
        WHERE  (CAST(SanadNo AS BIGINT) BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)
        GROUP BY KolAccCode, AccCode, PriceKind, AccName, SanadID, SanadNo, SanadDate, CreatorName, UpdaterName, ConfirmName, SanadMosalsal
        UNION ALL
        SELECT KolAccCode, AccCode, ISNULL(SubDetailCode, '') AS SubDetailCode, ISNULL(SubDetailCode5, '') AS SubDetailCode5, ISNULL(SubDetailCode6, '') 
                AS SubDetailCode6, 0 AS Debit, 0 AS Credit, Debit + Credit AS JozPrice, PriceKind, ISNULL(SubDetailName, '') + '/' + ISNULL(SubDetailName5, '') 
                + '/' + ISNULL(SubDetailName6, '') AS Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, 3 AS aKind, SanadMosalsal
        FROM   dbo.View_SanadInfo
        WHERE  GSubDetailID IS NOT NULL AND (CAST(SanadNo AS BIGINT) BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)
        UNION ALL
        SELECT KolAccCode, AccCode, ISNULL(SubDetailCode, '') AS SubDetailCode, ISNULL(SubDetailCode5, '') AS SubDetailCode5, ISNULL(SubDetailCode6, '') 
                AS SubDetailCode6, 0 AS Debit, 0 AS Credit, 0 AS JozPrice, PriceKind, Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, 4 AS aKind, SanadMosalsal
        FROM   dbo.View_SanadInfo
        WHERE  (CAST(SanadNo AS BIGINT) BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)) AS Sanads
ORDER BY SanadID, PriceKind, KolAccCode DESC, AccCode, SubDetailCode6, SubDetailCode5, SubDetailCode, SanadradId, JozPrice DESC";
            // Empty strings sort first, so within a parent account the aKind 1 row, which has an
            // empty AccCode, comes before its accounts. Within an account, each aKind 2 row has
            // empty sub-detail codes. A line's aKind 3 and aKind 4 rows share codes and
            // SanadradId, so JozPrice DESC puts the one carrying the amount first. RowNo numbers
            // documents by SanadNo cast to BIGINT, which requires every SanadNo in range to be
            // numeric, while rows are returned ordered by SanadID.
            ExecuteCommand(strSQL);

            // Uses the same filters, row kinds and ordering as usp_PrintSanadNew2, and adds
            // SanadDesc, OperKindName and StatusName to every row. Here the amounts move down to
            // the lines. aKind 2 and 3 rows carry JozPrice 0 and are deduplicated with DISTINCT
            // instead of grouped. aKind 3 rows take SanadradId 0 and need a non-empty
            // SubDetailCode. Each aKind 4 line row carries Debit + Credit as JozPrice.
            strSQL = @"ALTER PROCEDURE [dbo].[usp_PrintSanadNew21]
(
    @SanadID1 nvarchar(10),
    @SanadID2 nvarchar(10),
    @FinancialYear int,
    @OperKind Tinyint
)     
As
SELECT  ROW_NUMBER() Over (ORDER BY CAST(SanadNo AS BIGINT), PriceKind, KolAccCode DESC, AccCode, SubDetailCode6, SubDetailCode5, SubDetailCode, SanadradId, JozPrice DESC) AS RowNo, SanadDesc, OperKindName, StatusName,
        KolAccCode, AccCode, SubDetailCode, SubDetailCode5, SubDetailCode6, Debit, Credit, JozPrice, PriceKind, [Description], SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, aKind, SanadMosalsal
FROM  (SELECT KolAccCode, '' AS AccCode, '' AS SubDetailCode, '' AS SubDetailCode5, '' AS SubDetailCode6, SUM(Debit) AS Debit, SUM(Credit) AS Credit, 0 AS JozPrice,
                PriceKind, KolAccName AS [Description], SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 1 AS aKind, SanadMosalsal, SanadDesc, OperKindName, StatusName
        FROM  dbo.View_SanadInfo
        WHERE  (CAST(SanadNo AS BIGINT) BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)
        GROUP BY KolAccCode, PriceKind, KolAccName, SanadID, SanadNo, SanadDate, CreatorName, UpdaterName, ConfirmName, SanadMosalsal, SanadDesc, OperKindName, StatusName
        UNION ALL
        SELECT DISTINCT KolAccCode, AccCode, '' AS SubDetailCode, '' AS SubDetailCode5, '' AS SubDetailCode6, 0 AS Debit, 0 AS Credit, 0 AS JozPrice,
                PriceKind, AccName AS [Description], SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 2 AS aKind, SanadMosalsal, SanadDesc, OperKindName, StatusName
        FROM   dbo.View_SanadInfo
        WHERE  (CAST(SanadNo AS BIGINT) BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)
        UNION ALL
        SELECT DISTINCT KolAccCode, AccCode, ISNULL(SubDetailCode, '') AS SubDetailCode, ISNULL(SubDetailCode5, '') AS SubDetailCode5, ISNULL(SubDetailCode6, '') 
                AS SubDetailCode6, 0 AS Debit, 0 AS Credit, 0 AS JozPrice, PriceKind, ISNULL(SubDetailName, '') + '/' + ISNULL(SubDetailName5, '') 
                + '/' + ISNULL(SubDetailName6, '') AS [Description], SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 3 AS aKind, SanadMosalsal, SanadDesc, OperKindName, StatusName
        FROM   dbo.View_SanadInfo
        WHERE  ISNULL(SubDetailCode, '') <> '' AND (CAST(SanadNo AS BIGINT) BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)
        UNION ALL
        SELECT KolAccCode, AccCode, ISNULL(SubDetailCode, '') AS SubDetailCode, ISNULL(SubDetailCode5, '') AS SubDetailCode5, ISNULL(SubDetailCode6, '') AS SubDetailCode6, 0 AS Debit,
                0 AS Credit, Debit + Credit AS JozPrice, PriceKind, [Description], SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, 4 AS aKind, SanadMosalsal, SanadDesc, OperKindName, StatusName
        FROM   dbo.View_SanadInfo
        WHERE  (CAST(SanadNo AS BIGINT) BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)) AS Sanads
ORDER BY SanadID, PriceKind, KolAccCode DESC, AccCode, SubDetailCode6, SubDetailCode5, SubDetailCode, SanadradId, JozPrice DESC";
            // Because of DISTINCT, two lines of the same document and account with the same
            // sub-detail codes print one aKind 2 row and one aKind 3 row. Each line still gets its
            // own aKind 4 row, for example one at 300 and one at 200.
            ExecuteCommand(strSQL);

            // A two-level variant of usp_PrintSanadNew2 without sub-detail columns. It returns
            // aKind 1 parent totals, aKind 2 account rows with JozPrice = total Debit + total
            // Credit, and aKind 4 line rows with their Description and no amount; there is no
            // aKind 3. The range, year and @OperKind filters are unchanged.
            strSQL = @"CREATE PROCEDURE [dbo].[usp_PrintSanadMoin]
(
    @SanadID1 nvarchar(10),
    @SanadID2 nvarchar(10),
    @FinancialYear int,
    @OperKind tinyint
)
AS
SELECT TOP 100 PERCENT ROW_NUMBER() Over (ORDER BY CAST(SanadNo AS BIGINT), PriceKind, KolAccCode DESC, AccCode, SanadradId, JozPrice DESC) AS RowNo,
    KolAccCode, AccCode, Debit, Credit, JozPrice, PriceKind, Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, aKind, SanadMosalsal
FROM   (SELECT KolAccCode, '' AS AccCode, SUM(Debit) AS Debit, SUM(Credit) AS Credit, 0 AS JozPrice,
                PriceKind, KolAccName AS Description, SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 1 AS aKind, SanadMosalsal
        FROM  dbo.View_SanadInfo
        WHERE  (CAST(SanadNo AS BIGINT) BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)
        GROUP BY KolAccCode, PriceKind, KolAccName, SanadID, SanadNo, SanadDate, CreatorName, UpdaterName, ConfirmName, SanadMosalsal
        UNION ALL
        SELECT KolAccCode, AccCode, 0 AS Debit, 0 AS Credit, SUM(Debit) + SUM(Credit) AS JozPrice,
                PriceKind, AccName AS Description, SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 2 AS aKind, SanadMosalsal
        FROM   dbo.View_SanadInfo
        WHERE  (CAST(SanadNo AS BIGINT) BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)
        GROUP BY KolAccCode, AccCode, PriceKind, AccName, SanadID, SanadNo, SanadDate, CreatorName, UpdaterName, ConfirmName, SanadMosalsal
        UNION ALL
        SELECT KolAccCode, AccCode, 0 AS Debit, 0 AS Credit, 0 AS JozPrice,
				PriceKind, Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, 4 AS aKind, SanadMosalsal
        FROM   dbo.View_SanadInfo
        WHERE  (CAST(SanadNo AS BIGINT) BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)) AS Sanads
ORDER BY SanadID, PriceKind, KolAccCode DESC, AccCode, SanadradId, JozPrice DESC";
            // The empty AccCode puts each aKind 1 row before its accounts. SanadradId 0 puts an
            // account's aKind 2 row before its line rows whose ids are larger.
            ExecuteCommand(strSQL);

            // A single-level variant with only two row kinds. aKind 1 rows hold each parent
            // account's summed Debit and Credit per PriceKind. aKind 4 line rows carry the parent
            // code and Description but no amounts. For example, debit lines of 400 and 100 under
            // one parent account give one aKind 1 row with Debit 500, followed by two aKind 4
            // rows.
            strSQL = @"CREATE PROCEDURE [dbo].[usp_PrintSanadKol]
(
    @SanadID1 nvarchar(10),
    @SanadID2 nvarchar(10),
    @FinancialYear int,
    @OperKind tinyint
)
As
SELECT TOP 100 PERCENT ROW_NUMBER() Over (ORDER BY CAST(SanadNo AS BIGINT), PriceKind, KolAccCode DESC, SanadradId, JozPrice DESC) AS RowNo,
    KolAccCode, Debit, Credit, JozPrice, PriceKind, Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, aKind, SanadMosalsal
FROM   (SELECT KolAccCode, SUM(Debit) AS Debit, SUM(Credit) AS Credit, 0 AS JozPrice,
                PriceKind, KolAccName AS Description, SanadID, SanadNo, SanadDate, 0 AS SanadradId, CreatorName, UpdaterName, ConfirmName, 1 AS aKind, SanadMosalsal
        FROM  dbo.View_SanadInfo
        WHERE  (CAST(SanadNo AS BIGINT) BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)
        GROUP BY KolAccCode, PriceKind, KolAccName, SanadID, SanadNo, SanadDate, CreatorName, UpdaterName, ConfirmName, SanadMosalsal
        UNION ALL
        SELECT KolAccCode, 0 AS Debit, 0 AS Credit, 0 AS JozPrice,
				PriceKind, Description, SanadID, SanadNo, SanadDate, SanadradId, CreatorName, UpdaterName, ConfirmName, 4 AS aKind, SanadMosalsal
        FROM   dbo.View_SanadInfo
        WHERE  (CAST(SanadNo AS BIGINT) BETWEEN @SanadID1 AND @SanadID2) AND FinancialYear = @FinancialYear AND (OperKind = @OperKind OR @OperKind = 0)) AS Sanads
ORDER BY SanadID, PriceKind, KolAccCode DESC, SanadradId, JozPrice DESC";
            // Within a parent account and PriceKind, rows are ordered by SanadradId, so the aKind
            // 1 row with SanadradId 0 comes before line rows whose ids are larger. JozPrice is 0
            // for both kinds here, so it never breaks a tie.
            ExecuteCommand(strSQL);
        }
    }
}
