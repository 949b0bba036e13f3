/*
 * Serializable data holder for one kardex entry linked to a production by GProductionId, with the
 * amount in the main and second unit, a date kept as a string, two reference numbers and a
 * description. Nothing here ties Amount and SecUnitAmount together.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    [Serializable]
    public class ProductionKardexModel
    {
        #region Public Properties 
        public Int32 ProductionKardexId
        {
            set;
            get;
        }

        public Guid GProductionId
        {
            set;
            get;
        }

        public decimal Amount
        {
            set;
            get;
        }

        public decimal SecUnitAmount
        {
            set;
            get;
        }

        public String KardexDate
        {
            set;
            get;
        }

        public string RadyabiNo
        {
            set;
            get;
        }

        public string SefareshNo
        {
            set;
            get;
        }

        public string KardexDesc
        {
            set;
            get;
        }
        #endregion
    }
}
