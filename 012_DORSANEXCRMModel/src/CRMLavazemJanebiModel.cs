/*
 * Holds one LavazemJanebi item as a Guid key and a title.
 */
using System;

namespace DORSANEX.CRMModel
{
    public class CRMLavazemJanebiModel
    {
        public Guid GLavazemJanebiID { get; set; }
        public string LavazemJanebiTitle { get; set; }
    }
}
