/*
 * Manages production line records with insert, update and reads, plus a delete that is refused
 * while the serial-ring lookup reports a match for the line. Writes run inside a TransactionScope
 * that commits on Complete, and each DAL call gets null connection and transaction plus the
 * database name. Delete first asks IndSerialRingsBLL about the line and deletes only when that
 * check passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class IndProductionLineBLL
    {
        public IndProductionLineBLL() { }
        /// <summary>
        /// Returns the id from the DAL insert, or rethrows unchanged if the scope body fails before
        /// Complete, in which case nothing is committed.
        /// </summary>
        public Guid Insert(IndProductionLineModel indproductionlineModel, string DatabaseName = "")
        {
            Guid idForReturn = Guid.Empty;
            try
            {
                using (TransactionScope trans = new TransactionScope())
                {
                    idForReturn = IndProductionLineDAL.Insert(indproductionlineModel, null, null, DatabaseName);
                    trans.Complete();
                }

            }
            catch
            {
                throw;
            }
            return idForReturn;
        }

        /// <summary>
        /// A null model returns null without a database call; otherwise only GIndProductionLineID
        /// is used.
        /// </summary>
        public IndProductionLineModel Select(IndProductionLineModel indproductionlineModel, string DatabaseName = "")
        {
            if (indproductionlineModel != null)
                return IndProductionLineDAL.Select(indproductionlineModel.GIndProductionLineID, null, null, DatabaseName);
            return null;
        }

        public List<IndProductionLineModel> SelectAll(string DatabaseName = "")
        {
            return IndProductionLineDAL.SelectAll(null, null, DatabaseName);
        }

        public void Update(IndProductionLineModel indproductionlineModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope trans = new TransactionScope())
                {
                    IndProductionLineDAL.Update(indproductionlineModel, null, null, DatabaseName);
                    trans.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// DatabaseName is passed to the ring lookup, so the check runs against the named
        /// database.
        /// </summary>
        private bool CanDelete(IndProductionLineModel indproductionlineModel, string DatabaseName = "")
        {
            IndSerialRingsBLL indSerialRingsBLL = new IndSerialRingsBLL();
            if (indSerialRingsBLL.SelectByGIndProductionLineIDTop(indproductionlineModel, DatabaseName))
                return false;

            return true;
        }

        /// <summary>
        /// When the ring check fails the method returns with no exception and no change, so callers
        /// cannot tell a blocked delete from a completed one by the call alone.
        /// </summary>
        public void Delete(IndProductionLineModel indproductionlineModel, string DatabaseName = "")
        {
            // بررسی شرایط حذف خط تولید و در صورت برقراری حذف می گردد
            if (!CanDelete(indproductionlineModel, DatabaseName)) return;

            try
            {
                using (TransactionScope trans = new TransactionScope())
                {
                    // Deletes by GIndProductionLineID only; no other field of the model is used
                    // here.
                    IndProductionLineDAL.Delete(indproductionlineModel.GIndProductionLineID, null, null, DatabaseName);
                    trans.Complete();
                }

            }
            catch
            {
                throw;
            }
        }
    }
}
