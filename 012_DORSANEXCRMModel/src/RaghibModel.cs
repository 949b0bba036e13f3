/*
 * Holds one Raghib entry: a name, contact details, ManagerName and the two free-text fields
 * Strength and Weakness, with no logic.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class RaghibModel
    {
        public Guid GRaghibID { get; set; }
        public int RaghibID { get; set; }
        public string RaghibName { get; set; }
        public string RaghibPhone { get; set; }
        public string RaghibAddress { get; set; }
        public string RaghibWebsite { get; set; }
        public string RaghibEmail { get; set; }
        public string ManagerName { get; set; }
        /// <summary>
        /// Strength and Weakness are unbounded strings that stay null until set.
        /// </summary>
        public string Strength { get; set; }
        public string Weakness { get; set; }
    }
}
