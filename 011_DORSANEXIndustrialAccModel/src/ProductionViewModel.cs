/*
 * Serializable, flat view of one production record, joining the production's own values with
 * display codes and names for its product, formula, inventory, work shift, customer, KartSefaresh,
 * last product, account and sub-details, work station, machine and center. Most members are plain
 * auto-properties filled by whoever loads the view. Three are derived on read:
 * ShamsiProductionDate from ProductionDate through AHelper.ToShamsi, and AmountScale and
 * RealAmountScale as Amount and RealAmount multiplied by Scale. Because these are recomputed on
 * every read, changing ProductionDate, Amount, RealAmount or Scale changes them at once.
 */
using System;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAccModel

{
	[Serializable]
	public class ProductionViewModel
	{
        #region Public Properties

        public Guid GProductionId { get; set; }
		
		public Int32 ProductionId{ get; set; }
		
        public Guid GOperId { get; set; }

        public string ProductionType { get; set; }

        public string ProductionNo { get; set; }
		
        public DateTime ProductionDate { get; set; }

        private string _ShamsiProductionDate;
        public string ShamsiProductionDate
        {
            // Each read formats the current ProductionDate through AHelper.ToShamsi.
            get { return AHelper.ToShamsi(this.ProductionDate); }
            set
            {
                this._ShamsiProductionDate = value;
            }
        }
        
        public string Atf { get; set; }
        
        public string StartTime { get; set; }
        
        public string EndTime { get; set; }
        
        public decimal Amount { get; set; }

        /// <summary>
        /// Scale is the multiplier used by AmountScale and RealAmountScale. At its default of 0,
        /// both scaled values read as 0.
        /// </summary>
        public decimal Scale { get; set; }

        private decimal _AmountScale;
        public decimal AmountScale
        {
            get {
                // Example: Amount 12.5 and Scale 4 give 50.0. Decimal multiplication throws
                // OverflowException if the product exceeds the decimal range.
                return this.Amount * this.Scale;
                  }
            set
            {
                this._AmountScale = value;
            }
        }
		
        public int FinancialYear { get; set; }
		
        public string RadyabiNo { get; set; }
		
        public string SefareshNo { get; set; }

        public Guid GFormulaId { get; set; }
		
        public Guid GInvID { get; set; }
		
        public Guid GProductId { get; set; }

        public Guid GWorkShiftId { get; set; }

        /// <summary>
        /// The second-unit link and SecUnitQuantity are stored as given, not derived from Amount.
        /// </summary>
        public Guid GKalaSecUnitID { get; set; }

        public decimal SecUnitQuantity { get; set; }

        public string pDesc { get; set; }

        public Guid GCustomerID { get; set; }

        public bool HavePeymankar { get; set; }
		
        public decimal RealAmount { get; set; }

        private decimal _RealAmountScale;
        public decimal RealAmountScale
        {
            get
            {
                // Same rule as AmountScale: RealAmount 3 with Scale 1000 reads as 3000.
                return this.RealAmount * this.Scale;
            }
            set
            {
                this._RealAmountScale = value;
            }
        }
		
        public decimal FinalizeCost { get; set; }

        /// <summary>
        /// Byte status code stored as given. Unlike PreProductionModel.StatusName, no label is
        /// derived from it here.
        /// </summary>
        public byte StatusCode { get; set; }

        public Guid GKartSefareshId { get; set; }
		
        public Guid GLastProductId { get; set; }
		
        /// <summary>
        /// Guid ids of the account and the three sub-detail slots. Their display codes and names
        /// are the AccCode, AccName and SubDetail text members further down, which are filled
        /// separately and not checked against these ids.
        /// </summary>
        public Guid GAccId { get; set; }
		
        public Guid GSubDetailId { get; set; }
		
        public Guid GSubDetailId5 { get; set; }
		
        public Guid GSubDetailId6 { get; set; }

        public string ProductUnit { get; set; }
		
        public string ProductCode { get; set; }
		
        public string ProductName { get; set; }

        public string FaniNo { get; set; }

        public string KalaDesc { get; set; }

        public string KalaDesc2 { get; set; }

        public string KalaDesc3 { get; set; }

        public string KalaDesc4 { get; set; }
		
        public string barCode { get; set; }

        /// <summary>
        /// Code1 to Code6 and Name1 to Name6 form six positional pairs matched by number, so Code3
        /// goes with Name3.
        /// </summary>
        public string Code1 { get; set; }
		
        public string Name1 { get; set; }

        public string Code2 { get; set; }
		
        public string Name2 { get; set; }

        public string Code3 { get; set; }

        public string Name3 { get; set; }

        public string Code4 { get; set; }
		
        public string Name4 { get; set; }

        public string Code5 { get; set; }
		
        public string Name5 { get; set; }

        public string Code6 { get; set; }
		
        public string Name6 { get; set; }
		
        public string FormulaCode { get; set; }
		
        public string FormulaName { get; set; }
		
        public string InvCode { get; set; }

        public string SecUnitName { get; set; }

        public string InvName { get; set; }
		
        public string WorkShiftTitle { get; set; }
		
        public string CustNo { get; set; }
		
        public string CustName { get; set; }

        public string KartSefareshNo { get; set; }
       
        public string LastProductCode { get; set; }

        public string LastProductName { get; set; }

        public string LastProductVahed { get; set; }
		
        public string LastProductFaniNo { get; set; }
		
        public string AccCode { get; set; }
		
        public string AccName { get; set; }
		
        public string SubDetailCode { get; set; }
		
        public string SubDetailName { get; set; }
		
        public string SubDetailCode5 { get; set; }
		
        public string SubDetailName5 { get; set; }
		
        public string SubDetailCode6 { get; set; }
		
        public string SubDetailName6 { get; set; }

        public string WorkStationCode { get; set; }
		
        public string WorkStationName { get; set; }
		
        public string MachineCode { get; set; }
		
        public string MachineName { get; set; }

        public string SetupTime { get; set; }

        public string wFunction { get; set; }
		
        public string CenterBaseCode { get; set; }
		
        public string CenterBaseName { get; set; }

        public string OperatorNames { get; set; }
		

		#endregion Public Properties
	}
}
