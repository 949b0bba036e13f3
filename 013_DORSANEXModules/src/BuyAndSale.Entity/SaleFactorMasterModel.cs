/*
 * Carries a sale invoice's header fields together with four lists for its rows, row elements,
 * invoice elements and visitor shares, so one object holds a whole invoice.
 */
using System;
using System.Collections.Generic;

namespace BuyAndSale.Entity
{
    /// <summary>A sale invoice (dbo.SaleFactorMaster) with its rows, row elements, invoice elements and visitors.</summary>
    public class SaleFactorMasterModel
    {
        public Guid GSaleFactorMasterID { get; set; }
        public string SaleFactorNo { get; set; }
        public string LegalNo { get; set; }
        public string SaleFactorDate { get; set; }
        public Guid GBranchID { get; set; }
        public Guid GInvID { get; set; }
        public Guid GCustomerID { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        /// <summary>
        /// Status and sale type are bytes, so their codes lie between 0 and 255.
        /// </summary>
        public byte SaleFactorStatusCode { get; set; }
        public byte TypeSaleCode { get; set; }
        public string SaleFactorDesc { get; set; }
        public int AccYear { get; set; }
        public decimal Discount { get; set; }
        public Guid GCreatedBy { get; set; }
        public bool NeedToEdit { get; set; }
        public byte MabnaKind { get; set; }
        public Guid GMabnaOperID { get; set; }
        /// <summary>
        /// None of the four lists has an initializer, so each is null until set, and code reading
        /// one must check or assign it first.
        /// </summary>
        public List<SaleFactorDetailModel> LstSaleFactorDetail { get; set; }
        /// <summary>
        /// Row elements are kept flat at invoice level, and each finds its row through
        /// GSaleFactorDetailID.
        /// </summary>
        public List<SaleFactorDetailElementModel> LstSaleFactorDetailElement { get; set; }
        public List<SaleFactorElementModel> LstSaleFactorElement { get; set; }
        /// <summary>
        /// Each share links back through GSaleFactorId.
        /// </summary>
        public List<SaleFactorToVisitorModel> LstSaleFactorToVisitor { get; set; }
    }
}
