using System;

namespace BuyAndSale.Entity
{
    /// <summary>Extra fields (C0001..C0026) of a document or its line, stored in dbo.TakmilDetail by GOperID.</summary>
    public class TakmilDetailModel
    {
        public int OperKindCode { get; set; }
        public int MasterDetailKind { get; set; }
        public Guid GOperID { get; set; }
        public string C0001, C0002, C0003, C0004, C0005, C0006, C0007, C0008, C0009, C0010, C0011, C0012, C0013,
            C0014, C0015, C0016, C0017, C0018, C0019, C0020, C0021, C0022, C0023, C0024, C0025, C0026;
    }
}
