using System;

namespace BuyAndSale.Entity
{
    /// <summary>A QR code made for one unit of a sold good (dbo.SaleFactQR); ImgCode and WSize are worked out for printing only.</summary>
    public class SaleFactQRModel
    {
        public Guid QRCodeId { get; set; }
        public Guid GSaleFactorMasterId { get; set; }
        public string SaleFactorNo { get; set; }
        public string SaleFactorDate { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        public Guid GKalaId { get; set; }
        public string GroupCode { get; set; }
        public string GroupName { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string Vahed { get; set; }
        public string QrCode1 { get; set; }
        public string QrCode2 { get; set; }
        public string QrCode3 { get; set; }
        public string ImgCode { get; set; }
        public string WSize { get; set; }
    }
}
