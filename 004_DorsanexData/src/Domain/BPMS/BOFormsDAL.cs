/*
 * Reads and writes rows of the BOForms table through static methods. Each method gets a command
 * from DorsanexConnectionManager.ConfigureCommand, sets its SQL and parameters, runs it once, and
 * in a finally block passes the command's connection and the given transaction to CloseConnection.
 * The sqlcon, sqlTran and DatabaseName arguments go straight through to those helpers, so a caller
 * can chain several of these calls on one connection and transaction. Read methods map each row
 * with ConvertDataRowToObject, which expects the GFormID, FormCode, FormName and FormDescription
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Dorsanex.Core;
using Dorsanex.Core.Domain.BPMS;
using Dorsanex.Data;


namespace Dorsanex.Data.Domain.BPMS
{
    /// <summary>
    /// 1- کلاس ایجاد اتصال جستجوی همه
    /// 2- کلاس ایجاد اتصال جستجوی تکی
    /// 3- کلاس إضافه کردن
    /// 4- کلاس ویرایش
    /// 5- کلاس حذف 
    /// </summary>
    public sealed class BOFormsDAL
    {
        /// <summary>
        /// Private so no instance is created; every member of the class is static.
        /// </summary>
        private BOFormsDAL()
            : base()
        {
        }

        /// <summary>
        /// Maps the reader's current row, so the caller must already have called Read and got true.
        /// GFormID is rebuilt through ToString and the Guid constructor, so a DBNull there throws
        /// FormatException. A DBNull text column becomes an empty string, because DBNull.ToString
        /// returns String.Empty.
        /// </summary>
        private static BOFormsModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            BOFormsModel Model = new BOFormsModel();

            Model.GFormID = new Guid(iDataReader["GFormID"].ToString());
            Model.FormCode = iDataReader["FormCode"].ToString();
            Model.FormName = iDataReader["FormName"].ToString();
            Model.FormDescription = iDataReader["FormDescription"].ToString();
            
            return Model;
        }

        /// <summary>
        /// 3
        /// این متد برای ذخیره یک رکورد جدید استفاده می گردد 
        /// </summary>
        /// <returns>شناسه رکورد جدید</returns>
        public static Guid Insert(string FormCode, string FormName, string FormDescription, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // ConfigureCommand receives the optional connection, transaction and database name.
            // The rest of the method only sets SQL and parameters on the command it returns.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);


            // The key is made on the server with newid() and selected back in the same batch, so
            // ExecuteScalar returns the new GFormID without a second query.
            cmd.CommandText = @"Declare @gid uniqueidentifier = newid() INSERT INTO [dbo].[BOForms] ([GFormID] ,[FormCode],[FormName],[FormDescription])  Values (@gid , @FormCode, @FormName, @FormDescription)  Select @gid as id ";



            // AddWithValue infers the SQL type from the .NET value. A null string leaves the
            // parameter without a value, and the command fails when it runs.
            cmd.Parameters.AddWithValue("@FormCode", FormCode);
            cmd.Parameters.AddWithValue("@FormName", FormName);
            cmd.Parameters.AddWithValue("@FormDescription", FormDescription);


            Guid id;
            try
            {
                // The scalar is the Guid from the batch's final Select. Converting it through
                // ToString and the Guid constructor gives the id returned to the caller.
                id = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                // Runs even when the insert throws, so the connection handed out by
                // ConfigureCommand is passed back to CloseConnection on both paths.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
          
           return id;
        }

        /// <summary>
        /// 2
        /// این متد یک رکورد را تکی جستجو می کند و به عنوان نتیجه برمی گرداند
        /// </summary>
        public static BOFormsModel Select(Guid GFormID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            // Default result: when no row has the given GFormID, the method returns this new
            // model, not null.
            BOFormsModel tra = new BOFormsModel();

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "Select * From BOForms Where GFormID = @GFormID";
            cmd.Parameters.AddWithValue("@GFormID", GFormID);

            IDataReader idateReader = null;
            try
            {
                idateReader = cmd.ExecuteReader();

                // Only the first row is read, since GFormID is expected to match at most one row.
                if (idateReader.Read())
                    tra = ConvertDataRowToObject(idateReader);
            }
            finally
            {
                // The reader is closed before the connection is handed back. The null check covers
                // ExecuteReader throwing before the variable was assigned.
                if (idateReader != null)
                    idateReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
               
            return tra;
        }


        /// <summary>
        /// 1
        /// این متد یک لیست از همه رکوردهای این موجودیت را برای ما برمی گرداند 
        /// </summary>
        public static List<BOFormsModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {


            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "Select * From BOForms";

            // Stays empty, not null, when the table has no rows.
            List<BOFormsModel> tras = new List<BOFormsModel>();

            IDataReader idateReader = null;
            try
            {
                idateReader = cmd.ExecuteReader();

                // Each Read advances one row, and the loop ends when the reader runs out. The list
                // follows the order the server returns, which no ORDER BY fixes.
                while (idateReader.Read())
                    tras.Add(ConvertDataRowToObject(idateReader));
            }
            finally
            {
                if (idateReader != null)
                    idateReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            
            return tras;
        }

        /// <summary>
        /// 4 
        ///  این متد برای بروزرسانی یک رکورد از جداول دیتابیس استفاده می گردد
        /// </summary>
        public static void Update(Guid GFormID, string FormCode, string FormName, string FormDescription, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Matches on GFormID only. An id with no row updates nothing and raises no error,
            // because ExecuteNonQuery's row count is discarded.
            cmd.CommandText = "Update [BOForms] Set [FormCode] = @FormCode,[FormName] = @FormName,[FormDescription] = @FormDescription Where  GFormID = @GFormID";


            cmd.Parameters.AddWithValue("@GFormID", GFormID);
            cmd.Parameters.AddWithValue("@FormCode", FormCode);
            cmd.Parameters.AddWithValue("@FormName", FormName);
            cmd.Parameters.AddWithValue("@FormDescription", FormDescription);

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
        /// 5
        /// یک فرم را حذف می کند
        /// </summary>
        /// <param name="GFormID"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>

        public static void Delete(Guid GFormID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Deletes by key with no check for rows that refer to the form. An unknown id changes
            // nothing and is not reported.
            cmd.CommandText = "Delete From BOForms Where GFormID = @GFormID ";

            cmd.Parameters.AddWithValue("@GFormID", GFormID);


            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
    }
}
