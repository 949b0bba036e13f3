/*
 * Serializable data holder for one center's figures in a given yYear and Month: wage rate,
 * Karkard, price, and overhead rate and percent, plus the center's code and name. Nothing is
 * computed here, so any relation between these amounts is set by the code that fills the object.
 */
using System;

namespace DORSANEX.IndustrialAccModel

{
	[Serializable]
	public class CenterBaseHourRateModel
	{
        #region Public Properties
        public Guid GCenterBaseHourRateId { get; set; }
        private Int32 _CenterBaseHourRateId;
		public Int32 CenterBaseHourRateId
		{
			get { return _CenterBaseHourRateId;  }
			set { _CenterBaseHourRateId = value; }
        }

		private Int32 _yYear;
		public Int32 yYear
		{
			get { return _yYear;  }
			set { _yYear = value; }
        }

		/// <summary>
		/// Byte limits Month to 0 to 255, and no check narrows that to twelve months.
		/// </summary>
		private Byte _Month;
		public Byte Month
		{
			get { return _Month;  }
			set { _Month = value; }
        }

		public Guid GCbID { get; set; }

		private Decimal _WageRate;
		public Decimal WageRate
		{
			get { return _WageRate;  }
			set { _WageRate = value; }
        }

        public decimal Karkard { get; set; }

        public decimal Price { get; set; }
        public string CbCode { get; set; }
        public string CbName { get; set; }
        public decimal OverheadRate { get; set; }
        public decimal OverheadPercent { get; set; }

        #endregion Public Properties



    }
}
