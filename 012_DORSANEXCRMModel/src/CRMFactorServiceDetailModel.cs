/*
 * Carries one line of a service invoice: quantities and prices, warranty data, references and two
 * element lists. QFPrice and TotalPrice are worked out on each read from the stored fields, so
 * they follow any change to Quantity, UnitPrice, OtherCost or Discount. For example, Quantity 2,
 * UnitPrice 150, OtherCost 10 and Discount 20 give QFPrice 300 and TotalPrice 290.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMFactorServiceDetailModel
    {
        public Guid GCRMFactorServiceID { get; set; }
        public Guid GCRMFactorServiceDetailID { get; set; }
        public string SerialNo { get; set; }
        public string CustomerKalaName { get; set; }
        public string OperatorName { get; set; }
        public string InvName { get; set; }
        public string ServiceCode { get; set; }
        public string ServiceName { get; set; }
        public string Vahed { get; set; }
        public decimal Quantity { get; set; }
        public string SecUnitName { get; set; }
        /// <summary>
        /// SecUnitQuantity and SecUnitPrice further down stay outside QFPrice and TotalPrice, which
        /// use only Quantity and UnitPrice.
        /// </summary>
        public decimal SecUnitQuantity { get; set; }
        public decimal UnitPrice { get; set; }
        /// <summary>Always Quantity * UnitPrice; assigning it does not change the value returned.</summary>
        public decimal QFPrice { get => Quantity * UnitPrice; set { } }
        public decimal OtherCost { get; set; }
        public decimal Discount { get; set; }
        /// <summary>Always QFPrice + OtherCost - Discount (the line's additions and deductions).</summary>
        public decimal TotalPrice { get => QFPrice + OtherCost - Discount; set { } }
        /// <summary>
        /// OtherCost_Koli and Discount_Koli are not part of TotalPrice, which uses only OtherCost
        /// and Discount.
        /// </summary>
        public decimal OtherCost_Koli { get; set; }
        public decimal Discount_Koli { get; set; }
        public bool HasWarranty { get; set; }
        public string WarrantyCardNo { get; set; }
        public string WarrantyExpireDate { get; set; }
        public string SefareshNo { get; set; }
        public string RadyabiNo { get; set; }
        public string Descript { get; set; }
        public int CRMFactorServiceDetailID { get; set; }
        public Guid GKalaID { get; set; }
        public Guid GOperatorID { get; set; }
        public Guid GInvID { get; set; }
        public Guid GServiceID { get; set; }
        public int GroupId { get; set; }
        public Guid GKalaSecUnitID { get; set; }
        public decimal SecUnitPrice { get; set; }
        public Guid GCompanyID { get; set; }
        /// <summary>
        /// Neither element list is created here, unlike in CRMDoServiceDetailModel, so both are
        /// null on a new line until assigned.
        /// </summary>
        public List<CRMFactorServiceDetailElementModel> ListCRMFactorServiceElementModel4 { get; set; }
        public List<CRMFactorServiceDetailElementModel> ListCRMFactorServiceElementModel3 { get; set; }
    }
}
