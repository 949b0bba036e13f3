/*
 * Links GCustomerID to a CrmKalaServiceID and repeats that entry's name and vahed. Those copies
 * are not kept in sync with CrmKalaServiceModel here.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class Customer2CrmKalaServiceModel
    {
        public Guid Customer2CrmKalaServiceID { get; set; }
        public Guid CrmKalaServiceID { get; set; }
        public string CrmKalaServiceName { get; set; }
        public string CrmKalaServiceVahed { get; set; }
        public Guid GCustomerID { get; set; }
    }
}
