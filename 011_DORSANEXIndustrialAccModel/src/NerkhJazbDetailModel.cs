/*
 * Holds one detail row of a NerkhJazb record. The row names an account by GAccId, with that
 * account's codes and names, and points to its parent through NerkhJazbId.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class NerkhJazbDetailModel
    {
        public NerkhJazbDetailModel()
        {

        }

        public Guid NerkhJazbDetailId { get; set; }
        public Guid NerkhJazbId { get; set; }
        public Guid GAccId { get; set; }

        public string AccCode { get; set; }
        public string AccName { get; set; }
        public string KolAccCode { get; set; }
        public string KolAccName { get; set; }

    }
}
