using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    /// <summary>
    /// Plain data holder that pairs a byte code with its display title.
    /// </summary>
    public class TakhminTimeModel
    {
        public byte TakhminTimeCode { get; set; }
        public string TakhminTimeTitle { get; set; }
    }
}
