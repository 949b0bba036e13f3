/*
 * Applies a fixed series of schema changes to a SQL Server database, each sent as one batch
 * through ExecuteCommand. Each private method of the partial FixTables class handles one table. It
 * first creates or alters the table, then backfills or renumbers existing rows where a new column
 * or index depends on them, and only then rewrites the stored procedures that read and write the
 * changed columns. Procedure definitions go out as separate batches because CREATE and ALTER
 * PROCEDURE must be the only statement in their batch. Each method expects the schema as it was
 * before its own changes, because the table statements carry no existence checks.
 */
namespace Dorsanex.Data {
	public partial class FixTables {
		/// <summary>
		/// Creates the settings table and the procedure that saves it. The table must exist before
		/// the procedure is created, because the procedure body refers to its columns.
		/// </summary>
		private void WhatsappSetting() {
			// Every setting column is nullable. The key defaults to NEWID(), so an INSERT that
			// leaves out WhatsappSettingId still gets a key.
			string sql = "CREATE TABLE [dbo].[WhatsappSetting](\r\n" +
				"	[WhatsappSettingId] [uniqueidentifier] NOT NULL default(newid()) primary key,\r\n" +
				"	[Method] [nvarchar](10) NULL,\r\n" +
				"	[APIKey] [nvarchar](200) NULL,\r\n" +
				"	[Url] [nvarchar](200) NULL,\r\n" +
				"	[Sender] [nvarchar](50) NULL)";
			ExecuteCommand(sql);
			
			// Works as a single-row upsert. If the table holds any row, the UPDATE has no WHERE
			// clause, so it overwrites every row, key included, with the passed values. Otherwise
			// it inserts exactly one row. Rows saved only through this procedure therefore never
			// number more than one, and an update with a new @WhatsappSettingId replaces the
			// stored key rather than adding a row.
			sql = "CREATE PROCEDURE [dbo].[usp_WhatsappSettingInsertUpdate]\r\n" +
				"(\r\n" +
				"	@WhatsappSettingId uniqueidentifier,\r\n" +
				"	@Method nvarchar(10),\r\n" +
				"	@APIKey nvarchar(200),\r\n" +
				"	@Url nvarchar(200),\r\n" +
				"	@Sender nvarchar(50)\r\n" +
				")\r\n" +
				"AS\r\n" +
				"SET NOCOUNT ON\r\n" +
				"IF EXISTS (SELECT TOP 1 1 FROM [WhatsappSetting])\r\n" +
				"BEGIN\r\n" +
				"    UPDATE [WhatsappSetting] SET\r\n" +
				"	    [Method] = @Method,\r\n" +
				"	    [APIKey] = @APIKey,\r\n" +
				"	    [Url] = @Url,\r\n" +
				"	    [Sender] = @Sender,\r\n" +
				"        [WhatsappSettingId] = @WhatsappSettingId\r\n" +
				"END\r\n" +
				"ELSE\r\n" +
				"BEGIN\r\n" +
				"    INSERT INTO [WhatsappSetting]\r\n" +
				"    (\r\n" +
				"	    [WhatsappSettingId],\r\n" +
				"	    [Method],\r\n" +
				"	    [APIKey],\r\n" +
				"	    [Url],\r\n" +
				"	    [Sender]\r\n" +
				"    ) VALUES (\r\n" +
				"	    @WhatsappSettingId,\r\n" +
				"	    @Method,\r\n" +
				"	    @APIKey,\r\n" +
				"	    @Url,\r\n" +
				"	    @Sender\r\n" +
				")\r\n" +
				"END";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// Moves service records from referencing a reception to referencing a reception detail,
		/// makes service numbers unique per accounting year, and rewrites the four CRUD procedures
		/// to match.
		/// </summary>
		private void CRMDoService() {
			string sql = "ALTER TABLE dbo.CRMDoService ADD GCRMReceptionDetailID uniqueidentifier";
			ExecuteCommand(sql);
			
			sql = "IF COL_LENGTH('dbo.CRMDoService', 'GCRMReceptionID') IS NOT NULL\r\n" +
				"EXEC('UPDATE dbo.CRMDoService SET GCRMReceptionDetailID = (SELECT TOP 1 D.GCRMReceptionDetailID FROM dbo.CRMReceptionDetail AS D WHERE D.GCRMReceptionID = CRMDoService.GCRMReceptionID ORDER BY D.GCRMReceptionDetailID) WHERE GCRMReceptionDetailID IS NULL')";
			ExecuteCommand(sql);
			
			sql = "ALTER TABLE dbo.CRMDoService DROP COLUMN GCRMReceptionID";
			ExecuteCommand(sql);
			
			// Runs only if some (AccYear, CRMDoServiceNo) pair occurs more than once. When it
			// does, it renumbers every row of every year, not just the duplicates. The order
			// within each year is date, then old number, then CRMDoServiceID, and the result is a
			// six-digit zero-padded string. For example, the seventh row of a year gives '000000'
			// + '7' = '0000007', and RIGHT(..., 6) turns that into '000007'.
			sql = "IF EXISTS (SELECT TOP 1 1 FROM [dbo].[CRMDoService] GROUP BY AccYear, CRMDoServiceNo HAVING COUNT(*) > 1)\r\n" +
				"BEGIN\r\n" +
				"	UPDATE CRMDoService SET [CRMDoServiceNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)\r\n" +
				"	FROM CRMDoService INNER JOIN (\r\n" +
				"		SELECT GCRMDoServiceID, ROW_NUMBER() OVER (PARTITION BY AccYear ORDER BY CRMDoServiceDate, CRMDoServiceNo, CRMDoServiceID) AS NID\r\n" +
				"		FROM CRMDoService) AS PPT ON CRMDoService.GCRMDoServiceID = PPT.GCRMDoServiceID\r\nEND";
			ExecuteCommand(sql);
			
			// Must follow the renumbering, because SQL Server refuses to build a unique index
			// while duplicate keys exist. With IGNORE_DUP_KEY = OFF, any later insert or update
			// that repeats a number within a year raises an error instead of being skipped.
			sql = "CREATE UNIQUE NONCLUSTERED INDEX IX_CRMDoServiceNo ON dbo.CRMDoService\r\n" +
				"	(\r\n" +
				"	CRMDoServiceNo,\r\n" +
				"	AccYear\r\n" +
				"	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
			ExecuteCommand(sql);
			
			// Generates the row key with NEWID() and returns it as a one-column result set named
			// GCRMDoServiceID, for the caller to read. CRMDoServiceNo is taken as given, so the
			// caller supplies the number and the unique index rejects a repeat within the same
			// AccYear.
			sql = "ALTER PROCEDURE [dbo].[usp_CRMDoServiceInsert]\r\n" +
				"(\r\n" +
				"    @CRMDoServiceNo nvarchar(50),\r\n" +
				"    @CRMDoServiceDate nvarchar(10),\r\n" +
				"    @GCRMReceptionDetailID uniqueidentifier,\r\n" +
				"    @GBranchID uniqueidentifier,\r\n" +
				"    @GCustomerID uniqueidentifier,\r\n" +
				"    @CRMDoServiceStatusCode tinyint,\r\n" +
				"    @CRMDoServiceDesc nvarchar(150),\r\n" +
				"    @GOperatorID uniqueidentifier,\r\n" +
				"    @GCRMFactorServiceID uniqueidentifier,\r\n" +
				"    @AccYear int,\r\n" +
				"    @GCompanyID uniqueidentifier,\r\n" +
				"    @GCreatedBy uniqueidentifier,\r\n" +
				"    @CreatedDate nvarchar(10),\r\n" +
				"    @GLastUpdatedBy uniqueidentifier,\r\n" +
				"    @LastUpdatedDate nvarchar(10),\r\n" +
				"    @GOkBy uniqueidentifier,\r\n" +
				"    @OkDate nvarchar(10),\r\n" +
				"    @CRMDoServiceDescript1 nvarchar(1000),\r\n" +
				"    @CRMDoServiceDescript2 nvarchar(1000),\r\n" +
				"    @CRMDoServiceDescript3 nvarchar(1000),\r\n" +
				"    @CRMDoServiceDescript4 nvarchar(1000),\r\n" +
				"    @CRMDoServiceDescript5 nvarchar(1000)\r\n" +
				")\r\n" +
				"AS\r\n" +
				"SET NOCOUNT ON\r\n" +
				"DECLARE @GCRMDoServiceID uniqueidentifier\r\n" +
				"SET @GCRMDoServiceID = NEWID()\r\n" +
				"INSERT INTO [CRMDoService] (\r\n" +
				"    [GCRMDoServiceID],\r\n" +
				"    [CRMDoServiceNo],\r\n" +
				"    [CRMDoServiceDate],\r\n" +
				"    [GCRMReceptionDetailID],\r\n" +
				"    [GBranchID],\r\n" +
				"    [GCustomerID],\r\n" +
				"    [CRMDoServiceStatusCode],\r\n" +
				"    [CRMDoServiceDesc],\r\n" +
				"    [GOperatorID],\r\n" +
				"    [GCRMFactorServiceID],\r\n" +
				"    [AccYear],\r\n" +
				"    [GCompanyID],\r\n" +
				"    [GCreatedBy],\r\n" +
				"    [CreatedDate],\r\n" +
				"    [GLastUpdatedBy],\r\n" +
				"    [LastUpdatedDate],\r\n" +
				"    [GOkBy],\r\n" +
				"    [OkDate],\r\n" +
				"    [CRMDoServiceDescript1],\r\n" +
				"    [CRMDoServiceDescript2],\r\n" +
				"    [CRMDoServiceDescript3],\r\n" +
				"    [CRMDoServiceDescript4],\r\n" +
				"    [CRMDoServiceDescript5]\r\n" +
				") VALUES (\r\n" +
				"    @GCRMDoServiceID,\r\n" +
				"    @CRMDoServiceNo,\r\n" +
				"    @CRMDoServiceDate,\r\n" +
				"    @GCRMReceptionDetailID,\r\n" +
				"    @GBranchID,\r\n" +
				"    @GCustomerID,\r\n" +
				"    @CRMDoServiceStatusCode,\r\n" +
				"    @CRMDoServiceDesc,\r\n" +
				"    @GOperatorID,\r\n" +
				"    @GCRMFactorServiceID,\r\n" +
				"    @AccYear,\r\n" +
				"    @GCompanyID,\r\n" +
				"    @GCreatedBy,\r\n" +
				"    @CreatedDate,\r\n" +
				"    @GLastUpdatedBy,\r\n" +
				"    @LastUpdatedDate,\r\n" +
				"    @GOkBy,\r\n" +
				"    @OkDate,\r\n" +
				"    @CRMDoServiceDescript1,\r\n" +
				"    @CRMDoServiceDescript2,\r\n" +
				"    @CRMDoServiceDescript3,\r\n" +
				"    @CRMDoServiceDescript4,\r\n" +
				"    @CRMDoServiceDescript5\r\n" +
				")\r\n" +
				"SELECT @GCRMDoServiceID AS GCRMDoServiceID";
			ExecuteCommand(sql);
			
			// Returns one service row together with the operator, user, branch, customer,
			// reception and item names. CRMReceptionDetail, CRMReception, Branches and
			// View_Operators are reached through INNER JOINs, so a service whose detail, branch or
			// operator has no match produces no row. That includes rows whose
			// GCRMReceptionDetailID is still NULL after the column change above.
			sql = "ALTER PROCEDURE [dbo].[usp_CRMDoServiceSelect]\r\n" +
				"(\r\n" +
				"@GCRMDoServiceID uniqueidentifier\r\n" +
				")\r\n" +
				"AS\r\n" +
				"SET NOCOUNT ON\r\n" +
				"SELECT dbo.CRMDoService.CRMDoServiceID, dbo.CRMDoService.GCRMDoServiceID, dbo.CRMDoService.CRMDoServiceNo, dbo.CRMDoService.CRMDoServiceDate,\r\n" +
				"    dbo.CRMDoService.GCRMReceptionDetailID, dbo.CRMDoService.GBranchID, dbo.CRMDoService.GCustomerID, dbo.CRMDoService.CRMDoServiceStatusCode,\r\n" +
				"    dbo.CRMDoService.CRMDoServiceDesc, dbo.CRMDoService.GOperatorID, dbo.CRMDoService.GCRMFactorServiceID, dbo.CRMDoService.AccYear,\r\n" +
				"    dbo.CRMDoService.GCompanyID, dbo.CRMDoService.GCreatedBy, dbo.CRMDoService.CreatedDate, dbo.CRMDoService.GLastUpdatedBy,\r\n" +
				"    dbo.CRMDoService.LastUpdatedDate, dbo.CRMDoService.GOkBy, dbo.CRMDoService.OkDate, dbo.CRMDoService.CRMDoServiceDescript1,\r\n" +
				"    dbo.CRMDoService.CRMDoServiceDescript2, dbo.CRMDoService.CRMDoServiceDescript3, dbo.CRMDoService.CRMDoServiceDescript4, dbo.CRMReceptionDetail.GSerialID,\r\n" +
				"    dbo.CRMDoService.CRMDoServiceDescript5, dbo.View_Operators.GSubDetailID, dbo.View_Operators.OperatorTypeName, dbo.View_Operators.OperatorCode,\r\n" +
				"    dbo.View_Operators.OperatorName, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName,\r\n" +
				"    dbo.Branches.BranchCode, dbo.Branches.BranchName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.CRMReception.CRMReceptionNo, dbo.CRMReceptionDetail.GKalaID,\r\n" +
				"    dbo.CRMReception.CRMReceptionDate, dbo.CRMReception.CRMReceptionAtf, dbo.CRMReceptionDetail.SerialNo, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1\r\n" +
				"FROM  dbo.CRMDoService LEFT OUTER JOIN\r\n" +
				"    dbo.TUA_User ON dbo.TUA_User.GuCode = dbo.CRMDoService.GCreatedBy INNER JOIN\r\n" +
				"    dbo.CRMReceptionDetail ON dbo.CRMDoService.GCRMReceptionDetailID = dbo.CRMReceptionDetail.GCRMReceptionDetailID INNER JOIN\r\n" +
				"    dbo.CRMReception ON dbo.CRMReception.GCRMReceptionID = dbo.CRMReceptionDetail.GCRMReceptionID INNER JOIN\r\n" +
				"    dbo.Branches ON dbo.CRMDoService.GBranchID = dbo.Branches.GBranchId INNER JOIN\r\n" +
				"    dbo.View_Operators ON dbo.CRMDoService.GOperatorID = dbo.View_Operators.GOperatorID LEFT OUTER JOIN\r\n" +
				"    dbo.tblKala ON dbo.tblKala.GKalaID = dbo.CRMReceptionDetail.GKalaID LEFT OUTER JOIN\r\n" +
				"    dbo.TUA_User AS TUA_User_2 ON dbo.CRMDoService.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN\r\n" +
				"    dbo.TUA_User AS TUA_User_1 ON dbo.CRMDoService.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN\r\n" +
				"    dbo.tblCustomer ON dbo.CRMDoService.GCustomerID = dbo.tblCustomer.GCustomerID\r\n" +
				"WHERE  [GCRMDoServiceID] = @GCRMDoServiceID";
			ExecuteCommand(sql);
			
			// Lists the services of one accounting year. A NULL @GCRMReceptionID switches off the
			// reception filter. A non-null value keeps only services whose reception detail
			// belongs to that reception, so the link runs through CRMReceptionDetail rather than
			// through a column on CRMDoService.
			sql = "ALTER PROCEDURE [dbo].[usp_CRMDoServiceSelectAll]\r\n" +
				"(\r\n" +
				"    @AccYear int,\r\n" +
				"    @GCRMReceptionID uniqueidentifier\r\n" +
				")\r\n" +
				"AS\r\n" +
				"SET NOCOUNT ON\r\n" +
				"SELECT dbo.CRMDoService.CRMDoServiceID, dbo.CRMDoService.GCRMDoServiceID, dbo.CRMDoService.CRMDoServiceNo, dbo.CRMDoService.CRMDoServiceDate,\r\n" +
				"    dbo.CRMDoService.GCRMReceptionDetailID, dbo.CRMDoService.GBranchID, dbo.CRMDoService.GCustomerID, dbo.CRMDoService.CRMDoServiceStatusCode,\r\n" +
				"    dbo.CRMDoService.CRMDoServiceDesc, dbo.CRMDoService.GOperatorID, dbo.CRMDoService.GCRMFactorServiceID, dbo.CRMDoService.AccYear,\r\n" +
				"    dbo.CRMDoService.GCompanyID, dbo.CRMDoService.GCreatedBy, dbo.CRMDoService.CreatedDate, dbo.CRMDoService.GLastUpdatedBy,\r\n" +
				"    dbo.CRMDoService.LastUpdatedDate, dbo.CRMDoService.GOkBy, dbo.CRMDoService.OkDate, dbo.CRMDoService.CRMDoServiceDescript1,\r\n" +
				"    dbo.CRMDoService.CRMDoServiceDescript2, dbo.CRMDoService.CRMDoServiceDescript3, dbo.CRMDoService.CRMDoServiceDescript4, dbo.CRMReceptionDetail.GSerialID,\r\n" +
				"    dbo.CRMDoService.CRMDoServiceDescript5, dbo.View_Operators.GSubDetailID, dbo.View_Operators.OperatorTypeName, dbo.View_Operators.OperatorCode,\r\n" +
				"    dbo.View_Operators.OperatorName, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName,\r\n" +
				"    dbo.Branches.BranchCode, dbo.Branches.BranchName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.CRMReception.CRMReceptionNo, dbo.CRMReceptionDetail.GKalaID,\r\n" +
				"    dbo.CRMReception.CRMReceptionDate, dbo.CRMReception.CRMReceptionAtf, dbo.CRMReceptionDetail.SerialNo, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1\r\n" +
				"FROM  dbo.CRMDoService INNER JOIN\r\n" +
				"    dbo.CRMReceptionDetail ON dbo.CRMDoService.GCRMReceptionDetailID = dbo.CRMReceptionDetail.GCRMReceptionDetailID INNER JOIN\r\n" +
				"    dbo.CRMReception ON dbo.CRMReception.GCRMReceptionID = dbo.CRMReceptionDetail.GCRMReceptionID INNER JOIN\r\n" +
				"    dbo.Branches ON dbo.CRMDoService.GBranchID = dbo.Branches.GBranchId INNER JOIN\r\n" +
				"    dbo.View_Operators ON dbo.CRMDoService.GOperatorID = dbo.View_Operators.GOperatorID LEFT OUTER JOIN\r\n" +
				"    dbo.tblKala ON dbo.tblKala.GKalaID = dbo.CRMReceptionDetail.GKalaID LEFT OUTER JOIN\r\n" +
				"    dbo.TUA_User AS TUA_User_2 ON dbo.CRMDoService.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN\r\n" +
				"    dbo.TUA_User AS TUA_User_1 ON dbo.CRMDoService.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN\r\n" +
				"    dbo.tblCustomer ON dbo.CRMDoService.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
				"	dbo.TUA_User ON dbo.TUA_User.GuCode = dbo.CRMDoService.GCreatedBy\r\n" +
				"WHERE CRMDoService.AccYear = @AccYear\r\n" +
				"    AND (CRMReception.GCRMReceptionID = @GCRMReceptionID OR @GCRMReceptionID IS NULL)";
			ExecuteCommand(sql);
			
			// Overwrites every column of the row, including the creator and creation date, with
			// the passed values. Callers must send the full current record, even for fields they
			// did not change. Matching is on GCRMDoServiceID, so an unknown id updates nothing.
			sql = "ALTER PROCEDURE [dbo].[usp_CRMDoServiceUpdate]\r\n" +
				"(\r\n" +
				"    @GCRMDoServiceID uniqueidentifier,\r\n" +
				"    @CRMDoServiceNo nvarchar(50),\r\n" +
				"    @CRMDoServiceDate nvarchar(10),\r\n" +
				"    @GCRMReceptionDetailID uniqueidentifier,\r\n" +
				"    @GBranchID uniqueidentifier,\r\n" +
				"    @GCustomerID uniqueidentifier,\r\n" +
				"    @CRMDoServiceStatusCode tinyint,\r\n" +
				"    @CRMDoServiceDesc nvarchar(150),\r\n" +
				"    @GOperatorID uniqueidentifier,\r\n" +
				"    @GCRMFactorServiceID uniqueidentifier,\r\n" +
				"    @AccYear int,\r\n" +
				"    @GCompanyID uniqueidentifier,\r\n" +
				"    @GCreatedBy uniqueidentifier,\r\n" +
				"    @CreatedDate nvarchar(10),\r\n" +
				"    @GLastUpdatedBy uniqueidentifier,\r\n" +
				"    @LastUpdatedDate nvarchar(10),\r\n" +
				"    @GOkBy uniqueidentifier,\r\n" +
				"    @OkDate nvarchar(10),\r\n" +
				"    @CRMDoServiceDescript1 nvarchar(1000),\r\n" +
				"    @CRMDoServiceDescript2 nvarchar(1000),\r\n" +
				"    @CRMDoServiceDescript3 nvarchar(1000),\r\n" +
				"    @CRMDoServiceDescript4 nvarchar(1000),\r\n" +
				"    @CRMDoServiceDescript5 nvarchar(1000)\r\n" +
				")\r\n" +
				"AS\r\n" +
				"SET NOCOUNT ON\r\n" +
				"UPDATE\r\n" +
				"    [CRMDoService]\r\n" +
				"SET\r\n" +
				"    [CRMDoServiceNo] = @CRMDoServiceNo,\r\n" +
				"    [CRMDoServiceDate] = @CRMDoServiceDate,\r\n" +
				"    [GCRMReceptionDetailID] = @GCRMReceptionDetailID,\r\n" +
				"    [GBranchID] = @GBranchID,\r\n" +
				"    [GCustomerID] = @GCustomerID,\r\n" +
				"    [CRMDoServiceStatusCode] = @CRMDoServiceStatusCode,\r\n" +
				"    [CRMDoServiceDesc] = @CRMDoServiceDesc,\r\n" +
				"    [GOperatorID] = @GOperatorID,\r\n" +
				"    [GCRMFactorServiceID] = @GCRMFactorServiceID,\r\n" +
				"    [AccYear] = @AccYear,\r\n" +
				"    [GCompanyID] = @GCompanyID,\r\n" +
				"    [GCreatedBy] = @GCreatedBy,\r\n" +
				"    [CreatedDate] = @CreatedDate,\r\n" +
				"    [GLastUpdatedBy] = @GLastUpdatedBy,\r\n" +
				"    [LastUpdatedDate] = @LastUpdatedDate,\r\n" +
				"    [GOkBy] = @GOkBy,\r\n" +
				"    [OkDate] = @OkDate,\r\n" +
				"    [CRMDoServiceDescript1] = @CRMDoServiceDescript1,\r\n" +
				"    [CRMDoServiceDescript2] = @CRMDoServiceDescript2,\r\n" +
				"    [CRMDoServiceDescript3] = @CRMDoServiceDescript3,\r\n" +
				"    [CRMDoServiceDescript4] = @CRMDoServiceDescript4,\r\n" +
				"    [CRMDoServiceDescript5] = @CRMDoServiceDescript5\r\n" +
				"WHERE\r\n" +
				"    [GCRMDoServiceID] = @GCRMDoServiceID";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// Drops two columns in one statement, so either both are removed or neither is. SQL Server
		/// rejects the drop while an index, constraint or default still depends on either column.
		/// </summary>
		private void MojavezTypeRegister() {
			string sql = "ALTER TABLE dbo.MojavezTypeRegister DROP COLUMN ProfermaID, MojavezTypeID";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// Removes four columns in a single ALTER. The same all-or-nothing rule applies: any
		/// dependent index or constraint on one of them stops the whole statement.
		/// </summary>
		private void Bime() {
			string sql = "ALTER TABLE dbo.Bime DROP COLUMN ProfermaID, SubDetailID, KargozarBankID, CurrencyTypeID";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// Removes three columns in one statement. Nothing else in this method depends on them, so
		/// the drop stands alone.
		/// </summary>
		private void GoshayeshEtebar() {
			string sql = "ALTER TABLE dbo.GoshayeshEtebar DROP COLUMN ProfermaID, KargozarBankID, AccountID";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// Adds a sale request, two center-project links and a cost unit to proforma shipping rows,
		/// then rewrites the list and insert procedures to carry them.
		/// </summary>
		private void HamlKalaToProferma() {
			// All four columns are nullable, so the ALTER succeeds on a populated table and
			// existing rows get NULL in each.
			string sql = "ALTER TABLE dbo.HamlKalaToProferma ADD\r\n" +
				"	        GSaleRequestID uniqueidentifier null,\r\n" +
				"	        CenterProjectId1 uniqueidentifier NULL,\r\n" +
				"            CenterProjectId2 uniqueidentifier NULL,\r\n" +
				"            MasrafUnitId uniqueidentifier NULL";
			ExecuteCommand(sql);
			
			// Uses nested join syntax: tblSubDetailGroup joins the whole Mabda, Maghsad and
			// HamlType group on GHamlKonandeID. The origin, destination, shipping type, carrier,
			// inspector and currency are all INNER joins, so a row missing any of them is not
			// returned. The four new links are LEFT joins, so rows with NULL in those columns
			// still appear, with NULL codes and names.
			sql = "ALTER PROCEDURE [dbo].[usp_HamlKalaToProfermaSelectAllByProfermaID] (\r\n" +
				"	@GProfermaID uniqueidentifier\r\n" +
				")\r\n" +
				"AS\r\n" +
				"SET NOCOUNT ON\r\n" +
				"SELECT dbo.HamlKalaToProferma.*, EnterAndExitKala_1.EnterAndExitKalaName AS MabdaName, dbo.EnterAndExitKala.EnterAndExitKalaName AS MaghsadName, dbo.HamlType.HamlTypeName,\r\n" +
				"    dbo.tblSubDetailGroup.SubDetailName AS HamlKonandeName, tblSubDetailGroup_1.SubDetailName AS BazresiName, dbo.CurrencyType.CurrencyTypeName,\r\n" +
				"    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,\r\n" +
				"    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
				"FROM  dbo.tblSubDetailGroup INNER JOIN\r\n" +
				"    dbo.HamlKalaToProferma INNER JOIN\r\n" +
				"    dbo.EnterAndExitKala AS EnterAndExitKala_1 ON dbo.HamlKalaToProferma.GMabdaID = EnterAndExitKala_1.GEnterAndExitKalaID INNER JOIN\r\n" +
				"    dbo.EnterAndExitKala ON dbo.HamlKalaToProferma.GMaghsadID = dbo.EnterAndExitKala.GEnterAndExitKalaID INNER JOIN\r\n" +
				"    dbo.HamlType ON dbo.HamlKalaToProferma.GHamlTypeID = dbo.HamlType.GHamlTypeID ON\r\n" +
				"    dbo.tblSubDetailGroup.GSubDetailID = dbo.HamlKalaToProferma.GHamlKonandeID INNER JOIN\r\n" +
				"    dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON dbo.HamlKalaToProferma.GBazresiID = tblSubDetailGroup_1.GSubDetailID INNER JOIN\r\n" +
				"    dbo.CurrencyType ON dbo.HamlKalaToProferma.GCurrencyTypeID = dbo.CurrencyType.GCurrencyTypeID LEFT OUTER JOIN\r\n" +
				"    dbo.View_SaleRequestMaster AS Sr ON HamlKalaToProferma.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
				"    dbo.View_CenterProjects AS Vcp1 ON HamlKalaToProferma.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
				"    dbo.View_CenterProjects AS Vcp2 ON HamlKalaToProferma.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
				"    dbo.MasrafUnit AS Mu ON HamlKalaToProferma.MasrafUnitId = Mu.MasrafUnitId\r\n" +
				"WHERE\r\n" +
				"	[GProfermaID] = @GProfermaID";
			ExecuteCommand(sql);
			
			// The four new parameters default to NULL. A caller that passes only the original ten
			// parameters still inserts a row, with those columns left NULL. The generated key is
			// returned as a one-column result set.
			sql = "ALTER PROCEDURE [dbo].[usp_HamlKalaToProfermaInsert] (\r\n" +
				"	@GProfermaID uniqueidentifier,\r\n" +
				"	@GMabdaID uniqueidentifier,\r\n" +
				"	@GMaghsadID uniqueidentifier,\r\n" +
				"	@GHamlTypeID uniqueidentifier,\r\n" +
				"	@GHamlKonandeID uniqueidentifier,\r\n" +
				"	@GBazresiID uniqueidentifier,\r\n" +
				"	@HamlTime nvarchar(16),\r\n" +
				"	@BargiriTime nvarchar(16),\r\n" +
				"	@HamlPrice decimal(18, 2),\r\n" +
				"	@GCurrencyTypeID uniqueidentifier,\r\n" +
				"    @GSaleRequestID uniqueidentifier = null,\r\n" +
				"    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
				"    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
				"    @MasrafUnitId uniqueidentifier = NULL\r\n" +
				")\r\n" +
				"AS\r\n" +
				"SET NOCOUNT ON\r\n" +
				"DECLARE @GHamlKalaToProfermaID uniqueidentifier\r\n" +
				"SET @GHamlKalaToProfermaID=NEWID()\r\n" +
				"INSERT INTO [HamlKalaToProferma] (\r\n" +
				"	[GHamlKalaToProfermaID],\r\n" +
				"	[GProfermaID],\r\n" +
				"	[GMabdaID],\r\n" +
				"	[GMaghsadID],\r\n" +
				"	[GHamlTypeID],\r\n" +
				"	[GHamlKonandeID],\r\n" +
				"	[GBazresiID],\r\n" +
				"	[HamlTime],\r\n" +
				"	[BargiriTime],\r\n" +
				"	[HamlPrice],\r\n" +
				"	[GCurrencyTypeID],\r\n" +
				"    [GSaleRequestID],\r\n" +
				"    [CenterProjectId1],\r\n" +
				"    [CenterProjectId2],\r\n" +
				"    [MasrafUnitId]\r\n" +
				") VALUES (\r\n" +
				"	@GHamlKalaToProfermaID,\r\n" +
				"	@GProfermaID,\r\n" +
				"	@GMabdaID,\r\n" +
				"	@GMaghsadID,\r\n" +
				"	@GHamlTypeID,\r\n" +
				"	@GHamlKonandeID,\r\n" +
				"	@GBazresiID,\r\n" +
				"	@HamlTime,\r\n" +
				"	@BargiriTime,\r\n" +
				"	@HamlPrice,\r\n" +
				"	@GCurrencyTypeID,\r\n" +
				"    @GSaleRequestID,\r\n" +
				"    @CenterProjectId1,\r\n" +
				"    @CenterProjectId2,\r\n" +
				"    @MasrafUnitId\r\n" +
				")\r\n" +
				"SELECT @GHamlKalaToProfermaID AS GHamlKalaToProfermaID";
			ExecuteCommand(sql);
		}

		/// <summary>
		/// Extends proforma item rows with a secondary unit, file number, sale-request and cost
		/// links, row ordering and a check flag. It also widens the price and quantity columns and
		/// rewrites the insert and list procedures for the new shape.
		/// </summary>
		private void KalaToProferma() {
			string sql = "ALTER TABLE dbo.KalaToProferma ADD\r\n" +
				"	GSecUnitID uniqueidentifier NULL,\r\n" +
				"	SecUnitAmount decimal(18, 4) NULL";
			ExecuteCommand(sql);
			
			sql = "ALTER TABLE dbo.KalaToProferma ADD AtfNo nvarchar(50) NULL";
			ExecuteCommand(sql);
			
			sql = "ALTER TABLE dbo.KalaToProferma ADD\r\n" +
				"	GSaleRequestID uniqueidentifier NULL,\r\n" +
				"	CenterProjectId1 uniqueidentifier NULL,\r\n" +
				"    CenterProjectId2 uniqueidentifier NULL,\r\n" +
				"    MasrafUnitId uniqueidentifier NULL";
			ExecuteCommand(sql);
			
			// The NOT NULL column needs its default so SQL Server can add it to a populated table.
			// Existing rows all start at 0, and the next statement uses that 0 to find them.
			sql = "ALTER TABLE dbo.KalaToProferma ADD RowId int NOT NULL CONSTRAINT DF_KalaToProferma_RowId DEFAULT 0";
			ExecuteCommand(sql);
			
			// Numbers the existing items of each proforma from 1 in KalaToProfermaID order, so
			// items with ids 10, 12 and 15 in one proforma get RowId 1, 2 and 3. Only rows still
			// at 0 are touched, so RowIds already set to a non-zero value keep their numbers.
			sql = "UPDATE KalaToProferma SET RowId = NewRowId\r\n" +
				"FROM KalaToProferma INNER JOIN\r\n" +
				"	(SELECT GKalaToProfermaID, ROW_NUMBER() OVER (PARTITION BY GProfermaId ORDER BY KalaToProfermaID) AS NewRowId\r\n" +
				"	 FROM KalaToProferma) AS PFD ON PFD.GKalaToProfermaID = KalaToProferma.GKalaToProfermaID\r\n" +
				"WHERE RowId = 0";
			ExecuteCommand(sql);
			
			// Existing rows get 0 from the default. The insert procedure also defaults @Chked to
			// 0, so callers that never send it produce unchecked rows.
			sql = "ALTER TABLE dbo.KalaToProferma ADD Chked bit NOT NULL CONSTRAINT DF_KalaToProferma_Chked DEFAULT 0";
			ExecuteCommand(sql);
			
			// Both ALTERs travel in one batch. Scale 8 at precision 18 leaves 10 digits before the
			// decimal point, so a stored value with more integer digits than that makes the
			// conversion fail.
			sql = "ALTER TABLE dbo.KalaToProferma ALTER COLUMN UnitPrice  decimal(18, 8)\r\n" +
				"                       ALTER TABLE dbo.KalaToProferma ALTER COLUMN OtherPrice decimal(18, 8)";
			ExecuteCommand(sql);
			
			// Precision 25 with scale 8 leaves 17 integer digits for quantities. The insert
			// procedure's @Amount parameter is declared with the same type, so values are not
			// narrowed on the way in.
			sql = "ALTER TABLE dbo.KalaToProferma ALTER COLUMN Amount decimal(25, 8)";
			ExecuteCommand(sql);
			
			sql = "ALTER TABLE dbo.KalaToProferma ALTER COLUMN SecUnitAmount decimal(25, 8)";
			ExecuteCommand(sql);
			
			// RowId is taken from the caller rather than computed, so keeping it unique and
			// sequential within a proforma is the caller's job. The sale-request, project and
			// cost-unit parameters default to NULL and @Chked defaults to 0, so older callers
			// still work. The new key is returned as a one-column result set.
			sql = "ALTER PROCEDURE [dbo].[usp_KalaToProfermaInsert]\r\n" +
				"(\r\n" +
				"	@GProfermaID uniqueidentifier,\r\n" +
				"	@RowId int,\r\n" +
				"	@GKalaID uniqueidentifier,\r\n" +
				"	@Amount decimal(25, 8),\r\n" +
				"	@GCurrencyTypeID uniqueidentifier,\r\n" +
				"	@UnitPrice decimal(18, 8),\r\n" +
				"	@OtherPrice decimal(18, 8),\r\n" +
				"	@SecUnitAmount decimal(25, 8),\r\n" +
				"	@GSecUnitID uniqueidentifier,\r\n" +
				"	@AtfNo nvarchar(50),\r\n" +
				"    @GSaleRequestID uniqueidentifier = NULL,\r\n" +
				"    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
				"    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
				"    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
				"	@Chked bit = 0\r\n" +
				")\r\n" +
				"AS\r\n" +
				"DECLARE @GKalaToProfermaID uniqueidentifier\r\n" +
				"SET @GKalaToProfermaID = NEWID()\r\n" +
				"SET NOCOUNT ON\r\n" +
				"INSERT INTO [KalaToProferma]\r\n" +
				"(\r\n" +
				"	[GKalaToProfermaID],\r\n" +
				"	[GProfermaID],\r\n" +
				"	[RowId],\r\n" +
				"	[GKalaID],\r\n" +
				"	[AtfNo],\r\n" +
				"	[Amount],\r\n" +
				"	[GCurrencyTypeID],\r\n" +
				"	[UnitPrice],\r\n" +
				"	[OtherPrice],\r\n" +
				"	[SecUnitAmount],\r\n" +
				"	[GSecUnitID],\r\n" +
				"    [GSaleRequestID],\r\n" +
				"    [CenterProjectId1],\r\n" +
				"    [CenterProjectId2],\r\n" +
				"    [MasrafUnitId],\r\n" +
				"    [Chked]\r\n" +
				") VALUES (\r\n" +
				"	@GKalaToProfermaID,\r\n" +
				"	@GProfermaID,\r\n" +
				"	@RowId,\r\n" +
				"	@GKalaID,\r\n" +
				"	@AtfNo,\r\n" +
				"	@Amount,\r\n" +
				"	@GCurrencyTypeID,\r\n" +
				"	@UnitPrice,\r\n" +
				"	@OtherPrice,\r\n" +
				"	@SecUnitAmount,\r\n" +
				"	@GSecUnitID,\r\n" +
				"    @GSaleRequestID,\r\n" +
				"    @CenterProjectId1,\r\n" +
				"    @CenterProjectId2,\r\n" +
				"    @MasrafUnitId,\r\n" +
				"    @Chked\r\n" +
				")\r\n" +
				"SELECT @GKalaToProfermaID AS GKalaToProfermaID";
			ExecuteCommand(sql);
			
			// Returns every item of a proforma, with its RowId and Chked values included through
			// KalaToProferma.*. Only tblKala is an INNER join, so an item whose item record is
			// missing is dropped, while missing currency, secondary unit, sale request, projects
			// or cost unit just yield NULL names. There is no ORDER BY, so row order is not
			// guaranteed to follow RowId.
			sql = "ALTER PROCEDURE [dbo].[usp_KalaToProfermaSelectAllByProfermaID]\r\n" +
				"(\r\n" +
				"	@GProfermaID uniqueidentifier\r\n" +
				")\r\n" +
				"AS\r\n" +
				"SET NOCOUNT ON\r\n" +
				"SELECT dbo.KalaToProferma.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.CurrencyType.CurrencyTypeName,\r\n" +
				"     dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.FaniNo, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode,\r\n" +
				"    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
				"FROM dbo.KalaToProferma INNER JOIN dbo.tblKala ON dbo.KalaToProferma.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
				"     dbo.CurrencyType ON dbo.KalaToProferma.GCurrencyTypeID = dbo.CurrencyType.GCurrencyTypeID LEFT OUTER JOIN\r\n" +
				"     dbo.tblSecondaryUnits ON dbo.KalaToProferma.GSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN\r\n" +
				"     dbo.View_SaleRequestMaster AS Sr ON KalaToProferma.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
				"     dbo.View_CenterProjects AS Vcp1 ON KalaToProferma.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
				"     dbo.View_CenterProjects AS Vcp2 ON KalaToProferma.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
				"     dbo.MasrafUnit AS Mu ON KalaToProferma.MasrafUnitId = Mu.MasrafUnitId\r\n" +
				"WHERE [GProfermaID] = @GProfermaID";
			ExecuteCommand(sql);
		}
	}
}
