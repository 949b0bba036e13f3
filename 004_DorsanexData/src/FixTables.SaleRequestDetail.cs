/*
 * Brings the sales-request line table, its status lookup, its detail view and its stored
 * procedures up to date by sending a fixed series of SQL batches through ExecuteCommand in one
 * method. The order matters: each column is added before the view that selects it is altered, and
 * the status table is filled before the view joins to it. The CREATE-then-ALTER pairs leave each
 * procedure with the body of the later ALTER. The ALTER statements for the view and for the two
 * existing procedures assume those objects are already in the database.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every step in order, with one ExecuteCommand call per batch and no branching. A
        /// step may use a column, table or view made by an earlier step, so reordering the batches
        /// can break a later one.
        /// </summary>
        private void SaleRequestDetail()
        {
            // Widens Descript to 500 characters, the same width that the insert procedure's
            // @Descript parameter uses. The next step writes row IDs into this column, so it has
            // to accept them first.
            string commandText = @"ALTER TABLE SaleRequestDetail ALTER COLUMN Descript nvarchar(500) NULL";
            this.ExecuteCommand(commandText);

            // Any master that has a repeated (GSaleRequestMasterID, GKalaID, Descript) group is
            // found first. Every line of that group then has its Descript replaced by its own
            // SaleRequestDetailID, while the master's other lines keep theirs. This makes those
            // triples distinct before the UPF unique constraint below is added.
            commandText = @"UPDATE SaleRequestDetail SET Descript = SaleRequestDetailID
FROM SaleRequestDetail INNER JOIN (
	SELECT GSaleRequestMasterID, GKalaID, Descript
	FROM SaleRequestDetail
	GROUP BY GSaleRequestMasterID, GKalaID, Descript
	HAVING COUNT(*) > 1) AS PFD ON SaleRequestDetail.GSaleRequestMasterID = PFD.GSaleRequestMasterID
	AND SaleRequestDetail.GKalaID = PFD.GKalaID
	AND (SaleRequestDetail.Descript = PFD.Descript OR (SaleRequestDetail.Descript IS NULL AND PFD.Descript IS NULL))";
            this.ExecuteCommand(commandText);

            // From here on, two lines of one request can't share both the same GKalaID and the
            // same Descript. The select and status procedures below match lines by these same
            // columns.
            commandText = "ALTER TABLE SaleRequestDetail ADD CONSTRAINT UPF UNIQUE(GSaleRequestMasterID, GKalaID, Descript)";
            this.ExecuteCommand(commandText);

            // A lookup table of line statuses keyed by a tinyint code. The view below joins to it
            // with an INNER JOIN, so every status code stored on a line must exist here.
            commandText = @"CREATE TABLE [dbo].[SaleRequestDetailStatus](
	[SaleRequestDetailStatusCode] [tinyint] NOT NULL,
	[SaleRequestDetailStatusName] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_SaleRequestDetailStatus] PRIMARY KEY CLUSTERED
(
	[SaleRequestDetailStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(commandText);

            // Codes 1 to 6 are inserted in one batch, and 7 and 8 in their own batches. The
            // primary key rejects any code that is already present. Code 1 is the column default
            // added below, and codes 5 and 8 drive the branch in
            // usp_SaleRequestDetailUpdateStatusByKala.
            commandText = @"INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (1, N'ثبت شده')
INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (2, N'تائید-تولید')
INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (3, N'تائید-موجود')
INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (4, N'ارسال به تولید')
INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (5, N'پیش فاکتور')
INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (6, N'فاکتور')";
            this.ExecuteCommand(commandText);

            commandText = @"INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (7, N'حواله')";
            this.ExecuteCommand(commandText);

            commandText = @"INSERT INTO [SaleRequestDetailStatus] ([SaleRequestDetailStatusCode], [SaleRequestDetailStatusName]) VALUES (8, N'پیگیری')";
            this.ExecuteCommand(commandText);

            // The view must exist now because the ALTER VIEW further down needs it. Its final
            // column list is written only after all the new columns have been added.
            commandText = @"CREATE VIEW [dbo].[View_SaleRequestDetail]
AS
SELECT * FROM SaleRequestDetail";
            this.ExecuteCommand(commandText);

            // Because the column is NOT NULL with a default, existing rows take status 1. New rows
            // that omit the column get 1 as well.
            commandText = "ALTER TABLE dbo.SaleRequestDetail ADD SaleRequestDetailStatusCode tinyint NOT NULL CONSTRAINT DF_SaleRequestDetail_SaleRequestDetailStatusCode DEFAULT 1";
            this.ExecuteCommand(commandText);

            commandText = "UPDATE dbo.SaleRequestDetail SET SaleRequestDetailStatusCode = 1 WHERE SaleRequestDetailStatusCode = 0";
            this.ExecuteCommand(commandText);

            // Existing lines start with CanChangeAward set to 1.
            commandText = "ALTER TABLE dbo.SaleRequestDetail ADD CanChangeAward bit NOT NULL CONSTRAINT DF_SaleRequestDetail_CanChangeAward DEFAULT 1";
            this.ExecuteCommand(commandText);

            // Each line gets its own GUID here. PreFactorUniqueId, added next, points at
            // PreFactorDetail.UniqueId, and the view joins on that link.
            commandText = "ALTER TABLE dbo.SaleRequestDetail ADD UniqueId uniqueidentifier NOT NULL CONSTRAINT DF_SaleRequestDetail_UniqueId DEFAULT NEWID()";
            this.ExecuteCommand(commandText);

            commandText = @"UPDATE dbo.SaleRequestDetail SET UniqueId = NEWID() WHERE ISNULL(UniqueId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            this.ExecuteCommand(commandText);

            commandText = @"ALTER TABLE dbo.SaleRequestDetail ADD PreFactorUniqueId uniqueidentifier NULL";
            this.ExecuteCommand(commandText);

            // The request-for-quote fields and currency fields. The two money columns are NOT NULL
            // with a default of 0, and the rest allow NULL.
            commandText = @"ALTER TABLE dbo.SaleRequestDetail ADD
	EstelamNo nvarchar(20) NULL,
	EstelamDate nvarchar(10) NULL,
	EstelamAnswerDate nvarchar(10) NULL,
	GCurrencyTypeID uniqueidentifier NULL,
	CurrencyRate money NOT NULL CONSTRAINT DF_SaleRequestDetail_CurrencyRate DEFAULT 0,
	CurrencyPrice money NOT NULL CONSTRAINT DF_SaleRequestDetail_CurrencyPrice DEFAULT 0";
            this.ExecuteCommand(commandText);

            commandText = @"ALTER TABLE dbo.SaleRequestDetail ADD GAttributeDetailID uniqueidentifier NULL";
            this.ExecuteCommand(commandText);

            // Approval fields and delivery and penalty fields. They are all nullable, so existing
            // lines keep NULL until the insert or status procedures write them.
            commandText = @"ALTER TABLE dbo.SaleRequestDetail ADD
	OkBy uniqueidentifier NULL,
	OkDate nvarchar(50) NULL,
	OkDesc nvarchar(250) NULL,
	ReasonOkNokDesc nvarchar(250) NULL,
	FaniExpireDate nvarchar(10) NULL,
	MaliExpireDate nvarchar(10) NULL,
	MohlatTahvilDate nvarchar(10) NULL,
	MainTahvilDate nvarchar(10) NULL,
	PenaltyPercent decimal(18, 8) NULL,
	PenaltyPrice decimal(18, 0) NULL";
            this.ExecuteCommand(commandText);

            // A RowId of 0 marks a line that has not been numbered yet. The next step fills in
            // only those lines.
            commandText = @"ALTER TABLE dbo.SaleRequestDetail ADD RowId int NOT NULL CONSTRAINT DF_SaleRequestDetail_RowId DEFAULT 0";
            this.ExecuteCommand(commandText);

            // Lines are numbered 1, 2, 3 … within each master in SaleRequestDetailID order. For
            // example, lines with IDs 10, 12 and 15 on one master get RowId 1, 2 and 3. Only lines
            // that still hold 0 are written, and a line's number is its position among all lines
            // of its master.
            commandText = @"UPDATE SaleRequestDetail SET RowId = NewRowId
FROM SaleRequestDetail INNER JOIN
	(SELECT GSaleRequestDetailID, ROW_NUMBER() OVER (PARTITION BY GSaleRequestMasterID ORDER BY SaleRequestDetailID) AS NewRowId
	 FROM SaleRequestDetail) AS PFD ON PFD.GSaleRequestDetailID = SaleRequestDetail.GSaleRequestDetailID
WHERE RowId = 0";
            this.ExecuteCommand(commandText);

            // Adds the stock quantity column. It is NOT NULL with a default of 0, and the insert
            // procedure requires a value for it.
            commandText = @"ALTER TABLE dbo.SaleRequestDetail ADD KalaMojodi decimal(25, 8) NOT NULL CONSTRAINT DF_SaleRequestDetail_KalaMojodi DEFAULT 0";
            this.ExecuteCommand(commandText);

            // Rebuilds the view with an explicit column list joined from items, award items,
            // secondary units, pre-invoice lines and masters, currency, attribute details and
            // users. The status and item joins are INNER, so a line whose status code or GKalaID
            // has no match drops out of the view. The other joins are LEFT, so their columns come
            // back NULL when there is no match. T1 sums the element prices per line: CalcKindCode
            // 3 goes to OtherCost and 4 goes to Discount. For example, kind-3 elements of 100 and
            // 50 with a kind-4 element of 20 give OtherCost 150 and Discount 20. ISNULL returns 0
            // for a line with no elements.
            commandText = @"ALTER VIEW [dbo].[View_SaleRequestDetail]
AS
SELECT Srd.SaleRequestDetailID, Srd.GSaleRequestDetailID, Srd.GSaleRequestMasterID, Srd.Quantity, Srd.GKalaID, Srd.UnitPrice, Srd.GKalaSecUnitID,
    Srd.SecUnitQuantity, Srd.SecUnitPrice, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.KalaDesc, Srd.Descript, Kala.KalaDesc2, Kala.KalaDesc3,
	Kala.KalaDesc4, ISNULL(T1.OtherCost, 0) AS OtherCost, ISNULL(T1.Discount, 0) AS Discount, Su.SecUnitName, Su.SecUnitAmt, Su.MainUnitAmt,
	Srd.SefareshNo, Srd.RadyabiNo, Srd.GAwardKalaID, Srd.AwardAmount, AwKala.KalaNo AS AwardKalaNo, AwKala.KalaName AS AwardKalaName, Srd.RowId,
	AwKala.vahed1 AS AwardVahed1, Kala.GroupCode, Kala.GroupName, Kala.FaniNo, Kala.PeygiriNo, Kala.SCALE, Kala.barCode, Kala.IranCode,
	Kala.GroupID, AwKala.GroupID AS AwGroupId, Srd.SaleRequestDetailStatusCode, Srds.SaleRequestDetailStatusName, Srd.CanChangeAward,
	Srd.UniqueId, Srd.PreFactorUniqueId, Pfm.PreFactorNo, Srd.EstelamNo, Srd.EstelamDate, Srd.EstelamAnswerDate, Srd.GCurrencyTypeID, Cp.CurrencyTypeName,
    Srd.CurrencyRate, Srd.CurrencyPrice, Srd.GAttributeDetailID, Atd.AttributeDetailCode, Atd.AttributeDetailValue, Atd.AttributeDetailDesc1,
    Atd.AttributeDetailDesc2, Atd.AttributeDetailDesc3, Atd.AttributeDetailDesc4, Srd.OkBy, Srd.OkDate, Srd.OkDesc, Srd.ReasonOkNokDesc,
	Srd.FaniExpireDate, Srd.MaliExpireDate, Srd.MohlatTahvilDate, Srd.MainTahvilDate, Srd.PenaltyPercent, Srd.PenaltyPrice, dbo.TUA_User.uName AS OkByName,
	pfm.PreFactorDate, pfm.FaniExpireDate AS PreFaniExpireDate, pfm.MaliExpireDate AS PreMaliExpireDate, pfm.MohlatTahvilDate AS PreMohlatTahvilDate,
	pfm.MainTahvilDate AS PreMainTahvilDate, pfm.PenaltyPercent AS PrePenaltyPercent, pfm.PenaltyPrice AS PrePenaltyPrice, Srd.KalaMojodi,
	Kala.BrandName, Kala.CountryName, Kala.VarietyName, Kala.ModelKalaName, Kala.GroupName AS KalaGroupName
FROM  dbo.SaleRequestDetail AS Srd INNER JOIN
    dbo.SaleRequestDetailStatus AS Srds ON Srd.SaleRequestDetailStatusCode = Srds.SaleRequestDetailStatusCode INNER JOIN
    dbo.View_KalaService AS Kala ON Srd.GKalaID = Kala.GKalaID LEFT OUTER JOIN
    dbo.View_KalaService AS AwKala ON Srd.GAwardKalaID = AwKala.GKalaID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON Srd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
    dbo.PreFactorDetail AS Pfd ON Pfd.UniqueId = Srd.PreFactorUniqueId LEFT OUTER JOIN
    dbo.PreFactorMaster AS Pfm ON Pfm.GPreFactorMasterID = Pfd.GPreFactorMasterID LEFT OUTER JOIN
    dbo.CurrencyType AS Cp ON Srd.GCurrencyTypeID = Cp.GCurrencyTypeID LEFT OUTER JOIN
    dbo.AttributeDetail AS Atd ON Srd.GAttributeDetailID = Atd.GAttributeDetailID LEFT OUTER JOIN
    dbo.TUA_User ON Srd.OkBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    (SELECT  GSaleRequestDetailID, SUM(OtherCost) AS OtherCost, SUM(DisCount) AS DisCount
     FROM   (SELECT CASE SaleElement.CalcKindCode WHEN 3 THEN SUM(SDE.ElementPrice) ELSE 0 END AS OtherCost,
                    SDE.GSaleRequestDetailID, CASE SaleElement.CalcKindCode WHEN 4 THEN SUM(SDE.ElementPrice) ELSE 0 END AS DisCount
             FROM SaleRequestDetailElement AS SDE INNER JOIN SaleElement ON SDE.GElementID = SaleElement.GSaleElementsID
             GROUP BY SDE.GSaleRequestDetailID, SaleElement.CalcKindCode) AS SRDE
     GROUP BY GSaleRequestDetailID) AS T1 ON T1.GSaleRequestDetailID = Srd.GSaleRequestDetailID";
            this.ExecuteCommand(commandText);

            // Returns the view's rows for one master in RowId order and adds PreFactorQuantity to
            // each row. PreFactorQuantity is the sum of pre-invoice line quantities for the same
            // master, item, SefareshNo, RadyabiNo and Descript. OUTER APPLY keeps lines that have
            // no match and gives them a NULL sum. Because the match uses "=", a NULL in any of
            // these columns never matches.
            commandText = @"ALTER PROCEDURE [dbo].[usp_SaleRequestDetailSelectBySaleRequestMasterID]
(
    @GSaleRequestMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_SaleRequestDetail] AS Srd OUTER APPLY
	(SELECT SUM(Osi.Quantity) AS PreFactorQuantity FROM PreFactorDetail AS Osi INNER JOIN PreFactorMaster AS Ors ON Osi.GPreFactorMasterID = Ors.GPreFactorMasterID
		WHERE Ors.GSaleRequestMasterID = Srd.GSaleRequestMasterID AND Osi.GKalaID = Srd.GKalaID AND
			  Osi.SefareshNo = Srd.SefareshNo AND Osi.RadyabiNo = Srd.RadyabiNo AND Osi.Descript = Srd.Descript) AS PrfS
WHERE [GSaleRequestMasterID] = @GSaleRequestMasterID
ORDER BY RowId";
            this.ExecuteCommand(commandText);

            // Both this CREATE and the ALTER after it run. The ALTER's body, which adds the
            // GroupID filter, is the one that stays.
            commandText = @"CREATE PROCEDURE [dbo].[usp_SaleRequestDetailSelectServiceBySaleRequestMasterID]
(
    @GSaleRequestMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_SaleRequestDetail]
WHERE [GSaleRequestMasterID] = @GSaleRequestMasterID";
            this.ExecuteCommand(commandText);

            // Keeps only the rows whose item GroupID is 0 in the view.
            commandText = @"ALTER PROCEDURE [dbo].[usp_SaleRequestDetailSelectServiceBySaleRequestMasterID]
(
    @GSaleRequestMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM [dbo].[View_SaleRequestDetail]
WHERE [GSaleRequestMasterID] = @GSaleRequestMasterID AND GroupID = 0";
            this.ExecuteCommand(commandText);

            // Widens the three quantities to decimal(20, 8) to match the parameter types of the
            // insert procedure below.
            commandText = @"ALTER TABLE SaleRequestDetail ALTER COLUMN Quantity decimal(20, 8)
ALTER TABLE SaleRequestDetail ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE SaleRequestDetail ALTER COLUMN AwardAmount decimal(20, 8)";
            this.ExecuteCommand(commandText);

            // Inserts one line with a newly generated GSaleRequestDetailID and returns that ID as
            // a one-row result set, so the caller reads it as a query result. Parameters with
            // defaults may be omitted, and status defaults to 1. @KalaMojodi has no default, so
            // every call must pass it.
            commandText = @"ALTER PROCEDURE [dbo].[usp_SaleRequestDetailInsert]
(
    @GSaleRequestMasterID uniqueidentifier,
    @UniqueId uniqueidentifier,
    @RowId int,
    @PreFactorUniqueId uniqueidentifier,
    @GKalaID uniqueidentifier,
    @Quantity decimal(20, 8),
    @UnitPrice decimal(18, 0),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(20, 8),
    @SecUnitPrice decimal(18, 0),
    @OtherCost decimal(18, 0),
    @Discount decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @Descript nvarchar(500),
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @GAwardKalaID uniqueidentifier,
    @AwardAmount decimal(20, 8),
    @SaleRequestDetailStatusCode tinyint = 1,
    @CanChangeAward bit = 1,
    @EstelamNo nvarchar(20) = '',
	@EstelamDate nvarchar(10) = '',
	@EstelamAnswerDate nvarchar(10) = '',
	@GCurrencyTypeID uniqueidentifier = NULL,
	@CurrencyRate money = 0,
	@CurrencyPrice money = 0,
    @GAttributeDetailID uniqueidentifier = NULL,
	@OkBy uniqueidentifier = NULL,
	@OkDate nvarchar(50) = '',
	@OkDesc nvarchar(250) = '',
	@ReasonOkNokDesc nvarchar(250) = '',
	@FaniExpireDate nvarchar(10) = '',
	@MaliExpireDate nvarchar(10) = '',
	@MohlatTahvilDate nvarchar(10) = '',
	@MainTahvilDate nvarchar(10) = '',
	@PenaltyPercent decimal(18, 8) = 0,
	@PenaltyPrice decimal(18, 0) = 0,
    @KalaMojodi decimal(25, 8)
)
AS
SET NOCOUNT ON
DECLARE @GSaleRequestDetailID uniqueidentifier
SET @GSaleRequestDetailID = NEWID()
INSERT INTO [SaleRequestDetail] (
    [GSaleRequestDetailID],
    [GSaleRequestMasterID],
    [UniqueId],
    [RowId],
    [PreFactorUniqueId],
    [GKalaID],
    [Quantity],
    [UnitPrice],
    [GKalaSecUnitID],
    [SecUnitQuantity],
    [SecUnitPrice],
    [OtherCost],
    [Discount],
    [GCompanyID],
    [Descript],
    [SefareshNo],
    [RadyabiNo],
    [GAwardKalaID],
    [AwardAmount],
    [SaleRequestDetailStatusCode],
    [CanChangeAward],
    [EstelamNo],
	[EstelamDate],
	[EstelamAnswerDate],
	[GCurrencyTypeID],
	[CurrencyRate],
	[CurrencyPrice],
    [GAttributeDetailID],
    [OkBy],
    [OkDate],
    [OkDesc],
    [ReasonOkNokDesc],
    [FaniExpireDate],
    [MaliExpireDate],
    [MohlatTahvilDate],
    [MainTahvilDate],
    [PenaltyPercent],
    [PenaltyPrice],
    [KalaMojodi]
) VALUES (
    @GSaleRequestDetailID,
    @GSaleRequestMasterID,
    @UniqueId,
    @RowId,
    @PreFactorUniqueId,
    @GKalaID,
    @Quantity,
    @UnitPrice,
    @GKalaSecUnitID,
    @SecUnitQuantity,
    @SecUnitPrice,
    @OtherCost,
    @Discount,
    @GCompanyID,
    @Descript,
    @SefareshNo,
    @RadyabiNo,
    @GAwardKalaID,
    @AwardAmount,
    @SaleRequestDetailStatusCode,
    @CanChangeAward,
    @EstelamNo,
	@EstelamDate,
	@EstelamAnswerDate,
	@GCurrencyTypeID,
	@CurrencyRate,
	@CurrencyPrice,
    @GAttributeDetailID,
    @OkBy,
    @OkDate,
    @OkDesc,
    @ReasonOkNokDesc,
    @FaniExpireDate,
    @MaliExpireDate,
    @MohlatTahvilDate,
    @MainTahvilDate,
    @PenaltyPercent,
    @PenaltyPrice,
    @KalaMojodi
)
SELECT @GSaleRequestDetailID AS GSaleRequestDetailID";
            this.ExecuteCommand(commandText);

            // After this CREATE, the ALTER that follows replaces the body. The final form updates
            // exactly one line, chosen by GSaleRequestDetailID.
            commandText = @"CREATE PROCEDURE [dbo].[usp_SaleRequestDetailUpdateStatus]
(
    @GSaleRequestDetailID uniqueidentifier,
    @SaleRequestDetailStatusCode tinyint
)
AS
UPDATE [SaleRequestDetail] SET SaleRequestDetailStatusCode = @SaleRequestDetailStatusCode WHERE GSaleRequestDetailID = @GSaleRequestDetailID";
            this.ExecuteCommand(commandText);

            // Writes the approver, the approval date and the two notes together with the new
            // status. All of them are required, so a call that passes only the status fails.
            commandText = @"ALTER PROCEDURE [dbo].[usp_SaleRequestDetailUpdateStatus]
(
    @GSaleRequestDetailID uniqueidentifier,
	@OkBy uniqueidentifier,
	@OkDate nvarchar(50),
	@OkDesc nvarchar(250),
	@ReasonOkNokDesc nvarchar(250),
    @SaleRequestDetailStatusCode tinyint
)
AS
UPDATE [SaleRequestDetail] SET
    OkBy = @OkBy,
    OkDate = @OkDate,
    OkDesc = @OkDesc,
    ReasonOkNokDesc = @ReasonOkNokDesc,
    SaleRequestDetailStatusCode = @SaleRequestDetailStatusCode
WHERE GSaleRequestDetailID = @GSaleRequestDetailID";
            this.ExecuteCommand(commandText);

            // Sets the status on every line of one request that has the given item, not just one
            // line. The ALTER after it replaces this body.
            commandText = @"CREATE PROCEDURE [dbo].[usp_SaleRequestDetailUpdateStatusByKala]
(
    @GSaleRequestMasterID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @SaleRequestDetailStatusCode tinyint
)
AS
UPDATE [SaleRequestDetail] SET SaleRequestDetailStatusCode = @SaleRequestDetailStatusCode
WHERE GSaleRequestMasterID = @GSaleRequestMasterID AND GKalaID = @GKalaID";
            this.ExecuteCommand(commandText);

            // For status 5, each line of that item is set to 5 only when its Quantity equals the
            // summed pre-invoice quantity for the same master, item, SefareshNo, RadyabiNo and
            // Descript; otherwise it gets 8. For example, Quantity 10 with pre-invoiced 10 gives
            // 5, and pre-invoiced 6 gives 8. A line with no pre-invoice match has a NULL sum,
            // which never equals Quantity, so it gets 8. Any other status is written as given to
            // all of the matching lines.
            commandText = @"ALTER PROCEDURE [dbo].[usp_SaleRequestDetailUpdateStatusByKala]
(
    @GSaleRequestMasterID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @SaleRequestDetailStatusCode tinyint,
    @Quantity decimal(18, 0)
)
AS
IF @SaleRequestDetailStatusCode = 5
BEGIN
    UPDATE [SaleRequestDetail] SET
        SaleRequestDetailStatusCode = (CASE Quantity WHEN PreFactorQuantity THEN @SaleRequestDetailStatusCode ELSE 8 END)
	FROM [SaleRequestDetail] AS Srd OUTER APPLY
	(SELECT SUM(Osi.Quantity) AS PreFactorQuantity FROM PreFactorDetail AS Osi INNER JOIN PreFactorMaster AS Ors ON Osi.GPreFactorMasterID = Ors.GPreFactorMasterID
		WHERE Ors.GSaleRequestMasterID = Srd.GSaleRequestMasterID AND Osi.GKalaID = Srd.GKalaID AND
			  Osi.SefareshNo = Srd.SefareshNo AND Osi.RadyabiNo = Srd.RadyabiNo AND Osi.Descript = Srd.Descript) AS PrfS
    WHERE GSaleRequestMasterID = @GSaleRequestMasterID AND GKalaID = @GKalaID
END
ELSE
BEGIN
    UPDATE [SaleRequestDetail] SET SaleRequestDetailStatusCode = @SaleRequestDetailStatusCode
    WHERE GSaleRequestMasterID = @GSaleRequestMasterID AND GKalaID = @GKalaID
END";
            this.ExecuteCommand(commandText);
        }
    }
}
