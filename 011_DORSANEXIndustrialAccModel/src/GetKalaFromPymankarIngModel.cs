/*
 * Carries one kala line under a GetKalaFromPymankar parent record, with inventory, kala and
 * secondary-unit details stored as given.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class GetKalaFromPymankarIngModel
    {
        public GetKalaFromPymankarIngModel()
        { }

        public System.Guid GGetKalaFromPymankarIngID { get; set; }
        public System.Guid GGetKalaFromPymankarID { get; set; }
        public System.Guid GInvID { get; set; }
        public string InvCode { get; set; }
        public string InvName { get; set; }
        public System.Guid GKalaID { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string FaniNo { get; set; }
        public string Vahed1 { get; set; }
        /// <summary>
        /// Quantity sits beside the Vahed1 text, while SecUnitQuantity pairs with GSecUnitID and
        /// SecUnitName. The two quantities are independent and are never converted here.
        /// </summary>
        public decimal Quantity { get; set; }
        public System.Guid GSecUnitID { get; set; }
        public string SecUnitName { get; set; }
        public decimal SecUnitQuantity { get; set; }
        public string Descript { get; set; }
        public string RadyabiNo { get; set; }
        public string SefareshNo { get; set; }
    }
}
