/*
 * Reads customers from dbo.tblCustomer as TblCustomerModel, either one by key or a list filtered
 * by text and sorted by CustNo. Both queries select the four names in Columns, so a column added
 * there reaches both.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ArgessAccModel;
using DORSANEX.CommonLibrary;

namespace ArgessAccData
{
    public static class TblCustomerDAL
    {
        const string Columns = "GCustomerID, CustNo, CustName, GSubDetailID";

        /// <summary>The customer GCustomerID; null when there is none. Kind is the caller's kind of person.</summary>
        public static TblCustomerModel Select(Guid GCustomerID, string Kind, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT " + Columns + " FROM dbo.tblCustomer WHERE GCustomerID = @GCustomerID";
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            List<TblCustomerModel> list = ModuleRows.Read<TblCustomerModel>(cmd, sqlTran);
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>The customers whose code or name holds Search.</summary>
        public static List<TblCustomerModel> SelectAll(string Search, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT " + Columns + " FROM dbo.tblCustomer WHERE CustNo LIKE @Search OR CustName LIKE @Search ORDER BY CustNo";
            // Search is wrapped in %, so "12" becomes "%12%" and matches CustNo "A120" or any name
            // holding "12". A null or empty Search gives "%%", which matches every row whose code
            // or name is not NULL. A % or _ typed in Search acts as a LIKE wildcard.
            cmd.Parameters.AddWithValue("@Search", "%" + Search + "%");
            return ModuleRows.Read<TblCustomerModel>(cmd, sqlTran);
        }
    }
}
