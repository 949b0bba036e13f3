/*
 * A dialog that edits the transport details stored for one order group, keyed by a Guid. The Guid
 * constructor asks OrderGroupTransfersBLL for the existing record. If it finds one, InitForm
 * copies it into the text boxes. If not, it builds an empty model that carries only that Guid.
 * Saving, by the Ok button or F5, copies the boxes back into the same model, calls Insert, and
 * closes the dialog with OK. Cancel or Escape closes it with Cancel.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Commponet.MRM;
using DORSANEX.CRMBLL;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using DORSANEX.CommonLibrary;

using Commponet;
using Inventory.Data;
using Inventory.Entity;

namespace DORSANEX.CRM.Win {
	public class FormOrderGroupTransfers : Win.frmBase {
		/// <summary>
		/// The one model that the constructor, InitForm and btnOk_Click all read and write. After a
		/// save that succeeds, it also holds the id returned by Insert.
		/// </summary>
		private OrderGroupTransfersModel m_CurrentTransfers;

        public OrderGroupTransfersModel CurrentTransfers
        {
            get { return m_CurrentTransfers; }
            set
            {
                m_CurrentTransfers = value;
            }
        }

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtCarName;
		private System.Windows.Forms.Label lblCarName;
		private System.Windows.Forms.TextBox txtCarPelak;
		private System.Windows.Forms.Label lblCarPelak;
		private System.Windows.Forms.TextBox txtGovahiNameNo;
		private System.Windows.Forms.Label lblGovahiNameNo;
		private System.Windows.Forms.TextBox txtDriverName;
		private System.Windows.Forms.Label lblDriverName;
		private System.Windows.Forms.TextBox txtCompanyCode;
		private System.Windows.Forms.Label lblCompanyCode;
		private System.Windows.Forms.TextBox txtCompanyName;
		private System.Windows.Forms.Label lblCompanyName;
		private System.Windows.Forms.TextBox txtBarnameNo;
		private System.Windows.Forms.Label lblBarnameNo;
		private System.Windows.Forms.TextBox txtBarnameDate;
		private System.Windows.Forms.Label lblBarnameDate;
		private System.Windows.Forms.Label lblPrice;
		private System.Windows.Forms.TextBox txtBeforBargeNo;
		private System.Windows.Forms.Label lblBeforBargeNo;
		private System.Windows.Forms.TextBox txtAfterbargeNo;
		private System.Windows.Forms.Label lblAfterbargeNo;
		private System.Windows.Forms.TextBox txtFreeScale;
		private System.Windows.Forms.Label lblFreeScale;
		private System.Windows.Forms.TextBox txtPoorScale;
		private System.Windows.Forms.Label lblPoorScale;
		private System.Windows.Forms.Label lblUnitId;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.BindingSource UnitKalaBS;
        private Tools.MaskEditTextBox txtPrice;
        private TextBox txtVahed;
		private System.ComponentModel.IContainer components = null;



		/// <summary>
		/// This constructor leaves m_CurrentTransfers unset. It is only filled through the
		/// CurrentTransfers setter.
		/// </summary>
		public FormOrderGroupTransfers() {
			InitializeComponent();
		}

		public FormOrderGroupTransfers( Guid GOrderGroupID ) {
			InitializeComponent();
            
            // Replaces the type-only DataSource set in InitializeComponent with the loaded list of
            // units.
            UnitKalaBS.DataSource = KalaUnitData.SelectAll();

            m_CurrentTransfers = new OrderGroupTransfersBLL().SelectByOrderGroupID(GOrderGroupID);
            // A null result means no record exists for this group yet. The new model gets the
            // group's Guid so that the later Insert links to it.
            if (m_CurrentTransfers == null)
            {
                m_CurrentTransfers = new OrderGroupTransfersModel();
                m_CurrentTransfers.GOrderGroupID = GOrderGroupID;
            }
            else
            {
                InitForm();
            }
		}

		/// <summary>
		/// Runs only for a record that was found. Every field except UnitName goes through
		/// ToString, so the decimal fields show in the current culture's format. Price also
		/// overwrites the designer's "0".
		/// </summary>
		private void InitForm() {
			txtCarName.Text = m_CurrentTransfers.CarName.ToString();
			txtCarPelak.Text = m_CurrentTransfers.CarPelak.ToString();
			txtGovahiNameNo.Text = m_CurrentTransfers.GovahiNameNo.ToString();
			txtDriverName.Text = m_CurrentTransfers.DriverName.ToString();
			txtCompanyCode.Text = m_CurrentTransfers.CompanyCode.ToString();
			txtCompanyName.Text = m_CurrentTransfers.CompanyName.ToString();
			txtBarnameNo.Text = m_CurrentTransfers.BarnameNo.ToString();
			txtBarnameDate.Text = m_CurrentTransfers.BarnameDate.ToString();
			txtPrice.Text = m_CurrentTransfers.Price.ToString();
			txtBeforBargeNo.Text = m_CurrentTransfers.BeforBargeNo.ToString();
			txtAfterbargeNo.Text = m_CurrentTransfers.AfterbargeNo.ToString();
			txtFreeScale.Text = m_CurrentTransfers.FreeScale.ToString();
			txtPoorScale.Text = m_CurrentTransfers.PoorScale.ToString();
			txtVahed.Text = m_CurrentTransfers.UnitName;
		}
        
        private bool IsInputDataValid(OrderGroupTransfersModel item) {
			return true;
		}

		/// <summary>
		/// The string fields are assigned before the try. If a later parse fails, those fields are
		/// already changed in the model, and the form stays open so the user can correct the entry
		/// and press Ok again.
		/// </summary>
		private void btnOk_Click( object sender , System.EventArgs e ) {

            m_CurrentTransfers.CarName = txtCarName.Text;
            m_CurrentTransfers.CarPelak = txtCarPelak.Text;
            m_CurrentTransfers.GovahiNameNo = txtGovahiNameNo.Text;
            m_CurrentTransfers.DriverName = txtDriverName.Text;
            m_CurrentTransfers.CompanyCode = txtCompanyCode.Text;
            m_CurrentTransfers.CompanyName = txtCompanyName.Text;
            m_CurrentTransfers.BarnameNo = txtBarnameNo.Text;
            m_CurrentTransfers.BarnameDate = txtBarnameDate.Text;
            try
            {
                // Prefixing "0" lets an empty box parse as zero instead of throwing, and leaves a
                // typed number unchanged, e.g. "12.5" becomes "012.5", which parses as 12.5. A leading
                // sign or other text makes decimal.Parse throw, and the message below is shown.
                m_CurrentTransfers.Price = decimal.Parse("0" + txtPrice.Text);
                m_CurrentTransfers.BeforBargeNo = txtBeforBargeNo.Text;
                m_CurrentTransfers.AfterbargeNo = txtAfterbargeNo.Text;
                m_CurrentTransfers.FreeScale = decimal.Parse("0" + txtFreeScale.Text);
                m_CurrentTransfers.PoorScale = decimal.Parse("0" + txtPoorScale.Text);
                m_CurrentTransfers.UnitName = txtVahed.Text;
                // Insert is called whether or not the record was loaded in the constructor. Its
                // return value replaces the model's transfers id.
                m_CurrentTransfers.GOrderGroupTransfersID = new OrderGroupTransfersBLL().Insert(m_CurrentTransfers);
                FMessageBox.Show("اطلاعات با موفقیت ثبت شد", "ثبت اطلاعات", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The dialog closes with OK only after Insert returns. Any exception goes to the
                // catch, which shows the error and keeps the form open.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                FMessageBox.Show("در ذخیره اطلاعات خطا رخ داده است\r\n" + ex.Message, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

		private void btnCancel_Click( object sender, System.EventArgs e ) {
			// Nothing is copied from the boxes, so the model keeps whatever it held before.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void FormTransfers_KeyDown( object sender , System.Windows.Forms.KeyEventArgs e ) {
			// Return moves focus to the next control in tab order. Setting Handled stops the key's
			// default handling.
			if ( e.KeyCode == Keys.Return ) {
				this.ProcessTabKey( true );
				e.Handled = true;
			}
			// F5 and Escape call the button handlers directly with null arguments. This works
			// because neither handler reads sender or e.
			if ( e.KeyCode == Keys.F5 )
				btnOk_Click( null , null );
			if ( e.KeyCode == Keys.Escape )
				btnCancel_Click( null , null );
		}

		private void txtBarnameDate_KeyPress( object sender , System.Windows.Forms.KeyPressEventArgs e ) {
			// Passes sender and e by reference, so CFormTools.ChekDate can act on this keystroke
			// before the box shows it.
			CFormTools.ChekDate( ref sender , ref e );
		}

		private void txtFreeScale_KeyPress( object sender , System.Windows.Forms.KeyPressEventArgs e ) {
			CFormTools.ChekFloat( ref sender , ref e );
		}

		private void txtPoorScale_KeyPress( object sender , System.Windows.Forms.KeyPressEventArgs e ) {
			CFormTools.ChekFloat( ref sender , ref e );
		}

		#region Windows Form Designer generated code
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Tab order follows the grid from 0 to 13: txtPrice is 8 and txtVahed is 11, and the two
		/// Barge boxes come last at 12 and 13. Only the date and the two scale boxes get KeyPress
		/// filters. txtPrice starts as "0" with MaskType None.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOrderGroupTransfers));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtVahed = new System.Windows.Forms.TextBox();
            this.txtCarName = new System.Windows.Forms.TextBox();
            this.lblCarName = new System.Windows.Forms.Label();
            this.txtCarPelak = new System.Windows.Forms.TextBox();
            this.lblCarPelak = new System.Windows.Forms.Label();
            this.txtGovahiNameNo = new System.Windows.Forms.TextBox();
            this.lblGovahiNameNo = new System.Windows.Forms.Label();
            this.txtDriverName = new System.Windows.Forms.TextBox();
            this.lblDriverName = new System.Windows.Forms.Label();
            this.txtCompanyCode = new System.Windows.Forms.TextBox();
            this.lblCompanyCode = new System.Windows.Forms.Label();
            this.txtCompanyName = new System.Windows.Forms.TextBox();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.txtBarnameNo = new System.Windows.Forms.TextBox();
            this.lblBarnameNo = new System.Windows.Forms.Label();
            this.txtBarnameDate = new System.Windows.Forms.TextBox();
            this.lblBarnameDate = new System.Windows.Forms.Label();
            this.lblPrice = new System.Windows.Forms.Label();
            this.txtBeforBargeNo = new System.Windows.Forms.TextBox();
            this.lblBeforBargeNo = new System.Windows.Forms.Label();
            this.txtAfterbargeNo = new System.Windows.Forms.TextBox();
            this.lblAfterbargeNo = new System.Windows.Forms.Label();
            this.txtFreeScale = new System.Windows.Forms.TextBox();
            this.lblFreeScale = new System.Windows.Forms.Label();
            this.txtPoorScale = new System.Windows.Forms.TextBox();
            this.lblPoorScale = new System.Windows.Forms.Label();
            this.lblUnitId = new System.Windows.Forms.Label();
            this.UnitKalaBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.txtPrice = new Tools.MaskEditTextBox(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnitKalaBS)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtVahed);
            this.groupBox1.Controls.Add(this.txtPrice);
            this.groupBox1.Controls.Add(this.txtCarName);
            this.groupBox1.Controls.Add(this.lblCarName);
            this.groupBox1.Controls.Add(this.txtCarPelak);
            this.groupBox1.Controls.Add(this.lblCarPelak);
            this.groupBox1.Controls.Add(this.txtGovahiNameNo);
            this.groupBox1.Controls.Add(this.lblGovahiNameNo);
            this.groupBox1.Controls.Add(this.txtDriverName);
            this.groupBox1.Controls.Add(this.lblDriverName);
            this.groupBox1.Controls.Add(this.txtCompanyCode);
            this.groupBox1.Controls.Add(this.lblCompanyCode);
            this.groupBox1.Controls.Add(this.txtCompanyName);
            this.groupBox1.Controls.Add(this.lblCompanyName);
            this.groupBox1.Controls.Add(this.txtBarnameNo);
            this.groupBox1.Controls.Add(this.lblBarnameNo);
            this.groupBox1.Controls.Add(this.txtBarnameDate);
            this.groupBox1.Controls.Add(this.lblBarnameDate);
            this.groupBox1.Controls.Add(this.lblPrice);
            this.groupBox1.Controls.Add(this.txtBeforBargeNo);
            this.groupBox1.Controls.Add(this.lblBeforBargeNo);
            this.groupBox1.Controls.Add(this.txtAfterbargeNo);
            this.groupBox1.Controls.Add(this.lblAfterbargeNo);
            this.groupBox1.Controls.Add(this.txtFreeScale);
            this.groupBox1.Controls.Add(this.lblFreeScale);
            this.groupBox1.Controls.Add(this.txtPoorScale);
            this.groupBox1.Controls.Add(this.lblPoorScale);
            this.groupBox1.Controls.Add(this.lblUnitId);
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(667, 302);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // txtVahed
            // 
            this.txtVahed.Location = new System.Drawing.Point(396, 240);
            this.txtVahed.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtVahed.Name = "txtVahed";
            this.txtVahed.Size = new System.Drawing.Size(124, 23);
            this.txtVahed.TabIndex = 11;
            // 
            // txtCarName
            // 
            this.txtCarName.Location = new System.Drawing.Point(396, 24);
            this.txtCarName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCarName.Name = "txtCarName";
            this.txtCarName.Size = new System.Drawing.Size(124, 23);
            this.txtCarName.TabIndex = 0;
            // 
            // lblCarName
            // 
            this.lblCarName.AutoSize = true;
            this.lblCarName.Location = new System.Drawing.Point(526, 27);
            this.lblCarName.Name = "lblCarName";
            this.lblCarName.Size = new System.Drawing.Size(67, 16);
            this.lblCarName.TabIndex = 14;
            this.lblCarName.Text = "نام ماشين";
            // 
            // txtCarPelak
            // 
            this.txtCarPelak.Location = new System.Drawing.Point(55, 24);
            this.txtCarPelak.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCarPelak.Name = "txtCarPelak";
            this.txtCarPelak.Size = new System.Drawing.Size(124, 23);
            this.txtCarPelak.TabIndex = 1;
            // 
            // lblCarPelak
            // 
            this.lblCarPelak.AutoSize = true;
            this.lblCarPelak.Location = new System.Drawing.Point(185, 27);
            this.lblCarPelak.Name = "lblCarPelak";
            this.lblCarPelak.Size = new System.Drawing.Size(30, 16);
            this.lblCarPelak.TabIndex = 22;
            this.lblCarPelak.Text = "پلاك";
            // 
            // txtGovahiNameNo
            // 
            this.txtGovahiNameNo.Location = new System.Drawing.Point(396, 55);
            this.txtGovahiNameNo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtGovahiNameNo.Name = "txtGovahiNameNo";
            this.txtGovahiNameNo.Size = new System.Drawing.Size(124, 23);
            this.txtGovahiNameNo.TabIndex = 2;
            // 
            // lblGovahiNameNo
            // 
            this.lblGovahiNameNo.AutoSize = true;
            this.lblGovahiNameNo.Location = new System.Drawing.Point(526, 58);
            this.lblGovahiNameNo.Name = "lblGovahiNameNo";
            this.lblGovahiNameNo.Size = new System.Drawing.Size(100, 16);
            this.lblGovahiNameNo.TabIndex = 15;
            this.lblGovahiNameNo.Text = "شماره گواهينامه";
            // 
            // txtDriverName
            // 
            this.txtDriverName.Location = new System.Drawing.Point(55, 55);
            this.txtDriverName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtDriverName.Name = "txtDriverName";
            this.txtDriverName.Size = new System.Drawing.Size(124, 23);
            this.txtDriverName.TabIndex = 3;
            // 
            // lblDriverName
            // 
            this.lblDriverName.AutoSize = true;
            this.lblDriverName.Location = new System.Drawing.Point(185, 58);
            this.lblDriverName.Name = "lblDriverName";
            this.lblDriverName.Size = new System.Drawing.Size(58, 16);
            this.lblDriverName.TabIndex = 23;
            this.lblDriverName.Text = "نام راننده";
            // 
            // txtCompanyCode
            // 
            this.txtCompanyCode.Location = new System.Drawing.Point(396, 86);
            this.txtCompanyCode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCompanyCode.Name = "txtCompanyCode";
            this.txtCompanyCode.Size = new System.Drawing.Size(124, 23);
            this.txtCompanyCode.TabIndex = 4;
            // 
            // lblCompanyCode
            // 
            this.lblCompanyCode.AutoSize = true;
            this.lblCompanyCode.Location = new System.Drawing.Point(526, 89);
            this.lblCompanyCode.Name = "lblCompanyCode";
            this.lblCompanyCode.Size = new System.Drawing.Size(91, 16);
            this.lblCompanyCode.TabIndex = 16;
            this.lblCompanyCode.Text = "كد شركت حمل";
            // 
            // txtCompanyName
            // 
            this.txtCompanyName.Location = new System.Drawing.Point(55, 86);
            this.txtCompanyName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.Size = new System.Drawing.Size(124, 23);
            this.txtCompanyName.TabIndex = 5;
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.AutoSize = true;
            this.lblCompanyName.Location = new System.Drawing.Point(185, 89);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(94, 16);
            this.lblCompanyName.TabIndex = 24;
            this.lblCompanyName.Text = "نام شركت حمل";
            // 
            // txtBarnameNo
            // 
            this.txtBarnameNo.Location = new System.Drawing.Point(396, 117);
            this.txtBarnameNo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtBarnameNo.Name = "txtBarnameNo";
            this.txtBarnameNo.Size = new System.Drawing.Size(124, 23);
            this.txtBarnameNo.TabIndex = 6;
            // 
            // lblBarnameNo
            // 
            this.lblBarnameNo.AutoSize = true;
            this.lblBarnameNo.Location = new System.Drawing.Point(526, 120);
            this.lblBarnameNo.Name = "lblBarnameNo";
            this.lblBarnameNo.Size = new System.Drawing.Size(83, 16);
            this.lblBarnameNo.TabIndex = 17;
            this.lblBarnameNo.Text = "شماره بارنامه";
            // 
            // txtBarnameDate
            // 
            this.txtBarnameDate.Location = new System.Drawing.Point(55, 117);
            this.txtBarnameDate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtBarnameDate.Name = "txtBarnameDate";
            this.txtBarnameDate.Size = new System.Drawing.Size(124, 23);
            this.txtBarnameDate.TabIndex = 7;
            this.txtBarnameDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBarnameDate_KeyPress);
            // 
            // lblBarnameDate
            // 
            this.lblBarnameDate.AutoSize = true;
            this.lblBarnameDate.Location = new System.Drawing.Point(185, 120);
            this.lblBarnameDate.Name = "lblBarnameDate";
            this.lblBarnameDate.Size = new System.Drawing.Size(73, 16);
            this.lblBarnameDate.TabIndex = 25;
            this.lblBarnameDate.Text = "تاريخ بارنامه";
            // 
            // lblPrice
            // 
            this.lblPrice.AutoSize = true;
            this.lblPrice.Location = new System.Drawing.Point(526, 151);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(107, 16);
            this.lblPrice.TabIndex = 18;
            this.lblPrice.Text = "هزينه حمل بارنامه";
            // 
            // txtBeforBargeNo
            // 
            this.txtBeforBargeNo.Location = new System.Drawing.Point(55, 179);
            this.txtBeforBargeNo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtBeforBargeNo.Name = "txtBeforBargeNo";
            this.txtBeforBargeNo.Size = new System.Drawing.Size(124, 23);
            this.txtBeforBargeNo.TabIndex = 12;
            // 
            // lblBeforBargeNo
            // 
            this.lblBeforBargeNo.AutoSize = true;
            this.lblBeforBargeNo.Location = new System.Drawing.Point(185, 182);
            this.lblBeforBargeNo.Name = "lblBeforBargeNo";
            this.lblBeforBargeNo.Size = new System.Drawing.Size(194, 16);
            this.lblBeforBargeNo.TabIndex = 26;
            this.lblBeforBargeNo.Text = "شماره برگ باسكول قبل از بارگيري";
            // 
            // txtAfterbargeNo
            // 
            this.txtAfterbargeNo.Location = new System.Drawing.Point(55, 210);
            this.txtAfterbargeNo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAfterbargeNo.Name = "txtAfterbargeNo";
            this.txtAfterbargeNo.Size = new System.Drawing.Size(124, 23);
            this.txtAfterbargeNo.TabIndex = 13;
            // 
            // lblAfterbargeNo
            // 
            this.lblAfterbargeNo.AutoSize = true;
            this.lblAfterbargeNo.Location = new System.Drawing.Point(185, 213);
            this.lblAfterbargeNo.Name = "lblAfterbargeNo";
            this.lblAfterbargeNo.Size = new System.Drawing.Size(192, 16);
            this.lblAfterbargeNo.TabIndex = 27;
            this.lblAfterbargeNo.Text = "شماره برگ باسكول بعد از بارگيري";
            // 
            // txtFreeScale
            // 
            this.txtFreeScale.Location = new System.Drawing.Point(396, 179);
            this.txtFreeScale.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFreeScale.Name = "txtFreeScale";
            this.txtFreeScale.Size = new System.Drawing.Size(124, 23);
            this.txtFreeScale.TabIndex = 9;
            this.txtFreeScale.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFreeScale_KeyPress);
            // 
            // lblFreeScale
            // 
            this.lblFreeScale.AutoSize = true;
            this.lblFreeScale.Location = new System.Drawing.Point(526, 182);
            this.lblFreeScale.Name = "lblFreeScale";
            this.lblFreeScale.Size = new System.Drawing.Size(77, 16);
            this.lblFreeScale.TabIndex = 19;
            this.lblFreeScale.Text = " وزن بدون بار";
            // 
            // txtPoorScale
            // 
            this.txtPoorScale.Location = new System.Drawing.Point(396, 210);
            this.txtPoorScale.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPoorScale.Name = "txtPoorScale";
            this.txtPoorScale.Size = new System.Drawing.Size(124, 23);
            this.txtPoorScale.TabIndex = 10;
            this.txtPoorScale.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPoorScale_KeyPress);
            // 
            // lblPoorScale
            // 
            this.lblPoorScale.AutoSize = true;
            this.lblPoorScale.Location = new System.Drawing.Point(526, 213);
            this.lblPoorScale.Name = "lblPoorScale";
            this.lblPoorScale.Size = new System.Drawing.Size(56, 16);
            this.lblPoorScale.TabIndex = 20;
            this.lblPoorScale.Text = "وزن با بار";
            // 
            // lblUnitId
            // 
            this.lblUnitId.AutoSize = true;
            this.lblUnitId.Location = new System.Drawing.Point(526, 243);
            this.lblUnitId.Name = "lblUnitId";
            this.lblUnitId.Size = new System.Drawing.Size(32, 16);
            this.lblUnitId.TabIndex = 21;
            this.lblUnitId.Text = "واحد";
            // 
            // UnitKalaBS
            // 
            this.UnitKalaBS.DataSource = typeof(Inventory.Entity.KalaUnitEntity);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnOk);
            this.groupBox2.Location = new System.Drawing.Point(12, 319);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(667, 56);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(489, 17);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 31);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(578, 17);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(83, 31);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "ذخيره";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtPrice
            // 
            this.txtPrice.Location = new System.Drawing.Point(396, 148);
            this.txtPrice.MaskType = Tools.Enumerations.MaskTypeEnum.None;
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.SelectOnEntry = Tools.Enumerations.BooleanType.def;
            this.txtPrice.Size = new System.Drawing.Size(124, 23);
            this.txtPrice.TabIndex = 8;
            this.txtPrice.Text = "0";
            // 
            // FormOrderGroupTransfers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(689, 387);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.MinimizeBox = false;
            this.Name = "FormOrderGroupTransfers";
            this.Text = "اطلاعات حمل كالا";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormTransfers_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnitKalaBS)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
