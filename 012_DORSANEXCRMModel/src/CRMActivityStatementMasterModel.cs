/*
 * Holds one statement header with its number, its date and a FromDate to ToDate range, all as
 * strings, plus two child lists.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CRMActivityStatementMasterModel
    {
        public int CRMActivityStatementMasterID { get; set; }
        public Guid GCRMActivityStatementMasterID { get; set; }
        public string StatementNo { get; set; }
        public string StatementDate { get; set; }
        public string Atf { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public Guid GEshterakTypeID { get; set; }
        public string EshterakTypeName { get; set; }
        public string SDescription { get; set; }
        /// <summary>
        /// Neither list is created here, so both are null on a new instance until a caller assigns
        /// them; check for null before adding or enumerating.
        /// </summary>
        public List<CRMActivityStatementMasterToKalaModel> LstCRMActivityStatementMasterToKala { get; set; }
        public List<CRMActivityStatementModel> LstCRMActivityStatement { get; set; }
    }
}
