/*
 * Passes the grid-template lookup on to ArgessAccData.FormGridPropertiesDAL and converts the
 * results into this module's FormPropertyTemplatesModel. The connection, transaction and database
 * name are handed through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;
using JalnovoAccModel;

namespace JalnovoAccData
{
    /// <summary>The grid templates of the forms (dbo.FormPropertyTemplates), as ArgessAccData.FormGridPropertiesDAL reads them.</summary>
    public static class FormGridPropertiesDAL
    {
        public static List<FormPropertyTemplatesModel> SelectAllTemplate(string NameSpace, string FormName, Guid GuCode, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Only these six values are copied into each new object. Anything else on the source
            // template keeps the new object's default value.
            return ArgessAccData.FormGridPropertiesDAL.SelectAllTemplate(NameSpace, FormName, GuCode, SqlCon, sqlTran, DatabaseName)
                .ConvertAll(t => new FormPropertyTemplatesModel { TemplateID = t.TemplateID, TemplateName = t.TemplateName, GuCode = t.GuCode,
                    NameSpaceName = t.NameSpaceName, FormName = t.FormName, IsDefualt = t.IsDefualt });
        }
    }
}
