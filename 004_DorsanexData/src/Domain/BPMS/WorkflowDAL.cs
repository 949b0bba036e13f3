/*
 * Manages workflow rows: writes go to the Workflow table, while reads come from
 * View_WorkflowBOForms, which also carries the form's FormCode and FormName. Each static method
 * gets a command from ConfigureCommand, runs one batch, and passes the connection and transaction
 * to CloseConnection in a finally block. When the stored value is active, Insert and Update first
 * clear Active on the form's other rows in the same batch. SelectByGFormIDActive then reads that
 * active row back. ConvertDataRowToObject is shared by every read, so each of them must select the
 * view's column set.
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
    public sealed class WorkflowDAL
    {
        /// <summary>
        /// Maps the current row of View_WorkflowBOForms. Nullable columns are checked against
        /// DBNull and keep the model's defaults when null. FormCode, FormName and WorkflowName are
        /// read without a check, and DBNull gives an empty string for them. Guid, DateTime and bool
        /// values are rebuilt from their string form, so CreatedDate round-trips through the
        /// current culture's date format.
        /// </summary>
        private static WorkflowModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            WorkflowModel Model = new WorkflowModel();


            if (iDataReader["GWorkflowID"] != DBNull.Value)
                Model.GWorkflowID = new Guid(iDataReader["GWorkflowID"].ToString());
            if (iDataReader["GFormID"] != DBNull.Value)
                Model.GFormID = new Guid(iDataReader["GFormID"].ToString());
            if (iDataReader["CreatedBy"] != DBNull.Value)
                Model.CreatedBy = new Guid(iDataReader["CreatedBy"].ToString());
            if (iDataReader["CreatedDate"] != DBNull.Value)
                Model.CreatedDate = DateTime.Parse(iDataReader["CreatedDate"].ToString());
            if (iDataReader["WorkflowFile"] != DBNull.Value)
            {
                // The file column is cast straight to byte[] rather than rebuilt from a string
                // like the other fields.
                Model.WorkflowFile = (byte[])iDataReader["WorkflowFile"];
            }
            // A bit column reads as a bool whose ToString is True or False, and bool.Parse accepts
            // both.
            if (iDataReader["Active"] != DBNull.Value)
                Model.Active = bool.Parse(iDataReader["Active"].ToString());
            Model.FormCode = iDataReader["FormCode"].ToString();
            Model.FormName = iDataReader["FormName"].ToString();
            Model.WorkflowName = iDataReader["WorkflowName"].ToString();
            
            return Model;
        }

        /// <summary>
        /// 3
        /// این متد برای ذخیره یک رکورد جدید استفاده می گردد 
        /// در صورت فعال بودن، سایر گردش کارهای همان فرم غیرفعال می شوند
        /// </summary>
        /// <returns>شناسه رکورد جدید</returns>
        public static Guid Insert(Guid GFormID, byte[] WorkflowFile, string WorkflowName, Guid CreatedBy, bool Active, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // The optional connection, transaction and database name pass straight to
            // ConfigureCommand.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);


            // One batch. When @Active is 1, every existing workflow of the form is set inactive
            // before the insert, so the new row becomes the form's only active one. When @Active
            // is 0, the other rows are untouched. The id is made with newid() and selected back
            // for ExecuteScalar.
            cmd.CommandText = @"
Declare @gid uniqueidentifier = newid() 

IF (@Active = 1)
                                BEGIN
                                   Update [dbo].[Workflow] set Active = 0 WHERE [GFormID] = @GFormID
                                END
                                                                
                                INSERT INTO [dbo].[Workflow] ([GWorkflowID] ,[GFormID],[WorkflowFile],[WorkflowName],[CreatedBy],[Active]) 
                                Values (@gid , @GFormID, @WorkflowFile, @WorkflowName, @CreatedBy, @Active) 
                                Select @gid as id ";



            cmd.Parameters.AddWithValue("@GFormID", GFormID);
            // A null WorkflowFile leaves the parameter without a value and the command fails when
            // it runs, so callers pass an array, even an empty one.
            cmd.Parameters.AddWithValue("@WorkflowFile", WorkflowFile);
            cmd.Parameters.AddWithValue("@WorkflowName", WorkflowName);
            cmd.Parameters.AddWithValue("@CreatedBy", CreatedBy);
            // The bool is sent as a bit, which is what the IF (@Active = 1) test in the batch
            // compares against.
            cmd.Parameters.AddWithValue("@Active", Active);


            Guid id;
            try
            {
                // The Update earlier in the batch returns no result set, so the scalar is the Guid
                // from the final Select.
                id = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
          
           return id;
        }

        /// <summary>
        /// 2
        /// این متد یک رکورد را تکی جستجو می کند و به عنوان نتیجه برمی گرداند
        /// </summary>
        public static WorkflowModel Select(Guid GWorkflowID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            // Returned as it is when no row matches, so a miss gives this new model rather than
            // null.
            WorkflowModel tra = new WorkflowModel();

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Reads from the view rather than the Workflow table, so the form columns that
            // ConvertDataRowToObject expects are present.
            cmd.CommandText = "Select * From View_WorkflowBOForms Where GWorkflowID = @GWorkflowID";
            cmd.Parameters.AddWithValue("@GWorkflowID", GWorkflowID);

            IDataReader idateReader = null;
            try
            {
                idateReader = cmd.ExecuteReader();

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
        /// 2
        /// این متد گردش کار فعال یک فرم را جستجو می کند و به عنوان نتیجه برمی گرداند
        /// </summary>
        public static WorkflowModel SelectByGFormIDActive(Guid GFormID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {

            // Returned unchanged when the form has no active workflow, so the caller gets a new
            // model rather than null.
            WorkflowModel tra = new WorkflowModel();

            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // top 1 keeps one row if more than one is active for the form, and with no ORDER BY
            // which one is not fixed. Insert and Update clear the form's other active rows
            // whenever they set one active.
            cmd.CommandText = "Select top 1 * From View_WorkflowBOForms Where GFormID = @GFormID AND Active = 1";
            cmd.Parameters.AddWithValue("@GFormID", GFormID);

            IDataReader idateReader = null;
            try
            {
                idateReader = cmd.ExecuteReader();

                // Only the first row is mapped; with no row the default model above is returned.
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
        /// 2
        /// این متد همه گردش کارهای یک فرم را جستجو می کند و یک لیست را به عنوان خروجی برمی گرداند
        /// </summary>
        public static List<WorkflowModel> SelectByGFormID(Guid GFormID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {


            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Returns every workflow of the form, active or not. The list is empty when the form
            // has none.
            cmd.CommandText = "Select * From View_WorkflowBOForms Where GFormID = @GFormID";
            cmd.Parameters.AddWithValue("@GFormID", GFormID);
            List<WorkflowModel> tras = new List<WorkflowModel>();

            IDataReader idateReader = null;
            try
            {
                idateReader = cmd.ExecuteReader();

                // One model per row, in the order the view returns them.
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
        /// 1
        /// این متد یک لیست از همه رکوردهای این موجودیت را برای ما برمی گرداند 
        /// </summary>
        public static List<WorkflowModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {


            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Every workflow of every form, read through the view so each row carries its form's
            // code and name.
            cmd.CommandText = "Select * From View_WorkflowBOForms";

            List<WorkflowModel> tras = new List<WorkflowModel>();

            IDataReader idateReader = null;
            try
            {
                idateReader = cmd.ExecuteReader();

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
        public static void Update(Guid GWorkflowID, Guid GFormID, byte[] WorkflowFile, string WorkflowName, Guid CreatedBy, bool Active, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Same command setup as the other methods, with the caller's optional connection,
            // transaction and database name.
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // As in Insert, setting Active to 1 first deactivates the form's other workflows, so
            // each form has at most one active workflow. CreatedBy is overwritten too.
            cmd.CommandText = "IF (@Active = 1) Update [Workflow] Set [Active] = 0 Where GFormID = @GFormID AND GWorkflowID <> @GWorkflowID " +
                              "Update [Workflow] Set [GFormID] = @GFormID,[WorkflowFile] = @WorkflowFile,[WorkflowName] = @WorkflowName,[CreatedBy] = @CreatedBy,[Active] = @Active Where  GWorkflowID = @GWorkflowID";


            // SqlClient binds parameters by name, so the order they are added in does not have to
            // follow the SQL text.
            cmd.Parameters.AddWithValue("@GWorkflowID", GWorkflowID);
            cmd.Parameters.AddWithValue("@GFormID", GFormID);
            // As in Insert, a null array leaves @WorkflowFile without a value.
            cmd.Parameters.AddWithValue("@WorkflowFile", WorkflowFile);
            cmd.Parameters.AddWithValue("@WorkflowName", WorkflowName);
            cmd.Parameters.AddWithValue("@CreatedBy", CreatedBy);
            cmd.Parameters.AddWithValue("@Active", Active);

            try
            {
                // Both statements run in this one call. With an unknown GWorkflowID and Active
                // true, the form's other workflows are still deactivated while the second Update
                // matches nothing.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

        }
        /// <summary>
        /// 5
        /// یک گردش کار را حذف می کند
        /// </summary>
        /// <param name="GWorkflowID"></param>
        /// <param name="sqlcon"></param>
        /// <param name="sqlTran"></param>

        public static void Delete(Guid GWorkflowID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // Deletes only this Workflow row; no other workflow of the form is made active in its
            // place.
            cmd.CommandText = "Delete From Workflow Where GWorkflowID = @GWorkflowID ";

            cmd.Parameters.AddWithValue("@GWorkflowID", GWorkflowID);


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
