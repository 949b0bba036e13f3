/*
 * Data holders for a sanad record and for the account settings kept beside it. IndustrySanadModel
 * keeps int and Guid identifiers with a year and a month, plus GSanadId as a separate Guid link.
 * IndustrySanadSettingModel groups account references into five sets. Each set has one account
 * Guid, sub-detail Guids numbered 4, 5 and 6, and a matching string code for each of those. No
 * member computes or validates anything: unset Guids stay Guid.Empty and unset codes stay null.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    /// <summary>
    /// Each record is identified twice, by the int IndustrySanadId and by the Guid
    /// GIndustrySanadId, and the class does not tie the two together. Year and month are plain ints
    /// with no range check, so a month of 0 or 13 is stored as given.
    /// </summary>
    public class IndustrySanadModel
    {
        private int _IndustrySanadId;
        private int _SanadYear;
        private int _SanadMonth;

        public IndustrySanadModel()
        {
        }

        public Guid GIndustrySanadId { get; set; }

        public int IndustrySanadId
        {
            get
            {
                return _IndustrySanadId;
            }
            set
            {
                _IndustrySanadId = value;
            }
        }

        public int SanadYear
        {
            get
            {
                return _SanadYear;
            }
            set
            {
                _SanadYear = value;
            }
        }

        public int SanadMonth
        {
            get
            {
                return _SanadMonth;
            }
            set
            {
                _SanadMonth = value;
            }
        }

        /// <summary>
        /// GSanadId is a separate Guid from GIndustrySanadId and reads as Guid.Empty until
        /// assigned.
        /// </summary>
        public Guid GSanadId { get; set; }
    }

    /// <summary>
    /// Settings form five parallel groups named IngCost, AbsMaterial, AbsPayment, AbsHead and
    /// AbsPaymankar. Each group has an AccId Guid plus SubDetailId4, 5 and 6 Guids, and a string
    /// code property for each of those four Guids. Code that handles one group can expect the same
    /// shape in the others.
    /// </summary>
    public class IndustrySanadSettingModel
    {
        private int _IndustrySanadSettingId;
        /// <summary>
        /// The first four groups keep their Guids in these private backing fields, while the
        /// AbsPaymankar group uses auto-properties. Callers see no difference between the two.
        /// </summary>
        private Guid _GIngCostAccId;
        private Guid _GIngCostSubDetailId4;
        private Guid _GIngCostSubDetailId5;
        private Guid _GIngCostSubDetailId6;
        private Guid _GAbsMaterialAccId;
        private Guid _GAbsMaterialSubDetailId4;
        private Guid _GAbsMaterialSubDetailId5;
        private Guid _GAbsMaterialSubDetailId6;
        private Guid _GAbsPaymentAccId;
        private Guid _GAbsPaymentSubDetailId4;
        private Guid _GAbsPaymentSubDetailId5;
        private Guid _GAbsPaymentSubDetailId6;
        private Guid _GAbsHeadAccId;
        private Guid _GAbsHeadSubDetailId4;
        private Guid _GAbsHeadSubDetailId5;
        private Guid _GAbsHeadSubDetailId6;

        public IndustrySanadSettingModel()
        {
        }

        /// <summary>
        /// As in IndustrySanadModel, this Guid key and the int key below are set independently.
        /// </summary>
        public Guid GIndustrySanadSettingId { get; set; }

        public int IndustrySanadSettingId
        {
            get
            {
                return _IndustrySanadSettingId;
            }
            set
            {
                _IndustrySanadSettingId = value;
            }
        }

        /// <summary>
        /// The IngCost group starts here. A sub-detail Guid that is never assigned reads as
        /// Guid.Empty, so an unassigned level cannot be told apart from one explicitly set to
        /// Guid.Empty.
        /// </summary>
        public Guid GIngCostAccId
        {
            get
            {
                return _GIngCostAccId;
            }
            set
            {
                _GIngCostAccId = value;
            }
        }

        public Guid GIngCostSubDetailId4
        {
            get
            {
                return _GIngCostSubDetailId4;
            }
            set
            {
                _GIngCostSubDetailId4 = value;
            }
        }

        public Guid GIngCostSubDetailId5
        {
            get
            {
                return _GIngCostSubDetailId5;
            }
            set
            {
                _GIngCostSubDetailId5 = value;
            }
        }

        public Guid GIngCostSubDetailId6
        {
            get
            {
                return _GIngCostSubDetailId6;
            }
            set
            {
                _GIngCostSubDetailId6 = value;
            }
        }

        public Guid GAbsMaterialAccId
        {
            get
            {
                return _GAbsMaterialAccId;
            }
            set
            {
                _GAbsMaterialAccId = value;
            }
        }

        public Guid GAbsMaterialSubDetailId4
        {
            get
            {
                return _GAbsMaterialSubDetailId4;
            }
            set
            {
                _GAbsMaterialSubDetailId4 = value;
            }
        }

        public Guid GAbsMaterialSubDetailId5
        {
            get
            {
                return _GAbsMaterialSubDetailId5;
            }
            set
            {
                _GAbsMaterialSubDetailId5 = value;
            }
        }

        public Guid GAbsMaterialSubDetailId6
        {
            get
            {
                return _GAbsMaterialSubDetailId6;
            }
            set
            {
                _GAbsMaterialSubDetailId6 = value;
            }
        }

        public Guid GAbsPaymentAccId
        {
            get
            {
                return _GAbsPaymentAccId;
            }
            set
            {
                _GAbsPaymentAccId = value;
            }
        }

        public Guid GAbsPaymentSubDetailId4
        {
            get
            {
                return _GAbsPaymentSubDetailId4;
            }
            set
            {
                _GAbsPaymentSubDetailId4 = value;
            }
        }

        public Guid GAbsPaymentSubDetailId5
        {
            get
            {
                return _GAbsPaymentSubDetailId5;
            }
            set
            {
                _GAbsPaymentSubDetailId5 = value;
            }
        }

        public Guid GAbsPaymentSubDetailId6
        {
            get
            {
                return _GAbsPaymentSubDetailId6;
            }
            set
            {
                _GAbsPaymentSubDetailId6 = value;
            }
        }

        public Guid GAbsHeadAccId
        {
            get
            {
                return _GAbsHeadAccId;
            }
            set
            {
                _GAbsHeadAccId = value;
            }
        }

        public Guid GAbsHeadSubDetailId4
        {
            get
            {
                return _GAbsHeadSubDetailId4;
            }
            set
            {
                _GAbsHeadSubDetailId4 = value;
            }
        }

        public Guid GAbsHeadSubDetailId5
        {
            get
            {
                return _GAbsHeadSubDetailId5;
            }
            set
            {
                _GAbsHeadSubDetailId5 = value;
            }
        }

        public Guid GAbsHeadSubDetailId6
        {
            get
            {
                return _GAbsHeadSubDetailId6;
            }
            set
            {
                _GAbsHeadSubDetailId6 = value;
            }
        }

        /// <summary>
        /// The AbsPaymankar group has the same shape as the groups above: one account Guid plus
        /// three sub-detail Guids.
        /// </summary>
        public Guid GAbsPaymankarAccId { get; set; }

        public Guid GAbsPaymankarSubDetailId4 { get; set; }

        public Guid GAbsPaymankarSubDetailId5 { get; set; }

        public Guid GAbsPaymankarSubDetailId6 { get; set; }

        /// <summary>
        /// String codes mirror the Guid properties one for one, for example IngCostAccCode beside
        /// GIngCostAccId. The class never derives a code from its Guid or the reverse, so the
        /// caller must fill both and keep them consistent.
        /// </summary>
        public string IngCostAccCode { get; set; }

        public string IngCostSubDetailCode4 { get; set; }

        public string IngCostSubDetailCode5 { get; set; }

        public string IngCostSubDetailCode6 { get; set; }

        public string AbsMaterialAccCode { get; set; }

        public string AbsMaterialSubDetailCode4 { get; set; }

        public string AbsMaterialSubDetailCode5 { get; set; }

        public string AbsMaterialSubDetailCode6 { get; set; }

        public string AbsPaymentAccCode { get; set; }

        public string AbsPaymentSubDetailCode4 { get; set; }

        public string AbsPaymentSubDetailCode5 { get; set; }

        public string AbsPaymentSubDetailCode6 { get; set; }

        public string AbsHeadAccCode { get; set; }

        public string AbsHeadSubDetailCode4 { get; set; }

        public string AbsHeadSubDetailCode5 { get; set; }

        public string AbsHeadSubDetailCode6 { get; set; }

        /// <summary>
        /// This is the last code set and pairs with the AbsPaymankar Guids. As with every code
        /// here, an unset value is null, not an empty string.
        /// </summary>
        public string AbsPaymankarAccCode { get; set; }

        public string AbsPaymankarSubDetailCode4 { get; set; }

        public string AbsPaymankarSubDetailCode5 { get; set; }

        public string AbsPaymankarSubDetailCode6 { get; set; }
    }
}
