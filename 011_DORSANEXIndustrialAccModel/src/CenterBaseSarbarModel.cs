/*
 * Serializable data holder with the same shape as CenterBaseDastmozdModel: a center, an account
 * and three sub-detail slots, each as Guid plus code and name. The two classes share no base type,
 * so a member added to one has to be added to the other by hand if they are to stay alike.
 */
using System;

namespace DORSANEX.IndustrialAccModel

{
    [Serializable]
    public  class CenterBaseSarbarModel
    {


        public Guid GCenterBaseSarbarId { get; set; }
        public long CenterBaseSarbarId { get; set; }
        public Guid GCbId { get; set; }
        public string CbCode { get; set; }
        public string CbName { get; set; }
        public Guid GAccId { get; set; }
        public string AccCode { get; set; }
        public string AccName { get; set; }

        public Guid GSubDetailId { get; set; }
        public string SubDetailCode { get; set; }
        public string SubDetailName { get; set; }

        public Guid GSubDetailId5 { get; set; }
        public string SubDetailCode5 { get; set; }
        public string SubDetailName5 { get; set; }

        public Guid GSubDetailId6 { get; set; }
        public string SubDetailCode6 { get; set; }
        public string SubDetailName6 { get; set; }


    }

}
