using System.Collections.Generic;
using DORSANEX.IndustrialAccModel;
using Xunit;

namespace Tests.IndustrialAccModel
{
    public class ModelRulesTests
    {
        [Theory]
        [InlineData(1, "ثبت شده")]
        [InlineData(2, "تائید شده")]
        [InlineData(3, "اتمام یافته")]
        public void OrderCardStatusNameFollowsItsCode(byte code, string name)
        {
            Assert.Equal(name, new KartSefareshModel { StatusCode = code }.StatusName);
        }

        [Fact]
        public void ProductionDiffAndStatusAreWorkedOutOnRead()
        {
            var p = new ProductionModel { Amount = 100, RealAmount = 97.5m, StatusCode = 3, DiffAmount = 9 };
            Assert.Equal(2.5m, p.DiffAmount);
            Assert.Equal("ثبت شده", p.StatusName);
        }

        [Fact]
        public void OrderLineRemainIsOrderedLessProduced()
        {
            var d = new ProductionOrderDetailModel { OrderAmount = 100, ProductedAmount = 120, RemainAmount = 5 };
            Assert.Equal(-20m, d.RemainAmount);
        }

        [Fact]
        public void SerialCountIsTheSizeOfTheSerialList()
        {
            var p = new PinpProductModel { KalaSerialCount = 7 };
            p.LstKalaSerials.AddRange(new List<Inventory.Entity.KalaSerialModel> { new Inventory.Entity.KalaSerialModel(), new Inventory.Entity.KalaSerialModel() });
            Assert.Equal(2, p.KalaSerialCount);
        }
    }
}
