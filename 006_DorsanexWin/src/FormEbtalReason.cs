/*
 * Provides the modal dialog that adds, edits, deletes or displays one reason record, with a code
 * and a title. The form mode given to the constructor decides two things: how the fields are
 * filled on open, and what pressing OK does. In every mode except Insert, the record is first
 * reloaded from EbtalReasonData by its ID. On success the dialog closes with DialogResult.OK. The
 * caller then reads CurrentEbtalReason to pick up the saved values, including a new ID after an
 * insert.
 */
using System;
using System.Windows.Forms;
using Dorsanex.Core;
using Dorsanex.Data;
using DORSANEX.CommonLibrary;

namespace Dorsanex.Win
{
    public class FormEbtalReason : FormBase
    {
        /// <summary>
        /// The caller reads this after the dialog closes. In non-Insert modes it is replaced by a
        /// freshly loaded instance, so it is not the object that was passed in.
        /// </summary>
        public EbtalReasonModel CurrentEbtalReason { get; set; }

        /// <summary>
        /// Fixed at construction; both InitForm and btnOk_Click branch on it.
        /// </summary>
        private FormMode m_FormMode;

        private GroupBox groupBox1;
        private TextBox txtEbtalReasonCode;
        private Label label1;
        private GroupBox groupBox5;
        private Button btnCancel;
        private Button btnOk;
        private TextBox txtEbtalReasonTitle;
        private Label label2;
        private System.ComponentModel.IContainer components = null;

        public FormEbtalReason(FormMode mode, EbtalReasonModel EbtalReasonM)
        {
            InitializeComponent();
            SetControlsProperties();
            m_FormMode = mode;
            CurrentEbtalReason = EbtalReasonM;
            // Must run after InitializeComponent, because the mode-specific setup writes into the
            // text boxes.
            InitForm();
        }

        private void InitForm()
        {
            switch (m_FormMode)
            {
                case FormMode.Insert: InsertInitForm(); break;
                case FormMode.Update: UpdateInitForm(); break;
                // Delete and View reuse the Update loading so that the fields show the stored
                // values, and then lock them.
                case FormMode.Delete: UpdateInitForm(); DeleteInitForm(); break;
                case FormMode.View: UpdateInitForm(); ShowInitForm(); break;
            }
        }

        /// <summary>
        /// Insert needs no setup: the caller passes a new model and the boxes start empty.
        /// </summary>
        private void InsertInitForm()
        {
        }

        private void UpdateInitForm()
        {
            // Precondition: the passed model's GEbtalReasonID names an existing record.
            CurrentEbtalReason = EbtalReasonData.Select(CurrentEbtalReason.GEbtalReasonID);
            txtEbtalReasonCode.Text = CurrentEbtalReason.EbtalReasonCode;
            txtEbtalReasonTitle.Text = CurrentEbtalReason.EbtalReasonTitle;
        }

        private void DeleteInitForm()
        {
            groupBox1.Enabled = false;
        }

