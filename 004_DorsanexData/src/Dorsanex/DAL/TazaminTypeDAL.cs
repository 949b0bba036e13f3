using System.Collections.Generic;
using Dorsanex.Core;
using Dorsanex.Data;
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.DAL
{
    /// <summary>
    /// 1- کلاس ایجاد اتصال جستجوی همه
    /// 2- کلاس ایجاد اتصال جستجوی تکی
    /// </summary>
    public sealed class TazaminTypeDAL
    {
        /// <summary>
        /// Both columns are read as strings. DBNull becomes an empty string.
        /// </summary>
        private static TazaminTypeModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            TazaminTypeModel Model = new TazaminTypeModel();

            Model.TazminTypeCode = iDataReader["TazminTypeCode"].ToString();
            Model.TazminTypeTitle = iDataReader["TazminTypeTitle"].ToString();
            
            return Model;
        }

       
        /// <summary>
        /// 2
        /// این متد یک رکورد را تکی جستجو می کند و به عنوان نتیجه برمی گرداند؛ در صورت نبودن رکورد null برمی گرداند
        /// </summary>
        public static TazaminTypeModel Select(string TazminTypeCode, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {


            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            cmd.CommandText = "Select * From TazaminType Where TazminTypeCode = @TazminTypeCode";
            cmd.Parameters.AddWithValue("@TazminTypeCode", TazminTypeCode);

            IDataReader idateReader = null;
            // Starts as null so that a code that is not found returns null, unlike the other DAL
            // Select methods, which return an empty model.
            TazaminTypeModel tm = null;
            try
            {
                idateReader = cmd.ExecuteReader();
                if (idateReader.Read())
                    tm = ConvertDataRowToObject(idateReader);
            }
            finally
            {
                if (idateReader != null)
                    idateReader.Close();

                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

           
            return tm;
        }


        /// <summary>
        /// 1
        /// این متد یک لیست از همه رکوردهای این موجودیت را برای ما برمی گرداند 
        /// </summary>
        public static List<TazaminTypeModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {


            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            // No ORDER BY, so the list comes back in whatever order the server returns the rows.
            cmd.CommandText = "Select * From TazaminType ";

            IDataReader idateReader = null;

            List<TazaminTypeModel> tas = new List<TazaminTypeModel>();

            try
            {
                idateReader = cmd.ExecuteReader();

                while (idateReader.Read())
                    tas.Add(ConvertDataRowToObject(idateReader));
            }
            finally
            {
                if (idateReader != null)
                    idateReader.Close();

                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }

            return tas;
        }
    }
}
