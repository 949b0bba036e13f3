/*
 * Records one service line of a production, linked by GProductionId and GCompanyID. It holds the
 * quantity, the unit price, a computed total, contractor and account references, three sub-detail
 * slots, and sale-request and project-center fields. TotalPrice is the only derived value;
 * everything else stores what is assigned.
 */
namespace DORSANEX.IndustrialAccModel
{
    public class ProductionServiceModel
    {
        private decimal _TotalPrice;
        public ProductionServiceModel() { }
        public System.Guid GProductionServiceId { get; set; }
        public int ProductionServiceId { get; set; }
        public System.Guid GServiceId { get; set; }
        public string ServiceCode { get; set; }
        public string ServiceName { get; set; }

        public decimal Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        /// <summary>
        /// Returns Quantity times UnitPrice on every read: 2.5 and 4000 give 10000. An assigned
        /// value lands in _TotalPrice, which the getter does not read, so setting it has no effect
        /// on what is returned. Decimal multiplication throws OverflowException if the product
        /// exceeds the decimal range.
        /// </summary>
        public decimal TotalPrice
        {
            get => Quantity * UnitPrice;
            set => _TotalPrice = value;
        }
        public System.Guid GCompanyID { get; set; }
        public System.Guid GProductionId { get; set; }
        public string Description { get; set; }
        public System.Guid GSaleRequestID { get; set; }
        public string SaleRequestNo { get; set; }
        public string SaleReqCustName { get; set; }
        public System.Guid CenterProjectId1 { get; set; }
        public string VcpCode1 { get; set; }
        public string VcpName1 { get; set; }
        public System.Guid CenterProjectId2 { get; set; }
        public string VcpCode2 { get; set; }
        public string VcpName2 { get; set; }
        public System.Guid MasrafUnitId { get; set; }
        public string MasrafUnitCode { get; set; }
        public string MasrafUnitName { get; set; }

        public System.Guid GPeymankarID { get; set; }
        public string PeymankarNo { get; set; }
        public string PeymankarName { get; set; }

        public System.Guid GDebitAccID { get; set; }
        public string AccCode { get; set; }
        public string AccName { get; set; }

        public System.Guid GSubDetailID { get; set; }
        public string SubDetailCode { get; set; }
        public string SubDetailName { get; set; }

        public System.Guid GSubDetailID5 { get; set; }
        public string SubDetailCode5 { get; set; }
        public string SubDetailName5 { get; set; }

        public System.Guid GSubDetailID6 { get; set; }
        public string SubDetailCode6 { get; set; }
        public string SubDetailName6 { get; set; }

    }
}
