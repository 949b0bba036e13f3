/*
 * Builds the VOIP part of the SQL Server schema by sending a fixed sequence of SQL batches, one at
 * a time, through ExecuteCommand. It creates tables for users, the company, customer addresses,
 * mobiles and phones, a call log, and services with four attribute tables. It gives the GUID keys
 * newid() defaults, seeds one user row and one company row, and defines stored procedures that
 * read and write the company, customer contact and service tables. Each batch is assembled in the
 * shared local cmdText and run before cmdText is reassigned, so statements execute in the order
 * written.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    /// <summary>
    /// تصحیح ساختار جداول پایگاه داده
    /// </summary>
    public partial class FixTables
    {
        #region Public Method
        /// <summary>
        ///  ایجاد جداول و رویه‌های ذخیره شده سامانه VOIP
        /// </summary>
        public void Voip()
        {
            //UsersTable
            string cmdText =
                "CREATE TABLE [dbo].[Users](\r\n" +
                "\t[UserId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[uName] [nvarchar](150) NOT NULL,\r\n" +
                "\t[UserName] [nvarchar](50) NOT NULL,\r\n" +
                "\t[Password] [nvarchar](50) NOT NULL,\r\n" +
                "\t[UserImage] [image] NULL,\r\n" +
                "\t[ServiceManID] [uniqueidentifier] NULL,\r\n" +
                "\t[CsUserName] [nvarchar](50) NULL,\r\n" +
                "\t[CsPassword] [nvarchar](50) NULL,\r\n" +
                " CONSTRAINT [PK_User] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[UserId] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            // Creates Users with UserId as the clustered primary key. uName, UserName and Password
            // are NOT NULL, so every insert must supply them; the other columns may be left out.
            // TEXTIMAGE_ON places the storage of the image column UserImage on the PRIMARY
            // filegroup. The CREATE has no existence check, so this method assumes none of the
            // objects it creates exist yet.
            this.ExecuteCommand(cmdText);
            // A DEFAULT constraint can only be added once the table exists, so this batch must
            // follow the CREATE TABLE. With the default in place, an insert that leaves out UserId
            // gets a fresh GUID from newid() instead of failing the NOT NULL rule.
            cmdText = "ALTER TABLE [dbo].[Users] ADD  CONSTRAINT [DF_User_UserId]  DEFAULT (newid()) FOR [UserId]";
            this.ExecuteCommand(cmdText);
            // Seeds one user with a fixed UserId, a Persian display name, the login 'admin' and a
            // stored Password value. UserId is given explicitly, so the newid() default from the
            // previous batch is not used for this row. UserImage, ServiceManID, CsUserName and
            // CsPassword are not listed and become NULL, which their nullable definitions allow.
            cmdText = "INSERT INTO Users (UserId, uName, UserName, [Password]) VALUES ('12345678-1234-4321-9876-ABCD98765432', N'مدیر سیستم', 'admin', '=p¥Üĕ')";
            this.ExecuteCommand(cmdText);
            

            //CompanyTable
            cmdText =
                "CREATE TABLE [dbo].[Company](\r\n" +
                "\t[CompanyId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[CompanyName] [nvarchar](150) NOT NULL,\r\n" +
                "\t[Phone] [nvarchar](50) NULL,\r\n" +
                "\t[Fax] [nvarchar](50) NULL,\r\n" +
                "\t[Manager] [nvarchar](100) NULL,\r\n" +
                "\t[Address] [nvarchar](250) NULL,\r\n" +
                "\t[Logo] [image] NULL,\r\n" +
                "\t[CompDesc] [nvarchar](500) NULL,\r\n" +
                "\t[QuantityDecimal] [int] NOT NULL,\r\n" +
                "\t[ServerIP] [nvarchar](50) NULL,\r\n" +
                "\t[PortNo] [nvarchar](10) NULL,\r\n" +
                "\t[UserName] [nvarchar](50) NULL,\r\n" +
                "\t[Password] [nvarchar](50) NULL,\r\n" +
                " CONSTRAINT [PK_Company] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[CompanyId] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            // Creates Company, keyed by CompanyId. Apart from the key, only CompanyName and
            // QuantityDecimal are NOT NULL. PortNo is nvarchar(10), so a port is stored and
            // compared as text rather than as a number. Logo is an image column, which is why
            // TEXTIMAGE_ON appears again.
            this.ExecuteCommand(cmdText);
            // Two ALTER TABLE statements are sent as one batch, separated by a line break, which
            // SQL Server accepts for ALTER TABLE. The ((0)) default lets an insert that omits
            // QuantityDecimal store 0 instead of breaking its NOT NULL rule.
            cmdText = "ALTER TABLE [dbo].[Company] ADD  CONSTRAINT [DF_Company_CompanyId]  DEFAULT (newid()) FOR [CompanyId]\r\n" +
                      "ALTER TABLE [dbo].[Company] ADD  CONSTRAINT [DF_Company_QuantityDecimal]  DEFAULT ((0)) FOR [QuantityDecimal]";
            this.ExecuteCommand(cmdText);
            // Seeds one company row with a fixed CompanyId and Persian text values. CompDesc and
            // Password are empty strings, QuantityDecimal is 0, PortNo is the text '5038' and
            // UserName is 'admin'. Logo is not in the column list, so it starts as NULL until
            // usp_CompanyUpdateLogo sets it.
            cmdText = "INSERT INTO [Company]([CompanyId],[CompanyName],[Phone],[Fax],[Manager],[Address],[CompDesc],[QuantityDecimal],[ServerIP],[PortNo],[UserName],[Password])\r\n" +
                      "VALUES ('86DE1FBC-4683-4657-8539-16EB227FDF13', N'نام شرکت', N'تلفن', N'فکس', N'مدیر شرکت', N'تهران', N'', 0, 'VOIP IP ADDRESS', '5038', 'admin', '')";
            this.ExecuteCommand(cmdText);
            // CREATE PROCEDURE must be the first statement in its batch, which is why each
            // procedure is built and sent through its own ExecuteCommand call rather than joined
            // to others. This one returns every column of every Company row, Logo included. SET
            // NOCOUNT ON stops the rows-affected messages from being sent alongside the result.
            cmdText = "CREATE PROCEDURE [dbo].[usp_CompanySelect] AS\r\n" +
                      "SET NOCOUNT ON\r\n" +
                      "SELECT * FROM [Company]";
            this.ExecuteCommand(cmdText);
            // The body is identical to usp_CompanySelect. The two are separate objects, so a later
            // change to one does not carry over to the other.
            cmdText = "CREATE PROCEDURE [dbo].[usp_CompanySelectForPrint] AS\r\n" +
                      "SET NOCOUNT ON\r\n" +
                      "SELECT * FROM [Company]";
            this.ExecuteCommand(cmdText);
            // Overwrites every Company column except CompanyId and Logo on the row whose CompanyId
            // matches. Callers must send all twelve values, because a parameter left NULL writes
            // NULL, and that fails for CompanyName and QuantityDecimal. An unknown @CompanyId
            // matches no row, updates nothing and raises no error.
            cmdText = "CREATE PROCEDURE [dbo].[usp_CompanyUpdate] (\r\n" +
                      "\t@CompanyId uniqueidentifier,\r\n" +
                      "\t@CompanyName nvarchar(150),\r\n" +
                      "\t@Phone nvarchar(50),\r\n" +
                      "\t@Fax nvarchar(50),\r\n" +
                      "\t@Manager nvarchar(100),\r\n" +
                      "\t@Address nvarchar(250),\r\n" +
                      "\t@CompDesc nvarchar(500),\r\n" +
                      "\t@QuantityDecimal int,\r\n" +
                      "\t@ServerIP nvarchar(50),\r\n" +
                      "\t@PortNo nvarchar(10),\r\n" +
                      "\t@UserName nvarchar(50),\r\n" +
                      "\t@Password nvarchar(50)\r\n" +
                      ")\r\n" +
                      "AS\r\n" +
                      "SET NOCOUNT ON\r\n" +
                      "UPDATE\r\n" +
                      "\t[Company]\r\n" +
                      "SET\r\n" +
                      "\t[CompanyName] = @CompanyName,\r\n" +
                      "\t[Phone] = @Phone,\r\n" +
                      "\t[Fax] = @Fax,\r\n" +
                      "\t[Manager] = @Manager,\r\n" +
                      "\t[Address] = @Address,\r\n" +
                      "\t[CompDesc] = @CompDesc,\r\n" +
                      "\t[QuantityDecimal] = @QuantityDecimal,\r\n" +
                      "\t[ServerIP] = @ServerIP,\r\n" +
                      "\t[PortNo] = @PortNo,\r\n" +
                      "\t[UserName] = @UserName,\r\n" +
                      "\t[Password] = @Password\r\n" +
                      "WHERE\r\n" +
                      "\t[CompanyId] = @CompanyId";
            this.ExecuteCommand(cmdText);
            // Logo is written only by this procedure, so usp_CompanyUpdate callers never have to
            // send image bytes. Passing NULL for @Logo clears the stored logo. Like the full
            // update, an unknown id changes zero rows.
            cmdText = "CREATE PROCEDURE [dbo].[usp_CompanyUpdateLogo] (\r\n" +
                      "\t@CompanyId uniqueidentifier,\r\n" +
                      "\t@Logo Image\r\n" +
                      ")\r\n" +
                      "AS\r\n" +
                      "SET NOCOUNT ON\r\n" +
                      "UPDATE\r\n" +
                      "\t[Company]\r\n" +
                      "SET\r\n" +
                      "\t[Logo] = @Logo\r\n" +
                      "WHERE\r\n" +
                      "\t[CompanyId] = @CompanyId";
            this.ExecuteCommand(cmdText);

            // Holds any number of collect addresses per customer, each row with its own GUID key.
            // CustomerID is NOT NULL, but these statements declare no FOREIGN KEY on it.
            // CollectAddress is nullable here, unlike CollectMobile and CollectPhone in the next
            // two tables.
            cmdText =
                "CREATE TABLE [dbo].[CustomerCollectAddress](\r\n" +
                "\t[CustomerCollectAddressID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[CustomerID] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[CollectAddress] [nvarchar](250) NULL,\r\n" +
                " CONSTRAINT [PK_CustomerCollectAddress] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[CustomerCollectAddressID] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            // Has the same layout as CustomerCollectAddress, with a required nvarchar(50)
            // CollectMobile value per row.
            cmdText =
                "CREATE TABLE [dbo].[CustomerCollectMobile](\r\n" +
                "\t[CustomerCollectMobileID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[CustomerID] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[CollectMobile] [nvarchar](50) NOT NULL,\r\n" +
                " CONSTRAINT [PK_CustomerCollectMobile] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[CustomerCollectMobileID] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            // Has the same layout again, with a required nvarchar(50) CollectPhone value per row.
            cmdText =
                "CREATE TABLE [dbo].[CustomerCollectPhone](\r\n" +
                "\t[CustomerCollectPhoneID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[CustomerID] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[CollectPhone] [nvarchar](50) NOT NULL,\r\n" +
                " CONSTRAINT [PK_CustomerCollectPhone] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[CustomerCollectPhoneID] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            cmdText =
                "ALTER TABLE [dbo].[CustomerCollectAddress] ADD  CONSTRAINT [DF_CCA_CustomerCollectAddressID]  DEFAULT (newid()) FOR [CustomerCollectAddressID]\r\n" +
                "ALTER TABLE [dbo].[CustomerCollectMobile] ADD  CONSTRAINT [DF_CCM_CustomerCollectMobileID]  DEFAULT (newid()) FOR [CustomerCollectMobileID]\r\n" +
                "ALTER TABLE [dbo].[CustomerCollectPhone] ADD  CONSTRAINT [DF_CCP_CustomerCollectPhoneID]  DEFAULT (newid()) FOR [CustomerCollectPhoneID]";
            // Adds newid() defaults for all three contact tables in one batch. The Insert
            // procedures below generate their own NEWID(), so these defaults take effect only for
            // inserts that leave the key column out.
            this.ExecuteCommand(cmdText);

            // Deletes by CustomerID, not by row key, so one call removes every address of that
            // customer. For example, a customer with three addresses is left with none.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectAddressDelete] (\r\n" +
                "\t@CustomerID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[CustomerCollectAddress]\r\n" +
                "WHERE\r\n" +
                "\t[CustomerID] = @CustomerID";
            this.ExecuteCommand(cmdText);
            // The new key is generated into a variable first so the same value can be inserted and
            // then returned. The closing SELECT yields one row with one column,
            // CustomerCollectAddressID, which the caller can read as a scalar to learn the id of
            // the row it just added.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectAddressInsert] (\r\n" +
                "\t@CustomerID uniqueidentifier,\r\n" +
                "\t@CollectAddress nvarchar(250)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @CustomerCollectAddressID uniqueidentifier\r\n" +
                "SET @CustomerCollectAddressID = NEWID()\r\n" +
                "INSERT INTO [CustomerCollectAddress] (\r\n" +
                "\t[CustomerCollectAddressID],\r\n" +
                "\t[CustomerID],\r\n" +
                "\t[CollectAddress]\r\n" +
                ") VALUES (\r\n" +
                "\t@CustomerCollectAddressID,\r\n" +
                "\t@CustomerID,\r\n" +
                "\t@CollectAddress\r\n" +
                ")\r\n" +
                "SELECT @CustomerCollectAddressID AS CustomerCollectAddressID";
            this.ExecuteCommand(cmdText);
            // Looks a row up by its primary key, so the result has zero or one row.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectAddressSelect] (\r\n" +
                "\t@CustomerCollectAddressID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[CustomerCollectAddressID],\r\n" +
                "\t[CustomerID],\r\n" +
                "\t[CollectAddress]\r\n" +
                "FROM\r\n" +
                "\t[CustomerCollectAddress]\r\n" +
                "WHERE\r\n" +
                "\t[CustomerCollectAddressID] = @CustomerCollectAddressID";
            this.ExecuteCommand(cmdText);
            // Returns all addresses of one customer. There is no ORDER BY, so the row order is not
            // guaranteed and may differ between calls. An unknown customer returns an empty
            // result, not an error.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectAddressSelectAll]\r\n" +
                "(\r\n" +
                "\t@CustomerID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[CustomerCollectAddressID],\r\n" +
                "\t[CustomerID],\r\n" +
                "\t[CollectAddress]\r\n" +
                "FROM\r\n" +
                "\t[CustomerCollectAddress]\r\n" +
                "WHERE [CustomerID] = @CustomerID";
            this.ExecuteCommand(cmdText);
            // Sets CustomerID as well as the address, so an update can move an address to another
            // customer. The caller must pass the current CustomerID to keep the row where it is.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectAddressUpdate] (\r\n" +
                "\t@CustomerCollectAddressID uniqueidentifier,\r\n" +
                "\t@CustomerID uniqueidentifier,\r\n" +
                "\t@CollectAddress nvarchar(250)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "\t[CustomerCollectAddress]\r\n" +
                "SET\r\n" +
                "\t[CustomerID] = @CustomerID,\r\n" +
                "\t[CollectAddress] = @CollectAddress\r\n" +
                "WHERE\r\n" +
                "\t[CustomerCollectAddressID] = @CustomerCollectAddressID";
            this.ExecuteCommand(cmdText);

            // Mirrors the address delete: every mobile row of the customer is removed in one call.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectMobileDelete] (\r\n" +
                "\t@CustomerID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[CustomerCollectMobile]\r\n" +
                "WHERE\r\n" +
                "\t[CustomerID] = @CustomerID";
            this.ExecuteCommand(cmdText);
            // Generates the key, inserts the row and returns the new CustomerCollectMobileID as a
            // single-value result. @CollectMobile must be non-null because the column is NOT NULL.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectMobileInsert] (\r\n" +
                "\t@CustomerID uniqueidentifier,\r\n" +
                "\t@CollectMobile nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @CustomerCollectMobileID uniqueidentifier\r\n" +
                "SET @CustomerCollectMobileID = NEWID()\r\n" +
                "INSERT INTO [CustomerCollectMobile] (\r\n" +
                "\t[CustomerCollectMobileID],\r\n" +
                "\t[CustomerID],\r\n" +
                "\t[CollectMobile]\r\n" +
                ") VALUES (\r\n" +
                "\t@CustomerCollectMobileID,\r\n" +
                "\t@CustomerID,\r\n" +
                "\t@CollectMobile\r\n" +
                ")\r\n" +
                "SELECT @CustomerCollectMobileID AS CustomerCollectMobileID";
            this.ExecuteCommand(cmdText);
            // Key lookup returning zero or one mobile row.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectMobileSelect] (\r\n" +
                "\t@CustomerCollectMobileID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[CustomerCollectMobileID],\r\n" +
                "\t[CustomerID],\r\n" +
                "\t[CollectMobile]\r\n" +
                "FROM\r\n" +
                "\t[CustomerCollectMobile]\r\n" +
                "WHERE\r\n" +
                "\t[CustomerCollectMobileID] = @CustomerCollectMobileID";
            this.ExecuteCommand(cmdText);
            // Returns all mobiles of one customer, in no guaranteed order.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectMobileSelectAll]\r\n" +
                "(\r\n" +
                "\t@CustomerID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[CustomerCollectMobileID],\r\n" +
                "\t[CustomerID],\r\n" +
                "\t[CollectMobile]\r\n" +
                "FROM\r\n" +
                "\t[CustomerCollectMobile]\r\n" +
                "WHERE [CustomerID] = @CustomerID";
            this.ExecuteCommand(cmdText);
            // Like the address update, this also rewrites CustomerID, so passing a different
            // customer moves the row.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectMobileUpdate] (\r\n" +
                "\t@CustomerCollectMobileID uniqueidentifier,\r\n" +
                "\t@CustomerID uniqueidentifier,\r\n" +
                "\t@CollectMobile nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "\t[CustomerCollectMobile]\r\n" +
                "SET\r\n" +
                "\t[CustomerID] = @CustomerID,\r\n" +
                "\t[CollectMobile] = @CollectMobile\r\n" +
                "WHERE\r\n" +
                "\t[CustomerCollectMobileID] = @CustomerCollectMobileID";
            this.ExecuteCommand(cmdText);

            // Mirrors the other two contact deletes: every phone row of the customer is removed in
            // one call.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectPhoneDelete] (\r\n" +
                "\t@CustomerID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[CustomerCollectPhone]\r\n" +
                "WHERE\r\n" +
                "\t[CustomerID] = @CustomerID";
            this.ExecuteCommand(cmdText);
            // Generates the key, inserts the row and returns the new CustomerCollectPhoneID.
            // @CollectPhone must be non-null because the column is NOT NULL.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectPhoneInsert] (\r\n" +
                "\t@CustomerID uniqueidentifier,\r\n" +
                "\t@CollectPhone nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @CustomerCollectPhoneID uniqueidentifier\r\n" +
                "SET @CustomerCollectPhoneID = NEWID()\r\n" +
                "INSERT INTO [CustomerCollectPhone] (\r\n" +
                "\t[CustomerCollectPhoneID],\r\n" +
                "\t[CustomerID],\r\n" +
                "\t[CollectPhone]\r\n" +
                ") VALUES (\r\n" +
                "\t@CustomerCollectPhoneID,\r\n" +
                "\t@CustomerID,\r\n" +
                "\t@CollectPhone\r\n" +
                ")\r\n" +
                "SELECT @CustomerCollectPhoneID AS CustomerCollectPhoneID";
            this.ExecuteCommand(cmdText);
            // Key lookup returning zero or one phone row.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectPhoneSelect] (\r\n" +
                "\t@CustomerCollectPhoneID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[CustomerCollectPhoneID],\r\n" +
                "\t[CustomerID],\r\n" +
                "\t[CollectPhone]\r\n" +
                "FROM\r\n" +
                "\t[CustomerCollectPhone]\r\n" +
                "WHERE\r\n" +
                "\t[CustomerCollectPhoneID] = @CustomerCollectPhoneID";
            this.ExecuteCommand(cmdText);
            // Returns all phones of one customer, in no guaranteed order.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectPhoneSelectAll]\r\n" +
                "(\r\n" +
                "\t@CustomerID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[CustomerCollectPhoneID],\r\n" +
                "\t[CustomerID],\r\n" +
                "\t[CollectPhone]\r\n" +
                "FROM\r\n" +
                "\t[CustomerCollectPhone]\r\n" +
                "WHERE [CustomerID] = @CustomerID";
            this.ExecuteCommand(cmdText);
            // Rewrites both CustomerID and CollectPhone on the matching row. An unknown id changes
            // nothing.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_CustomerCollectPhoneUpdate] (\r\n" +
                "\t@CustomerCollectPhoneID uniqueidentifier,\r\n" +
                "\t@CustomerID uniqueidentifier,\r\n" +
                "\t@CollectPhone nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "\t[CustomerCollectPhone]\r\n" +
                "SET\r\n" +
                "\t[CustomerID] = @CustomerID,\r\n" +
                "\t[CollectPhone] = @CollectPhone\r\n" +
                "WHERE\r\n" +
                "\t[CustomerCollectPhoneID] = @CustomerCollectPhoneID";
            this.ExecuteCommand(cmdText);
            
            // VoipLogID is IDENTITY(1,1), so the server numbers rows 1, 2, 3 and so on, which is
            // why this table gets no newid() default. Every other column is NOT NULL, so a log
            // insert must supply UniqueID, CustomerID, both numbers, BeginDate, EndDate and
            // UserID. The text columns hold at most 20 characters each. This method creates no
            // procedures for this table.
            cmdText = 
                "CREATE TABLE [dbo].[VoipLog](\r\n" +
                "\t[VoipLogID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "\t[UniqueID] [nvarchar](20) NOT NULL,\r\n" +
                "\t[CustomerID] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[CallerIDNum] [nvarchar](20) NOT NULL,\r\n" +
                "\t[ConnectedNum] [nvarchar](20) NOT NULL,\r\n" +
                "\t[BeginDate] [datetime] NOT NULL,\r\n" +
                "\t[EndDate] [datetime] NOT NULL,\r\n" +
                "\t[UserID] [uniqueidentifier] NOT NULL,\r\n" +
                " CONSTRAINT [PK_VoipLog] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[VoipLogID] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            this.ExecuteCommand(cmdText);


            // Each ServiceAttrib table stores coded entries that belong to one Services row
            // through ServiceID. The constraint is named PK_Material. Constraint names must be
            // unique within the schema, so a rename has to avoid names already used by the other
            // tables.
            cmdText =
                "CREATE TABLE [dbo].[ServiceAttrib1](\r\n" +
                "\t[ServiceAttrib1ID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[ServiceID] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[ServiceAttrib1Code] [nvarchar](10) NOT NULL,\r\n" +
                "\t[ServiceAttrib1Title] [nvarchar](50) NOT NULL,\r\n" +
                " CONSTRAINT [PK_Material] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[ServiceAttrib1ID] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            // Unlike ServiceAttrib1 and ServiceAttrib4, this key column has no ROWGUIDCOL
            // property. The newid() default added later still fills it when an insert omits it.
            cmdText =
                "CREATE TABLE [dbo].[ServiceAttrib2](\r\n" +
                "\t[ServiceAttrib2ID] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[ServiceID] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[ServiceAttrib2Code] [nvarchar](10) NOT NULL,\r\n" +
                "\t[ServiceAttrib2Title] [nvarchar](50) NOT NULL,\r\n" +
                " CONSTRAINT [PK_CarpetForm] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[ServiceAttrib2ID] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            // Has the same shape as ServiceAttrib2, also without ROWGUIDCOL, with its own
            // constraint name PK_ServiceAttrib3.
            cmdText =
                "CREATE TABLE [dbo].[ServiceAttrib3](\r\n" +
                "\t[ServiceAttrib3ID] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[ServiceID] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[ServiceAttrib3Code] [nvarchar](10) NOT NULL,\r\n" +
                "\t[ServiceAttrib3Title] [nvarchar](50) NOT NULL,\r\n" +
                " CONSTRAINT [PK_ServiceAttrib3] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[ServiceAttrib3ID] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            // Has the same shape as ServiceAttrib1, with ROWGUIDCOL, and is keyed under the
            // constraint name PK_CarpetColor.
            cmdText =
                "CREATE TABLE [dbo].[ServiceAttrib4](\r\n" +
                "\t[ServiceAttrib4ID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[ServiceID] [uniqueidentifier] NOT NULL,\r\n" +
                "\t[ServiceAttrib4Code] [nvarchar](10) NOT NULL,\r\n" +
                "\t[ServiceAttrib4Title] [nvarchar](50) NOT NULL,\r\n" +
                " CONSTRAINT [PK_CarpetColor] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[ServiceAttrib4ID] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            // Every column of Services is NOT NULL, so an insert or update needs a value, possibly
            // empty, for the code, the name, Vahed, the four AttribName columns, QtyName and
            // UnitPriceName. ServiceCode is limited to 10 characters.
            cmdText =
                "CREATE TABLE [dbo].[Services](\r\n" +
                "\t[ServiceID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "\t[ServiceCode] [nvarchar](10) NOT NULL,\r\n" +
                "\t[ServiceName] [nvarchar](100) NOT NULL,\r\n" +
                "\t[Vahed] [nvarchar](50) NOT NULL,\r\n" +
                "\t[AttribName1] [nvarchar](50) NOT NULL,\r\n" +
                "\t[AttribName2] [nvarchar](50) NOT NULL,\r\n" +
                "\t[AttribName3] [nvarchar](50) NOT NULL,\r\n" +
                "\t[AttribName4] [nvarchar](50) NOT NULL,\r\n" +
                "\t[QtyName] [nvarchar](50) NOT NULL,\r\n" +
                "\t[UnitPriceName] [nvarchar](50) NOT NULL,\r\n" +
                " CONSTRAINT [PK_Services] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "\t[ServiceID] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            this.ExecuteCommand(cmdText);
            // Adds newid() defaults to all five service tables in one batch. This must run after
            // all five CREATE TABLE batches above, because each ALTER names a table that has to
            // exist already.
            cmdText =
                "ALTER TABLE [dbo].[ServiceAttrib1] ADD  CONSTRAINT [DF_ServiceAttrib1_ServiceAttrib1ID]  DEFAULT (newid()) FOR [ServiceAttrib1ID]\r\n" +
                "ALTER TABLE [dbo].[ServiceAttrib2] ADD  CONSTRAINT [DF_ServiceAttrib2_ServiceAttrib2ID]  DEFAULT (newid()) FOR [ServiceAttrib2ID]\r\n" +
                "ALTER TABLE [dbo].[ServiceAttrib3] ADD  CONSTRAINT [DF_ServiceAttrib3_ServiceAttrib3ID]  DEFAULT (newid()) FOR [ServiceAttrib3ID]\r\n" +
                "ALTER TABLE [dbo].[ServiceAttrib4] ADD  CONSTRAINT [DF_ServiceAttrib4_ServiceAttrib4ID]  DEFAULT (newid()) FOR [ServiceAttrib4ID]\r\n" +
                "ALTER TABLE [dbo].[Services] ADD  CONSTRAINT [DF_Service_ServiceId]  DEFAULT (newid()) FOR [ServiceID]";
            this.ExecuteCommand(cmdText);

            // Removes only the Services row. These statements declare no foreign key or cascade,
            // so ServiceAttrib1 to ServiceAttrib4 rows carrying that ServiceID remain in their
            // tables.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServicesDelete] (\r\n" +
                "\t@ServiceID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[Services]\r\n" +
                "WHERE\r\n" +
                "\t[ServiceID] = @ServiceID";
            this.ExecuteCommand(cmdText);
            // Generates the ServiceID, inserts all ten columns and returns the new id as a
            // single-value result named ServiceID. Because every column is NOT NULL, a NULL in any
            // parameter makes the insert fail.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServicesInsert] (\r\n" +
                "\t@ServiceCode nvarchar(10),\r\n" +
                "\t@ServiceName nvarchar(100),\r\n" +
                "\t@Vahed\t\t nvarchar(50),\r\n" +
                "\t@AttribName1 nvarchar(50),\r\n" +
                "\t@AttribName2 nvarchar(50),\r\n" +
                "\t@AttribName3 nvarchar(50),\r\n" +
                "\t@AttribName4 nvarchar(50),\r\n" +
                "\t@QtyName\t nvarchar(50),\r\n" +
                "\t@UnitPriceName nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @ServiceID uniqueidentifier\r\n" +
                "SET @ServiceID = NEWID()\r\n" +
                "INSERT INTO [Services] (\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceCode],\r\n" +
                "\t[ServiceName],\r\n" +
                "\t[Vahed],\r\n" +
                "\t[AttribName1],\r\n" +
                "\t[AttribName2],\r\n" +
                "\t[AttribName3],\r\n" +
                "\t[AttribName4],\r\n" +
                "\t[QtyName],\r\n" +
                "\t[UnitPriceName]\r\n" +
                ") VALUES (\r\n" +
                "\t@ServiceID,\r\n" +
                "\t@ServiceCode,\r\n" +
                "\t@ServiceName,\r\n" +
                "\t@Vahed,\r\n" +
                "\t@AttribName1,\r\n" +
                "\t@AttribName2,\r\n" +
                "\t@AttribName3,\r\n" +
                "\t@AttribName4,\r\n" +
                "\t@QtyName,\r\n" +
                "\t@UnitPriceName\r\n" +
                ")\r\n" +
                "SELECT @ServiceID AS ServiceID";
            this.ExecuteCommand(cmdText);
            // Key lookup returning zero or one service with all its columns.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServicesSelect] (\r\n" +
                "\t@ServiceID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceCode],\r\n" +
                "\t[ServiceName],\r\n" +
                "\t[Vahed],\r\n" +
                "\t[AttribName1],\r\n" +
                "\t[AttribName2],\r\n" +
                "\t[AttribName3],\r\n" +
                "\t[AttribName4],\r\n" +
                "\t[QtyName],\r\n" +
                "\t[UnitPriceName]\r\n" +
                "FROM\r\n" +
                "\t[Services]\r\n" +
                "WHERE\r\n" +
                "\t[ServiceID] = @ServiceID";
            this.ExecuteCommand(cmdText);
            // Takes no parameters and sorts by ServiceCode. ServiceCode is nvarchar, so the sort
            // is textual: codes '10', '2' and '9' come out in that order, not numerically.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServicesSelectAll] AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceCode],\r\n" +
                "\t[ServiceName],\r\n" +
                "\t[Vahed],\r\n" +
                "\t[AttribName1],\r\n" +
                "\t[AttribName2],\r\n" +
                "\t[AttribName3],\r\n" +
                "\t[AttribName4],\r\n" +
                "\t[QtyName],\r\n" +
                "\t[UnitPriceName]\r\n" +
                "FROM\r\n" +
                "\t[Services]\r\n" +
                "ORDER BY [ServiceCode]";
            this.ExecuteCommand(cmdText);
            // Overwrites every Services column except the key on the matching row. The same NOT
            // NULL rules as the insert apply to each parameter.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServicesUpdate] (\r\n" +
                "\t@ServiceID\t uniqueidentifier,\r\n" +
                "\t@ServiceCode nvarchar(10),\r\n" +
                "\t@ServiceName nvarchar(100),\r\n" +
                "\t@Vahed\t\t nvarchar(50),\r\n" +
                "\t@AttribName1 nvarchar(50),\r\n" +
                "\t@AttribName2 nvarchar(50),\r\n" +
                "\t@AttribName3 nvarchar(50),\r\n" +
                "\t@AttribName4 nvarchar(50),\r\n" +
                "\t@QtyName\t nvarchar(50),\r\n" +
                "\t@UnitPriceName nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "\t[Services]\r\n" +
                "SET\r\n" +
                "\t[ServiceCode] = @ServiceCode,\r\n" +
                "\t[ServiceName] = @ServiceName,\r\n" +
                "\t[Vahed] = @Vahed,\r\n" +
                "\t[AttribName1] = @AttribName1,\r\n" +
                "\t[AttribName2] = @AttribName2,\r\n" +
                "\t[AttribName3] = @AttribName3,\r\n" +
                "\t[AttribName4] = @AttribName4,\r\n" +
                "\t[QtyName] = @QtyName,\r\n" +
                "\t[UnitPriceName] = @UnitPriceName\r\n" +
                "WHERE\r\n" +
                "\t[ServiceID] = @ServiceID";
            this.ExecuteCommand(cmdText);

            // Unlike the customer contact deletes, this removes a single attribute row by its own
            // id.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib1Delete] (\r\n" +
                "\t@ServiceAttrib1ID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[ServiceAttrib1]\r\n" +
                "WHERE\r\n" +
                "\t[ServiceAttrib1ID] = @ServiceAttrib1ID";
            this.ExecuteCommand(cmdText);
            // ServiceID is listed before the generated key. The column list only has to match the
            // VALUES list position by position, which it does. The new ServiceAttrib1ID is
            // returned as a single-value result.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib1Insert] (\r\n" +
                "\t@ServiceID uniqueidentifier,\r\n" +
                "\t@ServiceAttrib1Code nvarchar(10),\r\n" +
                "\t@ServiceAttrib1Title nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @ServiceAttrib1ID uniqueidentifier\r\n" +
                "SET @ServiceAttrib1ID = NEWID()\r\n" +
                "INSERT INTO [ServiceAttrib1] (\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceAttrib1ID],\r\n" +
                "\t[ServiceAttrib1Code],\r\n" +
                "\t[ServiceAttrib1Title]\r\n" +
                ") VALUES (\r\n" +
                "\t@ServiceID,\r\n" +
                "\t@ServiceAttrib1ID,\r\n" +
                "\t@ServiceAttrib1Code,\r\n" +
                "\t@ServiceAttrib1Title\r\n" +
                ")\r\n" +
                "SELECT @ServiceAttrib1ID AS ServiceAttrib1ID";
            this.ExecuteCommand(cmdText);
            // Key lookup returning zero or one attribute row.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib1Select] (\r\n" +
                "\t@ServiceAttrib1ID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceAttrib1ID],\r\n" +
                "\t[ServiceAttrib1Code],\r\n" +
                "\t[ServiceAttrib1Title]\r\n" +
                "FROM\r\n" +
                "\t[ServiceAttrib1]\r\n" +
                "WHERE\r\n" +
                "\t[ServiceAttrib1ID] = @ServiceAttrib1ID";
            this.ExecuteCommand(cmdText);
            // Returns one service's attribute entries sorted by code as text, so '10' sorts before
            // '9'. An unknown ServiceID returns no rows.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib1SelectAll]\r\n" +
                "(\r\n" +
                "\t@ServiceID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceAttrib1ID],\r\n" +
                "\t[ServiceAttrib1Code],\r\n" +
                "\t[ServiceAttrib1Title]\r\n" +
                "FROM\r\n" +
                "\t[ServiceAttrib1]\r\n" +
                "WHERE [ServiceID] = @ServiceID\r\n" +
                "ORDER BY [ServiceAttrib1Code]";
            this.ExecuteCommand(cmdText);
            // Changes only the code and title. ServiceID is not in the SET list, so an attribute
            // can never be moved to another service through this procedure, unlike the customer
            // contact updates.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib1Update] (\r\n" +
                "\t@ServiceAttrib1ID uniqueidentifier,\r\n" +
                "\t@ServiceAttrib1Code nvarchar(10),\r\n" +
                "\t@ServiceAttrib1Title nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "\t[ServiceAttrib1]\r\n" +
                "SET\r\n" +
                "\t[ServiceAttrib1Code] = @ServiceAttrib1Code,\r\n" +
                "\t[ServiceAttrib1Title] = @ServiceAttrib1Title\r\n" +
                "WHERE\r\n" +
                "\t[ServiceAttrib1ID] = @ServiceAttrib1ID";
            this.ExecuteCommand(cmdText);

            // Removes one ServiceAttrib2 row by its own id.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib2Delete] (\r\n" +
                "\t@ServiceAttrib2ID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[ServiceAttrib2]\r\n" +
                "WHERE\r\n" +
                "\t[ServiceAttrib2ID] = @ServiceAttrib2ID";
            this.ExecuteCommand(cmdText);
            // Follows the same pattern as usp_ServiceAttrib1Insert: generate the key, insert it,
            // and return it as ServiceAttrib2ID.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib2Insert] (\r\n" +
                "\t@ServiceID uniqueidentifier,\r\n" +
                "\t@ServiceAttrib2Code nvarchar(10),\r\n" +
                "\t@ServiceAttrib2Title nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @ServiceAttrib2ID uniqueidentifier\r\n" +
                "SET @ServiceAttrib2ID = NEWID()\r\n" +
                "INSERT INTO [ServiceAttrib2] (\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceAttrib2ID],\r\n" +
                "\t[ServiceAttrib2Code],\r\n" +
                "\t[ServiceAttrib2Title]\r\n" +
                ") VALUES (\r\n" +
                "\t@ServiceID,\r\n" +
                "\t@ServiceAttrib2ID,\r\n" +
                "\t@ServiceAttrib2Code,\r\n" +
                "\t@ServiceAttrib2Title\r\n" +
                ")\r\n" +
                "SELECT @ServiceAttrib2ID AS ServiceAttrib2ID";
            this.ExecuteCommand(cmdText);
            // Key lookup returning zero or one ServiceAttrib2 row.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib2Select] (\r\n" +
                "\t@ServiceAttrib2ID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceAttrib2ID],\r\n" +
                "\t[ServiceAttrib2Code],\r\n" +
                "\t[ServiceAttrib2Title]\r\n" +
                "FROM\r\n" +
                "\t[ServiceAttrib2]\r\n" +
                "WHERE\r\n" +
                "\t[ServiceAttrib2ID] = @ServiceAttrib2ID";
            this.ExecuteCommand(cmdText);
            // Lists one service's ServiceAttrib2 entries in textual code order.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib2SelectAll]\r\n" +
                "(\r\n" +
                "\t@ServiceID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceAttrib2ID],\r\n" +
                "\t[ServiceAttrib2Code],\r\n" +
                "\t[ServiceAttrib2Title]\r\n" +
                "FROM\r\n" +
                "\t[ServiceAttrib2]\r\n" +
                "WHERE [ServiceID] = @ServiceID\r\n" +
                "ORDER BY [ServiceAttrib2Code]";
            this.ExecuteCommand(cmdText);
            // Rewrites code and title only, leaving the owning ServiceID unchanged.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib2Update] (\r\n" +
                "\t@ServiceAttrib2ID uniqueidentifier,\r\n" +
                "\t@ServiceAttrib2Code nvarchar(10),\r\n" +
                "\t@ServiceAttrib2Title nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "\t[ServiceAttrib2]\r\n" +
                "SET\r\n" +
                "\t[ServiceAttrib2Code] = @ServiceAttrib2Code,\r\n" +
                "\t[ServiceAttrib2Title] = @ServiceAttrib2Title\r\n" +
                "WHERE\r\n" +
                "\t[ServiceAttrib2ID] = @ServiceAttrib2ID";
            this.ExecuteCommand(cmdText);

            // Removes one ServiceAttrib3 row by its own id.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib3Delete] (\r\n" +
                "\t@ServiceAttrib3ID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[ServiceAttrib3]\r\n" +
                "WHERE\r\n" +
                "\t[ServiceAttrib3ID] = @ServiceAttrib3ID";
            this.ExecuteCommand(cmdText);
            // Generates the key, inserts the row with its owning ServiceID, and returns the key as
            // ServiceAttrib3ID.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib3Insert] (\r\n" +
                "\t@ServiceID uniqueidentifier,\r\n" +
                "\t@ServiceAttrib3Code nvarchar(10),\r\n" +
                "\t@ServiceAttrib3Title nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @ServiceAttrib3ID uniqueidentifier\r\n" +
                "SET @ServiceAttrib3ID = NEWID()\r\n" +
                "INSERT INTO [ServiceAttrib3] (\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceAttrib3ID],\r\n" +
                "\t[ServiceAttrib3Code],\r\n" +
                "\t[ServiceAttrib3Title]\r\n" +
                ") VALUES (\r\n" +
                "\t@ServiceID,\r\n" +
                "\t@ServiceAttrib3ID,\r\n" +
                "\t@ServiceAttrib3Code,\r\n" +
                "\t@ServiceAttrib3Title\r\n" +
                ")\r\n" +
                "SELECT @ServiceAttrib3ID AS ServiceAttrib3ID";
            this.ExecuteCommand(cmdText);
            // Key lookup returning zero or one ServiceAttrib3 row.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib3Select] (\r\n" +
                "\t@ServiceAttrib3ID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceAttrib3ID],\r\n" +
                "\t[ServiceAttrib3Code],\r\n" +
                "\t[ServiceAttrib3Title]\r\n" +
                "FROM\r\n" +
                "\t[ServiceAttrib3]\r\n" +
                "WHERE\r\n" +
                "\t[ServiceAttrib3ID] = @ServiceAttrib3ID";
            this.ExecuteCommand(cmdText);
            // Lists one service's ServiceAttrib3 entries ordered by the nvarchar code.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib3SelectAll]\r\n" +
                "(\r\n" +
                "\t@ServiceID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceAttrib3ID],\r\n" +
                "\t[ServiceAttrib3Code],\r\n" +
                "\t[ServiceAttrib3Title]\r\n" +
                "FROM\r\n" +
                "\t[ServiceAttrib3]\r\n" +
                "WHERE [ServiceID] = @ServiceID\r\n" +
                "ORDER BY [ServiceAttrib3Code]";
            this.ExecuteCommand(cmdText);
            // Rewrites code and title only. An unknown id updates nothing.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib3Update] (\r\n" +
                "\t@ServiceAttrib3ID uniqueidentifier,\r\n" +
                "\t@ServiceAttrib3Code nvarchar(10),\r\n" +
                "\t@ServiceAttrib3Title nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "\t[ServiceAttrib3]\r\n" +
                "SET\r\n" +
                "\t[ServiceAttrib3Code] = @ServiceAttrib3Code,\r\n" +
                "\t[ServiceAttrib3Title] = @ServiceAttrib3Title\r\n" +
                "WHERE\r\n" +
                "\t[ServiceAttrib3ID] = @ServiceAttrib3ID";
            this.ExecuteCommand(cmdText);

            // Removes one ServiceAttrib4 row by its own id.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib4Delete] (\r\n" +
                "\t@ServiceAttrib4ID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM\r\n" +
                "\t[ServiceAttrib4]\r\n" +
                "WHERE\r\n" +
                "\t[ServiceAttrib4ID] = @ServiceAttrib4ID";
            this.ExecuteCommand(cmdText);
            // Generates the key, inserts the row with its owning ServiceID, and returns the key as
            // ServiceAttrib4ID.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib4Insert] (\r\n" +
                "\t@ServiceID uniqueidentifier,\r\n" +
                "\t@ServiceAttrib4Code nvarchar(10),\r\n" +
                "\t@ServiceAttrib4Title nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @ServiceAttrib4ID uniqueidentifier\r\n" +
                "SET @ServiceAttrib4ID = NEWID()\r\n" +
                "INSERT INTO [ServiceAttrib4] (\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceAttrib4ID],\r\n" +
                "\t[ServiceAttrib4Code],\r\n" +
                "\t[ServiceAttrib4Title]\r\n" +
                ") VALUES (\r\n" +
                "\t@ServiceID,\r\n" +
                "\t@ServiceAttrib4ID,\r\n" +
                "\t@ServiceAttrib4Code,\r\n" +
                "\t@ServiceAttrib4Title\r\n" +
                ")\r\n" +
                "SELECT @ServiceAttrib4ID AS ServiceAttrib4ID";
            this.ExecuteCommand(cmdText);
            // Key lookup returning zero or one ServiceAttrib4 row.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib4Select] (\r\n" +
                "\t@ServiceAttrib4ID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceAttrib4ID],\r\n" +
                "\t[ServiceAttrib4Code],\r\n" +
                "\t[ServiceAttrib4Title]\r\n" +
                "FROM\r\n" +
                "\t[ServiceAttrib4]\r\n" +
                "WHERE\r\n" +
                "\t[ServiceAttrib4ID] = @ServiceAttrib4ID";
            this.ExecuteCommand(cmdText);
            // Lists one service's ServiceAttrib4 entries ordered by the nvarchar code.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib4SelectAll]\r\n" +
                "(\r\n" +
                "\t@ServiceID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT\r\n" +
                "\t[ServiceID],\r\n" +
                "\t[ServiceAttrib4ID],\r\n" +
                "\t[ServiceAttrib4Code],\r\n" +
                "\t[ServiceAttrib4Title]\r\n" +
                "FROM\r\n" +
                "\t[ServiceAttrib4]\r\n" +
                "WHERE [ServiceID] = @ServiceID\r\n" +
                "ORDER BY [ServiceAttrib4Code]";
            this.ExecuteCommand(cmdText);
            // Rewrites code and title only. This is the last batch, so when it returns, every
            // table, default, seed row and procedure in this method has been sent.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ServiceAttrib4Update] (\r\n" +
                "\t@ServiceAttrib4ID uniqueidentifier,\r\n" +
                "\t@ServiceAttrib4Code nvarchar(10),\r\n" +
                "\t@ServiceAttrib4Title nvarchar(50)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "\t[ServiceAttrib4]\r\n" +
                "SET\r\n" +
                "\t[ServiceAttrib4Code] = @ServiceAttrib4Code,\r\n" +
                "\t[ServiceAttrib4Title] = @ServiceAttrib4Title\r\n" +
                "WHERE\r\n" +
                "\t[ServiceAttrib4ID] = @ServiceAttrib4ID";
            this.ExecuteCommand(cmdText);

            
        }
        #endregion
    }
}
