/*
 * Plain data holder for four boolean switches (TajmiProgramming, AutoSend,
 * PrintBarcodeWithProduct, DefPlanning) plus a Guid id and an int id. Each is exposed as a
 * pass-through property over its own private field.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class IndBarcodeSettingModel
    {
        #region Private Fields
        private Guid _GIndBarcodeSettingID;
        private Int32 _IndBarcodeSettingID;
        /// <summary>
        /// The constructor sets nothing, so all four flags are false on a new instance until they
        /// are assigned.
        /// </summary>
        private Boolean _TajmiProgramming;
        private Boolean _AutoSend;
        private Boolean _PrintBarcodeWithProduct;
        private Boolean _DefPlanning;
        #endregion

        #region Constructors
        public IndBarcodeSettingModel()
        {

        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The Guid id starts as Guid.Empty and the int id as 0. Nothing in this class links the
        /// two.
        /// </summary>
        public Guid GIndBarcodeSettingID
        {
            get => _GIndBarcodeSettingID;
            set => _GIndBarcodeSettingID = value;
        }
        public Int32 IndBarcodeSettingID
        {
            get => _IndBarcodeSettingID;
            set => _IndBarcodeSettingID = value;
        }

        public Boolean TajmiProgramming
        {
            get => _TajmiProgramming;
            set => _TajmiProgramming = value;
        }

        public Boolean AutoSend
        {
            get => _AutoSend;
            set => _AutoSend = value;
        }

        public Boolean PrintBarcodeWithProduct
        {
            get => _PrintBarcodeWithProduct;
            set => _PrintBarcodeWithProduct = value;
        }

        public Boolean DefPlanning
        {
            get => _DefPlanning;
            set => _DefPlanning = value;
        }
        #endregion



    }
}
