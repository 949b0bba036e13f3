using System;
using System.Collections.Generic;
using Inventory.Entity;

namespace InventoryWin
{
    /// <summary>Serials of a good issued from a store on a line of a document dated Date.</summary>
    public class FormSerialsList : FormSerialGrid
    {
        public FormSerialsList(KalaModel Kala, InvModel Inv, List<KalaSerialModel> Current, FormMode Mode, int OperKind, string Date, Guid GOperID)
            : base(Kala, Inv, Current, null, Mode, Date)
        {
        }
    }
}
