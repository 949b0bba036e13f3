namespace DORSANEX.IndustrialAcc
{
    partial class FormPinpFormula
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout GrdPinpFormulaDetail_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPinpFormula));
            Janus.Windows.GridEX.GridEXLayout GrdPinpFormulaIng_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtSecUnitQuantity = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.btnSecUnit = new Janus.Windows.EditControls.UIButton();
            this.label34 = new System.Windows.Forms.Label();
            this.txtSecUnitName = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.btnInv = new Janus.Windows.EditControls.UIButton();
            this.txtInv = new System.Windows.Forms.TextBox();
            this.btnProductionOrder = new Janus.Windows.EditControls.UIButton();
            this.btnKala = new Janus.Windows.EditControls.UIButton();
            this.txtAmount = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtCustName = new System.Windows.Forms.TextBox();
            this.txtKalaName = new System.Windows.Forms.TextBox();
            this.txtPinpFormulaName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtCustNo = new System.Windows.Forms.TextBox();
            this.txtKalaUnitName = new System.Windows.Forms.TextBox();
            this.txtProductionOrder = new System.Windows.Forms.TextBox();
            this.txtKalaNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPinpFormulaCode = new System.Windows.Forms.TextBox();
            this.lblCode = new System.Windows.Forms.Label();
            this.InvBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.GrdPinpFormulaDetail = new Janus.Windows.GridEX.GridEX();
            this.PinpFormulaDetailBS = new System.Windows.Forms.BindingSource(this.components);
            this.btnDelIng = new System.Windows.Forms.Button();
            this.btnEditIng = new System.Windows.Forms.Button();
            this.btnAddIng = new System.Windows.Forms.Button();
            this.txtKalaIng = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.GrdPinpFormulaIng = new Janus.Windows.GridEX.GridEX();
            this.PinpFormulaIngBS = new System.Windows.Forms.BindingSource(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InvBS)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdPinpFormulaDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PinpFormulaDetailBS)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdPinpFormulaIng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PinpFormulaIngBS)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnOk);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(0, 550);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(913, 56);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.publish_x;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(730, 19);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 28);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.tick;
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(819, 19);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(83, 28);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "ذخيره";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtSecUnitQuantity);
            this.groupBox1.Controls.Add(this.btnSecUnit);
            this.groupBox1.Controls.Add(this.label34);
            this.groupBox1.Controls.Add(this.txtSecUnitName);
            this.groupBox1.Controls.Add(this.label33);
            this.groupBox1.Controls.Add(this.btnInv);
            this.groupBox1.Controls.Add(this.txtInv);
            this.groupBox1.Controls.Add(this.btnProductionOrder);
            this.groupBox1.Controls.Add(this.btnKala);
            this.groupBox1.Controls.Add(this.txtAmount);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtCustName);
            this.groupBox1.Controls.Add(this.txtKalaName);
            this.groupBox1.Controls.Add(this.txtPinpFormulaName);
            this.groupBox1.Controls.Add(this.lblName);
            this.groupBox1.Controls.Add(this.txtCustNo);
            this.groupBox1.Controls.Add(this.txtKalaUnitName);
            this.groupBox1.Controls.Add(this.txtProductionOrder);
            this.groupBox1.Controls.Add(this.txtKalaNo);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtPinpFormulaCode);
            this.groupBox1.Controls.Add(this.lblCode);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(913, 111);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "مشخصات فرمول ساخت";
            // 
            // txtSecUnitQuantity
            // 
            this.txtSecUnitQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSecUnitQuantity.Location = new System.Drawing.Point(31, 78);
            this.txtSecUnitQuantity.Name = "txtSecUnitQuantity";
            this.txtSecUnitQuantity.Size = new System.Drawing.Size(70, 22);
            this.txtSecUnitQuantity.TabIndex = 15;
            this.txtSecUnitQuantity.Text = "0.00";
            this.txtSecUnitQuantity.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSecUnitQuantity.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // btnSecUnit
            // 
            this.btnSecUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSecUnit.Location = new System.Drawing.Point(160, 78);
            this.btnSecUnit.Name = "btnSecUnit";
            this.btnSecUnit.Size = new System.Drawing.Size(29, 22);
            this.btnSecUnit.TabIndex = 14;
            this.btnSecUnit.TabStop = false;
            this.btnSecUnit.Text = "...";
            this.btnSecUnit.Click += new System.EventHandler(this.btnSecUnit_Click);
            // 
            // label34
            // 
            this.label34.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(107, 82);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(40, 14);
            this.label34.TabIndex = 22;
            this.label34.Text = "مقدار2";
            // 
            // txtSecUnitName
            // 
            this.txtSecUnitName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSecUnitName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtSecUnitName.Location = new System.Drawing.Point(195, 78);
            this.txtSecUnitName.Name = "txtSecUnitName";
            this.txtSecUnitName.ReadOnly = true;
            this.txtSecUnitName.Size = new System.Drawing.Size(90, 22);
            this.txtSecUnitName.TabIndex = 13;
            this.txtSecUnitName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSecUnitName_KeyDown);
            // 
            // label33
            // 
            this.label33.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(291, 82);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(41, 14);
            this.label33.TabIndex = 20;
            this.label33.Text = "واحد 2";
            // 
            // btnInv
            // 
            this.btnInv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInv.Location = new System.Drawing.Point(554, 78);
            this.btnInv.Name = "btnInv";
            this.btnInv.Size = new System.Drawing.Size(28, 22);
            this.btnInv.TabIndex = 3;
            this.btnInv.TabStop = false;
            this.btnInv.Text = "...";
            this.btnInv.Click += new System.EventHandler(this.btnInv_Click);
            // 
            // txtInv
            // 
            this.txtInv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInv.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtInv.Location = new System.Drawing.Point(588, 78);
            this.txtInv.Name = "txtInv";
            this.txtInv.ReadOnly = true;
            this.txtInv.Size = new System.Drawing.Size(225, 22);
            this.txtInv.TabIndex = 2;
            this.txtInv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInv_KeyDown);
            // 
            // btnProductionOrder
            // 
            this.btnProductionOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProductionOrder.Location = new System.Drawing.Point(291, 22);
            this.btnProductionOrder.Name = "btnProductionOrder";
            this.btnProductionOrder.Size = new System.Drawing.Size(28, 22);
            this.btnProductionOrder.TabIndex = 5;
            this.btnProductionOrder.TabStop = false;
            this.btnProductionOrder.Text = "...";
            this.btnProductionOrder.Click += new System.EventHandler(this.btnProductionOrder_Click);
            // 
            // btnKala
            // 
            this.btnKala.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKala.Location = new System.Drawing.Point(291, 50);
            this.btnKala.Name = "btnKala";
            this.btnKala.Size = new System.Drawing.Size(28, 22);
            this.btnKala.TabIndex = 9;
            this.btnKala.TabStop = false;
            this.btnKala.Text = "...";
            this.btnKala.Click += new System.EventHandler(this.btnKala_Click);
            // 
            // txtAmount
            // 
            this.txtAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAmount.Location = new System.Drawing.Point(350, 78);
            this.txtAmount.MaxLength = 18;
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.Size = new System.Drawing.Size(85, 22);
            this.txtAmount.TabIndex = 12;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(441, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 14);
            this.label4.TabIndex = 16;
            this.label4.Text = "تعداد/مقدار*";
            // 
            // txtCustName
            // 
            this.txtCustName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtCustName.Location = new System.Drawing.Point(107, 22);
            this.txtCustName.Name = "txtCustName";
            this.txtCustName.ReadOnly = true;
            this.txtCustName.Size = new System.Drawing.Size(178, 22);
            this.txtCustName.TabIndex = 6;
            this.txtCustName.TabStop = false;
            // 
            // txtKalaName
            // 
            this.txtKalaName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKalaName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtKalaName.Location = new System.Drawing.Point(107, 50);
            this.txtKalaName.Name = "txtKalaName";
            this.txtKalaName.ReadOnly = true;
            this.txtKalaName.Size = new System.Drawing.Size(178, 22);
            this.txtKalaName.TabIndex = 10;
            this.txtKalaName.TabStop = false;
            // 
            // txtPinpFormulaName
            // 
            this.txtPinpFormulaName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPinpFormulaName.Location = new System.Drawing.Point(554, 50);
            this.txtPinpFormulaName.MaxLength = 50;
            this.txtPinpFormulaName.Name = "txtPinpFormulaName";
            this.txtPinpFormulaName.Size = new System.Drawing.Size(259, 22);
            this.txtPinpFormulaName.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(819, 54);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(74, 14);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "عنوان فرمول*";
            // 
            // txtCustNo
            // 
            this.txtCustNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustNo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtCustNo.Location = new System.Drawing.Point(31, 23);
            this.txtCustNo.Name = "txtCustNo";
            this.txtCustNo.ReadOnly = true;
            this.txtCustNo.Size = new System.Drawing.Size(70, 22);
            this.txtCustNo.TabIndex = 7;
            this.txtCustNo.TabStop = false;
            // 
            // txtKalaUnitName
            // 
            this.txtKalaUnitName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKalaUnitName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtKalaUnitName.Location = new System.Drawing.Point(31, 50);
            this.txtKalaUnitName.Name = "txtKalaUnitName";
            this.txtKalaUnitName.ReadOnly = true;
            this.txtKalaUnitName.Size = new System.Drawing.Size(70, 22);
            this.txtKalaUnitName.TabIndex = 11;
            this.txtKalaUnitName.TabStop = false;
            // 
            // txtProductionOrder
            // 
            this.txtProductionOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtProductionOrder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtProductionOrder.Location = new System.Drawing.Point(325, 22);
            this.txtProductionOrder.Name = "txtProductionOrder";
            this.txtProductionOrder.ReadOnly = true;
            this.txtProductionOrder.Size = new System.Drawing.Size(110, 22);
            this.txtProductionOrder.TabIndex = 4;
            this.txtProductionOrder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtProductionOrder_KeyDown);
            // 
            // txtKalaNo
            // 
            this.txtKalaNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKalaNo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtKalaNo.Location = new System.Drawing.Point(325, 50);
            this.txtKalaNo.Name = "txtKalaNo";
            this.txtKalaNo.ReadOnly = true;
            this.txtKalaNo.Size = new System.Drawing.Size(110, 22);
            this.txtKalaNo.TabIndex = 8;
            this.txtKalaNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKalaNo_KeyDown);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(441, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 14);
            this.label3.TabIndex = 0;
            this.label3.Text = "سفارش تولید";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(819, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "انبار*";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(441, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "محصول نیمه ساخته";
            // 
            // txtPinpFormulaCode
            // 
            this.txtPinpFormulaCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPinpFormulaCode.Location = new System.Drawing.Point(706, 22);
            this.txtPinpFormulaCode.MaxLength = 10;
            this.txtPinpFormulaCode.Name = "txtPinpFormulaCode";
            this.txtPinpFormulaCode.Size = new System.Drawing.Size(107, 22);
            this.txtPinpFormulaCode.TabIndex = 0;
            // 
            // lblCode
            // 
            this.lblCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new System.Drawing.Point(819, 24);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(60, 14);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "کد فرمول*";
            // 
            // InvBS
            // 
            this.InvBS.DataSource = typeof(Inventory.Entity.InvModel);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.GrdPinpFormulaDetail);
            this.groupBox3.Controls.Add(this.btnDelIng);
            this.groupBox3.Controls.Add(this.btnEditIng);
            this.groupBox3.Controls.Add(this.btnAddIng);
            this.groupBox3.Controls.Add(this.txtKalaIng);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 111);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox3.Size = new System.Drawing.Size(913, 256);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "محصول نهایی تکمیل شده";
            // 
            // GrdPinpFormulaDetail
            // 
            this.GrdPinpFormulaDetail.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpFormulaDetail.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpFormulaDetail.DataSource = this.PinpFormulaDetailBS;
            GrdPinpFormulaDetail_DesignTimeLayout.LayoutString = resources.GetString("GrdPinpFormulaDetail_DesignTimeLayout.LayoutString");
            this.GrdPinpFormulaDetail.DesignTimeLayout = GrdPinpFormulaDetail_DesignTimeLayout;
            this.GrdPinpFormulaDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdPinpFormulaDetail.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.GrdPinpFormulaDetail.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdPinpFormulaDetail.GroupByBoxVisible = false;
            this.GrdPinpFormulaDetail.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.GrdPinpFormulaDetail.Location = new System.Drawing.Point(3, 19);
            this.GrdPinpFormulaDetail.Name = "GrdPinpFormulaDetail";
            this.GrdPinpFormulaDetail.RecordNavigator = true;
            this.GrdPinpFormulaDetail.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdPinpFormulaDetail.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdPinpFormulaDetail.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.GrdPinpFormulaDetail.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpFormulaDetail.Size = new System.Drawing.Size(907, 233);
            this.GrdPinpFormulaDetail.TabIndex = 0;
            this.GrdPinpFormulaDetail.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdPinpFormulaDetail.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdPinpFormulaDetail.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdPinpFormulaDetail.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpFormulaDetail.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.TopFixed;
            this.GrdPinpFormulaDetail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdPinpFormulaDetail.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdPinpFormulaDetail.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdPinpFormulaDetail.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.GrdPinpFormulaDetail_DeletingRecord);
            this.GrdPinpFormulaDetail.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GrdPinpFormulaDetail_CellEdited);
            this.GrdPinpFormulaDetail.RecordsDeleted += new System.EventHandler(this.GrdPinpFormulaDetail_RecordsDeleted);
            this.GrdPinpFormulaDetail.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.GrdPinpFormulaDetail_UpdatingRecord);
            this.GrdPinpFormulaDetail.AddingRecord += new System.ComponentModel.CancelEventHandler(this.GrdPinpFormulaDetail_AddingRecord);
            this.GrdPinpFormulaDetail.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GrdPinpFormulaDetail_ColumnButtonClick);
            this.GrdPinpFormulaDetail.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.GrdPinpFormulaDetail_InitCustomEdit);
            this.GrdPinpFormulaDetail.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.GrdPinpFormulaDetail_EndCustomEdit);
            this.GrdPinpFormulaDetail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GrdPinpFormulaDetail_KeyDown);
            // 
            // PinpFormulaDetailBS
            // 
            this.PinpFormulaDetailBS.DataSource = typeof(DORSANEX.IndustrialAccModel.PinpFormulaDetailModel);
            // 
            // btnDelIng
            // 
            this.btnDelIng.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Delete_Ctrl_Del;
            this.btnDelIng.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDelIng.Location = new System.Drawing.Point(617, 22);
            this.btnDelIng.Name = "btnDelIng";
            this.btnDelIng.Size = new System.Drawing.Size(83, 26);
            this.btnDelIng.TabIndex = 2;
            this.btnDelIng.Text = "حذف";
            this.btnDelIng.UseVisualStyleBackColor = true;
            this.btnDelIng.Visible = false;
            // 
            // btnEditIng
            // 
            this.btnEditIng.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Edit_Crl_Enter;
            this.btnEditIng.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEditIng.Location = new System.Drawing.Point(706, 22);
            this.btnEditIng.Name = "btnEditIng";
            this.btnEditIng.Size = new System.Drawing.Size(83, 26);
            this.btnEditIng.TabIndex = 1;
            this.btnEditIng.Text = "ویرایش";
            this.btnEditIng.UseVisualStyleBackColor = true;
            this.btnEditIng.Visible = false;
            // 
            // btnAddIng
            // 
            this.btnAddIng.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.New_Ctrl_Insert;
            this.btnAddIng.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddIng.Location = new System.Drawing.Point(795, 22);
            this.btnAddIng.Name = "btnAddIng";
            this.btnAddIng.Size = new System.Drawing.Size(83, 26);
            this.btnAddIng.TabIndex = 0;
            this.btnAddIng.Text = "جدید";
            this.btnAddIng.UseVisualStyleBackColor = true;
            this.btnAddIng.Visible = false;
            // 
            // txtKalaIng
            // 
            this.txtKalaIng.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtKalaIng.Location = new System.Drawing.Point(369, 138);
            this.txtKalaIng.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtKalaIng.Name = "txtKalaIng";
            this.txtKalaIng.Size = new System.Drawing.Size(133, 22);
            this.txtKalaIng.TabIndex = 4;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.GrdPinpFormulaIng);
            this.groupBox4.Controls.Add(this.button1);
            this.groupBox4.Controls.Add(this.button2);
            this.groupBox4.Controls.Add(this.button3);
            this.groupBox4.Controls.Add(this.textBox1);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox4.Location = new System.Drawing.Point(0, 367);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox4.Size = new System.Drawing.Size(913, 183);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "مواد مصرفی در تکمیل کردن محصول";
            // 
            // GrdPinpFormulaIng
            // 
            this.GrdPinpFormulaIng.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpFormulaIng.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpFormulaIng.DataSource = this.PinpFormulaIngBS;
            GrdPinpFormulaIng_DesignTimeLayout.LayoutString = resources.GetString("GrdPinpFormulaIng_DesignTimeLayout.LayoutString");
            this.GrdPinpFormulaIng.DesignTimeLayout = GrdPinpFormulaIng_DesignTimeLayout;
            this.GrdPinpFormulaIng.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdPinpFormulaIng.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.GrdPinpFormulaIng.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdPinpFormulaIng.GroupByBoxVisible = false;
            this.GrdPinpFormulaIng.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.GrdPinpFormulaIng.Location = new System.Drawing.Point(3, 19);
            this.GrdPinpFormulaIng.Name = "GrdPinpFormulaIng";
            this.GrdPinpFormulaIng.RecordNavigator = true;
            this.GrdPinpFormulaIng.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdPinpFormulaIng.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdPinpFormulaIng.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.GrdPinpFormulaIng.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpFormulaIng.Size = new System.Drawing.Size(907, 160);
            this.GrdPinpFormulaIng.TabIndex = 5;
            this.GrdPinpFormulaIng.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdPinpFormulaIng.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdPinpFormulaIng.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdPinpFormulaIng.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpFormulaIng.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.TopFixed;
            this.GrdPinpFormulaIng.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdPinpFormulaIng.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdPinpFormulaIng.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdPinpFormulaIng.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.GrdPinpFormulaIng_DeletingRecord);
            this.GrdPinpFormulaIng.RecordsDeleted += new System.EventHandler(this.GrdPinpFormulaIng_RecordsDeleted);
            this.GrdPinpFormulaIng.RecordUpdated += new System.EventHandler(this.GrdPinpFormulaIng_RecordUpdated);
            this.GrdPinpFormulaIng.RecordAdded += new System.EventHandler(this.GrdPinpFormulaIng_RecordAdded);
            this.GrdPinpFormulaIng.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.GrdPinpFormulaIng_UpdatingRecord);
            this.GrdPinpFormulaIng.AddingRecord += new System.ComponentModel.CancelEventHandler(this.GrdPinpFormulaIng_AddingRecord);
            this.GrdPinpFormulaIng.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GrdPinpFormulaIng_ColumnButtonClick);
            this.GrdPinpFormulaIng.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.GrdPinpFormulaIng_InitCustomEdit);
            this.GrdPinpFormulaIng.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.GrdPinpFormulaIng_EndCustomEdit);
            this.GrdPinpFormulaIng.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GrdPinpFormulaIng_KeyDown);
            // 
            // PinpFormulaIngBS
            // 
            this.PinpFormulaIngBS.DataSource = typeof(DORSANEX.IndustrialAccModel.PinpFormulaIngModel);
            // 
            // button1
            // 
            this.button1.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Delete_Ctrl_Del;
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(617, 22);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(83, 26);
            this.button1.TabIndex = 2;
            this.button1.Text = "حذف";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            // 
            // button2
            // 
            this.button2.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Edit_Crl_Enter;
            this.button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button2.Location = new System.Drawing.Point(706, 22);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(83, 26);
            this.button2.TabIndex = 1;
            this.button2.Text = "ویرایش";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            // 
            // button3
            // 
            this.button3.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.New_Ctrl_Insert;
            this.button3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button3.Location = new System.Drawing.Point(795, 22);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(83, 26);
            this.button3.TabIndex = 0;
            this.button3.Text = "جدید";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.textBox1.Location = new System.Drawing.Point(369, 138);
            this.textBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(133, 22);
            this.textBox1.TabIndex = 4;
            // 
            // FormPinpFormula
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(913, 606);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "FormPinpFormula";
            this.Text = "تعریف فرمول تکمیل محصول";
            this.Load += new System.EventHandler(this.FormPinpFormula_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPinpFormula_KeyDown);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InvBS)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdPinpFormulaDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PinpFormulaDetailBS)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdPinpFormulaIng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PinpFormulaIngBS)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtAmount;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtKalaName;
        private System.Windows.Forms.TextBox txtPinpFormulaName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtKalaUnitName;
        private System.Windows.Forms.TextBox txtKalaNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPinpFormulaCode;
        private System.Windows.Forms.Label lblCode;
        private Janus.Windows.EditControls.UIButton btnKala;
        private System.Windows.Forms.BindingSource InvBS;
        private System.Windows.Forms.GroupBox groupBox3;
        private Janus.Windows.GridEX.GridEX GrdPinpFormulaDetail;
        private System.Windows.Forms.BindingSource PinpFormulaDetailBS;
        private System.Windows.Forms.Button btnDelIng;
        private System.Windows.Forms.Button btnEditIng;
        private System.Windows.Forms.Button btnAddIng;
        private System.Windows.Forms.TextBox txtKalaIng;
        private Janus.Windows.EditControls.UIButton btnInv;
        private System.Windows.Forms.TextBox txtInv;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtSecUnitQuantity;
        private Janus.Windows.EditControls.UIButton btnSecUnit;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox txtSecUnitName;
        private System.Windows.Forms.Label label33;
        private Janus.Windows.EditControls.UIButton btnProductionOrder;
        private System.Windows.Forms.TextBox txtCustName;
        private System.Windows.Forms.TextBox txtCustNo;
        private System.Windows.Forms.TextBox txtProductionOrder;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox4;
        private Janus.Windows.GridEX.GridEX GrdPinpFormulaIng;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.BindingSource PinpFormulaIngBS;
    }
}
