/*
 * Plain data holder for one detail row under a master identified by GFPCMasterID. It pairs an
 * operation (number, type code, description, execute time, displacement amount and type) with a
 * formula (GFormulaID, code, name) and an Amount. The properties backed by private fields simply
 * return what was last set, and the class holds no logic or validation. The trailing group carries
 * codes and names next to their Guid ids, and nothing here keeps a code or name in step with its
 * id.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class FPCDetailModel
    {
        #region Private Fields

        /// <summary>
        /// The int FPCDetailID and the Guid GFPCDetailID are independent. Nothing in this class
        /// links them, so each must be assigned on its own.
        /// </summary>
        private int _FPCDetailID;

        private string _OperationNo;
        /// <summary>
        /// Held as a byte, so type codes range from 0 to 255. The matching text lives separately in
        /// OperationTypeName.
        /// </summary>
        private byte _OperationTypeCode;
        private string _Description;

        /// <summary>
        /// Kept as a string rather than a time type, so no format is checked when a value is
        /// assigned.
        /// </summary>
        private String _ExecuteTime;
        private decimal _DisplacmentAmount;
        private byte _DisplacmentType;

        private string _FormulaCode;
        private string _FormulaName;
        private Decimal _Amount;

        #endregion

        #region Constructors
        public FPCDetailModel()
        {

        }
        #endregion

        #region Public Properties

        /// <summary>
        /// A Guid defaults to Guid.Empty until it is assigned.
        /// </summary>
        public Guid GFPCDetailID { get; set; }

        public int FPCDetailID
        {
            get => _FPCDetailID;
            set => _FPCDetailID = value;
        }

        //Foreighn keys
        public Guid GFPCMasterID { get; set; }

        public string OperationNo
        {
            get => _OperationNo;
            set => _OperationNo = value;
        }


        public byte OperationTypeCode
        {
            get => _OperationTypeCode;
            set => _OperationTypeCode = value;
        }

        public string Description
        {
            get => _Description;
            set => _Description = value;
        }

        public Guid GFormulaID { get; set; }
        
        public string ExecuteTime
        {
            get => _ExecuteTime;
            set => _ExecuteTime = value;
        }

        public decimal DisplacmentAmount
        {
            get => _DisplacmentAmount;
            set => _DisplacmentAmount = value;
        }

        public byte DisplacmentType
        {
            get => _DisplacmentType;
            set => _DisplacmentType = value;
        }

        public string FormulaCode
        {
            get => _FormulaCode;
            set => _FormulaCode = value;
        }

        public String FormulaName
        {
            get => _FormulaName;
            set => _FormulaName = value;
        }

        #endregion

        /// <summary>
        /// Amount is a plain decimal that defaults to 0. Nothing here derives it from the formula
        /// or the displacement values.
        /// </summary>
        public decimal Amount
        {
            get => _Amount;
            set => _Amount = value;
        }

        #region Non maped fields
        /// <summary>
        /// Sits beside OperationTypeCode, but setting the code does not update this name, and the
        /// reverse is also true.
        /// </summary>
        public string OperationTypeName { get; set; }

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
        #endregion
    }
}
