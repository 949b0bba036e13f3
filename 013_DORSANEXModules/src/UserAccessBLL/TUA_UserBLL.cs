/*
 * Reads, replaces and deletes the rows that link a manager to the CRM users under them, with four
 * permission flags; each call opens its own command on the session's connection string, and Insert
 * calls Delete first.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using DORSANEX.CRM.Model;
using UserAccessModel;

namespace UserAccessBLL
{
    /// <summary>The CRM users under a manager (dbo.TUA_ChildUser, one row per manager and user).</summary>
    public class TUA_UserBLL
    {
        /// <summary>
        /// The inner join adds the user's name and title, so a child row whose GuCode matches no
        /// user is left out; rows come ordered by name.
        /// </summary>
        public List<CRMChildUserModel> SelectCrmChildUser(TUA_UserModel parent, string DatabaseName)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, DORSANEX.CommonLibrary.CGolobalValue.sqlconectionString);
            cmd.CommandText = @"SELECT c.ParentGuCode, c.GuCode, u.uName, u.uTitle, c.CanMakeTask, c.CanView, c.CanEdit, c.CanDelete
FROM dbo.TUA_ChildUser c INNER JOIN dbo.TUA_User u ON u.GuCode = c.GuCode WHERE c.ParentGuCode = @ParentGuCode ORDER BY u.uName";
            cmd.Parameters.AddWithValue("@ParentGuCode", parent.GuCode);
            return ModuleRows.Read<CRMChildUserModel>(cmd, null);
        }

        /// <summary>Writes the row of this manager and user, replacing the one saved before.</summary>
        public void InsertCrmChildUser(CRMChildUserModel child, string DatabaseName)
        {
            // Deleting the pair first keeps a repeated save from adding a second row. Nothing
            // joins the delete and the insert in one transaction, so if the insert fails the pair
            // is left with no row.
            DeleteCrmChildUser(child, DatabaseName);
            SqlCommand cmd = ModuleConnection.Command(null, null, DORSANEX.CommonLibrary.CGolobalValue.sqlconectionString);
            ModuleRows.Insert(cmd, "dbo.TUA_ChildUser", child, "ParentGuCode", "GuCode", "CanMakeTask", "CanView", "CanEdit", "CanDelete");
            ModuleConnection.Close(cmd, null);
        }

        public void DeleteCrmChildUser(CRMChildUserModel child, string DatabaseName)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, DORSANEX.CommonLibrary.CGolobalValue.sqlconectionString);
            cmd.CommandText = "DELETE FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND GuCode = @GuCode";
            cmd.Parameters.AddWithValue("@ParentGuCode", child.ParentGuCode);
            cmd.Parameters.AddWithValue("@GuCode", child.GuCode);
            ModuleConnection.Execute(cmd, null);
        }
    }
}
