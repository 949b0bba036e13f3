using System;
using Inventory.Data;
using Inventory.Entity;

namespace Inventory.Business
{
    public class KalaBLL
    {
        /// <summary>The good with code KalaNo and its stock in store GInvID (see KalaDAL); GuCode is the user asking.</summary>
        public KalaModel SelectByKalaNoAndInv(string KalaNo, Guid GInvID, int FinancialYear, Guid GuCode, string DatabaseName = "")
        {
            return KalaDAL.SelectByKalaNoAndInv(KalaNo, GInvID, FinancialYear, null, null, DatabaseName);
        }
    }
}
