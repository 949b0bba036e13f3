using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMDoServiceDetailModel
    {
        public int CRMDoServiceDetailID { get; set; }
        public Guid GCRMDoServiceDetailID { get; set; }
        public Guid GCRMDoServiceID { get; set; }
        public Guid GInvID { get; set; }
        public string InvName { get; set; }
        public Guid GServiceID { get; set; }
        public int GroupId { get; set; }
        public string ServiceCode { get; set; }
        public string ServiceName { get; set; }
        public string Vahed { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public Guid GKalaSecUnitID { get; set; }
        public string SecUnitName { get; set; }
        public decimal SecUnitQuantity { get; set; }
        public decimal SecUnitPrice { get; set; }
        public decimal OtherCost { get; set; }
        public decimal Discount { get; set; }
        public decimal OtherCost_Koli { get; set; }
        public decimal Discount_Koli { get; set; }
        public Guid GCompanyID { get; set; }
        public string SefareshNo { get; set; }
        public string RadyabiNo { get; set; }
        public string Descript { get; set; }
        /// <summary>Always Quantity * UnitPrice; assigning it does not change the value returned.</summary>
        public decimal QFPrice { get => Quantity * UnitPrice; set { } }
        /// <summary>Always QFPrice + OtherCost - Discount (the line's additions and deductions), also for a line read back from
        /// the database; assigning it does not change the value returned.</summary>
        public decimal TotalPrice { get => QFPrice + OtherCost - Discount; set { } }
        public List<CRMDoServiceDetailElementModel> ListCRMDoServiceElementModel3 { get; set; } = new List<CRMDoServiceDetailElementModel>();
        public List<CRMDoServiceDetailElementModel> ListCRMDoServiceElementModel4 { get; set; } = new List<CRMDoServiceDetailElementModel>();
    }
}
