/*
 * Plain data holder for the header of a sale factor. It carries the factor's number and date, the
 * inventory, branch and customer as Guid ids with their display names, status and type codes, and
 * the linked operation, order, receipt and voucher ids. Several values travel as an id next to its
 * text, such as GInvID with InvName or SaleFactorStatusCode with SaleFactorStatusName. This class
 * only stores the name; it does not look it up.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class SaleFactorMasterModel
    {
        public Guid GSaleFactorMasterID { get; set; }
        public string SaleFactorNo { get; set; }
        /// <summary>
        /// The date is a plain string rather than a DateTime, so its format is whatever the writer
        /// supplies.
        /// </summary>
        public string SaleFactorDate { get; set; }
        public Guid GInvID { get; set; }
        public string InvName { get; set; }
        public Guid GBranchID { get; set; }
        public string BranchName { get; set; }
        public Guid GCustomerID { get; set; }
        public string CustomerName { get; set; }
        public string CustomerNo { get; set; }
        public string EshterakNo { get; set; }
        /// <summary>
        /// These codes are bytes, so each holds a value from 0 to 255.
        /// </summary>
        public byte ReceiptTypeCode { get; set; }
        public byte SaleFactorStatusCode { get; set; }
        public string SaleFactorStatusName { get; set; }
        public byte TypeSaleCode { get; set; }
        public byte TransferLocationCode { get; set; }
        public string VisitorName { get; set; }
        public Guid GMabnaOperID { get; set; }
        public byte MabnaKind { get; set; }
        public int AccYear { get; set; }
        public Guid GOrderStockID { get; set; }
        public Guid GDaryaftID { get; set; }
        public string SaleFactorDesc { get; set; }
        public int CreditDuration { get; set; }
        /// <summary>
        /// Guid links such as GSanadID and GEbtalSanadID default to Guid.Empty when they are never
        /// set.
        /// </summary>
        public Guid GSanadID { get; set; }
        public Guid GEbtalSanadID { get; set; }
        public decimal Kosor { get; set; }
        public Guid GMDaryaftAccID { get; set; }
        public string MDaryaftAccCode { get; set; }
        public Guid GMPorsantAccID { get; set; }
        public string MPorsantAccCode { get; set; }
        public string AtfNo { get; set; }
        public bool IsPersonal { get; set; }
        public Guid GSubDetailID5 { get; set; }
        public Guid GSubDetailID { get; set; }
        /// <summary>
        /// PercentDiscount and Discount are separate decimals, and this class does not derive one
        /// from the other.
        /// </summary>
        public decimal PercentDiscount { get; set; }
        public decimal Discount { get; set; }
    }
}
