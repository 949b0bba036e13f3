/*
 * Saves customer satisfaction tours with their detail rows and, optionally, one CRM activity per
 * detail row, all inside one SQL transaction. Insert and Update follow the same flow: write the
 * header, clear the CRM activities linked to the tour ID, then for each detail row stamp the tour
 * ID, insert the row, and, when SaveToCRM is set, build and insert an activity. Update first
 * removes the existing detail rows, so the model's list replaces them. Delete removes details,
 * then activities, then the header. Reads go straight to the DAL without a transaction.
 */
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Data;
using System.Data.SqlClient;
using BuyAndSale.Data;
using BuyAndSale.Entity;

namespace DORSANEX.CRMBLL
{
    #region Class CustomerSatisfactionTourBLL

    [DataObject(true)]
    public class CustomerSatisfactionTourBLL
    {
        #region Constructor
        public CustomerSatisfactionTourBLL()
        {
        }
        #endregion

        #region Methods
        public Guid Insert(CustomerSatisfactionTourModel CustomerSatisfactionTour, string DatabaseName = "")
        {
            // One connection is opened here, and the same connection and transaction are passed to
            // every DAL call below, so all the writes commit or roll back together.
            SqlConnection connection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction transaction = connection.BeginTransaction();

            try
            {
                // The DAL returns the new tour ID, which is written back onto the model so that
                // detail rows and activities can reference it and the method can return it.
                CustomerSatisfactionTour.GCustomerSatisfactionTourID = CustomerSatisfactionTourDAL.Insert(CustomerSatisfactionTour, connection, transaction, DatabaseName);

                // Clears CRM activities linked to the tour ID before the new ones are added.
                CRMActivityDAL.DeleteByGSaleFactorMasterID(CustomerSatisfactionTour.GCustomerSatisfactionTourID, connection, transaction, DatabaseName);

                // An empty detail list leaves only the header saved; a null list throws here and
                // the whole insert rolls back.
                foreach (CustomerSatisfactionTourDetailModel tour in CustomerSatisfactionTour.LstCustomerSatisfactionTourDetail)
                {
                    // The foreign key is set on each detail before it is inserted, so callers need
                    // not fill it in.
                    tour.GCustomerSatisfactionTourID = CustomerSatisfactionTour.GCustomerSatisfactionTourID;
                    CustomerSatisfactionTourDetailDAL.Insert(tour, connection, transaction, DatabaseName);
                    #region SaveToCRM Activity

                    // SaveToCRM is read from the header, so it applies to every detail row alike,
                    // and each row gets its own activity.
                    if (CustomerSatisfactionTour.SaveToCRM)
                    {
                        // Most fields are fixed: place, priority and status are 1, both times are
                        // 08:00, the temp fields are empty, the product and subscription keys are
                        // Guid.Empty, and the title and address are fixed text. Only the date,
                        // kind, customer, user and tour links vary.
                        CRMActivityModel model = new CRMActivityModel();
                        model.ActivityPlace = 1;
                        model.ActivityPriority = 1;
                        model.CreatedDate = CustomerSatisfactionTour.CreatedDate;
                        // The description joins a fixed prefix, the tour number and the tour
                        // description, separated by spaces.
                        model.CRMActivityDesc = "تور نظرسنجی شماره " + CustomerSatisfactionTour.CSTourNumber + " " + CustomerSatisfactionTour.CSTourDesc;
                        model.CRMActivityKindID = CustomerSatisfactionTour.CRMActivityKindCode;
                        model.CRMActivityStatusCode = 1;
                        model.CRMActivityTime = "08:00";
                        model.TempNo = "";
                        model.TempDate = "";
                        model.CRMActivityTitle = "توزیع کالا";
                        model.DestinationAddress = "آدرس مشتری";
                        // Due date and customer come from the detail row, so each customer's
                        // activity falls on that row's tour date.
                        model.DueDate = tour.TourDate;
                        model.DueTime = "08:00";
                        model.GEshterakTypeId = Guid.Empty;
                        // GSaleFactorID and GOperId both carry the tour ID, tying the activity
                        // back to this tour; OperKind is set to a fixed code.
                        model.GSaleFactorID = CustomerSatisfactionTour.GCustomerSatisfactionTourID;
                        model.GKalaID = Guid.Empty;
                        model.GCustomerProductID = Guid.Empty;
                        model.GCustomerID = tour.GCustomerID;
                        model.uId = CustomerSatisfactionTour.UserId;
                        model.GOperId = CustomerSatisfactionTour.GCustomerSatisfactionTourID;
                        model.OperKind = 173;

                        CRMActivityDAL.Insert(model, connection, transaction, DatabaseName);
                    }
                    #endregion
                }
                // Commit runs only after every detail and activity insert has succeeded; the
                // transaction reference is then cleared before the connection is closed.
                transaction.Commit();
                transaction = null;
                DorsanexConnectionManager.CloseConnection(connection, transaction);
            }
            catch
            {
                // Any failure rolls back every write made on this transaction, closes the
                // connection and rethrows the original exception.
                transaction.Rollback();
                transaction = null;
                DorsanexConnectionManager.CloseConnection(connection, transaction);
                throw;
            }
            return CustomerSatisfactionTour.GCustomerSatisfactionTourID;
        }

        public CustomerSatisfactionTourModel Select(CustomerSatisfactionTourModel CustomerSatisfactionTour, string DatabaseName = "")
        {
            // Only the ID of the passed model is used, and the read runs without a transaction.
            return CustomerSatisfactionTourDAL.Select(CustomerSatisfactionTour.GCustomerSatisfactionTourID, null, null, DatabaseName);
        }

