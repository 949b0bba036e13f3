/*
 * Holds one PeymankarSanadSetting record. It has four account groups named IngCost, AbsMaterial,
 * AbsPayment and AbsPaymankar. Each group is an account Guid plus three sub-detail Guids numbered
 * 4 to 6, giving sixteen Guid slots, and each slot has a parallel string Code. Ids and codes are
 * separate properties with no link enforced, so the code that fills the object must keep them in
 * agreement. Every member only stores a value. Some use explicit backing fields and others
 * auto-properties, which behave the same to callers.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class PeymankarSanadSettingModel
    {
        public PeymankarSanadSettingModel()
        {
        }

        public System.Guid GPeymankarSanadSettingId { get; set; }

        private int _PeymankarSanadSettingId;
        /// <summary>
        /// This integer key sits alongside the Guid key GPeymankarSanadSettingId. The two are
        /// independent, and neither is derived from the other.
        /// </summary>
        public int PeymankarSanadSettingId
        {
            get { return _PeymankarSanadSettingId; }
            set { _PeymankarSanadSettingId = value; }
        }
        //*******************************************
        private System.Guid _GIngCostAccId;
        /// <summary>
        /// The IngCost group is this account Guid followed by sub-detail Guids 4, 5 and 6. The
        /// numeric suffix is what pairs each Guid with IngCostSubDetailCode4 to 6 further down.
        /// </summary>
        public System.Guid GIngCostAccId
        {
            get { return _GIngCostAccId; }
            set { _GIngCostAccId = value; }
        }

        private System.Guid _GIngCostSubDetailId4;
        public System.Guid GIngCostSubDetailId4
        {
            get { return _GIngCostSubDetailId4; }
            set { _GIngCostSubDetailId4 = value; }
        }

        private System.Guid _GIngCostSubDetailId5;
        public System.Guid GIngCostSubDetailId5
        {
            get { return _GIngCostSubDetailId5; }
            set { _GIngCostSubDetailId5 = value; }
        }

        private System.Guid _GIngCostSubDetailId6;
        public System.Guid GIngCostSubDetailId6
        {
            get { return _GIngCostSubDetailId6; }
            set { _GIngCostSubDetailId6 = value; }
        }
        //*******************************************
        private System.Guid _GAbsMaterialAccId;
        /// <summary>
        /// The AbsMaterial group has the same shape: an account Guid, then sub-detail Guids 4 to 6,
        /// matched by suffix to the AbsMaterial codes.
        /// </summary>
        public System.Guid GAbsMaterialAccId
        {
            get { return _GAbsMaterialAccId; }
            set { _GAbsMaterialAccId = value; }
        }

        private System.Guid _GAbsMaterialSubDetailId4;
        public System.Guid GAbsMaterialSubDetailId4
        {
            get { return _GAbsMaterialSubDetailId4; }
            set { _GAbsMaterialSubDetailId4 = value; }
        }

        private System.Guid _GAbsMaterialSubDetailId5;
        public System.Guid GAbsMaterialSubDetailId5
        {
            get { return _GAbsMaterialSubDetailId5; }
            set { _GAbsMaterialSubDetailId5 = value; }
        }

        private System.Guid _GAbsMaterialSubDetailId6;
        public System.Guid GAbsMaterialSubDetailId6
        {
            get { return _GAbsMaterialSubDetailId6; }
            set { _GAbsMaterialSubDetailId6 = value; }
        }
        //*******************************************
        private System.Guid _GAbsPaymentAccId;
        /// <summary>
        /// The AbsPayment group has the same four-slot shape, matched by suffix to the AbsPayment
        /// codes.
        /// </summary>
        public System.Guid GAbsPaymentAccId
        {
            get { return _GAbsPaymentAccId; }
            set { _GAbsPaymentAccId = value; }
        }

        private System.Guid _GAbsPaymentSubDetailId4;
        public System.Guid GAbsPaymentSubDetailId4
        {
            get { return _GAbsPaymentSubDetailId4; }
            set { _GAbsPaymentSubDetailId4 = value; }
        }

        private System.Guid _GAbsPaymentSubDetailId5;
        public System.Guid GAbsPaymentSubDetailId5
        {
            get { return _GAbsPaymentSubDetailId5; }
            set { _GAbsPaymentSubDetailId5 = value; }
        }

        private System.Guid _GAbsPaymentSubDetailId6;
        public System.Guid GAbsPaymentSubDetailId6
        {
            get { return _GAbsPaymentSubDetailId6; }
            set { _GAbsPaymentSubDetailId6 = value; }
        }


        //*******************************************
        public System.Guid GAbsPaymankarAccId { get; set; }
        /// <summary>
        /// These are the sub-detail Guids 4 to 6 for the AbsPaymankar group, whose account Guid is
        /// GAbsPaymankarAccId just above. This group uses auto-properties instead of backing
        /// fields, with no change in behavior.
        /// </summary>
        public System.Guid GAbsPaymankarSubDetailId4 { get; set; }
        public System.Guid GAbsPaymankarSubDetailId5 { get; set; }
        public System.Guid GAbsPaymankarSubDetailId6 { get; set; }
        //*******************************************
        public string IngCostAccCode { get; set; }
        /// <summary>
        /// The codes mirror the Guids one for one by group and suffix. String properties default to
        /// null, so a reader should not assume a code is present just because its Guid was set.
        /// </summary>
        public string IngCostSubDetailCode4 { get; set; }
        public string IngCostSubDetailCode5 { get; set; }
        public string IngCostSubDetailCode6 { get; set; }
        //*******************************************
        public string AbsMaterialAccCode { get; set; }
        /// <summary>
        /// The AbsMaterial codes follow the same suffix pairing as their Guids above.
        /// </summary>
        public string AbsMaterialSubDetailCode4 { get; set; }
        public string AbsMaterialSubDetailCode5 { get; set; }
        public string AbsMaterialSubDetailCode6 { get; set; }
        //*******************************************
        public string AbsPaymentAccCode { get; set; }
        /// <summary>
        /// The AbsPayment codes are paired by suffix with GAbsPaymentSubDetailId4 to 6.
        /// </summary>
        public string AbsPaymentSubDetailCode4 { get; set; }
        public string AbsPaymentSubDetailCode5 { get; set; }
        public string AbsPaymentSubDetailCode6 { get; set; }
        //*******************************************
        public string AbsPaymankarAccCode { get; set; }
        /// <summary>
        /// The AbsPaymankar codes are paired by suffix with GAbsPaymankarSubDetailId4 to 6.
        /// </summary>
        public string AbsPaymankarSubDetailCode4 { get; set; }
        public string AbsPaymankarSubDetailCode5 { get; set; }
        public string AbsPaymankarSubDetailCode6 { get; set; }

    }
}
