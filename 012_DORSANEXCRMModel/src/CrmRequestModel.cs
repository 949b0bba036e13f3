/*
 * Request header that holds its detail lines directly in LstCrmRequestDetail, beside declaration
 * codes and their titles.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CrmRequestModel
    {
        public Guid GCrmRequestID { get; set; }
        public int CrmRequestID { get; set; }
        public string CrmRequestNo { get; set; }
        public DateTime RequestDate { get; set; }
        public string AtfNo { get; set; }
        /// <summary>
        /// DeclarationType and DeclarationWay are byte codes. Their titles are stored separately
        /// and are not derived from the codes here.
        /// </summary>
        public byte DeclarationType { get; set; }
        public Guid GDeclarationTypeID { get; set; }
        public string DeclarationTypeTitle { get; set; }
        public string DeclarationTypeName { get; set; }
        public byte DeclarationWay { get; set; }
        public string DeclarationWayTitle { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        /// <summary>
        /// The list is null until assigned, so code that adds or iterates details must create it
        /// first. Nothing here matches each item's GCrmRequestID against this header's key.
        /// </summary>
        public List<CrmRequestDetailModel> LstCrmRequestDetail { get; set; }
    }
}
