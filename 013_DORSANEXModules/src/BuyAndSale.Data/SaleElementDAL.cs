using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;

namespace BuyAndSale.Data
{
    public static class SaleElementDAL
    {
        public static List<SaleElementModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand cmd = ModuleConnection.Command(SqlCon, sqlTran, DatabaseName);
            cmd.CommandText = "SELECT GSaleElementsID, ShowInHesabDocument, ElementKindCode, GAccID, GSubDetailID4, GSubDetailID5, GSubDetailID6 FROM dbo.SaleElement";
            return ModuleConnection.Read(cmd, sqlTran, r => new SaleElementModel
            {
                GSaleElementsID = ModuleConnection.Get<Guid>(r, "GSaleElementsID"), ShowInHesabDocument = ModuleConnection.Get<int>(r, "ShowInHesabDocument"),
                ElementKindCode = ModuleConnection.Get<int>(r, "ElementKindCode"),
                GAccID = ModuleConnection.Get<Guid>(r, "GAccID"), GSubDetailID4 = ModuleConnection.Get<Guid>(r, "GSubDetailID4"),
                GSubDetailID5 = ModuleConnection.Get<Guid>(r, "GSubDetailID5"), GSubDetailID6 = ModuleConnection.Get<Guid>(r, "GSubDetailID6")
            });
        }
    }
}