        private void ShowInitForm()
        {
            groupBox1.Enabled = false;
            btnOk.Hide();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Input of only whitespace is rejected, but the untrimmed text is what gets stored.
            if (txtEbtalReasonCode.Text.Trim() == string.Empty)
            {
                FMessageBox.Show("کد را وارد نمایید", "خطای ورود اطلاعات", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            if (txtEbtalReasonTitle.Text.Trim() == string.Empty)
            {
                FMessageBox.Show("عنوان را وارد نمایید", "خطای ورود اطلاعات", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            // These fields are also assigned in Delete and View modes, where nothing saves them.
            CurrentEbtalReason.EbtalReasonCode = txtEbtalReasonCode.Text;
            CurrentEbtalReason.EbtalReasonTitle = txtEbtalReasonTitle.Text;

            switch (m_FormMode)
            {
                case FormMode.Insert:
                    CurrentEbtalReason.GCreatedBy = AHelper.GuCode;
                    CurrentEbtalReason.CreatedDate = AHelper.ToShamsi(DateTime.Now);
                    // The returned ID is kept on the model so the list form can add a complete
                    // row.
                    CurrentEbtalReason.GEbtalReasonID = EbtalReasonData.Insert(CurrentEbtalReason);
                    DialogResult = DialogResult.OK;
                    Close();
                    break;

                case FormMode.Update:
                    CurrentEbtalReason.GLastUpdatedBy = AHelper.GuCode;
                    CurrentEbtalReason.LastUpdatedDate = AHelper.ToShamsi(DateTime.Now);
                    EbtalReasonData.Update(CurrentEbtalReason);
                    DialogResult = DialogResult.OK;
                    Close();
                    break;

                case FormMode.Delete:
                    // If the delete fails, the dialog stays open with no result set.
                    if (EbtalReasonData.Delete(CurrentEbtalReason.GEbtalReasonID))
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    break;

                // View mode ends here without closing; OK is hidden there but still reachable
                // through F5.
                default:
                    return;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing a modal form without setting DialogResult leaves the caller with Cancel, so
            // no changes are applied.
            Close();
        }

        private void FormEbtalReason_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 acts like OK and Escape like Cancel; the handlers receive null arguments, which
            // they do not use.
            switch (e.KeyCode)
            {
                case Keys.F5:
                    btnOk_Click(null, null);
                    break;

                case Keys.Escape:
                    btnCancel_Click(null, null);
                    break;
            }
        }

        private void FormEbtalReason_Load(object sender, EventArgs e)
        {
            SaveFormControlsProperties();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEbtalReason));
            groupBox1 = new GroupBox();
            txtEbtalReasonCode = new TextBox();
            label1 = new Label();
            groupBox5 = new GroupBox();
            btnCancel = new Button();
            btnOk = new Button();
            txtEbtalReasonTitle = new TextBox();
            label2 = new Label();
            groupBox1.SuspendLayout();
            groupBox5.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(txtEbtalReasonTitle);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(txtEbtalReasonCode);
            groupBox1.Controls.Add(label1);
            groupBox1.Dock = DockStyle.Top;
            groupBox1.Location = new System.Drawing.Point(0, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(464, 138);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            // 
            // txtEbtalReasonCode
            // 
            txtEbtalReasonCode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtEbtalReasonCode.Location = new System.Drawing.Point(320, 51);
            txtEbtalReasonCode.MaxLength = 150;
            txtEbtalReasonCode.Name = "txtEbtalReasonCode";
            txtEbtalReasonCode.Size = new System.Drawing.Size(75, 23);
            txtEbtalReasonCode.TabIndex = 0;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(401, 54);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(20, 16);
            label1.TabIndex = 119;
            label1.Text = "کد";
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(btnCancel);
            groupBox5.Controls.Add(btnOk);
            groupBox5.Dock = DockStyle.Bottom;
            groupBox5.Location = new System.Drawing.Point(0, 144);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new System.Drawing.Size(464, 61);
            groupBox5.TabIndex = 1;
            groupBox5.TabStop = false;
            // 
            // btnCancel
            // 
            btnCancel.Image = (System.Drawing.Image)resources.GetObject("btnCancel.Image");
            btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnCancel.Location = new System.Drawing.Point(280, 20);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(83, 29);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "انصراف";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnOk
            // 
            btnOk.Image = (System.Drawing.Image)resources.GetObject("btnOk.Image");
            btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnOk.Location = new System.Drawing.Point(369, 20);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(83, 29);
            btnOk.TabIndex = 0;
            btnOk.Text = "تایید";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new EventHandler(btnOk_Click);
            // 
            // txtEbtalReasonTitle
            // 
            txtEbtalReasonTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtEbtalReasonTitle.Location = new System.Drawing.Point(52, 81);
            txtEbtalReasonTitle.MaxLength = 150;
            txtEbtalReasonTitle.Name = "txtEbtalReasonTitle";
            txtEbtalReasonTitle.Size = new System.Drawing.Size(343, 23);
            txtEbtalReasonTitle.TabIndex = 120;
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(401, 84);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(38, 16);
            label2.TabIndex = 121;
            label2.Text = "عنوان";
            // 
            // FormEbtalReason
            // 
            ClientSize = new System.Drawing.Size(464, 205);
            Controls.Add(groupBox5);
            Controls.Add(groupBox1);
            Name = "FormEbtalReason";
            Text = "تعریف دلیل ابطال";
            Load += new EventHandler(FormEbtalReason_Load);
            KeyDown += new KeyEventHandler(FormEbtalReason_KeyDown);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox5.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
