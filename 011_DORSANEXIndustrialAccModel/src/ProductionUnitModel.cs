/*
 * Holds a production unit as a Guid key, an int id and a title, all plainly stored. Until
 * assigned, the int id is 0 and the Guid is Guid.Empty.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class ProductionUnitModel
    {
        private int _ProductionUnitID;
        private string _ProductionUnitTitle;
        public ProductionUnitModel()
        {

        }
        public Guid GProductionUnitID { get; set; }
        public int ProductionUnitID
        {
            get { return _ProductionUnitID; }
            set { _ProductionUnitID = value; }
        }

        public string ProductionUnitTitle
        {
            get { return _ProductionUnitTitle; }
            set { _ProductionUnitTitle = value; }
        }
    }
}
