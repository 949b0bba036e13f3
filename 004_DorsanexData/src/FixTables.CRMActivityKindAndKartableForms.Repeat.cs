/*
 * Brings the database schema up to date by sending a fixed sequence of T-SQL statements, one at a
 * time, through ExecuteCommand. Each private method covers one area: activity kinds, the cartable
 * form tables, operator links and the operators view, a marketing query, and service invoices.
 * Order matters within a method: a column or table is created before the procedures, constraints
 * or indexes that refer to it, and duplicate invoice numbers are renumbered before the unique
 * index that forbids them. UserToKartableForms declares a foreign key to KartableForms, so
 * KartableForms must run first. No state is shared except the database itself.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
	public partial class FixTables
	{
		/// <summary>
		/// Adds the IsSystem flag to CRMActivityKind, makes both select procedures return it, then
		/// upserts a fixed set of system kinds with explicit ids. The procedures and the upserts
		/// below name IsSystem, so the column is added first.
		/// </summary>
		private void CRMActivityKind()
		{
			string _CommandText;
			/*
			 * فعالسازی فعالیتهای پایه ای 
			 * */
			_CommandText = "ALTER TABLE [CRMActivityKind] ADD IsSystem bit NOT NULL DEFAULT(0)";
			this.ExecuteCommand(_CommandText);
			// Single-row lookup by id, now also returning IsSystem so callers can tell built-in
			// kinds apart.
			_CommandText = "ALTER PROCEDURE [dbo].[usp_CRMActivityKindSelect] (\r\n	@CRMActivityKindID int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT\r\n	[CRMActivityKindID],\r\n	[CRMActivityKindName],\r\n	[IsSystem]\r\nFROM\r\n	[CRMActivityKind]\r\nWHERE\r\n	[CRMActivityKindID] = @CRMActivityKindID";
			this.ExecuteCommand(_CommandText);
			// Unfiltered list with the same three columns as the single-row lookup.
			_CommandText = "ALTER PROCEDURE [dbo].[usp_CRMActivityKindSelectAll] AS\r\n                        SET NOCOUNT ON\r\n                        SELECT\r\n                        	[CRMActivityKindID],\r\n                        	[CRMActivityKindName],\r\n	                        [IsSystem]\r\n                        FROM\r\n                        	[CRMActivityKind]";
			this.ExecuteCommand(_CommandText);
			// Set KindIds Values
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 1)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (1, 'نامه', 'abf3ae86-5b4d-44d8-8dcf-7f7745ae3de6',1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = 'نامه', GCRMActivityKindID = 'abf3ae86-5b4d-44d8-8dcf-7f7745ae3de6', [IsSystem] = 1\r\n	WHERE [CRMActivityKindID] = 1\r\nEND";
			// Each block like this upserts one id. If the id is absent, it is inserted with that
			// exact id: IDENTITY_INSERT is switched on for the insert and off straight after,
			// because a session can have it on for only one table at a time. If the id exists, its
			// name, GUID and IsSystem are overwritten. For example, a row 3 whose name a user
			// edited is reset to the literal here. Rerunning a block leaves the same result.
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 2)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (2, 'فکس', 'e556bcd3-18d8-4f5a-82f9-453688e373b0',1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = 'فکس', GCRMActivityKindID = 'e556bcd3-18d8-4f5a-82f9-453688e373b0', [IsSystem] = 1\r\n	WHERE [CRMActivityKindID] = 2\r\nEND";
			// Same upsert pattern for id 2; the GUID literal is fixed per id, so each id maps to
			// the same GCRMActivityKindID in every database this runs against.
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 3)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (3, 'تلفن', 'c69e1c5f-bc1b-4e17-8366-fc53d7a13e5b',1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = 'تلفن', GCRMActivityKindID = 'c69e1c5f-bc1b-4e17-8366-fc53d7a13e5b', [IsSystem] = 1\r\n	WHERE [CRMActivityKindID] = 3\r\nEND";
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 4)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (4, 'ایمیل', 'd9a4a998-f8dc-458b-b93d-47cca33e4144' , 1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = 'ایمیل', GCRMActivityKindID = 'd9a4a998-f8dc-458b-b93d-47cca33e4144', [IsSystem] = 1\r\n	WHERE [CRMActivityKindID] = 4\r\nEND";
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 5)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (5, 'قرارملاقات', 'f69431ad-9206-400f-9594-5d6f8747a541',1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = 'قرارملاقات', GCRMActivityKindID = 'f69431ad-9206-400f-9594-5d6f8747a541', [IsSystem] = 1\r\n	WHERE [CRMActivityKindID] = 5\r\nEND";
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 6)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (6, 'وظیفه(Task)', 'b3a5e5a9-6c2b-47e0-8937-e726bc35dbf9' , 1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = 'وظیفه(Task)', GCRMActivityKindID = 'b3a5e5a9-6c2b-47e0-8937-e726bc35dbf9', [IsSystem] = 1\r\n	WHERE [CRMActivityKindID] = 6\r\nEND";
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 7)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (7, 'خدمات', 'b9b7a74d-abc5-49bb-9d05-1f12efc74261',1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = 'خدمات', GCRMActivityKindID = 'b9b7a74d-abc5-49bb-9d05-1f12efc74261', [IsSystem] = 1\r\n	WHERE [CRMActivityKindID] = 7\r\nEND";
			// Ids 7 and 8 follow the same pattern; 1 through 8 form a contiguous run.
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 8)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (8, 'تمدید قرارداد', '07c1aca4-97a9-4b03-b86a-3892fbe3f6e7',1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = 'تمدید قرارداد', GCRMActivityKindID = '07c1aca4-97a9-4b03-b86a-3892fbe3f6e7', [IsSystem] = 1\r\n	WHERE [CRMActivityKindID] = 8\r\nEND";
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 70)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (70, N'پیامک خدماتی', '6E9A213D-BE39-420A-A739-0AE26FE3D458',1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'پیامک خدماتی', GCRMActivityKindID = '6E9A213D-BE39-420A-A739-0AE26FE3D458', [IsSystem] = 1\r\n	WHERE [CRMActivityKindID] = 70\r\nEND";
			// Ids jump from 8 to 70, leaving 9 through 69 untouched. When an explicit id above the
			// table's current identity value is inserted, SQL Server raises that value. After id
			// 94 is inserted, the next kind added without an explicit id gets an id above 94, so
			// it cannot collide with these ids.
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 80)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (80, N'پیامک تبلیغاتی', 'DEDEC03C-719E-40CA-BD03-1DC9709641E6',1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'پیامک تبلیغاتی', GCRMActivityKindID = 'DEDEC03C-719E-40CA-BD03-1DC9709641E6', [IsSystem] = 1\r\n	WHERE [CRMActivityKindID] = 80\r\nEND";
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 90)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (90, N'پیام شبکه های اجتماعی', 'DEE0516F-B64F-42B1-B3A6-3B5BF124C892',1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'پیام شبکه های اجتماعی', GCRMActivityKindID = 'DEE0516F-B64F-42B1-B3A6-3B5BF124C892', [IsSystem] = 1\r\n	WHERE [CRMActivityKindID] = 90\r\nEND";
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 91)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (91,N'درخواست مرخصی', '02a89b2b-a71e-4c71-9ad8-7e123290919b' , 1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'درخواست مرخصی' , GCRMActivityKindID = '02a89b2b-a71e-4c71-9ad8-7e123290919b', [IsSystem]= 1\r\n	WHERE [CRMActivityKindID] = 91\r\nEND";
			// Ids 91 to 94 use the same upsert; each block is independent, so one already existing
			// does not stop the others from being inserted.
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 92)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (92,N'درخواست مأموریت', '6598309b-b234-4994-939e-34416fa359ff' , 1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'درخواست مأموریت' , GCRMActivityKindID = '6598309b-b234-4994-939e-34416fa359ff', [IsSystem]= 1\r\n	WHERE [CRMActivityKindID] = 92\r\nEND";
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 93)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (93,N'نظرسنجی تلفنی', '0197ba71-8df4-78f2-a938-5f7b05863d43' , 1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'نظرسنجی تلفنی' , GCRMActivityKindID = '0197ba71-8df4-78f2-a938-5f7b05863d43', [IsSystem] = 1\r\n	WHERE [CRMActivityKindID] = 93\r\nEND";
			this.ExecuteCommand(_CommandText);
			_CommandText = "IF NOT EXISTS (SELECT 1 FROM [CRMActivityKind] WHERE [CRMActivityKindID] = 94)\r\nBEGIN\r\n	SET IDENTITY_INSERT CRMActivityKind ON\r\n	INSERT INTO CRMActivityKind ([CRMActivityKindID], [CRMActivityKindName], [GCRMActivityKindID], [IsSystem])\r\n	VALUES (94,N'نظرسنجی اینترنتی', '0197ba72-fd1c-7d1b-a526-1c2e1868d8cb' , 1)\r\n	SET IDENTITY_INSERT CRMActivityKind OFF\r\nEND\r\nELSE\r\nBEGIN\r\n	UPDATE [CRMActivityKind] SET [CRMActivityKindName] = N'نظرسنجی اینترنتی' , GCRMActivityKindID = '0197ba72-fd1c-7d1b-a526-1c2e1868d8cb', [IsSystem] = 1\r\n	WHERE [CRMActivityKindID] = 94\r\nEND";
			this.ExecuteCommand(_CommandText);
		}

		/// <summary>
		/// Creates the KartableForms table keyed by a GUID, plus procedures to insert a row, list
		/// all rows with their operation kind title, and delete a row by key.
		/// </summary>
		private void KartableForms()
		{
			// Procedures for KartableForms table
			string _CommandText = "CREATE TABLE [dbo].[KartableForms](\r\n	[KartableFormsId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n	[RowId] [int] NOT NULL,\r\n	[OperKindCode] [tinyint] NOT NULL,\r\n	[IsActive] [bit] NOT NULL,\r\n CONSTRAINT [PK_KartableForms] PRIMARY KEY CLUSTERED\r\n(\r\n	[KartableFormsId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
			this.ExecuteCommand(_CommandText);
			// The default gives rows inserted without a key a new GUID; the insert procedure below
			// supplies its own key anyway.
			_CommandText = "ALTER TABLE [dbo].[KartableForms] ADD  CONSTRAINT [DF_KartableForms_KartableFormsId]  DEFAULT (newid()) FOR [KartableFormsId]";
			this.ExecuteCommand(_CommandText);

			// The procedure generates the key itself and returns it as a one-row result set, so
			// the caller learns the new KartableFormsId without a separate query.
			_CommandText = "CREATE PROCEDURE [dbo].[usp_KartableFormsInsert]\r\n(\r\n	@RowId int,\r\n	@OperKindCode tinyint,\r\n	@IsActive bit\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @KartableFormsId uniqueidentifier\r\nSET @KartableFormsId = NEWID()\r\nINSERT INTO [KartableForms] (\r\n	[KartableFormsId],\r\n	[RowId],\r\n	[OperKindCode],\r\n	[IsActive]\r\n) VALUES (\r\n	@KartableFormsId,\r\n	@RowId,\r\n	@OperKindCode,\r\n	@IsActive\r\n)\r\nSELECT @KartableFormsId AS KartableFormsId";
			this.ExecuteCommand(_CommandText);

			// This is an inner join on OperKindCode = OperKind.Code, so a form row whose code has
			// no matching OperKind row is left out of the list.
			_CommandText = "CREATE PROCEDURE [dbo].[usp_KartableFormsSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT dbo.KartableForms.KartableFormsId, dbo.KartableForms.RowId, dbo.KartableForms.OperKindCode, dbo.KartableForms.IsActive, dbo.OperKind.Title AS OperKindName\r\nFROM   dbo.KartableForms INNER JOIN dbo.OperKind ON dbo.KartableForms.OperKindCode = dbo.OperKind.Code";
			this.ExecuteCommand(_CommandText);
			
			// Deletes one form by key. Once UserToKartableForms has added its cascading foreign
			// key, that form's user links are removed with it.
			_CommandText = "CREATE PROCEDURE [dbo].[usp_KartableFormsDelete]\r\n(\r\n	@KartableFormsId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n	[KartableForms]\r\nWHERE\r\n	[KartableFormsId] = @KartableFormsId";
			this.ExecuteCommand(_CommandText);
		}

		/// <summary>
		/// Creates the table linking users (by GuCode) to cartable forms, plus procedures to insert
		/// a link, list the links of one form with user details, and delete links singly or by
		/// form. The foreign key here needs the KartableForms table to exist already.
		/// </summary>
		private void UserToKartableForms()
		{
			// Procedures for UserToKartableForms table
			string _CommandText = "CREATE TABLE [dbo].[UserToKartableForms](\r\n	[UserToKartableFormsId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n	[KartableFormsId] [uniqueidentifier] NOT NULL,\r\n	[GuCode] [uniqueidentifier] NOT NULL,\r\n	[CreateDateTime] [nvarchar](50) NOT NULL,\r\n CONSTRAINT [PK_UserToKartableForms] PRIMARY KEY CLUSTERED\r\n(\r\n	[UserToKartableFormsId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
			// CreateDateTime is plain nvarchar(50); whatever text the caller passes is stored,
			// with no date check.
			this.ExecuteCommand(_CommandText);
			_CommandText = "ALTER TABLE [dbo].[UserToKartableForms] ADD  CONSTRAINT [DF_UserToKartableForms_UserToKartableFormsId]  DEFAULT (newid()) FOR [UserToKartableFormsId]\r\nALTER TABLE [dbo].[UserToKartableForms]  WITH CHECK ADD  CONSTRAINT [FK_UserToKartableForms_KartableForms] FOREIGN KEY([KartableFormsId])\r\nREFERENCES [dbo].[KartableForms] ([KartableFormsId])\r\nON DELETE CASCADE\r\nALTER TABLE [dbo].[UserToKartableForms] CHECK CONSTRAINT [FK_UserToKartableForms_KartableForms]";
			// One batch with three statements: the key default, the foreign key with ON DELETE
			// CASCADE, and CHECK CONSTRAINT to keep that key enforced. WITH CHECK validates
			// existing rows, which is trivially true on the freshly created empty table.
			this.ExecuteCommand(_CommandText);

			// Same shape as the form insert: the new link's key is generated here and returned as
			// a single-column result set.
			_CommandText = "CREATE PROCEDURE [dbo].[usp_UserToKartableFormsInsert]\r\n(\r\n	@KartableFormsId uniqueidentifier,\r\n	@GuCode uniqueidentifier,\r\n	@CreateDateTime nvarchar(50)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @UserToKartableFormsId uniqueidentifier\r\nSET @UserToKartableFormsId = NEWID()\r\nINSERT INTO [UserToKartableForms] (\r\n	[UserToKartableFormsId],\r\n	[KartableFormsId],\r\n	[GuCode],\r\n	[CreateDateTime]\r\n) VALUES (\r\n	@UserToKartableFormsId,\r\n	@KartableFormsId,\r\n	@GuCode,\r\n	@CreateDateTime\r\n)\r\nSELECT @UserToKartableFormsId AS UserToKartableFormsId";
			this.ExecuteCommand(_CommandText);

			// The inner join to TUA_User on GuCode returns uName and uID with each link. Links
			// whose GuCode matches no user are omitted from the result, though they remain in the
			// table.
			_CommandText = "CREATE PROCEDURE [dbo].[usp_UserToKartableFormsSelectByKartableFormsId]\r\n(\r\n	@KartableFormsId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT UserToKartableFormsId, KartableFormsId, dbo.UserToKartableForms.GuCode, CreateDateTime, uName, [uID]\r\nFROM   dbo.UserToKartableForms INNER JOIN dbo.TUA_User ON dbo.UserToKartableForms.GuCode = dbo.TUA_User.GuCode\r\nWHERE [KartableFormsId] = @KartableFormsId";
			this.ExecuteCommand(_CommandText);

			// Removes a single link by its own key.
			_CommandText = "CREATE PROCEDURE [dbo].[usp_UserToKartableFormsDelete]\r\n(\r\n	@UserToKartableFormsId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n	[UserToKartableForms]\r\nWHERE\r\n	[UserToKartableFormsId] = @UserToKartableFormsId";
			this.ExecuteCommand(_CommandText);

			// Removes every link of one form, leaving the form row itself in place.
			_CommandText = "CREATE PROCEDURE [dbo].[usp_UserToKartableFormsDeleteByKartableFormsId]\r\n(\r\n	@KartableFormsId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n	[UserToKartableForms]\r\nWHERE\r\n	[KartableFormsId] = @KartableFormsId";
			this.ExecuteCommand(_CommandText);
		}

		/// <summary>
		/// Adds a GSubDetailID column to PersonToOperator, creates the CRMReceptionToOperator link
		/// table, and redefines View_Operators.
		/// </summary>
		private void Operators()
		{
			string _CommandText = "ALTER TABLE PersonToOperator ADD GSubDetailID Uniqueidentifier";
			this.ExecuteCommand(_CommandText);
			// Every column except the key is nullable and no foreign keys are declared, so the
			// database does not check that the referenced operator, detail or reception exists.
			_CommandText = "CREATE TABLE dbo.CRMReceptionToOperator\r\n	(\r\n	        CRMReceptionToOperatorID uniqueidentifier NOT NULL PRIMARY KEY ROWGUIDCOL,\r\n	        GOperatorID uniqueidentifier NULL,\r\n	        GSubDetailID uniqueidentifier NULL,\r\n	        PersonToOperatorType tinyint NULL,\r\n	        GCRMReceptionID uniqueidentifier NULL\r\n	) ";
			this.ExecuteCommand(_CommandText);
			// The view stacks three sources chosen by PersonToOperatorType: 1 joins tblEmploy, 2
			// joins tblCustomer, 3 joins Tankhah; rows with any other type value never appear.
			// Each branch labels its rows with a fixed type name. Columns a source lacks are
			// filled with empty strings, and TankhahId is cast to nvarchar(20) to line up with the
			// text codes. Column names come from the first branch, so the customer FaxNo column is
			// exposed as Fax. Tankhah.GTafzilID is exposed as GSubDetailID. UNION ALL keeps
			// duplicate rows.
			_CommandText = "ALTER View [dbo].[View_Operators]\r\nAS\r\nSELECT 'پرسنل' AS OperatorTypeName, dbo.tblEmploy.empCode AS OperatorCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS OperatorName,\r\n    empTel AS Mobile,'' AS  Fax,'' AS  Phone, empAddress AS [Address], dbo.tblEmploy.GSubDetailID, dbo.PersonToOperator.GOperatorID, tblEmploy.GCompanyID\r\nFROM   dbo.PersonToOperator INNER JOIN dbo.tblEmploy ON dbo.PersonToOperator.GOperatorID = dbo.tblEmploy.GempID\r\nWHERE  (dbo.PersonToOperator.PersonToOperatorType = 1)\r\nUNION ALL\r\nSELECT 'مشتری' AS OperatorTypeName, dbo.tblCustomer.CustNo AS OperatorCode, dbo.tblCustomer.CustName AS OperatorName, Mobile, FaxNo,\r\n    Phone, [Address], dbo.tblCustomer.GSubDetailID, dbo.PersonToOperator.GOperatorID, tblCustomer.GCompanyID\r\nFROM   dbo.PersonToOperator INNER JOIN dbo.tblCustomer ON dbo.PersonToOperator.GOperatorID = dbo.tblCustomer.GCustomerID\r\nWHERE  (dbo.PersonToOperator.PersonToOperatorType = 2)\r\nUNION ALL\r\nSELECT 'تنخواه دار' AS OperatorTypeName, CAST(dbo.Tankhah.TankhahId AS nvarchar(20)) AS OperatorCode, dbo.Tankhah.TankhahName AS OperatorName, '' AS Mobile,'' AS  Fax,\r\n    '' AS  Phone,'' AS [Address], dbo.Tankhah.GTafzilID, dbo.PersonToOperator.GOperatorID, Tankhah.GCompanyID\r\nFROM   dbo.PersonToOperator INNER JOIN dbo.Tankhah ON dbo.PersonToOperator.GOperatorID = dbo.Tankhah.GTankhahID\r\nWHERE  (dbo.PersonToOperator.PersonToOperatorType = 3)";
			this.ExecuteCommand(_CommandText);
		}

		/// <summary>
		/// Redefines the procedure that lists the detail rows of one marketing record together with
		/// customer and industry data.
		/// </summary>
		private void CrmMarketing()
		{
			// The right outer joins keep every CrmMarketingDetail row of the given marketing id. A
			// row whose GCustomerID has no customer still appears, with all customer columns NULL,
			// and CrmIndustryTitle is NULL when the customer has no matching industry.
			string _CommandText = "ALTER PROCEDURE [dbo].[usp_CrmMarketingDetailSelectAllByCrmMarketingID] (\r\n	@GCrmMarketingID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT CrmMarketingDetail.GCrmMarketingDetailID, CrmMarketingDetail.CrmMarketingDetailID, CrmMarketingDetail.GCrmMarketingID,\r\n    CrmMarketingDetail.GCustomerID, CrmMarketingDetail.GCrmPotentialCustomerID, tblCustomer.CustName, tblCustomer.CompanyName,\r\n    tblCustomer.Phone, tblCustomer.Address, tblCustomer.FaxNo, tblCustomer.Semat, CrmIndustry.CrmIndustryTitle, tblCustomer.CustNo,\r\n    tblCustomer.Mobile, tblCustomer.EshterakNo, tblCustomer.EconomNo, tblCustomer.RegistNo, tblCustomer.PostCode, tblCustomer.Email,\r\n    tblCustomer.WebSite, tblCustomer.CustDesc, tblCustomer.CityTelCode, tblCustomer.PreName, tblCustomer.BirthDate, tblCustomer.RegisterDate\r\nFROM   CrmIndustry RIGHT OUTER JOIN\r\n    tblCustomer ON CrmIndustry.GCrmIndustryID = tblCustomer.GCrmIndustryID RIGHT OUTER JOIN\r\n    CrmMarketingDetail ON tblCustomer.GCustomerID = CrmMarketingDetail.GCustomerID\r\nWHERE  CrmMarketingDetail.GCrmMarketingID = @GCrmMarketingID";
			this.ExecuteCommand(_CommandText);
		}

		/// <summary>
		/// Renumbers service invoices when numbers repeat within a year, then adds a unique index
		/// on number and year and redefines the year listing. Renumbering must come first, because
		/// the index cannot be created while duplicates exist.
		/// </summary>
		private void CRMFactorService()
		{
			string _CommandText;
			// ReSet CRMFactorService 
			_CommandText = "IF EXISTS (SELECT TOP 1 1 FROM [dbo].[CRMFactorService] GROUP BY AccYear, CRMFactorServiceNo HAVING COUNT(*) > 1)\r\nBEGIN\r\n	UPDATE CRMFactorService SET [CRMFactorServiceNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)\r\n	FROM CRMFactorService INNER JOIN (\r\n		SELECT GCRMFactorServiceID, ROW_NUMBER() OVER (PARTITION BY AccYear ORDER BY CRMFactorServiceDate, CRMFactorServiceNo, CRMFactorServiceID) AS NID\r\n		FROM CRMFactorService) AS PPT ON CRMFactorService.GCRMFactorServiceID = PPT.GCRMFactorServiceID\r\nEND";
			this.ExecuteCommand(_CommandText);
			// From here on, inserting or updating an invoice to a number already used in the same
			// AccYear fails; the same number in different years is still allowed.
			_CommandText = "CREATE UNIQUE NONCLUSTERED INDEX IX_CRMFactorServiceNo ON dbo.CRMFactorService\r\n	(\r\n	CRMFactorServiceNo,\r\n	AccYear\r\n	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
			this.ExecuteCommand(_CommandText);
			// Lists one year's invoices with user names, branch, reception, receivable account and
			// customer. The inner joins drop invoices whose reception or branch is missing, while
			// the left joins only leave those lookup columns NULL. Sorting on the number cast to
			// BIGINT puts 000010 above 000009 by numeric value; a number that is not all digits
			// makes the cast raise an error for the whole query.
			_CommandText = "ALTER PROCEDURE [dbo].[usp_CRMFactorServiceSelectAll]\r\n(\r\n    @AccYear int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT  FactorService.GCRMReceptionID, FactorService.GBranchID, FactorService.GCustomerID, FactorService.GCRMFactorServiceID, FactorService.AccYear,\r\n        FactorService.GCompanyID, FactorService.GCreatedBy, FactorService.CreatedDate, FactorService.GLastUpdatedBy, FactorService.LastUpdatedDate,\r\n        FactorService.GOkBy, FactorService.OkDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName,\r\n        TUA_User_2.uName AS OkByName, FactorService.CRMFactorServiceID, FactorService.CRMFactorServiceNo, FactorService.CRMFactorServiceDate,\r\n        FactorService.CRMFactorServiceStatusCode, FactorService.CRMFactorServiceDesc, FactorService.CRMFactorServiceDescript1,\r\n        FactorService.CRMFactorServiceDescript2, FactorService.CRMFactorServiceDescript3, FactorService.CRMFactorServiceDescript4,\r\n        FactorService.CRMFactorServiceDescript5, FactorService.GOrderStockID, FactorService.GSanadID, FactorService.GSubDetailID, FactorService.GMDaryaftAccID,\r\n        dbo.tblCoding.AccCode AS MDaryaftAccCode, dbo.tblCoding.AccName AS MDaryaftAccName, dbo.Branches.BranchCode, dbo.Branches.BranchName,\r\n        dbo.CRMReception.CRMReceptionNo, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName\r\nFROM  dbo.CRMFactorService AS FactorService INNER JOIN\r\n        dbo.CRMReception ON FactorService.GCRMReceptionID = dbo.CRMReception.GCRMReceptionID INNER JOIN\r\n        dbo.Branches ON FactorService.GBranchID = dbo.Branches.GBranchId LEFT OUTER JOIN\r\n        dbo.tblCoding ON FactorService.GMDaryaftAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN\r\n        dbo.TUA_User AS TUA_User_1 ON TUA_User_1.GuCode = FactorService.GLastUpdatedBy LEFT OUTER JOIN\r\n        dbo.TUA_User AS TUA_User_2 ON FactorService.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN\r\n        dbo.TUA_User ON FactorService.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN\r\n        dbo.tblCustomer ON FactorService.GCustomerID = dbo.tblCustomer.GCustomerID\r\nWHERE AccYear = @AccYear\r\nORDER BY CAST(FactorService.CRMFactorServiceNo AS BIGINT) DESC";
			this.ExecuteCommand(_CommandText);
		}

	}
}
