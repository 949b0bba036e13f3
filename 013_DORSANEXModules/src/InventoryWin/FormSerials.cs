using System;
using System.Collections.Generic;
using Inventory.Entity;

namespace InventoryWin
{
    /// <summary>Serials of a good on a line of a production or receipt (ReceiptID, the good's secondary unit or sign).</summary>
    public class FormSerials : FormSerialGrid
    {
        public FormSerials(KalaModel Kala, InvModel Inv, Guid GSecUnitID, string SecUnitName, List<KalaSerialModel> Current, List<KalaSerialModel> Others, FormMode Mode, int OperKind)
            : base(Kala, Inv, Current, Others, Mode, "")
        {
            Rows.AddingNew += (s, e) => ((KalaSerialModel)e.NewObject).GSecUnitID = GSecUnitID;
        }
    }
}
