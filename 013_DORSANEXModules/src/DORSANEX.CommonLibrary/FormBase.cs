using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.Export;

namespace DORSANEX.CommonLibrary
{
    /// <summary>Base of the module forms: right-to-left Tahoma, keys seen by the form first, the user's button
    /// access string, Excel export of a grid and the standard report header values.</summary>
    public class FormBase : Form
    {
        /// <summary>The user's access string of this form (CGolobalValue.SetUserAccess); character n-1 is "1" where button n is allowed.</summary>
        protected string BtnAccess;

        /// <summary>A second access string, of a part of the form with its own access code; checked by UserHasAccess1.</summary>
        protected string BtnAccess1;

        /// <summary>Size each form (by Name) had when last closed in this session.</summary>
        static readonly Dictionary<string, System.Drawing.Size> SavedSizes = new Dictionary<string, System.Drawing.Size>();

        public FormBase()
        {
            Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 178);
            KeyPreview = true;
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>Mono leaves a combo box bound to a BindingSource without a selection when the list behind it is
        /// replaced by one of several items; here the selection follows the source's position again, before the form's
        /// Load handlers fill the lists.</summary>
        protected override void OnLoad(EventArgs e)
        {
            var controls = new List<Control> { this };
            for (int i = 0; i < controls.Count; i++) controls.AddRange(System.Linq.Enumerable.Cast<Control>(controls[i].Controls));
            foreach (var combo in System.Linq.Enumerable.OfType<ComboBox>(controls))
            {
                var source = combo.DataSource as BindingSource;
                if (source != null)
                    source.ListChanged += (s, a) => { if (combo.SelectedIndex != source.Position && source.Position < combo.Items.Count) combo.SelectedIndex = source.Position; };
            }
            base.OnLoad(e);
        }

        /// <summary>Lays the form out right to left, as the module forms are, at the size it was last closed with.</summary>
        protected void SetControlsProperties()
        {
            RightToLeft = RightToLeft.Yes;
            System.Drawing.Size size;
            if (SavedSizes.TryGetValue(Name, out size)) Size = size;
        }

        /// <summary>Keeps the form's size when it closes, for SetControlsProperties of its next opening.</summary>
        protected void SaveFormControlsProperties()
        {
            FormClosed += (s, e) => SavedSizes[Name] = Size;
        }

        /// <summary>True when BtnAccess1 allows the button (its enum value n is position n-1); the caller tells the user otherwise.</summary>
        protected bool UserHasAccess1(Enum userBtnAccess)
        {
            int i = Convert.ToInt32(userBtnAccess) - 1;
            return BtnAccess1 != null && i >= 0 && i < BtnAccess1.Length && BtnAccess1[i] == '1';
        }

        /// <summary>True when the access string allows the button (its enum value n is position n-1); else tells the user and returns false.</summary>
        protected bool UserHasAccess(Enum userBtnAccess)
        {
            int i = Convert.ToInt32(userBtnAccess) - 1;
            if (BtnAccess != null && i >= 0 && i < BtnAccess.Length && BtnAccess[i] == '1')
                return true;
            FMessageBox.Show("دسترسی شما به این قسمت محدود شده است.", "کاربر گرامی! " + CGolobalValue.User_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>Exports all rows of the grid (see the overload below).</summary>
        protected void CreateXLSFile(string XLSFileName, GridEX gridEX)
        {
            CreateXLSFile(XLSFileName, gridEX, ExportMode.AllRows);
        }

        /// <summary>Asks where to save, exports the grid there and opens the file; errors are shown.</summary>
        protected void CreateXLSFile(string XLSFileName, GridEX gridEX, ExportMode exportMode)
        {
            try
            {
                var dialog = new SaveFileDialog { Filter = "Excel files (*.xls)|*.xls", InitialDirectory = Path.Combine(Application.StartupPath, "Excels"), FileName = XLSFileName, RestoreDirectory = true };
                if (dialog.ShowDialog() == DialogResult.Cancel)
                    return;
                if (File.Exists(dialog.FileName))
                    File.Delete(dialog.FileName);
                using (Stream s = dialog.OpenFile())
                    new GridEXExporter { GridEX = gridEX, ExportMode = exportMode }.Export(s);
                Process.Start(dialog.FileName);
            }
            catch (Exception ex)
            {
                FMessageBox.Show("خطا در ایجاد فایل اکسل" + "\r\n" + ex.Message, "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Company name, print date (Shamsi), phone, address and fax, under the names the report files use.</summary>
        protected List<DORSANEXParameter> GetReportParameter()
        {
            var values = new[] { "نام شرکت", CGolobalValue.CompName, "تاریخ چاپ", AHelper.ToShamsi(DateTime.Now), "تلفن شرکت", CGolobalValue.CompTel,
                "آدرس شرکت", CGolobalValue.CompAddress, "فکس شرکت", CGolobalValue.CompFax };
            var list = new List<DORSANEXParameter>();
            for (int i = 0; i < values.Length; i += 2)
                list.Add(new DORSANEXParameter { ParameterName = values[i], ParameterValue = values[i + 1] });
            return list;
        }
    }
}
