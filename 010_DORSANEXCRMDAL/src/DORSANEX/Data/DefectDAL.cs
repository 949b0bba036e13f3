/*
 * Stores and looks up defect records, each with an int DefectID, a Guid GDefectID, an optional
 * group link GDefectGroupID, a code and a title. Most methods call usp_CRMDefect stored
 * procedures, while GetNewCode, IsDuplicateCode and SelectByDefectCode run inline SQL against the
 * CRMDefect table. Every method gets its command from DorsanexConnectionManager.ConfigureCommand
 * and returns the connection through CloseConnection in a finally block, passing the caller's
 * transaction along. Row reads share ConvertDataRowToObject. GetNewCode proposes the next numeric
 * code, and IsDuplicateCode reports whether a code is already held by a different defect.
 */
#region Using

using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.Model;
using DORSANEX.CRMDAL;
using System.Collections.Generic;

#endregion

namespace DORSANEX.Data
{
    public sealed class DefectDAL
    {
        #region Constructors

        /// <summary>
        /// Construction is blocked because every member is static.
        /// </summary>
        private DefectDAL() { }

        /// <summary>
        /// Builds a DefectModel from the current reader row. Every query that feeds it must return
        /// DefectID, GDefectID, GDefectGroupID, DefectCode and DefectTitle by those names. NULL key
        /// columns leave the properties as the constructor set them, and NULL text columns become
        /// empty strings through DBNull.ToString().
        /// </summary>
        static DefectModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            DefectModel objcrmdefectModel = new DefectModel();
            if (iDataReader["DefectID"] != DBNull.Value)
                objcrmdefectModel.DefectID = int.Parse(iDataReader["DefectID"].ToString());
            if (iDataReader["GDefectID"] != DBNull.Value)
                objcrmdefectModel.GDefectID = new Guid(iDataReader["GDefectID"].ToString());
            if (iDataReader["GDefectGroupID"] != DBNull.Value)
                objcrmdefectModel.GDefectGroupID = new Guid(iDataReader["GDefectGroupID"].ToString());
            objcrmdefectModel.DefectCode = iDataReader["DefectCode"].ToString();
            objcrmdefectModel.DefectTitle = iDataReader["DefectTitle"].ToString();

