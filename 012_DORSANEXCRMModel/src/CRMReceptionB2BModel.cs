/*
 * Holds one reception with customer contact strings, date and time strings, a serial and a Kala
 * name. It also has a list of CRMReceptionB2BOperModel entries, which starts empty, so a reception
 * with no entries still enumerates without a null check.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    /// <summary>A reception as the B2B portal sends it (Handler/GetReceptions.ashx, JSON).</summary>
    public class CRMReceptionB2BModel
    {
        public Guid GCRMReceptionID { get; set; }
        public string CustomerName { get; set; }
        public string CustomerAddress { get; set; }
        public string CustomerPhone { get; set; }
        public string CustomerMobile { get; set; }
        public string CRMReceptionDesc { get; set; }
        public string CRMReceptionDate { get; set; }
        public string CRMReceptionTime { get; set; }
        public string KalaSerial { get; set; }
        public string KalaName { get; set; }
        public List<CRMReceptionB2BOperModel> ReceptionToOpers { get; set; } = new List<CRMReceptionB2BOperModel>();
    }

    /// <summary>A defect named on a portal reception.</summary>
    public class CRMReceptionB2BOperModel
    {
        /// <summary>
        /// OperName is the only value each entry carries; no key links it to a defect record.
        /// </summary>
        public string OperName { get; set; }
    }
}
