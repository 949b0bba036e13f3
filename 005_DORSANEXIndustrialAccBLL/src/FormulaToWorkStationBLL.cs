/*
 * Business-layer wrapper for assigning a formula to a work station and machine, with a function
 * value and a setup time. Writes unpack the model into positional DAL arguments inside a
 * TransactionScope that is completed only after the DAL call returns. A throwing DAL call
 * therefore leaves the scope uncompleted and rolled back, while reads go to the DAL with no
 * transaction. Select and Delete use only GFormulaToWorkStationId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORSANEX.Data;
using DORSANEX.Entity;
using DORSANEX.Model;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using System.ComponentModel;
using System.Transactions;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class FormulaToWorkStationBLL
    {
        public FormulaToWorkStationBLL()
        {
        }

        public Guid Insert(FormulaToWorkStationModel formulatoworkstationModel)
        {
            Guid ReturnValue = default(Guid);
            try
            {
                using (var scope = new TransactionScope())
                {
                    
                    // The new row's ID isn't taken from the model; Insert returns the Guid the DAL
                    // gives back. Arguments go in the order formula, work station, machine,
                    // wFunction, setup time.
                    ReturnValue = FormulaToWorkStationDAL.Insert(formulatoworkstationModel.GFormulaId, formulatoworkstationModel.GWorkStationId,formulatoworkstationModel.GMachineId, formulatoworkstationModel.wFunction, formulatoworkstationModel.SetupTime);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
            return ReturnValue;
        }

        public FormulaToWorkStationModel Select(FormulaToWorkStationModel formulatoworkstationModel)
        {
            // A null model returns null and skips the DAL call.
            return formulatoworkstationModel != null ? FormulaToWorkStationDAL.Select(formulatoworkstationModel.GFormulaToWorkStationId) : null;
        }

        public List<FormulaToWorkStationModel> SelectAll()
        {
            return FormulaToWorkStationDAL.SelectAll();
        }

        public void Update(FormulaToWorkStationModel formulatoworkstationModel)
        {
            try
            {
                using (var scope = new TransactionScope())
                {
                    // The record ID comes first, then the same five values in the same order as
                    // Insert.
                    FormulaToWorkStationDAL.Update(formulatoworkstationModel.GFormulaToWorkStationId, formulatoworkstationModel.GFormulaId, formulatoworkstationModel.GWorkStationId, formulatoworkstationModel.GMachineId, formulatoworkstationModel.wFunction, formulatoworkstationModel.SetupTime);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        private bool CanDelete(FormulaToWorkStationModel formulatoworkstationModel)
        {
            return true;

        }

        public void Delete(FormulaToWorkStationModel formulatoworkstationModel)
        {
            // Delete does nothing and raises nothing when CanDelete returns false.
            bool Candelete = CanDelete(formulatoworkstationModel);            
            if (!Candelete) 
                return;
            try
            {
                using (var scope = new TransactionScope())
                {
                    FormulaToWorkStationDAL.Delete(formulatoworkstationModel.GFormulaToWorkStationId);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike the center-base counterpart, this returns a single model, whatever the DAL yields
        /// for the formula, rather than a list.
        /// </summary>
        public FormulaToWorkStationModel SelectAllByFormulaId(Guid GFormulaId)
        {

            return FormulaToWorkStationDAL.SelectAllByFormulaId(GFormulaId);
        }
        
    }
}
