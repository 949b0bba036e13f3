/*
 * Lets the user fill the production's workstation rows through picker dialogs and prices each row
 * as the hours between FromTime and ToTime times the chosen service's hourly rate. When the
 * production amount changes, it also rescales ingredient, waste, workstation and cost-center data
 * from a formula or an order card, and it builds the stock movements used to check inventory. The
 * grid handlers write each pick into the grid cells and, for existing records, into the bound
 * models too. btnCalcAgain_Click reads the formula and rewrites the binding sources in place.
 * FillSanadKala_Old fills LstDeleteSanadKala, which CheckMojodiKala passes to the stock check next
 * to the new movements it builds from the same binding sources.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccBLL;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using DORSANEX.IndustrialAccDAL;
using Inventory.Entity;

namespace DORSANEX.IndustrialAcc
{
    public partial class FormProduction : frmBase
    {
        #region ثبت ویرایش

        /// <summary>
        /// Chooses a branch by the DataMember of the grid's current column and opens the matching
        /// picker. sender and e are never read, which lets the F3 key handler call it with nulls.
        /// Every branch writes the pick into the grid cells first, so on the grid's new-row line
        /// the values live only in the cells until the row is added.
        /// </summary>
        private void GrdWorkStation_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            if (GrdWorkStation.CurrentColumn.DataMember == "EmpCode")
            {
                // The full name is stored as the name, a space, then the family name.
                var employee = new FormEmployee();
                if (employee.ShowDialog() == DialogResult.OK)
                {
                    GrdWorkStation.SetValue("GEmpId", employee.CurrentEmployeeModel.GempID);
                    GrdWorkStation.SetValue("EmpCode", employee.CurrentEmployeeModel.empCode);
                    GrdWorkStation.SetValue("EmpFullName", employee.CurrentEmployeeModel.empName + " " + employee.CurrentEmployeeModel.empFamily);
                    // The RowType check tells an existing record from the new-row line; only a
                    // record has its values pushed onto ProductionToWorkStationBS.Current and the
                    // grid refetched.
                    if (GrdWorkStation.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).GEmpId = employee.CurrentEmployeeModel.GempID;
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).EmpCode = employee.CurrentEmployeeModel.empCode;
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).EmpFullName = employee.CurrentEmployeeModel.empName + " " + employee.CurrentEmployeeModel.empFamily;
                        GrdWorkStation.Refetch();
                    }
                }
            }

            if (GrdWorkStation.CurrentColumn.DataMember == "WorkStationCode")
            {
                // Workstation and machine pickers open in view mode; the id, code and name come
                // from the dialog's current item once it closes with OK.
                var formWS = new FormWorkStationMain(FormMode.View);
                if (formWS.ShowDialog() == DialogResult.OK)
                {
                    GrdWorkStation.SetValue("GWorkStationId", formWS.CurrentWorkStation.GWorkStationId);
                    GrdWorkStation.SetValue("WorkStationCode", formWS.CurrentWorkStation.WorkStationCode);
                    GrdWorkStation.SetValue("WorkStationName", formWS.CurrentWorkStation.WorkStationName);
                    if (GrdWorkStation.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).GWorkStationId = formWS.CurrentWorkStation.GWorkStationId;
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).WorkStationCode = formWS.CurrentWorkStation.WorkStationCode;
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).WorkStationName = formWS.CurrentWorkStation.WorkStationName;
                        GrdWorkStation.Refetch();
                    }
                }
            }
            if (GrdWorkStation.CurrentColumn.DataMember == "MachineCode")
            {
                var formMachine = new FormMachineMain(FormMode.View);
                if (formMachine.ShowDialog() == DialogResult.OK)
                {
                    GrdWorkStation.SetValue("GMachineId", formMachine.CurrentMachine.GMachineId);
                    GrdWorkStation.SetValue("MachineCode", formMachine.CurrentMachine.MachineCode);
                    GrdWorkStation.SetValue("MachineName", formMachine.CurrentMachine.MachineName);
                    if (GrdWorkStation.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).GMachineId = formMachine.CurrentMachine.GMachineId;
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).MachineCode = formMachine.CurrentMachine.MachineCode;
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).MachineName = formMachine.CurrentMachine.MachineName;
                        GrdWorkStation.Refetch();
                    }
                }
            }
            if (GrdWorkStation.CurrentColumn.DataMember == "ServiceCode")
            {
                // The service picker also supplies vahed1, and the GServiceID set here is the key
                // the pricing step at the end looks up.
                var frmService = new BuyAndSale.FormServiceInfoMain(BuyAndSale.FormMode.View, "");
                if (frmService.ShowDialog() == DialogResult.OK)
                {
                    GrdWorkStation.SetValue("GServiceID", frmService.CurrentServiceInfo.GServiceID);
                    GrdWorkStation.SetValue("ServiceCode", frmService.CurrentServiceInfo.ServiceCode);
                    GrdWorkStation.SetValue("ServiceName", frmService.CurrentServiceInfo.ServiceName);
                    GrdWorkStation.SetValue("vahed1", frmService.CurrentServiceInfo.vahed1);
                    if (GrdWorkStation.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).GServiceID = frmService.CurrentServiceInfo.GServiceID;
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).ServiceCode = frmService.CurrentServiceInfo.ServiceCode;
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).ServiceName = frmService.CurrentServiceInfo.ServiceName;
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).vahed1 = frmService.CurrentServiceInfo.vahed1;
                        GrdWorkStation.Refetch();
                    }
                }
            }
            // All four time columns open one shared dialog that edits wFunction, SetupTime,
            // FromTime and ToTime together and writes all four back.
            if (GrdWorkStation.CurrentColumn.DataMember == "wFunction" ||
                GrdWorkStation.CurrentColumn.DataMember == "SetupTime" ||
                GrdWorkStation.CurrentColumn.DataMember == "FromTime" ||
                GrdWorkStation.CurrentColumn.DataMember == "ToTime")
            {
                // Time editing needs both a workstation and a machine chosen; a null or empty Guid
                // returns at once, which also skips the pricing step at the end of the handler.
                if (GrdWorkStation.GetValue("GWorkStationId") == null || new Guid(GrdWorkStation.GetValue("GWorkStationId").ToString()) == new Guid())
                    return;
                if (GrdWorkStation.GetValue("GMachineId") == null || new Guid(GrdWorkStation.GetValue("GMachineId").ToString()) == new Guid())
                    return;
                var workStation = new WorkStationModel();
                workStation.WorkStationCode = GrdWorkStation.GetValue("WorkStationCode").ToString();
                workStation.WorkStationName = GrdWorkStation.GetValue("WorkStationName").ToString();
                var machine = new MachineModel();
                machine.MachineCode = GrdWorkStation.GetValue("MachineCode").ToString();
                machine.MachineName = GrdWorkStation.GetValue("MachineName").ToString();
                // Defaults for cells that are still null: wFunction, FromTime and ToTime use
                // four-digit hours, then minutes and seconds, and SetupTime is four-digit minutes
                // and two-digit seconds.
                string VwFunction = "0000:00:00";
                string VSetupTime = "0000:00";
                string VFromTime = "0000:00:00";
                string VToTime = "0000:00:00";
                if (GrdWorkStation.GetValue("wFunction") != null) VwFunction = GrdWorkStation.GetValue("wFunction").ToString();
                if (GrdWorkStation.GetValue("SetupTime") != null) VSetupTime = GrdWorkStation.GetValue("SetupTime").ToString();
                if (GrdWorkStation.GetValue("FromTime") != null) VFromTime = GrdWorkStation.GetValue("FromTime").ToString();
                if (GrdWorkStation.GetValue("ToTime") != null) VToTime = GrdWorkStation.GetValue("ToTime").ToString();

                // The dialog gets the workstation and machine as code and name only, rebuilt from
                // the cells, not their ids.
                FormWorkStationTime frmWTime = new FormWorkStationTime(workStation, machine, VwFunction, VSetupTime, VFromTime, VToTime);
                if (frmWTime.ShowDialog() == DialogResult.OK)
                {
                    GrdWorkStation.SetValue("wFunction", frmWTime.wFunction);
                    GrdWorkStation.SetValue("SetupTime", frmWTime.SetupTime);
                    GrdWorkStation.SetValue("FromTime", frmWTime.FromTime);
                    GrdWorkStation.SetValue("ToTime", frmWTime.ToTime);

                    if (GrdWorkStation.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).wFunction = frmWTime.wFunction;
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).SetupTime = frmWTime.SetupTime;
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).FromTime = frmWTime.FromTime;
                        ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).ToTime = frmWTime.ToTime;
                        GrdWorkStation.Refetch();
                    }
                }
            }
            // This pricing step runs after every column button, not only the service one, so a
            // change of times or service recomputes StandardAmount. It reads FromTime and ToTime
            // with ToString, so pricing is skipped until both cells hold a value.
            if (GrdWorkStation.GetValue("GServiceID") != null && GrdWorkStation.GetValue("FromTime") != null && GrdWorkStation.GetValue("ToTime") != null)
            {
                Guid gSID = new Guid(GrdWorkStation.GetValue("GServiceID").ToString());
                // A service with no standard row ends the handler and leaves StandardAmount as it
                // was.
                ServiceStandardModel mdlSS = ServiceStandardDAL.SelectByGServiceId(gSID);
                if (mdlSS == null)
                    return;
                // For example, FromTime "08:30:00", ToTime "10:00:00" and AmountPerHour 200 give
                // 1.5 hours and a StandardAmount of 300.
                decimal FinalAmount = GetHours((GrdWorkStation.GetValue("FromTime").ToString()), (GrdWorkStation.GetValue("ToTime").ToString())) * mdlSS.AmountPerHour;
                GrdWorkStation.SetValue("StandardAmount", FinalAmount);
                if (GrdWorkStation.CurrentRow.RowType == RowType.Record)
                    ((ProductionToWorkStationModel)ProductionToWorkStationBS.Current).StandardAmount = FinalAmount;
            }
        }

        /// <summary>
        /// Turns both strings into seconds and returns their difference in hours. It reads
        /// two-digit hour, minute and second fields at offsets 0, 3 and 6. A ToTime earlier than
        /// FromTime gives a negative result. Only the hh:mm:ss layout parses; anything else, the
        /// 0000:00:00 default included, throws inside the try and returns zero.
        /// </summary>
        decimal GetHours(string FromTime, string ToTime)
        {
            decimal value = decimal.Zero;
            try
            {
                decimal FromSecond = ((decimal.Parse(FromTime.Substring(0, 2))) * 3600) + ((decimal.Parse(FromTime.Substring(3, 2))) * 60) + decimal.Parse(FromTime.Substring(6, 2));
                decimal ToSecond = ((decimal.Parse(ToTime.Substring(0, 2))) * 3600) + ((decimal.Parse(ToTime.Substring(3, 2))) * 60) + decimal.Parse(ToTime.Substring(6, 2));
                value = (ToSecond - FromSecond) / 3600;
            }
            catch
            {
            }
            return value;
        }

        #endregion

        /// <summary>
        /// Cancels adding a new grid row when ProductionToWorkStation_DataValid fails, so the row
        /// stays in the new-row line.
        /// </summary>
        private void GrdWorkStation_AddingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!ProductionToWorkStation_DataValid())
                e.Cancel = true;
        }

        /// <summary>
        /// Returns false when the workstation, service or machine id is the empty Guid. Otherwise
        /// it fills every null time cell with the same zero defaults the column button uses, so
        /// each added row carries all four times.
        /// </summary>
        private bool ProductionToWorkStation_DataValid()
        {
            if (new Guid(GrdWorkStation.GetValue("GWorkStationId").ToString()) == new Guid())
                return false;
            if (new Guid(GrdWorkStation.GetValue("GServiceId").ToString()) == new Guid())
                return false;
            if (new Guid(GrdWorkStation.GetValue("GMachineId").ToString()) == new Guid())
                return false;
            if (GrdWorkStation.GetValue("WFunction") == null)
                GrdWorkStation.SetValue("WFunction", "0000:00:00");
            if (GrdWorkStation.GetValue("SetupTime") == null)
                GrdWorkStation.SetValue("SetupTime", "0000:00");
            if (GrdWorkStation.GetValue("FromTime") == null)
                GrdWorkStation.SetValue("FromTime", "0000:00:00");
            if (GrdWorkStation.GetValue("ToTime") == null)
                GrdWorkStation.SetValue("ToTime", "0000:00:00");
            return true;
        }

        /// <summary>
        /// Cancels the delete on any answer other than Yes.
        /// </summary>
        private void GrdWorkStation_DeletingRecord(object sender, RowActionCancelEventArgs e)
        {
            if (FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                e.Cancel = true;
        }

        /// <summary>
        /// Refetch after deletes, adds and updates redraws the grid from ProductionToWorkStationBS.
        /// </summary>
        private void GrdWorkStation_RecordsDeleted(object sender, EventArgs e)
        {
            GrdWorkStation.Refetch();
        }

        /// <summary>
        /// F3 works like pressing the current column's button by calling the handler directly with
        /// null arguments.
        /// </summary>
        private void GrdWorkStation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                GrdWorkStation_ColumnButtonClick(null, null);
            }
        }

        private void GrdWorkStation_UpdatingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void GrdWorkStation_RecordAdded(object sender, EventArgs e)
        {
            GrdWorkStation.Refetch();
        }

        private void GrdWorkStation_RecordUpdated(object sender, EventArgs e)
        {
            GrdWorkStation.Refetch();
        }

        /// <summary>
        /// Rebuilds the detail grids from the chosen formula scaled to txtAmount. Then, when an
        /// order card is set, it rebuilds the cost-center rows from that card, and last it calls
        /// CalcStandardByScale. The order-card branch clears ProductionToCenterBaseBS, so when both
        /// branches run its rows replace the ones the formula branch adjusted.
        /// </summary>
        private void btnCalcAgain_Click(object sender, EventArgs e)
        {
            if (new Guid(txtFormulaCode.Tag.ToString()) != Guid.Empty)
            {
                Guid gformula = new Guid(txtFormulaCode.Tag.ToString());
                var formula = FormulaDAL.Select(gformula);
                decimal pAmount = decimal.Parse(txtAmount.Text);
                // The scale factor is the requested amount over the formula's batch amount, with a
                // zero batch treated as 1: a formula for 50 units and a txtAmount of 200 give a
                // factor of 4.
                decimal newAmount = pAmount / (formula.Amount == 0 ? 1 : formula.Amount);
                // Ingredients are rebuilt from scratch, so manual edits in that grid are lost.
                // Each formula line's amount times the factor goes into both Amount and Charge1,
                // so 2.5 per batch becomes 10.
                ProductionIngredientsBS.Clear();
                IngredientsBLL ii = new IngredientsBLL();
                List<IngredientsModel> LstIngredients = ii.SelectAllByFormulaId(gformula);
                foreach (IngredientsModel item in LstIngredients)
                {
                    ProductionIngredientsModel pi = new ProductionIngredientsModel();                    
                    pi.Amount = item.Amount * newAmount;
                    pi.Charge1 = item.Amount * newAmount;
                    pi.GInvID = item.GInvID;
                    pi.InvName = item.InvName;
                    pi.GKalaId = item.GKalaId;
                    pi.KalaName = item.KalaName;
                    pi.Scale = item.Scale;
                    pi.Effective = item.Effective;
                    pi.KalaNo = item.KalaNo;
                    pi.KalaUnitName = item.KalaUnitName;
                    pi.UsingUnit = item.UsingUnit;
                    pi.GProductionId = m_ProductionId;
                    pi.SefareshNo = item.SefareshNo;
                    pi.RadyabiNo = item.RadyabiNo;
                    ProductionIngredientsBS.Add(pi);
                }
                GrdProductionIngredients.Refetch();
                // Waste lines are rebuilt the same way, with Amount and Cost both scaled by the
                // factor and each line tied to m_ProductionId.
                ProductionLossProductBS.Clear();
                LossProductBLL lp = new LossProductBLL();
                List<LossProductModel> lstLossProduct = lp.SelectAllByFormulaId(gformula);
                foreach (LossProductModel item in lstLossProduct)
                {
                    ProductionLossProductModel mlp = new ProductionLossProductModel();                    
                    mlp.Amount = item.Amount * newAmount;
                    mlp.Cost = item.Cost * newAmount;
                    mlp.GInvID = item.GInvID;
                    mlp.InvName = item.InvName;
                    mlp.GKalaId = item.GKalaId;
                    mlp.KalaName = item.KalaName;
                    mlp.KalaNo = item.KalaNo;
                    mlp.Scale = item.Scale;
                    mlp.Effective = item.Effective;
                    mlp.KalaUnitName = item.KalaUnitName;
                    mlp.GProductionId = m_ProductionId;
                    ProductionLossProductBS.Add(mlp);
                }
                grdProductionLossProduct.Refetch();

                #region CostingFormula
                // Workstation rows are not rebuilt. Each existing row whose GWorkStationId matches
                // a formula line has its wFunction and SetupTime replaced by the formula's times
                // multiplied by the factor. Rows with no matching line keep their times, and when
                // two formula lines share a workstation the later one wins.
                List<FormulaToWorkStationModel> lstFW = FormulaToWorkStationDAL.SelectAllByFormulaId(gformula);
                foreach (FormulaToWorkStationModel item in lstFW)
                {
                    foreach (ProductionToWorkStationModel itemPTWS in ProductionToWorkStationBS)
                    {
                        if (itemPTWS.GWorkStationId != item.GWorkStationId)
                            continue;
                        // wFunction is read as four-digit hours, minutes and seconds at offsets 0,
                        // 5 and 8: "0001:30:00" is 5400 seconds, and with a factor of 4 that is
                        // 21600, written back as "0006:00:00".
                        decimal wFunctionSecond = decimal.Parse(item.wFunction.Substring(8, 2)) + decimal.Parse(item.wFunction.Substring(5, 2)) * 60 + decimal.Parse(item.wFunction.Substring(0, 4)) * 3600;
                        decimal wFunctionSecondTotal = wFunctionSecond * newAmount;
                        decimal FB_ = wFunctionSecondTotal % 3600;
                        // SetupTime is read as four-digit minutes and two-digit seconds: "0002:30"
                        // is 150 seconds, times 4 is 600, written back as "0010:00".
                        decimal SetupSecond = decimal.Parse(item.SetupTime.Substring(5, 2)) + decimal.Parse(item.SetupTime.Substring(0, 4)) * 60;
                        decimal SetupSecondTotal = SetupSecond * newAmount;
                        // Fractions of a second are truncated. PadLeft only pads, so an hour count
                        // longer than four digits is written in full.
                        itemPTWS.wFunction = (Math.Truncate(wFunctionSecondTotal / 3600)).ToString().PadLeft(4, '0') + ":" + Math.Truncate(FB_ / 60).ToString().PadLeft(2, '0') + ":" + Math.Truncate(FB_ % 60).ToString().PadLeft(2, '0');
                        itemPTWS.SetupTime = (Math.Truncate(SetupSecondTotal / 60)).ToString().PadLeft(4, '0') + ":" + Math.Truncate(SetupSecondTotal % 60).ToString().PadLeft(2, '0');
                    }
                }
                GrdWorkStation.Refetch();
                #endregion
                #region CostingNodeGheteAmaliat
                // Cost-center rows are handled the same way, matched on GCbId, with
                // MachineFunction and PersonelFunction both scaled. Input hours are read as four
                // digits but output hours are padded to six: "0000:45:00" times 4 becomes
                // "000003:00:00".
                List<FormulaToCenterBaseModel> lstFC = FormulaToCenterBaseDAL.SelectAllByFormulaId(gformula);
                foreach (FormulaToCenterBaseModel item in lstFC)
                {
                    foreach (ProductionToCenterBaseModel itemPTBS in ProductionToCenterBaseBS)
                    {
                        if (itemPTBS.GCbId != item.GCbId)
                            continue;
                        decimal msecond = decimal.Parse(item.MachineFunction.Substring(8, 2)) + decimal.Parse(item.MachineFunction.Substring(5, 2)) * 60 + decimal.Parse(item.MachineFunction.Substring(0, 4)) * 3600;
                        decimal msecondTotal = msecond * newAmount;
                        decimal mhr = Math.Truncate(msecondTotal / 3600);
                        decimal m_1mod = msecondTotal % 3600;
                        decimal mmin = Math.Truncate(m_1mod / 60);
                        decimal msec = Math.Truncate(msecondTotal % 60);
                        itemPTBS.MachineFunction = mhr.ToString().PadLeft(6, '0') + ":" + mmin.ToString().PadLeft(2, '0') + ":" + msec.ToString().PadLeft(2, '0');
                        msecond = decimal.Parse(item.PersonelFunction.Substring(8, 2)) + decimal.Parse(item.PersonelFunction.Substring(5, 2)) * 60 + decimal.Parse(item.PersonelFunction.Substring(0, 4)) * 3600;
                        msecondTotal = msecond * newAmount;
                        decimal phr = Math.Truncate(msecondTotal / 3600);
                        m_1mod = msecondTotal % 3600;
                        decimal pmin = Math.Truncate(m_1mod / 60);
                        decimal psec = Math.Truncate(m_1mod % 60);
                        itemPTBS.PersonelFunction = phr.ToString().PadLeft(6, '0') + ":" + pmin.ToString().PadLeft(2, '0') + ":" + psec.ToString().PadLeft(2, '0');
                    }
                }
                GrdProductionToCenterBase.Refetch();

                #endregion
            }

            // This branch needs a kala tag; without one the method returns here and
            // CalcStandardByScale never runs.
            if (txtKartSefareshNo.Text != string.Empty)
            {
                if (txtKalaNo.Tag == null)
                    return;
                ProductionToCenterBaseBS.Clear();
                Guid gKartSefaresh = new Guid(txtKartSefareshNo.Tag.ToString());
                Guid gKala = new Guid(txtKalaNo.Tag.ToString());
                decimal TedadTolid = decimal.Parse((txtAmount.Value).ToString());
                List<KartSefareshToCenterBaseModel> lstKartSefardeshCenterBase = KartSefareshToCenterBaseDAL.SelectByKala_GheteId(gKartSefaresh, gKala);
                foreach (KartSefareshToCenterBaseModel item in lstKartSefardeshCenterBase)
                {
                    ProductionToCenterBaseModel EntityPTCB = new ProductionToCenterBaseModel();
                    EntityPTCB.CbCode = item.CbCode;
                    EntityPTCB.CbName = item.CbName;
                    EntityPTCB.GCbId = item.GCbId;
                    // Each card line's machine and personnel seconds are scaled by production
                    // quantity over the line's ServiceQuantity and cut to whole seconds. Quantity
                    // 10, MFSecound 720 and ServiceQuantity 2 give 3600 seconds, written as
                    // "000001:00:00".
                    int iMF = (int)(TedadTolid * item.MFSecound / item.ServiceQuantity);
                    int ihr = iMF / 3600;
                    int imin = (iMF - ihr * 3600) / 60;
                    int isec = (iMF - ihr * 3600 - imin * 60);
                    EntityPTCB.MachineFunction = ihr.ToString().PadLeft(6, '0') + ":" + imin.ToString().PadLeft(2, '0') + ":" + isec.ToString().PadLeft(2, '0');
                    int iPF = (int)(TedadTolid * item.PFSecound / item.ServiceQuantity);
                    ihr = iPF / 3600;
                    imin = (iPF - ihr * 3600) / 60;
                    isec = (iPF - ihr * 3600 - imin * 60);
                    EntityPTCB.PersonelFunction = ihr.ToString().PadLeft(6, '0') + ":" + imin.ToString().PadLeft(2, '0') + ":" + isec.ToString().PadLeft(2, '0');
                    ProductionToCenterBaseBS.Add(EntityPTCB);
                }
            }
            CalcStandardByScale();
        }


        /// <summary>
        /// Leaving the amount box reruns the full recalculation with the new amount, then the
        /// real-amount handler; validation is never cancelled here.
        /// </summary>
        private void txtAmount_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            btnCalcAgain_Click(null, null);
            txtRealAmount_TextChanged(null, null);
        }

        /// <summary>
        /// Builds the stock movements this production would post and checks them against stock, net
        /// of the movements in LstDeleteSanadKala being replaced. Products and waste are inbound
        /// (Varede) and ingredients are outbound (Sadere), all under operation kind Tolid. A hard
        /// shortage blocks the save; items that would only turn negative are warned about, and the
        /// save still goes ahead.
        /// </summary>
        private bool CheckMojodiKala(int kind)
        {
            // The list is filled from the kardex, ingredient and waste binding sources in that
            // order, unless QC mode replaces it below.
            List<SanadKalaEntity> LstForCheck = new List<SanadKalaEntity>();


            // Each kardex row becomes an inbound of the form's main product into the form's
            // inventory. It takes its order and tracking numbers from the row and its amount as
            // Varede.
            foreach (ProductionKardexModel item in ProductionKardexBS)
            {
                SanadKalaEntity en = new SanadKalaEntity();
                en.FinancialYear = CGolobalValue.year;
                en.GKalaID = new Guid(txtKalaNo.Tag.ToString());
                en.SefareshNo = item.SefareshNo;
                en.RadyabiNo = item.RadyabiNo;
                en.GInvID = new Guid(txtInv.Tag.ToString());
                en.GOperID = m_ProductionId;
                en.OperKind = (byte)enumOperKind.Tolid;
                en.OperDate = txtDate.Text;
                en.Varede = item.Amount;
                LstForCheck.Add(en);
            }


            // Ingredients are outbound, with Varede set to zero.
            foreach (ProductionIngredientsModel item in this.ProductionIngredientsBS)
            {
                SanadKalaEntity en = new SanadKalaEntity();
                en.FinancialYear = CGolobalValue.year;
                en.GKalaID = item.GKalaId;
                en.GInvID = item.GInvID;
                en.GOperID = m_ProductionId;
                en.OperKind = (byte)enumOperKind.Tolid;
                en.OperDate = txtDate.Text;
                en.RadyabiNo = item.RadyabiNo;
                en.SefareshNo = item.SefareshNo;
                en.Sadere = item.Amount;
                en.Varede = decimal.Zero;
                LstForCheck.Add(en);
            }


            // Waste lines are inbound like the product, with Sadere set to zero.
            foreach (ProductionLossProductModel item in this.ProductionLossProductBS)
            {
                SanadKalaEntity en = new SanadKalaEntity();
                en.FinancialYear = CGolobalValue.year;
                en.GKalaID = item.GKalaId;
                en.GInvID = item.GInvID;
                en.GOperID = m_ProductionId;
                en.OperKind = (byte)enumOperKind.Tolid;
                en.OperDate = txtDate.Text;
                en.RadyabiNo = item.RadyabiNo;
                en.SefareshNo = item.SefareshNo;
                en.Sadere = decimal.Zero;
                en.Varede = item.Amount;
                LstForCheck.Add(en);
            }
            // In QC mode the list built above is thrown away and replaced by one inbound of
            // txtLossAmount for the loss kala. That entry has operation kind 136 and takes its
            // operation id from txtLossKalaName's Tag instead of m_ProductionId.
            if (ForQC)
            {
                LstForCheck = new List<SanadKalaEntity>();
                SanadKalaEntity en = new SanadKalaEntity();
                en.FinancialYear = CGolobalValue.year;
                en.GKalaID = new Guid(txtLossKalaNo.Tag.ToString());
                en.GInvID = new Guid(txtInv.Tag.ToString());
                en.GOperID = new Guid(txtLossKalaName.Tag.ToString());
                en.OperKind = 136;
                en.OperDate = txtDate.Text;
                en.RadyabiNo = txtRadyabiNo.Text;
                en.SefareshNo = txtSefareshNo.Text;
                en.Varede = decimal.Zero;
                en.Varede = decimal.Parse(txtLossAmount.Text);
                LstForCheck.Add(en);
            }

            Inventory.Business.Kala BLL = new Inventory.Business.Kala();
            List<DORSANEX.CommonLibrary.ErrorEntity> LstErr = new List<DORSANEX.CommonLibrary.ErrorEntity>();
            // The check gets the old movements and the new ones, Tolid as the operation kind and
            // the caller's kind. Its return value holds the hard shortages, and LstErr is filled
            // by reference with the items that would only go negative.
            List<DORSANEX.CommonLibrary.ErrorEntity> LstNegativeMojoodi = BLL.CheckVirtualMojoodi(this.LstDeleteSanadKala, LstForCheck, CGolobalValue.year, m_ProductionId, (int)enumOperKind.Tolid, kind, ref LstErr, "");
            if (LstNegativeMojoodi.Count > 0)
            {
                DORSANEX.CommonLibrary.FMessageBox.Show("موجودی کالاهای ذیل برای انجام این عملیات کافی نمیباشد", "کمبود موجودی کالا", MessageBoxIcon.Hand, LstNegativeMojoodi, true);
                return false;
            }
            else
            {
                // With no hard shortage, any entries in LstErr are only shown as a warning and the
                // method returns true.
                if (LstErr.Count > 0)
                    DORSANEX.CommonLibrary.FMessageBox.Show("موجودی کالاهای ذیل بعد از انجام این عملیات منفی میشود", "کمبود موجودی کالا", MessageBoxIcon.Warning, LstErr, true);
                return true;
            }
        }


        /// <summary>
        /// Fills LstDeleteSanadKala, the movements CheckMojodiKala nets out, from whatever the form
        /// and binding sources hold when it is called. Calling it after the grids change records
        /// the changed amounts. In insert mode no main-product inbound is added, but the ingredient
        /// and waste lines still are.
        /// </summary>
        void FillSanadKala_Old()
        {
            this.LstDeleteSanadKala = new List<SanadKalaEntity>();


            SanadKalaEntity en = new SanadKalaEntity();
            // The main product's inbound here uses txtRealAmount, while CheckMojodiKala builds the
            // product lines from the kardex rows.
            if (FMode != FormMode.Insert)
            {
                en.FinancialYear = CGolobalValue.year;
                en.GKalaID = new Guid(this.txtKalaNo.Tag.ToString());
                en.GInvID = new Guid(txtInv.Tag.ToString());
                en.GOperID = m_ProductionId;
                en.OperKind = (byte)enumOperKind.Tolid;
                en.OperDate = txtDate.Text;
                en.RadyabiNo = txtRadyabiNo.Text;
                en.SefareshNo = txtSefareshNo.Text;
                en.Varede = decimal.Parse(txtRealAmount.Value.ToString());
                this.LstDeleteSanadKala.Add(en);
            }


            foreach (ProductionIngredientsModel item in this.ProductionIngredientsBS)
            {
                en = new SanadKalaEntity();
                en.FinancialYear = CGolobalValue.year;
                en.GKalaID = item.GKalaId;
                en.GInvID = item.GInvID;
                en.GOperID = m_ProductionId;
                en.OperKind = (byte)enumOperKind.Tolid;
                en.OperDate = txtDate.Text;
                en.RadyabiNo = item.RadyabiNo;
                en.SefareshNo = item.SefareshNo;
                en.Sadere = item.Amount;
                en.Varede = decimal.Zero;
                this.LstDeleteSanadKala.Add(en);
            }


            foreach (ProductionLossProductModel item in this.ProductionLossProductBS)
            {
                en = new SanadKalaEntity();
                en.FinancialYear = CGolobalValue.year;
                en.GKalaID = item.GKalaId;
                en.GInvID = item.GInvID;
                en.GOperID = m_ProductionId;
                en.OperKind = (byte)enumOperKind.Tolid;
                en.OperDate = txtDate.Text;
                en.RadyabiNo = item.RadyabiNo;
                en.SefareshNo = item.SefareshNo;
                en.Sadere = decimal.Zero;
                en.Varede = item.Amount;
                this.LstDeleteSanadKala.Add(en);
            }
            // QC mode adds an outbound of the loss amount against the main product under kind Tolid,
            // not kind 136.
            if (ForQC && FMode != FormMode.Insert)
            {
                en = new SanadKalaEntity();
                en.FinancialYear = CGolobalValue.year;
                en.GKalaID = new Guid(this.txtKalaNo.Tag.ToString());
                en.GInvID = new Guid(txtInv.Tag.ToString());
                en.GOperID = m_ProductionId;
                en.OperKind = (byte)enumOperKind.Tolid;
                en.OperDate = txtDate.Text;
                en.RadyabiNo = txtRadyabiNo.Text;
                en.SefareshNo = txtSefareshNo.Text;
                en.Sadere = decimal.Parse(txtLossAmount.Text);
                this.LstDeleteSanadKala.Add(en);
            }
        }
    }
}
