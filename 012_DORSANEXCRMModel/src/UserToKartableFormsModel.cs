using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    /// <summary>
    /// Plain data holder that links user GuCode to form KartableFormsId under its own Guid id. It
    /// also keeps the creation time as a string and a copy of the user's name and id.
    /// </summary>
    public class UserToKartableFormsModel
    {
        public Guid KartableFormsId { get; set; }
        public Guid GuCode { get; set; }
        public string CreateDateTime { get; set; }
        public Guid UserToKartableFormsId { get; set; }
        public string uName { get; set; }
        public string uId { get; set; }
    }
}
