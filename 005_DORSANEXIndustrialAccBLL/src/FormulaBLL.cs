/*
 * Persists a formula together with six dependent lists: ingredients, capsules, quality controls,
 * loss products, center-base links and workstation links. Insert, Update and Delete use one
 * connection and transaction per call from the connection manager, and every DAL call receives
 * them, so the formula and its lists commit or roll back together. Insert writes the formula first
 * and stamps its id on each list item; Update rewrites the formula, then for each list deletes the
 * stored rows by formula id and inserts the current items; Delete clears all six lists before the
 * formula row.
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
    public class FormulaBLL
    {
        public FormulaBLL() { }
        /// <summary>
        /// Returns the id from FormulaDAL.Insert; every list item is given that id, and for the
        /// first four lists the id returned by each item's own insert is written back onto the
        /// item, while the two link lists keep no insert result.
        /// </summary>
        public Guid Insert(FormulaModel FM, string DatabaseName = "")
        {
            Guid idForReturn = Guid.Empty;
            var cn = DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.GetConnection(DatabaseName);
            var trans = cn.BeginTransaction();
            
            try
            {

                {
                    // The formula row goes in first because its id is the key every list below
                    // needs.
                    idForReturn = FormulaDAL.Insert(FM, cn,trans);


                    foreach (IngredientsModel ingredients in FM.LstIngredients)
                    {
                        ingredients.GFormulaId = idForReturn;
                        ingredients.GIngredientsId = IngredientsDAL.Insert(ingredients, cn, trans);
                    }



                    foreach (CapsuleModel Capsule in FM.LstCapsule)
                    {
                        Capsule.GFormulaId = idForReturn;
                        Capsule.GCapsuleId = CapsuleDAL.Insert(Capsule, cn, trans);
                    }

                    foreach (QualityControlModel qualityControl in FM.LstQualityControl)
                    {
                        qualityControl.GFormulaID = idForReturn;
                        qualityControl.QualityControlID = QualityControlDAL.Insert(qualityControl, cn, trans);
                    }

                    foreach (LossProductModel lossProduct in FM.LstLossProduct)
                    {
                        lossProduct.GFormulaId = idForReturn;
                        lossProduct.GLossProductId = LossProductDAL.Insert(lossProduct, cn, trans);
                    }
                    // The lists are handled in a fixed order inside one transaction, so an error
                    // in a later list also undoes the formula and the earlier lists through the
                    // catch below.
                    foreach (var item in FM.LstFormulaToCenterBase)
                    {
                        item.GFormulaId = idForReturn;
                        FormulaToCenterBaseDAL.Insert(item, cn, trans);
                    }

                    foreach (var item in FM.LstFormulaToWorkStation)
                    {
                        item.GFormulaId = idForReturn;
                        FormulaToWorkStationDAL.Insert(item, cn, trans);
                        
                    }
                    // Commit is reached only after all six lists are written.
                    trans.Commit();
                    trans = null;
                    DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn,trans);

                }

            }
            catch
            {

                // If Rollback itself throws, that error is discarded so the original exception
                // propagates and CloseConnection is still reached.
                try { trans.Rollback(); } catch { }
                trans = null;
                DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);
                throw;
            }
            return idForReturn;
        }

        /// <summary>
        /// Unlike the other Select methods in these classes there is no null check, so a null model
        /// throws NullReferenceException before the DAL is called; the lookup uses GFormulaId and
        /// DatabaseName.
        /// </summary>
        public FormulaModel Select(FormulaModel formulaModel, string DbName = "", string DatabaseName = "")
        {
            
            return FormulaDAL.Select(formulaModel.GFormulaId, null, null, DatabaseName);

        }
        /// <summary>
        /// GuCode is forwarded unchanged to FormulaDAL.SelectAll together with DatabaseName.
        /// </summary>
        public List<FormulaModel> SelectAll(Guid GuCode, string DatabaseName = "")
        {
            return FormulaDAL.SelectAll(GuCode, null, null, DatabaseName);
        }

        /// <summary>
        /// Takes the same arguments as SelectAll but is served by the DAL's report query.
        /// </summary>
        public List<FormulaModel> SelectAllReport(Guid GuCode, string DatabaseName = "")
        {
            return FormulaDAL.SelectAllReport(GuCode, null, null, DatabaseName);
        }

        /// <summary>
        /// For each list the delete by formula id runs before that list's inserts, so items removed
        /// from the model disappear, kept items are inserted again and take the id the insert
        /// returns, and an empty list simply clears that child set for this formula.
        /// </summary>
        public void Update(FormulaModel FM, string DatabaseName = "")
        {
            var cn = DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.GetConnection(DatabaseName);
            var trans = cn.BeginTransaction();
            try
            {
                {
                    // The formula row is rewritten in the shared transaction before any child
                    // table is touched.
                    FormulaDAL.Update(FM, cn, trans);

                    IngredientsDAL.DeleteByFormulaId(FM.GFormulaId, cn, trans);
                    // اضافه کردن محصول جدید
                    foreach (IngredientsModel ingredient in FM.LstIngredients)
                    {
                        ingredient.GFormulaId = FM.GFormulaId;
                        ingredient.GIngredientsId = IngredientsDAL.Insert(ingredient, cn, trans);
                    }

                    CapsuleDAL.DeleteByFormulaId(FM.GFormulaId, cn, trans);

                    foreach (CapsuleModel Capsule in FM.LstCapsule)
                    {
                        Capsule.GFormulaId = FM.GFormulaId;
                        Capsule.GCapsuleId = CapsuleDAL.Insert(Capsule, cn, trans);
                    }

                    QualityControlDAL.DeleteByGFormulaID(FM.GFormulaId, cn, trans);
                    foreach (QualityControlModel qualityControl in FM.LstQualityControl)
                    {
                        qualityControl.GFormulaID = FM.GFormulaId;
                        qualityControl.QualityControlID = QualityControlDAL.Insert(qualityControl, cn, trans);
                    }

                    LossProductDAL.DeleteByFormulaId(FM.GFormulaId, cn, trans);
                    foreach (LossProductModel lossProduct in FM.LstLossProduct)
                    {
                        lossProduct.GFormulaId = FM.GFormulaId;
                        lossProduct.GLossProductId = LossProductDAL.Insert(lossProduct, cn, trans);
                    }
                    FormulaToCenterBaseDAL.DeleteByGFormulaId(FM.GFormulaId, cn, trans);
                    foreach (var item in FM.LstFormulaToCenterBase)
                    {
                        item.GFormulaId = FM.GFormulaId;
                        FormulaToCenterBaseDAL.Insert(item, cn, trans);
                    }
                    FormulaToWorkStationDAL.DeleteByGFormulaId(FM.GFormulaId, cn, trans);
                    foreach (var item in FM.LstFormulaToWorkStation)
                    {
                        item.GFormulaId = FM.GFormulaId;
                        FormulaToWorkStationDAL.Insert(item, cn, trans);

                    }

                    // All six child sets are replaced before this single commit, so readers never
                    // see a half-rewritten formula.
                    trans.Commit();
                    trans = null;
                    DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);
                }

            }
            catch
            {

                // Handled the same way as the Insert catch: the update's own exception is the one
                // rethrown.
                try { trans.Rollback(); } catch { }
                trans = null;
                DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);
                throw;
            }
        }

        /// <summary>
        /// Removes every child set by formula id and the formula row last, all in one transaction;
        /// a formula with no children still has its row removed.
        /// </summary>
        public void Delete(FormulaModel FM, string DatabaseName = "")
        { 
            var cn = DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.GetConnection(DatabaseName);
            var trans = cn.BeginTransaction();
            try
            {
                {
                    // ابتدا محصولات مربوط به فرمول حذف می گردند
                    IngredientsDAL.DeleteByFormulaId(FM.GFormulaId, cn, trans);

                    //محصولات زائد مربوط به فرمول حذف می گردند
                    LossProductDAL.DeleteByFormulaId(FM.GFormulaId, cn, trans);

                    // Quality controls, capsules and both link tables are also cleared before the
                    // formula row, keeping every child delete ahead of the final one.
                    QualityControlDAL.DeleteByGFormulaID(FM.GFormulaId, cn, trans);
                    CapsuleDAL.DeleteByFormulaId(FM.GFormulaId, cn, trans);
                    FormulaToCenterBaseDAL.DeleteByGFormulaId(FM.GFormulaId, cn, trans);
                    FormulaToWorkStationDAL.DeleteByGFormulaId(FM.GFormulaId, cn, trans);

                    // این قسمت در حذف باید حتما آخرین عمل باشد
                    FormulaDAL.Delete(FM.GFormulaId, cn, trans);
                    trans.Commit();
                    trans = null;
                    DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);

                }

            }
            catch
            {

                try { trans.Rollback(); } catch { }
                trans = null;
                DORSANEX.IndustrialAccDAL.DorsanexConnectionManager.CloseConnection(cn, trans);
                throw;
            }

        }

        /// <summary>
        /// Forwards GuCode and FormulaStatusCode with DatabaseName to FormulaDAL.SelectAllByStatus.
        /// </summary>
        public List<FormulaModel> SelectAllByStatus(Guid GuCode, byte FormulaStatusCode, string DbName = "",string DatabaseName="")
        {
            return FormulaDAL.SelectAllByStatus(GuCode, FormulaStatusCode, null, null, DatabaseName);
        }

    }
}
