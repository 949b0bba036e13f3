using System;
using System.Collections;
using System.Data;
using BuyAndSale.Data;

namespace BuyAndSale.Business
{
    /// <summary>The additions (calc kind 3) and deductions (calc kind 4) of one document line, from the branch's sale
    /// elements of the date (see SaleElementDAL.SelectAllOtherCostDiscount). The line is the caller's detail model: its
    /// List...3 / List...4 element lists, QFPrice, OtherCost, Discount and TotalPrice are set by name.</summary>
    public class SaleElementBLL
    {
        /// <summary>Deductions are taken on Quantity * UnitPrice, additions on that less the deductions (operative code 1:
        /// ElementValue is an amount, 2: a percent). Fills the line's element lists and gives back the two sums.</summary>
        public void Calculate34Sale(Guid GKalaID, Guid GCustomerID, Guid GBranchID, decimal Quantity, decimal UnitPrice, string Date,
            ref decimal OtherCost, ref decimal Discount, object Detail)
        {
            decimal QFPrice = Quantity * UnitPrice;
            DataTable dt = SaleElementDAL.SelectAllOtherCostDiscount(GBranchID, Date, 3, 4, QFPrice).Tables[0];
            Discount = Fill(Detail, 4, dt, QFPrice);
            OtherCost = Fill(Detail, 3, dt, QFPrice - Discount);
        }

        /// <summary>Sets the line's totals from its element sums: QFPrice = Quantity * UnitPrice, TotalPrice = QFPrice +
        /// OtherCost - Discount (as saved with the document).</summary>
        public void ReCalculate34Sale(Guid GKalaID, Guid GCustomerID, Guid GBranchID, decimal Quantity, decimal UnitPrice, string Date,
            decimal OtherCost, decimal Discount, object Detail)
        {
            dynamic d = Detail;
            d.QFPrice = Quantity * UnitPrice;
            d.OtherCost = OtherCost;
            d.Discount = Discount;
            d.TotalPrice = Quantity * UnitPrice + OtherCost - Discount;
        }

        private static decimal Fill(object Detail, byte CalcKindCode, DataTable dt, decimal Base)
        {
            var prop = Array.Find(Detail.GetType().GetProperties(), p => p.Name.StartsWith("List") && p.Name.EndsWith(CalcKindCode.ToString()));
            IList list = (IList)Activator.CreateInstance(prop.PropertyType);
            prop.SetValue(Detail, list);
            decimal sum = 0;
            foreach (DataRow r in dt.Select("CalcKindCode = " + CalcKindCode))
            {
                decimal value = decimal.Parse(r["ElementValue"].ToString());
                dynamic el = Activator.CreateInstance(prop.PropertyType.GetGenericArguments()[0]);
                el.ElementName = r["ElementName"].ToString();
                el.GElementID = new Guid(r["GSaleElementsID"].ToString());
                el.CalcKindCode = CalcKindCode;
                el.ElementPrice = r["OperativeCode"].ToString() == "1" ? value : Base * value / 100;
                el.ElementPercent = r["OperativeCode"].ToString() == "1" ? (Base == 0 ? 0 : value / Base * 100) : value;
                sum += el.ElementPrice;
                list.Add(el);
            }
            return sum;
        }
    }
}
