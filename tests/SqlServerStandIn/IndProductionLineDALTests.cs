using System;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using Xunit;

namespace Tests.SqlServerStandIn
{
    /// <summary>
    /// A DAL class of the production back end against the SQL Server stand-in (SQLCON of tests/App.config):
    /// rows go in through usp_IndProductionLineInsert and come back through usp_IndProductionLineSelect.
    /// </summary>
    public class IndProductionLineDALTests
    {
        static IndProductionLineModel NewLine()
        {
            return new IndProductionLineModel { ProductionLineCode = "L" + DateTime.Now.Ticks % 100000000, ProductionLineName = "خط تولید یک" };
        }

        [Fact]
        public void InsertedLineIsReadBackByItsId()
        {
            var line = NewLine();
            Guid id = IndProductionLineDAL.Insert(line);

            var back = IndProductionLineDAL.Select(id);

            Assert.NotNull(back);
            Assert.Equal(id, back.GIndProductionLineID);
            Assert.True(back.IndProductionLineID > 0);
            Assert.Equal(line.ProductionLineCode, back.ProductionLineCode);
            Assert.Equal(line.ProductionLineName, back.ProductionLineName);
        }
    }
}
