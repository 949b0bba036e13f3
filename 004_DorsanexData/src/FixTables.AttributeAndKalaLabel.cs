/*
 * Schema upgrade steps for the attribute, attribute-detail and product-label tables, each sent to
 * the database as a plain SQL string through ExecuteCommand in a fixed order. Attribute adds the
 * Label and FaniLabel flags and re-keys Attribute on GAttributeID. It then redefines the
 * procedures and the view that read or write those flags, and rebuilds two wide per-attribute
 * tables. AttributeDetail resizes and extends the detail columns, re-keys the table on
 * GAttributeDetailID and links it back to Attribute. KalaLabel creates a link table whose foreign
 * keys point at both of those keys, so those keys must exist before its constraints can be added.
 */
using System;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {

        /// <summary>
        /// Steps run in dependency order: columns before the procedures and view that name them,
        /// and constraints dropped before the key they reference is rebuilt. SQL Server rejects an
        /// ALTER PROCEDURE that names a missing column of an existing table.
        /// </summary>
        private void Attribute()
        {
            // Added as NULL, so existing rows get NULL here. The UPDATE is sent as its own batch
            // because SQL Server would not compile it in the same batch as the ALTER that creates
            // the column.
            string cmd = "ALTER TABLE dbo.Attribute ADD Label bit NULL";
            this.ExecuteCommand(cmd);
            cmd = "UPDATE dbo.Attribute SET Label = 0 WHERE Label IS NULL";
            this.ExecuteCommand(cmd);
            // Same two-step add-then-backfill as Label, so after these four commands no existing
            // row holds NULL in either flag.
            cmd = "ALTER TABLE dbo.Attribute ADD FaniLabel bit NULL";
            this.ExecuteCommand(cmd);
            cmd = "UPDATE dbo.Attribute SET FaniLabel = 0 WHERE FaniLabel IS NULL";
            this.ExecuteCommand(cmd);

            // SQL Server will not drop a primary key while a foreign key still references it, so
            // the four foreign keys on Attribute go first. Of these, only
            // FK_AttributeDetail_Attribute is added back here, in AttributeDetail on GAttributeID.
            cmd = @"ALTER TABLE dbo.AttributeDetail DROP CONSTRAINT FK_AttributeDetail_Attribute
ALTER TABLE dbo.Attribute2TblKala DROP CONSTRAINT FK_Attribute2TblKala_Attribute
ALTER TABLE dbo.Attribute2KalaGroup DROP CONSTRAINT FK_Attribute2KalaGroup_Attribute
ALTER TABLE dbo.AttributeListValue DROP CONSTRAINT FK_AttributeListValue_Attribute
ALTER TABLE dbo.Attribute DROP CONSTRAINT PK_Attribute
";
            this.ExecuteCommand(cmd);
            // The new clustered key needs every GAttributeID to be non-null and unique, or this
            // ALTER fails. The foreign keys added later in AttributeDetail and KalaLabel reference
            // this key.
            cmd = @"ALTER TABLE dbo.Attribute ADD CONSTRAINT
	PK_Attribute PRIMARY KEY CLUSTERED 
	(
	GAttributeID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
";
            this.ExecuteCommand(cmd);



            // The procedure makes the new GAttributeID itself with NEWID() and returns it as a
            // one-row result set named GAttributeID. SET NOCOUNT ON keeps row-count messages out
            // of that result. @Label and @FaniLabel have no defaults, so every caller must now
            // pass them.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AttributeInsert]
(
	@AttributeName nvarchar(50),
	@Description nvarchar(50),
	@AttributeTypeCode tinyint,
	@IsLookUp bit,
	@AttributeForName bit,
	@Label bit,
	@FaniLabel bit,
	@GCompanyID uniqueidentifier,
	@GAttributeTypeCode uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GAttributeID uniqueidentifier
SET @GAttributeID = NEWID()
INSERT INTO [Attribute] (
	[AttributeName],
	[Description],
	[AttributeTypeCode],
	[IsLookUp],
	[AttributeForName],
	[Label],
	[FaniLabel],
	[GAttributeID],
	[GCompanyID],
	[GAttributeTypeCode]
) VALUES (
	@AttributeName,
	@Description,
	@AttributeTypeCode,
	@IsLookUp,
	@AttributeForName,
	@Label,
	@FaniLabel,
	@GAttributeID,
	@GCompanyID,
	@GAttributeTypeCode
)
SELECT @GAttributeID AS GAttributeID
";
            this.ExecuteCommand(cmd);

            // SELECT * picks up Label and FaniLabel without naming them. An unknown GAttributeID
            // gives an empty result.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AttributeSelect]
(
	@GAttributeID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM [Attribute]
WHERE
	[GAttributeID] = @GAttributeID
";
            this.ExecuteCommand(cmd);
            // With the default @SelectLabel = 0, only rows whose Label is 0 or NULL are returned,
            // since ISNULL maps NULL to 0. With 1 the first test is true for every row, so all
            // attributes come back, labelled or not.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AttributeSelectAll]
(
    @SelectLabel bit = 0
)
AS
SET NOCOUNT ON
SELECT *
FROM [Attribute]
WHERE @SelectLabel = 1 OR ISNULL([Label], 0) = @SelectLabel
";
            this.ExecuteCommand(cmd);
            // Every column is overwritten, so callers must resend current values for fields they
            // don't mean to change. A GAttributeID with no row updates nothing and raises no
            // error.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AttributeUpdate]
(
	@AttributeName nvarchar(50),
	@Description nvarchar(50),
	@AttributeTypeCode tinyint,
	@IsLookUp bit,
	@AttributeForName bit,
	@Label bit,
	@FaniLabel bit,
	@GAttributeID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@GAttributeTypeCode uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[Attribute]
SET
	[AttributeName] = @AttributeName,
	[Description] = @Description,
	[AttributeTypeCode] = @AttributeTypeCode,
	[IsLookUp] = @IsLookUp,
	[AttributeForName] = @AttributeForName,
	[Label] = @Label,
	[FaniLabel] = @FaniLabel,
	[GCompanyID] = @GCompanyID,
	[GAttributeTypeCode] = @GAttributeTypeCode
WHERE
	[GAttributeID] = @GAttributeID
";
            this.ExecuteCommand(cmd);

            // The join keeps a link row only when its detail belongs to the same attribute the
            // link row names, because both GAttributeID conditions must hold. NEWID() gives gid a
            // fresh value on every read, so it can't identify a row between queries.
            cmd = @"ALTER VIEW [dbo].[View_AttributeKala]
AS
SELECT NEWID() AS gid, dbo.Attribute2TblKala.GKalaID, dbo.Attribute2TblKala.GAttributeID, dbo.AttributeDetail.AttributeDetailCode,
    dbo.AttributeDetail.AttributeDetailValue, dbo.Attribute.AttributeName, dbo.Attribute2TblKala.GAttributeDetailID, Attribute.Label, Attribute.FaniLabel
FROM  dbo.Attribute2TblKala INNER JOIN
    dbo.AttributeDetail ON dbo.Attribute2TblKala.GAttributeDetailID = dbo.AttributeDetail.GAttributeDetailID INNER JOIN
    dbo.Attribute ON dbo.AttributeDetail.GAttributeID = dbo.Attribute.GAttributeID AND dbo.Attribute2TblKala.GAttributeID = dbo.Attribute.GAttributeID
";
            this.ExecuteCommand(cmd);

            // A minimal body so the procedure exists. The ALTER that follows then installs the
            // real body.
            cmd = @"CREATE PROCEDURE [dbo].[usp_AttributeKala_Fill_tblKalaAttributes]
AS
SELECT * FROM Attribute
";
            this.ExecuteCommand(cmd);

            // This builds one row per product and three columns per distinct attribute name.
            // Spaces become underscores, so "Color Name" gives [GColor_NameID] uniqueidentifier,
            // [Color_Name] nvarchar(200) and the same name with the N'' prefix from the code, at
            // nvarchar(50). The table is dropped inside TRY so that the first run, when there is
            // no table yet, still goes on. An ALTER that fails, for example when "A B" and "A_B"
            // map to the same column, is ignored by the empty CATCH. In the second loop the quotes
            // inside the dynamic SQL are doubled, and @attName is passed in as a parameter rather
            // than joined into the text. If a product has more than one value for the same
            // attribute, the UPDATE through the join keeps just one of them, and which one is not
            // defined.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AttributeKala_Fill_tblKalaAttributes]
AS
BEGIN
    DECLARE @PivotColumns AS NVARCHAR(MAX),
    @query  AS NVARCHAR(MAX)
    SELECT @PivotColumns = COALESCE(@PivotColumns + ',','') + QUOTENAME(AttributeName)
        FROM (SELECT DISTINCT AttributeName FROM [dbo].View_AttributeKala) AS PivotExample
    BEGIN TRY
        DROP TABLE tblKalaAttributes
    END TRY
    BEGIN CATCH
    END CATCH
    CREATE TABLE tblKalaAttributes (GKalaID uniqueidentifier)
    DECLARE @attName nvarchar(50), @cmdAddColumns nvarchar(1000)
    DECLARE tmpAtt Cursor For
    SELECT DISTINCT AttributeName FROM [dbo].View_AttributeKala
    Open tmpAtt
    Fetch Next From tmpAtt Into @attName
    While @@FETCH_STATUS = 0
    BEGIN
        SET @cmdAddColumns = 'Alter Table tblKalaAttributes Add ' + QUOTENAME('G' + Replace(@attName, ' ','_') + 'ID') + ' uniqueidentifier '
        BEGIN TRY
        	EXEC sp_executesql @cmdAddColumns;
        END TRY
        BEGIN CATCH
        END CATCH
        SET @cmdAddColumns = 'Alter Table tblKalaAttributes Add ' + QUOTENAME(Replace(@attName, ' ','_')) + ' nvarchar(200) '
        BEGIN TRY
        	EXEC sp_executesql @cmdAddColumns;
        END TRY
        BEGIN CATCH
        END CATCH
        SET @cmdAddColumns = 'Alter Table tblKalaAttributes Add ' + QUOTENAME(Replace(N'کد_' + @attName, ' ','_')) + ' nvarchar(50) '
        BEGIN TRY
        	EXEC sp_executesql @cmdAddColumns;
        END TRY
        BEGIN CATCH
        END CATCH
        FETCH NEXT From tmpAtt Into @attName
    End
    Close tmpAtt
    Deallocate tmpAtt
    Insert Into tblKalaAttributes (GKalaID) Select Distinct GKalaID From View_AttributeKala
    Declare tmpAtt Cursor For
    SELECT DISTINCT AttributeName FROM [dbo].View_AttributeKala
    Open tmpAtt
    Fetch Next From tmpAtt Into @attName
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @cmdAddColumns = 'Update tblKalaAttributes Set ' + QUOTENAME('G' + Replace(@attName, ' ','_') + 'ID') + ' = GAttributeDetailID , '
        	+ QUOTENAME(Replace(@attName, ' ','_')) + ' = AttributeDetailValue, '
        	+ QUOTENAME(Replace(N'کد_' + @attName, ' ','_')) + ' = LTRIM(RTRIM(AttributeDetailCode))
        	From tblKalaAttributes ka Inner Join View_AttributeKala vak On ka.GKalaID = vak.GKalaID
        	Where Replace(vak.AttributeName,'' '',''_'') = Replace(@attName,'' '',''_'')'
        BEGIN TRY
        	EXEC sp_executesql @cmdAddColumns, N'@attName nvarchar(50)', @attName = @attName;
        END TRY
        BEGIN CATCH
        END CATCH
        FETCH NEXT FROM tmpAtt INTO @attName
    End
    Close tmpAtt
    Deallocate tmpAtt
END
";
            this.ExecuteCommand(cmd);

            // Runs the new procedure once, so tblKalaAttributes is rebuilt now from the current
            // view data with one column set per attribute.
            cmd = @"EXEC [dbo].[usp_AttributeKala_Fill_tblKalaAttributes]
";
            this.ExecuteCommand(cmd);


            // Same create-then-alter step as for tblKalaAttributes: this stub only makes sure the
            // procedure exists.
            cmd = @"CREATE PROCEDURE [dbo].[usp_AttributeKala_Fill_KalaExcel]
AS
SELECT * FROM Attribute
";
            this.ExecuteCommand(cmd);

            // KalaExcel is dropped and recreated with a fixed set of product columns, plus one
            // nvarchar(50) column per distinct attribute name, with spaces turned into
            // underscores. Unlike tblKalaAttributes it gets no ID or code columns, and no rows are
            // inserted. An attribute whose converted name matches a fixed column, such as GKalaID,
            // makes its ALTER fail, and the empty CATCH skips it.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AttributeKala_Fill_KalaExcel]
AS
BEGIN
    DECLARE @PivotColumns AS NVARCHAR(MAX),
    @query  AS NVARCHAR(MAX)
    SELECT @PivotColumns = COALESCE(@PivotColumns + ',','') + QUOTENAME(AttributeName)
        FROM (SELECT DISTINCT AttributeName FROM [dbo].View_AttributeKala) AS PivotExample
    BEGIN TRY
        DROP TABLE KalaExcel
    END TRY
    BEGIN CATCH
    END CATCH
    CREATE TABLE [dbo].[KalaExcel](
	    [GGroupID] [uniqueidentifier] NULL,
	    [کد گروه] [nvarchar](50) NULL,
	    [نام گروه] [nvarchar](50) NULL,
	    [GKalaID] [uniqueidentifier] NULL,
	    [کد کالا] [nvarchar](100) NULL,
	    [نام کالا] [nvarchar](200) NULL,
	    [واحد] [nvarchar](10) NULL,
	    [شماره فنی] [nvarchar](50) NULL,
	    [شماره پیگیری] [nvarchar](200) NULL,
	    [شرح کالا] [nvarchar](1000) NULL,
	    [شرح 2] [nvarchar](1000) NULL,
	    [شرح 3] [nvarchar](1000) NULL,
	    [شرح 4] [nvarchar](1000) NULL,
	    [کنترل موجودی] [nvarchar](1) NULL,
	    [طول] [nvarchar](10) NULL,
	    [عرض] [nvarchar](10) NULL,
	    [ارتفاع] [nvarchar](10) NULL,
	    [وزن] [nvarchar](10) NULL,
	    [بارکد] [nvarchar](50) NULL,
	    [ایران کد] [nvarchar](50) NULL,
	    [تعداد ست] [nvarchar](10) NULL,
	    [شناسه عمومی کالا] [nvarchar](50) NULL,
	    [نام شناسه عمومی کالا] [nvarchar](400) NULL,
	    [شناسه اختصاصی کالا] [nvarchar](50) NULL,
	    [نام شناسه اختصاصی کالا] [nvarchar](400) NULL,
        [شناسه واحد کالا] [nvarchar](20) NULL
    ) ON [PRIMARY]
    DECLARE @attName nvarchar(50), @cmdAddColumns nvarchar(1000)
    DECLARE tmpAtt CURSOR FOR
    SELECT DISTINCT AttributeName FROM [dbo].View_AttributeKala
    Open tmpAtt
    Fetch Next From tmpAtt Into @attName
    While @@FETCH_STATUS = 0
    BEGIN
        SET @cmdAddColumns = 'ALTER TABLE KalaExcel Add ' + QUOTENAME(Replace(@attName, ' ','_')) + ' nvarchar(50) '
        BEGIN TRY
        	EXEC sp_executesql @cmdAddColumns;
        END TRY
        BEGIN CATCH
        END CATCH
        FETCH NEXT From tmpAtt Into @attName
    End
    Close tmpAtt
    Deallocate tmpAtt
END
";
            this.ExecuteCommand(cmd);

            // Runs the procedure once so KalaExcel is recreated now with the current attribute
            // columns.
            cmd = @"EXEC [dbo].[usp_AttributeKala_Fill_KalaExcel]
";
            this.ExecuteCommand(cmd);
            #region ------- Fix Attribute SPs

            // Upsert keyed on a GAttributeID supplied by the caller, unlike usp_AttributeInsert,
            // which generates one. It returns no result set. An existing row is fully overwritten,
            // including both label flags.
            cmd = @"CREATE PROCEDURE [dbo].[usp_AttributeInsertUpdate]
(
	@GAttributeID uniqueidentifier,
	@AttributeName nvarchar(50),
	@Description nvarchar(50),
	@AttributeTypeCode tinyint,
	@IsLookUp bit,
	@AttributeForName bit,
	@Label bit,
	@FaniLabel bit,
	@GCompanyID uniqueidentifier,
	@GAttributeTypeCode uniqueidentifier
)
AS
SET NOCOUNT ON
IF NOT EXISTS (SELECT TOP 1 1 FROM [Attribute] WHERE [GAttributeID] = @GAttributeID)
	INSERT INTO [Attribute] ([AttributeName], [Description], [AttributeTypeCode], [IsLookUp], [AttributeForName], [Label], [FaniLabel], [GAttributeID], [GCompanyID], [GAttributeTypeCode])
		VALUES (@AttributeName, @Description, @AttributeTypeCode, @IsLookUp, @AttributeForName, @Label, @FaniLabel, @GAttributeID, @GCompanyID, @GAttributeTypeCode)
ELSE
	UPDATE [Attribute] SET [AttributeName] = @AttributeName, [Description] = @Description, [AttributeTypeCode] = @AttributeTypeCode, [IsLookUp] = @IsLookUp, [AttributeForName] = @AttributeForName,
						   [Label] = @Label, [FaniLabel] = @FaniLabel, [GCompanyID] = @GCompanyID, [GAttributeTypeCode] = @GAttributeTypeCode
	WHERE [GAttributeID] = @GAttributeID
";
            this.ExecuteCommand(cmd);
            // Same body as the CREATE above. The ALTER makes sure this text is the one installed
            // even where the procedure already existed with a different body.
            cmd = @"ALTER PROCEDURE [dbo].[usp_AttributeInsertUpdate]
(
	@GAttributeID uniqueidentifier,
	@AttributeName nvarchar(50),
	@Description nvarchar(50),
	@AttributeTypeCode tinyint,
	@IsLookUp bit,
	@AttributeForName bit,
	@Label bit,
	@FaniLabel bit,
	@GCompanyID uniqueidentifier,
	@GAttributeTypeCode uniqueidentifier
)
AS
SET NOCOUNT ON
IF NOT EXISTS (SELECT TOP 1 1 FROM [Attribute] WHERE [GAttributeID] = @GAttributeID)
	INSERT INTO [Attribute] ([AttributeName], [Description], [AttributeTypeCode], [IsLookUp], [AttributeForName], [Label], [FaniLabel], [GAttributeID], [GCompanyID], [GAttributeTypeCode])
		VALUES (@AttributeName, @Description, @AttributeTypeCode, @IsLookUp, @AttributeForName, @Label, @FaniLabel, @GAttributeID, @GCompanyID, @GAttributeTypeCode)
ELSE
	UPDATE [Attribute] SET [AttributeName] = @AttributeName, [Description] = @Description, [AttributeTypeCode] = @AttributeTypeCode, [IsLookUp] = @IsLookUp, [AttributeForName] = @AttributeForName,
						   [Label] = @Label, [FaniLabel] = @FaniLabel, [GCompanyID] = @GCompanyID, [GAttributeTypeCode] = @GAttributeTypeCode
	WHERE [GAttributeID] = @GAttributeID
";
            this.ExecuteCommand(cmd);

            #endregion

        }
        /// <summary>
        /// Widens or sets the detail column sizes, adds four description columns, then replaces the
        /// key with one on GAttributeDetailID tied to Attribute. The foreign key added here
        /// references PK_Attribute, so it needs the key that Attribute rebuilds.
        /// </summary>
        private void AttributeDetail()
        {
            // Fix column sizes
            string cmd = "ALTER TABLE AttributeDetail ALTER COLUMN AttributeDetailCode nvarchar(50)";
            // These columns are widened here, and the procedures below take
            // @AttributeDetailCode as nvarchar(50) to match.
            this.ExecuteCommand(cmd);
            // AttributeDetailValue becomes nvarchar(200), matching @AttributeDetailValue in the
            // procedures below. SQL Server fails the ALTER rather than truncating if any stored
            // value is longer than the new size.
            cmd = "ALTER TABLE AttributeDetail ALTER COLUMN AttributeDetailValue nvarchar(200)";
            this.ExecuteCommand(cmd);

            // Add extra columns
            cmd = "ALTER TABLE AttributeDetail Add AttributeDetailDesc1 nvarchar(200)";
            // The new columns are nullable, so existing rows hold NULL in them. The procedures
            // below default the matching parameters to '', so rows they write get empty strings
            // instead.
            this.ExecuteCommand(cmd);
            cmd = "ALTER TABLE AttributeDetail Add AttributeDetailDesc2 nvarchar(200)";
            this.ExecuteCommand(cmd);
            cmd = "ALTER TABLE AttributeDetail Add AttributeDetailDesc3 nvarchar(200)";
            this.ExecuteCommand(cmd);
            cmd = "ALTER TABLE AttributeDetail Add AttributeDetailDesc4 nvarchar(200)";
            this.ExecuteCommand(cmd);

            // Fix Primary and Foreign Keys
            cmd = @"ALTER TABLE dbo.AttributeDetail	DROP COLUMN AttributeID
ALTER TABLE dbo.AttributeDetail2KalaGroup DROP CONSTRAINT FK_AttributeDetail2KalaGroup_AttributeDetail
ALTER TABLE dbo.KalaGroup2AttributeDetail DROP CONSTRAINT FK_KalaGroup2AttributeDetail_AttributeDetail
ALTER TABLE dbo.AttributeDetail DROP CONSTRAINT PK_AttributeDetail
";
            // The legacy AttributeID column is dropped, and the two foreign keys that reference
            // PK_AttributeDetail are removed before the key itself, because SQL Server blocks
            // dropping a referenced key. KalaLabel repeats this batch guarded by a column check.
            this.ExecuteCommand(cmd);
            cmd = @"ALTER TABLE dbo.AttributeDetail ADD CONSTRAINT
	PK_AttributeDetail PRIMARY KEY CLUSTERED 
	(
	GAttributeDetailID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
";
            // The clustered key on GAttributeDetailID needs all values to be unique and non-null.
            // KalaLabel's FK_KalaLabel_AttributeDetail references it.
            this.ExecuteCommand(cmd);
            cmd = @"ALTER TABLE dbo.AttributeDetail ADD CONSTRAINT
	FK_AttributeDetail_Attribute FOREIGN KEY
	(
	GAttributeID
	) REFERENCES dbo.Attribute
	(
	GAttributeID
	) ON UPDATE  NO ACTION 
	 ON DELETE  NO ACTION 
";
            // Added with checking on, so any detail row whose GAttributeID has no Attribute row
            // makes this ALTER fail. NO ACTION means an attribute that still has detail rows can't
            // be deleted.
            this.ExecuteCommand(cmd);

            // Fix SPs
            cmd = @"ALTER PROCEDURE [dbo].[usp_AttributeDetailInsert]
                    (
                        @AttributeDetailCode nvarchar(50),
                        @AttributeDetailValue nvarchar(200),
                        @GCompanyID uniqueidentifier,
                        @GAttributeID uniqueidentifier,
	                    @AttributeDetailDesc1 nvarchar(200) = '',
	                    @AttributeDetailDesc2 nvarchar(200) = '',
	                    @AttributeDetailDesc3 nvarchar(200) = '',
	                    @AttributeDetailDesc4 nvarchar(200) = ''
                    )
                    AS
                    SET NOCOUNT ON
                    DECLARE @GAttributeDetailID uniqueidentifier
                    SET @GAttributeDetailID = NEWID()
                    INSERT INTO [AttributeDetail] (
                        [AttributeDetailCode],
                        [AttributeDetailValue],
                        [GAttributeDetailID],
                        [GCompanyID],
                        [GAttributeID],
	                    AttributeDetailDesc1 ,
	                    AttributeDetailDesc2 ,
	                    AttributeDetailDesc3 ,
	                    AttributeDetailDesc4
                    ) VALUES (
                        @AttributeDetailCode,
                        @AttributeDetailValue,
                        @GAttributeDetailID,
                        @GCompanyID,
                        @GAttributeID,
	                    @AttributeDetailDesc1 ,
	                    @AttributeDetailDesc2 ,
	                    @AttributeDetailDesc3 ,
	                    @AttributeDetailDesc4
                    )
                    SELECT @GAttributeDetailID AS GAttributeDetailID ";
            // Like usp_AttributeInsert, it makes the key with NEWID() and returns it as
            // GAttributeDetailID. The four description parameters may be left out and then store
            // ''.
            this.ExecuteCommand(cmd);
            cmd = @"ALTER PROCEDURE [dbo].[usp_AttributeDetailUpdate]
(
    @AttributeDetailCode nvarchar(50),
    @AttributeDetailValue nvarchar(200),
    @GAttributeDetailID uniqueidentifier,
    @GCompanyID uniqueidentifier,
    @GAttributeID uniqueidentifier,
	@AttributeDetailDesc1 nvarchar(200) = '',
	@AttributeDetailDesc2 nvarchar(200) = '',
	@AttributeDetailDesc3 nvarchar(200) = '',
	@AttributeDetailDesc4 nvarchar(200) = ''
)
AS
SET NOCOUNT ON
UPDATE
    [AttributeDetail]
SET
    [AttributeDetailCode] = @AttributeDetailCode,
    [AttributeDetailValue] = @AttributeDetailValue,
    [AttributeDetailDesc1] = @AttributeDetailDesc1,
    [AttributeDetailDesc2] = @AttributeDetailDesc2,
    [AttributeDetailDesc3] = @AttributeDetailDesc3,
    [AttributeDetailDesc4] = @AttributeDetailDesc4,
    [GCompanyID] = @GCompanyID,
    [GAttributeID] = @GAttributeID
WHERE
    [GAttributeDetailID] = @GAttributeDetailID ";
            // All four description columns are always written, so a caller that omits one resets
            // it to '' rather than keeping the stored text.
            this.ExecuteCommand(cmd);

            // Only the body installed by the ALTER below is kept. This CREATE matters only for
            // making sure the procedure exists.
            cmd = @"CREATE PROCEDURE [dbo].[usp_AttributeDetailInsertUpdate]
(
	@GAttributeDetailID uniqueidentifier,
    @AttributeDetailCode nvarchar(10),
    @AttributeDetailValue nvarchar(200),
    @GCompanyID uniqueidentifier,
    @GAttributeID uniqueidentifier,
	@AttributeDetailDesc1 nvarchar(200) = '',
	@AttributeDetailDesc2 nvarchar(200) = '',
	@AttributeDetailDesc3 nvarchar(200) = '',
	@AttributeDetailDesc4 nvarchar(200) = ''
)
AS
IF NOT EXISTS (SELECT TOP 1 1 FROM [Attribute] WHERE [GAttributeID] = @GAttributeID)
	INSERT INTO [AttributeDetail] ([AttributeDetailCode], [AttributeDetailValue], [GAttributeDetailID], [GCompanyID], [GAttributeID], [AttributeDetailDesc1], [AttributeDetailDesc2], [AttributeDetailDesc3], [AttributeDetailDesc4])
						   VALUES (@AttributeDetailCode, @AttributeDetailValue, @GAttributeDetailID, @GCompanyID, @GAttributeID, @AttributeDetailDesc1, @AttributeDetailDesc2, @AttributeDetailDesc3, @AttributeDetailDesc4)
ELSE
	UPDATE [AttributeDetail] SET [AttributeDetailCode] = @AttributeDetailCode, [AttributeDetailValue] = @AttributeDetailValue, [AttributeDetailDesc1] = @AttributeDetailDesc1, [AttributeDetailDesc2] = @AttributeDetailDesc2,
		[AttributeDetailDesc3] = @AttributeDetailDesc3, [AttributeDetailDesc4] = @AttributeDetailDesc4, [GCompanyID] = @GCompanyID, [GAttributeID] = @GAttributeID
	WHERE [GAttributeDetailID] = @GAttributeDetailID";
            this.ExecuteCommand(cmd);

            cmd = @"ALTER PROCEDURE [dbo].[usp_AttributeDetailInsertUpdate]
(
	@GAttributeDetailID uniqueidentifier,
    @AttributeDetailCode nvarchar(50),
    @AttributeDetailValue nvarchar(200),
    @GCompanyID uniqueidentifier,
    @GAttributeID uniqueidentifier,
	@AttributeDetailDesc1 nvarchar(200) = '',
	@AttributeDetailDesc2 nvarchar(200) = '',
	@AttributeDetailDesc3 nvarchar(200) = '',
	@AttributeDetailDesc4 nvarchar(200) = ''
)
AS
IF NOT EXISTS (SELECT TOP 1 1 FROM [AttributeDetail] WHERE [GAttributeDetailID] = @GAttributeDetailID)
	INSERT INTO [AttributeDetail] ([AttributeDetailCode], [AttributeDetailValue], [GAttributeDetailID], [GCompanyID], [GAttributeID], [AttributeDetailDesc1], [AttributeDetailDesc2], [AttributeDetailDesc3], [AttributeDetailDesc4])
						   VALUES (@AttributeDetailCode, @AttributeDetailValue, @GAttributeDetailID, @GCompanyID, @GAttributeID, @AttributeDetailDesc1, @AttributeDetailDesc2, @AttributeDetailDesc3, @AttributeDetailDesc4)
ELSE
	UPDATE [AttributeDetail] SET [AttributeDetailCode] = @AttributeDetailCode, [AttributeDetailValue] = @AttributeDetailValue, [AttributeDetailDesc1] = @AttributeDetailDesc1, [AttributeDetailDesc2] = @AttributeDetailDesc2,
		[AttributeDetailDesc3] = @AttributeDetailDesc3, [AttributeDetailDesc4] = @AttributeDetailDesc4, [GCompanyID] = @GCompanyID, [GAttributeID] = @GAttributeID
	WHERE [GAttributeDetailID] = @GAttributeDetailID";
            // Upsert keyed on the caller's GAttributeDetailID: an unknown ID inserts a row, and a
            // known ID overwrites every column, with omitted descriptions set to ''. Without SET
            // NOCOUNT ON, the caller also receives the row-count message.
            this.ExecuteCommand(cmd);

        }

        /// <summary>
        /// Creates the product-label link table: each row ties one product to one attribute and one
        /// of its detail values. The clustered key is an int identity, while GKalaLabelId gets a
        /// NEWID() default so inserts may leave it out.
        /// </summary>
        private void KalaLabel()
        {

            string cmd = @"CREATE TABLE [dbo].[KalaLabel](
	[KalaLabelId] [int] IDENTITY(1,1) NOT NULL,
	[GKalaLabelId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyId] [uniqueidentifier] NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
	[GAttributeId] [uniqueidentifier] NOT NULL,
	[GAttributeDetailId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_KalaLabel] PRIMARY KEY CLUSTERED 
(
	[KalaLabelId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(cmd);

            cmd = @"ALTER TABLE [dbo].[KalaLabel] ADD  CONSTRAINT [DF_KalaLabel_GKalaLabelId]  DEFAULT (newid()) FOR [GKalaLabelId]

ALTER TABLE [dbo].[KalaLabel]  WITH CHECK ADD  CONSTRAINT [FK_KalaLabel_Attribute] FOREIGN KEY([GAttributeId])
REFERENCES [dbo].[Attribute] ([GAttributeID])
ON DELETE CASCADE

ALTER TABLE [dbo].[KalaLabel] CHECK CONSTRAINT [FK_KalaLabel_Attribute]

ALTER TABLE [dbo].[KalaLabel]  WITH CHECK ADD  CONSTRAINT [FK_KalaLabel_AttributeDetail] FOREIGN KEY([GAttributeDetailId])
REFERENCES [dbo].[AttributeDetail] ([GAttributeDetailID])

ALTER TABLE [dbo].[KalaLabel] CHECK CONSTRAINT [FK_KalaLabel_AttributeDetail]

ALTER TABLE [dbo].[KalaLabel]  WITH CHECK ADD  CONSTRAINT [FK_KalaLabel_tblKala] FOREIGN KEY([GKalaId])
REFERENCES [dbo].[tblKala] ([GKalaID])

ALTER TABLE [dbo].[KalaLabel] CHECK CONSTRAINT [FK_KalaLabel_tblKala]";
            // Only the attribute link cascades: deleting an Attribute removes its KalaLabel rows.
            // A detail or product still referenced here can't be deleted. The table is empty when
            // the WITH CHECK validation runs, so no existing rows can fail it.
            // FK_KalaLabel_tblKala needs tblKala to have a key on GKalaID.
            this.ExecuteCommand(cmd);
            // COL_LENGTH returns NULL when the column is absent, so this block runs only where
            // AttributeID is still present when KalaLabel runs. The constraint drops inside assume
            // those constraints still exist.
            cmd = @"IF COL_LENGTH('dbo.AttributeDetail', 'AttributeID') IS NOT NULL
BEGIN
ALTER TABLE dbo.AttributeDetail	DROP COLUMN AttributeID
ALTER TABLE dbo.AttributeDetail2KalaGroup DROP CONSTRAINT FK_AttributeDetail2KalaGroup_AttributeDetail
ALTER TABLE dbo.KalaGroup2AttributeDetail DROP CONSTRAINT FK_KalaGroup2AttributeDetail_AttributeDetail
ALTER TABLE dbo.AttributeDetail DROP CONSTRAINT PK_AttributeDetail
END";
            this.ExecuteCommand(cmd);
        }

    }
}
