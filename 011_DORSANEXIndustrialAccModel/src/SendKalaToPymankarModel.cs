/*
 * Data model for a SendKalaToPymankarModel document. It holds header values, copies of the related
 * person, inventory, formula, kala and order names, audit fields, and a list of detail lines. Only
 * the constructor and the constant OperKind contain logic.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccModel
{
    public class SendKalaToPymankarModel
    {
        /// <summary>
        /// Creating the detail list here lets callers add lines to a new document without a null
        /// check.
        /// </summary>
        public SendKalaToPymankarModel()
        {
            this.LstSendKalaToPymankarDetail = new List<SendKalaToPymankarDetailModel>();
        }
        public Guid GSendKalaToPymankarID { get; set; }
        public string SendKalaToPymankarNo { get; set; }
        public string SendKalaToPymankarDate { get; set; }
        /// <summary>
        /// Getter-only property with a fixed value of 147, so it is the same for every instance and
        /// cannot be assigned.
        /// </summary>
        public byte OperKind
        {
            get { return 147; }
        }
        public string AtfNo { get; set; }
        public string RegTime { get; set; }
        public Guid GPersonID { get; set; }
        public byte PersonToPymankarType { get; set; }
        public string PersonCode { get; set; }
        public string PersonName { get; set; }
        public Guid GInvId { get; set; }
        public string InvCode { get; set; }
        public string InvName { get; set; }
        public Guid GFormulaID { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        public Guid GKalaId { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string Vahed1 { get; set; }
        public string FaniNo { get; set; }
        public decimal Quantity { get; set; }
        public Guid GProductionOrderID { get; set; }
        public string OrderNo { get; set; }
        public string CustName { get; set; }
        public Guid CreatedBy { get; set; }
        public string CreatedByName { get; set; }
        public Guid LastUpdatedBy { get; set; }
        public string LastUpdatedByName { get; set; }
        /// <summary>
        /// Audit dates are kept as strings, like SendKalaToPymankarDate, so their format is set by
        /// whoever fills them.
        /// </summary>
        public string CreatedDate { get; set; }
        public string LastUpdatedDate { get; set; }
        public List<SendKalaToPymankarDetailModel> LstSendKalaToPymankarDetail { get; set; }
    }
}
