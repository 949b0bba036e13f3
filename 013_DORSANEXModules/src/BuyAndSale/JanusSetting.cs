using System.Drawing;
using Janus.Windows.GridEX;

namespace BuyAndSale
{
    /// <summary>Grid settings shared by the sales forms.</summary>
    public static class JanusSetting
    {
        /// <summary>Gives rows whose column compares to value by op the back color.</summary>
        public static void GridFormatConditionSetting(GridEX grid, GridEXColumn column, object value, ConditionOperator op, Color backColor)
        {
            var condition = new GridEXFormatCondition(column, op, value);
            condition.FormatStyle.BackColor = backColor;
            grid.RootTable.FormatConditions.Add(condition);
        }
    }
}
