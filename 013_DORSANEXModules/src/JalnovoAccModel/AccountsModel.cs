using System;

namespace JalnovoAccModel
{
    /// <summary>A bank account of a sub-detail (dbo.Accounts) with the sub-detail's code and name.</summary>
    public class AccountsModel
    {
        public Guid AccountsId { get; set; }
        public Guid GSubDetailId { get; set; }
        public string SubDetailCode { get; set; }
        public string SubDetailName { get; set; }
        public string AccountName { get; set; }
        public string AccountNo { get; set; }
        public string CardNo { get; set; }
        public string ShebaNo { get; set; }
        public string OwnerName { get; set; }
        public bool Active { get; set; }
        public bool ADefualt { get; set; }
    }
}
