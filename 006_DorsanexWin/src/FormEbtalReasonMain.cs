/*
 * Lists the reason records in a grid through a BindingSource loaded once from
 * EbtalReasonData.SelectAll. Toolbar buttons and function keys open FormEbtalReason in the
 * matching mode. After a dialog reports OK, the binding source is updated in place rather than
 * reloaded. The parameterised constructor turns the form into a picker: Select and Enter store the
 * current row in CurrentM and end the dialog with OK. The Add, Edit and Delete actions are gated
 * by UserHasAccess, which uses BtnAccess, set in Load from the form's Tag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Dorsanex.Core;
using DORSANEX.CommonLibrary;
using DORSANEX.FastReports;
using Janus.Windows.GridEX;

namespace Dorsanex.Win
{
    public class FormEbtalReasonMain : FormBase
    {
        /// <summary>
        /// Set only by btnSelect_Click; a caller reads it after a DialogResult.OK.
        /// </summary>
        public EbtalReasonModel CurrentM;

        private ToolStrip toolStrip1;
        private ToolStripButton btnAdd;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnEdit;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnDelete;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnExit;
        private GridEX grdDescription;
        private BindingSource EbtalReasonBS;
        private ToolStripButton btnSelect;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton btnHelp;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton btnShow;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton btnExcel;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton btnPrint;
        private ToolStripSeparator toolStripSeparator5;
        private System.ComponentModel.IContainer components = null;

        public FormEbtalReasonMain()
        {
            InitializeComponent();
            LoadData();
        }

        /// <summary>
        /// The flag's value is ignored: calling this overload at all makes Select visible.
        /// </summary>
        public FormEbtalReasonMain(bool select)
        {
            InitializeComponent();
            LoadData();
            btnSelect.Visible = true;
        }

        private void LoadData()
        {
            // Replaces the designer's type-only data source with the loaded list.
            EbtalReasonBS.DataSource = Dorsanex.Data.EbtalReasonData.SelectAll();
        }

        private void FormEbtalReasonMain_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // F4 adds, F6 edits, F8 deletes, F10 shows and Escape exits; F5 selects only in
                // picker mode, and F7 and F9 do nothing.
                case Keys.F4: btnAdd_Click(null, null);
                    break;
                case Keys.F6: btnEdit_Click(null, null);
                    break;
                case Keys.F8: btnDelete_Click(null, null);
                    break;
                case Keys.F10: btnShow_Click(null, null);
                    break;
                case Keys.Escape: btnExit_Click(null, null);
                    break;
                case Keys.F5:
                    if (btnSelect.Visible)
                        btnSelect_Click(null, null);
                    break;
                case Keys.F7:
                    break;
                case Keys.F9:
                    break;
                default:
                    return;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Add))
                return;
            // After OK the dialog's model carries the ID from Insert, so it can be appended as it
            // is.
            var frm = new FormEbtalReason(FormMode.Insert, new EbtalReasonModel());
            if (frm.ShowDialog() == DialogResult.OK)
            {
                EbtalReasonBS.Add(frm.CurrentEbtalReason);
                grdDescription.MoveFirst();
                grdDescription.Refresh();
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit))
                return;
            // Current is null on an empty list, so each row action checks Count first.
            if (EbtalReasonBS.Count == 0)
                return;
            var frm = new FormEbtalReason(FormMode.Update, (EbtalReasonModel)EbtalReasonBS.Current);
            // The dialog edits a reloaded copy, so the grid's own object gets only code and title
            // copied back; its audit fields stay as loaded.
            if (frm.ShowDialog() != DialogResult.OK)
                return;
            ((EbtalReasonModel)EbtalReasonBS.Current).EbtalReasonCode = frm.CurrentEbtalReason.EbtalReasonCode;
            ((EbtalReasonModel)EbtalReasonBS.Current).EbtalReasonTitle = frm.CurrentEbtalReason.EbtalReasonTitle;
            grdDescription.Refresh();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Delete))
                return;
            if (EbtalReasonBS.Count == 0)
                return;
            var frm = new FormEbtalReason(FormMode.Delete, (EbtalReasonModel)EbtalReasonBS.Current);
            // OK here means the data-layer delete succeeded, so the row is removed only then, and
            // Refetch redraws from the source.
            if (frm.ShowDialog() != DialogResult.OK)
                return;
            EbtalReasonBS.RemoveCurrent();
            grdDescription.Refetch();
        }

        /// <summary>
        /// Viewing has no access check, and the dialog's result is ignored.
        /// </summary>
        private void btnShow_Click(object sender, EventArgs e)
        {
            if (EbtalReasonBS.Count == 0)
                return;
            var frm = new FormEbtalReason(FormMode.View, (EbtalReasonModel)EbtalReasonBS.Current);
            frm.ShowDialog();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormEbtalReasonMain_Load(object sender, EventArgs e)
        {
            SaveFormControlsProperties();
            // Tag is set in InitializeComponent. BtnAccess is computed here, before any button can
            // be clicked.
            BtnAccess = CGolobalValue.SetUserAccess(Tag.ToString());
            AHelper.FarsiBuilt(grdDescription);
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (EbtalReasonBS.Count == 0) return;
            CurrentM = (EbtalReasonModel)EbtalReasonBS.Current;
            // Setting DialogResult on a form shown with ShowDialog closes it.
            DialogResult = DialogResult.OK;
        }

        private void grdDescription_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && btnSelect.Visible)
                btnSelect_Click(null, null);
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            CreateXLSFile("EbtalReason.xls", grdDescription, ExportMode.AllRows);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The report receives the whole loaded list, the report file and a logo, both found
            // under the application's startup folder.
            if (EbtalReasonBS.Count == 0) return;
            var parameters = GetReportParameter();
            var frmRepDialog = new FormFastReport(EbtalReasonBS.DataSource, Application.StartupPath + "\\ReportFiles\\EbtalReason.frx", parameters, Application.StartupPath + "\\Logo.Jpg", "");
            frmRepDialog.ShowDialog();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            AHelper.Help(Tag);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the BindingSource, so disposing it releases the binding.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            GridEXLayout grdDescription_DesignTimeLayout = new GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEbtalReasonMain));
            toolStrip1 = new ToolStrip();
            btnAdd = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            btnEdit = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            btnDelete = new ToolStripButton();
            toolStripSeparator3 = new ToolStripSeparator();
            btnShow = new ToolStripButton();
            toolStripSeparator6 = new ToolStripSeparator();
            btnExcel = new ToolStripButton();
            toolStripSeparator7 = new ToolStripSeparator();
            btnPrint = new ToolStripButton();
            toolStripSeparator5 = new ToolStripSeparator();
            btnSelect = new ToolStripButton();
            toolStripSeparator4 = new ToolStripSeparator();
            btnHelp = new ToolStripButton();
            toolStripSeparator8 = new ToolStripSeparator();
            btnExit = new ToolStripButton();
            grdDescription = new GridEX();
            EbtalReasonBS = new BindingSource(components);
            toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grdDescription).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EbtalReasonBS).BeginInit();
            SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            toolStrip1.Items.AddRange(new ToolStripItem[] {
                btnAdd, toolStripSeparator1, btnEdit, toolStripSeparator2, btnDelete, toolStripSeparator3,
                btnShow, toolStripSeparator6, btnExcel, toolStripSeparator7, btnPrint, toolStripSeparator5,
                btnSelect, toolStripSeparator4, btnHelp, toolStripSeparator8, btnExit });
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(765, 39);
            toolStrip1.TabIndex = 1;
            toolStrip1.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            btnAdd.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 178);
            btnAdd.Image = Properties.Resources.add;
            btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(70, 36);
            btnAdd.Text = "جديد";
            btnAdd.ToolTipText = "F4";
            btnAdd.Click += new EventHandler(btnAdd_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // btnEdit
            // 
            btnEdit.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 178);
            btnEdit.Image = Properties.Resources.edit;
            btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnEdit.Name = "btnEdit";
            btnEdit.Size = new System.Drawing.Size(73, 36);
            btnEdit.Text = "اصلاح";
            btnEdit.ToolTipText = "F6";
            btnEdit.Click += new EventHandler(btnEdit_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // btnDelete
            // 
            btnDelete.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 178);
            btnDelete.Image = Properties.Resources.delete;
            btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new System.Drawing.Size(70, 36);
            btnDelete.Text = "حذف";
            btnDelete.ToolTipText = "F8";
            btnDelete.Click += new EventHandler(btnDelete_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // btnShow
            // 
            btnShow.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 178);
            btnShow.Image = Properties.Resources.magnifying_glass1;
            btnShow.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnShow.Name = "btnShow";
            btnShow.Size = new System.Drawing.Size(80, 36);
            btnShow.Text = "نمايش";
            btnShow.ToolTipText = "F10";
            btnShow.Click += new EventHandler(btnShow_Click);
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // btnExcel
            // 
            btnExcel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 178);
            btnExcel.Image = Properties.Resources.Excel2007;
            btnExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnExcel.Name = "btnExcel";
            btnExcel.Size = new System.Drawing.Size(75, 36);
            btnExcel.Text = "اکسل";
            btnExcel.Click += new EventHandler(btnExcel_Click);
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
            // 
            // btnPrint
            // 
            btnPrint.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 178);
            btnPrint.Image = Properties.Resources.print;
            btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnPrint.Name = "btnPrint";
            btnPrint.Size = new System.Drawing.Size(67, 36);
            btnPrint.Text = "چاپ";
            btnPrint.Click += new EventHandler(btnPrint_Click);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // btnSelect
            // 
            btnSelect.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 178);
            btnSelect.Image = Properties.Resources.Ok;
            btnSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnSelect.Name = "btnSelect";
            btnSelect.Size = new System.Drawing.Size(79, 36);
            btnSelect.Tag = "0019";
            btnSelect.Visible = false;
            btnSelect.Text = "انتخاب";
            btnSelect.ToolTipText = "F5";
            btnSelect.Click += new EventHandler(btnSelect_Click);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // btnHelp
            // 
            btnHelp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 178);
            btnHelp.Image = Properties.Resources.Help;
            btnHelp.ImageScaling = ToolStripItemImageScaling.None;
            btnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnHelp.Name = "btnHelp";
            btnHelp.Size = new System.Drawing.Size(73, 36);
            btnHelp.Text = "راهنما";
            btnHelp.ToolTipText = "برای راهنمایی جهت استفاده از این فرم، کلیک کنید!";
            btnHelp.Click += new EventHandler(btnHelp_Click);
            // 
            // toolStripSeparator8
            // 
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new System.Drawing.Size(6, 39);
            // 
            // btnExit
            // 
            btnExit.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 178);
            btnExit.Image = Properties.Resources.Cancel;
            btnExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnExit.Name = "btnExit";
            btnExit.Size = new System.Drawing.Size(70, 36);
            btnExit.Text = "خروج";
            btnExit.ToolTipText = "Esc";
            btnExit.Click += new EventHandler(btnExit_Click);
            // 
            // grdDescription
            // 
            grdDescription.AllowEdit = InheritableBoolean.False;
            grdDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdDescription.DataSource = EbtalReasonBS;
            grdDescription.DefaultFilterRowComparison = FilterConditionOperator.Contains;
            grdDescription_DesignTimeLayout.LayoutString = resources.GetString("grdDescription_DesignTimeLayout.LayoutString");
            grdDescription.DesignTimeLayout = grdDescription_DesignTimeLayout;
            grdDescription.EnterKeyBehavior = EnterKeyBehavior.None;
            grdDescription.FilterMode = FilterMode.Manual;
            grdDescription.Font = new System.Drawing.Font("Tahoma", 9.75F);
            grdDescription.GroupByBoxVisible = false;
            grdDescription.HeaderFormatStyle.TextAlignment = TextAlignment.Center;
            grdDescription.Location = new System.Drawing.Point(5, 59);
            grdDescription.Name = "grdDescription";
            grdDescription.RecordNavigator = true;
            grdDescription.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            grdDescription.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            grdDescription.RowHeaderContent = RowHeaderContent.RowPosition;
            grdDescription.RowHeaders = InheritableBoolean.True;
            grdDescription.Size = new System.Drawing.Size(748, 377);
            grdDescription.TabIndex = 0;
            grdDescription.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            grdDescription.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            grdDescription.TableHeaders = InheritableBoolean.Default;
            grdDescription.VisualStyle = VisualStyle.Office2007;
            grdDescription.VisualStyleAreas.HeadersStyle = VisualStyle.VS2005;
            grdDescription.VisualStyleAreas.ScrollBarsStyle = VisualStyle.VS2005;
            grdDescription.KeyDown += new KeyEventHandler(grdDescription_KeyDown);
            // 
            // EbtalReasonBS
            // 
            EbtalReasonBS.DataSource = typeof(EbtalReasonModel);
            // 
            // FormEbtalReasonMain
            // 
            ClientSize = new System.Drawing.Size(765, 444);
            Controls.Add(grdDescription);
            Controls.Add(toolStrip1);
            Name = "FormEbtalReasonMain";
            Tag = "0837";
            Text = "دلایل ابطال";
            Load += new EventHandler(FormEbtalReasonMain_Load);
            KeyDown += new KeyEventHandler(FormEbtalReasonMain_KeyDown);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)grdDescription).EndInit();
            ((System.ComponentModel.ISupportInitialize)EbtalReasonBS).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
