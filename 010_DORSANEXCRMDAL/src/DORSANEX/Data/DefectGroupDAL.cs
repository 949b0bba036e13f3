/*
 * Keeps defect groups, each with an int DefectGroupID, a Guid GDefectGroupID, a code and a title.
 * Insert, both Select overloads, SelectAll, Update and Delete call usp_CRMDefectGroup stored
 * procedures, while GetNewCode and IsDuplicateCode run inline SQL against CRMDefectGroup. Each
 * method gets its command from DorsanexConnectionManager.ConfigureCommand and returns the
 * connection through CloseConnection in a finally block with the caller's transaction. Reads go
 * through ConvertDataRowToObject. The two code helpers follow the same queries as those in
 * DefectDAL, applied to group codes.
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
    public sealed class DefectGroupDAL
    {
        #region Constructors
        /// <summary>
        /// Construction is blocked; the class is used only through its static methods.
        /// </summary>
        private DefectGroupDAL() { }

        /// <summary>
        /// Builds a DefectGroupModel from the current reader row. The result set must carry
        /// DefectGroupID, GDefectGroupID, DefectGroupCode and DefectGroupTitle, and NULL text
        /// columns come out as empty strings.
        /// </summary>
        static DefectGroupModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            DefectGroupModel objcrmdefectgroupModel = new DefectGroupModel();
            if (iDataReader["DefectGroupID"] != DBNull.Value)
                objcrmdefectgroupModel.DefectGroupID = int.Parse(iDataReader["DefectGroupID"].ToString());
            if (iDataReader["GDefectGroupID"] != DBNull.Value)
                objcrmdefectgroupModel.GDefectGroupID = new Guid(iDataReader["GDefectGroupID"].ToString());
            objcrmdefectgroupModel.DefectGroupCode = iDataReader["DefectGroupCode"].ToString();
            objcrmdefectgroupModel.DefectGroupTitle = iDataReader["DefectGroupTitle"].ToString();
            return objcrmdefectgroupModel;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Adds a group from its code and title and returns the Guid the procedure hands back as
        /// its scalar. No Guid is sent, so the new key comes from the database side.
        /// </summary>
        public static Guid Insert(DefectGroupModel crmdefectgroupModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectGroupInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@DefectGroupCode", crmdefectgroupModel.DefectGroupCode);
            cmd.Parameters.AddWithValue("@DefectGroupTitle", crmdefectgroupModel.DefectGroupTitle);
            Guid gDefectGroupID;
            try
            {
                // An empty result makes the Guid constructor throw FormatException, and the
                // finally still releases the connection.
                gDefectGroupID = new Guid(Convert.ToString(cmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return gDefectGroupID;
        }
        /// <summary>
        /// Returns the group with the given Guid, or null if there is none. Guid.Empty is sent as
        /// NULL.
        /// </summary>
        public static DefectGroupModel Select(Guid gDefectGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectGroupSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            if (gDefectGroupID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GDefectGroupID", gDefectGroupID);
            IDataReader iDataReader = null;
            DefectGroupModel objDefectGroup = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                if (iDataReader.Read())
                    objDefectGroup = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return objDefectGroup;
        }
        /// <summary>
        /// Looks up a group by its int DefectGroupID through a separate procedure, returning null
        /// if no row comes back.
        /// </summary>
        public static DefectGroupModel Select(int defectGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectGroupSelectByCRMDefectGroupId";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@DefectGroupID", defectGroupID);
            IDataReader iDataReader = null;
            DefectGroupModel objDefectGroup = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                if (iDataReader.Read())
                    objDefectGroup = ConvertDataRowToObject(iDataReader);
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return objDefectGroup;
        }
        /// <summary>
        /// Lists all groups. An empty table gives an empty list, never null.
        /// </summary>
        public static List<DefectGroupModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectGroupSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<DefectGroupModel> objDefectGroupList = new List<DefectGroupModel>();
            IDataReader iDataReader = null;
            try
            {
                iDataReader = cmd.ExecuteReader();
                while (iDataReader.Read())
                {
                    objDefectGroupList.Add(ConvertDataRowToObject(iDataReader));
                }
            }
            finally
            {
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return objDefectGroupList;
        }
        /// <summary>
        /// Sends both keys together with the new code and title. An empty GDefectGroupID goes out
        /// as NULL, and the procedure decides which key selects the row.
        /// </summary>
        public static void Update(DefectGroupModel crmdefectgroupModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectGroupUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@DefectGroupID", crmdefectgroupModel.DefectGroupID);
            if (crmdefectgroupModel.GDefectGroupID.Equals(Guid.Empty))
                cmd.Parameters.AddWithValue("@GDefectGroupID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GDefectGroupID", crmdefectgroupModel.GDefectGroupID);
            cmd.Parameters.AddWithValue("@DefectGroupCode", crmdefectgroupModel.DefectGroupCode);
            cmd.Parameters.AddWithValue("@DefectGroupTitle", crmdefectgroupModel.DefectGroupTitle);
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
        /// Deletes one group by Guid; Guid.Empty is sent as NULL.
        /// </summary>
        public static void Delete(Guid gDefectGroupID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);

            cmd.CommandText = "usp_CRMDefectGroupDelete";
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
        /// Returns the next group code as five-digit, zero-padded text: 00004 after a highest code
        /// of 3, or 00001 for an empty table. The command is created inside the outer try, so the
        /// inner finally runs only once a command exists. The outer catch turns any failure into an
        /// empty string, including a non-numeric code that breaks the CAST.
        /// </summary>
        public static string GetNewCode(SqlConnection sqlcon = null, SqlTransaction sqlTran = null) //GetNewDefectgroupCode
        {
            string newCode = "";
            try
            {
                string commandText = " SELECT ISNULL(MAX(CAST(DefectGroupCode AS INT)), 0) + 1 FROM CRMDefectGroup";


                SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);
                cmd.CommandText = commandText;
                try
                {
                    // PadLeft pads but never cuts, so a value past 99999 keeps all its digits.
                    newCode = cmd.ExecuteScalar().ToString().PadLeft(5, '0');
                }
                finally
                {
                    DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
                }
            }
            catch
            {
            }
            return newCode;
        }


        /// <summary>
        /// Returns true when another group, one whose GDefectGroupId differs from the given Guid,
        /// already uses the code. Passing the group's own Guid lets an unchanged code pass during
        /// an edit. Rows with a NULL GDefectGroupId never match, because a comparison with &lt;&gt;
        /// against NULL is not true.
        /// </summary>
        public static bool IsDuplicateCode(string DefectGroupCode, Guid GDefectGroupId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null)
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran);
            cmd.CommandText = "SELECT TOP 1 1 FROM CRMDefectGroup WHERE DefectGroupCode = @DefectGroupCode AND GDefectGroupId <> @GDefectGroupId";
            cmd.Parameters.AddWithValue("@GDefectGroupId", GDefectGroupId);
            cmd.Parameters.AddWithValue("@DefectGroupCode", DefectGroupCode);
            object result;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            // ExecuteScalar returns null when no row matches, which gives false. A match returns
            // the constant 1.
            if (result != null && result.ToString() == "1")
                return true;
            return false;
        }

        #endregion
    }
}
