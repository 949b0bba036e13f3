/*
 * Upgrades the attribute schema by sending a fixed sequence of T-SQL statements through
 * ExecuteCommand, one at a time and in the order written. Attribute adds the Label and FaniLabel
 * flags, rebuilds the Attribute primary key on GAttributeID, rewrites the attribute procedures and
 * View_AttributeKala, and then creates and runs procedures that rebuild tblKalaAttributes and
 * KalaExcel from that view. AttributeDetail widens and extends the detail table, rekeys it on
 * GAttributeDetailID, re-adds its foreign key to Attribute and rewrites the detail procedures.
 * KalaLabel creates a table that ties a product to an attribute and one of its details. Attribute
 * must run before AttributeDetail, because the re-added foreign key targets the rebuilt
 * PK_Attribute, and KalaLabel needs both keys in place.
 */
using System;
using System.Data.Common;
using System.Runtime.InteropServices;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// The string T is reused: each statement is assigned and then sent before the next one is
        /// built. The order of the assignments is therefore the order in which the database changes
        /// are applied.
        /// </summary>
        private void Attribute()
        {
            // Label is added as nullable so the ALTER succeeds on a table that already has rows.
            // The UPDATE then backfills 0, so older attributes read as not labelled.
            string T = "ALTER TABLE dbo.Attribute ADD Label bit NULL";
            ExecuteCommand(T);
            T = "UPDATE dbo.Attribute SET Label = 0 WHERE Label IS NULL";
            ExecuteCommand(T);
            // FaniLabel gets the same two steps as Label: add it as nullable, then set existing
            // rows to 0.
            T = "ALTER TABLE dbo.Attribute ADD FaniLabel bit NULL";
            ExecuteCommand(T);
            T = "UPDATE dbo.Attribute SET FaniLabel = 0 WHERE FaniLabel IS NULL";
            ExecuteCommand(T);
            // SQL Server will not drop a primary key while foreign keys still reference it, so the
            // four dependent constraints are dropped first in the same batch. Only
            // FK_AttributeDetail_Attribute is added back, in AttributeDetail.
            T = @"ALTER TABLE dbo.AttributeDetail DROP CONSTRAINT FK_AttributeDetail_Attribute
ALTER TABLE dbo.Attribute2TblKala DROP CONSTRAINT FK_Attribute2TblKala_Attribute
ALTER TABLE dbo.Attribute2KalaGroup DROP CONSTRAINT FK_Attribute2KalaGroup_Attribute
ALTER TABLE dbo.AttributeListValue DROP CONSTRAINT FK_AttributeListValue_Attribute
ALTER TABLE dbo.Attribute DROP CONSTRAINT PK_Attribute";
            ExecuteCommand(T);
            // The primary key is recreated as clustered on GAttributeID, the uniqueidentifier that
            // every procedure and view below matches on. Foreign keys to Attribute(GAttributeID),
            // such as those added in AttributeDetail and KalaLabel, need this key to exist.
            T = @"ALTER TABLE dbo.Attribute ADD CONSTRAINT
	PK_Attribute PRIMARY KEY CLUSTERED
	(
	GAttributeID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(T);
            // The insert procedure generates the key itself with NEWID and returns it as a one-row
            // result named GAttributeID. SET NOCOUNT ON keeps row-count messages out of the reply,
            // so that value is what the caller reads back.
            T = @"ALTER PROCEDURE [dbo].[usp_AttributeInsert]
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
SELECT @GAttributeID AS GAttributeID";
            ExecuteCommand(T);
            // SELECT * returns every column, so the new Label and FaniLabel flags come back
            // without listing them.
            T = @"ALTER PROCEDURE [dbo].[usp_AttributeSelect]
(
	@GAttributeID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM [Attribute]
WHERE
	[GAttributeID] = @GAttributeID";
            ExecuteCommand(T);
            // With the default 0, only rows whose Label is 0 or NULL are returned; with 1 the
            // first test is true and every row is returned. Example: rows with Label 1, 0 and NULL
            // give the 0 and NULL rows for 0, and all three rows for 1.
            T = @"ALTER PROCEDURE [dbo].[usp_AttributeSelectAll]
(
    @SelectLabel bit = 0
)
AS
SET NOCOUNT ON
SELECT *
FROM [Attribute]
WHERE @SelectLabel = 1 OR ISNULL([Label], 0) = @SelectLabel";
            ExecuteCommand(T);
            // Every column, the two flags included, is overwritten on the row with the given
            // GAttributeID. An id that matches no row updates nothing and raises no error.
            T = @"ALTER PROCEDURE [dbo].[usp_AttributeUpdate]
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
	[GAttributeID] = @GAttributeID";
            ExecuteCommand(T);
            // The view keeps a product-attribute link only when its detail belongs to the same
            // attribute the link names, so mismatched links drop out of the view. The gid column
            // comes from NEWID, so it changes on every read and cannot serve as a stable key.
            T = @"ALTER VIEW [dbo].[View_AttributeKala]
AS
SELECT NEWID() AS gid, dbo.Attribute2TblKala.GKalaID, dbo.Attribute2TblKala.GAttributeID, dbo.AttributeDetail.AttributeDetailCode,
    dbo.AttributeDetail.AttributeDetailValue, dbo.Attribute.AttributeName, dbo.Attribute2TblKala.GAttributeDetailID, Attribute.Label, Attribute.FaniLabel
FROM  dbo.Attribute2TblKala INNER JOIN
    dbo.AttributeDetail ON dbo.Attribute2TblKala.GAttributeDetailID = dbo.AttributeDetail.GAttributeDetailID INNER JOIN
    dbo.Attribute ON dbo.AttributeDetail.GAttributeID = dbo.Attribute.GAttributeID AND dbo.Attribute2TblKala.GAttributeID = dbo.Attribute.GAttributeID";
            ExecuteCommand(T);
            // ALTER PROCEDURE needs the procedure to exist, and CREATE fails if it already does.
            // This CREATE therefore installs a throwaway body, and the ALTER right after it sets
            // the real one.
            T = @"CREATE PROCEDURE [dbo].[usp_AttributeKala_Fill_tblKalaAttributes]
AS
SELECT * FROM Attribute";
            ExecuteCommand(T);
            // Each run drops the table if it exists (the empty CATCH absorbs the error when it
            // does not) and recreates it with only GKalaID. A cursor then adds three columns per
            // distinct attribute name, with spaces turned into underscores. For a name "Size
            // Group" these are GSize_GroupID uniqueidentifier, Size_Group nvarchar(200), and an
            // nvarchar(50) code column named with a prefix plus Size_Group.
            T = @"ALTER PROCEDURE [dbo].[usp_AttributeKala_Fill_tblKalaAttributes]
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
        	Where Replace(vak.AttributeName,'' '',''_'') = N''' + Replace(Replace(@attName, ' ','_'), '''', '''''') + ''''
        BEGIN TRY
        	EXEC sp_executesql @cmdAddColumns;
        END TRY
        BEGIN CATCH
        END CATCH
        FETCH NEXT FROM tmpAtt INTO @attName
    End
    Close tmpAtt
    Deallocate tmpAtt
END";
            // In the stored body, every distinct GKalaID is inserted once, and a second cursor
            // pass fills each attribute's three columns with a dynamic UPDATE joined on GKalaID
            // and the underscored name. Single quotes in the name are doubled so the string
            // literal stays valid. The detail code is trimmed, so " 12 " is stored as "12", and a
            // failed ADD or UPDATE for one attribute is absorbed while the loop moves on.
            ExecuteCommand(T);
            // Running the procedure right away builds tblKalaAttributes from the current data.
            // Because it drops and rebuilds the table, later changes to attributes or links show
            // up only after it is run again.
            T = @"EXEC [dbo].[usp_AttributeKala_Fill_tblKalaAttributes]";
            ExecuteCommand(T);
            // Same create-then-alter pattern as for the tblKalaAttributes procedure, so the
            // following ALTER always has a procedure to replace.
            T = @"CREATE PROCEDURE [dbo].[usp_AttributeKala_Fill_KalaExcel]
AS
SELECT * FROM Attribute";
            ExecuteCommand(T);
            // The procedure drops KalaExcel if it exists and recreates it with a fixed set of
            // nullable columns named in Persian. It then adds one nvarchar(50) column per distinct
            // attribute name, with spaces turned into underscores. No rows are inserted, so this
            // builds only the column layout; a failed column add is absorbed.
            T = @"ALTER PROCEDURE [dbo].[usp_AttributeKala_Fill_KalaExcel]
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
END";
            ExecuteCommand(T);
            // Running it now leaves an empty KalaExcel table whose trailing columns match the
            // attributes present at upgrade time.
            T = @"EXEC [dbo].[usp_AttributeKala_Fill_KalaExcel]";
            ExecuteCommand(T);
            // This is an upsert keyed on GAttributeID. Unlike usp_AttributeInsert, it keeps the id
            // the caller supplies when no row matches; when one does, it overwrites all the other
            // columns, including both flags.
            T = @"CREATE PROCEDURE [dbo].[usp_AttributeInsertUpdate]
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
	WHERE [GAttributeID] = @GAttributeID";
            ExecuteCommand(T);
            // The ALTER repeats the CREATE body, so the upsert has this definition whether or not
            // the procedure already existed.
            T = @"ALTER PROCEDURE [dbo].[usp_AttributeInsertUpdate]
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
	WHERE [GAttributeID] = @GAttributeID";
            ExecuteCommand(T);
        }

        /// <summary>
        /// Widens the detail code and value columns and adds four description columns. It then
        /// replaces the table's key with GAttributeDetailID and restores the link to Attribute, and
        /// it needs Attribute to have run first so that PK_Attribute exists for the foreign key.
        /// </summary>
        private void AttributeDetail()
        {
            // The code column is widened to 50 characters; the procedures below declare their
            // code parameter as nvarchar(50) to match.
            string T = "ALTER TABLE AttributeDetail ALTER COLUMN AttributeDetailCode nvarchar(50)";
            ExecuteCommand(T);
            T = "ALTER TABLE AttributeDetail ALTER COLUMN AttributeDetailValue nvarchar(200)";
            ExecuteCommand(T);
            // The four description columns are nullable with no default, so existing details hold
            // NULL. Rows written through the procedures get an empty string whenever a description
            // is omitted.
            T = "ALTER TABLE AttributeDetail Add AttributeDetailDesc1 nvarchar(200)";
            ExecuteCommand(T);
            T = "ALTER TABLE AttributeDetail Add AttributeDetailDesc2 nvarchar(200)";
            ExecuteCommand(T);
            T = "ALTER TABLE AttributeDetail Add AttributeDetailDesc3 nvarchar(200)";
            ExecuteCommand(T);
            T = "ALTER TABLE AttributeDetail Add AttributeDetailDesc4 nvarchar(200)";
            ExecuteCommand(T);
            // The old AttributeID column is removed, and the two foreign keys that reference
            // PK_AttributeDetail are dropped so the primary key itself can be dropped in the same
            // batch.
            T = @"ALTER TABLE dbo.AttributeDetail	DROP COLUMN AttributeID
ALTER TABLE dbo.AttributeDetail2KalaGroup DROP CONSTRAINT FK_AttributeDetail2KalaGroup_AttributeDetail
ALTER TABLE dbo.KalaGroup2AttributeDetail DROP CONSTRAINT FK_KalaGroup2AttributeDetail_AttributeDetail
ALTER TABLE dbo.AttributeDetail DROP CONSTRAINT PK_AttributeDetail";
            ExecuteCommand(T);
            // The new clustered key on GAttributeDetailID is the target of the
            // FK_KalaLabel_AttributeDetail foreign key created in KalaLabel.
            T = @"ALTER TABLE dbo.AttributeDetail ADD CONSTRAINT
	PK_AttributeDetail PRIMARY KEY CLUSTERED
	(
	GAttributeDetailID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(T);
            // This restores the constraint that Attribute dropped. With NO ACTION, deleting an
            // attribute that still has details is refused.
            T = @"ALTER TABLE dbo.AttributeDetail ADD CONSTRAINT
	FK_AttributeDetail_Attribute FOREIGN KEY
	(
	GAttributeID
	) REFERENCES dbo.Attribute
	(
	GAttributeID
	) ON UPDATE  NO ACTION
	 ON DELETE  NO ACTION";
            ExecuteCommand(T);
            // The insert generates GAttributeDetailID with NEWID and returns it as a one-row
            // result. Descriptions the caller leaves out are stored as empty strings, not NULL.
            T = @"ALTER PROCEDURE [dbo].[usp_AttributeDetailInsert]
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
            ExecuteCommand(T);
            // Every column is overwritten by GAttributeDetailID. Because the descriptions default
            // to '', a caller that omits them clears any descriptions already stored.
            T = @"ALTER PROCEDURE [dbo].[usp_AttributeDetailUpdate]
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
            ExecuteCommand(T);
            // The CREATE only guarantees the procedure exists; its body is replaced by the ALTER
            // that follows.
            T = @"CREATE PROCEDURE [dbo].[usp_AttributeDetailInsertUpdate]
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
            ExecuteCommand(T);
            // The final upsert tests AttributeDetail by GAttributeDetailID: a new id is inserted
            // exactly as supplied, and an existing one has all its other columns overwritten.
            // Unlike the other procedures, this body does not set NOCOUNT.
            T = @"ALTER PROCEDURE [dbo].[usp_AttributeDetailInsertUpdate]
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
            ExecuteCommand(T);

        }

        /// <summary>
        /// Creates the table that attaches a chosen attribute detail to a product. Each row gets an
        /// int identity as its clustered key and a GKalaLabelId uniqueidentifier. Its foreign keys
        /// need Attribute, AttributeDetail and tblKala keyed on their G…ID columns.
        /// </summary>
        private void KalaLabel()
        {
            string T = @"CREATE TABLE [dbo].[KalaLabel](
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
            ExecuteCommand(T);
            // GKalaLabelId defaults to NEWID, so inserts may leave it out. Deleting an attribute
            // cascades to its label rows, while the detail and product keys have no delete action,
            // so deleting a detail or product that is still labelled is refused. WITH CHECK
            // validates existing rows, and each CHECK CONSTRAINT leaves its foreign key enabled.
            T = @"ALTER TABLE [dbo].[KalaLabel] ADD  CONSTRAINT [DF_KalaLabel_GKalaLabelId]  DEFAULT (newid()) FOR [GKalaLabelId]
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
            ExecuteCommand(T);
            T = @"IF COL_LENGTH('dbo.AttributeDetail', 'AttributeID') IS NOT NULL
BEGIN
ALTER TABLE dbo.AttributeDetail	DROP COLUMN AttributeID
ALTER TABLE dbo.AttributeDetail2KalaGroup DROP CONSTRAINT FK_AttributeDetail2KalaGroup_AttributeDetail
ALTER TABLE dbo.KalaGroup2AttributeDetail DROP CONSTRAINT FK_KalaGroup2AttributeDetail_AttributeDetail
ALTER TABLE dbo.AttributeDetail DROP CONSTRAINT PK_AttributeDetail
END";
            ExecuteCommand(T);
        }

    }
}
