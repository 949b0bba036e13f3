/*
 * Holds one detail row of a reception, linked by GCRMReceptionID, with defect, serial, Kala,
 * warranty and sale factor references and their display strings.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMReceptionDetailModel
    {
        public int CRMReceptionDetailID { get; set; }
        public Guid GCRMReceptionDetailID { get; set; }
        public Guid GCRMReceptionID { get; set; }
        public Guid GDefectID { get; set; }
        public string DefectCode { get; set; }
        public string DefectTitle { get; set; }
        public string DefectDesc { get; set; }
        public Guid GSerialID { get; set; }
        public string SerialNo { get; set; }
        public Guid GKalaID { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string vahed1 { get; set; }
        /// <summary>
        /// HasWarranty is a flag separate from WarrantyCardNo and WarrantyExpireDate, which stay
        /// null strings when unset; nothing here checks that they agree.
        /// </summary>
        public bool HasWarranty { get; set; }
        public string WarrantyCardNo { get; set; }
        public string WarrantyExpireDate { get; set; }
        public Guid GSaleFactorID { get; set; }
        public string SaleFactorNo { get; set; }
        public string SaleFactorDate { get; set; }
        public string EstimatedDate { get; set; }
        /// <summary>
        /// EstimatedPrice is a decimal and reads 0 when not set, while EstimatedDate is a string.
        /// </summary>
        public decimal EstimatedPrice { get; set; }
    }
}
