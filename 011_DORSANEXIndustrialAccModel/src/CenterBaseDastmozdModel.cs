/*
 * Serializable data holder linking one center (GCbId with code and name) to an account and to
 * three sub-detail slots, each given as a Guid id plus display code and name. The suffixes 5 and 6
 * only tell the second and third slots apart, and nothing here checks that an id matches its
 * texts.
 */
using System;

namespace DORSANEX.IndustrialAccModel

{
    [Serializable]
    public  class CenterBaseDastmozdModel
    {


        public Guid GCenterBaseDastmozdId { get; set; }
        public long CenterBaseDastmozdId { get; set; }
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
