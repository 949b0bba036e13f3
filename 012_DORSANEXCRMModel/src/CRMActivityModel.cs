/*
 * Carries one CRM activity as plain properties with no logic. It holds GCustomerID, GEmployeeID,
 * GCampainID and other Guid and int references, the activity's own text, dates and codes, and many
 * display strings beside those references. Unset Guid properties read as Guid.Empty, strings and
 * Attachment as null, and numbers as zero. A zero or empty value therefore cannot be told apart
 * from one that was never filled.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMActivityModel
    {
        public Guid GCustomerID { get; set; }
        public Guid GCustomerProductID { get; set; }
        public int CRMActivityKindID { get; set; }
        public string CRMActivityTitle { get; set; }
        public string CRMActivityDesc { get; set; }
        /// <summary>
        /// DueDate and DueTime, like every other date and time in this class, are strings, so their
        /// format is set by whoever fills them and no parsing or range check happens here.
        /// </summary>
        public string DueDate { get; set; }
        public string DueTime { get; set; }
        public Guid GEmployeeID { get; set; }
        /// <summary>
        /// Byte code with the same name and type as in CRMActivityStatusModel;
        /// CRMActivityStatusName further down holds a name beside it, and nothing here keeps the
        /// two in step.
        /// </summary>
        public byte CRMActivityStatusCode { get; set; }
        public string CRMActivityTime { get; set; }
        /// <summary>
        /// ActivityCost is a decimal and reads 0 until it is set.
        /// </summary>
        public decimal ActivityCost { get; set; }
        public byte ActivityPriority { get; set; }
        public byte ActivityPlace { get; set; }
        public string TempNo { get; set; }
        public string TempDate { get; set; }
        public string uId { get; set; }
        /// <summary>
        /// IsCampainResponseType is a plain flag; nothing here ties it to GCampainID or
        /// GResponseTypeID, which stay Guid.Empty unless set.
        /// </summary>
        public bool IsCampainResponseType { get; set; }
        public Guid GCampainID { get; set; }
        public Guid GResponseTypeID { get; set; }
        public int NobatCount { get; set; }
        public Guid GOperId { get; set; }
        public byte OperKind { get; set; }
        public Guid GCRMActivityResultID { get; set; }
        public string CRMActivityResultDesc { get; set; }
        public string CRMActivityResultDate { get; set; }
        public string CRMActivityResultTime { get; set; }
        public Guid GSaleFactorID { get; set; }
        public Guid GKalaID { get; set; }
        public string uIdSender { get; set; }
        public Guid GCrmParentId { get; set; }
        public Guid GirandeId { get; set; }
        public Guid SenderId { get; set; }
        public string MohlatDate { get; set; }
        public string MohlatTime { get; set; }
        public int CommunicationReason { get; set; }
        public int CommunicationType { get; set; }
        public Guid GCRMActivityID { get; set; }
        /// <summary>
        /// Many of the following properties are display strings that sit beside the Guid and int
        /// references above; setting one does not change the other.
        /// </summary>
        public string CustomerName { get; set; }
        public string CompanyName { get; set; }
        public string CustomerNo { get; set; }
        public string Address { get; set; }
        public string WebSite { get; set; }
        public string Mobile { get; set; }
        public string EshterakNo { get; set; }
        public string Phone { get; set; }
        public string ProductName { get; set; }
        public string ProductGroupName { get; set; }
        public string ProductNo { get; set; }
        /// <summary>
        /// CRMActivityKindName sits beside CRMActivityKindID, and both use the same names as in
        /// CRMActivityKindModel.
        /// </summary>
        public string CRMActivityKindName { get; set; }
        public string CRMActivityStatusName { get; set; }
        public string TypeSaleName { get; set; }
        public string FileName { get; set; }
        public string DestinationAddress { get; set; }
        public string CommunicationReasonName { get; set; }
        public string ResponseTypeName { get; set; }
        public string CampainName { get; set; }
        public string uName { get; set; }
        public string CityNameFarsi { get; set; }
        public string ProvinceName { get; set; }
        public string FaxNo { get; set; }
        public string EconomNo { get; set; }
        public string PostCode { get; set; }
        public string RegistNo { get; set; }
        public string Email { get; set; }
        public string Semat { get; set; }
        /// <summary>
        /// Same name as the title in CRMActivityResultModel, whose Guid key matches
        /// GCRMActivityResultID by name and type.
        /// </summary>
        public string CRMActivityResultTitle { get; set; }
        public Guid GEshterakTypeId { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string OperKindName { get; set; }
        public string uSenderName { get; set; }
        public string ParentTempNo { get; set; }
        public string ParentDueDate { get; set; }
        public string GirandeName { get; set; }
        public string SenderName { get; set; }
        public Guid BMName { get; set; }
        public Guid GFormId { get; set; }
        public Guid GActivityID { get; set; }
        public Guid WfInstanceId { get; set; }
        public bool Runevesht { get; set; }
        public string CreatedDate { get; set; }
        /// <summary>
        /// Attachment holds raw bytes and is null until set; FileName above is a separate string,
        /// so nothing here links it to these bytes.
        /// </summary>
        public byte[] Attachment { get; set; }
    }
}
