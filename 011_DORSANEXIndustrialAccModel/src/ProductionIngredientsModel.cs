/*
 * Data holder for one ingredient line consumed by a production record (GProductionId). It carries
 * the item, inventory, three charge values, descriptive codes, second-unit data and serial
 * tracking. The constructor creates an empty LstKalaSerials, so KalaSerialCount, which reads that
 * list's Count, starts at 0. TotalPrice is recomputed from UnitPrice and Amount on every read. All
 * other members are plain properties without validation.
 */
using System;
using Inventory.Entity;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccModel
{
    public class ProductionIngredientsModel
    {
        #region Private Fields

        private Int32 _ProductionIngredientsId;
        private decimal _Amount;
        /// <summary>
        /// _TotalPrice and _KalaSerialCount receive assigned values, but the matching getters
        /// compute their results and never read these fields.
        /// </summary>
        private decimal _TotalPrice;
        private int _KalaSerialCount;
        #endregion

        #region Constructors
        public ProductionIngredientsModel()
        {
            LstKalaSerials = new List<KalaSerialModel>();
        }
        #endregion

        #region Public Properties

        public Guid GProductionIngredientsId { get; set; }
        public Int32 ProductionIngredientsId
        {
            get => _ProductionIngredientsId;
            set => _ProductionIngredientsId = value;
        }

        public Guid GProductionId { get; set; }

        public Guid GKalaId { get; set; }

        /// <summary>
        /// Charge1, Charge2 and Charge3 are independent decimals. None of them is added into Amount
        /// or TotalPrice here.
        /// </summary>
        public decimal Charge1 { get; set; }

        public decimal Charge2 { get; set; }

        public decimal Charge3 { get; set; }

        public decimal Amount
        {
            get => _Amount;
            set => _Amount = value;
        }

        public decimal AmountScale { get; set; }

        public Guid GInvID { get; set; }
        public String InvName { get; set; }

        public string KalaNo { get; set; }
        public String KalaName { get; set; }
        public String KalaUnitName { get; set; }

        public bool Effective { get; set; }

        public decimal Scale { get; set; }

        public decimal ArzeshTaghribi { get; set; }

        public string FaniNo { get; set; }

        public string UsingUnit { get; set; }

        public string KalaDesc { get; set; }
        public string KalaDesc2 { get; set; }
        public string KalaDesc3 { get; set; }
        public string KalaDesc4 { get; set; }

        public string barCode { get; set; }

        /// <summary>
        /// The four code/name pairs are stored exactly as given, with no relation enforced between
        /// them.
        /// </summary>
        public string code1 { get; set; }
        public string name1 { get; set; }

        public string code2 { get; set; }
        public string name2 { get; set; }

        public string code3 { get; set; }
        public string name3 { get; set; }

        public string code4 { get; set; }
        public string name4 { get; set; }


        //~~~~~~~~~~~~~~~~~~~~~~~~~~ تعیین واحد دوم کالا به کمک ضرایب تبدیل واحدهای کالا
        public Guid GKalaSecUnitID { get; set; }
        public decimal SecUnitQuantity { get; set; }
        public string SecUnitName { get; set; }
        //~~~~~~~~~~~~~~~~~~~~~~~~~~ فیلدهای اضافی جهت محاسبه تابلوی مالی بودجه
        public decimal UnitPrice { get; set; }

        public decimal TotalPrice
        {
            // With UnitPrice 1500 and Amount 3 this returns 4500. Assigning TotalPrice stores into
            // _TotalPrice, but the next read still returns 4500.
            get => UnitPrice * Amount;
            set => _TotalPrice = value;
        }

        #endregion

        public List<KalaSerialModel> LstKalaSerials { get; set; }


        public int KalaSerialCount
        {
            // Tracks the list size live, so adding two serials makes this 2. If LstKalaSerials is
            // set to null, reading this property throws NullReferenceException.
            get => LstKalaSerials.Count;
            set => _KalaSerialCount = value;
        }

        /// <summary>
        /// KalaSerialForce is a separate flag. Nothing here compares it with KalaSerialCount or
        /// Amount.
        /// </summary>
        public bool KalaSerialForce { get; set; }

        public string SefareshNo { get; set; }
        public string RadyabiNo { get; set; }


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
