/*
 * GEghdamTypesParentID holds another entry's Guid, which lets entries nest. Nothing here checks
 * that the parent exists or prevents cycles.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class EghdamTypesModel
    {
        public int EghdamTypesID { get; set; }
        public Guid GEghdamTypesID { get; set; }
        public Guid GEghdamTypesParentID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
