using System;

namespace ArgessAccModel
{
    /// <summary>A sub-detail level (4, 5 or 6) that an account carries (dbo.Coding2DetailGroup).</summary>
    public class Coding2DetailGroupModel
    {
        public Guid GAccID { get; set; }
        public int LevelCode { get; set; }
    }
}
