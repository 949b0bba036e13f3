using System;
using System.Collections.Generic;
using Inventory.Entity;

namespace InventoryWin
{
    /// <summary>Serials of a good on a line of a stock document or invoice (CSBType), with its secondary unit and
    /// order/tracking numbers.</summary>
    public class FormSerial : FormSerialGrid
    {
        public FormSerial(KalaModel Kala, InvModel Inv, Guid GSecUnitID, string SecUnitName, string SefareshNo, string RadyabiNo, List<KalaSerialModel> Current,
            List<KalaSerialModel> Others, FormMode Mode, int OperKind, string Date, Guid GOperID, CSBType Source)
            : base(Kala, Inv, Current, Others, Mode, Date)
        {
            Rows.AddingNew += (s, e) => ((KalaSerialModel)e.NewObject).GSecUnitID = GSecUnitID;
        }
    }
}
