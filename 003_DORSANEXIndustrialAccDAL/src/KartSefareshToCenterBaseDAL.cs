/*
 * Reads and writes the rows that charge a production order card to cost centres. Every public
 * method follows the same path: ConfigureCommand supplies a command on an open connection, the
 * method runs a stored procedure or inline SQL, and CloseConnection closes the connection only if
 * no transaction was passed. Readers turn each row into a model through ConvertDataRowToObject.
 * SelectNewCode and IsDuplicateCode handle the per-card numbering. SelectByKala_GheteId works
 * differently: it converts the stored time strings into seconds in SQL and totals them per cost
 * centre.
 */
using DORSANEX.IndustrialAccModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Static data access for the records that charge a production order card (GKartSefareshId) to
    /// cost centres. Every method takes an optional connection, transaction and database name and
    /// hands them to DorsanexConnectionManager.ConfigureCommand.
    /// </summary>
    public sealed class KartSefareshToCenterBaseDAL
    {
        /// <summary>
        /// All members are static, and the private constructor prevents instances.
        /// </summary>
        private KartSefareshToCenterBaseDAL() { }

        /// <summary>
        /// Expects the reader to be positioned on a row that has every column read below. Several
        /// column names differ from the property names they fill: Kala_GheteName, Vahed1,
        /// ServiceCode and SundryCode.
        /// </summary>
        private static KartSefareshToCenterBaseModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            KartSefareshToCenterBaseModel model = new KartSefareshToCenterBaseModel();
            // The two Guid keys and the integer id are read without a DBNull check, so a NULL
            // there ends in a FormatException.
            model.GKartSefareshToCenterBaseId = new Guid(iDataReader["GKartSefareshToCenterBaseId"].ToString());
            model.KartSefareshToCenterBaseId = int.Parse(iDataReader["KartSefareshToCenterBaseId"].ToString());
            model.GKartSefareshId = new Guid(iDataReader["GKartSefareshId"].ToString());
            // A NULL string column becomes an empty string, because DBNull.ToString returns
            // String.Empty.
            model.KartSefareshToCBNo = iDataReader["KartSefareshToCBNo"].ToString();
            model.KartSefareshToCBDate = iDataReader["KartSefareshToCBDate"].ToString();
            model.AtfNo = iDataReader["AtfNo"].ToString();
            // Nullable columns are guarded, and when they are NULL the model property keeps its
            // default value.
            if (iDataReader["GCbId"] != DBNull.Value) model.GCbId = new Guid(iDataReader["GCbId"].ToString());
            model.PersonelFunction = iDataReader["PersonelFunction"].ToString();
            model.MachineFunction = iDataReader["MachineFunction"].ToString();
            model.CbCode = iDataReader["CbCode"].ToString();
            model.CbName = iDataReader["CbName"].ToString();
            if (iDataReader["GKala_Gheteh_Id"] != DBNull.Value) model.GKala_Gheteh_Id = new Guid(iDataReader["GKala_Gheteh_Id"].ToString());
            model.Kala_Gheteh_Name = iDataReader["Kala_GheteName"].ToString();
            if (iDataReader["GKalaId"] != DBNull.Value) model.GKalaId = new Guid(iDataReader["GKalaId"].ToString());
            model.KalaNo = iDataReader["KalaNo"].ToString();
            model.KalaName = iDataReader["KalaName"].ToString();
            model.Vahed = iDataReader["Vahed1"].ToString();
            // decimal.Parse runs on the text form of the value, so it uses the current culture's
            // number format.
            if (iDataReader["KalaQuantity"] != DBNull.Value) model.KalaQuantity = decimal.Parse(iDataReader["KalaQuantity"].ToString());
            if (iDataReader["KalaUnitPrice"] != DBNull.Value) model.KalaUnitPrice = decimal.Parse(iDataReader["KalaUnitPrice"].ToString());
            if (iDataReader["GServiceId"] != DBNull.Value) model.GServiceId = new Guid(iDataReader["GServiceId"].ToString());
            model.ServiceNo = iDataReader["ServiceCode"].ToString();
            model.ServiceName = iDataReader["ServiceName"].ToString();
            if (iDataReader["ServiceQuantity"] != DBNull.Value) model.ServiceQuantity = decimal.Parse(iDataReader["ServiceQuantity"].ToString());
            if (iDataReader["ServiceUnitPrice"] != DBNull.Value) model.ServiceUnitPrice = decimal.Parse(iDataReader["ServiceUnitPrice"].ToString());
            if (iDataReader["GProductId"] != DBNull.Value) model.GProductId = new Guid(iDataReader["GProductId"].ToString());
            model.ProductNo = iDataReader["ProductNo"].ToString();
            model.ProductName = iDataReader["ProductName"].ToString();
            model.ProductUnit = iDataReader["ProductUnit"].ToString();
            if (iDataReader["GSundryId"] != DBNull.Value) model.GSundryId = new Guid(iDataReader["GSundryId"].ToString());
            model.SundryNo = iDataReader["SundryCode"].ToString();
            model.SundryTitle = iDataReader["SundryTitle"].ToString();
            
            return model;
        }

        public static Guid Insert(KartSefareshToCenterBaseModel KSTCB, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // When sqlcon is null, ConfigureCommand opens a new connection, and CloseConnection
            // closes it again at the end if there is no transaction.
            SqlCommand com = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            com.CommandText = "usp_KartSefareshToCenterBaseInsert";
            com.CommandType = CommandType.StoredProcedure;

            com.Parameters.AddWithValue("@GKartSefareshId", KSTCB.GKartSefareshId);
            // AtfNo is sent as DBNull when null, because SqlClient treats a parameter whose value
            // is null as not supplied.
            if (KSTCB.AtfNo == null) com.Parameters.AddWithValue("@AtfNo", DBNull.Value);
            else com.Parameters.AddWithValue("@AtfNo", KSTCB.AtfNo);
            com.Parameters.AddWithValue("@KartSefareshToCBNo", KSTCB.KartSefareshToCBNo);
            com.Parameters.AddWithValue("@KartSefareshToCBDate", KSTCB.KartSefareshToCBDate);
            com.Parameters.AddWithValue("@GCbId", KSTCB.GCbId);
            com.Parameters.AddWithValue("@PersonelFunction", KSTCB.PersonelFunction);
            com.Parameters.AddWithValue("@MachineFunction", KSTCB.MachineFunction);
            com.Parameters.AddWithValue("@GKala_Gheteh_Id", KSTCB.GKala_Gheteh_Id);
            com.Parameters.AddWithValue("@GKalaId", KSTCB.GKalaId );
            com.Parameters.AddWithValue("@GServiceId", KSTCB.GServiceId);
            com.Parameters.AddWithValue("@KalaQuantity", KSTCB.KalaQuantity);
            com.Parameters.AddWithValue("@KalaUnitPrice", KSTCB.KalaUnitPrice);
            com.Parameters.AddWithValue("@ServiceQuantity", KSTCB.ServiceQuantity);
            com.Parameters.AddWithValue("@ServiceUnitPrice", KSTCB.ServiceUnitPrice);
            com.Parameters.AddWithValue("@GSundryId", KSTCB.GSundryId);
            com.Parameters.AddWithValue("@GProductId", KSTCB.GProductId);
            

            // The new key is parsed from the first column of the first row the procedure returns.
            // If no row comes back, ExecuteScalar returns null and the ToString call throws.
            Guid g = new Guid(com.ExecuteScalar().ToString());
            // This runs after the result has been read, so the reader work is finished before the
            // connection may close.
            DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            return g;
        }

        /// <summary>
        /// Returns null when no row matches. Otherwise only the first row is mapped.
        /// </summary>
        public static KartSefareshToCenterBaseModel Select(Guid GKartSefareshToCenterBaseId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand com = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            com.CommandText = "usp_KartSefareshToCenterBaseSelect";
            com.CommandType = CommandType.StoredProcedure;

            com.Parameters.AddWithValue("@GKartSefareshToCenterBaseId", GKartSefareshToCenterBaseId);

            KartSefareshToCenterBaseModel result = null;
            try
            {
                // Disposing the reader before the finally block frees the connection before it may
                // be closed.
                using (IDataReader iDataReader = com.ExecuteReader())
                {
                    if (iDataReader.Read())
                    {
                        result = ConvertDataRowToObject(iDataReader);
                    }
                }
            }
            finally
            {
                // The finally block releases an owned connection even when the read throws.
                DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            }
            return result;
        }

        /// <summary>
        /// Removes one row through the stored procedure, keyed by its Guid.
        /// </summary>
        public static void Delete(Guid GKartSefareshToCenterBaseId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand com = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            com.CommandText = "usp_KartSefareshToCenterBaseDelete";
            com.CommandType = CommandType.StoredProcedure;

            com.Parameters.AddWithValue("@GKartSefareshToCenterBaseId", GKartSefareshToCenterBaseId);

            com.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
        }

        /// <summary>
        /// Returns every row for the card in the order the procedure yields them. The list is
        /// empty, never null, when none match.
        /// </summary>
        public static List<KartSefareshToCenterBaseModel> SelectAllByKartSefareshId(Guid GKartSefareshId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand com = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            com.CommandText = "usp_KartSefareshToCenterBaseSelectAllByKartSefareshId";
            com.CommandType = CommandType.StoredProcedure;

            com.Parameters.AddWithValue("@GKartSefareshId", GKartSefareshId);

            List<KartSefareshToCenterBaseModel> lst = new List<KartSefareshToCenterBaseModel>();
            try
            {
                using (IDataReader iDataReader = com.ExecuteReader())
                {
                    while (iDataReader.Read())
                    {
                        lst.Add(ConvertDataRowToObject(iDataReader));
                    }
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            }
            return lst;
        }

        /// <summary>
        /// Deletes every row of the card in one statement. The command type stays at its default,
        /// Text, because CommandText is inline SQL.
        /// </summary>
        public static void DeleteByGKartSefareshId(Guid GKartSefareshId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand com = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            com.CommandText = "DELETE FROM KartSefareshToCenterBase WHERE GKartSefareshId = @GKartSefareshId";

            com.Parameters.AddWithValue("@GKartSefareshId", GKartSefareshId);

            com.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
        }

        /// <summary>
        /// Computes the next number for a card as the largest existing number plus one, left-padded
        /// with zeros to three digits.
        /// </summary>
        public static string SelectNewCode(Guid GKartSefareshId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand com = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Codes are cast to int, so the maximum is numeric. For example, codes "009" and "010"
            // give 10 + 1 = 11, which becomes "011". A card with no rows gets ISNULL(NULL, 0) + 1
            // = 1, which becomes "001". Any code that cannot be cast to int makes the query fail.
            com.CommandText = "SELECT ISNULL(MAX(CAST(KartSefareshToCBNo AS int)), 0) + 1 FROM KartSefareshToCenterBase WHERE GKartSefareshId = @GKartSefareshId";

            com.Parameters.AddWithValue("@GKartSefareshId", GKartSefareshId);

            // PadLeft only adds characters and never cuts them, so 1000 stays "1000".
            string result = com.ExecuteScalar().ToString().PadLeft(3,'0');
            DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            return result;
        }

        /// <summary>
        /// Returns true when another row of the same card already uses the number.
        /// </summary>
        public static bool IsDuplicateCode(string KartSefareshToCBNo, Guid GKartSefareshId, Guid GKartSefareshToCenterBaseId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand com = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Excluding the row's own key lets an edited row keep its current number without
            // counting itself as a duplicate.
            com.CommandText = "SELECT TOP 1 1 FROM KartSefareshToCenterBase WHERE KartSefareshToCBNo = @KartSefareshToCBNo AND GKartSefareshId = @GKartSefareshId AND GKartSefareshToCenterBaseId <> @GKartSefareshToCenterBaseId";

            com.Parameters.AddWithValue("@KartSefareshToCBNo", KartSefareshToCBNo);
            com.Parameters.AddWithValue("@GKartSefareshToCenterBaseId", GKartSefareshToCenterBaseId);
            com.Parameters.AddWithValue("@GKartSefareshId", GKartSefareshId);

            bool result = false;
            // ExecuteScalar returns null when no row matches, and that case yields false.
            object obj = com.ExecuteScalar();
            DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            if (obj != null && obj.ToString() == "1") result = true; 
            return result;
        }

        /// <summary>
        /// Overwrites the row identified by GKartSefareshToCenterBaseId. It sends the same values
        /// as Insert, including the same DBNull handling for AtfNo.
        /// </summary>
        public static void Update(KartSefareshToCenterBaseModel KSTCB, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand com = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            com.CommandText = "usp_KartSefareshToCenterBaseUpdate";
            com.CommandType = CommandType.StoredProcedure;

            com.Parameters.AddWithValue("@GKartSefareshId", KSTCB.GKartSefareshId);
            com.Parameters.AddWithValue("@GKartSefareshToCenterBaseId", KSTCB.GKartSefareshToCenterBaseId);
            com.Parameters.AddWithValue("@GCbId", KSTCB.GCbId);
            com.Parameters.AddWithValue("@KartSefareshToCBNo", KSTCB.KartSefareshToCBNo);
            com.Parameters.AddWithValue("@KartSefareshToCBDate", KSTCB.KartSefareshToCBDate);
            if (KSTCB.AtfNo == null) com.Parameters.AddWithValue("@AtfNo", DBNull.Value);
            else com.Parameters.AddWithValue("@AtfNo", KSTCB.AtfNo);
            com.Parameters.AddWithValue("@PersonelFunction", KSTCB.PersonelFunction);
            com.Parameters.AddWithValue("@MachineFunction", KSTCB.MachineFunction);
            com.Parameters.AddWithValue("@GKala_Gheteh_Id", KSTCB.GKala_Gheteh_Id);
            com.Parameters.AddWithValue("@GKalaId", KSTCB.GKalaId);
            com.Parameters.AddWithValue("@GServiceId", KSTCB.GServiceId);
            com.Parameters.AddWithValue("@KalaQuantity", KSTCB.KalaQuantity);
            com.Parameters.AddWithValue("@KalaUnitPrice", KSTCB.KalaUnitPrice);
            com.Parameters.AddWithValue("@ServiceQuantity", KSTCB.ServiceQuantity);
            com.Parameters.AddWithValue("@ServiceUnitPrice", KSTCB.ServiceUnitPrice);
            com.Parameters.AddWithValue("@GSundryId", KSTCB.GSundryId);
            com.Parameters.AddWithValue("@GProductId", KSTCB.GProductId);

            com.ExecuteNonQuery();
            DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
        }

        /// <summary>
        /// Returns one summary model per cost centre for one card and one part (GKala_Gheteh_Id).
        /// Only GCbId, CbCode, CbName, ServiceQuantity, PFSecound and MFSecound are filled, and
        /// every other property keeps its default.
        /// </summary>
        public static List<KartSefareshToCenterBaseModel> SelectByKala_GheteId(Guid GKartSefareshId,Guid GKala_Gheteh_Id, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand com = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Characters 1–4, 6–7 and 9–10 of PersonelFunction and MachineFunction are weighted by
            // 3600, 60 and 1. For example, parts 12, 30 and 45 give 12*3600 + 30*60 + 45 = 45045
            // seconds. Each part is summed over the group before weighting, which gives the same
            // total as weighting row by row. The inner join leaves out rows whose GCbId has no
            // matching centre.
            com.CommandText = "SELECT  SUM(CAST(SUBSTRING(Kstcb.PersonelFunction, 1, 4) AS Int)) * 3600 + SUM(CAST(SUBSTRING(Kstcb.PersonelFunction, 6, 2) AS Int)) * 60 +\r\n        SUM(CAST(SUBSTRING(Kstcb.PersonelFunction, 9, 2) AS Int)) AS PFSecound, SUM(CAST(SUBSTRING(Kstcb.MachineFunction, 1, 4) AS Int)) * 3600 +\r\n        SUM(CAST(SUBSTRING(Kstcb.MachineFunction, 6, 2) AS Int)) * 60 + SUM(CAST(SUBSTRING(Kstcb.MachineFunction, 9, 2) AS Int)) AS MFSecound, \r\n\t\tSUM(Kstcb.ServiceQuantity) AS ServiceQuantity, Kstcb.GCbId, Cb.cbCode, Cb.cbName\r\nFROM    dbo.KartSefareshToCenterBase AS Kstcb INNER JOIN dbo.tblCenterBase AS Cb ON Kstcb.GCbId = Cb.GcbID\r\nWHERE   Kstcb.GKala_Gheteh_Id = @GKala_Gheteh_Id AND Kstcb.GKartSefareshId = @GKartSefareshId\r\nGROUP BY Kstcb.GCbId, Cb.cbCode, Cb.cbName";
            
            com.Parameters.AddWithValue("@GKartSefareshId", GKartSefareshId);
            com.Parameters.AddWithValue("@GKala_Gheteh_Id", GKala_Gheteh_Id);

            List<KartSefareshToCenterBaseModel> lst = new List<KartSefareshToCenterBaseModel>();
            try
            {
                using (IDataReader iDataReader = com.ExecuteReader())
                {
                    while (iDataReader.Read())
                    {
                        KartSefareshToCenterBaseModel model = new KartSefareshToCenterBaseModel();
                        if (iDataReader["GCbId"] != DBNull.Value) model.GCbId = new Guid(iDataReader["GCbId"].ToString());
                        model.CbCode = iDataReader["CbCode"].ToString();
                        model.CbName = iDataReader["CbName"].ToString();
                        if (iDataReader["ServiceQuantity"] != DBNull.Value) model.ServiceQuantity = decimal.Parse(iDataReader["ServiceQuantity"].ToString());
                        // The sums arrive as SQL int values, and their text form is parsed back
                        // into an int.
                        if (iDataReader["PFSecound"] != DBNull.Value) model.PFSecound = int.Parse(iDataReader["PFSecound"].ToString());
                        if (iDataReader["MFSecound"] != DBNull.Value) model.MFSecound = int.Parse(iDataReader["MFSecound"].ToString());

                        lst.Add(model);
                    }
                }
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(com.Connection, sqlTran);
            }
            return lst;
        }
    }
}
