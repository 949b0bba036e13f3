/*
 * Business-layer wrapper for production-unit rows, following the same pattern as the other
 * TransactionScope-based classes here. Insert, Update and Delete each run one ProductionUnitDAL
 * call inside a TransactionScope and call Complete after it returns. An exception skips Complete
 * and is rethrown, and disposing the scope rolls back. Select and SelectAll go straight to the DAL
 * with two nulls and the database name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class ProductionUnitBLL
    {


        public ProductionUnitBLL()
        {
		}

        /// <summary>
        /// Only ProductionUnitTitle is sent to the DAL. The returned Guid is the id the DAL
        /// produced, not GProductionUnitID from the model.
        /// </summary>
        public Guid Insert(ProductionUnitModel productionunitModel,string DatabaseName = "")
        {
            Guid rv = new Guid();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    rv = ProductionUnitDAL.Insert(
						productionunitModel.ProductionUnitTitle
                ,null
                ,null
                ,DatabaseName					
						);

                    // Reached only when the DAL insert returned without throwing. Without this
                    // call, disposal would roll the insert back even on success.
                    transactionScope.Complete();
                }
            }
            catch
            {
                throw;
            }
            return rv;
        }

        /// <summary>
        /// A null model returns null and skips the DAL. Otherwise the lookup uses GProductionUnitID
        /// alone.
        /// </summary>
        public ProductionUnitModel Select(ProductionUnitModel productionunitModel, string DatabaseName = "")
        {
            if (productionunitModel != null)
                return ProductionUnitDAL.Select(
                productionunitModel.GProductionUnitID
                , null,null
                ,DatabaseName
                );
            else
                return null;
        }

        /// <summary>
        /// Returns productionunit as a list of
        /// ProductionUnitModel objects.
        /// </summary>
        public List<ProductionUnitModel> SelectAll(string DatabaseName = "")
        {
            return ProductionUnitDAL.SelectAll(null,null,DatabaseName);
        }

        /// <summary>
        /// Updates the fields of an existing productionunit.
        /// </summary>
        public void Update(ProductionUnitModel productionunitModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    // Updates the row matched by GProductionUnitID. ProductionUnitTitle is the
                    // only other value sent.
                    ProductionUnitDAL.Update(
                        productionunitModel.GProductionUnitID,
						productionunitModel.ProductionUnitTitle
                        , null,null
                         , DatabaseName
                        );						

                    transactionScope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        ///Runs business rules required to validate the delete process. (Referential Integrity)
        /// </summary>
        private bool CanDelete(ProductionUnitModel productionunitModel, string DatabaseName = "")
        {
            // Returns true for every input, so Delete never skips the DAL call because of it.
            return true;
        }

        /// <summary>
        /// Deletes productionunit.
        /// </summary>
        /// <param name="productionunitModel">productionunit to delete.</param>
        public void Delete(ProductionUnitModel productionunitModel, string DatabaseName = "")
        {
            // CanDelete receives an empty database name, not DatabaseName.
            if (!CanDelete(productionunitModel, ""))
                return;
            try
            {
                using (TransactionScope transactionScope = new TransactionScope())
                {
                    // Reads only GProductionUnitID, so the model must be non-null.
                    ProductionUnitDAL.Delete(
                        productionunitModel.GProductionUnitID
                     
                        ,null,null
                         , DatabaseName
                        );						

                transactionScope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

    }
}
