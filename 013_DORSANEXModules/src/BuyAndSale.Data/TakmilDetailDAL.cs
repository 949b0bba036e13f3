/*
 * Keeps the extra fields of a document or line in dbo.TakmilDetail: 26 text columns C0001 to
 * C0026, plus OperKindCode, MasterDetailKind and the owning GOperID. Insert and SelectByGOperID
 * reach those columns by reflection on TakmilDetailModel's public fields of the same names, so the
 * model needs a field for each one. Delete removes every row of a GOperID.
 */
using System;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    /// <summary>Extra fields of documents (dbo.TakmilDetail), one row per document or line (GOperID).</summary>
    public static class TakmilDetailDAL
    {
        public static void Insert(TakmilDetailModel Model, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            string cols = "", vals = "";
            // i.ToString("0000") pads the number to four digits, so i = 7 gives column [C0007] and
            // parameter @C0007. The loop builds the column list, the value list and the parameters
            // together, which keeps them in step.
            for (int i = 1; i <= 26; i++)
            {
                string c = "C" + i.ToString("0000");
                cols += ", [" + c + "]"; vals += ", @" + c;
                // GetField finds only a public field with exactly that name and otherwise returns
                // null, and GetValue would then throw. A null field value is stored as an empty
                // string rather than NULL.
                cmd.Parameters.AddWithValue("@" + c, typeof(TakmilDetailModel).GetField(c).GetValue(Model) ?? "");
            }
            // The leading comma in cols and vals joins them onto the three fixed columns, as in
            // "GOperID, [C0001], ...".
            cmd.CommandText = "INSERT INTO dbo.TakmilDetail (OperKindCode, MasterDetailKind, GOperID" + cols + ") VALUES (@OperKindCode, @MasterDetailKind, @GOperID" + vals + ")";
            cmd.Parameters.AddWithValue("@OperKindCode", Model.OperKindCode);
            cmd.Parameters.AddWithValue("@MasterDetailKind", Model.MasterDetailKind);
            cmd.Parameters.AddWithValue("@GOperID", Model.GOperID);
            ModuleConnection.Execute(cmd, sqlTran);
        }

        public static void Delete(Guid GOperID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            cmd.CommandText = "DELETE FROM dbo.TakmilDetail WHERE GOperID = @GOperID";
            cmd.Parameters.AddWithValue("@GOperID", GOperID);
            ModuleConnection.Execute(cmd, sqlTran);
        }
        /// <summary>The extra fields of document or line GOperID; an empty model when it has none.</summary>
        public static TakmilDetailModel SelectByGOperID(Guid GOperID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, Config.ConStr);
            cmd.CommandText = "SELECT * FROM dbo.TakmilDetail WHERE GOperID = @GOperID";
            cmd.Parameters.AddWithValue("@GOperID", GOperID);
            var list = ModuleConnection.Read(cmd, sqlTran, r =>
            {
                // GOperID is taken from the argument, not from the row, because it is the value
                // the query filtered on.
                var m = new TakmilDetailModel { OperKindCode = ModuleConnection.Get<int>(r, "OperKindCode"), MasterDetailKind = ModuleConnection.Get<int>(r, "MasterDetailKind"), GOperID = GOperID };
                for (int i = 1; i <= 26; i++)
                    typeof(TakmilDetailModel).GetField("C" + i.ToString("0000")).SetValue(m, ModuleConnection.Get<string>(r, "C" + i.ToString("0000")));
                return m;
            });
            // With no row, the returned model carries only GOperID, and its C fields keep their
            // defaults.
            return list.Count == 0 ? new TakmilDetailModel { GOperID = GOperID } : list[0];
        }
    }
}
