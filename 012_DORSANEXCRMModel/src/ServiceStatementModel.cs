using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    /// <summary>
    /// Plain data holder for a service statement header (number, dates kept as strings, branch and
    /// company) together with its price rows in LstDetail.
    /// </summary>
    public class ServiceStatementModel
    {
        public string StatementNo { get; set; }
        public string StatementDate { get; set; }
        public Guid GBranchId { get; set; }
        public string StatementStartDate { get; set; }
        public Guid GCompanyID { get; set; }
        public Guid GServiceStatementID { get; set; }
        public int ServiceStatementID { get; set; }
        public string BranchName { get; set; }
        /// <summary>
        /// There is no initializer, so the list is null until a caller assigns one.
        /// </summary>
        public List<ServiceStatementDetailModel> LstDetail { get; set; }
    }
}
