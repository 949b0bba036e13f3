
/*
 * Moves consumable-part rows from integer links to GUID links. It does this first for the
 * repair-service link and then for the item link. For each, it adds a uniqueidentifier column,
 * copies the GUID from the matching parent row through a join, and drops the integer column. It
 * then redefines the insert and update procedures to take the GUID keys, and builds the read view
 * that joins each part to its item and repair service. Each step is its own ExecuteCommand call
 * and depends on the one before, so the order must stay as written.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void usp_NetConsumableParts()
        {
            // Each GUID column is added and filled from its integer link before that link is
            // dropped, so existing rows keep their link.
            // The new column is nullable and has no default, so rows already in the table get NULL
            // here.
            string query = " ALTER TABLE [dbo].[NetConsumableParts] ADD GNetRepairServicesID uniqueidentifier ";
            // Sent as its own command, so the UPDATE below is compiled after the column exists; in
            // a single batch SQL Server would reject the unknown column name.
            this.ExecuteCommand(query);
            // Rows whose integer link finds no repair service are skipped by the inner join and
            // keep NULL. If one integer matched several services, one of their GUIDs would be
            // taken without error.
            query = " UPDATE cp SET cp.GNetRepairServicesID = rs.GNetRepairServicesID FROM [dbo].[NetConsumableParts] cp INNER JOIN [dbo].[NetRepairServices] rs ON cp.NetRepairServicesID = rs.NetRepairServicesID ";
            this.ExecuteCommand(query);
            // Dropping fails while an index or constraint still references NetRepairServicesID.
            query = " ALTER TABLE [dbo].[NetConsumableParts] DROP COLUMN NetRepairServicesID ";
            this.ExecuteCommand(query);
            query = " ALTER TABLE [dbo].[NetConsumableParts] ADD GKalaID uniqueidentifier ";
            this.ExecuteCommand(query);
            query = " UPDATE cp SET cp.GKalaID = k.GKalaID FROM [dbo].[NetConsumableParts] cp INNER JOIN [dbo].[tblKala] k ON cp.KalaID = k.KalaID ";
            this.ExecuteCommand(query);
            query = " ALTER TABLE [dbo].[NetConsumableParts] DROP COLUMN KalaID ";
            this.ExecuteCommand(query);

            // ALTER PROCEDURE only replaces an existing procedure, so usp_NetConsumablePartsInsert
            // must already exist. The new key comes from newid() and is returned as a one-row
            // result in column id. Amount keeps two decimal places, so 3.456 is stored as 3.46.
            query = @"ALTER PROCEDURE [dbo].[usp_NetConsumablePartsInsert] (
	                        @GNetRepairServicesID uniqueidentifier,
	                        @GKalaID uniqueidentifier,
	                        @Amount decimal(18, 2)
                        )
                        AS
                        SET NOCOUNT ON
                        Declare @GNetConsumablePartsID uniqueidentifier
                        Set @GNetConsumablePartsID = newid()
                        INSERT INTO [NetConsumableParts] (
	                        GNetConsumablePartsID,
	                        [GNetRepairServicesID],
	                        [GKalaID],
	                        [Amount]
                        ) VALUES (
	                        @GNetConsumablePartsID,
	                        @GNetRepairServicesID,
	                        @GKalaID,
	                        @Amount
                        )
                        SELECT @GNetConsumablePartsID AS id "; ;
            this.ExecuteCommand(query);

            // Overwrites all three data columns of the row with that GUID; if no row matches,
            // nothing changes and no error is raised.
            query = @"ALTER PROCEDURE [dbo].[usp_NetConsumablePartsUpdate] (
	                        @GNetConsumablePartsID uniqueidentifier,
	                        @GNetRepairServicesID uniqueidentifier,
	                        @GKalaID uniqueidentifier,
	                        @Amount decimal(18, 2)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetConsumableParts]
                        SET
	                        [GNetRepairServicesID] = @GNetRepairServicesID,
	                        [GKalaID] = @GKalaID,
	                        [Amount] = @Amount
                        WHERE
	                        [GNetConsumablePartsID] = @GNetConsumablePartsID ";
            this.ExecuteCommand(query);

            // A one-column stub creates the view so the ALTER VIEW below has something to replace;
            // CREATE VIEW must start its own batch, which the separate call provides.
            query = @"CREATE VIEW [dbo].[View_NetConsumableParts]
                        AS
                        Select 1 AS Id  ";
            this.ExecuteCommand(query);


            // Inner joins leave out any part whose GKalaID or GNetRepairServicesID is NULL or
            // unmatched, so rows left unlinked by the copy above do not appear here.
            query = @"ALTER VIEW [dbo].[View_NetConsumableParts]
                        AS
                        SELECT        dbo.NetConsumableParts.NetConsumablePartsID, dbo.NetConsumableParts.Amount, dbo.NetConsumableParts.GNetConsumablePartsID, dbo.NetConsumableParts.GCompanyID,
                                                 dbo.NetConsumableParts.GNetRepairServicesID, dbo.NetConsumableParts.GKalaID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.NetRepairServices.ActivityCode,
                                                 dbo.NetRepairServices.ActivityTitle
                        FROM            dbo.NetConsumableParts INNER JOIN
                                                 dbo.tblKala ON dbo.NetConsumableParts.GKalaID = dbo.tblKala.GKalaID INNER JOIN
                                                 dbo.NetRepairServices ON dbo.NetConsumableParts.GNetRepairServicesID = dbo.NetRepairServices.GNetRepairServicesID ";
            this.ExecuteCommand(query);


        }

    }
}
