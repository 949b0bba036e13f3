/*
 * Stores and reads EbtalReason rows, each tied to a form by GFormID and carrying creation and
 * last-update stamps. Each static method gets a command from ConfigureCommand, runs one statement,
 * and hands the connection and transaction to CloseConnection in a finally block. Insert and
 * Update take a model and each fill only their own stage's columns: Insert sets the creator and
 * creation date, and Update sets the last updater and update date. Delete refuses while a
 * PreFactorMaster row still refers to the reason and reports the outcome as a bool.
 */
using System;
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
    public sealed class EbtalReasonData
    {
        
        /// <summary>
        /// Private so no instance is created; all members are static.
        /// </summary>
        private EbtalReasonData()
            : base()
        {
        }

       
        /// <summary>
        /// Maps the current row. GEbtalReasonID, GFormID and GCreatedBy are parsed without a check
        /// and need non-null values. GLastUpdatedBy and LastUpdatedDate, which Insert does not set,
        /// are checked for DBNull and keep the model's defaults when null. Dates are kept as
        /// strings taken from each column's ToString.
        /// </summary>
        private static EbtalReasonModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            EbtalReasonModel model = new EbtalReasonModel();

            model.GEbtalReasonID = new Guid(iDataReader["GEbtalReasonID"].ToString());
            model.GFormID = new Guid(iDataReader["GFormID"].ToString());
            model.EbtalReasonCode = iDataReader["EbtalReasonCode"].ToString();
            model.EbtalReasonTitle = iDataReader["EbtalReasonTitle"].ToString();
            model.GCreatedBy = new Guid(iDataReader["GCreatedBy"].ToString());
            if (iDataReader["GLastUpdatedBy"] != DBNull.Value)
                model.GLastUpdatedBy = new Guid(iDataReader["GLastUpdatedBy"].ToString());
            model.CreatedDate = iDataReader["CreatedDate"].ToString();
            if (iDataReader["LastUpdatedDate"] != DBNull.Value)
                model.LastUpdatedDate = iDataReader["LastUpdatedDate"].ToString();


            return model;
        }

        /// <summary>
        /// 3
        /// این متد برای ذخیره یک رکورد جدید استفاده می گردد 
        /// </summary>
        /// <param name="ebtalReason"></param>
        /// <returns>شناسه رکورد جدید</returns>
        public static Guid Insert(EbtalReasonModel ebtalReason , SqlConnection sqlcon = null , SqlTransaction sqlTran = null , string DatabaseName = "")
        { 
             // The key is made in .NET before the insert, so the method can return it without
             // reading anything back from the server, and ExecuteNonQuery is enough.
             Guid id = Guid.NewGuid();

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // GLastUpdatedBy and LastUpdatedDate are not in the column list, so a new row holds
            // whatever the table gives them until Update writes them.
            cmd.CommandText = @"INSERT INTO [dbo].[EbtalReason]
                                       ([GEbtalReasonID], [EbtalReasonCode], [EbtalReasonTitle]
                                       ,[GFormID] ,[CreatedDate] ,[GCreatedBy])
                                 VALUES
                                       (@GEbtalReasonID, @EbtalReasonCode, @EbtalReasonTitle
                                       ,@GFormID, @CreatedDate, @GCreatedBy) ";

            cmd.Parameters.AddWithValue("@GEbtalReasonID", id);
            cmd.Parameters.AddWithValue("@EbtalReasonCode", ebtalReason.EbtalReasonCode);
            cmd.Parameters.AddWithValue("@EbtalReasonTitle", ebtalReason.EbtalReasonTitle);
            cmd.Parameters.AddWithValue("@GFormID", ebtalReason.GFormID);
            // CreatedDate is taken from the caller's model as it is; the method does not stamp the
            // time itself.
            cmd.Parameters.AddWithValue("@CreatedDate", ebtalReason.CreatedDate);
            cmd.Parameters.AddWithValue("@GCreatedBy", ebtalReason.GCreatedBy);

            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // Runs whether or not the insert throws.
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

          
           // Reached only when the insert did not throw, and returns the id generated above.
           return id;
        }


        /// <summary>
        /// 2
        /// این متد یک رکورد را تکی جستجو می کند و به عنوان نتیجه برمی گرداند
        /// </summary>
        public static EbtalReasonModel Select(Guid GEbtalReasonID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Returned unchanged when no row has the given id, so a miss yields a new model rather
            // than null.
            EbtalReasonModel ermodel = new EbtalReasonModel();

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Matches on the key, so at most one row is expected.
            cmd.CommandText = "Select * From [EbtalReason] Where GEbtalReasonID = @GEbtalReasonID";
            cmd.Parameters.AddWithValue("@GEbtalReasonID", GEbtalReasonID);

            IDataReader idateReader = null;
            try
            {
                idateReader = cmd.ExecuteReader();

                // Only the first row is mapped.
                if (idateReader.Read())
                    ermodel = ConvertDataRowToObject(idateReader);
            }
            finally
            {
                if (idateReader != null)
                    idateReader.Close();

                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return ermodel;
        }

        /// <summary>
        /// 1
        /// این متد یک لیست از همه رکوردهای این موجودیت را برای ما برمی گرداند 
        /// </summary>
        public static List<EbtalReasonModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "Select * From EbtalReason";

            // Stays empty, not null, when the table has no rows.
            List <EbtalReasonModel> derms = new List<EbtalReasonModel>();

            IDataReader idateReader = null;
            try
            {
                idateReader = cmd.ExecuteReader();

                // One model per row, in the order the server returns them.
                while (idateReader.Read())
                  derms.Add(ConvertDataRowToObject(idateReader));
            }
            finally
            {
                if (idateReader != null)
                    idateReader.Close();

                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
           
            return derms;
        }

        /// <summary>
        /// 4 
        ///  این متد برای بروزرسانی یک رکورد از جداول دیتابیس استفاده می گردد
        /// </summary>
        /// <param name="ermodel"></param>
        public static void Update(EbtalReasonModel ermodel, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // GCreatedBy and CreatedDate are left alone, so the creation stamp written by Insert
            // is kept. Code, title, form and the last-update stamp are overwritten from the model.
            cmd.CommandText = @"UPDATE [dbo].[EbtalReason]
                                   SET [EbtalReasonCode] = @EbtalReasonCode,
                                       [EbtalReasonTitle] = @EbtalReasonTitle,
                                       [GFormID] = @GFormID, 
                                       [LastUpdatedDate] = @LastUpdatedDate, 
                                       [GLastUpdatedBy] = @GLastUpdatedBy
                                 WHERE [GEbtalReasonID] = @GEbtalReasonID ";

            cmd.Parameters.AddWithValue("@GEbtalReasonID", ermodel.GEbtalReasonID);
            cmd.Parameters.AddWithValue("@EbtalReasonCode", ermodel.EbtalReasonCode);
            cmd.Parameters.AddWithValue("@EbtalReasonTitle", ermodel.EbtalReasonTitle);
            cmd.Parameters.AddWithValue("@GFormID", ermodel.GFormID);
            // The caller must fill LastUpdatedDate and GLastUpdatedBy, since this method sets no
            // time or user of its own. A null LastUpdatedDate string leaves its parameter without
            // a value.
            cmd.Parameters.AddWithValue("@LastUpdatedDate", ermodel.LastUpdatedDate);
            cmd.Parameters.AddWithValue("@GLastUpdatedBy", ermodel.GLastUpdatedBy);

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
        /// <param name="GEbtalReasonID"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>

        public static bool Delete(Guid GEbtalReasonID , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // The existence check and the delete run in one batch, which always ends with one
            // Select: 1 when no PreFactorMaster row uses the reason, 0 when one does. The 1 comes
            // back even if no EbtalReason row had that id, since the Delete's row count is not
            // checked.
            cmd.CommandText = @"if Not Exists (Select Top 1 * From PreFactorMaster Where GEbtalReasonID = @GEbtalReasonID)
                                Begin 
                                    Delete From EbtalReason Where GEbtalReasonID = @GEbtalReasonID
                                    Select 1
                                End
                                else 
                                    Select 0 ";

            cmd.Parameters.AddWithValue("@GEbtalReasonID", GEbtalReasonID);

            int i;
            try
            {
                // Example: an unused reason gives scalar 1, parsed to i = 1. A reason still used
                // by a PreFactorMaster row gives 0, and nothing is deleted.
                i = int.Parse(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            // True means the delete branch ran; false means the reason is still referenced and was
            // kept.
            return (i == 1)? true : false;
        }

        #endregion

    }
}
