/*
 * Serializable data holder for one loss line under a GetKalaFromPymankarModel document, linked
 * back to it by GGetKalaFromPymankarID. It names the inventory and the item by Guid plus code and
 * name, and carries a quantity in the main unit, a second unit with its own quantity, a note and
 * two reference numbers. Every member is a plain auto-property, so Quantity and SecUnitQuantity
 * are not kept in step here.
 */
using System;

namespace DORSANEX.IndustrialAccModel

{
	[Serializable]
    public  class GetKalaFromPymankarLossModel
    {

        #region Public Properties
        public Guid GGetKalaFromPymankarLossID
        {
            get;
            set;
        }

        public Guid GGetKalaFromPymankarID
        {
            get;
            set;
        }

        public Guid GInvID
        {
            get;
            set;
        }

        public string Invcode
        {
            get;
            set;
        }

        public string InvName
        {
            get;
            set;
        }

        public Guid GKalaID
        {
            get;
            set;
        }

        public string KalaNo
        {
            get;
            set;
        }

        public string KalaName
        {
            get;
            set;
        }

        public string Vahed1
        {
            get;
            set;
        }

        public string FaniNo
        {
            get;
            set;
        }

        /// <summary>
        /// Decimal keeps fractional quantities exact in base 10, so a value such as 0.1 is stored
        /// exactly.
        /// </summary>
        public decimal Quantity
        {
            get;
            set;
        }

        public Guid GSecUnitID
        {
            get;
            set;
        }

        public string SecUnitName
        {
            get;
            set;
        }

        public decimal SecUnitQuantity
        {
            get;
            set;
        }

        public string Descript
        {
            get;
            set;
        }

        public string RadyabiNo
        {
            get;
            set;
        }

        public string SefareshNo
        {
            get;
            set;
        }

        #endregion Public Properties
    }
}
