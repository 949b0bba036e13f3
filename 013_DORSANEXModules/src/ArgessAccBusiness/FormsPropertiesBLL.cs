/*
 * Saves and reads grid column settings in dbo.FormGridExProperties, and finds a user's default
 * template in dbo.FormPropertyTemplates. Each method gets a command from ModuleConnection.Command
 * with the global connection string. Insert_UpdateGridEx runs all its rows in one transaction and
 * closes the connection itself, while the two readers pass their command to ModuleConnection.Read.
 * A settings row is keyed either by its TemplateID or, when it has no template, by namespace, form
 * and user. SelectGridExProperties reads only rows that are keyed by template.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ArgessAccModel;
using DORSANEX.CommonLibrary;

namespace ArgessAccBusiness
{
    /// <summary>Grid column settings of the forms (dbo.FormGridExProperties) and their templates (dbo.FormPropertyTemplates).</summary>
    public class FormsPropertiesBLL
    {
        /// <summary>Writes each column's settings, replacing the ones kept for the same grid and column: under its template,
        /// or, without a template, for the form and user GuCode.</summary>
        public void Insert_UpdateGridEx(List<FormGridExPropertiesModel> Items, Guid GuCode, string DatabaseName = "")
        {
            // BeginTransaction on the next line requires cmd.Connection to be open already.
            SqlCommand cmd = ModuleConnection.Command(null, null, ArgessAccWin.CGolobalValue.sqlconectionString);
            // One transaction covers every item, so either all columns are replaced or, if any
            // item fails, none are.
            SqlTransaction tran = cmd.Connection.BeginTransaction();
            cmd.Transaction = tran;
            try
            {
                foreach (FormGridExPropertiesModel g in Items)
                {
                    // The same command is reused for each item, so the previous item's parameters
                    // are cleared first.
                    cmd.Parameters.Clear();
                    // Each item runs a delete-then-insert batch. With a template, the existing row
                    // for that template, grid and column is removed. Without one, only the row
                    // with no template for that namespace, form, user, grid and column is removed.
                    // Example: an empty TemplateID with form F, grid G and column C removes the
                    // user's F/G/C row whose TemplateID IS NULL, then inserts the new one.
                    cmd.CommandText = (g.TemplateID != Guid.Empty
                        ? "DELETE FROM dbo.FormGridExProperties WHERE TemplateID = @TemplateID"
                        : "DELETE FROM dbo.FormGridExProperties WHERE TemplateID IS NULL AND NameSpaceName = @NameSpaceName AND FormName = @FormName AND GuCode = @GuCode")
                        + @" AND GridExName = @GridExName AND ColumnName = @ColumnName
INSERT INTO dbo.FormGridExProperties (GFormGridExPropertiesID, TemplateID, GuCode, NameSpaceName, FormName, GridExName, ColumnName, ColumnText, ColumnWidth, ColumnVisible, ColumnPosition)
VALUES (NEWID(), @Template, @GuCode, @NameSpaceName, @FormName, @GridExName, @ColumnName, @ColumnText, @ColumnWidth, @ColumnVisible, @ColumnPosition)";
                    // @TemplateID feeds only the delete and stays a Guid. @Template feeds the
                    // insert and becomes NULL for Guid.Empty, so a row without a template is
                    // stored with a NULL TemplateID and the IS NULL delete matches it on the next
                    // save.
                    cmd.Parameters.AddWithValue("@TemplateID", g.TemplateID);
                    cmd.Parameters.AddWithValue("@Template", g.TemplateID == Guid.Empty ? (object)DBNull.Value : g.TemplateID);
                    cmd.Parameters.AddWithValue("@GuCode", GuCode);
                    // A null namespace or form is sent as a database NULL, and an '=' comparison
                    // in the delete does not match NULL.
                    cmd.Parameters.AddWithValue("@NameSpaceName", (object)g.NameSpaceName ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@FormName", (object)g.FormName ?? DBNull.Value);
                    // A null grid, column or text becomes an empty string instead of NULL, so it
                    // still matches the '=' in the delete.
                    cmd.Parameters.AddWithValue("@GridExName", g.GridExName ?? "");
                    cmd.Parameters.AddWithValue("@ColumnName", g.ColumnName ?? "");
                    cmd.Parameters.AddWithValue("@ColumnText", g.ColumnText ?? "");
                    cmd.Parameters.AddWithValue("@ColumnWidth", g.ColumnWidth);
                    cmd.Parameters.AddWithValue("@ColumnVisible", g.ColumnVisible);
                    cmd.Parameters.AddWithValue("@ColumnPosition", g.ColumnPosition);
                    cmd.ExecuteNonQuery();
                }
                // The commit happens only after every item has succeeded; an empty list commits a
                // transaction with no statements.
                tran.Commit();
            }
            catch
            {
                // The rollback undoes the items already written, and the original exception is
                // then rethrown to the caller.
                tran.Rollback();
                throw;
            }
            finally { cmd.Connection.Close(); }
        }

        /// <summary>
        /// Reads every column setting stored under TemplateID. Rows saved without a template
        /// (TemplateID NULL) never match. TemplateID is copied from the argument instead of read
        /// from the row, and GuCode is left unset.
        /// </summary>
        public List<FormGridExPropertiesModel> SelectGridExProperties(Guid TemplateID, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, ArgessAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT * FROM dbo.FormGridExProperties WHERE TemplateID = @TemplateID";
            cmd.Parameters.AddWithValue("@TemplateID", TemplateID);
            // Each row is mapped by column name through ModuleConnection.Get; no transaction is
            // passed.
            return ModuleConnection.Read(cmd, null, r => new FormGridExPropertiesModel
            {
                TemplateID = TemplateID, NameSpaceName = ModuleConnection.Get<string>(r, "NameSpaceName"), FormName = ModuleConnection.Get<string>(r, "FormName"),
                GridExName = ModuleConnection.Get<string>(r, "GridExName"), ColumnName = ModuleConnection.Get<string>(r, "ColumnName"),
                ColumnText = ModuleConnection.Get<string>(r, "ColumnText"), ColumnWidth = ModuleConnection.Get<int>(r, "ColumnWidth"),
                ColumnVisible = ModuleConnection.Get<bool>(r, "ColumnVisible"), ColumnPosition = ModuleConnection.Get<int>(r, "ColumnPosition")
            });
        }

        /// <summary>The template user GuCode marked as default for the form; null when there is none.</summary>
        public FormPropertyTemplatesModel SelectDefualtTemplate(string NameSpace, string FormName, Guid GuCode, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, ArgessAccWin.CGolobalValue.sqlconectionString);
            // Only rows flagged IsDefualt = 1 for this namespace, form and user are read.
            // InsertTemplate clears that flag on the user's other templates of the form whenever
            // it adds a default.
            cmd.CommandText = "SELECT * FROM dbo.FormPropertyTemplates WHERE NameSpaceName = @NameSpaceName AND FormName = @FormName AND GuCode = @GuCode AND IsDefualt = 1";
            cmd.Parameters.AddWithValue("@NameSpaceName", NameSpace ?? "");
            cmd.Parameters.AddWithValue("@FormName", FormName ?? "");
            cmd.Parameters.AddWithValue("@GuCode", GuCode);
            // Only TemplateID and TemplateName come from the row; the other fields are filled from
            // the arguments.
            var list = ModuleConnection.Read(cmd, null, r => new FormPropertyTemplatesModel
            {
                TemplateID = ModuleConnection.Get<Guid>(r, "TemplateID"), TemplateName = ModuleConnection.Get<string>(r, "TemplateName"),
                GuCode = GuCode, NameSpaceName = NameSpace, FormName = FormName, IsDefualt = true
            });
            // No match gives null. If several rows match, the first one read wins, and the query
            // has no ORDER BY.
            return list.Count == 0 ? null : list[0];
        }
    }
}
