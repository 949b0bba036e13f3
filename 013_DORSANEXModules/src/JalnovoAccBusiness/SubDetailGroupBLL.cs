/*
 * Checks whether a sub-detail code is already held in dbo.tblSubDetailGroup, leaving out the
 * sub-detail being edited. The command runs on its own connection and is closed once the count has
 * been read.
 */
using System;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace JalnovoAccBusiness
{
    /// <summary>Sub-details of the accounts (dbo.tblSubDetailGroup).</summary>
    public class SubDetailGroupBLL
    {
        /// <summary>Whether another sub-detail than GSubDetailID has the code SubDetailCode.</summary>
        public bool SelectTekrarCode(string SubDetailCode, Guid GSubDetailID, string DatabaseName)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            // The sub-detail's own row is left out, so saving an unchanged code is not counted as
            // a clash. For a sub-detail not yet stored, pass Guid.Empty so that every row with the
            // code counts.
            cmd.CommandText = "SELECT COUNT(*) FROM dbo.tblSubDetailGroup WHERE SubDetailCode = @Code AND GSubDetailID <> @GSubDetailID";
            cmd.Parameters.AddWithValue("@Code", SubDetailCode);
            cmd.Parameters.AddWithValue("@GSubDetailID", GSubDetailID);
            bool found = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            // The count is read before Close, so the result survives closing the command.
            ModuleConnection.Close(cmd, null);
            return found;
        }
    }
}
