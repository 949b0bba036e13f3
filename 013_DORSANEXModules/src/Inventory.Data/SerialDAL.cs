using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace Inventory.Data
{
    public static class SerialDAL
    {
        /// <summary>Deletes the serials that operation GOperID of kind OperKind wrote (usp_SerialDeleteByOperation).</summary>
        public static void DeleteByOperation(Guid GOperID, byte OperKind, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_SerialDeleteByOperation";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GOperID", GOperID);
            cmd.Parameters.AddWithValue("@OperKind", OperKind);
            ModuleConnection.Execute(cmd, sqlTran);
        }
    }
}
