using System;

namespace BuyAndSale.Entity
{
    /// <summary>Extra fields (C0001..C0026) of a document or its line, stored in dbo.TakmilDetail by GOperID.</summary>
    public class TakmilDetailModel
    {
        public int OperKindCode { get; set; }
        public int MasterDetailKind { get; set; }
        public Guid GOperID { get; set; }
    }
}
