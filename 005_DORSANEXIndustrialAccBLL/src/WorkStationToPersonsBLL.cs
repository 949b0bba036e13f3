/*
 * Links persons to work stations through WorkStationToPersonsDAL. Insert and SelectAll call the
 * DAL directly, and Delete runs inside a TransactionScope. SelectByWorkStationIdTop is the
 * internal check that WorkStationBLL.CanDelete uses to refuse deleting a work station.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class WorkStationToPersonsBLL
    {
        #region Constructor
        public WorkStationToPersonsBLL()
        {
        }
        #endregion

        #region Public Methods
        [DataObjectMethod(DataObjectMethodType.Insert, false)]
        public System.Guid Insert(DORSANEX.IndustrialAccModel.WorkStationToPersonsModel workstationtopersonsModel, string DatabaseName = "")
        {
             // Stores the pair of GPersonId and GWorkStationId and returns the new link id from
             // the DAL, with no transaction scope.
             return   WorkStationToPersonsDAL.Insert(
                                            workstationtopersonsModel.GPersonId, workstationtopersonsModel.GWorkStationId,
                                             null, null, DatabaseName);
        }
      
        public List<DORSANEX.IndustrialAccModel.WorkStationToPersonsModel> SelectAll(System.Guid GWorkStationId, string DatabaseName = "")
        {
            // The DAL does the filtering on the given GWorkStationId.
            return WorkStationToPersonsDAL.SelectAll(GWorkStationId, null, null, DatabaseName);
        }

        [DataObjectMethod(DataObjectMethodType.Delete, false)]
        public void Delete(DORSANEX.IndustrialAccModel.WorkStationToPersonsModel workstationtopersonsModel, string DatabaseName = "")
        {
           
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    // Deletes a single link by GWorkStationToPersonsId. If the DAL throws, the
                    // scope is disposed without Complete and the transaction rolls back.
                    WorkStationToPersonsDAL.Delete(workstationtopersonsModel.GWorkStationToPersonsId, null, null, DatabaseName);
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
        internal bool SelectByWorkStationIdTop(DORSANEX.IndustrialAccModel.WorkStationModel workstationModel, string DatabaseName = "")
        {
            object count;
            count = WorkStationToPersonsDAL.SelectByWorkStationIdTop(workstationModel.GWorkStationId, null, null, DatabaseName);
            // True only for a value that parses to exactly 1. When it is true, WorkStationBLL
            // skips the delete.
            if (count != null && int.Parse(count.ToString()) == 1)
                return true;
            else
                return false;
        }
       
        #endregion
    }
}
