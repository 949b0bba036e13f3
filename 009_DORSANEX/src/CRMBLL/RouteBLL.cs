/*
 * Creates, reads, updates and deletes routes, each belonging to an area geography and carrying a
 * code and a title. Writes wrap one RouteDAL call in a TransactionScope that is completed only
 * after the call succeeds. Reads, Tekrarinabudanekod and MaxNumber call the data layer directly.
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
    public class RouteBLL
    {
        public RouteBLL()
        {
        }
        public Guid Insert(RouteModel routeModel,string DatabaseName="")
        {
            Guid identity = Guid.Empty;
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    // The area geography ID, code and title are the only fields written; GRouteID
                    // comes back from the data layer.
                    identity = RouteDAL.Insert(routeModel.GAreaGeographyID, routeModel.Code, routeModel.Title, null, null, "");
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
        /// A null model returns null; otherwise only GRouteID is used for the lookup.
        /// </summary>
        public RouteModel Select(RouteModel routeModel,string DatabaseName = "")
        {
            if (routeModel != null)
                return RouteDAL.Select(routeModel.GRouteID, null, null, "");
            else
                return null;
        }

        /// <summary>
        /// Sends both the route's Code and its GRouteID to the data-layer method of the same name.
        /// A null model gives null without a call.
        /// </summary>
        public RouteModel Tekrarinabudanekod(RouteModel RouteM, string DatabaseName = "")
        {
            if (RouteM != null)
            {
                return RouteDAL.Tekrarinabudanekod(RouteM.Code, RouteM.GRouteID, null, null, "");
            }

            return null;
        }

        public List<RouteModel> SelectAll(string DatabaseName = "")
        {
            return RouteDAL.SelectAll(null, null, DatabaseName);
        }
        public void Update(RouteModel routeModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    // A route can be moved to another area geography here, since GAreaGeographyID
                    // is rewritten along with code and title.
                    RouteDAL.Update(routeModel.GRouteID, routeModel.GAreaGeographyID, routeModel.Code, routeModel.Title, null, null, "");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
        bool CanDelete(RouteModel routeModel, string DatabaseName = "")
        {
             
            return true;
        }
        public void Delete(RouteModel routeModel, string DatabaseName = "")
        {
            // Returns early if CanDelete reports false; otherwise the row is removed by GRouteID.
            if (!CanDelete(routeModel, "")) return;
            try
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    RouteDAL.Delete(routeModel.GRouteID, null, null, "");
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        public string MaxNumber(string DatabaseName = "")
        {
            // Returns the data layer's string unchanged.
            return RouteDAL.MaxNumber(null, null, "");
        }
    }
}
