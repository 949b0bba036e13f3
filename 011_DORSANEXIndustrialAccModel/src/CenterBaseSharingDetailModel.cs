/*
 * Serializable data holder for one line of a center sharing: a center (GCbID, code, name, type
 * code, CBPrice) with its cPercent, tied back to its header by GCenterBaseSharingMasterId.
 */
using System;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccModel

{
	[Serializable]
	public class CenterBaseSharingDetailModel
	{

        #region Public Properties
        public Guid GCenterBaseSharingDetailId { get; set; }
        public Guid GCbID { get; set; }
        private Decimal _cPercent;
		public Decimal cPercent
		{
			get { return _cPercent;  }
			set { _cPercent = value; }
		}

		public Guid GCenterBaseSharingMasterId { get; set; }

        public string CbCode { get; set; }
        public string CbName { get; set; }
        public Byte CenterBaseTypeCode { get; set; }
        public decimal CBPrice { get; set; }


		#endregion Public Properties



	}
}
