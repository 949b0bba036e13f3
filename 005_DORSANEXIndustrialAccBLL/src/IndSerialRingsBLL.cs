/*
 * Gives callers access to serial ring records in the data layer. Insert, Update and Delete each
 * run their one DAL call inside a TransactionScope that is completed only after that call returns,
 * and Select and SelectAll call the DAL directly. Two internal checks turn a scalar DAL result
 * into a yes/no answer. Every call passes null for the connection and transaction and forwards the
 * caller's database name.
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
    public class IndSerialRingsBLL
    {
        public IndSerialRingsBLL()
        {
        }

        /// <summary>
        /// Returns true only when the DAL gives back a non-null value whose text parses to 1. Null
        /// or 0 give false, and non-numeric text makes int.Parse throw. A null model throws before
        /// the DAL is reached.
        /// </summary>
        internal bool SelectByGIndProductionLineIDTop(IndProductionLineModel indproductionlineModel, string DatabaseName = "")
        {
            object i = IndSerialRingsDAL.SelectByGIndProductionLineIDTop(indproductionlineModel.GIndProductionLineID, null, null, DatabaseName);
            if (i != null && int.Parse(i.ToString()) == 1)
                return true;
            else
                return false;
        }

        public Guid Insert(IndSerialRingsModel indKalaSerialringsModel, string DatabaseName = "")
        {
            Guid GKalaSerialRings;
            GKalaSerialRings = new Guid();
            try
            {
                // If the DAL call throws, Complete is never reached, so disposing the scope rolls
                // the work back. The bare throw then rethrows the exception with its stack trace
                // intact.
                using (TransactionScope Tran = new TransactionScope())
                {
                    GKalaSerialRings = IndSerialRingsDAL.Insert(indKalaSerialringsModel, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch 
            {
                throw;
            }
            return GKalaSerialRings;
        }

        public IndSerialRingsModel Select(IndSerialRingsModel indKalaSerialringsModel, string DatabaseName = "")
        {
            // A null model returns null without a lookup. Otherwise only GIndSerialRingsID is used
            // as the key.
            if (indKalaSerialringsModel != null)
                return IndSerialRingsDAL.Select(indKalaSerialringsModel.GIndSerialRingsID, null, null, DatabaseName);
            else
                return null;
        }

        public List<IndSerialRingsModel> SelectAll(string DatabaseName = "")
        {
            return IndSerialRingsDAL.SelectAll(null, null, DatabaseName);
        }

        public void Update(IndSerialRingsModel indKalaSerialringsModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope Tran = new TransactionScope())
                {
                    IndSerialRingsDAL.Update(indKalaSerialringsModel, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true for any model, so Delete always goes on to the DAL call.
        /// </summary>
        private bool CanDelete(IndSerialRingsModel indKalaSerialringsModel, string DatabaseName = "")
        {
            return true;
        }

        public void Delete(IndSerialRingsModel indKalaSerialringsModel, string DatabaseName = "")
        {
            if (!CanDelete(indKalaSerialringsModel, ""))
                return;
            try
            {
                using (TransactionScope Tran = new TransactionScope())
                {
                    // Only the id is read from the model. A null model throws
                    // NullReferenceException inside the try, and the catch rethrows it.
                    IndSerialRingsDAL.Delete(indKalaSerialringsModel.GIndSerialRingsID, null, null, DatabaseName);
                    Tran.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Follows the same rule as the production line check: a scalar that parses to 1 gives
        /// true, and null or any other number gives false.
        /// </summary>
        internal bool SelectByKalaSerialRingStatusCodeTop(IndKalaSerialRingStatusModel indKalaSerialringstatusModel, string DatabaseName = "")
        {
            object i = IndSerialRingsDAL.SelectByKalaSerialRingStatusCodeTop(indKalaSerialringstatusModel.KalaSerialRingStatusCode, null, null, DatabaseName);
            if (i != null && int.Parse(i.ToString()) == 1)
                return true;
            else
                return false;
        }
    }
}
