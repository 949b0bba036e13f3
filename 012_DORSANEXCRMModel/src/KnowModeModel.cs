/*
 * Holds one KnowMode entry with an int key, a Guid key, a title and a description, and no logic.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class KnowModeModel
    {
        public int KnowModeID { get; set; }
        public Guid GKnowModeID { get; set; }
        public string KnowModeTitle { get; set; }
        public string Description { get; set; }
    }
}
