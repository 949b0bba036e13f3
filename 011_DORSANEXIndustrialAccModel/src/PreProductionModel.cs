/*
 * Serializable data holder for one pre-production header: date, status, start and end time
 * strings, formula, work shift, inventory and products, planned and real amounts, free-text
 * function notes, and audit ids with their DateTimes. Two members are read-only and derived:
 * ShamsiDateTime from PreProductionDate, and StatusName from Status.
 */
using System;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAccModel
{
    [Serializable]
    public class PreProductionModel
    {
        public Guid GPreProductionId { set; get; }

        public DateTime PreProductionDate { set; get; }
        /// <summary>
        /// Formatted through AHelper.ToShamsi on each read. With no setter or backing field, it is
        /// never stored by field-based serialization.
        /// </summary>
        public String ShamsiDateTime
        {
            get { return AHelper.ToShamsi(this.PreProductionDate); }
        }
        public Int32 Status{ set; get; }
        public String StatusName
        {
            get 
            {
                // Status 1, 2 and 3 each map to their own label. Every other value, including the
                // default 0, falls to the default branch, so an unset Status reads with the fourth
                // label.
                switch (this.Status)
                {
                    case 1: return "باز";
                    case 2: return "ارسال شده";
                    case 3: return "ابطال";
                    default: return "نهایی";
                }
            }
        }
        public String StartTime { set; get; }
        public String EndTime { set; get; }

        public Guid GFormulaID { set; get; }
        public String FormulaName { set; get; }

        public Guid GPreProductionToCenterBaseId { set; get; }
        public Guid GWorkShiftID { set; get; }
        public String WorkShiftTitle { set; get; }

        public Guid GInvID { set; get; }
        public Guid GProductID { set; get; }
        public String ProductName { set; get; }
        public String InvName { set; get; }

        public Guid GLastProductID { set; get; }
        public String LastProductName { set; get; }

        public decimal Amount { set; get; }
        public decimal RealAmount { set; get; }

        public String Description { set; get; }

        public String PersonelFunction { set; get; }

        public String MachineFunction { set; get; }

        public Guid GCreateByID { set; get; }
        public DateTime CreateByDate { set; get; }
        public Guid GLastUpdateByID { set; get; }
        public DateTime LastUpdateByDate { set; get; }
        public Guid GOkByID { set; get; }
        public DateTime OkByDate { set; get; }

       

        public PreProductionModel()
        {

        }
    }
}
