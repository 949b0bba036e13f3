/*
 * Checks that PinpFormulaBLL.Select given null returns null.
 */
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccModel;
using Xunit;

namespace Tests.IndustrialAccBLL
{
    public class BllRulesTests
    {
        [Fact]
        public void SelectOfNoFormulaReturnsNothingWithoutReading()
        {
            Assert.Null(new PinpFormulaBLL().Select(null));
        }
    }
}
