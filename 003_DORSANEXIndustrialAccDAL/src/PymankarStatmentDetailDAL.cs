/*
 * Reads and writes rows of the PymankarStatmentDetail table, each tying a statement id to a
 * service id and a price, through static methods on a class that cannot be instantiated. Every
 * method gets its SqlCommand from DorsanexConnectionManager.ConfigureCommand with the caller's
 * optional connection, transaction and database name. It then runs one SQL batch and passes the
 * command's connection and the transaction to CloseConnection before returning. The two lookups by
 * key join ServiceInfo to fill ServiceCode and ServiceName and map each row through
 * ConvertDataRowToObject, while SelectByPersonId builds slimmer objects of its own.
 */
using System;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
using System.Collections.Generic;
using System.Data.Common;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Holds no fields, so calls share work only through the sqlcon and sqlTran a caller passes to
    /// each of them.
    /// </summary>
    public class PymankarStatmentDetailDAL
    {
        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private PymankarStatmentDetailDAL() { }

        /// <summary>
        /// Convert a DataRow to a PymankarStatmentDetailModel object
        /// </summary>
        /// <param name="iDataReader">Data</param>
        /// <returns></returns>
        private static PymankarStatmentDetailModel ConvertDataRowToObject(System.Data.IDataReader iDataReader)
        {
            // Maps the reader's current row, so the caller must already have called Read and got
            // true. Each Guid and the Price are set only when the column is not DBNull, leaving
            // the model's defaults otherwise. ServiceCode and ServiceName are read with ToString,
            // so a NULL there becomes an empty string. The reader must expose all six named
            // columns, and of the queries here only the two joined to ServiceInfo supply them.
            PymankarStatmentDetailModel objPymankarStatmentDetailModel = new PymankarStatmentDetailModel();
            if (iDataReader["GPymankarStatmentDetailID"] != DBNull.Value)
                objPymankarStatmentDetailModel.GPymankarStatmentDetailID = new Guid(iDataReader["GPymankarStatmentDetailID"].ToString());
            if (iDataReader["GPymankarStatementID"] != DBNull.Value)
                objPymankarStatmentDetailModel.GPymankarStatementID = new Guid(iDataReader["GPymankarStatementID"].ToString());
            if (iDataReader["GServiceID"] != DBNull.Value)
                objPymankarStatmentDetailModel.GServiceID = new Guid(iDataReader["GServiceID"].ToString());
            objPymankarStatmentDetailModel.ServiceCode = iDataReader["ServiceCode"].ToString();
            objPymankarStatmentDetailModel.ServiceName = iDataReader["ServiceName"].ToString();
            if (iDataReader["Price"] != DBNull.Value)
                objPymankarStatmentDetailModel.Price = Decimal.Parse(iDataReader["Price"].ToString());
            return objPymankarStatmentDetailModel;
        }

        /// <summary>
        /// Insert PymankarStatmentDetailModel to Database
        /// </summary>
        /// <param name="PymankarStatmentDetailModel"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <returns></returns>
        public static System.Guid Insert(PymankarStatmentDetailModel PymankarStatmentDetailModel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The script declares a NEWID() value, writes it as the new row's id and returns it.
            string Str = @"DECLARE @GPymankarStatmentDetailID uniqueidentifier
SET @GPymankarStatmentDetailID = NEWID()

INSERT INTO PymankarStatmentDetail (GPymankarStatmentDetailID, GPymankarStatementID, GServiceID, Price) 
VALUES  (@GPymankarStatmentDetailID, @GPymankarStatementID, @GServiceID, @Price)

SELECT @GPymankarStatmentDetailID AS GPymankarStatmentDetailID";

            // The new id comes from the server-side script, so any GPymankarStatmentDetailID
            // already set on the model is ignored.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = Str;
            // An empty Guid, the model's unset value, is sent as NULL rather than as a key. For
            // example, a model with only Price set inserts a row with both foreign keys NULL. Such
            // a row has no ServiceInfo match, so Select and SelectByMaster will not return it.
            if (PymankarStatmentDetailModel.GPymankarStatementID == new Guid())
                cmd.Parameters.AddWithValue("@GPymankarStatementID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GPymankarStatementID", PymankarStatmentDetailModel.GPymankarStatementID);
            if (PymankarStatmentDetailModel.GServiceID == new Guid())
                cmd.Parameters.AddWithValue("@GServiceID", DBNull.Value);
            else
                cmd.Parameters.AddWithValue("@GServiceID", PymankarStatmentDetailModel.GServiceID);
            cmd.Parameters.AddWithValue("@Price", PymankarStatmentDetailModel.Price);

            Guid ReturnVal = Guid.Empty;
            // ExecuteScalar returns the first column of the first row, which is the id from the
            // script's final SELECT, and it is turned back into a Guid through its string form.
            ReturnVal = new Guid(Convert.ToString(cmd.ExecuteScalar()));

            // Runs after the scalar has been read, so the id is already in hand when the
            // connection is handed back.
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

            return ReturnVal;
        }


        /// <summary>
        /// Select PymankarStatmentDetailModel from Database
        /// </summary>
        /// <param name="GPymankarStatmentDetailID"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <returns></returns>
        public static PymankarStatmentDetailModel Select(System.Guid GPymankarStatmentDetailID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Looks up one detail by its own id. Because of the INNER JOIN, a detail whose
            // GServiceID is NULL or has no ServiceInfo row is not found, and the method then
            // returns null, the same as for an unknown id.
            System.Data.SqlClient.SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = @"SELECT  dbo.PymankarStatmentDetail.GPymankarStatmentDetailID, dbo.PymankarStatmentDetail.GPymankarStatementID, dbo.PymankarStatmentDetail.GServiceID, 
                         dbo.PymankarStatmentDetail.Price, dbo.ServiceInfo.ServiceCode, dbo.ServiceInfo.ServiceName, dbo.ServiceInfo.vahed1
FROM            dbo.PymankarStatmentDetail INNER JOIN
                         dbo.ServiceInfo ON dbo.PymankarStatmentDetail.GServiceID = dbo.ServiceInfo.GServiceID
WHERE        (dbo.PymankarStatmentDetail.GPymankarStatmentDetailID = @GPymankarStatmentDetailID)";

            cmd.Parameters.AddWithValue("@GPymankarStatmentDetailID", GPymankarStatmentDetailID);

            System.Data.IDataReader iDataReader = cmd.ExecuteReader();
            PymankarStatmentDetailModel PymankarStatmentDetailModel = null;
            // Only the first row is mapped; the id is matched by equality, so at most one row is
            // expected.
            if (iDataReader.Read())
            {
                PymankarStatmentDetailModel = ConvertDataRowToObject(iDataReader);
            }
            iDataReader.Close();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

            return PymankarStatmentDetailModel;
        }

        /// <summary>
        /// Select a list of PymankarStatmentDetailModel By GPymankarStatmentID
        /// </summary>
        /// <param name="GPymankarStatmentID"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        /// <returns>List<PymankarStatmentDetailModel></returns>
        public static List<PymankarStatmentDetailModel> SelectByMaster(System.Guid GPymankarStatmentID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Returns every detail of one statement in whatever order the server yields, since the
            // query has no ORDER BY. An unknown id gives an empty list, never null, and as in
            // Select, details without a matching service are left out.
            System.Data.SqlClient.SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = @"SELECT dbo.PymankarStatmentDetail.GPymankarStatmentDetailID, dbo.PymankarStatmentDetail.GPymankarStatementID, 
    dbo.PymankarStatmentDetail.GServiceID, dbo.PymankarStatmentDetail.Price, dbo.ServiceInfo.ServiceCode, dbo.ServiceInfo.ServiceName, dbo.ServiceInfo.vahed1
FROM   dbo.PymankarStatmentDetail INNER JOIN dbo.ServiceInfo ON dbo.PymankarStatmentDetail.GServiceID = dbo.ServiceInfo.GServiceID
WHERE  dbo.PymankarStatmentDetail.GPymankarStatementID = @GPymankarStatementID";

            cmd.Parameters.AddWithValue("@GPymankarStatementID", GPymankarStatmentID);

            System.Data.IDataReader iDataReader = cmd.ExecuteReader();
            List<PymankarStatmentDetailModel> listPymankarStatmentDetailModel = new List<PymankarStatmentDetailModel>();
            while (iDataReader.Read())
            {
                listPymankarStatmentDetailModel.Add(ConvertDataRowToObject(iDataReader));
            }
            iDataReader.Close();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

            return listPymankarStatmentDetailModel;
        }

        public static List<PymankarStatmentDetailModel> SelectByPersonId(Guid PersonId, string PDate, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            System.Data.SqlClient.SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText = @"SELECT DISTINCT Psd.GServiceID, Psd.Price
FROM  dbo.PymankarStatement AS Ps INNER JOIN
    dbo.PymankarStatmentDetail AS Psd ON Ps.GPymankarStatementID = Psd.GPymankarStatementID INNER JOIN
    dbo.PymankarToPymankarStatement AS Ptps ON Ps.GPymankarStatementID = Ptps.GPymankarStatementID INNER JOIN
    dbo.PersonToPymankar AS Ptp ON Ptps.GPersonToPymankarID = Ptp.GPersonToPymankarID
WHERE Ptp.GPersonID = @PersonID AND @PDate BETWEEN Ps.FromDate AND Ps.ToDate";

            cmd.Parameters.AddWithValue("@PersonId", PersonId);
            // PDate is bound as a .NET string, so AddWithValue sends it as nvarchar, and its
            // format must suit the comparison with FromDate and ToDate.
            cmd.Parameters.AddWithValue("@PDate", PDate);

            System.Data.IDataReader iDataReader = cmd.ExecuteReader();
            List<PymankarStatmentDetailModel> listPystm = new List<PymankarStatmentDetailModel>();
            while (iDataReader.Read())
            {
                // Items are built here instead of with ConvertDataRowToObject because the query
                // returns only GServiceID and Price, so every other field of each item keeps the
                // model's default.
                PymankarStatmentDetailModel objPymankarStatmentDetailModel = new PymankarStatmentDetailModel();
                if (iDataReader["GServiceID"] != DBNull.Value)
                    objPymankarStatmentDetailModel.GServiceID = new Guid(iDataReader["GServiceID"].ToString());
                if (iDataReader["Price"] != DBNull.Value)
                    objPymankarStatmentDetailModel.Price = Decimal.Parse(iDataReader["Price"].ToString());
                listPystm.Add(objPymankarStatmentDetailModel);
            }
            iDataReader.Close();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

            return listPystm;
            
        }

        /// <summary>
        /// Delete object by GPymankarStatementID from Database
        /// </summary>
        /// <param name="GPymankarStatementID"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>
        public static void DeleteByGPymankarStatementID(System.Guid GPymankarStatementID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Removes every detail of the given statement in one command; zero matching rows is
            // not an error.
            cmd.CommandText = "Delete From PymankarStatmentDetail where GPymankarStatementID = @GPymankarStatementID";
            cmd.Parameters.AddWithValue("@GPymankarStatementID", GPymankarStatementID);
            cmd.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }

   }
}
