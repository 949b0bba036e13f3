/*
 * Plain data holder pairing an int MonthCode with a MonthName string. The class neither checks the
 * code's range nor matches it to the name.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class MonthModel
    {
        #region Private Fields
        private Int32 _MonthCode;
        private String _MonthName;
        #endregion

        #region Constructors
        public MonthModel()
        {

        }
        #endregion

        #region Public Properties
        public Int32 MonthCode
        {
            get => _MonthCode;
            set => _MonthCode = value;
        }

        public String MonthName
        {
            get => _MonthName;
            set => _MonthName = value;
        }
        #endregion



    }
}
