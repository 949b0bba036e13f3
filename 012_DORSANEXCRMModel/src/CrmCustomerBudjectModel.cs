/*
 * Holds a Guid key, a title and an int OrderBy value; the class itself does no sorting.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CrmCustomerBudjectModel
    {
        public Guid CrmCustomerBudjectID { get; set; }
        public string CrmCustomerBudjectTitle { get; set; }
        public int OrderBy { get; set; }
    }
}
