/*
 * Business-layer wrapper for the links between a formula and a center base, each carrying
 * personnel and machine function values. Insert and Update unpack the model into separate
 * arguments for the DAL and run inside a TransactionScope that is completed only when the DAL call
 * returns. Reads, including the per-formula list, call the DAL directly, and Select and Delete use
 * only the link's own ID.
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
    public class FormulaToCenterBaseBLL
    {
        public FormulaToCenterBaseBLL()
        {
        }

        public Guid Insert(FormulaToCenterBaseModel formulatocenterbaseModel)
        {
            Guid ReturnValue = default(Guid);
            try
            {
                using (var scope = new TransactionScope())
                {
                    
                    // The link's own GFormulaToCenterBaseId is not passed in, and the Guid handed
                    // back comes from the DAL. The argument order is formula, center base,
                    // personnel function, machine function.
                    ReturnValue = FormulaToCenterBaseDAL.Insert(formulatocenterbaseModel.GFormulaId, formulatocenterbaseModel.GCbId, formulatocenterbaseModel.PersonelFunction, formulatocenterbaseModel.MachineFunction);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
            return ReturnValue;
        }

        public FormulaToCenterBaseModel Select(FormulaToCenterBaseModel formulatocenterbaseModel)
        {
            return formulatocenterbaseModel != null ? FormulaToCenterBaseDAL.Select(formulatocenterbaseModel.GFormulaToCenterBaseId) : null;
        }

        public List<FormulaToCenterBaseModel> SelectAll()
        {
            return FormulaToCenterBaseDAL.SelectAll();
        }

        public void Update(FormulaToCenterBaseModel formulatocenterbaseModel)
        {
            try
            {
                using (var scope = new TransactionScope())
                {
                    // Uses the same field order as Insert, preceded by the link ID that picks the
                    // row to change.
                    FormulaToCenterBaseDAL.Update(formulatocenterbaseModel.GFormulaToCenterBaseId, formulatocenterbaseModel.GFormulaId, formulatocenterbaseModel.GCbId, formulatocenterbaseModel.PersonelFunction, formulatocenterbaseModel.MachineFunction);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        private bool CanDelete(FormulaToCenterBaseModel formulatocenterbaseModel)
        {
            return true;

        }

        public void Delete(FormulaToCenterBaseModel formulatocenterbaseModel)
        {
            // A false answer from CanDelete ends the call quietly, without an exception and before
            // any transaction is opened.
            bool Candelete = CanDelete(formulatocenterbaseModel);            
            if (!Candelete) 
                return;
            try
            {
                using (var scope = new TransactionScope())
                {
                    FormulaToCenterBaseDAL.Delete(formulatocenterbaseModel.GFormulaToCenterBaseId);
                    scope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The filtering by formula happens in the DAL, and the result is a list with one entry for
        /// each link the DAL returns for that formula.
        /// </summary>
        public List<FormulaToCenterBaseModel> SelectAllByFormulaId(Guid GFormulaId)
        {
            return FormulaToCenterBaseDAL.SelectAllByFormulaId(GFormulaId);
        }
        
    }
}
