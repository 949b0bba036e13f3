/*
 * Holds one Kala line of a SendKalaToPymankar record, tied by GSendKalaToPymankarID. It carries
 * inventory, quantity in main and secondary units, tracking numbers and a list of KalaSerialModel
 * serials whose size KalaSerialCount reports.
 */
using System;
using System.Collections.Generic;
using Inventory.Entity;

namespace DORSANEX.IndustrialAccModel
{
    public class SendKalaToPymankarDetailModel
    {
        public SendKalaToPymankarDetailModel()
        {
            // Created here so KalaSerialCount reads 0 for a new line instead of throwing.
            LstKalaSerials = new List<KalaSerialModel>();
        }

        public Guid GSendkalaToPymankarDetailID { get; set; }

        public Guid GSendKalaToPymankarID { get; set; }

        public Guid GInvID { get; set; }

        public string InvCode { get; set; }
        public string InvName { get; set; }

        public Guid GkalaID { get; set; }

        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string KalaUnitName { get; set; }

        /// <summary>
        /// Quantity and SecUnitQuantity are independent values, and no unit conversion happens
        /// here.
        /// </summary>
        public decimal Quantity { get; set; }

        public string SecUnitName { get; set; }

        public decimal SecUnitQuantity { get; set; }

        public Guid GSecUnitID { get; set; }

        public List<KalaSerialModel> LstKalaSerials { get; set; }

        private int _KalaSerialCount;
        public int KalaSerialCount
        {
            // Reflects LstKalaSerials.Count live; for example, two serials give 2. If the list is
            // set to null, this read throws NullReferenceException.
            get { return this.LstKalaSerials.Count; }
            set { this._KalaSerialCount = value; }
        }

        public string Descript { get; set; }
        public string RadyabiNo { get; set; }
        public string SefareshNo { get; set; }
        public string FaniNo { get; set; }



    }
}
