/*
 * Plain data holder for a production line: a Guid id, an int id, a code and a name. Each is stored
 * in a private field and returned unchanged by its property.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class IndProductionLineModel
    {
        #region Private Fields
        private Guid _GIndProductionLineID;
        private Int32 _IndProductionLineID;
        /// <summary>
        /// Code and name start as null. No trimming, length or uniqueness check happens in this
        /// class.
        /// </summary>
        private String _ProductionLineCode;
        private String _ProductionLineName;
        #endregion

        #region Constructors
        public IndProductionLineModel()
        {

        }
        #endregion

        #region Public Properties

        public Guid GIndProductionLineID
        {
            get => _GIndProductionLineID;
            set => _GIndProductionLineID = value;
        }
        public Int32 IndProductionLineID
        {
            get => _IndProductionLineID;
            set => _IndProductionLineID = value;
        }

        public String ProductionLineCode
        {
            get => _ProductionLineCode;
            set => _ProductionLineCode = value;
        }

        public String ProductionLineName
        {
            get => _ProductionLineName;
            set => _ProductionLineName = value;
        }
        #endregion



    }
}
