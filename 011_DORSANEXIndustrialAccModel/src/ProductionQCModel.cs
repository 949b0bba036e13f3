/*
 * Holds a QC record for one production entry, linked by GProductionID. It carries the produced
 * item's descriptive fields, the inventory, loss and QC-OK quantities, a loss price, a stock
 * balancing reference, and creation and update audit fields. Check lines hang in
 * LstProductionQCDetail, and each points back through ProductionQCID. Dates are kept as strings.
 */
using System;
using System.Collections.Generic;
using Inventory.Entity;

namespace DORSANEX.IndustrialAccModel
{
    public class ProductionQCModel
    {
        public ProductionQCModel()
        {
            // The check-line list starts empty, so a new record has zero lines rather than null.
            LstProductionQCDetail = new List<ProductionQCDetailModel>();
        }

        public Guid ProductionQCID { get; set; }
        public Guid GProductionID { get; set; }

        public string ProductionNo { get; set; }
        public string ProductionDate { get; set; }
        public int FinancialYear { get; set; }

        public decimal Amount { get; set; }

        public string ProductNo { get; set; }
        public string ProductName { get; set; }
        public string ProductVahed { get; set; }
        public string ProductFaniNo { get; set; }

        public Guid GInvID { get; set; }
        public string InvName { get; set; }
        public string ProductionQCDate { get; set; }
        public Guid GLossProductID { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string vahed1 { get; set; }
        public string FaniNo { get; set; }
        public Guid GStockInventoryBalancingID { get; set; }
        public string StockInventoryBalancingNo { get; set; }
        /// <summary>
        /// LossAmount and QCOKAmount are stored separately, and nothing in this class checks them
        /// against Amount.
        /// </summary>
        public decimal LossAmount { get; set; }
        public decimal LossPrice { get; set; }
        public decimal QCOKAmount { get; set; }
       

        /// <summary>
        /// Each audit entry keeps both the user id and a display name, so showing it needs no
        /// lookup.
        /// </summary>
        public Guid GCreatedBy { get; set; }
        public string CreatedByName { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedID { get; set; }
        public string LastUpdatedByName { get; set; }
        public string LastUpdatedDate { get; set; }

        public List<ProductionQCDetailModel> LstProductionQCDetail  { get; set; }

    }
}
