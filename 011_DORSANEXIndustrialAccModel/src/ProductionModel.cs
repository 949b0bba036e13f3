/*
 * Holds one production record as a flat set of properties: Guid keys with code and name strings
 * for the linked product, formula, inventory, accounts, centers and users, plus quantities and the
 * detail lists the record owns. The constructor creates all eight detail lists empty, so callers
 * can add rows at once and the serial count can be read. Three properties are worked out on each
 * read rather than stored: DiffAmount from Amount and RealAmount, StatusName from StatusCode, and
 * KalaSerialCount from LstKalaSerials. For those three, the getter returns the derived value, not
 * what was last assigned through the setter.
 */
using Inventory.Entity;
using System;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccModel
{
    public class ProductionModel
    {
        /// <summary>
        /// Every list property starts as an empty list rather than null. KalaSerialCount calls
        /// LstKalaSerials.Count, so setting that list to null through its public setter would make
        /// that read throw.
        /// </summary>
        public ProductionModel()
        {
            LstProductionIngredients = new List<ProductionIngredientsModel>();
            LstProductionLossProduct = new List<ProductionLossProductModel>();
            LstProductionService = new List<ProductionServiceModel>();
            // Unlike the other detail lists, operator rows use ProductionToOperatorEntity rather
            // than a Model type.
            LstProductionToOperator = new List<ProductionToOperatorEntity>();
            LstProductionToCenterBase = new List<ProductionToCenterBaseModel>();
            LstProductionToWorkStation = new List<ProductionToWorkStationModel>();
            LstKalaSerials = new List<KalaSerialModel>();
            LstProductionKardex = new List<ProductionKardexModel>();
        }

        /// <summary>
        /// Guid properties like this one hold keys. Many of them sit beside Code, No or Name
        /// strings that carry display values for the same linked record, and nothing in this class
        /// keeps the pairs in step.
        /// </summary>
        public Guid GSanadID { get; set; }
        public Guid GProductionId { get; set; }
        private int _ProductionId;
        public int ProductionId
        {
            get { return _ProductionId; }
            set { _ProductionId = value; }
        }

        private string _ProductionNo;
        public string ProductionNo
        {
            get { return _ProductionNo; }
            set { _ProductionNo = value; }
        }

        private DateTime _ProductionDate;
        public DateTime ProductionDate
        {
            get { return _ProductionDate; }
            set { _ProductionDate = value; }
        }

        private string _Atf;
        public string Atf
        {
            get { return _Atf; }
            set { _Atf = value; }
        }

        /// <summary>
        /// Start and end times are plain strings, so nothing here parses them or checks that the
        /// end comes after the start.
        /// </summary>
        private string _StartTime;
        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }

        private string _EndTime;
        public string EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }

        public Guid GFormulaId { get; set; }
        public Guid GProductId { get; set; }
        public Guid GInvID { get; set; }
        /// <summary>
        /// Amount is the minuend of DiffAmount, so changing it changes the next DiffAmount read.
        /// </summary>
        private decimal _Amount;
        public decimal Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        public Guid GLastProductId { get; set; }
        public string LastProductCode { get; set; }
        public string LastProductName { get; set; }
        public string LastProductVahed { get; set; }
        public string LastProductFaniNo { get; set; }
        public decimal AmountScale { get; set; }
        /// <summary>
        /// RealAmount is subtracted from Amount in DiffAmount, so the two must be in the same unit
        /// for the difference to mean anything.
        /// </summary>
        public decimal RealAmount { get; set; }
        private decimal _DiffAmount;
        public decimal DiffAmount
        {
            get
            {
                // Recomputed on every read and written over the backing field, so a value given to
                // the setter is lost at the next get. For example, Amount 100 and RealAmount 97.5
                // give 2.5, and RealAmount 104 gives -4.
                _DiffAmount = Amount - RealAmount;
                return _DiffAmount;
            }
            set { _DiffAmount = value; }
        }

        public decimal RealAmountScale { get; set; }

        private int _FinancialYear;
        public int FinancialYear
        {
            get { return _FinancialYear; }
            set { _FinancialYear = value; }
        }

        public byte StatusCode { get; set; }
        private string _StatusName;
        public string StatusName
        {
            get
            {
                // The label is rebuilt on every read. StatusCode 2 selects the second label, and
                // any other byte value, including 0, selects the first, so assigning StatusName
                // has no lasting effect.
                _StatusName = "ثبت شده";
                if (StatusCode == 2)
                    _StatusName = "تائید شده";

                return _StatusName;
            }
            set { _StatusName = value; }
        }

        public string pDesc { get; set; }
        public string InvCode { get; set; }
        public string InvName { get; set; }
        public string ProductUnit { get; set; }
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        public string FormulaDesc { get; set; }
        public string OrderNo { get; set; }
        public string OrderCustNo { get; set; }
        public string OrderCustName { get; set; }
        public bool ProductionService { get; set; }
        public string ShamsiProductionDate { get; set; }
        /// <summary>
        /// LosIngAmount and FinalizeCost are plain stored values; no other property here reads or
        /// updates them.
        /// </summary>
        public decimal LosIngAmount { get; set; }
        public decimal FinalizeCost { get; set; }
        public Guid GWorkShiftId { get; set; }
        public string WorkShiftTitle { get; set; }

        public string SefareshNo { get; set; }
        public string RadyabiNo { get; set; }
        public string FaniNo { get; set; }
        public string KalaDesc { get; set; }
        public string KalaDesc2 { get; set; }
        public string KalaDesc3 { get; set; }
        public string KalaDesc4 { get; set; }

        public string barCode { get; set; }
        public string code1 { get; set; }
        public string name1 { get; set; }
        public string code2 { get; set; }
        public string name2 { get; set; }
        public string code3 { get; set; }
        public string name3 { get; set; }
        public string code4 { get; set; }
        public string name4 { get; set; }
        public Guid GKalaSecUnitID { get; set; }
        public decimal SecUnitQuantity { get; set; }
        public string SecUnitName { get; set; }
        public bool HavePeymankar { get; set; }
        public Guid GCustomerID { get; set; }
        public string CustNo { get; set; }
        public string CustName { get; set; }

        /// <summary>
        /// The detail lists below belong to this record and are replaced wholesale by their public
        /// setters. The constructor's empty lists are lost when that happens.
        /// </summary>
        public List<ProductionIngredientsModel> LstProductionIngredients { get; set; }

        public List<ProductionLossProductModel> LstProductionLossProduct { get; set; }

        public List<ProductionToOperatorEntity> LstProductionToOperator { get; set; }

        public List<ProductionServiceModel> LstProductionService { get; set; }

        public List<ProductionKardexModel> LstProductionKardex { get; set; }

        public List<ProductionToWorkStationModel> LstProductionToWorkStation { get; set; }

        /// <summary>
        /// WorkStationCode and WorkStationName are single values stored apart from
        /// LstProductionToWorkStation, and no code here ties them to that list.
        /// </summary>
        public string WorkStationCode { get; set; }

        public string WorkStationName { get; set; }

        public List<ProductionToCenterBaseModel> LstProductionToCenterBase { get; set; }

        public List<KalaSerialModel> LstKalaSerials { get; set; }
        private int _KalaSerialCount;
        public int KalaSerialCount
        {
            get
            {
                // The count comes straight from LstKalaSerials, so it follows every add or remove
                // on that list. The _KalaSerialCount field filled by the setter is not what this
                // returns.
                return LstKalaSerials.Count;
            }
            set
            {
                _KalaSerialCount = value;
            }
        }
        /// <summary>
        /// KalaSerialForce is only stored here; nothing in this class compares it with
        /// KalaSerialCount.
        /// </summary>
        public bool KalaSerialForce { get; set; }
        public string CbCode { get; set; }
        public string CbName { get; set; }
        public Guid GKartSefareshId { get; set; }
        public string KartSefareshNo { get; set; }
        public Guid GProductionOrderId { get; set; }
        public string ProductionOrderNo { get; set; }
        public Guid GAccID { get; set; }
        public string AccCode { get; set; }
        public string AccName { get; set; }
        public Guid GSubDetailID { get; set; }
        public string SubDetailCode { get; set; }
        public string SubDetailName { get; set; }
        public Guid GSubDetailID5 { get; set; }
        public string SubDetailCode5 { get; set; }
        public string SubDetailName5 { get; set; }
        public Guid GSubDetailID6 { get; set; }
        public string SubDetailCode6 { get; set; }
        public string SubDetailName6 { get; set; }
        public Guid GSaleRequestID { get; set; }
        public string SaleRequestNo { get; set; }
        public string SaleReqCustName { get; set; }
        public Guid CenterProjectId1 { get; set; }
        public string VcpCode1 { get; set; }
        public string VcpName1 { get; set; }
        public Guid CenterProjectId2 { get; set; }
        public string VcpCode2 { get; set; }
        public string VcpName2 { get; set; }
        public Guid MasrafUnitId { get; set; }
        public string MasrafUnitCode { get; set; }
        public string MasrafUnitName { get; set; }
        /// <summary>
        /// Created and last-updated dates are strings, not DateTime, unlike ProductionDate, so they
        /// carry whatever text format the caller supplies.
        /// </summary>
        public Guid GCreatedBy { get; set; }
        public string CreatedByName { get; set; }
        public string CreatedDate { get; set; }
        public Guid GLastUpdatedBy { get; set; }
        public string LastUpdatedByName { get; set; }
        public string LastUpdatedDate { get; set; }
    }
}
