/*
 * Builds the whole schema for the call-handling database in one pass by sending one SQL text after
 * another through this class's ExecuteCommand. It creates users, company settings, three
 * per-customer contact lists, a call log, and a service catalogue with four attribute lists, and
 * it seeds one user row and one company row. The order matters: each table is created before its
 * default constraints, seed rows and stored procedures. Each CREATE PROCEDURE goes out as its own
 * command because SQL Server requires it to be the first statement in its batch. Running it again
 * on a database that already holds these objects makes the CREATE statements fail; what happens
 * then is up to ExecuteCommand.
 */
using System.Data.SqlClient;

using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {

        /// <summary>
        /// Runs every step in a fixed order with no checks between them, so a failing step does not
        /// stop the later ones from being sent unless ExecuteCommand stops them. Nothing here wraps
        /// the steps in a transaction. The only value reused from step to step is the local sql
        /// string, which is overwritten before each call.
        /// </summary>
        public void Voip()
        {
            #region Users

            // Users keys rows by a GUID and keeps the picture in the legacy image type, which is
            // why TEXTIMAGE_ON is given. ServiceManID, CsUserName and CsPassword are nullable, so
            // a user can exist without them, as the seeded row below does.
            string sql =
            "CREATE TABLE [dbo].[Users](\r\n"
            + "	[UserId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
            + "	[uName] [nvarchar](150) NOT NULL,\r\n"
            + "	[UserName] [nvarchar](50) NOT NULL,\r\n"
            + "	[Password] [nvarchar](50) NOT NULL,\r\n"
            + "	[UserImage] [image] NULL,\r\n"
            + "	[ServiceManID] [uniqueidentifier] NULL,\r\n"
            + "	[CsUserName] [nvarchar](50) NULL,\r\n"
            + "	[CsPassword] [nvarchar](50) NULL,\r\n"
            + " CONSTRAINT [PK_User] PRIMARY KEY CLUSTERED\r\n"
            + "(\r\n"
            + "	[UserId] ASC\r\n"
            + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n"
            + ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";

            // The table has to exist before the ALTER that follows, because a default constraint
            // can only be attached to an existing column.
            this.ExecuteCommand(sql);

            // Gives UserId a newid() default, so an INSERT that leaves out UserId still gets a
            // unique key. The seed row below supplies its own key, so the default does not apply
            // to it.
            sql =
            "ALTER TABLE [dbo].[Users] ADD  CONSTRAINT [DF_User_UserId]  DEFAULT (newid()) FOR [UserId]";
            this.ExecuteCommand(sql);

            // Seeds one user with a fixed UserId, so other code can refer to this row by that
            // value on every new database. Only the four NOT NULL text and key columns are filled,
            // so UserImage, ServiceManID, CsUserName and CsPassword start as NULL. The Password
            // value is stored exactly as written here.
            sql =
            "INSERT INTO Users (UserId, uName, UserName, [Password]) VALUES ('12345678-1234-4321-9876-ABCD98765432', N'مدیر سیستم', 'admin', '=p¥Üĕ')";
            this.ExecuteCommand(sql);

            #endregion

            #region Company

            // Company holds one settings record: contact fields, a logo image, a QuantityDecimal
            // integer, and ServerIP, PortNo, UserName and Password columns for a server
            // connection. Only CompanyId, CompanyName and QuantityDecimal are NOT NULL.
            sql =
            "CREATE TABLE [dbo].[Company](\r\n"
            + "	[CompanyId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
            + "	[CompanyName] [nvarchar](150) NOT NULL,\r\n"
            + "	[Phone] [nvarchar](50) NULL,\r\n"
            + "	[Fax] [nvarchar](50) NULL,\r\n"
            + "	[Manager] [nvarchar](100) NULL,\r\n"
            + "	[Address] [nvarchar](250) NULL,\r\n"
            + "	[Logo] [image] NULL,\r\n"
            + "	[CompDesc] [nvarchar](500) NULL,\r\n"
            + "	[QuantityDecimal] [int] NOT NULL,\r\n"
            + "	[ServerIP] [nvarchar](50) NULL,\r\n"
            + "	[PortNo] [nvarchar](10) NULL,\r\n"
            + "	[UserName] [nvarchar](50) NULL,\r\n"
            + "	[Password] [nvarchar](50) NULL,\r\n"
            + " CONSTRAINT [PK_Company] PRIMARY KEY CLUSTERED\r\n"
            + "(\r\n"
            + "	[CompanyId] ASC\r\n"
            + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n"
            + ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";

            this.ExecuteCommand(sql);

            // Both ALTER statements go in one batch, separated by a line break, which SQL Server
            // accepts because neither is a CREATE PROCEDURE. QuantityDecimal defaults to 0, so an
            // insert that omits it still satisfies the NOT NULL rule.
            sql =
            "ALTER TABLE [dbo].[Company] ADD  CONSTRAINT [DF_Company_CompanyId]  DEFAULT (newid()) FOR [CompanyId]\r\n"
            + "ALTER TABLE [dbo].[Company] ADD  CONSTRAINT [DF_Company_QuantityDecimal]  DEFAULT ((0)) FOR [QuantityDecimal]";
            this.ExecuteCommand(sql);

            // Seeds the single company row with a fixed CompanyId and placeholder values,
            // including 0 for QuantityDecimal, the literal text 'VOIP IP ADDRESS' for ServerIP,
            // and the port kept as the string '5038' because PortNo is nvarchar. Logo is not
            // listed, so it starts as NULL until usp_CompanyUpdateLogo sets it. CompDesc and
            // Password are set to empty strings, not NULL.
            sql =
            "INSERT INTO [Company]([CompanyId],[CompanyName],[Phone],[Fax],[Manager],[Address],[CompDesc],[QuantityDecimal],[ServerIP],[PortNo],[UserName],[Password])\r\n"
            + "VALUES ('86DE1FBC-4683-4657-8539-16EB227FDF13', N'نام شرکت', N'تلفن', N'فکس', N'مدیر شرکت', N'تهران', N'', 0, 'VOIP IP ADDRESS', '5038', 'admin', '')";
            this.ExecuteCommand(sql);

            #region Company_SP

            // Takes no parameters and returns every column of every Company row, the Logo image
            // included. With only the one seeded row, callers get a single-row result.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CompanySelect] AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT * FROM [Company]";
            this.ExecuteCommand(sql);

            // Returns the same result as usp_CompanySelect. Callers pick it by name for printing.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CompanySelectForPrint] AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT * FROM [Company]";
            this.ExecuteCommand(sql);

            // Overwrites every editable column of the row whose CompanyId matches. Callers must
            // pass all twelve values, because a NULL for CompanyName fails its NOT NULL rule and a
            // NULL for any other column clears it. Logo is left out on purpose, so saving the
            // settings never wipes the stored image. An unknown CompanyId updates no row and
            // raises no error.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CompanyUpdate] (\r\n"
            + "	@CompanyId uniqueidentifier,\r\n"
            + "	@CompanyName nvarchar(150),\r\n"
            + "	@Phone nvarchar(50),\r\n"
            + "	@Fax nvarchar(50),\r\n"
            + "	@Manager nvarchar(100),\r\n"
            + "	@Address nvarchar(250),\r\n"
            + "	@CompDesc nvarchar(500),\r\n"
            + "	@QuantityDecimal int,\r\n"
            + "	@ServerIP nvarchar(50),\r\n"
            + "	@PortNo nvarchar(10),\r\n"
            + "	@UserName nvarchar(50),\r\n"
            + "	@Password nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "UPDATE\r\n"
            + "	[Company]\r\n"
            + "SET\r\n"
            + "	[CompanyName] = @CompanyName,\r\n"
            + "	[Phone] = @Phone,\r\n"
            + "	[Fax] = @Fax,\r\n"
            + "	[Manager] = @Manager,\r\n"
            + "	[Address] = @Address,\r\n"
            + "	[CompDesc] = @CompDesc,\r\n"
            + "	[QuantityDecimal] = @QuantityDecimal,\r\n"
            + "	[ServerIP] = @ServerIP,\r\n"
            + "	[PortNo] = @PortNo,\r\n"
            + "	[UserName] = @UserName,\r\n"
            + "	[Password] = @Password\r\n"
            + "WHERE\r\n"
            + "	[CompanyId] = @CompanyId";

            this.ExecuteCommand(sql);

            // Stores the logo apart from the other settings, so an image is sent only when it
            // changes. Passing NULL for @Logo removes the stored logo.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CompanyUpdateLogo] (\r\n"
            + "	@CompanyId uniqueidentifier,\r\n"
            + "	@Logo Image\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "UPDATE\r\n"
            + "	[Company]\r\n"
            + "SET\r\n"
            + "	[Logo] = @Logo\r\n"
            + "WHERE\r\n"
            + "	[CompanyId] = @CompanyId";

            this.ExecuteCommand(sql);

            #endregion
            #endregion

            #region CustomerCollect

            // Each customer can have any number of collection addresses, one row per address,
            // grouped by CustomerID. Nothing in this method checks that CustomerID matches an
            // existing customer. CollectAddress may be NULL, while the mobile and phone values in
            // the next two tables may not.
            sql =
            "CREATE TABLE [dbo].[CustomerCollectAddress](\r\n"
            + "	[CustomerCollectAddressID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
            + "	[CustomerID] [uniqueidentifier] NOT NULL,\r\n"
            + "	[CollectAddress] [nvarchar](250) NULL,\r\n"
            + " CONSTRAINT [PK_CustomerCollectAddress] PRIMARY KEY CLUSTERED\r\n"
            + "(\r\n"
            + "	[CustomerCollectAddressID] ASC\r\n"
            + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n"
            + ") ON [PRIMARY]";

            this.ExecuteCommand(sql);

            // Same layout as CustomerCollectAddress, one row per mobile number. CollectMobile is
            // NOT NULL and limited to 50 characters.
            sql =
            "CREATE TABLE [dbo].[CustomerCollectMobile](\r\n"
            + "	[CustomerCollectMobileID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
            + "	[CustomerID] [uniqueidentifier] NOT NULL,\r\n"
            + "	[CollectMobile] [nvarchar](50) NOT NULL,\r\n"
            + " CONSTRAINT [PK_CustomerCollectMobile] PRIMARY KEY CLUSTERED\r\n"
            + "(\r\n"
            + "	[CustomerCollectMobileID] ASC\r\n"
            + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n"
            + ") ON [PRIMARY]";

            this.ExecuteCommand(sql);
            // Same layout again for landline numbers. CollectPhone is NOT NULL and limited to 50
            // characters.
            sql =
            "CREATE TABLE [dbo].[CustomerCollectPhone](\r\n"
            + "	[CustomerCollectPhoneID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
            + "	[CustomerID] [uniqueidentifier] NOT NULL,\r\n"
            + "	[CollectPhone] [nvarchar](50) NOT NULL,\r\n"
            + " CONSTRAINT [PK_CustomerCollectPhone] PRIMARY KEY CLUSTERED\r\n"
            + "(\r\n"
            + "	[CustomerCollectPhoneID] ASC\r\n"
            + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n"
            + ") ON [PRIMARY]";

            this.ExecuteCommand(sql);

            // Adds the newid() key defaults for all three contact tables in one batch. The insert
            // procedures below generate their own keys anyway, so these defaults only cover rows
            // inserted without a key.
            sql =
            "ALTER TABLE [dbo].[CustomerCollectAddress] ADD  CONSTRAINT [DF_CCA_CustomerCollectAddressID]  DEFAULT (newid()) FOR [CustomerCollectAddressID]\r\n"
            + "ALTER TABLE [dbo].[CustomerCollectMobile] ADD  CONSTRAINT [DF_CCM_CustomerCollectMobileID]  DEFAULT (newid()) FOR [CustomerCollectMobileID]\r\n"
            + "ALTER TABLE [dbo].[CustomerCollectPhone] ADD  CONSTRAINT [DF_CCP_CustomerCollectPhoneID]  DEFAULT (newid()) FOR [CustomerCollectPhoneID]";
            this.ExecuteCommand(sql);

            #region CustomerCollectAddress_SP

            // Deletes by CustomerID, not by row key, so one call removes every address of that
            // customer at once. No procedure in this set removes a single address row.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectAddressDelete] (\r\n"
            + "	@CustomerID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DELETE FROM\r\n"
            + "	[CustomerCollectAddress]\r\n"
            + "WHERE\r\n"
            + "	[CustomerID] = @CustomerID";
            this.ExecuteCommand(sql);
            // Creates the row key with NEWID() inside the procedure instead of relying on the
            // column default, so the same value can be returned. The final SELECT hands that new
            // key back to the caller as a one-row, one-column result.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectAddressInsert] (\r\n"
            + "	@CustomerID uniqueidentifier,\r\n"
            + "	@CollectAddress nvarchar(250)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DECLARE @CustomerCollectAddressID uniqueidentifier\r\n"
            + "SET @CustomerCollectAddressID = NEWID()\r\n"
            + "INSERT INTO [CustomerCollectAddress] (\r\n"
            + "	[CustomerCollectAddressID],\r\n"
            + "	[CustomerID],\r\n"
            + "	[CollectAddress]\r\n"
            + ") VALUES (\r\n"
            + "	@CustomerCollectAddressID,\r\n"
            + "	@CustomerID,\r\n"
            + "	@CollectAddress\r\n"
            + ")\r\n"
            + "SELECT @CustomerCollectAddressID AS CustomerCollectAddressID";
            this.ExecuteCommand(sql);
            // Looks up one address by its own row key. It returns zero rows when the key does not
            // exist.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectAddressSelect] (\r\n"
            + "	@CustomerCollectAddressID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[CustomerCollectAddressID],\r\n"
            + "	[CustomerID],\r\n"
            + "	[CollectAddress]\r\n"
            + "FROM\r\n"
            + "	[CustomerCollectAddress]\r\n"
            + "WHERE\r\n"
            + "	[CustomerCollectAddressID] = @CustomerCollectAddressID";
            this.ExecuteCommand(sql);

            // Returns all addresses of one customer. There is no ORDER BY, so SQL Server does not
            // guarantee the order of the rows.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectAddressSelectAll]\r\n"
            + "(\r\n"
            + "	@CustomerID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[CustomerCollectAddressID],\r\n"
            + "	[CustomerID],\r\n"
            + "	[CollectAddress]\r\n"
            + "FROM\r\n"
            + "	[CustomerCollectAddress]\r\n"
            + "WHERE [CustomerID] = @CustomerID";
            this.ExecuteCommand(sql);

            // Rewrites both CustomerID and CollectAddress for the given row, so this call can also
            // move an address to another customer. An unknown row key changes nothing.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectAddressUpdate] (\r\n"
            + "	@CustomerCollectAddressID uniqueidentifier,\r\n"
            + "	@CustomerID uniqueidentifier,\r\n"
            + "	@CollectAddress nvarchar(250)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "UPDATE\r\n"
            + "	[CustomerCollectAddress]\r\n"
            + "SET\r\n"
            + "	[CustomerID] = @CustomerID,\r\n"
            + "	[CollectAddress] = @CollectAddress\r\n"
            + "WHERE\r\n"
            + "	[CustomerCollectAddressID] = @CustomerCollectAddressID";
            this.ExecuteCommand(sql);

            #endregion

            #region CustomerCollectMobile_SP

            // Like the address delete, this removes every mobile number stored for the customer,
            // not a single row.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectMobileDelete] (\r\n"
            + "	@CustomerID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DELETE FROM\r\n"
            + "	[CustomerCollectMobile]\r\n"
            + "WHERE\r\n"
            + "	[CustomerID] = @CustomerID";
            this.ExecuteCommand(sql);


            // Generates the key before inserting and returns it as CustomerCollectMobileID. A NULL
            // @CollectMobile fails because the column is NOT NULL.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectMobileInsert] (\r\n"
            + "	@CustomerID uniqueidentifier,\r\n"
            + "	@CollectMobile nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DECLARE @CustomerCollectMobileID uniqueidentifier\r\n"
            + "SET @CustomerCollectMobileID = NEWID()\r\n"
            + "INSERT INTO [CustomerCollectMobile] (\r\n"
            + "	[CustomerCollectMobileID],\r\n"
            + "	[CustomerID],\r\n"
            + "	[CollectMobile]\r\n"
            + ") VALUES (\r\n"
            + "	@CustomerCollectMobileID,\r\n"
            + "	@CustomerID,\r\n"
            + "	@CollectMobile\r\n"
            + ")\r\n"
            + "SELECT @CustomerCollectMobileID AS CustomerCollectMobileID";
            this.ExecuteCommand(sql);

            // Returns the one mobile row with the given key, or no rows if the key is unknown.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectMobileSelect] (\r\n"
            + "	@CustomerCollectMobileID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[CustomerCollectMobileID],\r\n"
            + "	[CustomerID],\r\n"
            + "	[CollectMobile]\r\n"
            + "FROM\r\n"
            + "	[CustomerCollectMobile]\r\n"
            + "WHERE\r\n"
            + "	[CustomerCollectMobileID] = @CustomerCollectMobileID";
            this.ExecuteCommand(sql);

            // Lists all mobile numbers of one customer in no guaranteed order.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectMobileSelectAll]\r\n"
            + "(\r\n"
            + "	@CustomerID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[CustomerCollectMobileID],\r\n"
            + "	[CustomerID],\r\n"
            + "	[CollectMobile]\r\n"
            + "FROM\r\n"
            + "	[CustomerCollectMobile]\r\n"
            + "WHERE [CustomerID] = @CustomerID";
            this.ExecuteCommand(sql);

            // Updates the owner and the number of one mobile row, matched by its own key.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectMobileUpdate] (\r\n"
            + "	@CustomerCollectMobileID uniqueidentifier,\r\n"
            + "	@CustomerID uniqueidentifier,\r\n"
            + "	@CollectMobile nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "UPDATE\r\n"
            + "	[CustomerCollectMobile]\r\n"
            + "SET\r\n"
            + "	[CustomerID] = @CustomerID,\r\n"
            + "	[CollectMobile] = @CollectMobile\r\n"
            + "WHERE\r\n"
            + "	[CustomerCollectMobileID] = @CustomerCollectMobileID";
            this.ExecuteCommand(sql);

            #endregion

            #region CustomerCollectPhone_SP

            // Removes every landline number of the customer in one call.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectPhoneDelete] (\r\n"
            + "	@CustomerID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DELETE FROM\r\n"
            + "	[CustomerCollectPhone]\r\n"
            + "WHERE\r\n"
            + "	[CustomerID] = @CustomerID";
            this.ExecuteCommand(sql);
            // Inserts one landline number under a key generated inside the procedure and returns
            // that key as CustomerCollectPhoneID.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectPhoneInsert] (\r\n"
            + "	@CustomerID uniqueidentifier,\r\n"
            + "	@CollectPhone nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DECLARE @CustomerCollectPhoneID uniqueidentifier\r\n"
            + "SET @CustomerCollectPhoneID = NEWID()\r\n"
            + "INSERT INTO [CustomerCollectPhone] (\r\n"
            + "	[CustomerCollectPhoneID],\r\n"
            + "	[CustomerID],\r\n"
            + "	[CollectPhone]\r\n"
            + ") VALUES (\r\n"
            + "	@CustomerCollectPhoneID,\r\n"
            + "	@CustomerID,\r\n"
            + "	@CollectPhone\r\n"
            + ")\r\n"
            + "SELECT @CustomerCollectPhoneID AS CustomerCollectPhoneID";
            this.ExecuteCommand(sql);

            // Returns one landline row by its key, or no rows if the key is unknown.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectPhoneSelect] (\r\n"
            + "	@CustomerCollectPhoneID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[CustomerCollectPhoneID],\r\n"
            + "	[CustomerID],\r\n"
            + "	[CollectPhone]\r\n"
            + "FROM\r\n"
            + "	[CustomerCollectPhone]\r\n"
            + "WHERE\r\n"
            + "	[CustomerCollectPhoneID] = @CustomerCollectPhoneID";
            this.ExecuteCommand(sql);

            // Lists a customer's landline numbers in no guaranteed order.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectPhoneSelectAll]\r\n"
            + "(\r\n"
            + "	@CustomerID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[CustomerCollectPhoneID],\r\n"
            + "	[CustomerID],\r\n"
            + "	[CollectPhone]\r\n"
            + "FROM\r\n"
            + "	[CustomerCollectPhone]\r\n"
            + "WHERE [CustomerID] = @CustomerID";
            this.ExecuteCommand(sql);

            // Rewrites the owner and the number of one landline row. A NULL @CollectPhone fails
            // the NOT NULL rule.
            sql =
            "CREATE PROCEDURE [dbo].[usp_CustomerCollectPhoneUpdate] (\r\n"
            + "	@CustomerCollectPhoneID uniqueidentifier,\r\n"
            + "	@CustomerID uniqueidentifier,\r\n"
            + "	@CollectPhone nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "UPDATE\r\n"
            + "	[CustomerCollectPhone]\r\n"
            + "SET\r\n"
            + "	[CustomerID] = @CustomerID,\r\n"
            + "	[CollectPhone] = @CollectPhone\r\n"
            + "WHERE\r\n"
            + "	[CustomerCollectPhoneID] = @CustomerCollectPhoneID";
            this.ExecuteCommand(sql);
            #endregion
            #endregion

            #region VoipLog

            // The call log is keyed by an IDENTITY integer instead of a GUID, so the first row
            // gets 1, the next 2, and so on. It needs no default constraint, and inserts must
            // leave VoipLogID out. Every other column is NOT NULL, so a log row can only be
            // written once the call has its UniqueID, both numbers, both dates, the customer and
            // the user. This method creates no procedures for this table.
            sql =
            "CREATE TABLE [dbo].[VoipLog](\r\n"
            + "	[VoipLogID] [int] IDENTITY(1,1) NOT NULL,\r\n"
            + "	[UniqueID] [nvarchar](20) NOT NULL,\r\n"
            + "	[CustomerID] [uniqueidentifier] NOT NULL,\r\n"
            + "	[CallerIDNum] [nvarchar](20) NOT NULL,\r\n"
            + "	[ConnectedNum] [nvarchar](20) NOT NULL,\r\n"
            + "	[BeginDate] [datetime] NOT NULL,\r\n"
            + "	[EndDate] [datetime] NOT NULL,\r\n"
            + "	[UserID] [uniqueidentifier] NOT NULL,\r\n"
            + " CONSTRAINT [PK_VoipLog] PRIMARY KEY CLUSTERED\r\n"
            + "(\r\n"
            + "	[VoipLogID] ASC\r\n"
            + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n"
            + ") ON [PRIMARY]";

            this.ExecuteCommand(sql);

            #endregion

            #region Services

            // Holds the first list of values a service can offer. Each row belongs to one service
            // through ServiceID and carries a short code of up to 10 characters and a title of up
            // to 50. The primary key constraint name stands as written, and constraint names must
            // be unique in the schema.
            sql =
            "CREATE TABLE [dbo].[ServiceAttrib1](\r\n"
            + "	[ServiceAttrib1ID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
            + "	[ServiceID] [uniqueidentifier] NOT NULL,\r\n"
            + "	[ServiceAttrib1Code] [nvarchar](10) NOT NULL,\r\n"
            + "	[ServiceAttrib1Title] [nvarchar](50) NOT NULL,\r\n"
            + " CONSTRAINT [PK_Material] PRIMARY KEY CLUSTERED\r\n"
            + "(\r\n"
            + "	[ServiceAttrib1ID] ASC\r\n"
            + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n"
            + ") ON [PRIMARY]";
            this.ExecuteCommand(sql);

            // Second attribute list, with the same columns as ServiceAttrib1. This key column is
            // declared without ROWGUIDCOL, which does not change how the newid() default or the
            // procedures below work.
            sql =
            "CREATE TABLE [dbo].[ServiceAttrib2](\r\n"
            + "	[ServiceAttrib2ID] [uniqueidentifier] NOT NULL,\r\n"
            + "	[ServiceID] [uniqueidentifier] NOT NULL,\r\n"
            + "	[ServiceAttrib2Code] [nvarchar](10) NOT NULL,\r\n"
            + "	[ServiceAttrib2Title] [nvarchar](50) NOT NULL,\r\n"
            + " CONSTRAINT [PK_CarpetForm] PRIMARY KEY CLUSTERED\r\n"
            + "(\r\n"
            + "	[ServiceAttrib2ID] ASC\r\n"
            + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n"
            + ") ON [PRIMARY]";
            this.ExecuteCommand(sql);

            // Third attribute list, with the same layout and the same 10 and 50 character limits.
            sql =
            "CREATE TABLE [dbo].[ServiceAttrib3](\r\n"
            + "	[ServiceAttrib3ID] [uniqueidentifier] NOT NULL,\r\n"
            + "	[ServiceID] [uniqueidentifier] NOT NULL,\r\n"
            + "	[ServiceAttrib3Code] [nvarchar](10) NOT NULL,\r\n"
            + "	[ServiceAttrib3Title] [nvarchar](50) NOT NULL,\r\n"
            + " CONSTRAINT [PK_ServiceAttrib3] PRIMARY KEY CLUSTERED\r\n"
            + "(\r\n"
            + "	[ServiceAttrib3ID] ASC\r\n"
            + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n"
            + ") ON [PRIMARY]";
            this.ExecuteCommand(sql);

            // Fourth attribute list, with the same layout as ServiceAttrib1.
            sql =
            "CREATE TABLE [dbo].[ServiceAttrib4](\r\n"
            + "	[ServiceAttrib4ID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
            + "	[ServiceID] [uniqueidentifier] NOT NULL,\r\n"
            + "	[ServiceAttrib4Code] [nvarchar](10) NOT NULL,\r\n"
            + "	[ServiceAttrib4Title] [nvarchar](50) NOT NULL,\r\n"
            + " CONSTRAINT [PK_CarpetColor] PRIMARY KEY CLUSTERED\r\n"
            + "(\r\n"
            + "	[ServiceAttrib4ID] ASC\r\n"
            + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n"
            + ") ON [PRIMARY]";
            this.ExecuteCommand(sql);

            // Each service row stores its own labels for the four attribute lists, for the
            // quantity and for the unit price, along with Vahed. Every column is NOT NULL with no
            // default except ServiceID, so any insert must provide all nine text values, even if
            // some are empty strings.
            sql =
            "CREATE TABLE [dbo].[Services](\r\n"
            + "	[ServiceID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"
            + "	[ServiceCode] [nvarchar](10) NOT NULL,\r\n"
            + "	[ServiceName] [nvarchar](100) NOT NULL,\r\n"
            + "	[Vahed] [nvarchar](50) NOT NULL,\r\n"
            + "	[AttribName1] [nvarchar](50) NOT NULL,\r\n"
            + "	[AttribName2] [nvarchar](50) NOT NULL,\r\n"
            + "	[AttribName3] [nvarchar](50) NOT NULL,\r\n"
            + "	[AttribName4] [nvarchar](50) NOT NULL,\r\n"
            + "	[QtyName] [nvarchar](50) NOT NULL,\r\n"
            + "	[UnitPriceName] [nvarchar](50) NOT NULL,\r\n"
            + " CONSTRAINT [PK_Services] PRIMARY KEY CLUSTERED\r\n"
            + "(\r\n"
            + "	[ServiceID] ASC\r\n"
            + ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n"
            + ") ON [PRIMARY]";
            this.ExecuteCommand(sql);


            // Adds the newid() defaults for the four attribute tables and Services in one batch.
            // This must run after all five CREATE TABLE commands, or the ALTER that names a
            // missing table fails.
            sql =
            "ALTER TABLE [dbo].[ServiceAttrib1] ADD  CONSTRAINT [DF_ServiceAttrib1_ServiceAttrib1ID]  DEFAULT (newid()) FOR [ServiceAttrib1ID]\r\n" +
            "ALTER TABLE [dbo].[ServiceAttrib2] ADD  CONSTRAINT [DF_ServiceAttrib2_ServiceAttrib2ID]  DEFAULT (newid()) FOR [ServiceAttrib2ID]\r\n" +
            "ALTER TABLE [dbo].[ServiceAttrib3] ADD  CONSTRAINT [DF_ServiceAttrib3_ServiceAttrib3ID]  DEFAULT (newid()) FOR [ServiceAttrib3ID]\r\n" +
            "ALTER TABLE [dbo].[ServiceAttrib4] ADD  CONSTRAINT [DF_ServiceAttrib4_ServiceAttrib4ID]  DEFAULT (newid()) FOR [ServiceAttrib4ID]\r\n" +
            "ALTER TABLE [dbo].[Services] ADD  CONSTRAINT [DF_Service_ServiceId]  DEFAULT (newid()) FOR [ServiceID]";
            this.ExecuteCommand(sql);

            #region Services
            // Deletes only the Services row. Nothing here removes the ServiceAttrib1 to
            // ServiceAttrib4 rows that carry the same ServiceID, so they remain unless deleted
            // through their own procedures.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServicesDelete] (\r\n"
            + "	@ServiceID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DELETE FROM\r\n"
            + "	[Services]\r\n"
            + "WHERE\r\n"
            + "	[ServiceID] = @ServiceID";
            this.ExecuteCommand(sql);

            // Takes all nine descriptive values, generates ServiceID itself and returns it as the
            // one-row result. A caller then uses that ID when adding rows through the attribute
            // insert procedures.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServicesInsert] (\r\n"
            + "	@ServiceCode nvarchar(10),\r\n"
            + "	@ServiceName nvarchar(100),\r\n"
            + "	@Vahed		 nvarchar(50),\r\n"
            + "	@AttribName1 nvarchar(50),\r\n"
            + "	@AttribName2 nvarchar(50),\r\n"
            + "	@AttribName3 nvarchar(50),\r\n"
            + "	@AttribName4 nvarchar(50),\r\n"
            + "	@QtyName	 nvarchar(50),\r\n"
            + "	@UnitPriceName nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DECLARE @ServiceID uniqueidentifier\r\n"
            + "SET @ServiceID = NEWID()\r\n"
            + "INSERT INTO [Services] (\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceCode],\r\n"
            + "	[ServiceName],\r\n"
            + "	[Vahed],\r\n"
            + "	[AttribName1],\r\n"
            + "	[AttribName2],\r\n"
            + "	[AttribName3],\r\n"
            + "	[AttribName4],\r\n"
            + "	[QtyName],\r\n"
            + "	[UnitPriceName]\r\n"
            + ") VALUES (\r\n"
            + "	@ServiceID,\r\n"
            + "	@ServiceCode,\r\n"
            + "	@ServiceName,\r\n"
            + "	@Vahed,\r\n"
            + "	@AttribName1,\r\n"
            + "	@AttribName2,\r\n"
            + "	@AttribName3,\r\n"
            + "	@AttribName4,\r\n"
            + "	@QtyName,\r\n"
            + "	@UnitPriceName\r\n"
            + ")\r\n"
            + "SELECT @ServiceID AS ServiceID";
            this.ExecuteCommand(sql);

            // Returns one service by its ID, or no rows if the ID is unknown.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServicesSelect] (\r\n"
            + "	@ServiceID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceCode],\r\n"
            + "	[ServiceName],\r\n"
            + "	[Vahed],\r\n"
            + "	[AttribName1],\r\n"
            + "	[AttribName2],\r\n"
            + "	[AttribName3],\r\n"
            + "	[AttribName4],\r\n"
            + "	[QtyName],\r\n"
            + "	[UnitPriceName]\r\n"
            + "FROM\r\n"
            + "	[Services]\r\n"
            + "WHERE\r\n"
            + "	[ServiceID] = @ServiceID";
            this.ExecuteCommand(sql);

            // Returns all services sorted by ServiceCode. Because the code is nvarchar, the sort
            // is by text, so '10' comes before '9'.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServicesSelectAll] AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceCode],\r\n"
            + "	[ServiceName],\r\n"
            + "	[Vahed],\r\n"
            + "	[AttribName1],\r\n"
            + "	[AttribName2],\r\n"
            + "	[AttribName3],\r\n"
            + "	[AttribName4],\r\n"
            + "	[QtyName],\r\n"
            + "	[UnitPriceName]\r\n"
            + "FROM\r\n"
            + "	[Services]\r\n"
            + "ORDER BY [ServiceCode]";
            this.ExecuteCommand(sql);

            // Overwrites all nine descriptive columns of the matched service. Renaming an
            // AttribName here does not change any rows stored in the attribute tables.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServicesUpdate] (\r\n"
            + "	@ServiceID	 uniqueidentifier,\r\n"
            + "	@ServiceCode nvarchar(10),\r\n"
            + "	@ServiceName nvarchar(100),\r\n"
            + "	@Vahed		 nvarchar(50),\r\n"
            + "	@AttribName1 nvarchar(50),\r\n"
            + "	@AttribName2 nvarchar(50),\r\n"
            + "	@AttribName3 nvarchar(50),\r\n"
            + "	@AttribName4 nvarchar(50),\r\n"
            + "	@QtyName	 nvarchar(50),\r\n"
            + "	@UnitPriceName nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "UPDATE\r\n"
            + "	[Services]\r\n"
            + "SET\r\n"
            + "	[ServiceCode] = @ServiceCode,\r\n"
            + "	[ServiceName] = @ServiceName,\r\n"
            + "	[Vahed] = @Vahed,\r\n"
            + "	[AttribName1] = @AttribName1,\r\n"
            + "	[AttribName2] = @AttribName2,\r\n"
            + "	[AttribName3] = @AttribName3,\r\n"
            + "	[AttribName4] = @AttribName4,\r\n"
            + "	[QtyName] = @QtyName,\r\n"
            + "	[UnitPriceName] = @UnitPriceName\r\n"
            + "WHERE\r\n"
            + "	[ServiceID] = @ServiceID";
            this.ExecuteCommand(sql);
            #endregion

            #region ServiceAttrib1_SP

            // Unlike the customer contact deletes, this one removes a single attribute row by its
            // own key.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib1Delete] (\r\n"
            + "	@ServiceAttrib1ID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DELETE FROM\r\n"
            + "	[ServiceAttrib1]\r\n"
            + "WHERE\r\n"
            + "	[ServiceAttrib1ID] = @ServiceAttrib1ID";
            this.ExecuteCommand(sql);


            // ServiceID is inserted as given. Nothing in this method checks that a Services row
            // with that ID exists. The new key is generated in the procedure and returned as
            // ServiceAttrib1ID.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib1Insert] (\r\n"
            + "	@ServiceID uniqueidentifier,\r\n"
            + "	@ServiceAttrib1Code nvarchar(10),\r\n"
            + "	@ServiceAttrib1Title nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DECLARE @ServiceAttrib1ID uniqueidentifier\r\n"
            + "SET @ServiceAttrib1ID = NEWID()\r\n"
            + "INSERT INTO [ServiceAttrib1] (\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceAttrib1ID],\r\n"
            + "	[ServiceAttrib1Code],\r\n"
            + "	[ServiceAttrib1Title]\r\n"
            + ") VALUES (\r\n"
            + "	@ServiceID,\r\n"
            + "	@ServiceAttrib1ID,\r\n"
            + "	@ServiceAttrib1Code,\r\n"
            + "	@ServiceAttrib1Title\r\n"
            + ")\r\n"
            + "SELECT @ServiceAttrib1ID AS ServiceAttrib1ID";
            this.ExecuteCommand(sql);


            // Returns one ServiceAttrib1 row by key, with its ServiceID, code and title.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib1Select] (\r\n"
            + "	@ServiceAttrib1ID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceAttrib1ID],\r\n"
            + "	[ServiceAttrib1Code],\r\n"
            + "	[ServiceAttrib1Title]\r\n"
            + "FROM\r\n"
            + "	[ServiceAttrib1]\r\n"
            + "WHERE\r\n"
            + "	[ServiceAttrib1ID] = @ServiceAttrib1ID";
            this.ExecuteCommand(sql);

            // Lists one service's first-attribute values ordered by code as text, for example 'A2'
            // before 'B1'.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib1SelectAll]\r\n"
            + "(\r\n"
            + "	@ServiceID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceAttrib1ID],\r\n"
            + "	[ServiceAttrib1Code],\r\n"
            + "	[ServiceAttrib1Title]\r\n"
            + "FROM\r\n"
            + "	[ServiceAttrib1]\r\n"
            + "WHERE [ServiceID] = @ServiceID\r\n"
            + "ORDER BY [ServiceAttrib1Code]";
            this.ExecuteCommand(sql);

            // Changes only the code and title. ServiceID is not a parameter, so a value cannot be
            // moved to another service this way.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib1Update] (\r\n"
            + "	@ServiceAttrib1ID uniqueidentifier,\r\n"
            + "	@ServiceAttrib1Code nvarchar(10),\r\n"
            + "	@ServiceAttrib1Title nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "UPDATE\r\n"
            + "	[ServiceAttrib1]\r\n"
            + "SET\r\n"
            + "	[ServiceAttrib1Code] = @ServiceAttrib1Code,\r\n"
            + "	[ServiceAttrib1Title] = @ServiceAttrib1Title\r\n"
            + "WHERE\r\n"
            + "	[ServiceAttrib1ID] = @ServiceAttrib1ID";
            this.ExecuteCommand(sql);

            #endregion

            #region ServiceAttrib2_SP

            // Removes one ServiceAttrib2 row by its key.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib2Delete] (\r\n"
            + "	@ServiceAttrib2ID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DELETE FROM\r\n"
            + "	[ServiceAttrib2]\r\n"
            + "WHERE\r\n"
            + "	[ServiceAttrib2ID] = @ServiceAttrib2ID";
            this.ExecuteCommand(sql);


            // Inserts a value for the service's second attribute under a freshly generated key and
            // returns that key.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib2Insert] (\r\n"
            + "	@ServiceID uniqueidentifier,\r\n"
            + "	@ServiceAttrib2Code nvarchar(10),\r\n"
            + "	@ServiceAttrib2Title nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DECLARE @ServiceAttrib2ID uniqueidentifier\r\n"
            + "SET @ServiceAttrib2ID = NEWID()\r\n"
            + "INSERT INTO [ServiceAttrib2] (\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceAttrib2ID],\r\n"
            + "	[ServiceAttrib2Code],\r\n"
            + "	[ServiceAttrib2Title]\r\n"
            + ") VALUES (\r\n"
            + "	@ServiceID,\r\n"
            + "	@ServiceAttrib2ID,\r\n"
            + "	@ServiceAttrib2Code,\r\n"
            + "	@ServiceAttrib2Title\r\n"
            + ")\r\n"
            + "SELECT @ServiceAttrib2ID AS ServiceAttrib2ID";
            this.ExecuteCommand(sql);


            // Returns one ServiceAttrib2 row by key, or no rows if the key is unknown.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib2Select] (\r\n"
            + "	@ServiceAttrib2ID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceAttrib2ID],\r\n"
            + "	[ServiceAttrib2Code],\r\n"
            + "	[ServiceAttrib2Title]\r\n"
            + "FROM\r\n"
            + "	[ServiceAttrib2]\r\n"
            + "WHERE\r\n"
            + "	[ServiceAttrib2ID] = @ServiceAttrib2ID";
            this.ExecuteCommand(sql);

            // Lists one service's second-attribute values ordered by code.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib2SelectAll]\r\n"
            + "(\r\n"
            + "	@ServiceID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceAttrib2ID],\r\n"
            + "	[ServiceAttrib2Code],\r\n"
            + "	[ServiceAttrib2Title]\r\n"
            + "FROM\r\n"
            + "	[ServiceAttrib2]\r\n"
            + "WHERE [ServiceID] = @ServiceID\r\n"
            + "ORDER BY [ServiceAttrib2Code]";
            this.ExecuteCommand(sql);

            // Updates code and title only. The owning service stays fixed.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib2Update] (\r\n"
            + "	@ServiceAttrib2ID uniqueidentifier,\r\n"
            + "	@ServiceAttrib2Code nvarchar(10),\r\n"
            + "	@ServiceAttrib2Title nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "UPDATE\r\n"
            + "	[ServiceAttrib2]\r\n"
            + "SET\r\n"
            + "	[ServiceAttrib2Code] = @ServiceAttrib2Code,\r\n"
            + "	[ServiceAttrib2Title] = @ServiceAttrib2Title\r\n"
            + "WHERE\r\n"
            + "	[ServiceAttrib2ID] = @ServiceAttrib2ID";
            this.ExecuteCommand(sql);

            #endregion

            #region ServiceAttrib3_SP

            // Removes one ServiceAttrib3 row by its key.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib3Delete] (\r\n"
            + "	@ServiceAttrib3ID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DELETE FROM\r\n"
            + "	[ServiceAttrib3]\r\n"
            + "WHERE\r\n"
            + "	[ServiceAttrib3ID] = @ServiceAttrib3ID";
            this.ExecuteCommand(sql);


            // Inserts a third-attribute value and returns its generated key as ServiceAttrib3ID.
            // Code and title must both be non-null.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib3Insert] (\r\n"
            + "	@ServiceID uniqueidentifier,\r\n"
            + "	@ServiceAttrib3Code nvarchar(10),\r\n"
            + "	@ServiceAttrib3Title nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DECLARE @ServiceAttrib3ID uniqueidentifier\r\n"
            + "SET @ServiceAttrib3ID = NEWID()\r\n"
            + "INSERT INTO [ServiceAttrib3] (\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceAttrib3ID],\r\n"
            + "	[ServiceAttrib3Code],\r\n"
            + "	[ServiceAttrib3Title]\r\n"
            + ") VALUES (\r\n"
            + "	@ServiceID,\r\n"
            + "	@ServiceAttrib3ID,\r\n"
            + "	@ServiceAttrib3Code,\r\n"
            + "	@ServiceAttrib3Title\r\n"
            + ")\r\n"
            + "SELECT @ServiceAttrib3ID AS ServiceAttrib3ID";
            this.ExecuteCommand(sql);


            // Returns one ServiceAttrib3 row by key.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib3Select] (\r\n"
            + "	@ServiceAttrib3ID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceAttrib3ID],\r\n"
            + "	[ServiceAttrib3Code],\r\n"
            + "	[ServiceAttrib3Title]\r\n"
            + "FROM\r\n"
            + "	[ServiceAttrib3]\r\n"
            + "WHERE\r\n"
            + "	[ServiceAttrib3ID] = @ServiceAttrib3ID";
            this.ExecuteCommand(sql);

            // Lists one service's third-attribute values ordered by code.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib3SelectAll]\r\n"
            + "(\r\n"
            + "	@ServiceID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceAttrib3ID],\r\n"
            + "	[ServiceAttrib3Code],\r\n"
            + "	[ServiceAttrib3Title]\r\n"
            + "FROM\r\n"
            + "	[ServiceAttrib3]\r\n"
            + "WHERE [ServiceID] = @ServiceID\r\n"
            + "ORDER BY [ServiceAttrib3Code]";
            this.ExecuteCommand(sql);

            // Updates code and title of one third-attribute row. The service link is not changed.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib3Update] (\r\n"
            + "	@ServiceAttrib3ID uniqueidentifier,\r\n"
            + "	@ServiceAttrib3Code nvarchar(10),\r\n"
            + "	@ServiceAttrib3Title nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "UPDATE\r\n"
            + "	[ServiceAttrib3]\r\n"
            + "SET\r\n"
            + "	[ServiceAttrib3Code] = @ServiceAttrib3Code,\r\n"
            + "	[ServiceAttrib3Title] = @ServiceAttrib3Title\r\n"
            + "WHERE\r\n"
            + "	[ServiceAttrib3ID] = @ServiceAttrib3ID";
            this.ExecuteCommand(sql);

            #endregion

            #region ServiceAttrib4_SP

            // Removes one ServiceAttrib4 row by its key.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib4Delete] (\r\n"
            + "	@ServiceAttrib4ID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DELETE FROM\r\n"
            + "	[ServiceAttrib4]\r\n"
            + "WHERE\r\n"
            + "	[ServiceAttrib4ID] = @ServiceAttrib4ID";
            this.ExecuteCommand(sql);


            // Inserts a fourth-attribute value and returns its generated key as ServiceAttrib4ID.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib4Insert] (\r\n"
            + "	@ServiceID uniqueidentifier,\r\n"
            + "	@ServiceAttrib4Code nvarchar(10),\r\n"
            + "	@ServiceAttrib4Title nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "DECLARE @ServiceAttrib4ID uniqueidentifier\r\n"
            + "SET @ServiceAttrib4ID = NEWID()\r\n"
            + "INSERT INTO [ServiceAttrib4] (\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceAttrib4ID],\r\n"
            + "	[ServiceAttrib4Code],\r\n"
            + "	[ServiceAttrib4Title]\r\n"
            + ") VALUES (\r\n"
            + "	@ServiceID,\r\n"
            + "	@ServiceAttrib4ID,\r\n"
            + "	@ServiceAttrib4Code,\r\n"
            + "	@ServiceAttrib4Title\r\n"
            + ")\r\n"
            + "SELECT @ServiceAttrib4ID AS ServiceAttrib4ID";
            this.ExecuteCommand(sql);


            // Returns one ServiceAttrib4 row by key.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib4Select] (\r\n"
            + "	@ServiceAttrib4ID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceAttrib4ID],\r\n"
            + "	[ServiceAttrib4Code],\r\n"
            + "	[ServiceAttrib4Title]\r\n"
            + "FROM\r\n"
            + "	[ServiceAttrib4]\r\n"
            + "WHERE\r\n"
            + "	[ServiceAttrib4ID] = @ServiceAttrib4ID";
            this.ExecuteCommand(sql);

            // Lists one service's fourth-attribute values ordered by code.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib4SelectAll]\r\n"
            + "(\r\n"
            + "	@ServiceID uniqueidentifier\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "SELECT\r\n"
            + "	[ServiceID],\r\n"
            + "	[ServiceAttrib4ID],\r\n"
            + "	[ServiceAttrib4Code],\r\n"
            + "	[ServiceAttrib4Title]\r\n"
            + "FROM\r\n"
            + "	[ServiceAttrib4]\r\n"
            + "WHERE [ServiceID] = @ServiceID\r\n"
            + "ORDER BY [ServiceAttrib4Code]";
            this.ExecuteCommand(sql);

            // Last step of the method: updates code and title of one fourth-attribute row, leaving
            // ServiceID as it was.
            sql =
            "CREATE PROCEDURE [dbo].[usp_ServiceAttrib4Update] (\r\n"
            + "	@ServiceAttrib4ID uniqueidentifier,\r\n"
            + "	@ServiceAttrib4Code nvarchar(10),\r\n"
            + "	@ServiceAttrib4Title nvarchar(50)\r\n"
            + ")\r\n"
            + "AS\r\n"
            + "SET NOCOUNT ON\r\n"
            + "UPDATE\r\n"
            + "	[ServiceAttrib4]\r\n"
            + "SET\r\n"
            + "	[ServiceAttrib4Code] = @ServiceAttrib4Code,\r\n"
            + "	[ServiceAttrib4Title] = @ServiceAttrib4Title\r\n"
            + "WHERE\r\n"
            + "	[ServiceAttrib4ID] = @ServiceAttrib4ID";
            this.ExecuteCommand(sql);

            #endregion
            #endregion
        }
    }
}
