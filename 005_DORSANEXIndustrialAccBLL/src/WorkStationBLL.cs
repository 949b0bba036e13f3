/*
 * Forwards work station records to WorkStationDAL and wraps each insert, update and delete in a
 * TransactionScope that is completed only after the DAL call returns. Delete first asks CanDelete,
 * which consults WorkStationToPersonsBLL, and leaves the work station in place when that lookup
 * returns true. Two internal helpers report whether the DAL's Top lookups return exactly 1 for a
 * machine id or for a work station type code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Transactions;
using System.Linq;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class WorkStationBLL
    {
        #region Constructor
        public WorkStationBLL()
        {
        }
        #endregion

        #region Public Methods
        [DataObjectMethod(DataObjectMethodType.Insert, false)]
        public System.Guid Insert(DORSANEX.IndustrialAccModel.WorkStationModel workstationModel, string DatabaseName = "")
        {
            System.Guid result = default(System.Guid);

            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    // Passes the type code, code, name, machine id, person count and production
                    // unit id. The new id is the DAL's return value, and GWorkStationId on the
                    // model is not read.
                    result = WorkStationDAL.Insert(
                        workstationModel.WorkStationTypeCode, workstationModel.WorkStationCode,
                        workstationModel.WorkStationName, workstationModel.GMachineId, workstationModel.PersonCount,workstationModel.GProductionUnitID,
                                            null, null, DatabaseName);
                    // Complete is reached only when the insert returns. Without it, disposing the
                    // scope rolls back, and the catch below rethrows the exception unchanged.
                    scope.Complete();
                }

            }
            catch
            {
                throw;
            }

            return result;
        }
        public DORSANEX.IndustrialAccModel.WorkStationModel Select(DORSANEX.IndustrialAccModel.WorkStationModel workstationModel, string DatabaseName = "")
        {
            if (!(workstationModel == null))
            {
                // Only GWorkStationId is read, and a null model returns null without a DAL call.
                return WorkStationDAL.Select(workstationModel.GWorkStationId, null, null, DatabaseName);
            }
            else
            {
                return null;
            }
        }
        public List<DORSANEX.IndustrialAccModel.WorkStationModel> SelectAll(string DatabaseName = "")
        {
            return WorkStationDAL.SelectAll(null,null,DatabaseName);
        }
        [DataObjectMethod(DataObjectMethodType.Update, false)]
        public void Update(DORSANEX.IndustrialAccModel.WorkStationModel workstationModel, string DatabaseName = "")
        {
                try
                {
                    using (TransactionScope scope = new TransactionScope())
                    {
                        // The row is chosen by GWorkStationId, and every other listed field is
                        // overwritten from the model.
                        WorkStationDAL.Update(workstationModel.GWorkStationId,
                            workstationModel.WorkStationTypeCode,workstationModel.WorkStationCode,
                            workstationModel.WorkStationName, workstationModel.GMachineId, workstationModel.PersonCount, workstationModel.GProductionUnitID,
                                                 null, null, DatabaseName);
                        scope.Complete();
                    }

                }
                catch
                {
                    throw;
                }
        }

        private bool CanDelete(DORSANEX.IndustrialAccModel.WorkStationModel workstationModel, string DatabaseName = "")
        {
            WorkStationToPersonsBLL workStationToPersonsBLL = new WorkStationToPersonsBLL();
            // A true result means the DAL reported exactly 1 for this work station id, so deletion
            // is refused. False, which includes any other count, allows it.
            if (workStationToPersonsBLL.SelectByWorkStationIdTop(workstationModel, DatabaseName))
                return false;
            else
                return true;
        }

        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public void Delete(DORSANEX.IndustrialAccModel.WorkStationModel workstationModel, string DatabaseName = "")
        {
            // A refused delete returns with no exception or result, so the caller cannot tell it
            // apart from a successful delete.
            if (!CanDelete(workstationModel, DatabaseName)) return;
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    WorkStationDAL.Delete(workstationModel.GWorkStationId, null, null, DatabaseName);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Internal Methods
        internal bool SelectByMachineIdTop(DORSANEX.IndustrialAccModel.MachineModel machineModel, string DatabaseName = "")
        {
            object count;
            count = WorkStationDAL.SelectByMachineIdTop(machineModel.GMachineId, null, null, DatabaseName);
            // True only when the count parses to exactly 1. A value of 0, 2 or null gives false.
            if (count != null && int.Parse(count.ToString()) == 1)
                return true;
            else
                return false;
        }
        internal bool SelectByWorkStationTypeCodeTop(DORSANEX.IndustrialAccModel.WorkStationTypeModel workstationtypeModel, string DatabaseName = "")
        {
            object count;
            // Keyed on the type's WorkStationTypeCode rather than a Guid id, and uses the same
            // 1-only rule as SelectByMachineIdTop.
            count = WorkStationDAL.SelectByWorkStationTypeCodeTop(workstationtypeModel.WorkStationTypeCode,
                null, null, DatabaseName);
            if (count != null && int.Parse(count.ToString()) == 1)
                return true;
            else
                return false;
        }

        #endregion
    }
}
