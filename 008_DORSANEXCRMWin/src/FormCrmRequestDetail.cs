/*
 * A modal dialog for editing one CRM request detail record; the caller picks a FormMode and passes
 * in a CrmRequestDetailModel. InitForm copies the model into the controls and locks or relabels
 * them to suit the mode. The Kala and request-type boxes are read-only and get their values only
 * from the two picker dialogs, whose IDs are kept in each box's Tag. On save, the inputs are
 * validated, the control values are written back into the same model field, and DialogResult is
 * set to OK. The caller then reads the result through CrmRequestDetail.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.CRMModel;

namespace DORSANEX.CRM.Win
{
    public class FormCrmRequestDetail : frmBase
    {
        /// <summary>
        /// Read only by InitForm. The parameterless constructor never sets it.
        /// </summary>
        private FormMode _showFormMode;
        private Label label1;
        private TextBox txtCrmRequestDetailNo;
        private TextBox txtDescription;
        private TextBox txtKalaNo;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Button btnKala;
        private GroupBox groupBox1;
        private CheckBox chkForcible;
        private GroupBox groupBox2;
        private Button btnCancel;
        private Button btnSave;
        private TextBox cmbRespondDate;
        private TextBox txtvahed1;
        private TextBox txtKalaName;
        private Button btnCrmRequestType;
        private TextBox txtCrmRequestTypeTitle;
        private Label label2;

        /// <summary>
        /// The model that InitForm reads from and btnSave_Click writes into. After an OK result,
        /// the caller gets the edited values from here.
        /// </summary>
        public CrmRequestDetailModel CrmRequestDetail { get => _CrmRequestDetail; set => _CrmRequestDetail = value; }
        CrmRequestDetailModel _CrmRequestDetail = new CrmRequestDetailModel();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only fills in the response date. No mode setup runs, so every other field starts empty.
        /// </summary>
        public FormCrmRequestDetail()
        {
            InitializeComponent();
            cmbRespondDate.Text = AHelper.ToShamsi(DateTime.Now);
        }

        public FormCrmRequestDetail(FormMode mode, DORSANEX.CRMModel.CrmRequestDetailModel crmRequestDetailModel)
        {
            InitializeComponent();
            _showFormMode = mode;
            _CrmRequestDetail = crmRequestDetailModel;
            InitForm();
        }

        private void InitForm()
        {
            // Delete and View first reuse UpdateInitForm to show the record, then apply their own
            // restrictions. Modes not listed here leave the controls as InitializeComponent built
            // them.
            switch (_showFormMode)
            {
                case FormMode.Insert:
                    InsertInitForm();
                    break;
                case FormMode.Update:
                    UpdateInitForm();
                    break;
                case FormMode.Delete:
                    UpdateInitForm();
                    DeleteInitForm();
                    break;
                case FormMode.View:
                    UpdateInitForm();
                    ViewInitForm();
                    break;
            }
        }

        private void ViewInitForm()
        {
            // All input controls sit inside groupBox1, so disabling it locks every field and both
            // picker buttons at once.
            groupBox1.Enabled = false;
            btnSave.Visible = false;
        }

        private void InsertInitForm()
        {
            cmbRespondDate.Text = AHelper.ToShamsi(DateTime.Now);
            txtCrmRequestDetailNo.Text = _CrmRequestDetail.CrmRequestDetailNo;
        }

        private void UpdateInitForm()
        {
           
            txtCrmRequestDetailNo.Text = _CrmRequestDetail.CrmRequestDetailNo;
            txtKalaNo.Text = _CrmRequestDetail.KalaNo;
            txtKalaNo.Tag = _CrmRequestDetail.GKalaID;
            txtKalaName.Text = _CrmRequestDetail.KalaName;
            txtvahed1.Text = _CrmRequestDetail.vahed1;
            txtCrmRequestTypeTitle.Text = _CrmRequestDetail.CrmRequestTypeTitle;
            txtCrmRequestTypeTitle.Tag = _CrmRequestDetail.GCrmRequestTypeID;
            cmbRespondDate.Text = AHelper.ToShamsi(_CrmRequestDetail.RespondDate);
            
            chkForcible.Checked = _CrmRequestDetail.Forcible;
            txtDescription.Text = _CrmRequestDetail.Description;
        }

        private void DeleteInitForm()
        {
            groupBox1.Enabled = false;
            // The save handler is unchanged in Delete mode. Pressing this button still validates,
            // copies the locked fields back into the model and returns OK.
            btnSave.Text = "حذف";
        }

        /// <summary>
        /// Checks run in order and stop at the first empty field, showing a message box. For an
        /// empty request type, no control gets focus.
        /// </summary>
        private bool IsInputValidData()
        {
            if (txtCrmRequestDetailNo.Text == string.Empty)
            {
                FMessageBox.Show("شماره نا معتبر است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                txtCrmRequestDetailNo.Focus();
                return false;
            }
            if (txtKalaNo.Text == string.Empty)
            {
                FMessageBox.Show("کالا انتخاب نشده است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                btnKala.Focus();
                return false;
            }
            if (txtCrmRequestTypeTitle.Text == string.Empty)
            {
                FMessageBox.Show("نوع درخواست نا معتبر است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            if (txtDescription.Text == string.Empty)
            {
                // An empty description is replaced with "-", so the saved Description is never an
                // empty string.
                txtDescription.Text = "-";
            }

            return true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!IsInputValidData()) return;
            _CrmRequestDetail.CrmRequestDetailNo = txtCrmRequestDetailNo.Text;
            // The Tag may hold a Guid (set by btnKala_Click or UpdateInitForm) or a string (set by
            // btnCrmRequestTypeClick). Both turn into the same text under ToString, so new Guid
            // parses either form.
            _CrmRequestDetail.GKalaID =new Guid(txtKalaNo.Tag.ToString()) ;
            _CrmRequestDetail.KalaNo = txtKalaNo.Text;
            _CrmRequestDetail.KalaName = txtKalaName.Text;
            _CrmRequestDetail.vahed1 = txtvahed1.Text;
            
            _CrmRequestDetail.GCrmRequestTypeID = new Guid(txtCrmRequestTypeTitle.Tag.ToString());
            _CrmRequestDetail.CrmRequestTypeTitle = txtCrmRequestTypeTitle.Text;
            // The date box text is turned back into a DateTime with AHelper.ToMiladi. This is the
            // reverse of the AHelper.ToShamsi call used to fill the box.
            _CrmRequestDetail.RespondDate = AHelper.ToMiladi(cmbRespondDate.Text);
            
            _CrmRequestDetail.Forcible = chkForcible.Checked;
            _CrmRequestDetail.Description = txtDescription.Text;
            // Setting DialogResult on a form shown with ShowDialog closes it and returns OK to the
            // caller. Close in btnCancel_Click returns Cancel instead.
            DialogResult = DialogResult.OK;

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormCrmRequestDetail_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    btnCancel_Click(null, null);
                    break;
                case Keys.F5:
                    // F5 calls the save handler directly, so validation still runs; it is
                    // ignored in View mode where the save button is hidden.
                    if (btnSave.Visible) btnSave_Click(null, null);
                    break;
            }
        }

        private void btnKala_Click(object sender, EventArgs e)
        {
          
          // The arguments are passed exactly as written. The picked item is read from KalaSelect
          // only after an OK result, so cancelling leaves the current Kala fields unchanged.
          BuyAndSale.FormKalaList f = new BuyAndSale.FormKalaList(System.Guid.Empty, System.Guid.Empty, false, "", 0, default(System.Guid), default(System.Guid), "", false);
            if (f.ShowDialog() == DialogResult.OK)
            {
                txtKalaNo.Text = f.KalaSelect.KalaNo;
                txtKalaNo.Tag = f.KalaSelect.GKalaID;
                txtKalaName.Text = f.KalaSelect.KalaName;
                txtvahed1.Text = f.KalaSelect.vahed1;
                
            }
        }

        private void btnCrmRequestType_Click(object sender, EventArgs e)
         {
             
            FormCrmRequestTypeMain f = new FormCrmRequestTypeMain( FormMode.View );
              if (f.ShowDialog() == DialogResult.OK) {
                // The ID is stored as a string here. btnSave_Click turns it back into a Guid.
                txtCrmRequestTypeTitle.Tag = f.CurrentCrmRequestType.GCrmRequestTypeID.ToString();
                txtCrmRequestTypeTitle.Text = f.CurrentCrmRequestType.CrmRequestTypeTitle;
            }
         }


        private void txtKalaNo_KeyDown(object sender, KeyEventArgs e)
        {
            // txtKalaNo is read-only, so the Space key is the keyboard way to open the Kala
            // picker.
            if (e.KeyCode == Keys.Space) btnKala_Click(null, null);

        }

      

        private void txtCrmRequestTypeTitle_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space) btnCrmRequestType_Click(null, null);

        }

        private void cmbRespondDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each key press typed into the date box goes to CFormTools.ChekDate, which gets both
            // the sender and the event by reference.
            Commponet.MRM.CFormTools.ChekDate(ref sender, ref  e);
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only base.Dispose does any work
            // unless the field is set somewhere else.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the inputs are in groupBox1 docked to the top, and the save and
        /// cancel buttons are in groupBox2 docked to the bottom. The number, Kala and request-type
        /// boxes are read-only with a pale yellow background. It also wires every event handler
        /// used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtCrmRequestDetailNo = new TextBox();
            this.txtDescription = new TextBox();
            this.txtKalaNo = new TextBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.chkForcible = new CheckBox();
            this.btnKala = new Button();
            this.groupBox1 = new GroupBox();
            this.label2 = new Label();
            this.cmbRespondDate = new TextBox();
            this.txtvahed1 = new TextBox();
            this.txtKalaName = new TextBox();
            this.btnCrmRequestType = new Button();
            this.txtCrmRequestTypeTitle = new TextBox();
            this.groupBox2 = new GroupBox();
            this.btnCancel = new Button();
            this.btnSave = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(555, 25);
            this.label1.Name = "label1";
            this.label1.Size = new Size(44, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "شماره";
            // 
            // txtCrmRequestDetailNo
            // 
            this.txtCrmRequestDetailNo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtCrmRequestDetailNo.BackColor = Color.FromArgb(255, 255, 225);
            this.txtCrmRequestDetailNo.Location = new Point(419, 22);
            this.txtCrmRequestDetailNo.MaxLength = 50;
            this.txtCrmRequestDetailNo.Name = "txtCrmRequestDetailNo";
            this.txtCrmRequestDetailNo.ReadOnly = true;
            this.txtCrmRequestDetailNo.Size = new Size(130, 23);
            this.txtCrmRequestDetailNo.TabIndex = 0;
            this.txtCrmRequestDetailNo.TabStop = false;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtDescription.Location = new Point(5, 167);
            this.txtDescription.MaxLength = 500;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(544, 127);
            this.txtDescription.TabIndex = 4;
            // 
            // txtKalaNo
            // 
            this.txtKalaNo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtKalaNo.BackColor = Color.FromArgb(255, 255, 225);
            this.txtKalaNo.Location = new Point(419, 51);
            this.txtKalaNo.Name = "txtKalaNo";
            this.txtKalaNo.ReadOnly = true;
            this.txtKalaNo.Size = new Size(130, 23);
            this.txtKalaNo.TabIndex = 0;
            this.txtKalaNo.KeyDown += new KeyEventHandler(this.txtKalaNo_KeyDown);
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(555, 138);
            this.label4.Name = "label4";
            this.label4.Size = new Size(73, 16);
            this.label4.TabIndex = 15;
            this.label4.Text = "مهلت پاسخ";
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(555, 170);
            this.label5.Name = "label5";
            this.label5.Size = new Size(92, 16);
            this.label5.TabIndex = 16;
            this.label5.Text = "شرح درخواست";
            // 
            // label6
            // 
            this.label6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(555, 112);
            this.label6.Name = "label6";
            this.label6.Size = new Size(84, 16);
            this.label6.TabIndex = 17;
            this.label6.Text = "نوع درخواست";
            // 
            // label7
            // 
            this.label7.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(555, 54);
            this.label7.Name = "label7";
            this.label7.Size = new Size(48, 16);
            this.label7.TabIndex = 18;
            this.label7.Text = "محصول";
            // 
            // chkForcible
            // 
            this.chkForcible.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkForcible.AutoSize = true;
            this.chkForcible.Location = new Point(239, 141);
            this.chkForcible.Name = "chkForcible";
            this.chkForcible.Size = new Size(64, 20);
            this.chkForcible.TabIndex = 3;
            this.chkForcible.Text = "اجباری";
            this.chkForcible.UseVisualStyleBackColor = true;
            // 
            // btnKala
            // 
            this.btnKala.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnKala.Location = new Point(380, 49);
            this.btnKala.Name = "btnKala";
            this.btnKala.Size = new Size(33, 25);
            this.btnKala.TabIndex = 2;
            this.btnKala.TabStop = false;
            this.btnKala.Text = "...";
            this.btnKala.UseVisualStyleBackColor = true;
            this.btnKala.Click += new EventHandler(this.btnKala_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cmbRespondDate);
            this.groupBox1.Controls.Add(this.txtvahed1);
            this.groupBox1.Controls.Add(this.txtKalaName);
            this.groupBox1.Controls.Add(this.btnCrmRequestType);
            this.groupBox1.Controls.Add(this.txtCrmRequestTypeTitle);
            this.groupBox1.Controls.Add(this.btnKala);
            this.groupBox1.Controls.Add(this.chkForcible);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtCrmRequestDetailNo);
            this.groupBox1.Controls.Add(this.txtDescription);
            this.groupBox1.Controls.Add(this.txtKalaNo);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Dock = DockStyle.Top;
            this.groupBox1.Location = new Point(5, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(653, 303);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(555, 83);
            this.label2.Name = "label2";
            this.label2.Size = new Size(82, 16);
            this.label2.TabIndex = 24;
            this.label2.Text = "واحد شمارش";
            // 
            // cmbRespondDate
            // 
            this.cmbRespondDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmbRespondDate.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 178);
            this.cmbRespondDate.Location = new Point(419, 138);
            this.cmbRespondDate.Margin = new Padding(3, 2, 3, 2);
            this.cmbRespondDate.Name = "cmbRespondDate";
            this.cmbRespondDate.RightToLeft = RightToLeft.Yes;
            this.cmbRespondDate.Size = new Size(130, 23);
            this.cmbRespondDate.TabIndex = 2;
            this.cmbRespondDate.KeyPress += new KeyPressEventHandler(this.cmbRespondDate_KeyPress);
            // 
            // txtvahed1
            // 
            this.txtvahed1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtvahed1.BackColor = Color.FromArgb(255, 255, 225);
            this.txtvahed1.Location = new Point(419, 80);
            this.txtvahed1.Name = "txtvahed1";
            this.txtvahed1.ReadOnly = true;
            this.txtvahed1.Size = new Size(130, 23);
            this.txtvahed1.TabIndex = 4;
            this.txtvahed1.TabStop = false;
            // 
            // txtKalaName
            // 
            this.txtKalaName.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtKalaName.BackColor = Color.FromArgb(255, 255, 225);
            this.txtKalaName.Location = new Point(5, 51);
            this.txtKalaName.Name = "txtKalaName";
            this.txtKalaName.ReadOnly = true;
            this.txtKalaName.Size = new Size(369, 23);
            this.txtKalaName.TabIndex = 3;
            this.txtKalaName.TabStop = false;
            // 
            // btnCrmRequestType
            // 
            this.btnCrmRequestType.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCrmRequestType.Location = new Point(270, 107);
            this.btnCrmRequestType.Name = "btnCrmRequestType";
            this.btnCrmRequestType.Size = new Size(33, 25);
            this.btnCrmRequestType.TabIndex = 6;
            this.btnCrmRequestType.TabStop = false;
            this.btnCrmRequestType.Text = "...";
            this.btnCrmRequestType.UseVisualStyleBackColor = true;
            this.btnCrmRequestType.Click += new EventHandler(this.btnCrmRequestType_Click);
            // 
            // txtCrmRequestTypeTitle
            // 
            this.txtCrmRequestTypeTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtCrmRequestTypeTitle.BackColor = Color.FromArgb(255, 255, 225);
            this.txtCrmRequestTypeTitle.Location = new Point(309, 109);
            this.txtCrmRequestTypeTitle.Name = "txtCrmRequestTypeTitle";
            this.txtCrmRequestTypeTitle.ReadOnly = true;
            this.txtCrmRequestTypeTitle.Size = new Size(240, 23);
            this.txtCrmRequestTypeTitle.TabIndex = 1;
            this.txtCrmRequestTypeTitle.KeyDown += new KeyEventHandler(this.txtCrmRequestTypeTitle_KeyDown);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnSave);
            this.groupBox2.Dock = DockStyle.Bottom;
            this.groupBox2.Location = new Point(5, 311);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(653, 61);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.Image = Properties.Resources.Cancel_Esc;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(479, 22);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(81, 29);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSave.Image = Properties.Resources.Ok_F2;
            this.btnSave.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSave.Location = new Point(566, 22);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(81, 29);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "ذخیره";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // FormCrmRequestDetail
            // 
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(663, 378);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = true;
            this.Name = "FormCrmRequestDetail";
            this.Text = "تعریف جزئیات درخواست";
            this.KeyDown += new KeyEventHandler(this.FormCrmRequestDetail_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
