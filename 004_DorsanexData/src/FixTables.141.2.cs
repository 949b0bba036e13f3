
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Relinks consumable parts to repair services and goods by GUID and redefines the matching
        /// insert, update and lookup view. Each step runs as its own command, in this order.
        /// </summary>
        private void usp_NetConsumableParts()
        {
            // Dropping the integer link discards its values. The GUID column added next is not
            // filled from them, so existing rows end up with a NULL link.
            string query = " ALTER TABLE [dbo].[NetConsumableParts] DROP COLUMN NetRepairServicesID ";
            this.ExecuteCommand(query);
            // The new column is nullable and has no default, so rows already in the table get NULL
            // here.
            query = " ALTER TABLE [dbo].[NetConsumableParts] ADD GNetRepairServicesID uniqueidentifier ";
            this.ExecuteCommand(query);
            query = " ALTER TABLE [dbo].[NetConsumableParts] DROP COLUMN KalaID ";
            this.ExecuteCommand(query);
            query = " ALTER TABLE [dbo].[NetConsumableParts] ADD GKalaID uniqueidentifier ";
            this.ExecuteCommand(query);

            // ALTER PROCEDURE needs the procedure to exist already. A new id is generated with
            // newid() and returned as a one-row result column named id, so callers read the key
            // from that result rather than from a row count.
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

            // No row changes when the key matches nothing, and no error is raised. Every column is
            // overwritten, so callers must pass current values for fields they keep.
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

            // A one-column placeholder that gives the ALTER VIEW below an object to redefine.
            query = @"CREATE VIEW [dbo].[View_NetConsumableParts]
                        AS
                        Select 1 AS Id  ";
            this.ExecuteCommand(query);


            // Both joins are INNER, so a part whose GUID links are NULL or point nowhere is left
            // out of the view.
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
