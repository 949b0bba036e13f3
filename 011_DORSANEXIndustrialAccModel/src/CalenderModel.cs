/*
 * Serializable data holder describing one calendar day: ids, year and month numbers, a DateTime, a
 * separate string date, weekday name, holiday flag, note and month name. Most values sit in
 * explicit private fields behind pass-through properties, which behave like auto-properties. No
 * property checks or derives anything, so callers must keep DateOfYear, ShamsiDateOfYear and the
 * year and month numbers in agreement themselves.
 */
using System;

namespace DORSANEX.IndustrialAccModel

{
	[Serializable]
	public class CalenderModel
	{
        #region Public Properties
        public Guid GCalenderId { get; set; }
		private Int32 _CalenderId;
		public Int32 CalenderId
		{
			get { return _CalenderId;  }
			set { _CalenderId = value; }
        }

		/// <summary>
		/// Int16 limits CalenderYear to at most 32767.
		/// </summary>
		private Int16 _CalenderYear;
		public Int16 CalenderYear
		{
			get { return _CalenderYear;  }
			set { _CalenderYear = value; }
        }

		private Int32 _CalenderMonth;
		public Int32 CalenderMonth
		{
			get { return _CalenderMonth;  }
			set { _CalenderMonth = value; }
        }

        private DateTime _DateOfYear;
		public DateTime DateOfYear
		{
			get { return _DateOfYear;  }
			set { _DateOfYear = value; }
        }

        public string ShamsiDateOfYear { get; set; }

        private String _DayOfWeek;
		public String DayOfWeek
		{
			get { return _DayOfWeek;  }
			set { _DayOfWeek = value; }
        }

        private Boolean _Holiday;
		public Boolean Holiday
		{
			get { return _Holiday;  }
			set { _Holiday = value; }
        }

        private string _Descriptopn;
		public string Descriptopn
		{
			get { return _Descriptopn;  }
			set { _Descriptopn = value; }
        }

        private string _MonthName;
        public string MonthName
        {
            get { return _MonthName; }
            set { _MonthName = value; }
        }

        #endregion Public Properties


    }
}
