/*
 * Maps activity statement rows (each linked to a master by its Guid and to an activity kind)
 * between SQL Server and CRMActivityStatementModel objects. Every public method follows the same
 * sequence: get a command from DorsanexConnectionManager.ConfigureCommand with the caller's
 * connection, transaction and database name, add parameters, execute, then in a finally block
 * close any reader and pass the command's connection and transaction to CloseConnection. Because
 * that step is in a finally block, it runs whether execution succeeds or throws. Readers become
 * models through the shared ConvertDataRowToObject, so every query feeding it must return the same
 * nine columns. Guid.Empty arguments are sent as SQL NULL rather than as the zero Guid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Holds no fields; every member is static and each call builds and executes its own command.
    /// </summary>
    public sealed class CRMActivityStatementDAL
    {
        /// <summary>
        /// Reads columns by name from the reader's current row. A query that lacks any of them,
        /// including CRMActivityKindName, which comes from a join, makes the reader's indexer
        /// throw. Typed fields are assigned only when the column is not DBNull, so a NULL leaves
        /// the model's default. Each value goes through ToString and is parsed back: a bit column
        /// reads as "True", and Boolean.Parse turns that into true.
        /// </summary>
        private static CRMActivityStatementModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMActivityStatementModel crmactivitystatementModel = new CRMActivityStatementModel();
            if (!(iDataReader["CRMActivityStatementID"] == DBNull.Value)) crmactivitystatementModel.CRMActivityStatementID = Int32.Parse(iDataReader["CRMActivityStatementID"].ToString());
            if (!(iDataReader["GCRMActivityStatementID"] == DBNull.Value)) crmactivitystatementModel.GCRMActivityStatementID = new Guid(iDataReader["GCRMActivityStatementID"].ToString());
            if (!(iDataReader["GCRMActivityStatementMasterID"] == DBNull.Value)) crmactivitystatementModel.GCRMActivityStatementMasterID = new Guid(iDataReader["GCRMActivityStatementMasterID"].ToString());
            if (!(iDataReader["CRMActivityKindID"] == DBNull.Value)) crmactivitystatementModel.CRMActivityKindID = Int32.Parse(iDataReader["CRMActivityKindID"].ToString());
            // There is no DBNull check here. DBNull.Value.ToString() returns an empty string, so a
            // NULL kind name or description arrives as "" rather than null.
            crmactivitystatementModel.CRMActivityKindName = iDataReader["CRMActivityKindName"].ToString();
            if (!(iDataReader["IsForce"] == DBNull.Value)) crmactivitystatementModel.IsForce = Boolean.Parse(iDataReader["IsForce"].ToString());
            if (!(iDataReader["IsPeriod"] == DBNull.Value)) crmactivitystatementModel.IsPeriod = Boolean.Parse(iDataReader["IsPeriod"].ToString());
            // Decimal.Parse uses the same current culture that ToString just used. A value such as
            // 1.5 therefore round-trips even where the decimal separator is a comma.
            if (!(iDataReader["PriodStep"] == DBNull.Value)) crmactivitystatementModel.PriodStep = Decimal.Parse(iDataReader["PriodStep"].ToString());
            crmactivitystatementModel.CDescription = iDataReader["CDescription"].ToString();

            return crmactivitystatementModel;
        }

        /// <summary>
        /// Neither key of the new row is sent. The procedure's scalar result is parsed as the new
        /// row's Guid and returned. If no value comes back, Convert.ToString yields an empty string
        /// and new Guid throws FormatException; the finally block has already run by then.
        /// </summary>
        public static Guid Insert(CRMActivityStatementModel CrmActivitystatement, SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementInsert";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // A Guid.Empty master is stored as NULL, so a statement can be inserted without a
            // master.
            if (CrmActivitystatement.GCRMActivityStatementMasterID==default(Guid)) sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", CrmActivitystatement.GCRMActivityStatementMasterID);
            sqlCmd.Parameters.AddWithValue("@CRMActivityKindID", CrmActivitystatement.CRMActivityKindID);
            sqlCmd.Parameters.AddWithValue("@IsForce", CrmActivitystatement.IsForce);
            sqlCmd.Parameters.AddWithValue("@IsPeriod", CrmActivitystatement.IsPeriod);
            sqlCmd.Parameters.AddWithValue("@PriodStep", CrmActivitystatement.PriodStep);
            sqlCmd.Parameters.AddWithValue("@CDescription", CrmActivitystatement.CDescription);

            Guid gGCRMActivityStatementID;
            try
            {
                gGCRMActivityStatementID = new Guid(Convert.ToString(sqlCmd.ExecuteScalar()));
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return gGCRMActivityStatementID;
        }

        /// <summary>
        /// Looks up one statement by its Guid. Returns null when the procedure yields no row, and
        /// reads only the first row if it yields several.
        /// </summary>
        public static CRMActivityStatementModel Select(Guid gCRMActivityStatementID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementSelect";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            // Guid.Empty is sent as NULL, so what a NULL key matches is decided by the procedure.
            if (gCRMActivityStatementID==default(Guid)) sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementID", gCRMActivityStatementID);

            CRMActivityStatementModel crmactivitystatementModel = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read())
                    crmactivitystatementModel = ConvertDataRowToObject(iDataReader);
                    
            }
            finally
            {
                // The null check covers ExecuteReader throwing before any reader exists. The
                // reader is closed before the connection is handed to CloseConnection.
                if (iDataReader != null) iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return crmactivitystatementModel;
        }
        /// <summary>
        /// Integer-key overload. Unlike the Guid overloads, no value is mapped to NULL here, so 0
        /// is sent as 0.
        /// </summary>
        public static CRMActivityStatementModel Select(int cRMActivityStatementID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementSelectByCRMActivityStatementId";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@CRMActivityStatementID", cRMActivityStatementID);

            CRMActivityStatementModel crmactivitystatementModel = null;
            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                if (iDataReader.Read())
                    crmactivitystatementModel = ConvertDataRowToObject(iDataReader);
                    
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return crmactivitystatementModel;
        }
        /// <summary>
        /// Returns every statement under one master. The list is created before execution, so no
        /// matching rows gives an empty list, never null.
        /// </summary>
        public static List<CRMActivityStatementModel> SelectByGCRMActivityStatementMasterID(Guid gCRMActivityStatementMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementSelectByGCRMActivityStatementMasterID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gCRMActivityStatementMasterID==default(Guid)) sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", gCRMActivityStatementMasterID);

            List<CRMActivityStatementModel> listcrmactivitystatementModeles = new List<CRMActivityStatementModel>();

            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                    listcrmactivitystatementModeles.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return listcrmactivitystatementModeles;
        }
        /// <summary>
        /// Returns the first column of the first row exactly as ExecuteScalar gives it. That is
        /// null when there are no rows and DBNull.Value when the cell is NULL, so callers must
        /// check for both before casting.
        /// </summary>
        public static object SelectByGCRMActivityStatementMasterIDTop(Guid gCRMActivityStatementMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementSelectByGCRMActivityStatementMasterIDTop";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gCRMActivityStatementMasterID==default(Guid)) sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", gCRMActivityStatementMasterID);

            object Result;
            try
            {
                Result = sqlCmd.ExecuteScalar();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return Result;
        }
        /// <summary>
        /// Returns all statements. As with the master lookup, an empty table gives an empty list
        /// rather than null.
        /// </summary>
        public static List<CRMActivityStatementModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementSelectAll";
            sqlCmd.CommandType = CommandType.StoredProcedure;

            List<CRMActivityStatementModel> listcrmactivitystatementModeles = new List<CRMActivityStatementModel>();

            IDataReader iDataReader = null;
            try
            {
                iDataReader = sqlCmd.ExecuteReader();
                while (iDataReader.Read())
                    listcrmactivitystatementModeles.Add(ConvertDataRowToObject(iDataReader));
            }
            finally
            {
                if (iDataReader != null) iDataReader.Close();

                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return listcrmactivitystatementModeles;
        }
        /// <summary>
        /// Sends both the integer key and the Guid key along with every editable column. Guid.Empty
        /// values are mapped to NULL, as in Insert.
        /// </summary>
        public static void Update(CRMActivityStatementModel crmactivitystatementModel, SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementUpdate";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            sqlCmd.Parameters.AddWithValue("@CRMActivityStatementID", crmactivitystatementModel.CRMActivityStatementID);
            if (crmactivitystatementModel.GCRMActivityStatementID==default(Guid)) sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementID", crmactivitystatementModel.GCRMActivityStatementID);
            if (crmactivitystatementModel.GCRMActivityStatementMasterID==default(Guid)) sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", crmactivitystatementModel.GCRMActivityStatementMasterID);
            sqlCmd.Parameters.AddWithValue("@CRMActivityKindID", crmactivitystatementModel.CRMActivityKindID);
            sqlCmd.Parameters.AddWithValue("@IsForce", crmactivitystatementModel.IsForce);
            sqlCmd.Parameters.AddWithValue("@IsPeriod", crmactivitystatementModel.IsPeriod);
            sqlCmd.Parameters.AddWithValue("@PriodStep", crmactivitystatementModel.PriodStep);
            sqlCmd.Parameters.AddWithValue("@CDescription", crmactivitystatementModel.CDescription);

            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Deletes one statement by Guid; a Guid.Empty argument is sent as NULL.
        /// </summary>
        public static void Delete(Guid gCRMActivityStatementID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementDelete";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gCRMActivityStatementID==default(Guid)) sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementID", gCRMActivityStatementID);

            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }
        /// <summary>
        /// Removes all statements of one master with a single command; it is the delete counterpart
        /// of SelectByGCRMActivityStatementMasterID.
        /// </summary>
        public static void DeleteByGCRMActivityStatementMasterID(Guid gCRMActivityStatementMasterID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null ,string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "usp_CRMActivityStatementDeleteByGCRMActivityStatementMasterID";
            sqlCmd.CommandType = CommandType.StoredProcedure;
            if (gCRMActivityStatementMasterID==default(Guid)) sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", DBNull.Value); else sqlCmd.Parameters.AddWithValue("@GCRMActivityStatementMasterID", gCRMActivityStatementMasterID);

            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Finds the statements for one GEshterakTypeId and one GKalaID on a given date. A
        /// statement qualifies when its master has that GEshterakTypeID, is linked to the kala
        /// through CRMActivityStatementMasterToKala, and has a FromDate–ToDate range containing
        /// FactDate. BETWEEN includes both ends, so a FactDate equal to ToDate still matches.
        /// Because all joins are inner, a master with two link rows for the same kala returns each
        /// statement twice.
        /// </summary>
        public static List<CRMActivityStatementModel> SelectByKalaDate(Guid GEshterakTypeId, Guid GKalaID, string FactDate, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // This is inline SQL rather than a procedure. It selects the same nine columns that
            // ConvertDataRowToObject reads, joining CRMActivityKind to supply the kind name.
            string selectQuery = @"SELECT     CAS.CRMActivityStatementID, CAS.GCRMActivityStatementID, CAS.GCRMActivityStatementMasterID, CAS.CRMActivityKindID, CAS.IsForce, CAS.IsPeriod, 
                                                      CAS.PriodStep, CAS.CDescription, CAK.CRMActivityKindName
                                FROM         dbo.CRMActivityStatement AS CAS INNER JOIN
                                                      dbo.CRMActivityKind AS CAK ON CAS.CRMActivityKindID = CAK.CRMActivityKindID INNER JOIN
                                                      dbo.CRMActivityStatementMaster AS CASM ON CAS.GCRMActivityStatementMasterID = CASM.GCRMActivityStatementMasterID INNER JOIN
                                                      dbo.CRMActivityStatementMasterToKala AS CASMK ON CASM.GCRMActivityStatementMasterID = CASMK.GCRMActivityStatementMasterID
                                WHERE     (CASM.GEshterakTypeID = @GEshterakTypeID) AND (CASMK.GKalaID = @GKalaID) AND (@FactDate BETWEEN CASM.FromDate AND CASM.ToDate)";

            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // CommandType is not set here, unlike in the other methods, so this relies on the
            // command running as Text, the SqlCommand default.
            sqlCmd.CommandText = selectQuery;
            sqlCmd.Parameters.AddWithValue("@GEshterakTypeId", GEshterakTypeId);
            sqlCmd.Parameters.AddWithValue("@GKalaID", GKalaID);
            // FactDate is a string, so AddWithValue sends it as nvarchar. The BETWEEN comparison
            // then follows SQL Server's conversion rules against the types of FromDate and ToDate,
            // so the string must be in a format those columns compare correctly with.
            sqlCmd.Parameters.AddWithValue("@FactDate", FactDate);

            // An empty list is returned when nothing matches.
            List<CRMActivityStatementModel> listcrmVaziyatModeless = new List<CRMActivityStatementModel>();
            IDataReader reader = null;
            try
            {
                reader = sqlCmd.ExecuteReader();
                while (reader.Read())
                    listcrmVaziyatModeless.Add(ConvertDataRowToObject(reader));
            }
            finally
            {
                if (reader != null) reader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return listcrmVaziyatModeless;

        }
    }
}
