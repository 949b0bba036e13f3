/*
 * Manages machine records. Insert and Update spread the model's fields into DAL arguments inside a
 * TransactionScope, and reads go straight to the DAL. Delete first calls CanDelete, which asks
 * WorkStationBLL.SelectByMachineIdTop about the machine. When that returns true, Delete returns
 * without deleting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using System.Transactions;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class MachineBLL
    {
        public MachineBLL()
        {
        }

        public Guid Insert(MachineModel machineModel, string DatabaseName = "")
        {
            Guid GMachine;
            GMachine = new Guid();
            try
            {
                // Complete runs only after the DAL call returns. On an exception, disposing the
                // scope rolls back and the bare throw keeps the original stack trace.
                using (TransactionScope Tran = new TransactionScope())
                {
                    // The model's id is not sent. The new GMachineId comes back from the DAL as
                    // the method's result.
                    GMachine = MachineDAL.Insert(machineModel.MachineCode, machineModel.MachineName, machineModel.StartupDate, machineModel.GKalaId, machineModel.ProductionCapacity,machineModel.StandardTimeZarb, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch 
            {
                throw;
            }
            return GMachine;
        }

        public MachineModel Select(MachineModel machineModel, string DatabaseName = "")
        {
            // A null model returns null. Otherwise GMachineId alone selects the row.
            if (machineModel != null)
                return MachineDAL.Select(machineModel.GMachineId, null, null, DatabaseName);
            else
                return null;
        }

        public List<MachineModel> SelectAll(string DatabaseName = "")
        {
            return MachineDAL.SelectAll(null, null, DatabaseName);
        }

        public void Update(MachineModel machineModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope Tran = new TransactionScope())
                {
                    // GMachineId picks the row. The other six fields follow in the same order as
                    // in Insert.
                    MachineDAL.Update(machineModel.GMachineId, machineModel.MachineCode, machineModel.MachineName, machineModel.StartupDate, machineModel.GKalaId, machineModel.ProductionCapacity, machineModel.StandardTimeZarb, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false, which keeps the machine, whenever the workstation check answers true.
        /// </summary>
        private bool CanDelete(MachineModel machineModel, string DatabaseName = "")
        {
            WorkStationBLL _WorkStation = new WorkStationBLL();
                // The check uses the database name the caller passed.
                if (_WorkStation.SelectByMachineIdTop(machineModel, DatabaseName))
                    return false;
                else
                    return true;
        }

        public void Delete(MachineModel machineModel, string DatabaseName = "")
        {
            // A blocked delete returns with no exception, so callers cannot tell it apart from a
            // successful one.
            if (!CanDelete(machineModel, DatabaseName))
                return;
            try
            {
                using (TransactionScope Tran = new TransactionScope())
                {
                    MachineDAL.Delete(machineModel.GMachineId, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
