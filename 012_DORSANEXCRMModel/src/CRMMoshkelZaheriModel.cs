/*
 * Holds one MoshkelZaheri item as a Guid key and a title.
 */
using System;

namespace DORSANEX.CRMModel
{
    public class CRMMoshkelZaheriModel
    {
        public Guid GMoshkelZaheriID { get; set; }
        public string MoshkelZaheriTitle { get; set; }
    }
}
