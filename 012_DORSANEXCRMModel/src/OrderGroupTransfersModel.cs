/*
 * Transport record for an order group (GOrderGroupID) that holds car, driver, company and barname
 * details with a price and scale values.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class OrderGroupTransfersModel
    {
        public int OrderGroupTransfersID { get; set; }
        public Guid GOrderGroupTransfersID { get; set; }
        public string CarName { get; set; }
        public string CarPelak { get; set; }
        public string GovahiNameNo { get; set; }
        public string DriverName { get; set; }
        public string CompanyCode { get; set; }
        public string CompanyName { get; set; }
        public string BarnameNo { get; set; }
        public string BarnameDate { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// BeforBargeNo and AfterbargeNo are free strings, and FreeScale and PoorScale are decimals
        /// that this type does not compare or subtract.
        /// </summary>
        public string BeforBargeNo { get; set; }
        public string AfterbargeNo { get; set; }
        public decimal FreeScale { get; set; }
        public decimal PoorScale { get; set; }
        /// <summary>
        /// UnitName is a plain string, and no unit conversion happens here.
        /// </summary>
        public string UnitName { get; set; }
        public Guid GOrderGroupID { get; set; }
    }
}
