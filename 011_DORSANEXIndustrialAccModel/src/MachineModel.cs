/*
 * Plain data holder for a machine: ids, code, name, startup date, production capacity, a linked
 * GKalaId and a StandardTimeZarb string. StartupDate is a DateTime while ShamsiStartupDate is a
 * separate string, and this class does not keep the two synchronized.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class MachineModel
    {
        #region Private Fields

        private int _MachineId;
        private String _MachineCode;
        private String _MachineName;
        /// <summary>
        /// DateTime is a value type, so this is DateTime.MinValue when it is never assigned.
        /// </summary>
        private DateTime _StartupDate;
        private decimal _ProductionCapacity;
        /// <summary>
        /// Held as a string, so no numeric format is enforced when it is set.
        /// </summary>
        private String _StandardTimeZarb;

        #endregion

        #region Constructors
        public MachineModel()
        {
        }
        #endregion

        #region Public Properties

        public Guid GMachineId { get; set; }

        public int MachineId
        {
            get => _MachineId;
            set => _MachineId = value;
        }

        public String MachineCode
        {
            get => _MachineCode;
            set => _MachineCode = value;
        }

        public String MachineName
        {
            get => _MachineName;
            set => _MachineName = value;
        }

        public DateTime StartupDate
        {
            get => _StartupDate;
            set => _StartupDate = value;
        }
        public Guid GKalaId { get; set; }

        
        public decimal ProductionCapacity
        {
            get => _ProductionCapacity;
            set => _ProductionCapacity = value;
        }

        public String StandardTimeZarb
        {
            get => _StandardTimeZarb;
            set => _StandardTimeZarb = value;
        }

        #endregion

        #region Non maped fields

        public string ShamsiStartupDate { get; set; }
        public string KalaNo { get; set; }
        public string KalaName { get; set; }
        public string KalaUnitName { get; set; }
        #endregion

    }
}
