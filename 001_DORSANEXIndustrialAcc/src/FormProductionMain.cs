/*
 * Lists this year's production records in a master grid and, each time the selected record
 * changes, loads its ingredient rows and loss rows into two detail grids. The constructor's flags
 * choose which list is loaded and, in the Load handler, which caption, access tag, columns and
 * toolbar buttons apply. Add, edit, delete and view open FormProduction in the matching mode and
 * copy its result back into ProductionBS, while confirm and undo switch StatusCode between 1 and
 * 2, and that value decides whether editing, deleting and serial entry are allowed. Other handlers
 * print the current or checked rows, export to Excel, open attachments or the linked voucher,
 * record serials, and re-run FormProduction in AutoEdit mode over every grid row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.FastReports;
using BuyAndSale.Entity;
using BuyAndSale.Data;
using Inventory.Business;
using Inventory.Entity;
using Inventory.Data;
using JalnovoAccWin;
using JalnovoAccModel;
using System.Reflection;
using Janus.Windows.GridEX;
using InventoryWin;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>
    /// این فرم جهت ثبت گزارش تولید استفاده می شود.
    /// </summary>
    public partial class FormProductionMain : DORSANEX.IndustrialAcc.frmBase
    {
        /// <summary>
        /// برای مشخص شدن اینکه گزارش تولید برای کدام یک از پیمانکاران می باشد - این متغییرها پر می شوند
        /// </summary>
        private bool HavePaymankar, ForQC, ForCenterBase;

        #region Properties And Const
        /// <summary>
        /// تولید جاری انتخاب شده
        /// </summary>
        public ProductionModel CurrentProductionModel { get; set; }
        /// <summary>
        /// Holds the FormProduction currently open in AutoEdit mode during the bulk recalculation
        /// loops, and is set back to null after each row. It is static, so all instances of this
        /// form share it.
        /// </summary>
        private static DORSANEX.IndustrialAcc.FormProduction frmAuto = null;
        #endregion Properties And Const

        #region Constructors
        /// <summary>
        /// سازنده فرم 
        /// </summary>
        public FormProductionMain(SoftwareType softwareType, Boolean _HavePaymankar, Boolean _ForQC, Boolean _ForCenterBase)
        {
            // Must run first because ProductionBS and the detail binding sources used below are
            // created inside InitializeComponent.
            InitializeComponent();
            m_SoftwareType = softwareType;
            HavePaymankar = _HavePaymankar;
            ForQC = _ForQC;
            ForCenterBase = _ForCenterBase;

            // Loads the master list before the PositionChanged handler is attached, so the binding
            // that happens while filling the list does not trigger a detail load on its own.
            btnVakeshi_Click(null, null);
            ProductionBS.PositionChanged += new EventHandler(ProductionBS_PositionChanged);
            // Called once by hand so the detail grids show the rows of whichever record is current
            // after the first load; later moves are handled by the event.
            ProductionBS_PositionChanged(null, null);
        }
        private void ProductionBS_PositionChanged(object sender, EventArgs e)
        {
            // Both detail sources are cleared before the empty check, so an empty master list
            // leaves both detail grids empty instead of showing the previous record's rows.
            ProductionIngredientsBS.Clear();
            ProductionLossProductBS.Clear();
            if (ProductionBS.Count == 0) return;
            ProductionModel Production = (ProductionModel)ProductionBS.Current;
            //اجزا و مواد تشيل دهنده
            ProductionIngredientsBLL blProductionIngredients = new ProductionIngredientsBLL();
            // The detail rows are fetched again from the business layer on every position change,
            // keyed by the selected record's GProductionId; nothing is cached between selections.
            ProductionIngredientsBS.DataSource = blProductionIngredients.SelectAllByProductionId(Production.GProductionId, "");
            //لیست کالاهای ضایعاتی
            ProductionLossProductBLL blProductionLossProduct = new ProductionLossProductBLL();
            ProductionLossProductBS.DataSource = blProductionLossProduct.SelectAllByProductionId(Production.GProductionId, "");
        }
        #endregion Constructors

        #region Event Handlers
        /// <summary>
        /// The access check runs before anything else, so a user without Add rights gets no dialog
        /// at all.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Add))
                return;
            // Here the year status is read with an empty date argument, because there is no record
            // yet. When it returns "3" the handler stops without a message.
            if (JalnovoAccWin.CGolobalValue.GetYearStatus("", true, "") == "3") return;
            // A fresh ProductionModel is handed to the dialog. Only a DialogResult of OK adds the
            // dialog's CurrentProduction to the list, and Refetch redraws the grid with the new
            // row.
            FormProduction frm = new FormProduction(FormMode.Insert, new ProductionModel(), m_SoftwareType, HavePaymankar, ForQC, ForCenterBase, 1);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                ProductionBS.Add(frm.CurrentProduction);
                GrdProduction.Refetch();
            }
        }
        /// <summary>
        /// Editing is refused when the list is empty, when the record's year status is "3", or when
        /// StatusCode is above 1 (confirmed), in which case an error box is shown instead of the
        /// dialog.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit))
                return;
            if (ProductionBS.Count == 0)
                return;
            ProductionModel Production = (ProductionModel)ProductionBS.Current;
            if (JalnovoAccWin.CGolobalValue.GetYearStatus(Production.ShamsiProductionDate, true, "") == "3") return;
            if (Production.StatusCode > 1)
            {
                FMessageBox.Show("تولید انتخاب شده تائید شده و قابل ویرایش نمی باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // On OK, the fields are copied one by one from the dialog's CurrentProduction onto
                // the object already in ProductionBS. This keeps the same instance and position in
                // the list, so a field added to ProductionModel is not shown after editing unless
                // it is also added to this list.
                FormProduction frm = new FormProduction(FormMode.Update, Production, m_SoftwareType, HavePaymankar, ForQC, ForCenterBase, 1);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    ((ProductionModel)ProductionBS.Current).Amount = frm.CurrentProduction.Amount;
                    ((ProductionModel)ProductionBS.Current).ProductionNo = frm.CurrentProduction.ProductionNo;
                    ((ProductionModel)ProductionBS.Current).GProductionId = frm.CurrentProduction.GProductionId;
                    ((ProductionModel)ProductionBS.Current).GFormulaId = frm.CurrentProduction.GFormulaId;
                    ((ProductionModel)ProductionBS.Current).FormulaCode = frm.CurrentProduction.FormulaCode;
                    ((ProductionModel)ProductionBS.Current).FormulaName = frm.CurrentProduction.FormulaName;
                    ((ProductionModel)ProductionBS.Current).GInvID = frm.CurrentProduction.GInvID;
                    ((ProductionModel)ProductionBS.Current).InvName = frm.CurrentProduction.InvName;
                    ((ProductionModel)ProductionBS.Current).ProductCode = frm.CurrentProduction.ProductCode;
                    ((ProductionModel)ProductionBS.Current).GProductId = frm.CurrentProduction.GProductId;
                    ((ProductionModel)ProductionBS.Current).ProductName = frm.CurrentProduction.ProductName;
                    ((ProductionModel)ProductionBS.Current).ProductUnit = frm.CurrentProduction.ProductUnit;
                    ((ProductionModel)ProductionBS.Current).EndTime = frm.CurrentProduction.EndTime;
                    ((ProductionModel)ProductionBS.Current).StartTime = frm.CurrentProduction.StartTime;
                    ((ProductionModel)ProductionBS.Current).Atf = frm.CurrentProduction.Atf;
                    ((ProductionModel)ProductionBS.Current).ProductionDate = frm.CurrentProduction.ProductionDate;
                    ((ProductionModel)ProductionBS.Current).ShamsiProductionDate = frm.CurrentProduction.ShamsiProductionDate;
                    ((ProductionModel)ProductionBS.Current).GWorkShiftId = frm.CurrentProduction.GWorkShiftId;
                    ((ProductionModel)ProductionBS.Current).WorkShiftTitle = frm.CurrentProduction.WorkShiftTitle;
                    ((ProductionModel)ProductionBS.Current).StatusCode = frm.CurrentProduction.StatusCode;
                    ((ProductionModel)ProductionBS.Current).StatusName = frm.CurrentProduction.StatusName;
                    ((ProductionModel)ProductionBS.Current).LastProductCode = frm.CurrentProduction.LastProductCode;
                    ((ProductionModel)ProductionBS.Current).LastProductFaniNo = frm.CurrentProduction.LastProductFaniNo;
                    ((ProductionModel)ProductionBS.Current).LastProductName = frm.CurrentProduction.LastProductName;
                    ((ProductionModel)ProductionBS.Current).LastProductVahed = frm.CurrentProduction.LastProductVahed;
                    ((ProductionModel)ProductionBS.Current).GSanadID = frm.CurrentProduction.GSanadID;
                    ((ProductionModel)ProductionBS.Current).LastUpdatedDate = frm.CurrentProduction.LastUpdatedDate;
                    ((ProductionModel)ProductionBS.Current).LastUpdatedByName = frm.CurrentProduction.LastUpdatedByName;

                    // The model objects are changed directly, so Refetch is needed for the grid to
                    // show the new values.
                    GrdProduction.Refetch();
                }
            }
        }
        /// <summary>
        /// Uses the same gates as editing: access, a non-empty list, year status, and StatusCode
        /// not above 1.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Delete))
                return;
            if (ProductionBS.Count == 0)
                return;
            ProductionModel Production = (ProductionModel)ProductionBS.Current;
            if (JalnovoAccWin.CGolobalValue.GetYearStatus(Production.ShamsiProductionDate, true, "") == "3") return;
            if (Production.StatusCode > 1)
            {
                FMessageBox.Show("تولید انتخاب شده تائید شده و قابل حذف نمی باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Before the delete dialog opens, CheckMojodiKala checks the stock effect of
                // removing this record. A false result stops the delete after its own error
                // message.
                if (!CheckMojodiKala(0, Production)) return;
                FormProduction frm = new FormProduction(FormMode.Delete, Production, m_SoftwareType, HavePaymankar, ForQC, ForCenterBase, 1);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The row leaves the list only when the delete dialog returns OK, so
                    // cancelling keeps the grid unchanged.
                    ProductionBS.RemoveCurrent();
                    GrdProduction.Refetch();
                }
            }
        }
        /// <summary>
        /// Stores the current record in CurrentProductionModel and ends the form with OK, so a
        /// caller showing this form as a dialog can read the chosen record. The button is hidden in
        /// the designer, but F5 still reaches this handler.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (ProductionBS.Count == 0)
                return;
            CurrentProductionModel = (ProductionModel)ProductionBS.Current;
            DialogResult = DialogResult.OK;
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Maps function keys to the toolbar handlers by calling them directly with null sender and
        /// args. Calling a handler directly runs it even when its button is hidden, so the access
        /// and state checks inside each handler are what still apply. F7 always prints with the
        /// first report, and F9 does nothing.
        /// </summary>
        private void FormProductionMain_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    btnCancel_Click(null,null);
                    break;
                case Keys.F5:
                    btnSelect_Click(null, null);
                    break;
                case Keys.F4:
                    btnAdd_Click(null, null);
                    break;
                case Keys.F6:
                    btnEdit_Click(null, null);
                    break;
                case Keys.F8:
                    btnDelete_Click(null, null);
                    break;
                case Keys.F7:
                    btnPrint1_Click(null,null);
                    break;
                case Keys.F10:
                    btnShow_Click(null, null);
                    break;
                case Keys.F9:
                    break;
            }
        }
        /// <summary>
        /// Reloads the whole master list for the current year and user code, filtered by
        /// HavePaymankar. Replacing the DataSource resets the position, which raises
        /// PositionChanged and reloads the detail grids.
        /// </summary>
        private void btnVakeshi_Click(object sender, EventArgs e)
        {
            ProductionBLL bllProduction = new ProductionBLL();
            ProductionBS.DataSource = bllProduction.SelectAll(HavePaymankar, CGolobalValue.year, CGolobalValue.GUCode, "");
            GrdProduction.Refetch();
        }
        private void FormProductionMain_Load(object sender, EventArgs e)
        {
            // Each grid goes through AHelper.FarsiBuilt before the columns below are looked up by
            // name.
            AHelper.FarsiBuilt(GrdProduction);
            AHelper.FarsiBuilt(grdProductionIngredients);
            AHelper.FarsiBuilt(grdProductionLossProduct);

            // Only in the HavePaymankar mode are the voucher button, its separator and the CustNo
            // and CustName columns made visible.
            if (HavePaymankar)
            {
                this.Text = "ثبت تولید روزانه پیمانکار";
                btnShowSanad.Visible = true;
                toolStripSeparator5.Visible = true;
                GrdProduction.RootTable.Columns["CustNo"].Visible = true;
                GrdProduction.RootTable.Columns["CustName"].Visible = true;
            }
            else
                this.Text = "ثبت تولید روزانه داخلی";

            // ForQC and ForCenterBase both hide add, delete, auto edit and the operation menu,
            // leaving edit as the main action with a new caption. If both flags are true, the
            // ForCenterBase block runs second, so its caption and Tag win.
            if (ForQC)
            {
                this.Text = "ثبت کنترل کیفی";
                this.Tag = "0624";
                btnAdd.Visible = false;
                btnDelete.Visible = false;
                btnAutoSave.Visible = false;
                btnOperation.Visible = false;
                toolStripSeparator1.Visible = false;
                toolStripSeparator3.Visible = false;
                toolStripSeparator4.Visible = false;
                toolStripSeparator6.Visible = false;
                btnEdit.Text = "ویرایش / ثبت کنترل کیفی";
            }

            if (ForCenterBase)
            {
                this.Text = "ثبت مراکز و کارکرد و ایستگاههای کاری";
                this.Tag = "0843";
                btnAdd.Visible = false;
                btnDelete.Visible = false;
                btnAutoSave.Visible = false;
                btnOperation.Visible = false;
                toolStripSeparator1.Visible = false;
                toolStripSeparator3.Visible = false;
                toolStripSeparator4.Visible = false;
                toolStripSeparator6.Visible = false;
                btnEdit.Text = "ویرایش / ثبت مراکز و کارکرد و ایستگاههای کاری";
            }



            // The Tag set by the mode blocks above decides which access rights are loaded, so this
            // call has to come after them; moving it earlier would load the rights for the
            // designer Tag.
            BtnAccess = CGolobalValue.SetUserAccess(this.Tag.ToString());

            // Decimal places for quantity columns come from the SaleFactor configuration. For
            // example, a Vahed1Decimal of 2 gives the format "N2", which shows 1234.5 as 1,234.50.
            // When no configuration is found, the formats set in the designer stay in place.
            ConfigEntity config = SaleConfigDAL.Select("SaleFactor", CGolobalValue.GUCode, null, null, "");
            if (config != null)
            {
                GrdProduction.RootTable.Columns["Amount"].FormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProduction.RootTable.Columns["Amount"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProduction.RootTable.Columns["RealAmount"].FormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProduction.RootTable.Columns["RealAmount"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProduction.RootTable.Columns["DiffAmount"].FormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProduction.RootTable.Columns["DiffAmount"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();

                grdProductionIngredients.RootTable.Columns["Charge1"].FormatString = "N" + config.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Charge1"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Charge2"].FormatString = "N" + config.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Charge2"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Charge3"].FormatString = "N" + config.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Charge3"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Amount"].FormatString = "N" + config.Vahed1Decimal.ToString();
                grdProductionIngredients.RootTable.Columns["Amount"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();

                grdProductionLossProduct.RootTable.Columns["Amount"].FormatString = "N" + config.Vahed1Decimal.ToString();
                grdProductionLossProduct.RootTable.Columns["Amount"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();
            }

            // The grids and columns have to exist and be formatted before saved grid templates are
            // applied, so sizing and template loading run last.
            CalculateSize();
            LoadAllTemplate();
        }

        /// <summary>
        /// بارگذاری همه تنظیمات قالب مدد نظر از جدول تنظیمات فرم
        /// </summary>
        protected void LoadAllTemplate()
        {
            // Adds one menu item under the grid settings button for each saved template of this
            // form. The template id goes into the item's Tag, and the shared click handler reads
            // it back.
            List<FormPropertyTemplatesModel> lstFormPropertyTemplates = new List<FormPropertyTemplatesModel>();
            lstFormPropertyTemplates = JalnovoAccData.FormGridPropertiesDAL.SelectAllTemplate(this.NameSpace, this.Name, AHelper.GuCode, null, null, "");
            // With no templates, neither menu items nor the default grid properties are loaded.
            if (lstFormPropertyTemplates.Count == 0) return;
            foreach (FormPropertyTemplatesModel FormProperties in lstFormPropertyTemplates)
            {
                ToolStripMenuItem itemsetting = new ToolStripMenuItem();
                itemsetting.Name = "btnLoadSetting" + FormProperties.TemplateID.ToString();
                itemsetting.Size = new System.Drawing.Size(80, 36);
                itemsetting.Text = FormProperties.TemplateName;
                itemsetting.ToolTipText = FormProperties.TemplateName;
                itemsetting.Tag = FormProperties.TemplateID;
                itemsetting.Click += new System.EventHandler(LoadGridSettingClick);
                this.btnGridSetting.DropDownItems.Add(itemsetting);
            }
            // Applies the default saved grid layout after the menu is built.
            ReadGridExPropertiesDefualt(this.NameSpace, this.Name, AHelper.GuCode);
        }
        private void LoadGridSettingClick(object sender, EventArgs e)
        {
            // Turns the clicked item's Tag back into a Guid with new Guid(string). This depends on
            // the Tag holding the TemplateID set in LoadAllTemplate.
            ReadGridExProperties(new Guid((((ToolStripMenuItem)sender).Tag.ToString())));
        }
        private void CalculateSize()
        {
            // Sets the loss panel to half of the primary screen's working width after taking off
            // 17 pixels. For example, a width of 1920 gives 1903, and (1903 * 50) / 100 = 951 in
            // integer division.
            int tmpW = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size.Width - 17;
            PnlLeft.Width = (tmpW * 50) / 100;
        }
        private void btnShow_Click(object sender, EventArgs e)
        {
            if (ProductionBS.Count == 0)
                return;
            ProductionModel Production = (ProductionModel)ProductionBS.Current;
            // Opens the current record read-only in View mode. The result is ignored, so nothing
            // in the list changes.
            FormProduction frm = new FormProduction(FormMode.View, Production, m_SoftwareType, HavePaymankar, ForQC, ForCenterBase, 1);
            frm.ShowDialog();
        }
        /// <summary>
        /// Shared by the three print menu items. It checks Print access, loads a DataSet for the
        /// current record by its id and date, and shows the report file named by PFileName under
        /// ReportPath.
        /// </summary>
        private void Print(String PFileName)
        {
            if (!UserHasAccess(UserButtonAccess.Print))
                return;
            if (ProductionBS.Count == 0)
                return;
            ProductionModel Production = (ProductionModel)ProductionBS.Current;
            DataSet dsReport = new ProductionBLL().SelectForPrint(Production.GProductionId, Production.ShamsiProductionDate, "");
            FormFastReport frmRpt = new FormFastReport(dsReport, ReportPath + PFileName,
                SetReportParameters(), LogoPath, "");
            frmRpt.ShowDialog();
        }
        private void btnExcel_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print))
                return;
            // Exports every row of the master grid (ExportMode.AllRows) to ProductionMain.xls. The
            // detail grids are not included.
            CreateXLSFile("ProductionMain.xls", GrdProduction, Janus.Windows.GridEX.ExportMode.AllRows);
        }
        /// <summary>
        /// بررسی عدم وجود کمبود کالا و همچنین کمبود موجودی بعد از انجام عملیات
        /// </summary>
        /// <param name="kind">نوع عملیات 0 ثبت و 1 اصلاح</param>
        private bool CheckMojodiKala(int kind, ProductionModel Production)
        {
            // Builds a list of stock movement entities that describe this record. The produced
            // item comes first with Varede set to RealAmount. Each ingredient row gets Sadere =
            // Amount and Varede = 0, and each loss row gets Sadere = 0 and Varede = Amount.
            List<Inventory.Entity.SanadKalaEntity> list = new List<Inventory.Entity.SanadKalaEntity>();

            Inventory.Entity.SanadKalaEntity SanadKalaLoss = new Inventory.Entity.SanadKalaEntity();
            SanadKalaLoss.FinancialYear = Production.FinancialYear;
            SanadKalaLoss.GKalaID = Production.GProductId;
            SanadKalaLoss.GInvID = Production.GInvID;
            SanadKalaLoss.GOperID = Production.GProductionId;
            SanadKalaLoss.OperKind = (Byte)Inventory.Entity.enumOperKind.Tolid;
            SanadKalaLoss.OperDate = Production.ShamsiProductionDate;
            SanadKalaLoss.RadyabiNo = Production.RadyabiNo;
            SanadKalaLoss.SefareshNo = Production.SefareshNo;
            SanadKalaLoss.Varede = Production.RealAmount;

            list.Add(SanadKalaLoss);

            // The ingredient and loss rows are read from the detail binding sources, which hold
            // the rows loaded for the current master record. They are not read from the Production
            // argument.
            foreach (ProductionIngredientsModel ProductionIngredient in this.ProductionIngredientsBS)
            {
                Inventory.Entity.SanadKalaEntity SanadKala = new Inventory.Entity.SanadKalaEntity();
                SanadKala.FinancialYear = CGolobalValue.year;
                SanadKala.GKalaID = ProductionIngredient.GKalaId;
                SanadKala.GInvID = ProductionIngredient.GInvID;
                SanadKala.GOperID = ProductionIngredient.GProductionId;
                SanadKala.OperKind = (Byte)Inventory.Entity.enumOperKind.Tolid;
                SanadKala.OperDate = Production.ShamsiProductionDate;
                SanadKala.RadyabiNo = ProductionIngredient.RadyabiNo;
                SanadKala.SefareshNo = ProductionIngredient.SefareshNo;
                SanadKala.Sadere = ProductionIngredient.Amount;
                SanadKala.Varede = 0;

                list.Add(SanadKala);
            }
            foreach (ProductionLossProductModel ProductionLoss in this.ProductionLossProductBS)
            {
                Inventory.Entity.SanadKalaEntity SanadKala = new Inventory.Entity.SanadKalaEntity();
                SanadKala.FinancialYear = CGolobalValue.year;
                SanadKala.GKalaID = ProductionLoss.GKalaId;
                SanadKala.GInvID = ProductionLoss.GInvID;
                SanadKala.GOperID = ProductionLoss.GProductionId;
                SanadKala.OperKind = (Byte)Inventory.Entity.enumOperKind.Tolid;
                SanadKala.OperDate = Production.ShamsiProductionDate;
                SanadKala.RadyabiNo = ProductionLoss.RadyabiNo;
                SanadKala.SefareshNo = ProductionLoss.SefareshNo;
                SanadKala.Sadere = 0;
                SanadKala.Varede = ProductionLoss.Amount;

                list.Add(SanadKala);
            }
            Inventory.Business.Kala smj = new Inventory.Business.Kala();
            List<ErrorEntity> Emsg = new List<ErrorEntity>();
            // CheckVirtualMojoodi fills two lists. The returned list blocks the operation, while
            // the list passed by ref holds items that only trigger a warning. The operation id is
            // taken from ProductionBS.Current, not from the Production parameter.
            List<ErrorEntity> emsg = smj.CheckVirtualMojoodi(list, new List<Inventory.Entity.SanadKalaEntity>(), CGolobalValue.year, ((ProductionModel)ProductionBS.Current).GProductionId, (Byte)Inventory.Entity.enumOperKind.Tolid, kind, ref Emsg, "");

            // Returns false only when the returned list has entries. Warnings in Emsg are shown,
            // but the method still returns true.
            if (emsg.Count > 0)
            {
                FMessageBox.Show("موجودی کالاهای ذیل برای انجام این عملیات کافی نمیباشد", "کمبود موجودی کالا", MessageBoxIcon.Error, emsg);
                return false;
            }
            else
            {
                if (Emsg.Count > 0)
                    FMessageBox.Show("موجودی کالاهای ذیل بعد از انجام این عملیات منفی میشود", "کمبود موجودی کالا", MessageBoxIcon.Warning, Emsg);
                return true;
            }
        }

        /// <summary>
        /// محاسبه مجدد بدون نظر به رکوردهای مرکز هزینه
        /// </summary>
        private void btnAutoEditSave_Click(object sender, EventArgs e)
        {
            // Recalculates every row in the master grid. The order is: a non-empty grid, Edit
            // access, re-entering the password in FormPass, then a Yes answer to the confirmation.
            if (GrdProduction.RecordCount == 0) return;
            if (!UserHasAccess(UserButtonAccess.Edit))
                return;
            FormPass frm = new FormPass(CGolobalValue.User_Code, "اصلاح اتوماتیک تولید");
            if (frm.ShowDialog() != DialogResult.OK) return;

            if (FMessageBox.Show(@"کلیه آیتم های موجود در جدول ذیل که دارای فرمول می باشند مجدد محاسبه خواهند شد.
اگر مرکز هزینه موجود باشد، به میزان مقدار تولیدی، ساعت آن به روز رسانی میگردد.
برای ادامه بر روی بلی کلیک نمائید."
    , "سوال", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            foreach (GridEXRow rw in GrdProduction.GetRows())
            {
                ProductionModel Production = (ProductionModel)rw.DataRow;
                // Each row is opened as a modal FormProduction in AutoEdit mode with 1 as the last
                // argument, so rows are processed one after another. The success message at the
                // end is shown whatever each dialog returned.
                using (frmAuto = new FormProduction(FormMode.AutoEdit, Production, m_SoftwareType, HavePaymankar, ForQC, ForCenterBase, 1))
                {
                    frmAuto.ShowDialog();
                    frmAuto.Dispose();
                }
                frmAuto = null;
            }
            FMessageBox.Show("اصلاح اتوماتیک گزارش های تولید با موفقیت به پایان رسید.", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.OK))
                return;
            if (ProductionBS.Count == 0)
                return;

            ProductionModel Production = (ProductionModel)ProductionBS.Current;

            // The record is read again through ProductionBLL.Select, so the status and amount
            // checks below use stored values instead of the copy shown in the grid.
            Production = new ProductionBLL().Select(Production, "");

            // Confirmation needs three things: StatusCode not above 1, Amount equal to RealAmount,
            // and, if any serials exist, a serial count equal to Amount. For example, with Amount
            // 10 and 8 serials the record is refused, while with no serials the count check is
            // skipped.
            if (Production.StatusCode > 1)
            {
                FMessageBox.Show("تولید انتخاب شده تائید شده است و قابل تائید مجدد نمی باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (Production.Amount != Production.RealAmount)
            {
                FMessageBox.Show("مقدار کاردکس با مقدار تولیدی گزارش تولید انتخاب شده برابر نیست و قابل تائید نمی باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                //چک سریال تولید
                var lstSerial = SerialDAL.SelectByGOPerId(Production.GProductionId, (Byte)enumOperKind.Tolid, null, null, "");
                if (lstSerial.Count > 0 && Production.Amount != lstSerial.Count)
                {
                    FMessageBox.Show("تعداد سریال ورودی با مقدار تولیدی گزارش تولید برابر نیست و قابل تائید نمی باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // The stored status becomes 2, and the same change is copied onto the grid
                    // object so the grid shows it without a reload.
                    ProductionDAL.UpdateStatus(Production, 2, null, null, "");
                    ((ProductionModel)ProductionBS.Current).StatusCode = 2;
                    ((ProductionModel)ProductionBS.Current).StatusName = "تائید شده";
                    GrdProduction.Refetch();
                }
            }
        }
        /// <summary>
        /// Undoing needs Ebtal access. Only StatusCode 1 is refused; any other value is set back to
        /// 1. This check uses the grid copy and does not reload the record.
        /// </summary>
        private void btnOkUndo_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Ebtal))
                return;
            if (ProductionBS.Count == 0)
                return;
            ProductionModel Production = (ProductionModel)ProductionBS.Current;
            if (Production.StatusCode == 1)
            {
                FMessageBox.Show("وضعیت تولید انتخاب شده ثبت شده است و قابل برگشت از تائید نمی باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                ProductionDAL.UpdateStatus(Production, 1, null, null, "");
                ((ProductionModel)ProductionBS.Current).StatusCode = 1;
                ((ProductionModel)ProductionBS.Current).StatusName = "ثبت شده";
                GrdProduction.Refetch();
            }

        }

        /// <summary>
        /// تولید جاری برای ایجاد فرمول جدید در نظر گرفته میشود. (ایجاد فرمول آماده از روی یک تولید موجود)
        /// </summary>
        private void btnCreateFormula_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit))
                return;
            if (ProductionBS.Count == 0)
                return;
            // The current record is passed to FormFormula in Copy mode. Nothing in this list is
            // updated afterwards.
            ProductionModel Production = (ProductionModel)ProductionBS.Current;
            FormFormula frm = new FormFormula(FormMode.Copy, Production, m_SoftwareType);
            frm.ShowDialog();
        }
        private void btnPrint1_Click(object sender, EventArgs e)
        {
            // These three items differ only in the report file name passed to Print.
            Print("Production.frx");
        }
        private void btnPrint2_Click(object sender, EventArgs e)
        {
            Print("Production2.frx");
        }
        private void btnPrint3_Click(object sender, EventArgs e)
        {
            Print("Production3.frx");
        }
        /// <summary>
        /// Prints a list of all rows the grid returns from GetRows, with the model objects
        /// themselves as the report data instead of a DataSet.
        /// </summary>
        private void btnPrintList_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print))
                return;
            if (ProductionBS.Count == 0)
                return;
            List<ProductionModel> lstProduction = new List<ProductionModel>();
            foreach (GridEXRow rw in GrdProduction.GetRows())
            {
                lstProduction.Add((ProductionModel)rw.DataRow);
            }
            if (lstProduction.Count == 0)
                return;
            FormFastReport frmRpt = new FormFastReport(lstProduction, ReportPath + "ProductionList.frx",
                SetReportParameters(), LogoPath, "");
            frmRpt.ShowDialog();
        }
        private void btnShowSanad_Click(object sender, EventArgs e)
        {
            if (ProductionBS.Count == 0) return;
            ProductionModel Production = (ProductionModel)ProductionBS.Current;
            // A record with no linked voucher (GSanadID equal to Guid.Empty) is skipped without a
            // message.
            if (Production.GSanadID == Guid.Empty) return;
            JalnovoAccWin.FormSanad frm = new JalnovoAccWin.FormSanad(JalnovoAccWin.FormMode.View, Production.GSanadID, JalnovoAccWin.SoftwareType.Industrial);
            frm.ShowDialog();
        }

        private void btnTanzimJadval_Click(object sender, EventArgs e)
        {
            MakePanelSetting();
        }
        /// <summary>
        /// Uses the checked rows, not the current one. Each id is added as ", 'id'", and
        /// Substring(1) then removes only the first comma. For example, ids a and b give " 'a',
        /// 'b'", which is passed on as a list of quoted ids. When nothing is checked the method
        /// returns before printing.
        /// </summary>
        private void btnPrintTajmi_Click(object sender, EventArgs e)
        {
            if (ProductionBS.Count == 0) return;
            if (!UserHasAccess(UserButtonAccess.Print))
                return;

            string lst = "";
            string strShamsiDate = "";

            foreach (GridEXRow rw in GrdProduction.GetCheckedRows())
            {
                lst += ", '" + ((ProductionModel)rw.DataRow).GProductionId.ToString() + "'";
                // The dates of all checked rows are joined with no separator before being passed
                // on.
                strShamsiDate += ((ProductionModel)rw.DataRow).ShamsiProductionDate;
            }
            if (lst.Length == 0) return;
            lst = lst.Substring(1);
            DataSet dsReport = new ProductionBLL().SelectForPrint_Tajmi(lst, strShamsiDate, "");
            FormFastReport frmRpt = new FormFastReport(dsReport, ReportPath + "ProductionTajmi.frx",
                SetReportParameters(), LogoPath, "");
            frmRpt.ShowDialog();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The form's Tag, which the mode may have changed in Load, decides which help entry
            // opens.
            AHelper.Help(this.Tag);
        }

        /// <summary>
        /// Builds the id list and date string the same way as the combined print, but asks
        /// SelectForPrint_Dastei for the data and uses the ProductionDaste report.
        /// </summary>
        private void btnPrintDaste_Click(object sender, EventArgs e)
        {
            if (ProductionBS.Count == 0) return;
            if (!UserHasAccess(UserButtonAccess.Print))
                return;

            string lst = "";
            string strShamsiDate = "";

            foreach (GridEXRow rw in GrdProduction.GetCheckedRows())
            {
                lst += ", '" + ((ProductionModel)rw.DataRow).GProductionId.ToString() + "'";
                strShamsiDate += ((ProductionModel)rw.DataRow).ShamsiProductionDate;
            }
            if (lst.Length == 0) return;
            lst = lst.Substring(1);
            DataSet dsReport = new ProductionBLL().SelectForPrint_Dastei(lst, strShamsiDate, "");
            FormFastReport frmRpt = new FormFastReport(dsReport, ReportPath + "ProductionDaste.frx",
                SetReportParameters(), LogoPath, "");
            frmRpt.ShowDialog();
        }

        private void btnPeyvast_Click(object sender, EventArgs e)
        {
            if (ProductionBS.Count == 0) return;
            ProductionModel production = (ProductionModel)ProductionBS.Current;
            // The attachments form is loaded at run time from a DLL in the startup folder and
            // built through a constructor that takes six arguments, so that constructor's
            // signature must match this argument list.
            Assembly files = Assembly.LoadFile(Application.StartupPath + @"\DORSANEX.General.Attachments.dll");
            Type type = files.GetType("DORSANEX.General.Attachments.frmAttachedFiles");
            Form frmAtt = (Form)Activator.CreateInstance(type, new object[] { production.GProductionId, production.ProductionNo, production.Atf, production.ProductName, CGolobalValue.CompName, FormMode.Insert });
            if (frmAtt != null) frmAtt.ShowDialog();
        }

        private void btnSerials_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit))
                return;
            if (ProductionBS.Count == 0)
                return;
            ProductionModel Production = (ProductionModel)ProductionBS.Current;
            // Uses the same gates as editing: Edit access, a non-empty list, year status, and
            // StatusCode not above 1.
            if (JalnovoAccWin.CGolobalValue.GetYearStatus(Production.ShamsiProductionDate, true, "") == "3") return;
            if (Production.StatusCode > 1)
            {
                FMessageBox.Show("تولید انتخاب شده تائید شده و قابل ویرایش نمی باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // The serial entry list starts with the produced item for Amount, followed by only
                // those loss rows whose ProductionLossKindId equals ProductionLossKind.Lost.
                List<KalaInOutModel> lst = new List<KalaInOutModel>();
                KalaInOutModel m = new KalaInOutModel();
                m.GKalaID = Production.GProductId;
                m.KalaNo = Production.ProductCode;
                m.KalaName = Production.ProductName;
                m.Vahed1 = Production.ProductUnit;
                m.Quantityv1 = Production.Amount;
                lst.Add(m);
                foreach (ProductionLossProductModel lost in Production.LstProductionLossProduct)
                {
                    if (lost.ProductionLossKindId != ((Byte)DORSANEX.IndustrialAccModel.ProductionLossKind.Lost)) continue;
                    m = new KalaInOutModel();
                    m.GKalaID = lost.GKalaId;
                    m.KalaNo = lost.KalaNo;
                    m.KalaName = lost.KalaName;
                    m.Vahed1 = lost.KalaUnitName;
                    m.Quantityv1 = lost.Amount;
                    lst.Add(m);
                }

                FormKalaInOut frm = new FormKalaInOut(lst, Production.GInvID, Production.CustName
                    , (Byte)enumOperKind.Tolid, Production.ProductionNo, Production.GProductionId, Production.ShamsiProductionDate,
                    Production.pDesc, Production.Atf, "", "", true);

                // Serials are written only when the dialog returns OK and reports IsSerial;
                // otherwise nothing is saved.
                if (frm.ShowDialog() != DialogResult.OK) return;
                if (frm.IsSerial)
                {
                    List<KalaSerialModel> lst1 = new List<KalaSerialModel>();
                    foreach (KalaInOutModel k in frm.LstKalaInOut)
                    {
                        KalaSerialModel m1 = new KalaSerialModel();
                        // Each serial line takes the production's inventory by default, and
                        // switches to a loss row's GInvID when its item id matches one of the loss
                        // rows.
                        m1.GInvID = Production.GInvID;
                        foreach (ProductionLossProductModel lost in Production.LstProductionLossProduct)
                        {
                            if (k.GKalaID == lost.GKalaId)
                            {
                                m1.GInvID = lost.GInvID;
                                break;
                            }
                        }
                        m1.GKalaSerialID = k.GKalaSerialID;
                        m1.CreatedDate = Production.CreatedDate;
                        m1.Description = "";
                        m1.FinancialYear = Production.FinancialYear;
                        m1.GCreatedBy = CGolobalValue.GUCode;
                        m1.GKalaID = k.GKalaID;
                        m1.GOperID = Production.GProductionId;
                        m1.OperKind = (Byte)enumOperKind.Tolid;
                        m1.SerialNo = k.SerialNo;
                        m1.WarrantyDate = "";
                        m1.Sadere = 0;
                        m1.SerialDate = Production.ShamsiProductionDate;
                        m1.Varede = k.Quantityv1;
                        lst1.Add(m1);
                    }
                    // Existing serial records for this operation are deleted before the new ones
                    // are inserted, so saving again replaces the serials instead of adding to
                    // them.
                    SerialDAL.DeleteByOperation(Production.GProductionId, (Byte)enumOperKind.Tolid, null, null, "");
                    KalaSerialDAL.DeleteByOperation(Production.GProductionId, (Byte)enumOperKind.Tolid, null, null, "");

                    KalaSerialDAL.Insert(lst1, (Byte)enumOperKind.Tolid, Production.GProductionId, null, null, "");
                    SerialDAL.InsertByKalaSerial(lst1, (Byte)enumOperKind.Tolid, Production.GProductionId, null, null, "");
                }
            }
        }

        #endregion Event Handlers


        #region frmAuto
        /// <summary>
        /// Works like btnAutoEditSave_Click, with the same checks and per-row AutoEdit loop, but
        /// passes 2 as the last FormProduction argument and asks its own confirmation question.
        /// </summary>
        private void btnAutoSaveWithCB_Click(object sender, EventArgs e)
        {
            if (GrdProduction.RecordCount == 0) return;
            if (!UserHasAccess(UserButtonAccess.Edit))
                return;
            FormPass frm = new FormPass(CGolobalValue.User_Code, "اصلاح اتوماتیک تولید");
            if (frm.ShowDialog() != DialogResult.OK) return;

            if (FMessageBox.Show(@"کلیه آیتم های موجود در جدول ذیل که دارای فرمول می باشند مجدد محاسبه خواهند شد.
مراکز هزینه موجود حذف میشود و هر آنچه در فرمول ساخت موجود میباشد جایگزین خواهد شد.
برای ادامه بر روی بلی کلیک نمائید."
    , "سوال", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            foreach (GridEXRow rw in GrdProduction.GetRows())
            {
                ProductionModel Production = (ProductionModel)rw.DataRow;
                using (frmAuto = new FormProduction(FormMode.AutoEdit, Production, m_SoftwareType, HavePaymankar, ForQC, ForCenterBase, 2))
                {
                    frmAuto.ShowDialog();
                    frmAuto.Dispose();
                }
                frmAuto = null;
            }
            FMessageBox.Show("اصلاح اتوماتیک گزارش های تولید با موفقیت به پایان رسید.", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion frmAuto
    }
}