            return objcrmdefectModel;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Adds a defect and returns the Guid that usp_CRMDefectInsert gives as its scalar result.
        /// A defect with no group gets NULL for GDefectGroupID, while code and title are sent as
        /// they stand.
        /// </summary>
        public static Guid Insert(DefectModel crmdefectModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            if (crmdefectModel.GDefectGroupID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GDefectGroupID", crmdefectModel.GDefectGroupID);
            cmd.Parameters.AddWithValue("@DefectCode", crmdefectModel.DefectCode);
            cmd.Parameters.AddWithValue("@DefectTitle", crmdefectModel.DefectTitle);
            Guid gDefectID;
            try
            {
                // If no row comes back, Convert.ToString gives "" and the Guid constructor throws.
                // The finally still releases the connection.
                gDefectID = new Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return gDefectID;
        }
        /// <summary>
        /// Looks up a defect by Guid and returns null when no row comes back. Guid.Empty is passed
        /// as NULL, so the result for it depends on how the procedure treats a NULL key.
        /// </summary>
        public static DefectModel Select(Guid gDefectID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gDefectID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GDefectID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GDefectID", gDefectID);
            IDataReader iDataReader = null;
            DefectModel objDefect = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                if (iDataReader.Read())
                    objDefect = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return objDefect;
        }
        /// <summary>
        /// Performs the same lookup by the int DefectID through a separate procedure. The int is
        /// always sent as a value, with no empty check.
        /// </summary>
        public static DefectModel Select(int defectID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectSelectByCRMDefectId";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@DefectID", defectID);
            IDataReader iDataReader = null;
            DefectModel objDefect = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                if (iDataReader.Read())
                    objDefect = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return objDefect;
        }
        /// <summary>
        /// Lists the defects of one group. Guid.Empty is sent as NULL, so the procedure decides
        /// what comes back for it. The list is created up front, so no match gives an empty list,
        /// never null.
        /// </summary>
        public static List<DefectModel> SelectByGDefectGroupID(Guid gDefectGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectSelectByGDefectGroupID";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gDefectGroupID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GDefectGroupID", gDefectGroupID);

              List<DefectModel> objDefectList = new List<DefectModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                {
                    objDefectList.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return objDefectList;
        }

        /// <summary>
        /// Returns the raw scalar without conversion. It is null when the procedure yields no row,
        /// DBNull.Value when the first column is NULL, and otherwise the first column of the first
        /// row. Callers must cast or convert it themselves.
        /// </summary>
        public static object SelectByGDefectGroupIDTop(Guid gDefectGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectSelectByGDefectGroupIDTop";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gDefectGroupID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GDefectGroupID", gDefectGroupID);

            object debectname;
            try
            {
                debectname = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return debectname;

        }
        /// <summary>
        /// Returns every defect the procedure lists, or an empty list when there are none.
        /// </summary>
        public static List<DefectModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<DefectModel> objDefectList = new List<DefectModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                {
                    var defect = ConvertDataRowToObject(iDataReader);

                    defect.DefectCode = iDataReader["DefectCode"].ToString();
                    defect.DefectTitle = iDataReader["DefectTitle"].ToString();


                    objDefectList.Add(defect);
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return objDefectList;
        }
        /// <summary>
        /// Updates a defect from the model. Both the int DefectID and the Guid GDefectID are sent,
        /// and an empty GDefectID or GDefectGroupID goes out as NULL. The procedure decides which
        /// key selects the row.
        /// </summary>
        public static void Update(DefectModel crmdefectModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@DefectID", crmdefectModel.DefectID);
            if (crmdefectModel.GDefectID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GDefectID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GDefectID", crmdefectModel.GDefectID);
            if (crmdefectModel.GDefectGroupID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GDefectGroupID", crmdefectModel.GDefectGroupID);
            cmd.Parameters.AddWithValue("@DefectCode", crmdefectModel.DefectCode);
            cmd.Parameters.AddWithValue("@DefectTitle", crmdefectModel.DefectTitle);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Deletes a single defect by Guid. DeleteByGDefectGroupID below removes every defect of a
        /// group in one call.
        /// </summary>
        public static void Delete(Guid gDefectID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gDefectID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GDefectID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GDefectID", gDefectID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        public static void DeleteByGDefectGroupID(Guid gDefectGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectDeleteByGDefectGroupID";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gDefectGroupID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GDefectGroupID", gDefectGroupID);
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }


        /// <summary>
        /// Proposes the next defect code as five-digit, zero-padded text. Any exception, whether
        /// from building the command or running the query, is caught, and the method then returns
        /// an empty string. Callers must treat "" as meaning no code was produced.
        /// </summary>
        public static string GetNewCode(SqlConnection sqlcon = null, SqlTransaction sqlTran = null) //GetNewDefectCode
        {
            string newCode = "";
            // cmd is declared outside the try so the finally can release its connection. It stays
            // null if ConfigureCommand throws, which the null check below covers.
            SqlCommand cmd = null;
            try
            {
                // Codes 00007 and 00012 give MAX 12, so the query returns 13 and PadLeft makes
                // 00013. An empty table gives ISNULL(NULL, 0) + 1 = 1, or 00001. A stored code
                // that cannot be cast to INT makes the query fail, which ends in the empty-string
                // result.
                string commandText = " SELECT ISNULL(MAX(CAST(DefectCode AS INT)), 0) + 1 FROM CRMDefect";


                cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);
                cmd.CommandText = commandText;
                // The aggregate query always returns one row, even for an empty table. PadLeft
                // never shortens, so a result of 123456 stays six digits.
                newCode = cmd.ExecuteScalar().ToString().PadLeft(5, '0');
            }
            catch
            {
            }
            finally
            {
                if (cmd != null)
                    DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return newCode;
        }


        /// <summary>
        /// Returns true when another defect, one whose GDefectId differs from the given Guid,
        /// already has this code. Passing the edited defect's own Guid keeps it out of the check.
        /// Rows whose GDefectId is NULL never match, since a comparison with &lt;&gt; against NULL
        /// is not true.
        /// </summary>
        public static bool IsDuplicateCode(string DefectCode,Guid GDefectId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);
            // TOP 1 1 stops at the first match and returns the constant 1, so the result is either
            // 1 or no row at all.
            cmd.CommandText = "SELECT TOP 1 1 FROM CRMDefect WHERE DefectCode = @DefectCode AND GDefectId <> @GDefectId";
            cmd.Parameters.AddWithValue("@GDefectId", GDefectId);
            cmd.Parameters.AddWithValue("@DefectCode", DefectCode);
            object result;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            // ExecuteScalar gives null when no row matches, which falls through to false. The
            // constant is compared as text, so its numeric type does not matter.
            if (result != null && result.ToString() == "1")
                return true;
            return false;
        }


        /// <summary>
        /// Finds a defect by exact code with inline SQL and returns null when the code is unknown.
        /// SELECT * must include the columns ConvertDataRowToObject reads. With no ORDER BY, the
        /// server picks which row comes back when several defects share the code.
        /// </summary>
        public static DefectModel SelectByDefectCode(string DefectCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "SELECT TOP 1 * FROM CRMDefect WHERE DefectCode = @DefectCode";


            cmd.Parameters.AddWithValue("@DefectCode", DefectCode);
            IDataReader iDataReader = null;
            DefectModel objDefect = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                if (iDataReader.Read())
                    objDefect = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return objDefect;
        }
        #endregion
    }
}
