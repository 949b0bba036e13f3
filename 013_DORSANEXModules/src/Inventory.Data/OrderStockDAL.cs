/*
 * Reads and writes the headers of stock issues in dbo.tblOrderStock. One Columns string builds the
 * SELECT list, the INSERT column and value lists, the UPDATE SET list and the parameter names in
 * AddParameters. A column added or moved there must therefore be added or moved at the same
 * position in the value array in AddParameters. GetNextNo gives the next issue number for a year.
 * Insert makes a new id, Update overwrites every column, and Delete removes the header row only;
 * the line items in dbo.tblOrderStockItems are handled by OrderStockItemsDAL.
 */
using System;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using Inventory.Entity;

namespace Inventory.Data
{
    public static class OrderStockDAL
    {
        /// <summary>
        /// There are 25 names, each followed by exactly ", ". Insert turns each ", " into ", @" to
        /// build its parameter list, so a name written with other spacing would lose its @ prefix.
        /// </summary>
        const string Columns = "OrderStockNo, OrderStockDate, OrderStockTime, OrderStockDesc, OrderStockDesc1, OrderStockDesc2, OrderStockDesc3, OrderStockDesc4, OrderStockDesc5, AtfNo, FinalStatusCode, OrderKindCode, FinancialYear, GInvID, GTafzilID, GCreatedBy, CreatedDate, GLastUpdatedBy, LastUpdatedDate, RegDate, OkDate, uName, TahvilGirande, TahvilDahande, CreateBySaleFactor";

        static void AddParameters(SqlCommand cmd, OrderStockModel m)
        {
            cmd.Parameters.AddWithValue("@GOrderStockID", m.GOrderStockID);
            object[] v = { m.OrderStockNo, m.OrderStockDate, m.OrderStockTime, m.OrderStockDesc, m.OrderStockDesc1, m.OrderStockDesc2, m.OrderStockDesc3, m.OrderStockDesc4, m.OrderStockDesc5, m.AtfNo,
                m.FinalStatusCode, m.OrderKindCode, m.FinancialYear, m.GInvID, m.GTafzilID, m.GCreatedBy, m.CreatedDate, m.GLastUpdatedBy, m.LastUpdatedDate, m.RegDate, m.OkDate, m.uName, m.TahvilGirande, m.TahvilDahande, m.CreateBySaleFactor };
            string[] names = Columns.Split(',');
            for (int i = 0; i < names.Length; i++) cmd.Parameters.AddWithValue("@" + names[i].Trim(), v[i] ?? "");
        }

