/*
 * Holds one detail line of a PinpProduct. It carries the Kala and its amounts, three price parts,
 * serials as KalaSerialModel items and ingredient rows as PinpProductIngModel items.
 * KalaSerialCount mirrors the size of the serial list, and KalaSerialForce is a flag kept beside
 * it.
 */
using System;
using System.Collections.Generic;
using Inventory.Entity;

namespace DORSANEX.IndustrialAccModel
{
    public class PinpProductDetailModel
    {
        public PinpProductDetailModel()
        {
            // Both lists start empty, so counts read 0 and items can be added at once.
            LstKalaSerials = new List<KalaSerialModel>();
            LstPinpProductIng = new List<PinpProductIngModel>();
        }

        public int PinpProductDetailID { get; set; }
        public Guid GPinpProductDetailID { get; set; }
        public Guid GPinpProductID { get; set; }
        public Guid GInvID { get; set; }
        public string InvName { get; set; }
        public Guid GKalaID { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string Vahed1 { get; set; }
        public decimal Amount { get; set; }
        public Guid GKalaSecUnitID { get; set; }
        public string SecUnitName { get; set; }
        public decimal SecUnitQuantity { get; set; }

        public decimal IngredientsPrice { get; set; }
        public decimal PaymentPrice { get; set; }
        public decimal OverheadPrice { get; set; }
        

        public List<KalaSerialModel> LstKalaSerials { get; set; }

        private int _KalaSerialCount;
        public int KalaSerialCount
        {
            // Reads the live Count of LstKalaSerials; for example, 3 serials give 3. If the list
            // is replaced by null, this getter throws NullReferenceException.
            get { return this.LstKalaSerials.Count; }
            set { this._KalaSerialCount = value; }
        }
        public bool KalaSerialForce { get; set; }

        public List<PinpProductIngModel> LstPinpProductIng { get; set; }

        public decimal PinpProductAmount { get; set; }
    }
}
