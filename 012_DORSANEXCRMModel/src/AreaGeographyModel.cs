/*
 * Holds one area record with an int key, a Guid key, a second Guid named as a parent, a code and a
 * name.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class AreaGeographyModel
    {
        public int AreaGeographyID { get; set; }
        public Guid GAreaGeographyID { get; set; }
        public Guid GAreaGeographyParentID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
