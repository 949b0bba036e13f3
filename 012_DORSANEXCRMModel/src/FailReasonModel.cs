/*
 * Holds one fail reason as a Guid key, an int key and a name, with no logic.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class FailReasonModel
    {
        public Guid GFailReasonID { get; set; }
        public int FailReasonID { get; set; }
        public string FailReasonName { get; set; }
    }
}
