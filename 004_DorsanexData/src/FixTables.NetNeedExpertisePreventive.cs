
/*
 * Changes the preventive-service expertise table from integer links to GUID links for the
 * preventive service and the human expertise. It then redefines the insert and update procedures
 * and builds a view with the service's activity and the expertise's code and title. Each integer
 * column is dropped before its GUID column is added, so no links carry over and existing rows hold
 * NULL in both new columns.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void usp_NetNeedExpertisePreventive()
        {
            // Fails while an index or constraint references PreventiveServicesID.
            string query = " ALTER TABLE [dbo].[NetNeedExpertisePreventive] DROP COLUMN PreventiveServicesID ";
            this.ExecuteCommand(query);
            // New nullable column with no default, so every existing row reads NULL here.
            query = " ALTER TABLE [dbo].[NetNeedExpertisePreventive] ADD GPreventiveServicesID uniqueidentifier ";
            this.ExecuteCommand(query);
            // Same drop-then-add order for the expertise link, so HumanExpertiseID values are gone
            // before GHumanExpertiseID exists.
            query = " ALTER TABLE [dbo].[NetNeedExpertisePreventive] DROP COLUMN HumanExpertiseID ";
            this.ExecuteCommand(query);
            query = " ALTER TABLE [dbo].[NetNeedExpertisePreventive] ADD GHumanExpertiseID uniqueidentifier ";
            this.ExecuteCommand(query);

            // The procedure must already exist. Takes only the two GUID links and returns the
            // generated key as column id.
            query = @"ALTER PROCEDURE [dbo].[usp_NetNeedExpertisePreventiveInsert] (
	                            @GPreventiveServicesID uniqueidentifier,
	                            @GHumanExpertiseID uniqueidentifier
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GNetNeedExpertisePreventiveID uniqueidentifier
                            Set @GNetNeedExpertisePreventiveID = newid()
                            INSERT INTO [NetNeedExpertisePreventive] (
	                            GNetNeedExpertisePreventiveID,
	                            [GPreventiveServicesID],
	                            [GHumanExpertiseID]
                            ) VALUES (
	                            @GNetNeedExpertisePreventiveID,
	                            @GPreventiveServicesID,
	                            @GHumanExpertiseID
                            )
                            SELECT @GNetNeedExpertisePreventiveID AS id"; 
            this.ExecuteCommand(query);

            // Sets both links of the row with the given key; an unmatched key changes nothing.
            query = @"ALTER PROCEDURE [dbo].[usp_NetNeedExpertisePreventiveUpdate] (
	                            @GNetNeedExpertisePreventiveID uniqueidentifier,
	                            @GPreventiveServicesID uniqueidentifier,
	                            @GHumanExpertiseID uniqueidentifier
                            )
                            AS
                            SET NOCOUNT ON
                            UPDATE
	                            [NetNeedExpertisePreventive]
                            SET
	                            [GPreventiveServicesID] = @GPreventiveServicesID,
	                            [GHumanExpertiseID] = @GHumanExpertiseID
                            WHERE
	                            [GNetNeedExpertisePreventiveID] = @GNetNeedExpertisePreventiveID "; ;
            this.ExecuteCommand(query);

            // Stub created so the following ALTER VIEW has a view to replace.
            query = @"CREATE VIEW [dbo].[View_NetNeedExpertisePreventive]
                        AS
                        Select 1 AS Id  ";
            this.ExecuteCommand(query);

            // Both joins are inner, so a row appears only when both GHumanExpertiseID and
            // GPreventiveServicesID match. Rows whose links are NULL after the steps above stay
            // out of the view until updated.
            query = @"ALTER VIEW [dbo].[View_NetNeedExpertisePreventive]
                            AS
                            SELECT        dbo.NetPreventiveServices.ActivityCode, dbo.NetPreventiveServices.ActivityTitle, dbo.NetNeedExpertisePreventive.NetNeedExpertisePreventiveID,
                                                     dbo.NetNeedExpertisePreventive.GNetNeedExpertisePreventiveID, dbo.NetNeedExpertisePreventive.GCompanyID, dbo.NetNeedExpertisePreventive.GPreventiveServicesID,
                                                     dbo.NetNeedExpertisePreventive.GHumanExpertiseID, dbo.HumanExpertise.HumanExpertiseCode, dbo.HumanExpertise.HumanExpertiseTitle
                            FROM            dbo.NetNeedExpertisePreventive INNER JOIN
                                                     dbo.HumanExpertise ON dbo.NetNeedExpertisePreventive.GHumanExpertiseID = dbo.HumanExpertise.GHumanExpertiseID INNER JOIN
                                                     dbo.NetPreventiveServices ON dbo.NetNeedExpertisePreventive.GPreventiveServicesID = dbo.NetPreventiveServices.GPreventiveServicesID ";
            this.ExecuteCommand(query);
        }


    }
}
