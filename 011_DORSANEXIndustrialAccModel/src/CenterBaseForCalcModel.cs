/*
 * Extends CenterBaseModel with a YearMonth string and decimal sum and hour totals, so one object
 * carries a center's settings together with its period figures.
 */
namespace DORSANEX.IndustrialAccModel
{
    public class CenterBaseForCalcModel : CenterBaseModel
    {
        public CenterBaseForCalcModel()
        {

        }

        public string YearMonth { get; set; }

        public decimal SumDastmozd { get; set; }

        public decimal SumSarbar { get; set; }

        public decimal SumWork { get; set; }

        public decimal HourDastmozd { get; set; }

        public decimal HourSarbar { get; set; }
    }
}
