/*
 * Holds one note text with its own keys and a GCrmForsatForoshID value that is not checked against
 * any record here.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CrmNoteToForsatForoshModel
    {
        public int CrmNoteToForsatForoshID { get; set; }
        public Guid GCrmNoteToForsatForoshID { get; set; }
        public Guid GCrmForsatForoshID { get; set; }
        public string Note { get; set; }
    }
}
