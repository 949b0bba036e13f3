/*
 * Wraps the payment-mode data-layer calls and passes DatabaseName through to each of them. Insert,
 * Update and Delete each run their single call inside a TransactionScope, with null connection and
 * transaction arguments. Select, Tekrarinabudanekod, SelectAll and MaxNumber call the data layer
 * directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.CRMModel;
using DORSANEX.CRMDAL;
using System.Transactions;
using System.Data.SqlClient;
using System.Data;
namespace DORSANEX.CRMBLL
{
    [DataObject]
    public class PaymentModeBLL
    {
        public PaymentModeBLL()
        {
        }
        public Guid Insert(PaymentModeModel paymentmodeModel,string DatabaseName = "")
        {
            Guid identity = Guid.Empty;
            try
            {
                // If PaymentModeDAL.Insert throws, Complete is never reached, and disposing the
                // scope rolls the ambient transaction back. The exception is rethrown, so
                // Guid.Empty is not returned on failure.
                using (TransactionScope ts = new TransactionScope())
                {
                    identity = PaymentModeDAL.Insert(paymentmodeModel.Code, paymentmodeModel.Name, null, null, DatabaseName);
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
            return identity;
        }

        /// <summary>
        /// Returns null for a null model; otherwise only GPaymentModeID is used for the lookup.
        /// </summary>
        public PaymentModeModel Select(PaymentModeModel paymentmodeModel,string DatabaseName = "")
        {
            if (paymentmodeModel != null)
                return PaymentModeDAL.Select(paymentmodeModel.GPaymentModeID, null, null, DatabaseName);
            else
                return null;
        }

        /// <summary>
        /// Sends both the model's Code and its GPaymentModeID to the data-layer method of the same
        /// name. A null model gives null without a call.
        /// </summary>
        public PaymentModeModel Tekrarinabudanekod(PaymentModeModel PaymentModeM ,string DatabaseName = "")
        {
            if (PaymentModeM != null)
            {
                return PaymentModeDAL.Tekrarinabudanekod(PaymentModeM.Code, PaymentModeM.GPaymentModeID, null, null, DatabaseName);
            }
            return null;
        }

        public List<PaymentModeModel> SelectAll(string DatabaseName="")
        {
            return PaymentModeDAL.SelectAll(null, null, DatabaseName);
        }

        public void Update(PaymentModeModel paymentmodeModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    // Code and Name are both overwritten from the model, matched by
                    // GPaymentModeID.
                    PaymentModeDAL.Update(paymentmodeModel.GPaymentModeID, paymentmodeModel.Code, paymentmodeModel.Name, null, null, DatabaseName);
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
        bool CanDelete(PaymentModeModel paymentmodeModel, string DatabaseName = "")
        {
             
            return true;
        }
        public void Delete(PaymentModeModel paymentmodeModel, string DatabaseName = "")
        {
            // Delete returns without action whenever CanDelete reports false. Otherwise the row is
            // removed by GPaymentModeID.
            if (!CanDelete(paymentmodeModel, DatabaseName)) return;
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    PaymentModeDAL.Delete(paymentmodeModel.GPaymentModeID, null, null, DatabaseName);
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns whatever string the data layer produces; no parsing or incrementing happens
        /// here.
        /// </summary>
        public string MaxNumber(string DatabaseName = "")
        {
            return PaymentModeDAL.MaxNumber(null, null, DatabaseName);
        }
    }
}