        /// <summary>
        /// TourYear is handed to the DAL as the filter for the list.
        /// </summary>
        public List<CustomerSatisfactionTourModel> SelectAll(int TourYear, string DatabaseName = "")
        {
            return CustomerSatisfactionTourDAL.SelectAll(TourYear, null, null, DatabaseName);
        }

        /// <summary>
        /// Returns the DAL's DataSet for one tour ID without mapping it to models.
        /// </summary>
        public DataSet SelectAllByDataSet(Guid GCustomerSatisfactionTourId, string DatabaseName = "")
        {
            return CustomerSatisfactionTourDAL.SelectAllByDataSet(GCustomerSatisfactionTourId, null, null, DatabaseName);
        }

        public void Update(CustomerSatisfactionTourModel CustomerSatisfactionTour, string DatabaseName = "")
        {
            SqlConnection connection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction transaction = connection.BeginTransaction();

            try
            {
                // The header is updated in place; its existing ID is reused for every detail and
                // activity written below.
                CustomerSatisfactionTourDAL.Update(CustomerSatisfactionTour, connection, transaction, DatabaseName);

                // Existing detail rows and linked activities are deleted and then recreated from
                // the model, so the stored rows end up matching LstCustomerSatisfactionTourDetail.
                CustomerSatisfactionTourDetailDAL.DeleteByGCustomerSatisfactionTourID(CustomerSatisfactionTour.GCustomerSatisfactionTourID, connection, transaction, DatabaseName);

                CRMActivityDAL.DeleteByGSaleFactorMasterID(CustomerSatisfactionTour.GCustomerSatisfactionTourID, connection, transaction, DatabaseName);

                foreach (CustomerSatisfactionTourDetailModel tour in CustomerSatisfactionTour.LstCustomerSatisfactionTourDetail)
                {
                    tour.GCustomerSatisfactionTourID = CustomerSatisfactionTour.GCustomerSatisfactionTourID;
                    CustomerSatisfactionTourDetailDAL.Insert(tour, connection, transaction, DatabaseName);
                    #region SaveToCRM Activity

                    // Builds the same activity as Insert does, so a change to one block must be
                    // repeated in the other to keep both paths alike.
                    if (CustomerSatisfactionTour.SaveToCRM)
                    {
                        CRMActivityModel model = new CRMActivityModel();
                        model.ActivityPlace = 1;
                        model.ActivityPriority = 1;
                        model.CreatedDate = CustomerSatisfactionTour.CreatedDate;
                        model.CRMActivityDesc = "تور نظرسنجی شماره " + CustomerSatisfactionTour.CSTourNumber + " " + CustomerSatisfactionTour.CSTourDesc;
                        model.CRMActivityKindID = CustomerSatisfactionTour.CRMActivityKindCode;
                        model.CRMActivityStatusCode = 1;
                        model.CRMActivityTime = "08:00";
                        model.TempNo = "";
                        model.TempDate = "";
                        model.CRMActivityTitle = "توزیع کالا";
                        model.DestinationAddress = "آدرس مشتری";
                        model.DueDate = tour.TourDate;
                        model.DueTime = "08:00";
                        model.GEshterakTypeId = Guid.Empty;
                        model.GSaleFactorID = CustomerSatisfactionTour.GCustomerSatisfactionTourID;
                        model.GKalaID = Guid.Empty;
                        model.GCustomerProductID = Guid.Empty;
                        model.GCustomerID = tour.GCustomerID;
                        model.uId = CustomerSatisfactionTour.UserId;
                        model.GOperId = CustomerSatisfactionTour.GCustomerSatisfactionTourID;
                        model.OperKind = 173;

                        CRMActivityDAL.Insert(model, connection, transaction, DatabaseName);
                    }
                    #endregion
                }
                // Commits the replaced details and activities together with the header update.
                transaction.Commit();
                transaction = null;
                DorsanexConnectionManager.CloseConnection(connection, transaction);
            }
            catch
            {
                transaction.Rollback();
                transaction = null;
                DorsanexConnectionManager.CloseConnection(connection, transaction);
                throw;
            }
        }

        public void Delete(CustomerSatisfactionTourModel CustomerSatisfactionTour, string DatabaseName = "")
        {
            SqlConnection connection = DorsanexConnectionManager.GetConnection("");
            SqlTransaction transaction = connection.BeginTransaction();

            try
            {
                // Child rows go first, details and then activities, and the header is removed
                // last, all in one transaction, so a failure leaves all three in place.
                CustomerSatisfactionTourDetailDAL.DeleteByGCustomerSatisfactionTourID(CustomerSatisfactionTour.GCustomerSatisfactionTourID, connection, transaction, DatabaseName);
                CRMActivityDAL.DeleteByGSaleFactorMasterID(CustomerSatisfactionTour.GCustomerSatisfactionTourID, connection, transaction, DatabaseName);
                CustomerSatisfactionTourDAL.Delete(CustomerSatisfactionTour.GCustomerSatisfactionTourID, connection, transaction, DatabaseName);
                transaction.Commit();
                transaction = null;
                DorsanexConnectionManager.CloseConnection(connection, transaction);
            }
            catch
            {
                // On failure nothing is deleted: the rollback undoes every step, then the
                // connection is closed and the exception rethrown.
                transaction.Rollback();
                transaction = null;
                DorsanexConnectionManager.CloseConnection(connection, transaction);
                throw;
            }

        }
        #endregion

    }

    #endregion


}
