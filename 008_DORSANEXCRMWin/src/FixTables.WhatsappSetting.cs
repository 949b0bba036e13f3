/*
 * Creates the WhatsappSetting table and then a stored procedure that saves its settings as a
 * single record, running the two SQL commands one after the other through ExecuteCommand.
 */
using System.Data.SqlClient;

namespace DORSANEX.CRM.Win
{
    public partial class FixTables
    {
        private void WhatsappSetting()
        {
            const string query = @"CREATE TABLE [dbo].[WhatsappSetting](
	[WhatsappSettingId] [uniqueidentifier] NOT NULL default(newid()) primary key,
	[Method] [nvarchar](10) NULL,
	[APIKey] [nvarchar](200) NULL,
	[Url] [nvarchar](200) NULL,
	[Sender] [nvarchar](50) NULL)";
            ExecuteCommand(query);

            // The update has no WHERE clause, so if any row exists, every row is overwritten,
            // including its key. Otherwise one row is inserted. As long as only this procedure
            // writes to the table, it holds at most one row.
            const string proc = @"CREATE PROCEDURE [dbo].[usp_WhatsappSettingInsertUpdate] 
(
	@WhatsappSettingId uniqueidentifier,
	@Method nvarchar(10),
	@APIKey nvarchar(200),
	@Url nvarchar(200),
	@Sender nvarchar(50)
)
AS

SET NOCOUNT ON

IF EXISTS (SELECT TOP 1 1 FROM [WhatsappSetting])
BEGIN
    UPDATE [WhatsappSetting] SET
	    [Method] = @Method,
	    [APIKey] = @APIKey,
	    [Url] = @Url,
	    [Sender] = @Sender,
        [WhatsappSettingId] = @WhatsappSettingId
END
ELSE 
BEGIN
    INSERT INTO [WhatsappSetting] 
    (
	    [WhatsappSettingId],
	    [Method],
	    [APIKey],
	    [Url],
	    [Sender]
    ) VALUES (
	    @WhatsappSettingId,
	    @Method,
	    @APIKey,
	    @Url,
	    @Sender
)
END";
            ExecuteCommand(proc);
        }
    }
}
