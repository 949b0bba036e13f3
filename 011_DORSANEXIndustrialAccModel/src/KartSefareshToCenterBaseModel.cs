/*
 * Holds plain data models for a KartSefareshModel record, its child lines and a SundryModel
 * lookup; nothing here loads, saves or validates, so any value is accepted. KartSefareshModel owns
 * lists of KartSefareshIngredientsModel and KartSefareshToCenterBaseModel lines and of serial
 * entries, and each child type has its own GKartSefareshId Guid property. Most members only store
 * what callers assign. A few getters compute their value instead: StatusName from StatusCode,
 * KalaSerialCount from the serial list, and TotalPrice from UnitPrice and Amount. The constructors
 * create the lists empty so that callers can add to them straight away.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccModel
{
    /// <summary>
    /// Header record that carries both a Guid key and an int id, plus copies of related names and
    /// codes, so one instance can be shown without further lookups.
    /// </summary>
    public class KartSefareshModel
    {
        private int _KartSefareshId;
        private string _KartSefareshNo;
        private DateTime _KartSefareshDate;
        private string _Atf;
        private decimal _Amount;
        private int _FinancialYear;
        private string _StatusName;
        /// <summary>
        /// Written only by the KalaSerialCount setter; that property's getter reads the serial list
        /// instead.
        /// </summary>
        private int _KalaSerialCount = 0;

        /// <summary>
        /// Creating all three lists here lets callers call Add at once and makes KalaSerialCount
        /// return 0 on a new instance instead of throwing.
        /// </summary>
        public KartSefareshModel()
        {
            LstKartSefareshIngredients = new List<KartSefareshIngredientsModel>();
            LstKartSefareshToCenterBase = new List<KartSefareshToCenterBaseModel>();
            LstKalaSerials = new List<Inventory.Entity.KalaSerialModel>();
        }
        public Guid GKartSefareshId { get; set; }
        public int KartSefareshId
        {
            get { return _KartSefareshId; }
            set { _KartSefareshId = value; }
        }
        public string KartSefareshNo
        {
            get { return _KartSefareshNo; }
            set { _KartSefareshNo = value; }
        }
        public DateTime KartSefareshDate
        {
            get { return _KartSefareshDate; }
            set { _KartSefareshDate = value; }
        }
        public string Atf
        {
            get { return _Atf; }
            set { _Atf = value; }
        }

        public Guid GFormulaId { get; set; }
        public Guid GProductId { get; set; }
        public Guid GInvID { get; set; }

        public decimal Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        public decimal RealAmount { get; set; }

        public int FinancialYear
        {
            get { return _FinancialYear; }
            set { _FinancialYear = value; }
        }

        /// <summary>
        /// Raw status code; StatusName compares it with State.Accepted and State.Finished after
        /// casting them to byte.
        /// </summary>
        public byte StatusCode { get; set; }

        /// <summary>
        /// The getter builds the label from StatusCode alone, picking one of three fixed strings,
        /// so whatever is passed to the setter has no effect on what is read back.
        /// </summary>
        public string StatusName
        {
            get
            { 
                // Default label, returned for every code that matches neither check below,
                // including a new instance whose StatusCode is still 0 unless 0 is one of those
                // two values.
                string l_Status = "ثبت شده";
                if (StatusCode==(byte)State.Accepted)
                    l_Status = "تائید شده";
                // This check runs after the Accepted check, so if both matched, the Finished label
                // would be the one returned.
                if (StatusCode == (byte)State.Finished)
                    l_Status = "اتمام یافته";

                return l_Status;
            }
            set { _StatusName = value; } 
        }
        public string pDesc { get; set; }
        public string InvName { get; set; }
        public string ProductUnit { get; set; }
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        public string OrderNo { get; set; }
        public string OrderCustNo { get; set; }
        public string OrderCustName { get; set; }
        public string ShamsiKartSefareshDate { get; set; }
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
        public List<KartSefareshIngredientsModel> LstKartSefareshIngredients { get; set; }
        public string WorkStationCode { get; set; }
        public string WorkStationName { get; set; }
        public List<KartSefareshToCenterBaseModel> LstKartSefareshToCenterBase { get; set; }
        /// <summary>
        /// The three list properties have public setters; if LstKalaSerials is set to null, reading
        /// KalaSerialCount throws a NullReferenceException.
        /// </summary>
        public List<Inventory.Entity.KalaSerialModel> LstKalaSerials { get; set; }
        /// <summary>
        /// Always reflects the current list size: with three serials added, it returns 3 no matter
        /// what was last assigned.
        /// </summary>
        public int KalaSerialCount
        {
            get { return LstKalaSerials.Count; }
            set { _KalaSerialCount = value; }
        }
        public bool KalaSerialForce { get; set; }
        public string CbCode { get; set; }
        public string CbName { get; set; }

    }
    /// <summary>
    /// One ingredient line of a KartSefareshModel. It stores its own Guid and int keys, the kala it
    /// uses, its quantity and price, and its own serial list.
    /// </summary>
    public class KartSefareshIngredientsModel
    {
        private int _KartSefareshIngredientsId;
        private decimal _Amount;
        private decimal _TotalPrice;
        private int _KalaSerialCount = 0;

        /// <summary>
        /// The serial list starts empty so that KalaSerialCount is 0 for a new line and does not
        /// throw.
        /// </summary>
        public KartSefareshIngredientsModel()
        {
            LstKalaSerials = new List<Inventory.Entity.KalaSerialModel>();
        }
        public Guid GKartSefareshIngredientsId { get; set; }
        public int KartSefareshIngredientsId
        {
            get { return _KartSefareshIngredientsId; }
            set { _KartSefareshIngredientsId = value; }
        }

        public Guid GKartSefareshId { get; set; }
        public Guid GKalaId { get; set; }
        public decimal Charge1 { get; set; }
        public decimal Charge2 { get; set; }
        public decimal Charge3 { get; set; }
        public decimal Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }
        public Guid GInvID { get; set; }
        public string InvName { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string KalaUnitName { get; set; }
        public decimal ArzeshTaghribi { get; set; }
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
        public decimal UnitPrice { get; set; }
        /// <summary>
        /// Computed on each read as UnitPrice times Amount, so UnitPrice 2.5 with Amount 4 gives
        /// 10. Changing either input changes the result at once.
        /// </summary>
        public decimal TotalPrice
        {
            get { return UnitPrice * Amount; }
            set { _TotalPrice = value; }
        }
        public List<Inventory.Entity.KalaSerialModel> LstKalaSerials { get; set; }
        /// <summary>
        /// Counts LstKalaSerials each time it is read, as in the header model, and throws if that
        /// list has been set to null.
        /// </summary>
        public int KalaSerialCount
        {
            get { return LstKalaSerials.Count; }
            set { _KalaSerialCount = value; }
        }
        public bool KalaSerialForce { get; set; }
    }
    /// <summary>
    /// One line that links a KartSefareshModel to a Cb entry. It has separate groups of kala,
    /// service, product and sundry references, each with a Guid, a number and a name, and nothing
    /// here enforces which group is filled.
    /// </summary>
    public class KartSefareshToCenterBaseModel
    {
        private int _KartSefareshToCenterBaseId;
        private string _PersonelFunction;
        private string _MachineFunction;
        /// <summary>
        /// Unlike the other models, it has no lists, so the constructor has nothing to initialize.
        /// </summary>
        public KartSefareshToCenterBaseModel()
        {
        }
        public Guid GKartSefareshToCenterBaseId { get; set; }
        public int KartSefareshToCenterBaseId
        {
            get { return _KartSefareshToCenterBaseId; }
            set { _KartSefareshToCenterBaseId = value; }
        }

        public Guid GKartSefareshId { get; set; }
        public string KartSefareshNo { get; set; }
        public Guid GFormulaId { get; set; }
        public Guid GCbId { get; set; }
        public string AtfNo { get; set; }
        public string KartSefareshToCBNo { get; set; }
        /// <summary>
        /// Stored as a string, unlike KartSefareshDate on the header, which is a DateTime, so its
        /// format is left to whoever fills it.
        /// </summary>
        public string KartSefareshToCBDate { get; set; }
        public string PersonelFunction
        {
            get { return _PersonelFunction; }
            set { _PersonelFunction = value; }
        }
        public string MachineFunction
        {
            get { return _MachineFunction; }
            set { _MachineFunction = value; }
        }
        public string CbName { get; set; }
        public string CbCode { get; set; }

        /// <summary>
        /// Guid of a separate kala reference with its own name, kept alongside the GKalaId, KalaNo
        /// and KalaName group below.
        /// </summary>
        public Guid GKala_Gheteh_Id { get; set; }
        public string Kala_Gheteh_Name { get; set; }
        public Guid GKalaId { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string Vahed { get; set; }
        /// <summary>
        /// Quantity and unit price are stored apart; no total is computed for this line.
        /// </summary>
        public decimal KalaQuantity { get; set; }
        public decimal KalaUnitPrice { get; set; }

        public Guid GServiceId { get; set; }
        public string ServiceNo { get; set; }
        public string ServiceName { get; set; }
        public decimal ServiceQuantity { get; set; }
        public decimal ServiceUnitPrice { get; set; }
        /// <summary>
        /// Plain int values stored next to the PersonelFunction and MachineFunction strings; this
        /// code does not link the two.
        /// </summary>
        public int PFSecound { get; set; }
        public int MFSecound { get; set; }

        public Guid GProductId { get; set; }
        public string ProductNo { get; set; }
        public string ProductName { get; set; }
        public string ProductUnit { get; set; }

        public Guid GSundryId { get; set; }
        public string SundryNo { get; set; }
        public string SundryTitle { get; set; }
    }

    /// <summary>
    /// Simple lookup record with Guid and int keys, a code and a title.
    /// KartSefareshToCenterBaseModel refers to it through GSundryId and keeps its own copies of the
    /// number and title.
    /// </summary>
    public class SundryModel
    {
        private int _SundryId;
        private string _SundryCode;
        private string _SundryTitle;
        public SundryModel()
        { }
        public Guid GSundryId { get; set; }
        public int SundryId
        {
            get { return _SundryId; }
            set { _SundryId = value; }
        }
        public string SundryCode
        {
            get { return _SundryCode; }
            set { _SundryCode = value; }
        }
        public string SundryTitle
        {
            get { return _SundryTitle; }
            set { _SundryTitle = value; }
        }
    }


}
