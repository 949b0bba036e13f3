/*
 * Reads and writes Route rows in SQL Server. Inserts, updates and deletes go through stored
 * procedures. The reads use inline SQL that left-joins AreaGeography, so each route also carries
 * its area name, and all of them map rows through one shared converter. Every public method builds
 * its command with DorsanexConnectionManager.ConfigureCommand. It then hands the command's
 * connection and the caller's transaction to CloseConnection in a finally block, so a failing call
 * still reaches that cleanup. Tekrarinabudanekod looks for another route already using a code, and
 * MaxNumber proposes the next numeric code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    /// <summary>
    /// Static data access for Route rows. Each method takes an optional connection, transaction and
    /// database name, which are handed to DorsanexConnectionManager.ConfigureCommand and
    /// CloseConnection with the same transaction.
    /// </summary>
    public sealed class RouteDAL
    {
        /// <summary>
        /// Maps the reader's current row into a RouteModel. The result set must expose RouteID,
        /// GRouteID, GAreaGeographyID, Code, Title and Name, or the lookup by column name throws.
        /// RouteID and GRouteID are parsed from their text form, so a NULL in either fails the
        /// parse. Only GAreaGeographyID is checked for DBNull, and it is left at its default when
        /// absent.
        /// </summary>
        static RouteModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            RouteModel model = new RouteModel();
            model.RouteID = int.Parse(iDataReader["RouteID"].ToString());
            model.GRouteID = new Guid(iDataReader["GRouteID"].ToString());
            if (iDataReader["GAreaGeographyID"] != System.DBNull.Value) model.GAreaGeographyID = new Guid(iDataReader["GAreaGeographyID"].ToString());
            model.Code = iDataReader["Code"].ToString();
            model.Title = iDataReader["Title"].ToString();
            // Name comes from the left-joined AreaGeography row. A route with no matching area
            // gives DBNull here, and ToString turns that into an empty string.
            model.AreaGeographyName = iDataReader["Name"].ToString();
            return model;
        }

        public static Guid Insert
        (
            Guid GareaGeographyID, string code, string title,
            SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = ""
        )
        {
            // The caller's connection, transaction and database name go straight to
            // ConfigureCommand. A call with no arguments leaves them at null, null and empty.
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText =
                @"usp_RouteInsert"
                ;
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GAreaGeographyID", GareaGeographyID);
            command.Parameters.AddWithValue("@Code", code);
            command.Parameters.AddWithValue("@Title", title);

            Guid GNewID;
            try
            {
                // The first value the procedure returns is read as the new route's GUID. It must
                // be a GUID in text form, or the constructor throws; the finally block still runs
                // either way.
                GNewID = new Guid(command.ExecuteScalar().ToString());
            }
            finally
            {
                // Runs on success and on failure, passing the same transaction the command was
                // configured with.
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return GNewID;
        }
        public static RouteModel Select
        (
            Guid GrouteID, 
            SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = ""
        )
        {
            // Returns the route whose GRouteID matches, with its area name, or null when no row
            // comes back. Only the first row is mapped.
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText =
                @"SELECT     dbo.AreaGeography.Name, dbo.Route.GRouteID, dbo.Route.RouteID, dbo.Route.Code, dbo.Route.Title, dbo.Route.GAreaGeographyID, 
                      dbo.AreaGeography.Code AS AreaGeographyCode
                FROM         dbo.Route LEFT OUTER JOIN dbo.AreaGeography ON dbo.Route.GAreaGeographyID = dbo.AreaGeography.GAreaGeographyID
                WHERE     (dbo.Route.GRouteID = @GRouteID )";
            command.Parameters.AddWithValue("@GrouteID", GrouteID);

            IDataReader ireader = null;
            RouteModel route = null;
            try
            {
                ireader = command.ExecuteReader();
                if (ireader.Read())
                    route = ConvertDataRowToObject(ireader);
            }
            finally
            {
                // The reader is closed first, so it no longer holds the connection when
                // CloseConnection runs.
                if (ireader != null) ireader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return route;
        }
        /// <summary>
        /// Returns every route in whatever order the server yields, since the query has no ORDER
        /// BY. An empty table gives an empty list, never null.
        /// </summary>
        public static List<RouteModel> SelectAll
        (
            SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = ""
        )
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText =
                @"SELECT dbo.AreaGeography.Name, dbo.Route.RouteID, dbo.Route.GRouteID, dbo.Route.Code, dbo.Route.Title, dbo.Route.GAreaGeographyID, 
                      dbo.AreaGeography.Code AS AreaGeographyCode
                FROM  dbo.Route LEFT OUTER JOIN dbo.AreaGeography ON dbo.Route.GAreaGeographyID = dbo.AreaGeography.GAreaGeographyID";

            List<RouteModel> lstroute = new List<RouteModel>();
            IDataReader ireader = null;
            try
            {
                ireader = command.ExecuteReader();
                while (ireader.Read())
                    lstroute.Add(ConvertDataRowToObject(ireader));
            }
            finally
            {
                if (ireader != null) ireader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return lstroute;
        }
        
        
        /// <summary>
        /// Sends all four values to usp_RouteUpdate. Here an empty GareaGeographyID is passed as
        /// Guid.Empty rather than converted to NULL.
        /// </summary>
        public static void Update
        (
            Guid GrouteID,Guid GareaGeographyID, string code, string title,
            SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = ""
        )
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText =
                @"usp_RouteUpdate"
                ;
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GRouteID", GrouteID);
            command.Parameters.AddWithValue("@GAreaGeographyID", GareaGeographyID);
            command.Parameters.AddWithValue("@Code", code);
            command.Parameters.AddWithValue("@Title", title);
            try
            {
                // The affected-row count is discarded, so an unknown GRouteID raises no error from
                // this method.
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }

        public static void Delete
        (
            Guid GrouteID,
            SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = ""
        )
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText =
                @"usp_RouteDelete"
                ;
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@GRouteID", GrouteID);
            try
            {
                // As in Update, a GrouteID that matches no row gives no error here.
                command.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Finds a route other than GRouteID whose Code equals the given code, and returns the
        /// first such row. When none exists it returns a new RouteModel with default fields, never
        /// null. Callers must therefore test a field such as GRouteID against Guid.Empty to tell
        /// "no duplicate" apart.
        /// </summary>
        public static RouteModel Tekrarinabudanekod(string Code, 
            Guid GRouteID,SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText =
            @"Select dbo.AreaGeography.Name, dbo.Route.RouteID, dbo.Route.GRouteID, dbo.Route.Code, dbo.Route.Title, dbo.Route.GAreaGeographyID from dbo.Route LEFT OUTER JOIN dbo.AreaGeography ON dbo.Route.GAreaGeographyID = dbo.AreaGeography.GAreaGeographyID where dbo.Route.Code= @Code and dbo.Route.GRouteID!= @GRouteID";
            command.Parameters.AddWithValue("@Code", Code);
            command.Parameters.AddWithValue("@GRouteID",GRouteID);
            IDataReader iReader = null;
            // Starts as an empty model, which is exactly what comes back when the reader yields no
            // row.
            RouteModel model = new RouteModel();
            try
            {
                iReader = command.ExecuteReader();
                if (iReader.Read())
                    model=ConvertDataRowToObject(iReader);
            }
            finally
            {
                if (iReader != null) iReader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return model;
        
        }

        /// <summary>
        /// Proposes the next route code: the largest Code read as BIGINT, plus one, padded with
        /// zeros to six characters. Every existing Code must convert to BIGINT, or the query fails.
        /// </summary>
        public static string MaxNumber(SqlConnection SqlCon = default(SqlConnection), SqlTransaction sqlTran = default(SqlTransaction), string DatabaseName = "")
        {
            SqlCommand command = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            command.CommandText =
                 @"SELECT ISNULL(MAX(CAST(Code AS BIGINT)), 0) + 1 AS Code FROM dbo.Route";
            IDataReader iReader = null;
            string MaxNumberCode = "";
            try
            {
                iReader = command.ExecuteReader();
                if (iReader.Read())
                    MaxNumberCode = iReader["Code"].ToString().PadLeft(6, '0');
            }
            finally
            {
                if (iReader != null) iReader.Close();
                DorsanexConnectionManager.CloseConnection(command.Connection, sqlTran);
            }
            return MaxNumberCode;
        
        }
    }
}
