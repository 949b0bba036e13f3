/*
 * Reads and writes TransferLocation rows, keyed by an integer TransferLocationCode that the
 * database assigns on insert. Each static method gets a command from ConfigureCommand, runs one
 * statement, and passes the connection and transaction to CloseConnection in a finally block.
 * Because of that, calls can share a caller's connection and transaction. Reads map rows through
 * ConvertDataRowToObject. Delete removes a location only when no PreFactorMaster row refers to it.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Dorsanex.Core;
using Dorsanex.Data;


namespace Dorsanex.Data
{
    /// <summary>
    /// 1- کلاس ایجاد اتصال جستجوی همه
    /// 2- کلاس ایجاد اتصال جستجوی تکی
    /// 3- کلاس إضافه کردن
    /// 4- کلاس ویرایش
    /// 5- کلاس حذف 
    /// </summary>
    public sealed class TransferLocationDAL
    {
        
        /// <summary>
        /// Private so no instance is created; every member is static.
        /// </summary>
        private TransferLocationDAL()
            : base()
        {
        }

       
        /// <summary>
        /// TransferLocationCode is parsed from its string form with int.Parse, so a DBNull there
        /// throws. A null name becomes an empty string.
        /// </summary>
        private static TransferLocationModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            TransferLocationModel model = new TransferLocationModel();

            model.TransferLocationCode = int.Parse(iDataReader["TransferLocationCode"].ToString());
            model.TransferLocationName = iDataReader["TransferLocationName"].ToString();

            return model;
        }

        /// <summary>
        /// 3
        /// این متد برای ذخیره یک رکورد جدید استفاده می گردد 
        /// </summary>
        /// <param name="TransferLocationName"></param>
        /// <returns>کد رکورد جدید</returns>
        public static int Insert(string TransferLocationName, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        { 
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);


            // The code is an identity value. SCOPE_IDENTITY in the same batch returns the value
            // this insert generated, not one produced by a trigger in another scope.
            cmd.CommandText = @"INSERT INTO [dbo].[TransferLocation] ([TransferLocationName]) Values (@TransferLocationName) 
                                        Select scope_identity() as id ";

            cmd.Parameters.AddWithValue("@TransferLocationName", TransferLocationName);

            int transferLocationCode;
            try
            {
                // SCOPE_IDENTITY yields a numeric value. For an identity of 42, ExecuteScalar
                // gives decimal 42, its string is "42", and int.Parse turns it into 42.
                transferLocationCode = int.Parse(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

          
           return transferLocationCode;
        }


        /// <summary>
        /// 2
        /// این متد یک رکورد را تکی جستجو می کند و به عنوان نتیجه برمی گرداند
        /// </summary>
        public static TransferLocationModel Select(int id, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            // Returned unchanged when no row has the code, so a miss gives a new model rather than
            // null.
            TransferLocationModel tra = new TransferLocationModel();

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "Select * From TransferLocation Where TransferLocationCode = @TransferLocationCode";
            cmd.Parameters.AddWithValue("@TransferLocationCode", id);

            IDataReader idateReader = null;
            try
            {
                idateReader = cmd.ExecuteReader();

                // Only the first row is mapped; the code is the key, so at most one row is
                // expected.
                if (idateReader.Read())
                    tra = ConvertDataRowToObject(idateReader);
            }
            finally
            {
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
        public static List<TransferLocationModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
           

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "Select * From TransferLocation";

            // Stays empty, not null, when the table has no rows.
            List<TransferLocationModel> tras = new List<TransferLocationModel>();

            IDataReader idateReader = null;
            try
            {
                idateReader = cmd.ExecuteReader();

                // One model per row, in the order the server returns them.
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
        /// <param name="id"></param>
        /// <param name="TransferLocationName"></param>
        public static void Update(int id, string TransferLocationName, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Only the name changes; the code is the key and is not rewritten. An unknown code
            // updates nothing and is not reported.
            cmd.CommandText = @"Update [TransferLocation] Set [TransferLocationName] = @TransferLocationName Where 
                                    TransferLocationCode = @TransferLocationCode";
            
            cmd.Parameters.AddWithValue("@TransferLocationCode", id);
            cmd.Parameters.AddWithValue("@TransferLocationName", TransferLocationName);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

        }


        #region حذف اطلاعات


        /// <summary>
        /// 5
        /// یک رکورد را در صورت عدم استفاده در پیش فاکتورها حذف می کند
        /// </summary>
        /// <param name="id"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>

        public static void Delete(int id , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // When a PreFactorMaster row uses the location, the IF skips the delete and the batch
            // does nothing. The method returns void and discards ExecuteNonQuery's count, so the
            // outcome is not reported to the caller.
            cmd.CommandText = @"if Not Exists (Select Top 1 * From PreFactorMaster Where TransferLocationCode = @TransferLocationCode)
                                    Delete From TransferLocation Where TransferLocationCode = @TransferLocationCode ";

            cmd.Parameters.AddWithValue("@TransferLocationCode", id);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
        }
        #endregion

    }
}
