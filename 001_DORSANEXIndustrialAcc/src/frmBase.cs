/*
 * Base form for the application's data-entry windows. With KeyPreview on, it moves focus forward
 * on Enter and turns an unshifted '+' into "000" when AHelper.Changekey is set. Static helpers map
 * key combinations to the add, edit, delete, view and activate buttons according to a master,
 * detail or sub-detail mode. Other helpers check per-button permissions in BtnAccess, export a
 * grid to Excel and build report header parameters. Grid column layouts are saved to and restored
 * from FormsPropertiesBLL. The settings panels built by MakePanelSetting share the index and array
 * fields with the Close and Save handlers.
 */
using System;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.Export;
using Janus.Windows.EditControls;
using DORSANEX.CommonLibrary;
using ArgessAccModel;
using ArgessAccBusiness;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace DORSANEX.IndustrialAcc
{
    public partial class frmBase : Form
    {
        /// <summary>
        /// Both SetHotKeyForMainForm overloads compare the mode with ==, so callers pass exactly
        /// one of the three values rather than a combination.
        /// </summary>
        [Flags]
        protected enum HotkeyMode
        {
            Master = 1,
            Detail = 2,
            SubDetail = 3
        }
        protected String ReportPath;
        protected String LogoPath;
        /// <summary>
        /// Holds one character per button permission, which subclasses fill in. UserHasAccess reads
        /// the character at position (int)value - 1, and only '1' grants access.
        /// </summary>
        protected String BtnAccess;

        /// <summary>
        /// Both paths are built from the executable's folder; ReportPath ends with a backslash so
        /// report file names can be appended directly.
        /// </summary>
        public frmBase()
        {
            InitializeComponent();
            ReportPath = Application.StartupPath + "\\ReportFiles\\";
            LogoPath = Application.StartupPath + "\\Logo.jpg";
        }
        /// <summary>
        /// KeyPreview is set in the designer, so this sees key presses before the focused control
        /// does.
        /// </summary>
        private void frmBase_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (character 13) moves focus to the next control in tab order, which lets forms
            // be filled in with Enter instead of Tab.
            if (e.KeyChar == Convert.ToChar(13))
                ProcessTabKey(true);

            // The return happens only when Shift is the sole modifier held. A '+' typed with
            // Shift, as on the main key row of common layouts, is left as typed; a '+' without
            // Shift, such as from the numeric keypad, goes on to the check below.
            if (ModifierKeys == Keys.Shift)
                return;
            if (AHelper.Changekey && e.KeyChar == '+')
            {
                e.Handled = true;
                // Handled suppresses the '+' itself, so typing 5 then + enters 5000.
                SendKeys.Send("000");
            }
        }
        /// <summary>
        /// Maps key combinations to ToolStrip buttons. F9 and Escape work in every mode; the add,
        /// edit, delete and view keys depend on hotkeyMode. A button is clicked only when it is
        /// non-null and Enabled. Edit, delete and view also need rows: masterRecordCount in Master
        /// mode, detailRecordCount in the other two. The Janus UIButton overload below repeats this
        /// logic, so both must change together.
        /// </summary>
        protected static void SetHotKeyForMainForm(Form form, HotkeyMode hotkeyMode, ToolStripButton addButton,
            ToolStripButton updateButton, ToolStripButton deleteButton, ToolStripButton viewButton,ToolStripButton ActiveButton ,
            KeyEventArgs e, long masterRecordCount, long? detailRecordCount)
        {
            // F9 triggers the activate button only when the master grid has rows; this is not an
            // else-if chain, so the mode checks below still run.
            if (e.KeyCode == Keys.F9)
            {
                if (masterRecordCount > 0)
                    if (ActiveButton != null)
                        if (ActiveButton.Enabled)
                            ActiveButton.PerformClick();

            }
            // Escape closes the form in every mode, whatever the record counts.
            if (e.KeyCode == Keys.Escape)
            {
                form.Close();
            }
            if (hotkeyMode == HotkeyMode.Master)
            {
                if (e.Control && e.KeyCode == Keys.Insert)
                {
                    if (addButton != null)
                        if (addButton.Enabled)
                            addButton.PerformClick();
                }
                else if (e.Control && e.KeyCode == Keys.Return)
                {
                    if (masterRecordCount > 0)
                        if (updateButton != null)
                            if (updateButton.Enabled)
                                updateButton.PerformClick();
                }
                else if (e.Control && e.KeyCode == Keys.Delete)
                {
                    if (masterRecordCount > 0)
                        if (deleteButton != null)
                            if (deleteButton.Enabled)
                                deleteButton.PerformClick();
                }
                else if (e.KeyCode == Keys.F5)
                {
                    // No modifier is tested here, so F5 with or without Ctrl, Shift or Alt reaches
                    // the view button in Master mode.
                    if (masterRecordCount > 0)
                        if (viewButton != null)
                            if (viewButton.Enabled)
                                viewButton.PerformClick();
                }
            }
            else if (hotkeyMode == HotkeyMode.Detail)
            {
                // Detail mode uses Shift. Adding a detail row needs at least one master row, while
                // edit, delete and view need detail rows.
                if (e.Shift && e.KeyCode == Keys.Insert)
                {
                    if (masterRecordCount > 0)
                        if (addButton != null)
                            if (addButton.Enabled)
                                addButton.PerformClick();
                }
                else if (e.Shift && e.KeyCode == Keys.Return)
                {
                    // A null detailRecordCount makes the lifted comparison false, so the detail
                    // actions never fire when no count is supplied.
                    if (detailRecordCount > 0)
                        if (updateButton != null)
                            if (updateButton.Enabled)
                                updateButton.PerformClick();
                }
                else if (e.Shift && e.KeyCode == Keys.Delete)
                {
                    if (detailRecordCount > 0)
                        if (deleteButton != null)
                            if (deleteButton.Enabled)
                                deleteButton.PerformClick();
                }
                else if (e.Shift && e.KeyCode == Keys.F5)
                {
                    if (detailRecordCount > 0)
                        if (viewButton != null)
                            if (viewButton.Enabled)
                                viewButton.PerformClick();
                }
                else if (e.Alt && e.KeyCode == Keys.F4)
                {
                    // Alt+F4 opens the view button with no record-count check.
                    if (viewButton != null)
                        if (viewButton.Enabled)
                            viewButton.PerformClick();
                }
            }
            else if (hotkeyMode == HotkeyMode.SubDetail)
            {
                // Sub-detail mode mirrors Detail mode with Alt in place of Shift, and it takes its
                // counts from the same two parameters.
                if (e.Alt && e.KeyCode == Keys.Insert)
                {
                    if (masterRecordCount > 0)
                        if (addButton != null)
                            if (addButton.Enabled)
                                addButton.PerformClick();
                }
                else if (e.Alt && e.KeyCode == Keys.Return)
                {
                    if (detailRecordCount > 0)
                        if (updateButton != null)
                            if (updateButton.Enabled)
                                updateButton.PerformClick();
                }
                else if (e.Alt && e.KeyCode == Keys.Delete)
                {
                    if (detailRecordCount > 0)
                        if (deleteButton != null)
                            if (deleteButton.Enabled)
                                deleteButton.PerformClick();
                }
                else if (e.Alt && e.KeyCode == Keys.F5)
                {
                    if (detailRecordCount > 0)
                        if (viewButton != null)
                            if (viewButton.Enabled)
                                viewButton.PerformClick();
                }
                else if (e.Alt && e.KeyCode == Keys.F4)
                {
                    if (viewButton != null)
                        if (viewButton.Enabled)
                            viewButton.PerformClick();
                }
            }

        }

        /// <summary>
        /// Same key handling as the ToolStripButton overload, for Janus UIButton controls; both
        /// overloads must stay identical in behaviour.
        /// </summary>
        protected static void SetHotKeyForMainForm(Form form, HotkeyMode hotkeyMode, Janus.Windows.EditControls.UIButton addButton,
Janus.Windows.EditControls.UIButton updateButton, Janus.Windows.EditControls.UIButton deleteButton, Janus.Windows.EditControls.UIButton viewButton, Janus.Windows.EditControls.UIButton ActiveButton,
KeyEventArgs e, long masterRecordCount, long? detailRecordCount)
        {
            if (e.KeyCode == Keys.F9)
            {
                if (masterRecordCount > 0)
                    if (ActiveButton != null)
                        if (ActiveButton.Enabled)
                            ActiveButton.PerformClick();

            }
            if (e.KeyCode == Keys.Escape)
            {
                form.Close();
            }
            if (hotkeyMode == HotkeyMode.Master)
            {
                if (e.Control && e.KeyCode == Keys.Insert)
                {
                    if (addButton != null)
                        if (addButton.Enabled)
                            addButton.PerformClick();
                }
                else if (e.Control && e.KeyCode == Keys.Return)
                {
                    if (masterRecordCount > 0)
                        if (updateButton != null)
                            if (updateButton.Enabled)
                                updateButton.PerformClick();
                }
                else if (e.Control && e.KeyCode == Keys.Delete)
                {
                    if (masterRecordCount > 0)
                        if (deleteButton != null)
                            if (deleteButton.Enabled)
                                deleteButton.PerformClick();
                }
                else if (e.KeyCode == Keys.F5)
                {
                    if (masterRecordCount > 0)
                        if (viewButton != null)
                            if (viewButton.Enabled)
                                viewButton.PerformClick();
                }
            }
            else if (hotkeyMode == HotkeyMode.Detail)
            {
                if (e.Shift && e.KeyCode == Keys.Insert)
                {
                    if (masterRecordCount > 0)
                        if (addButton != null)
                            if (addButton.Enabled)
                                addButton.PerformClick();
                }
                else if (e.Shift && e.KeyCode == Keys.Return)
                {
                    if (detailRecordCount > 0)
                        if (updateButton != null)
                            if (updateButton.Enabled)
                                updateButton.PerformClick();
                }
                else if (e.Shift && e.KeyCode == Keys.Delete)
                {
                    if (detailRecordCount > 0)
                        if (deleteButton != null)
                            if (deleteButton.Enabled)
                                deleteButton.PerformClick();
                }
                else if (e.Shift && e.KeyCode == Keys.F5)
                {
                    if (detailRecordCount > 0)
                        if (viewButton != null)
                            if (viewButton.Enabled)
                                viewButton.PerformClick();
                }
                else if (e.Alt && e.KeyCode == Keys.F4)
                {
                    if (viewButton != null)
                        if (viewButton.Enabled)
                            viewButton.PerformClick();
                }
            }
            else if (hotkeyMode == HotkeyMode.SubDetail)
            {
                if (e.Alt && e.KeyCode == Keys.Insert)
                {
                    if (masterRecordCount > 0)
                        if (addButton != null)
                            if (addButton.Enabled)
                                addButton.PerformClick();
                }
                else if (e.Alt && e.KeyCode == Keys.Return)
                {
                    if (detailRecordCount > 0)
                        if (updateButton != null)
                            if (updateButton.Enabled)
                                updateButton.PerformClick();
                }
                else if (e.Alt && e.KeyCode == Keys.Delete)
                {
                    if (detailRecordCount > 0)
                        if (deleteButton != null)
                            if (deleteButton.Enabled)
                                deleteButton.PerformClick();
                }
                else if (e.Alt && e.KeyCode == Keys.F5)
                {
                    if (detailRecordCount > 0)
                        if (viewButton != null)
                            if (viewButton.Enabled)
                                viewButton.PerformClick();
                }
                else if (e.Alt && e.KeyCode == Keys.F4)
                {
                    if (viewButton != null)
                        if (viewButton.Enabled)
                            viewButton.PerformClick();
                }
            }
        }
        /// <summary>
        /// Maps F2 to the OK button and Escape to the cancel button of a dialog-style form. Each is
        /// clicked only when the button exists and is Enabled.
        /// </summary>
        protected static void SetHotKeyForDetailForm(Button okButton, Button cancelButton, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                if (okButton != null)
                    if (okButton.Enabled)
                        okButton.PerformClick();
            }
            else if (e.KeyCode == Keys.Escape)
                if (cancelButton != null)
                    if (cancelButton.Enabled)
                        cancelButton.PerformClick();
        }
        protected static void SetHotKeyForDetailForm(Janus.Windows.EditControls.UIButton okButton, Janus.Windows.EditControls.UIButton cancelButton, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                if (okButton != null)
                    if (okButton.Enabled)
                        okButton.PerformClick();
            }
            else if (e.KeyCode == Keys.Escape)
                if (cancelButton != null)
                    if (cancelButton.Enabled)
                        cancelButton.PerformClick();
        }
        /// <summary>
        /// For string columns whose filter editor is not a combo, cancels the grid's own filter and
        /// applies a Contains condition instead, so typed text matches anywhere in the cell. The
        /// value is taken from the current row's cell of the current column. Other column types
        /// keep the default filtering.
        /// </summary>
        protected void DataGridApplyingFilter(GridEX grid, CancelEventArgs e)
        {
            if (grid.CurrentColumn.DataTypeCode == TypeCode.String && grid.CurrentColumn.FilterEditType != FilterEditType.Combo)
            {
                e.Cancel = true;
                grid.RootTable.ApplyFilter(new GridEXFilterCondition(grid.CurrentColumn, ConditionOperator.Contains, grid.CurrentRow.Cells[grid.CurrentColumn].Value));
            }

        }

        /// <summary>
        /// Catches every exception from the lookup, so a null BtnAccess or a position beyond its
        /// length counts as denied and shows the same message.
        /// </summary>
        protected bool UserHasAccess(UserButtonAccess userBtnAccess)
        {
            try
            {
                // The enum value is one-based. For a value of 3 with BtnAccess "1101", the
                // character at index 2 is '0', so access is denied. A value of 0 gives start index
                // -1, which throws and lands in the catch.
                switch (BtnAccess.Substring(((int)userBtnAccess) - 1, 1))
                {
                    case "1":
                        return true;
                    default:
                        FMessageBox.Show("دسترسی شما به این قسمت محدود شده است.", "کاربر گرامی! " + CGolobalValue.User_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                }
            }
            catch
            {
                FMessageBox.Show("دسترسی شما به این قسمت محدود شده است.", "کاربر گرامی! " + CGolobalValue.User_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }

        /// <summary>
        /// Asks for a target file, overwrites it with the grid's export in the given mode, then
        /// opens it with the program registered for its type. Cancelling the dialog exports
        /// nothing. Any failure, including in the dialog, export or launch, is shown to the user
        /// and not rethrown.
        /// </summary>
        protected void CreateXLSFile(String XLSFileName, GridEX gridEX, ExportMode exportMode)
        {
            try
            {
                SaveFileDialog sfdXLSExport = new SaveFileDialog();
                sfdXLSExport.Filter = "Excel files (*.xls)|*.xls";
                sfdXLSExport.InitialDirectory = Application.StartupPath + "\\Excels";
                sfdXLSExport.FileName = XLSFileName;
                sfdXLSExport.FilterIndex = 2;
                sfdXLSExport.RestoreDirectory = true;

                DialogResult rs = sfdXLSExport.ShowDialog();
                if (rs == DialogResult.Cancel)
                    return;
                // An existing file is deleted first so the export starts from an empty file rather
                // than writing over old content.
                if (System.IO.File.Exists(sfdXLSExport.FileName))
                    System.IO.File.Delete(sfdXLSExport.FileName);
                GridEXExporter gridEXExp = new GridEXExporter();
                gridEXExp.GridEX = gridEX;
                gridEXExp.ExportMode = exportMode;
                // The stream from OpenFile is closed before the associated program starts.
                using (Stream xlsStream = sfdXLSExport.OpenFile())
                    gridEXExp.Export(xlsStream);
                // The exported file itself is started, so Windows chooses the application from the
                // .xls association.
                Process p = new Process();
                p.StartInfo.FileName = sfdXLSExport.FileName;
                p.Start();
            }
            catch (Exception ex)
            {
                FMessageBox.Show("خطا در ایجاد فایل اکسل" + "\r\n" + ex.Message, "خطا", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Builds the standard header values for printed reports: company name, Shamsi print date,
        /// phone, address, fax and manager. The Persian parameter names must match the names used in the
        /// report files. A new object is created for each entry so the list items do not share one
        /// instance.
        /// </summary>
        protected List<DORSANEXParameter> SetReportParameters()
        {
            List<DORSANEXParameter> lPar = new List<DORSANEXParameter>();
            DORSANEXParameter par = new DORSANEXParameter();
            par.ParameterName = "نام شرکت";
            par.ParameterValue = CGolobalValue.CompName;
            lPar.Add(par);
            par = new DORSANEXParameter();
            par.ParameterName = "تاریخ چاپ";
            par.ParameterValue = AHelper.ToShamsi(DateTime.Now);
            lPar.Add(par);
            par = new DORSANEXParameter();
            par.ParameterName = "تلفن شرکت";
            par.ParameterValue = CGolobalValue.CompTel;
            lPar.Add(par);
            par = new DORSANEXParameter();
            par.ParameterName = "آدرس شرکت";
            par.ParameterValue = CGolobalValue.CompAddress;
            lPar.Add(par);
            par = new DORSANEXParameter();
            par.ParameterName = "فکس شرکت";
            par.ParameterValue = CGolobalValue.CompFax;
            lPar.Add(par);
            par = new DORSANEXParameter();
            par.ParameterName = "نام مدیر";
            par.ParameterValue = CGolobalValue.CompStaf;
            lPar.Add(par);

            return lPar;

        }
        #region محاسبات مربوط به gridex
        /// <summary>
        /// Builds one record per column of every GridEX that is a direct child of the form; grids
        /// inside panels or other containers are not visited. Each record stores the column's
        /// DataMember as its key plus caption, width, visibility and position under the given
        /// template ID. All records are sent in one Insert_UpdateGridEx call together with the
        /// current user's GUCode.
        /// </summary>
        protected void SaveGridExProperties(Guid gTmplID)
        {
            List<FormGridExPropertiesModel> lGrd = new List<FormGridExPropertiesModel>();
            foreach (Control c in this.Controls)
            {
                if (c is GridEX)
                {
                    // Grids without a RootTable have no columns and are skipped.
                    if (((GridEX)c).RootTable != null)
                    for (int i = 0; i < ((GridEX)c).RootTable.Columns.Count; i++)
                    {
                        FormGridExPropertiesModel grd = new FormGridExPropertiesModel();
                        grd.TemplateID = gTmplID;
                        grd.GridExName = ((GridEX)c).Name;
                        grd.ColumnName = ((GridEX)c).RootTable.Columns[i].DataMember;
                        grd.ColumnText = ((GridEX)c).RootTable.Columns[i].Caption;
                        grd.ColumnWidth = ((GridEX)c).RootTable.Columns[i].Width;
                        grd.ColumnVisible = ((GridEX)c).RootTable.Columns[i].Visible;
                        grd.ColumnPosition = ((GridEX)c).RootTable.Columns[i].Position;
                        lGrd.Add(grd);
                    }

                }
            }
            try
            {
                FormsPropertiesBLL objFPBLL = new FormsPropertiesBLL();
                // Database errors are shown to the user and swallowed, so the caller cannot tell
                // whether the layout was saved.
                objFPBLL.Insert_UpdateGridEx(lGrd, CGolobalValue.GUCode, "");


            }
            catch (Exception ex)
            {
                FMessageBox.Show("خطا در زمان ثبت اطلاعات" + ex.Message, "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Restores a saved layout by matching records to columns on grid name and DataMember.
        /// Columns with no matching record keep their current settings. Like the save method, only
        /// direct child grids of the form are visited.
        /// </summary>
        protected void ReadGridExProperties(Guid gTmplID)
        {
            List<FormGridExPropertiesModel> lGrd = new List<FormGridExPropertiesModel>();

            FormsPropertiesBLL objFPBLL = new FormsPropertiesBLL();
            lGrd = objFPBLL.SelectGridExProperties(gTmplID, "");
            // An empty template leaves the designer layout untouched.
            if (lGrd.Count == 0)
                return;
            foreach (Control c in this.Controls)
            {
                if (c is GridEX)
                {
                    for (int i = 0; i < ((GridEX)c).RootTable.Columns.Count; i++)
                    {
                        foreach (FormGridExPropertiesModel g in lGrd)
                        {
                            // The break stops at the first matching record, so if a template holds
                            // duplicates for the same grid and column, the earliest one in the
                            // list wins.
                            if (((GridEX)c).Name == g.GridExName &&
                                ((GridEX)c).RootTable.Columns[i].DataMember == g.ColumnName)
                            {
                                ((GridEX)c).RootTable.Columns[i].Caption = g.ColumnText;
                                ((GridEX)c).RootTable.Columns[i].Width = g.ColumnWidth;
                                ((GridEX)c).RootTable.Columns[i].Visible = g.ColumnVisible;
                                // Position is applied only when it is 0 or greater, so a stored -1
                                // keeps the column where it is while the other settings still
                                // change.
                                if (g.ColumnPosition > -1)
                                    ((GridEX)c).RootTable.Columns[i].Position = g.ColumnPosition;
                                break;
                            }
                        }

                    }

                }
            }
        }
        /// <summary>
        /// Looks up the default template for this namespace, form and user code and applies it
        /// through ReadGridExProperties; if no default exists, the grids are left as they are.
        /// </summary>
        protected void ReadGridExPropertiesDefualt(String nameSpace, String formName, Guid GuCode)
        {
            FormsPropertiesBLL objFBLL = new FormsPropertiesBLL();
            FormPropertyTemplatesModel frm = objFBLL.SelectDefualtTemplate(nameSpace, formName, GuCode, "");
            if (frm == null)
                return;
            ReadGridExProperties(frm.TemplateID);
        }
        /// <summary>
        /// Unlike the template overload, these records are keyed by NameSpace and the form's Name
        /// instead of a template ID, and they carry no column position.
        /// </summary>
        protected void SaveGridExProperties()
        {
            List<FormGridExPropertiesModel> lGrd = new List<FormGridExPropertiesModel>();
            foreach (Control c in this.Controls)
            {
                if (c is GridEX)
                {
                    for (int i = 0; i < ((GridEX)c).RootTable.Columns.Count; i++)
                    {
                        FormGridExPropertiesModel grd = new FormGridExPropertiesModel();
                        grd.NameSpaceName = NameSpace;
                        grd.FormName = this.Name;
                        grd.GridExName = ((GridEX)c).Name;
                        grd.ColumnName = ((GridEX)c).RootTable.Columns[i].DataMember;
                        grd.ColumnText = ((GridEX)c).RootTable.Columns[i].Caption;
                        grd.ColumnWidth = ((GridEX)c).RootTable.Columns[i].Width;
                        grd.ColumnVisible = ((GridEX)c).RootTable.Columns[i].Visible;
                        lGrd.Add(grd);
                    }

                }
            }
            try
            {
                FormsPropertiesBLL objFPBLL = new FormsPropertiesBLL();
                objFPBLL.Insert_UpdateGridEx(lGrd, CGolobalValue.GUCode, "");


            }
            catch (Exception ex)
            {
                FMessageBox.Show("خطا در زمان ثبت اطلاعات" + ex.Message, "خطا", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }


        #endregion
        #region روند ساخت پنجره تنظیمات گرید
        /// <summary>
        /// Passed to FormGridTmpl and stored with untemplated layouts, so together with the form
        /// Name it identifies which form a saved layout belongs to.
        /// </summary>
        protected String NameSpace = "IndustrialAcc";
        protected SoftwareType m_SoftwareType = SoftwareType.Namadpa;
        /// <summary>
        /// Panels and field choosers are stored from slot 1 to index, and slot 0 stays empty, so at
        /// most 99 grids can get a settings panel.
        /// </summary>
        protected Janus.Windows.GridEX.GridEXFieldChooserControl[] fldChooser1 = new Janus.Windows.GridEX.GridEXFieldChooserControl[100];
        protected Panel[] pnlSettingGrid = new Panel[100];
        protected int index;
        /// <summary>
        /// Builds one settings panel per visible direct child grid. Each panel holds a field
        /// chooser bound to that grid and Save and Close buttons. The panels are placed over the
        /// grids' left edges, and index records how many were made for btnCloseSetting_Click.
        /// </summary>
        protected void MakePanelSetting()
        {
            index = 0;
            foreach (Control c in this.Controls)
            {
                // Column removal and dragging are switched on so the field chooser can drag
                // columns out of the grid and back in.
                if (c is GridEX && c.Visible == true)
                {
                    ((GridEX)c).AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
                    ((GridEX)c).AllowColumnDrag = true;
                    index = index + 1;
                    pnlSettingGrid[index] = new Panel();
                    pnlSettingGrid[index].Dock = DockStyle.None;
                    // Example: a grid at (10, 20) with height 300 gets a panel at (10, 70) sized
                    // 200×250. The field chooser inside it is 198×200, and both buttons sit at top
                    // 210 inside the panel.
                    pnlSettingGrid[index].Location = new System.Drawing.Point((((GridEX)c).Left), (((GridEX)c).Top) + 50);
                    pnlSettingGrid[index].Name = "pnlSettingGrid" + index.ToString();
                    pnlSettingGrid[index].Size = new System.Drawing.Size(200, ((GridEX)c).Height - 50);
                    pnlSettingGrid[index].TabIndex = 1000 + index;

                    fldChooser1[index] = new Janus.Windows.GridEX.GridEXFieldChooserControl();
                    pnlSettingGrid[index].Controls.Add(fldChooser1[index]);
                    fldChooser1[index].Dock = DockStyle.None;
                    fldChooser1[index].Location = new System.Drawing.Point(0, 0);
                    fldChooser1[index].Name = "fldChooser1" + index.ToString();
                    fldChooser1[index].Size = new System.Drawing.Size(198, ((GridEX)c).Height - 100);
                    fldChooser1[index].GridEX = (GridEX)c;

                    Button btnOKSetting = new Button();
                    btnOKSetting.Text = "ذخیره";
                    btnOKSetting.Left = 100;
                    btnOKSetting.Top = pnlSettingGrid[index].Height - 40;
                    // Every panel's Save button shares one handler, which saves the layout of all
                    // grids, not just the grid beside the clicked panel.
                    btnOKSetting.Click += new EventHandler(btnSaveSetting_Click);

                    Button btnCancelSetting = new Button();
                    btnCancelSetting.Text = "بستن";
                    btnCancelSetting.Left = 0;
                    btnCancelSetting.Top = pnlSettingGrid[index].Height - 40;
                    btnCancelSetting.Click += new EventHandler(btnCloseSetting_Click);

                    pnlSettingGrid[index].Controls.Add(btnOKSetting);
                    pnlSettingGrid[index].Controls.Add(btnCancelSetting);

                }
            }
            // Panels are added only after the loop because adding to this.Controls while
            // enumerating it would throw; BringToFront puts them on top of the grids.
            for (int i = 1; i <= index; i++)
            {
                this.Controls.Add(pnlSettingGrid[i]);
                pnlSettingGrid[i].BringToFront();
            }

        }
        /// <summary>
        /// Removes panels 1 to index and resets index to 0. Removing a control that is no longer on
        /// the form has no effect, and the empty catch ignores any other failure.
        /// </summary>
        protected void btnCloseSetting_Click(object sender, EventArgs e)
        {
            for (int i = 1; i <= index; i++)
            {
                try
                {
                    this.Controls.Remove(pnlSettingGrid[i]);
                }
                catch { }
            }
            index = 0;

        }
        /// <summary>
        /// Asks for a template through FormGridTmpl for this NameSpace and form. Only when that
        /// dialog returns OK does it store the current layout of all grids under the chosen
        /// TemplateID. The settings panels stay open afterwards.
        /// </summary>
        protected void btnSaveSetting_Click(object sender, EventArgs e)
        {
            ArgessAccWin.FormGridTmpl frmGT = new ArgessAccWin.FormGridTmpl(NameSpace, this.Name);
            if (frmGT.ShowDialog() == DialogResult.OK)
            {
                SaveGridExProperties(frmGT.TemplateID);

            }
        }
        #endregion
    }
}
