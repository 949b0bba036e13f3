/*
 * Declares a data carrier for a service line with quantity, unit and total price. It also declares
 * FuntionZaman, whose static methods convert between a padded hours:minutes:seconds string and a
 * decimal count of seconds.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class GetKalaFromPymankarServiceModel
    {
        public GetKalaFromPymankarServiceModel()
        { }

        public System.Guid GGetKalaFromPymankarServiceID { get; set; }
        public System.Guid GGetKalaFromPymankarID { get; set; }
        public System.Guid GServiceId { get; set; }
        public string ServiceCode { get; set; }
        public string ServiceName { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        /// <summary>
        /// TotalPrice is stored as given and is not computed from Quantity and UnitPrice here.
        /// </summary>
        public decimal TotalPrice { get; set; }
        public Guid GCompanyID { get; set; }
    }

    public class FuntionZaman
    {
        public static decimal CTtoS(string hds)
        {
            // The input must be at least 12 characters in the form HHHHHH:MM:SS, or Substring
            // throws. For example, "000001:02:03" gives 3600 + 120 + 3 = 3723. Non-numeric parts
            // throw from Decimal.Parse.
            string hoursText = hds.Substring(0, 6);
            string minutesText = hds.Substring(7, 2);
            string secondsText = hds.Substring(10, 2);

            decimal h = Decimal.Parse(hoursText) * 3600;
            decimal m = Decimal.Parse(minutesText) * 60;
            decimal s = Decimal.Parse(secondsText);

            return h + m + s;
        }

        public static string CStoT(decimal secend)
        {
            // The int casts drop any fraction of a second. For example, 3723 gives h = 1, m = 123
            // / 60 = 2 and s = 3, which formats as "000001:02:03", the inverse of CTtoS.
            int h = (int)secend / 3600;
            int m = ((int)(secend - h * 3600)) / 60;
            int s = ((int)(secend - h * 3600 - m * 60));

            return h.ToString().PadLeft(6, '0') + ":" + m.ToString().PadLeft(2, '0') + ":" + s.ToString().PadLeft(2, '0');
        }

    }
}
