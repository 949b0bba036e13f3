/*
 * Asks for the four time values of a work station and machine pair, using the base label-and-box
 * dialog, and exposes each box's text as a named property.
 */
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>Work, setup and from/to times of a work station and machine on a formula or production.</summary>
    public class FormWorkStationTime : FormTimes
    {
        /// <summary>
        /// The indexes follow the order of the arrays passed to the base: 0 work, 1 setup, 2 from,
        /// 3 to. Reordering those arrays breaks these properties.
        /// </summary>
        public string wFunction { get { return Boxes[0].Text; } }
        public string SetupTime { get { return Boxes[1].Text; } }
        public string FromTime { get { return Boxes[2].Text; } }
        public string ToTime { get { return Boxes[3].Text; } }

        /// <summary>
        /// The caption joins the code and name of both models, so neither model may be null.
        /// </summary>
        public FormWorkStationTime(WorkStationModel WorkStation, MachineModel Machine, string wFunction, string SetupTime, string FromTime, string ToTime)
            : base(WorkStation.WorkStationCode + " " + WorkStation.WorkStationName + " - " + Machine.MachineCode + " " + Machine.MachineName,
                   new[] { "زمان کار", "زمان راه اندازی", "از زمان", "تا زمان" }, new[] { wFunction, SetupTime, FromTime, ToTime })
        {
        }
    }
}