        /// <summary>
        /// Returns the issue header with id GOrderStockID, or null when no row exists.
        /// </summary>
        public static OrderStockModel Select(Guid GOrderStockID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            cmd.CommandText = "SELECT GOrderStockID, " + Columns + " FROM dbo.tblOrderStock WHERE GOrderStockID = @GOrderStockID";
            cmd.Parameters.AddWithValue("@GOrderStockID", GOrderStockID);
            var list = ModuleConnection.Read(cmd, sqlTran, r => new OrderStockModel
            {
                GOrderStockID = ModuleConnection.Get<Guid>(r, "GOrderStockID"), OrderStockNo = ModuleConnection.Get<string>(r, "OrderStockNo"),
                OrderStockDate = ModuleConnection.Get<string>(r, "OrderStockDate"), OrderStockTime = ModuleConnection.Get<string>(r, "OrderStockTime"),
                OrderStockDesc = ModuleConnection.Get<string>(r, "OrderStockDesc"), OrderStockDesc1 = ModuleConnection.Get<string>(r, "OrderStockDesc1"),
                OrderStockDesc2 = ModuleConnection.Get<string>(r, "OrderStockDesc2"), OrderStockDesc3 = ModuleConnection.Get<string>(r, "OrderStockDesc3"),
                OrderStockDesc4 = ModuleConnection.Get<string>(r, "OrderStockDesc4"), OrderStockDesc5 = ModuleConnection.Get<string>(r, "OrderStockDesc5"),
                AtfNo = ModuleConnection.Get<string>(r, "AtfNo"), FinalStatusCode = ModuleConnection.Get<byte>(r, "FinalStatusCode"),
                OrderKindCode = ModuleConnection.Get<byte>(r, "OrderKindCode"), FinancialYear = ModuleConnection.Get<int>(r, "FinancialYear"),
                GInvID = ModuleConnection.Get<Guid>(r, "GInvID"), GTafzilID = ModuleConnection.Get<Guid>(r, "GTafzilID"),
                GCreatedBy = ModuleConnection.Get<Guid>(r, "GCreatedBy"), CreatedDate = ModuleConnection.Get<string>(r, "CreatedDate"),
                GLastUpdatedBy = ModuleConnection.Get<Guid>(r, "GLastUpdatedBy"), LastUpdatedDate = ModuleConnection.Get<string>(r, "LastUpdatedDate"),
                RegDate = ModuleConnection.Get<string>(r, "RegDate"), OkDate = ModuleConnection.Get<string>(r, "OkDate"), uName = ModuleConnection.Get<string>(r, "uName"),
                TahvilGirande = ModuleConnection.Get<string>(r, "TahvilGirande"), TahvilDahande = ModuleConnection.Get<string>(r, "TahvilDahande"),
                CreateBySaleFactor = ModuleConnection.Get<bool>(r, "CreateBySaleFactor")
            });
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>The next issue number of the financial year: the largest number plus one.</summary>
        public static string GetNextNo(int FinancialYear, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Counts only the given financial year, so each year's numbers start again at 1.
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            // The CAST makes the maximum numeric. With numbers "7" and "12" it returns 13, whereas
            // a string maximum would take "7". A year with no rows gives ISNULL(NULL, 0) + 1 =
            // "1". Any number in that year that is not a whole number makes the CAST raise an
            // error.
            cmd.CommandText = "SELECT ISNULL(MAX(CAST(OrderStockNo AS BIGINT)), 0) + 1 FROM dbo.tblOrderStock WHERE FinancialYear = @FinancialYear";
            cmd.Parameters.AddWithValue("@FinancialYear", FinancialYear);
            // The aggregate always returns one row, so the scalar is not null. The command is
            // closed explicitly because it runs outside ModuleConnection.Execute.
            string no = cmd.ExecuteScalar().ToString();
            ModuleConnection.Close(cmd, sqlTran);
            return no;
        }

        public static Guid Insert(OrderStockModel OrderStock, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // A new id is always assigned and any id already on the model is overwritten. The id
            // stays on the model and is also returned, so items can be linked to it.
            OrderStock.GOrderStockID = Guid.NewGuid();
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            // For example, "OrderStockNo, OrderStockDate" becomes "@OrderStockNo, @OrderStockDate"
            // once the leading "@" is added.
            cmd.CommandText = "INSERT INTO dbo.tblOrderStock (GOrderStockID, " + Columns + ") VALUES (@GOrderStockID, @" + Columns.Replace(", ", ", @") + ")";
            AddParameters(cmd, OrderStock);
            ModuleConnection.Execute(cmd, sqlTran);
            return OrderStock.GOrderStockID;
        }

        /// <summary>
        /// Sets every column in Columns from the model, so a field left null on the model is stored
        /// as an empty string. GOrderStockID is not in the SET list; it is used only in the WHERE
        /// clause.
        /// </summary>
        public static void Update(OrderStockModel OrderStock, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            // Each name is trimmed so the SET list reads "OrderStockNo = @OrderStockNo,
            // OrderStockDate = @OrderStockDate, …".
            cmd.CommandText = "UPDATE dbo.tblOrderStock SET " + string.Join(", ", Array.ConvertAll(Columns.Split(','), c => c.Trim() + " = @" + c.Trim())) + " WHERE GOrderStockID = @GOrderStockID";
            AddParameters(cmd, OrderStock);
            ModuleConnection.Execute(cmd, sqlTran);
        }

        /// <summary>Deletes the issue. GuCode is the user code of the caller.</summary>
        public static void Delete(Guid GOrderStockID, Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.sqlconstr);
            // Deletes only the header row; the lines are deleted separately with
            // OrderStockItemsDAL.DeleteByGOrderStockID.
            cmd.CommandText = "DELETE FROM dbo.tblOrderStock WHERE GOrderStockID = @GOrderStockID";
            cmd.Parameters.AddWithValue("@GOrderStockID", GOrderStockID);
            ModuleConnection.Execute(cmd, sqlTran);
        }
    }
}
