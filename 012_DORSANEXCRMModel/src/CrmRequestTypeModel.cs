/*
 * Holds one request type as an int key, a Guid key and a title, with no logic.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CrmRequestTypeModel
    {
        public int CrmRequestTypeID { get; set; }
        public Guid GCrmRequestTypeID { get; set; }
        public string CrmRequestTypeTitle { get; set; }
    }
}
