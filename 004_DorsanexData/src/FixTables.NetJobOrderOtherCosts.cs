
/*
 * Replaces the integer job-order link on the other-costs table with a GUID link and redefines its
 * insert and update procedures to match. The integer column is dropped before the uniqueidentifier
 * column is added, so existing cost rows keep no job-order link and read NULL until updated. Each
 * cost is a whole-number amount paired with a description of up to 200 characters. The costs cover
 * manpower, other materials, devices, costs outside the organization and sundries.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void usp_NetJobOrderOtherCosts()
        {
            // Dropping fails while an index or constraint references NetJobOrderID.
            string query = " ALTER TABLE [dbo].[NetJobOrderOtherCosts] DROP COLUMN NetJobOrderID ";
            this.ExecuteCommand(query);
            // Added as nullable with no default, so every existing row gets NULL.
            query = " ALTER TABLE [dbo].[NetJobOrderOtherCosts] ADD GNetJobOrderID uniqueidentifier ";
            this.ExecuteCommand(query);

            // The costs are decimal(18, 0), so a fraction passed in is rounded to a whole number;
            // for example, 1250.6 becomes 1251. The parameters SundriseCost and
            // SundriesCostDescription map to columns of the same names, so each spelling must
            // match its column exactly. The new key from newid() is returned as column id.
            query = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderOtherCostsInsert] (
	                        @GNetJobOrderID uniqueidentifier,
	                        @ManPowerCost decimal(18, 0),
	                        @ManPowerDescription nvarchar(200),
	                        @OtherMaterialsCost decimal(18, 0),
	                        @OtherMaterialsDescription nvarchar(200),
	                        @DevicesCost decimal(18, 0),
	                        @DevicesDescription nvarchar(200),
	                        @OutCostOfOrganization decimal(18, 0),
	                        @OutCostOfOrganizationDescription nvarchar(200),
	                        @SundriseCost decimal(18, 0),
	                        @SundriesCostDescription nvarchar(200)
                        )
                        AS
                        SET NOCOUNT ON
                        Declare @GNetJobOrderOtherCostsID uniqueidentifier
                        Set @GNetJobOrderOtherCostsID = newid()
                        INSERT INTO [NetJobOrderOtherCosts] (
	                        GNetJobOrderOtherCostsID ,
	                        [GNetJobOrderID],
	                        [ManPowerCost],
	                        [ManPowerDescription],
	                        [OtherMaterialsCost],
	                        [OtherMaterialsDescription],
	                        [DevicesCost],
	                        [DevicesDescription],
	                        [OutCostOfOrganization],
	                        [OutCostOfOrganizationDescription],
	                        [SundriseCost],
	                        [SundriesCostDescription]
                        ) VALUES (
	                        @GNetJobOrderOtherCostsID ,
	                        @GNetJobOrderID,
	                        @ManPowerCost,
	                        @ManPowerDescription,
	                        @OtherMaterialsCost,
	                        @OtherMaterialsDescription,
	                        @DevicesCost,
	                        @DevicesDescription,
	                        @OutCostOfOrganization,
	                        @OutCostOfOrganizationDescription,
	                        @SundriseCost,
	                        @SundriesCostDescription
                        )
                        SELECT @GNetJobOrderOtherCostsID AS id "; ;
            this.ExecuteCommand(query);

            // Every cost and description column is overwritten from the parameters, so a NULL
            // argument clears that field; a key with no matching row changes nothing.
            query = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderOtherCostsUpdate] (
	                        @GNetJobOrderOtherCostsID uniqueidentifier,
	                        @GNetJobOrderID uniqueidentifier,
	                        @ManPowerCost decimal(18, 0),
	                        @ManPowerDescription nvarchar(200),
	                        @OtherMaterialsCost decimal(18, 0),
	                        @OtherMaterialsDescription nvarchar(200),
	                        @DevicesCost decimal(18, 0),
	                        @DevicesDescription nvarchar(200),
	                        @OutCostOfOrganization decimal(18, 0),
	                        @OutCostOfOrganizationDescription nvarchar(200),
	                        @SundriseCost decimal(18, 0),
	                        @SundriesCostDescription nvarchar(200)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetJobOrderOtherCosts]
                        SET
	                        [GNetJobOrderID] = @GNetJobOrderID,
	                        [ManPowerCost] = @ManPowerCost,
	                        [ManPowerDescription] = @ManPowerDescription,
	                        [OtherMaterialsCost] = @OtherMaterialsCost,
	                        [OtherMaterialsDescription] = @OtherMaterialsDescription,
	                        [DevicesCost] = @DevicesCost,
	                        [DevicesDescription] = @DevicesDescription,
	                        [OutCostOfOrganization] = @OutCostOfOrganization,
	                        [OutCostOfOrganizationDescription] = @OutCostOfOrganizationDescription,
	                        [SundriseCost] = @SundriseCost,
	                        [SundriesCostDescription] = @SundriesCostDescription
                        WHERE
	                        [GNetJobOrderOtherCostsID] = @GNetJobOrderOtherCostsID "; ;
            this.ExecuteCommand(query);
        }


    }
}
