/*
 * Serializable record of one calculation run: the user's Guid and name, the from and to months, a
 * Dastmozd flag and flags for calculate, save and delete, with the run's DateTime also offered as
 * a formatted string.
 */
using System;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAccModel

{
	[Serializable]
    public class CenterbaseCalcLogModel
    {
        public string _LogDate;
        public long CenterbaseCalcLogId { get; set; }
        public bool Dastmozd { get; set; }
        public DateTime Logdate { get; set; }
        public string LogDate
        {
            // Each read formats Logdate through AHelper.ToShamsiDateTime and stores the result in
            // _LogDate before returning it, so the returned text always follows the current
            // Logdate.
            get
            {
                _LogDate = AHelper.ToShamsiDateTime(Logdate);
                return _LogDate;
            }
            set
            {
                _LogDate = value;
            }
        }
        public Guid GuCode { get; set; }
        public string uName { get; set; }
        public string FromMonth { get; set; }
        public string ToMonth { get; set; }
        public bool IsCalc { get; set; }
        public bool IsSave { get; set; }
        public bool IsDelete { get; set; }


    }

}
