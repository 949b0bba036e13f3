/*
 * Writes and removes the line items of a stock issue in dbo.tblOrderStockItems. Each line points
 * to its header through the GOrderStockID that OrderStockDAL.Insert returns. Insert adds one line
 * per call, and DeleteByGOrderStockID removes all lines of a header.
 */
using System;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using Inventory.Entity;

namespace Inventory.Data
{
    public static class OrderStockItemsDAL
    {
        /// <summary>
        /// Adds one line. Its id comes from NEWID() in SQL, so the model's own id is not used and
        /// is not set.
        /// </summary>
        public static void Insert(OrderStockItemsModel Item, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = @"INSERT INTO dbo.tblOrderStockItems (GOrderStockItemsID, GOrderStockID, GSubDetailID, GKalaID, Quantityv1, QualityCode, UnitPrice, RadyabiNo, SefareshNo, GKalaSecUnitID, SecUnitQuantity, IsAward)
VALUES (NEWID(), @GOrderStockID, @GSubDetailID, @GKalaID, @Quantityv1, @QualityCode, @UnitPrice, @RadyabiNo, @SefareshNo, @GKalaSecUnitID, @SecUnitQuantity, @IsAward)";
            cmd.Parameters.AddWithValue("@GOrderStockID", Item.GOrderStockID);
            cmd.Parameters.AddWithValue("@GSubDetailID", Item.GSubDetailID);
            cmd.Parameters.AddWithValue("@GKalaID", Item.GKalaID);
            cmd.Parameters.AddWithValue("@Quantityv1", Item.Quantityv1);
            cmd.Parameters.AddWithValue("@QualityCode", Item.QualityCode);
            cmd.Parameters.AddWithValue("@UnitPrice", Item.UnitPrice);
            // Null tracking and order numbers are stored as empty strings.
            cmd.Parameters.AddWithValue("@RadyabiNo", Item.RadyabiNo ?? "");
            cmd.Parameters.AddWithValue("@SefareshNo", Item.SefareshNo ?? "");
            cmd.Parameters.AddWithValue("@GKalaSecUnitID", Item.GKalaSecUnitID);
            cmd.Parameters.AddWithValue("@SecUnitQuantity", Item.SecUnitQuantity);
            cmd.Parameters.AddWithValue("@IsAward", Item.IsAward);
            ModuleConnection.Execute(cmd, sqlTran);
        }

        /// <summary>
        /// Deletes every line of the header; a header with no lines leaves the table unchanged.
        /// </summary>
        public static void DeleteByGOrderStockID(Guid GOrderStockID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "DELETE FROM dbo.tblOrderStockItems WHERE GOrderStockID = @GOrderStockID";
            cmd.Parameters.AddWithValue("@GOrderStockID", GOrderStockID);
            ModuleConnection.Execute(cmd, sqlTran);
        }
    }
}
