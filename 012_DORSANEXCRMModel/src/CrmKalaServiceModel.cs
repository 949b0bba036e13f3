/*
 * Holds a CrmKalaService entry keyed by Guid, with its name, its vahed string and an IsActive flag
 * that defaults to false.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CrmKalaServiceModel
    {
        public Guid CrmKalaServiceID { get; set; }
        public string CrmKalaServiceName { get; set; }
        public string CrmKalaServiceVahed { get; set; }
        public bool IsActive { get; set; }
    }
}
