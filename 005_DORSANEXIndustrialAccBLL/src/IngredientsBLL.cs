/*
 * Returns the ingredient rows for one formula id. It passes that id to the data layer with a null
 * connection and transaction and the caller's database name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class IngredientsBLL
    {
        public IngredientsBLL()
        {
        }
        public List<IngredientsModel> SelectAllByFormulaId(Guid GFormulaId, string DatabaseName = "")
        {
            return IngredientsDAL.SelectAllByFormulaId(GFormulaId, null, null, DatabaseName);
        }
    }
}
