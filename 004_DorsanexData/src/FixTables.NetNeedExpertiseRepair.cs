
/*
 * Moves the repair-service expertise table from integer links to GUID links for the repair service
 * and the human expertise. Each GUID column is added and filled through an inner join on the
 * parent's integer key; only then is the integer column dropped, so matched rows keep their links.
 * The insert and update procedures are then redefined on the GUID keys. A view is built that shows
 * each pairing with the expertise code and title and the service activity.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void usp_NetNeedExpertiseRepair()
        {
            // Add comes before drop, and existing integer links are carried over. Old rows whose
            // integer link has no match keep a NULL GNetRepairServicesID until they are updated.
            string query = " ALTER TABLE [dbo].[NetNeedExpertiseRepair] ADD GNetRepairServicesID uniqueidentifier ";
            // Separate command, so the UPDATE that follows is compiled after GNetRepairServicesID
            // exists.
            this.ExecuteCommand(query);
            // Only rows with a matching service are updated. If one integer ID matched several
            // services, one of their GUIDs would be taken without error.
            query = " UPDATE n SET n.GNetRepairServicesID = s.GNetRepairServicesID FROM [dbo].[NetNeedExpertiseRepair] n INNER JOIN [dbo].[NetRepairServices] s ON n.NetRepairServicesID = s.NetRepairServicesID ";
            this.ExecuteCommand(query);
            // Dropping fails while an index or constraint still references NetRepairServicesID.
            query = " ALTER TABLE [dbo].[NetNeedExpertiseRepair] DROP COLUMN NetRepairServicesID ";
            this.ExecuteCommand(query);
            // Same pattern for the expertise link. The new GUID column is filled from the matching
            // expertise row before the integer column is dropped.
            query = " ALTER TABLE [dbo].[NetNeedExpertiseRepair] ADD GHumanExpertiseID uniqueidentifier ";
            this.ExecuteCommand(query);
            // Rows whose HumanExpertiseID has no match keep NULL in GHumanExpertiseID.
            query = " UPDATE n SET n.GHumanExpertiseID = h.GHumanExpertiseID FROM [dbo].[NetNeedExpertiseRepair] n INNER JOIN [dbo].[HumanExpertise] h ON n.HumanExpertiseID = h.HumanExpertiseID ";
            this.ExecuteCommand(query);
            // Dropping fails while an index or constraint still references HumanExpertiseID.
            query = " ALTER TABLE [dbo].[NetNeedExpertiseRepair] DROP COLUMN HumanExpertiseID ";
            this.ExecuteCommand(query);

            // ALTER needs the procedure to exist. Stores the two links under a key from newid()
            // and returns that key as column id.
            query = @"ALTER PROCEDURE [dbo].[usp_NetNeedExpertiseRepairInsert] (
	                            @GNetRepairServicesID uniqueidentifier,
	                            @GHumanExpertiseID uniqueidentifier
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GNetNeedExpertiseRepairID uniqueidentifier
                            Set @GNetNeedExpertiseRepairID = newid()
                            INSERT INTO [NetNeedExpertiseRepair] (
	                            GNetNeedExpertiseRepairID,
	                            [GNetRepairServicesID],
	                            [GHumanExpertiseID]
                            ) VALUES (
	                            @GNetNeedExpertiseRepairID,
	                            @GNetRepairServicesID,
	                            @GHumanExpertiseID
                            )
                            SELECT @GNetNeedExpertiseRepairID AS id "; ;
            this.ExecuteCommand(query);

            // Overwrites both links of the row with that key; no match means no change.
            query = @"ALTER PROCEDURE [dbo].[usp_NetNeedExpertiseRepairUpdate] (
	                            @GNetNeedExpertiseRepairID uniqueidentifier,
	                            @GNetRepairServicesID uniqueidentifier,
	                            @GHumanExpertiseID uniqueidentifier
                            )
                            AS
                            SET NOCOUNT ON
                            UPDATE
	                            [NetNeedExpertiseRepair]
                            SET
	                            [GNetRepairServicesID] = @GNetRepairServicesID,
	                            [GHumanExpertiseID] = @GHumanExpertiseID
                            WHERE
	                            [GNetNeedExpertiseRepairID] = @GNetNeedExpertiseRepairID "; ;
            this.ExecuteCommand(query);

            // Placeholder so the ALTER VIEW below can replace it.
            query = @"CREATE VIEW [dbo].[View_NetNeedExpertiseRepair]
                        AS
                        Select 1 AS Id  ";
            this.ExecuteCommand(query);

            // With inner joins, a pairing is listed only when both its expertise and
            // repair-service GUIDs match, so rows left NULL by the copies above are not shown.
            query = @"ALTER VIEW [dbo].[View_NetNeedExpertiseRepair]
                            AS
                            SELECT        dbo.NetNeedExpertiseRepair.NetNeedExpertiseRepairID, dbo.NetNeedExpertiseRepair.GNetNeedExpertiseRepairID, dbo.NetNeedExpertiseRepair.GCompanyID,
                                                     dbo.NetNeedExpertiseRepair.GNetRepairServicesID, dbo.NetNeedExpertiseRepair.GHumanExpertiseID, dbo.HumanExpertise.HumanExpertiseCode, dbo.HumanExpertise.HumanExpertiseTitle,
                                                     dbo.NetRepairServices.ActivityCode, dbo.NetRepairServices.ActivityTitle
                            FROM            dbo.NetNeedExpertiseRepair INNER JOIN
                                                     dbo.HumanExpertise ON dbo.NetNeedExpertiseRepair.GHumanExpertiseID = dbo.HumanExpertise.GHumanExpertiseID INNER JOIN
                                                     dbo.NetRepairServices ON dbo.NetNeedExpertiseRepair.GNetRepairServicesID = dbo.NetRepairServices.GNetRepairServicesID ";
            this.ExecuteCommand(query);
        }


    }
}
