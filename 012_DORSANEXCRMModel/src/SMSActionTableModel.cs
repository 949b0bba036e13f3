/*
 * Plain data holder that pairs an action name with a table name and a query string, keyed by a
 * Guid.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class SMSActionTableModel
    {
        public Guid ActionTableID { get; set; }
        public string ActionName { get; set; }
        public string TableName { get; set; }
        public string Query { get; set; }
    }
}
