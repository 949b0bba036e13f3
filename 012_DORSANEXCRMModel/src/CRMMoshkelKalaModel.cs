/*
 * Holds one MoshkelKala item as a Guid key and a title.
 */
using System;

namespace DORSANEX.CRMModel
{
    public class CRMMoshkelKalaModel
    {
        public Guid GMoshkelKalaID { get; set; }
        public string MoshkelKalaTitle { get; set; }
    }
}
