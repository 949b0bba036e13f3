#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

#endregion

///<summary>
/// Provide Business Layer needed methods for DailyWorkReport
/// </summary>
namespace DORSANEX.CRMBLL
{
    #region DailyWorkReport BusinessLogic

    /// <summary>
    /// Business methods for daily work reports, each write inside its own TransactionScope.
    /// </summary>
    [DataObject(true)]
    public class DailyWorkReportBLL
    {
        #region Constructor

        public DailyWorkReportBLL()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method is used to insert a record in DailyWorkReport.
        /// </summary>
        /// <returns>returns inserted GDailyWorkReportID</returns>
        public Guid Insert(DailyWorkReportModel dailyworkreportModel, string DatabaseName = "")
        {
            //Inserted ID
            Guid _Result = Guid.Empty;

            try
            {
                // If Insert throws, Complete is never reached and disposing the scope rolls back;
                // the method then rethrows.
                using (TransactionScope _trans = new TransactionScope())
                {
                    // Every report field is passed straight through; no range or time order
                    // between StartTime and FinishTime is checked here.
                    _Result = DailyWorkReportDAL.Insert(dailyworkreportModel.Date, dailyworkreportModel.GEghdamTypesID, dailyworkreportModel.GCRMActivityID, dailyworkreportModel.StartTime, dailyworkreportModel.FinishTime, dailyworkreportModel.UsefullTime, dailyworkreportModel.EghdamDescription, dailyworkreportModel.Cost, dailyworkreportModel.darsadpishraft);
                    //Completing Transaction
                    _trans.Complete();
                }
            }
            catch
            {
                throw;
            }

            return _Result;
        }

        /// <summary>
        /// This method is used to select a record from DailyWorkReport.
        /// </summary>
        /// <returns>returns DailyWorkReportObject</returns>
        public DailyWorkReportModel Select(DailyWorkReportModel dailyworkreportModel, string DatabaseName = "")
        {
            // A null model yields null instead of a lookup.
            if (dailyworkreportModel != null)
                return DailyWorkReportDAL.Select(dailyworkreportModel.GDailyWorkReportID);
            else
                return null;
        }

        /// <summary>
        /// This method is used to select all records from DailyWorkReport.
        /// </summary>
        /// <returns>returns a list of DailyWorkReport</returns>
        public List<DailyWorkReportModel> SelectAll(string DatabaseName = "")
        {
            return DailyWorkReportDAL.SelectAll();
        }

        /// <summary>
        /// This method is used to update a record in DailyWorkReport.
        /// </summary>
        public void Update(DailyWorkReportModel dailyworkreportModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope _trans = new TransactionScope())
                {
                    // The row is matched by GDailyWorkReportID, and all other fields are
                    // overwritten with the model's values.
                    DailyWorkReportDAL.Update(dailyworkreportModel.GDailyWorkReportID, dailyworkreportModel.Date, dailyworkreportModel.GEghdamTypesID, dailyworkreportModel.GCRMActivityID, dailyworkreportModel.StartTime, dailyworkreportModel.FinishTime, dailyworkreportModel.UsefullTime, dailyworkreportModel.EghdamDescription, dailyworkreportModel.Cost, dailyworkreportModel.darsadpishraft);
                    //Completing Transaction
                    _trans.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This method is used to check whether the
        /// DailyWorkReport can be deleted.
        /// </summary>
        private bool CanDelete(DailyWorkReportModel dailyworkreportModel, string DatabaseName = "")
        {
            // Always true, so Delete always proceeds.
            return true;
        }

        /// <summary>
        /// This method is used to delete a record from DailyWorkReport.
        /// </summary>
        public void Delete(DailyWorkReportModel dailyworkreportModel, string DatabaseName = "")
        {
            //Checks whether the record can be deleted
            if (!CanDelete(dailyworkreportModel)) return;

            try
            {
                using (TransactionScope _trans = new TransactionScope())
                {
                    // Deletes by GDailyWorkReportID alone.
                    DailyWorkReportDAL.Delete(dailyworkreportModel.GDailyWorkReportID);
                    //completing transaction
                    _trans.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }

    #endregion
}
