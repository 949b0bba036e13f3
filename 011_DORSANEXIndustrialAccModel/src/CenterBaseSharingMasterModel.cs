/*
 * Serializable header for a sharing of one center in a given yYear and Month, owning a list of
 * CenterBaseSharingDetailModel lines. Each line carries GCenterBaseSharingMasterId itself, and
 * nothing here copies the header's id into the lines.
 */
using System;
using System.Collections.Generic;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccModel

{
	[Serializable]
	public class CenterBaseSharingMasterModel
	{
        public CenterBaseSharingMasterModel()
        {
            // Starting with an empty list lets callers Add lines at once without a null check.
            LstCenterBaseSharingDetail = new List<CenterBaseSharingDetailModel>();
        }


		#region Public Properties

		public Guid GCenterBaseSharingMasterId { get; set; }
        private Int32 _CenterBaseSharingMasterId;
		public Int32 CenterBaseSharingMasterId
		{
			get { return _CenterBaseSharingMasterId;  }
			set { _CenterBaseSharingMasterId = value; }
        }

        public Guid GCbID { get; set; }
        public string CbCode { get; set; }
        public string CbName { get; set; }
        public int yYear { get; set; }
        public byte Month { get; set; }

        public List<CenterBaseSharingDetailModel> LstCenterBaseSharingDetail { get; set; }
		#endregion Public Properties



	}
}
