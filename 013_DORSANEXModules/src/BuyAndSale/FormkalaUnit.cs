using System;
using DORSANEX.CommonLibrary;
using Inventory.Data;
using Inventory.Entity;

namespace BuyAndSale
{
    /// <summary>Choice of one of a good's secondary units; SecondaryUnit is the chosen one.</summary>
    public class FormkalaUnit : FormLookup
    {
        public SecondaryUnitsModel SecondaryUnit { get { return (SecondaryUnitsModel)Selected; } }

        public FormkalaUnit(Guid GKalaID) : base("انتخاب واحد فرعی")
        {
            Load += (s, e) => Show(SecondaryUnitsDAL.SelectByGKalaID(GKalaID), "SecUnitName", "واحد فرعی", "SecUnitAmt", "مقدار واحد فرعی", "MainUnitAmt", "مقدار واحد اصلی");
        }
    }
}
