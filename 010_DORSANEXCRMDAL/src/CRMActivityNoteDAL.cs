/*
 * Stores and reads free-text notes attached to CRM activities in the CRMActivityNote table with
 * inline parameterized SQL. Insert, the read and the delete are keyed by the activity's Guid,
 * while Update is keyed by the note's own Guid. A caller therefore reads a note through
 * SelectByGCRMActivityId to learn its GCRMActivityNoteId before updating it. Each method gets its
 * command from DorsanexConnectionManager.ConfigureCommand and passes the connection and
 * transaction to CloseConnection in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CRMActivityNoteDAL
    {
        /// <summary>
        /// Every Guid column is parsed without a DBNull check, so a NULL in GCRMActivityNoteId,
        /// GCRMActivityId, GCreatedBy or GLastUpdatedBy makes the Guid constructor throw
        /// FormatException. The three note texts and both dates stay strings, and CreatedDate and
        /// LastUpdatedDate hold whatever ToString gives for the stored value.
        /// </summary>
        private static CRMActivityNoteModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CRMActivityNoteModel item = new CRMActivityNoteModel();

            item.CRMActivityNoteId = int.Parse(iDataReader["CRMActivityNoteId"].ToString());
            item.GCRMActivityNoteId = new Guid(iDataReader["GCRMActivityNoteId"].ToString());
            item.GCRMActivityId = new Guid(iDataReader["GCRMActivityId"].ToString());
            item.CRMActivityNote1 = iDataReader["CRMActivityNote1"].ToString();
            item.CRMActivityNote2 = iDataReader["CRMActivityNote2"].ToString();
            item.CRMActivityNote3 = iDataReader["CRMActivityNote3"].ToString();
            item.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
            item.CreatedDate = iDataReader["CreatedDate"].ToString();
            item.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());
            item.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();

            return item;
        }

        /// <summary>
        /// Writes one new note row. The note's Guid is generated here and is neither returned nor
        /// copied back into the model, so a caller that needs it must read the row again by
        /// activity id.
        /// </summary>
        public static void Insert(CRMActivityNoteModel CRMActivityNote, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = @"INSERT INTO CRMActivityNote 
        (GCRMActivityNoteId , GCRMActivityId , CRMActivityNote1 , CRMActivityNote2 , CRMActivityNote3 , GCreatedBy , CreatedDate , GLastUpdatedBy , LastUpdatedDate )
VALUES  (@GCRMActivityNoteId, @GCRMActivityId, @CRMActivityNote1, @CRMActivityNote2, @CRMActivityNote3, @GCreatedBy, @CreatedDate, @GLastUpdatedBy, @LastUpdatedDate)";
            sqlCmd.CommandType = CommandType.Text;
            sqlCmd.Parameters.AddWithValue("@GCRMActivityNoteId", Guid.NewGuid());
            sqlCmd.Parameters.AddWithValue("@GCRMActivityId", CRMActivityNote.GCRMActivityId);
            sqlCmd.Parameters.AddWithValue("@CRMActivityNote1", CRMActivityNote.CRMActivityNote1);
            sqlCmd.Parameters.AddWithValue("@CRMActivityNote2", CRMActivityNote.CRMActivityNote2);
            sqlCmd.Parameters.AddWithValue("@CRMActivityNote3", CRMActivityNote.CRMActivityNote3);
            sqlCmd.Parameters.AddWithValue("@GCreatedBy", CRMActivityNote.GCreatedBy);
            sqlCmd.Parameters.AddWithValue("@CreatedDate", CRMActivityNote.CreatedDate);
            // The last-updated columns are filled with fixed values here; the model's own
            // GLastUpdatedBy and LastUpdatedDate are not sent on insert.
            sqlCmd.Parameters.AddWithValue("@GLastUpdatedBy", new Guid());
            sqlCmd.Parameters.AddWithValue("@LastUpdatedDate", "");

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
        /// Returns null when the activity has no note. If several notes share the activity, only
        /// the first row the reader returns is converted, and the query has no ORDER BY to fix
        /// which one that is.
        /// </summary>
        public static CRMActivityNoteModel SelectByGCRMActivityId(Guid GCRMActivityId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = "SELECT * FROM CRMActivityNote WHERE GCRMActivityId = @GCRMActivityId";
            sqlCmd.Parameters.AddWithValue("@GCRMActivityId", GCRMActivityId);
            IDataReader dr = null;
            CRMActivityNoteModel item = null;
            try
            {
                dr = sqlCmd.ExecuteReader();
                if (dr.Read())
                    item = ConvertDataRowToObject(dr);
            }
            finally
            {
                if (dr != null) dr.Close();
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
            return item;
        }

        public static void Update(CRMActivityNoteModel CRMActivityNote, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            // Only the three note texts and the last-updated pair change; GCRMActivityId,
            // GCreatedBy and CreatedDate keep their stored values. A GCRMActivityNoteId that
            // matches no row updates nothing and raises no error, since the affected-row count
            // from ExecuteNonQuery is ignored.
            sqlCmd.CommandText = @"UPDATE CRMActivityNote SET
    CRMActivityNote1 = @CRMActivityNote1, CRMActivityNote2 = @CRMActivityNote2, CRMActivityNote3 = @CRMActivityNote3, 
    GLastUpdatedBy = @GLastUpdatedBy, LastUpdatedDate = @LastUpdatedDate
WHERE GCRMActivityNoteId = @GCRMActivityNoteId";

            sqlCmd.Parameters.AddWithValue("@GCRMActivityNoteId", CRMActivityNote.GCRMActivityNoteId);
            sqlCmd.Parameters.AddWithValue("@CRMActivityNote1", CRMActivityNote.CRMActivityNote1);
            sqlCmd.Parameters.AddWithValue("@CRMActivityNote2", CRMActivityNote.CRMActivityNote2);
            sqlCmd.Parameters.AddWithValue("@CRMActivityNote3", CRMActivityNote.CRMActivityNote3);
            sqlCmd.Parameters.AddWithValue("@GLastUpdatedBy", CRMActivityNote.GLastUpdatedBy);
            sqlCmd.Parameters.AddWithValue("@LastUpdatedDate", CRMActivityNote.LastUpdatedDate);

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
        /// Removes every note of the activity, not a single note; for an activity with no notes the
        /// statement affects no rows.
        /// </summary>
        public static void DeleteByGCRMActivityId(Guid GCRMActivityId, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlCmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

            sqlCmd.CommandText = @"DELETE FROM CRMActivityNote WHERE GCRMActivityId = @GCRMActivityId";
            sqlCmd.Parameters.AddWithValue("@GCRMActivityId", GCRMActivityId);
            try
            {
                sqlCmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(sqlCmd.Connection, sqlTran);
            }
        }
    }
}
