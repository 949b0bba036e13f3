/*
 * Lists and adds grid templates in dbo.FormPropertyTemplates for a namespace, form and user. Both
 * methods take an optional connection and transaction and build their command through
 * ModuleConnection.Command. InsertTemplate creates the template id itself and returns it;
 * Insert_UpdateGridEx and SelectGridExProperties key column settings on that id. When a default
 * template is added, the same batch clears the default flag on the user's other templates of that
 * form, which FormsPropertiesBLL.SelectDefualtTemplate relies on when it takes a match.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ArgessAccModel;
using DORSANEX.CommonLibrary;

namespace ArgessAccData
{
    /// <summary>The grid templates of the forms (dbo.FormPropertyTemplates).</summary>
    public static class FormGridPropertiesDAL
    {
        /// <summary>The templates user GuCode keeps for form FormName of NameSpace.</summary>
        public static List<FormPropertyTemplatesModel> SelectAllTemplate(string NameSpace, string FormName, Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            // A null namespace or form becomes an empty string; the results come back sorted by
            // TemplateName.
            cmd.CommandText = "SELECT TemplateID, TemplateName, GuCode, NameSpaceName, FormName, IsDefualt FROM dbo.FormPropertyTemplates WHERE NameSpaceName = @NameSpaceName AND FormName = @FormName AND GuCode = @GuCode ORDER BY TemplateName";
            cmd.Parameters.AddWithValue("@NameSpaceName", NameSpace ?? "");
            cmd.Parameters.AddWithValue("@FormName", FormName ?? "");
            cmd.Parameters.AddWithValue("@GuCode", GuCode);
            return ModuleRows.Read<FormPropertyTemplatesModel>(cmd, sqlTran);
        }

        /// <summary>Adds a template and gives back its id; a default template makes the user's other templates of the form not default.</summary>
        public static Guid InsertTemplate(FormPropertyTemplatesModel Model, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // This overwrites any TemplateID the caller's model held with a new Guid, so every
            // call adds a new template and never updates an existing one.
            Model.TemplateID = Guid.NewGuid();
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, ArgessAccWin.CGolobalValue.sqlconectionString);
            // The UPDATE runs before the INSERT, so the new row ends up as the only default for
            // that namespace, form and user. For a template that is not a default, the UPDATE is
            // left out and existing defaults stay as they are.
            cmd.CommandText = (Model.IsDefualt ? "UPDATE dbo.FormPropertyTemplates SET IsDefualt = 0 WHERE NameSpaceName = @NameSpaceName AND FormName = @FormName AND GuCode = @GuCode\n" : "")
                + "INSERT INTO dbo.FormPropertyTemplates (TemplateID, TemplateName, GuCode, NameSpaceName, FormName, IsDefualt) VALUES (@TemplateID, @TemplateName, @GuCode, @NameSpaceName, @FormName, @IsDefualt)";
            cmd.Parameters.AddWithValue("@TemplateID", Model.TemplateID);
            cmd.Parameters.AddWithValue("@TemplateName", Model.TemplateName ?? "");
            cmd.Parameters.AddWithValue("@GuCode", Model.GuCode);
            cmd.Parameters.AddWithValue("@NameSpaceName", Model.NameSpaceName ?? "");
            cmd.Parameters.AddWithValue("@FormName", Model.FormName ?? "");
            cmd.Parameters.AddWithValue("@IsDefualt", Model.IsDefualt);
            // Both statements go to the server as one batch through ModuleConnection.Execute, with
            // the caller's transaction if there is one.
            ModuleConnection.Execute(cmd, sqlTran);
            // The returned id is also the one now stored on Model.TemplateID.
            return Model.TemplateID;
        }
    }
}
