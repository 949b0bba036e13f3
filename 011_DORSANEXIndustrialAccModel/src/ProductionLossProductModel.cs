/*
 * Data holder for a loss product recorded against a production (GProductionId). It carries amount,
 * cost, inventory, descriptions, second-unit data, serials, operator links and a loss kind. The
 * constructor creates empty LstKalaSerials and LstLossToOperator lists, and KalaSerialCount and
 * OperatorCount read those lists' Count on each access, so both start at 0. All remaining members
 * are plain properties with no validation.
 */
using System;
using Inventory.Entity;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccModel
{
    public class ProductionLossProductModel
    {
        #region Private Fields

        private Int32 _ProductionLossProductId;

        private decimal _Amount;
        private decimal _Cost;
        /// <summary>
        /// _KalaSerialCount and _OperatorCount receive assigned values, but the count getters
        /// return list sizes instead of these fields.
        /// </summary>
        private int _KalaSerialCount;
        private int _OperatorCount;
        #endregion

        #region Constructors

        public ProductionLossProductModel()
        {
            LstKalaSerials = new List<KalaSerialModel>();
            LstLossToOperator = new List<LossToOperatorEntity>();
        }
        #endregion

        #region Public Properties

        public Guid GProductionLossProductId { get; set; }

        /// <summary>
        /// Has the same name and type as LossProductModel's id. It is Guid.Empty until assigned,
        /// and nothing here checks what it refers to.
        /// </summary>
        public Guid GLossProductId { get; set; }

        public Int32 ProductionLossProductId
        {
            get => _ProductionLossProductId;
            set => _ProductionLossProductId = value;
        }

        public Guid GProductionId { get; set; }

        public Guid GKalaId { get; set; }
        public decimal Amount
        {
            get => _Amount;
            set => _Amount = value;
        }

        public decimal AmountScale { get; set; }

        public Guid GInvID { get; set; }
        /// <summary>
        /// Cost is stored as given and is not computed from Amount, AmountScale or Scale.
        /// </summary>
        public decimal Cost
        {
            get => _Cost;
            set => _Cost = value;
        }
        public String InvName { get; set; }

        public string KalaNo { get; set; }
        public String KalaName { get; set; }

        public String KalaUnitName { get; set; }

        public bool Effective { get; set; }

        public decimal Scale { get; set; }

        public string FaniNo { get; set; }

        public string KalaDesc { get; set; }
        public string KalaDesc2 { get; set; }
        public string KalaDesc3 { get; set; }
        public string KalaDesc4 { get; set; }

        public string barCode { get; set; }

        /// <summary>
        /// The four code/name pairs are carried as given, and no relation between them is enforced.
        /// </summary>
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

        #endregion

        public List<KalaSerialModel> LstKalaSerials { get; set; }
        public List<LossToOperatorEntity> LstLossToOperator { get; set; }


        public int KalaSerialCount
        {
            // Adding three serials makes this 3. If LstKalaSerials is replaced with null, this
            // getter throws NullReferenceException.
            get => LstKalaSerials.Count;
            set => _KalaSerialCount = value;
        }

        public int OperatorCount
        {
            // Mirrors LstLossToOperator: two LossToOperatorEntity items give 2, and a null list
            // makes the getter throw NullReferenceException.
            get => LstLossToOperator.Count;
            set => _OperatorCount = value;
        }

        public bool KalaSerialForce { get; set; }
        public string SefareshNo { get; set; }
        public string RadyabiNo { get; set; }
        /// <summary>
        /// The loss kind id defaults to 0 and its name to null. Setting one does not fill in the
        /// other.
        /// </summary>
        public int ProductionLossKindId { get; set; }
        public string ProductionLossKindName { get; set; }

        #region Non maped fields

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
