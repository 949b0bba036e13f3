/*
 * Reads and writes customer requests through stored procedures, and proposes numbers for new ones.
 * Converting a row does more than copy columns. Depending on DeclarationType, it looks up a
 * customer through TblCustomerDAL or a structure through StructuresDAL to fill
 * DeclarationTypeName, and it turns DeclarationWay into a fixed title. Select and SelectAll
 * therefore make one extra lookup per row while their own reader is still open. SelectNewCode
 * computes the next CrmRequestNo from the current maximum, and a caller can pass that value to
 * Insert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BuyAndSale.Data;
using BuyAndSale.Entity;
using SecretariatDAL;
using SecretariatModel;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
    public sealed class CrmRequestDAL
    {
        /// <summary>
        /// Throws FormatException for a NULL in any parsed column, because the text of DBNull is
        /// empty. CrmRequestNo, AtfNo, StartTime and EndTime become empty strings instead.
        /// </summary>
        private static CrmRequestModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            CrmRequestModel crmRequestModel = new CrmRequestModel();
            crmRequestModel.GCrmRequestID = new Guid(iDataReader["GCrmRequestID"].ToString());
            crmRequestModel.CrmRequestID = int.Parse(iDataReader["CrmRequestID"].ToString());
            crmRequestModel.CrmRequestNo = iDataReader["CrmRequestNo"].ToString();
            // RequestDate goes through DateTime text in the current culture and back again. That
            // round trip drops fractions of a second, and a NULL date throws.
            crmRequestModel.RequestDate = DateTime.Parse(iDataReader["RequestDate"].ToString());
            crmRequestModel.AtfNo = iDataReader["AtfNo"].ToString();
            crmRequestModel.DeclarationType = byte.Parse(iDataReader["DeclarationType"].ToString());
            crmRequestModel.GDeclarationTypeID = new Guid(iDataReader["GDeclarationTypeID"].ToString());
            // DeclarationType 1 selects the customer lookup, and every other value, including 0
            // and 2, takes the structure branch. For example, 1 with the GDeclarationTypeID of an
            // existing customer sets DeclarationTypeName to that customer's CustName.
            if (crmRequestModel.DeclarationType == 1)
            {
                crmRequestModel.DeclarationTypeTitle = "مشتری";
                // The lookup receives no connection, transaction or database name, not the ones
                // the caller of this class passed. It runs once per row while the outer reader is
                // still positioned on that row.
                TblCustomerModel customerModel = TblCustomerDAL.Select(crmRequestModel.GDeclarationTypeID, null, null, "");
                // When no customer matches, DeclarationTypeName keeps the model's default, and the
                // title above is still set.
                if (customerModel != null)
                    crmRequestModel.DeclarationTypeName = customerModel.CustName;
            }
            else
            {
                crmRequestModel.DeclarationTypeTitle = "شرکت";
                // Same pattern as the customer branch: stName is copied only when StructuresDAL
                // finds a structure for the Guid.
                StructuresModel structuresModel = StructuresDAL.Select(crmRequestModel.GDeclarationTypeID, null, null, "");
                if (structuresModel != null)
                    crmRequestModel.DeclarationTypeName = structuresModel.stName;
            }
            crmRequestModel.DeclarationWay = byte.Parse(iDataReader["DeclarationWay"].ToString());
            // Values 1 through 6 each get a fixed title. Any other value matches no case, and
            // DeclarationWayTitle keeps the model's default.
            switch (crmRequestModel.DeclarationWay)
            {
                case 1:
                    crmRequestModel.DeclarationWayTitle = "تلفنی";
                    break;
                case 2:
                    crmRequestModel.DeclarationWayTitle = "نامه";
                    break;
                case 3:
                    crmRequestModel.DeclarationWayTitle = "سایت";
                    break;
                case 4:
                    crmRequestModel.DeclarationWayTitle = "ایمیل";
                    break;
                case 5:
                    crmRequestModel.DeclarationWayTitle = "حضوری";
                    break;
                case 6:
                    crmRequestModel.DeclarationWayTitle = "سایر";
                    break;
            }
            // StartTime and EndTime are kept exactly as the column's text; no time parsing happens
            // here.
            crmRequestModel.StartTime = iDataReader["StartTime"].ToString();
            crmRequestModel.EndTime = iDataReader["EndTime"].ToString();
            return crmRequestModel;
        }
        /// <summary>
        /// Stores the header fields and returns the Guid the procedure yields. crmRequestNo is
        /// taken as given, so numbering is up to the caller, for example through SelectNewCode. A
        /// null scalar makes ToString throw NullReferenceException, and non-GUID text makes the
        /// Guid constructor throw FormatException; the finally block runs in both cases.
        /// </summary>
        public static Guid Insert(
          string crmRequestNo,
          DateTime requestDate,
          string atfNo,
          byte declarationType,
          Guid GdeclarationTypeID,
          byte declarationWay,
          string startTime,
          string endTime,
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestInsert";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@CrmRequestNo", crmRequestNo);
            // AddWithValue maps a DateTime to datetime, so a value below that type's minimum, such
            // as an unset DateTime.MinValue, is rejected when sent.
            cmd.Parameters.AddWithValue("@RequestDate", requestDate);
            cmd.Parameters.AddWithValue("@AtfNo", atfNo);
            cmd.Parameters.AddWithValue("@DeclarationType", declarationType);
            cmd.Parameters.AddWithValue("@GDeclarationTypeID", GdeclarationTypeID);
            cmd.Parameters.AddWithValue("@DeclarationWay", declarationWay);
            cmd.Parameters.AddWithValue("@StartTime", startTime);
            cmd.Parameters.AddWithValue("@EndTime", endTime);
            Guid guid;
            try
            {
                guid = new Guid(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return guid;
        }
        /// <summary>
        /// Returns null when no row matches. Converting the row triggers the customer or structure
        /// lookup described in ConvertDataRowToObject.
        /// </summary>
        public static CrmRequestModel Select(Guid GcrmRequestID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestSelect";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmRequestID", GcrmRequestID);
            CrmRequestModel crmRequestModel = null;
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                if (dataReader.Read())
                    crmRequestModel = ConvertDataRowToObject(dataReader);
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmRequestModel;
        }
        /// <summary>
        /// Returns an empty list when there are no rows. For N rows, ConvertDataRowToObject makes N
        /// extra lookups, one per row.
        /// </summary>
        public static List<CrmRequestModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestSelectAll";
            cmd.CommandType = CommandType.StoredProcedure;
            List<CrmRequestModel> crmRequestModelList = new List<CrmRequestModel>();
            IDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                while (dataReader.Read())
                    crmRequestModelList.Add(ConvertDataRowToObject(dataReader));
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return crmRequestModelList;
        }
        /// <summary>
        /// Rewrites every header field, keyed by GcrmRequestID. Detail lines tied to this request
        /// through GCrmRequestID are handled by CrmRequestDetailDAL, not here.
        /// </summary>
        public static void Update(
          Guid GcrmRequestID,
          string crmRequestNo,
          DateTime requestDate,
          string atfNo,
          byte declarationType,
          Guid GdeclarationTypeID,
          byte declarationWay,
          string startTime,
          string endTime,
          SqlConnection SqlCon = null,
          SqlTransaction sqlTran = null,
          string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestUpdate";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmRequestID", GcrmRequestID);
            cmd.Parameters.AddWithValue("@CrmRequestNo", crmRequestNo);
            cmd.Parameters.AddWithValue("@RequestDate", requestDate);
            cmd.Parameters.AddWithValue("@AtfNo", atfNo);
            cmd.Parameters.AddWithValue("@DeclarationType", declarationType);
            cmd.Parameters.AddWithValue("@GDeclarationTypeID", GdeclarationTypeID);
            cmd.Parameters.AddWithValue("@DeclarationWay", declarationWay);
            cmd.Parameters.AddWithValue("@StartTime", startTime);
            cmd.Parameters.AddWithValue("@EndTime", endTime);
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
        /// Forwards only the request key. Detail lines can be removed explicitly with
        /// CrmRequestDetailDAL.DeleteByCrmRequestID.
        /// </summary>
        public static void Delete(Guid GcrmRequestID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "usp_CrmRequestDelete";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@GCrmRequestID", GcrmRequestID);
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
        /// Returns the largest numeric CrmRequestNo plus one, padded to six digits. If the highest
        /// is 000041, CAST gives 41, the query returns 42, and the result is 000042. An empty table
        /// gives 0 from ISNULL plus 1, so 000001. PadLeft never truncates, so 1000000 stays at
        /// seven digits.
        /// </summary>
        public static string SelectNewCode(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
            // The CAST makes the query fail if any CrmRequestNo is not whole-number text, so
            // request numbers must stay numeric for this to work.
            cmd.CommandText = "SELECT ISNULL(MAX(CAST(CrmRequestNo AS BIGINT)), 0) + 1 FROM CrmRequest";
            string str;
            try
            {
                str = cmd.ExecuteScalar().ToString().PadLeft(6, '0');
            }
            finally
            {
                DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
            }
            return str;
        }
    }
}
