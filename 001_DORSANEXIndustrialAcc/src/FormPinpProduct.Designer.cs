namespace DORSANEX.IndustrialAcc
{
    partial class FormPinpProduct
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout GrdPinpProductDetail_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPinpProduct));
            Janus.Windows.GridEX.GridEXLayout GrdPinpProductIng_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtDate = new System.Windows.Forms.TextBox();
            this.ChkPeymankar = new System.Windows.Forms.CheckBox();
            this.label35 = new System.Windows.Forms.Label();
            this.btnInv = new Janus.Windows.EditControls.UIButton();
            this.txtInv = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.txtRadyabiNo = new System.Windows.Forms.TextBox();
            this.txtSefareshNo = new System.Windows.Forms.TextBox();
            this.CmbWorkShift = new System.Windows.Forms.ComboBox();
            this.WorkShiftBS = new System.Windows.Forms.BindingSource(this.components);
            this.label30 = new System.Windows.Forms.Label();
            this.txtKalaSerial = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.txtSecUnitQuantity = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.txtAmount = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.btnCalcAgain = new Janus.Windows.EditControls.UIButton();
            this.txtToHH = new System.Windows.Forms.NumericUpDown();
            this.txtToMM = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.txtFromHH = new System.Windows.Forms.NumericUpDown();
            this.txtFromMM = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnPeymankar = new Janus.Windows.EditControls.UIButton();
            this.btnOrder = new Janus.Windows.EditControls.UIButton();
            this.btnFormula = new Janus.Windows.EditControls.UIButton();
            this.btnKalaSerial = new Janus.Windows.EditControls.UIButton();
            this.btnSecUnit = new Janus.Windows.EditControls.UIButton();
            this.label34 = new System.Windows.Forms.Label();
            this.btnKala = new Janus.Windows.EditControls.UIButton();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPeymankarName = new System.Windows.Forms.TextBox();
            this.txtOrderCustName = new System.Windows.Forms.TextBox();
            this.txtOrderDate = new System.Windows.Forms.TextBox();
            this.txtFormulaName = new System.Windows.Forms.TextBox();
            this.txtKalaName = new System.Windows.Forms.TextBox();
            this.txtAtf = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.txtSecUnitName = new System.Windows.Forms.TextBox();
            this.txtKalaUnitName = new System.Windows.Forms.TextBox();
            this.txtPeymankarCode = new System.Windows.Forms.TextBox();
            this.txtOrderCustNo = new System.Windows.Forms.TextBox();
            this.txtOrderNo = new System.Windows.Forms.TextBox();
            this.txtFormulaCode = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.txtKalaNo = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPinpProductNo = new System.Windows.Forms.TextBox();
            this.lblCode = new System.Windows.Forms.Label();
            this.txtpDesc = new System.Windows.Forms.TextBox();
            this.InvBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.GrdPinpProductDetail = new Janus.Windows.GridEX.GridEX();
            this.PinpProductDetailBS = new System.Windows.Forms.BindingSource(this.components);
            this.txtKalaIng = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.GrdPinpProductIng = new Janus.Windows.GridEX.GridEX();
            this.PinpProductIngBS = new System.Windows.Forms.BindingSource(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WorkShiftBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtToHH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtToMM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromHH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromMM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvBS)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdPinpProductDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PinpProductDetailBS)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdPinpProductIng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PinpProductIngBS)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnOk);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(3, 632);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(938, 58);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.publish_x;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(752, 22);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 30);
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
            this.btnOk.Location = new System.Drawing.Point(841, 22);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(83, 30);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "ذخيره";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.txtDate);
            this.groupBox1.Controls.Add(this.ChkPeymankar);
            this.groupBox1.Controls.Add(this.label35);
            this.groupBox1.Controls.Add(this.btnInv);
            this.groupBox1.Controls.Add(this.txtInv);
            this.groupBox1.Controls.Add(this.label32);
            this.groupBox1.Controls.Add(this.label31);
            this.groupBox1.Controls.Add(this.txtRadyabiNo);
            this.groupBox1.Controls.Add(this.txtSefareshNo);
            this.groupBox1.Controls.Add(this.CmbWorkShift);
            this.groupBox1.Controls.Add(this.label30);
            this.groupBox1.Controls.Add(this.txtKalaSerial);
            this.groupBox1.Controls.Add(this.txtSecUnitQuantity);
            this.groupBox1.Controls.Add(this.txtAmount);
            this.groupBox1.Controls.Add(this.btnCalcAgain);
            this.groupBox1.Controls.Add(this.txtToHH);
            this.groupBox1.Controls.Add(this.txtToMM);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.txtFromHH);
            this.groupBox1.Controls.Add(this.txtFromMM);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.btnPeymankar);
            this.groupBox1.Controls.Add(this.btnOrder);
            this.groupBox1.Controls.Add(this.btnFormula);
            this.groupBox1.Controls.Add(this.btnKalaSerial);
            this.groupBox1.Controls.Add(this.btnSecUnit);
            this.groupBox1.Controls.Add(this.label34);
            this.groupBox1.Controls.Add(this.btnKala);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtPeymankarName);
            this.groupBox1.Controls.Add(this.txtOrderCustName);
            this.groupBox1.Controls.Add(this.txtOrderDate);
            this.groupBox1.Controls.Add(this.txtFormulaName);
            this.groupBox1.Controls.Add(this.txtKalaName);
            this.groupBox1.Controls.Add(this.txtAtf);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.lblName);
            this.groupBox1.Controls.Add(this.txtSecUnitName);
            this.groupBox1.Controls.Add(this.txtKalaUnitName);
            this.groupBox1.Controls.Add(this.txtPeymankarCode);
            this.groupBox1.Controls.Add(this.txtOrderCustNo);
            this.groupBox1.Controls.Add(this.txtOrderNo);
            this.groupBox1.Controls.Add(this.txtFormulaCode);
            this.groupBox1.Controls.Add(this.label37);
            this.groupBox1.Controls.Add(this.txtKalaNo);
            this.groupBox1.Controls.Add(this.label33);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label36);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtPinpProductNo);
            this.groupBox1.Controls.Add(this.lblCode);
            this.groupBox1.Controls.Add(this.txtpDesc);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.groupBox1.Size = new System.Drawing.Size(938, 250);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "اطلاعات محصول نیمه ساخته / خام";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label11.Location = new System.Drawing.Point(370, 164);
            this.label11.Margin = new System.Windows.Forms.Padding(3);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(83, 14);
            this.label11.TabIndex = 47;
            this.label11.Text = "سفارش دهنده";
            // 
            // txtDate
            // 
            this.txtDate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtDate.Location = new System.Drawing.Point(370, 20);
            this.txtDate.MaxLength = 50;
            this.txtDate.Name = "txtDate";
            this.txtDate.Size = new System.Drawing.Size(120, 22);
            this.txtDate.TabIndex = 1;
            this.txtDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDate_KeyPress);
            // 
            // ChkPeymankar
            // 
            this.ChkPeymankar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ChkPeymankar.AutoSize = true;
            this.ChkPeymankar.Location = new System.Drawing.Point(592, 189);
            this.ChkPeymankar.Name = "ChkPeymankar";
            this.ChkPeymankar.Size = new System.Drawing.Size(238, 20);
            this.ChkPeymankar.TabIndex = 31;
            this.ChkPeymankar.Text = "این کار توسط پیمانکار انجام شده است";
            this.ChkPeymankar.UseVisualStyleBackColor = true;
            this.ChkPeymankar.CheckedChanged += new System.EventHandler(this.ChkPeymankar_CheckedChanged);
            // 
            // label35
            // 
            this.label35.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label35.Location = new System.Drawing.Point(835, 220);
            this.label35.Margin = new System.Windows.Forms.Padding(3);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(31, 14);
            this.label35.TabIndex = 42;
            this.label35.Text = "شرح";
            // 
            // btnInv
            // 
            this.btnInv.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnInv.Location = new System.Drawing.Point(571, 75);
            this.btnInv.Name = "btnInv";
            this.btnInv.Size = new System.Drawing.Size(28, 25);
            this.btnInv.TabIndex = 7;
            this.btnInv.TabStop = false;
            this.btnInv.Text = "...";
            this.btnInv.Click += new System.EventHandler(this.btnInv_Click);
            // 
            // txtInv
            // 
            this.txtInv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInv.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtInv.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtInv.Location = new System.Drawing.Point(605, 76);
            this.txtInv.Name = "txtInv";
            this.txtInv.ReadOnly = true;
            this.txtInv.Size = new System.Drawing.Size(224, 22);
            this.txtInv.TabIndex = 6;
            this.txtInv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInv_KeyDown);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label32.Location = new System.Drawing.Point(510, 136);
            this.label32.Margin = new System.Windows.Forms.Padding(3);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(76, 14);
            this.label32.TabIndex = 46;
            this.label32.Text = "شماره ردیابی";
            // 
            // label31
            // 
            this.label31.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label31.Location = new System.Drawing.Point(835, 136);
            this.label31.Margin = new System.Windows.Forms.Padding(3);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(85, 14);
            this.label31.TabIndex = 40;
            this.label31.Text = "شماره سفارش";
            // 
            // txtRadyabiNo
            // 
            this.txtRadyabiNo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtRadyabiNo.Location = new System.Drawing.Point(370, 132);
            this.txtRadyabiNo.MaxLength = 50;
            this.txtRadyabiNo.Name = "txtRadyabiNo";
            this.txtRadyabiNo.Size = new System.Drawing.Size(130, 22);
            this.txtRadyabiNo.TabIndex = 13;
            // 
            // txtSefareshNo
            // 
            this.txtSefareshNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSefareshNo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtSefareshNo.Location = new System.Drawing.Point(700, 132);
            this.txtSefareshNo.MaxLength = 50;
            this.txtSefareshNo.Name = "txtSefareshNo";
            this.txtSefareshNo.Size = new System.Drawing.Size(130, 22);
            this.txtSefareshNo.TabIndex = 12;
            // 
            // CmbWorkShift
            // 
            this.CmbWorkShift.DataSource = this.WorkShiftBS;
            this.CmbWorkShift.DisplayMember = "WorkShiftTitle";
            this.CmbWorkShift.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbWorkShift.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.CmbWorkShift.FormattingEnabled = true;
            this.CmbWorkShift.Location = new System.Drawing.Point(11, 132);
            this.CmbWorkShift.Name = "CmbWorkShift";
            this.CmbWorkShift.Size = new System.Drawing.Size(260, 22);
            this.CmbWorkShift.TabIndex = 28;
            this.CmbWorkShift.ValueMember = "GWorkShiftId";
            // 
            // WorkShiftBS
            // 
            this.WorkShiftBS.DataSource = typeof(DORSANEX.IndustrialAccModel.WorkShiftModel);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label30.Location = new System.Drawing.Point(277, 136);
            this.label30.Margin = new System.Windows.Forms.Padding(3);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(47, 14);
            this.label30.TabIndex = 53;
            this.label30.Text = "شیفت*";
            // 
            // txtKalaSerial
            // 
            this.txtKalaSerial.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtKalaSerial.Location = new System.Drawing.Point(196, 76);
            this.txtKalaSerial.Name = "txtKalaSerial";
            this.txtKalaSerial.ReadOnly = true;
            this.txtKalaSerial.Size = new System.Drawing.Size(75, 22);
            this.txtKalaSerial.TabIndex = 23;
            this.txtKalaSerial.Text = "0";
            this.txtKalaSerial.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtKalaSerial.Value = 0;
            this.txtKalaSerial.ValueType = Janus.Windows.GridEX.NumericEditValueType.Int32;
            this.txtKalaSerial.Validating += new System.ComponentModel.CancelEventHandler(this.txtAmount_Validating);
            // 
            // txtSecUnitQuantity
            // 
            this.txtSecUnitQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtSecUnitQuantity.Location = new System.Drawing.Point(11, 104);
            this.txtSecUnitQuantity.Name = "txtSecUnitQuantity";
            this.txtSecUnitQuantity.Size = new System.Drawing.Size(70, 22);
            this.txtSecUnitQuantity.TabIndex = 27;
            this.txtSecUnitQuantity.Text = "0.00";
            this.txtSecUnitQuantity.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSecUnitQuantity.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.txtSecUnitQuantity.Validating += new System.ComponentModel.CancelEventHandler(this.txtAmount_Validating);
            // 
            // txtAmount
            // 
            this.txtAmount.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtAmount.Location = new System.Drawing.Point(414, 76);
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.Size = new System.Drawing.Size(79, 22);
            this.txtAmount.TabIndex = 17;
            this.txtAmount.Text = "0.00";
            this.txtAmount.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtAmount.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.txtAmount.Validating += new System.ComponentModel.CancelEventHandler(this.txtAmount_Validating);
            // 
            // btnCalcAgain
            // 
            this.btnCalcAgain.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnCalcAgain.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Macro;
            this.btnCalcAgain.Location = new System.Drawing.Point(369, 75);
            this.btnCalcAgain.Name = "btnCalcAgain";
            this.btnCalcAgain.Size = new System.Drawing.Size(39, 25);
            this.btnCalcAgain.TabIndex = 18;
            this.btnCalcAgain.TabStop = false;
            this.btnCalcAgain.Click += new System.EventHandler(this.btnCalcAgain_Click);
            // 
            // txtToHH
            // 
            this.txtToHH.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtToHH.Location = new System.Drawing.Point(23, 48);
            this.txtToHH.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.txtToHH.Name = "txtToHH";
            this.txtToHH.Size = new System.Drawing.Size(41, 22);
            this.txtToHH.TabIndex = 21;
            // 
            // txtToMM
            // 
            this.txtToMM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtToMM.Location = new System.Drawing.Point(82, 48);
            this.txtToMM.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.txtToMM.Name = "txtToMM";
            this.txtToMM.Size = new System.Drawing.Size(41, 22);
            this.txtToMM.TabIndex = 22;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label7.Location = new System.Drawing.Point(66, 52);
            this.label7.Margin = new System.Windows.Forms.Padding(3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(11, 14);
            this.label7.TabIndex = 56;
            this.label7.Text = ":";
            // 
            // txtFromHH
            // 
            this.txtFromHH.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtFromHH.Location = new System.Drawing.Point(174, 48);
            this.txtFromHH.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.txtFromHH.Name = "txtFromHH";
            this.txtFromHH.Size = new System.Drawing.Size(41, 22);
            this.txtFromHH.TabIndex = 20;
            // 
            // txtFromMM
            // 
            this.txtFromMM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtFromMM.Location = new System.Drawing.Point(228, 48);
            this.txtFromMM.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.txtFromMM.Name = "txtFromMM";
            this.txtFromMM.Size = new System.Drawing.Size(43, 22);
            this.txtFromMM.TabIndex = 19;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label12.Location = new System.Drawing.Point(215, 52);
            this.label12.Margin = new System.Windows.Forms.Padding(3);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(11, 14);
            this.label12.TabIndex = 54;
            this.label12.Text = ":";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label8.Location = new System.Drawing.Point(124, 52);
            this.label8.Margin = new System.Windows.Forms.Padding(3);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 14);
            this.label8.TabIndex = 55;
            this.label8.Text = "پایان*";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label9.Location = new System.Drawing.Point(277, 52);
            this.label9.Margin = new System.Windows.Forms.Padding(3);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 14);
            this.label9.TabIndex = 50;
            this.label9.Text = "شروع*";
            // 
            // btnPeymankar
            // 
            this.btnPeymankar.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnPeymankar.Location = new System.Drawing.Point(337, 187);
            this.btnPeymankar.Name = "btnPeymankar";
            this.btnPeymankar.Size = new System.Drawing.Size(29, 25);
            this.btnPeymankar.TabIndex = 33;
            this.btnPeymankar.TabStop = false;
            this.btnPeymankar.Text = "...";
            this.btnPeymankar.Click += new System.EventHandler(this.btnPeymankar_Click);
            // 
            // btnOrder
            // 
            this.btnOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOrder.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnOrder.Location = new System.Drawing.Point(693, 159);
            this.btnOrder.Name = "btnOrder";
            this.btnOrder.Size = new System.Drawing.Size(29, 25);
            this.btnOrder.TabIndex = 15;
            this.btnOrder.TabStop = false;
            this.btnOrder.Text = "...";
            this.btnOrder.Click += new System.EventHandler(this.btnOrder_Click);
            // 
            // btnFormula
            // 
            this.btnFormula.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFormula.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnFormula.Location = new System.Drawing.Point(693, 47);
            this.btnFormula.Name = "btnFormula";
            this.btnFormula.Size = new System.Drawing.Size(29, 25);
            this.btnFormula.TabIndex = 4;
            this.btnFormula.TabStop = false;
            this.btnFormula.Text = "...";
            this.btnFormula.Click += new System.EventHandler(this.btnFormula_Click);
            // 
            // btnKalaSerial
            // 
            this.btnKalaSerial.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnKalaSerial.Location = new System.Drawing.Point(163, 75);
            this.btnKalaSerial.Name = "btnKalaSerial";
            this.btnKalaSerial.Size = new System.Drawing.Size(29, 25);
            this.btnKalaSerial.TabIndex = 24;
            this.btnKalaSerial.TabStop = false;
            this.btnKalaSerial.Text = "...";
            this.btnKalaSerial.Click += new System.EventHandler(this.btnKalaSerial_Click);
            // 
            // btnSecUnit
            // 
            this.btnSecUnit.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnSecUnit.Location = new System.Drawing.Point(163, 103);
            this.btnSecUnit.Name = "btnSecUnit";
            this.btnSecUnit.Size = new System.Drawing.Size(29, 25);
            this.btnSecUnit.TabIndex = 26;
            this.btnSecUnit.TabStop = false;
            this.btnSecUnit.Text = "...";
            this.btnSecUnit.Click += new System.EventHandler(this.btnSecUnit_Click);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label34.Location = new System.Drawing.Point(87, 108);
            this.label34.Margin = new System.Windows.Forms.Padding(3);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(70, 14);
            this.label34.TabIndex = 57;
            this.label34.Text = "تعداد/مقدار*";
            // 
            // btnKala
            // 
            this.btnKala.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKala.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnKala.Location = new System.Drawing.Point(693, 103);
            this.btnKala.Name = "btnKala";
            this.btnKala.Size = new System.Drawing.Size(29, 25);
            this.btnKala.TabIndex = 9;
            this.btnKala.TabStop = false;
            this.btnKala.Text = "...";
            this.btnKala.Click += new System.EventHandler(this.btnKala_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label4.Location = new System.Drawing.Point(497, 80);
            this.label4.Margin = new System.Windows.Forms.Padding(3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 14);
            this.label4.TabIndex = 44;
            this.label4.Text = "تعداد/مقدار*";
            // 
            // txtPeymankarName
            // 
            this.txtPeymankarName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtPeymankarName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtPeymankarName.Location = new System.Drawing.Point(11, 188);
            this.txtPeymankarName.Name = "txtPeymankarName";
            this.txtPeymankarName.ReadOnly = true;
            this.txtPeymankarName.Size = new System.Drawing.Size(318, 22);
            this.txtPeymankarName.TabIndex = 34;
            this.txtPeymankarName.TabStop = false;
            // 
            // txtOrderCustName
            // 
            this.txtOrderCustName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtOrderCustName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtOrderCustName.Location = new System.Drawing.Point(11, 160);
            this.txtOrderCustName.Name = "txtOrderCustName";
            this.txtOrderCustName.ReadOnly = true;
            this.txtOrderCustName.Size = new System.Drawing.Size(259, 22);
            this.txtOrderCustName.TabIndex = 30;
            this.txtOrderCustName.TabStop = false;
            // 
            // txtOrderDate
            // 
            this.txtOrderDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOrderDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtOrderDate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtOrderDate.Location = new System.Drawing.Point(487, 160);
            this.txtOrderDate.Name = "txtOrderDate";
            this.txtOrderDate.ReadOnly = true;
            this.txtOrderDate.Size = new System.Drawing.Size(200, 22);
            this.txtOrderDate.TabIndex = 16;
            this.txtOrderDate.TabStop = false;
            // 
            // txtFormulaName
            // 
            this.txtFormulaName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFormulaName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtFormulaName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtFormulaName.Location = new System.Drawing.Point(369, 48);
            this.txtFormulaName.Name = "txtFormulaName";
            this.txtFormulaName.ReadOnly = true;
            this.txtFormulaName.Size = new System.Drawing.Size(318, 22);
            this.txtFormulaName.TabIndex = 5;
            this.txtFormulaName.TabStop = false;
            // 
            // txtKalaName
            // 
            this.txtKalaName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKalaName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtKalaName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtKalaName.Location = new System.Drawing.Point(486, 104);
            this.txtKalaName.Name = "txtKalaName";
            this.txtKalaName.ReadOnly = true;
            this.txtKalaName.Size = new System.Drawing.Size(201, 22);
            this.txtKalaName.TabIndex = 10;
            this.txtKalaName.TabStop = false;
            // 
            // txtAtf
            // 
            this.txtAtf.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtAtf.Location = new System.Drawing.Point(176, 20);
            this.txtAtf.MaxLength = 10;
            this.txtAtf.Name = "txtAtf";
            this.txtAtf.Size = new System.Drawing.Size(97, 22);
            this.txtAtf.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label5.Location = new System.Drawing.Point(835, 24);
            this.label5.Margin = new System.Windows.Forms.Padding(3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 14);
            this.label5.TabIndex = 36;
            this.label5.Text = "شماره*";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lblName.Location = new System.Drawing.Point(277, 24);
            this.lblName.Margin = new System.Windows.Forms.Padding(3);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(40, 14);
            this.lblName.TabIndex = 49;
            this.lblName.Text = "عطف*";
            // 
            // txtSecUnitName
            // 
            this.txtSecUnitName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtSecUnitName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtSecUnitName.Location = new System.Drawing.Point(196, 104);
            this.txtSecUnitName.Name = "txtSecUnitName";
            this.txtSecUnitName.ReadOnly = true;
            this.txtSecUnitName.Size = new System.Drawing.Size(75, 22);
            this.txtSecUnitName.TabIndex = 25;
            this.txtSecUnitName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSecUnitName_KeyDown);
            // 
            // txtKalaUnitName
            // 
            this.txtKalaUnitName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtKalaUnitName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtKalaUnitName.Location = new System.Drawing.Point(369, 104);
            this.txtKalaUnitName.Name = "txtKalaUnitName";
            this.txtKalaUnitName.ReadOnly = true;
            this.txtKalaUnitName.Size = new System.Drawing.Size(73, 22);
            this.txtKalaUnitName.TabIndex = 11;
            this.txtKalaUnitName.TabStop = false;
            // 
            // txtPeymankarCode
            // 
            this.txtPeymankarCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtPeymankarCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtPeymankarCode.Location = new System.Drawing.Point(372, 188);
            this.txtPeymankarCode.Name = "txtPeymankarCode";
            this.txtPeymankarCode.ReadOnly = true;
            this.txtPeymankarCode.Size = new System.Drawing.Size(99, 22);
            this.txtPeymankarCode.TabIndex = 32;
            this.txtPeymankarCode.Tag = "0";
            this.txtPeymankarCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFormulaCode_KeyDown);
            // 
            // txtOrderCustNo
            // 
            this.txtOrderCustNo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtOrderCustNo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtOrderCustNo.Location = new System.Drawing.Point(275, 160);
            this.txtOrderCustNo.Name = "txtOrderCustNo";
            this.txtOrderCustNo.ReadOnly = true;
            this.txtOrderCustNo.Size = new System.Drawing.Size(89, 22);
            this.txtOrderCustNo.TabIndex = 29;
            this.txtOrderCustNo.Tag = "0";
            this.txtOrderCustNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFormulaCode_KeyDown);
            // 
            // txtOrderNo
            // 
            this.txtOrderNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOrderNo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtOrderNo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtOrderNo.Location = new System.Drawing.Point(728, 160);
            this.txtOrderNo.Name = "txtOrderNo";
            this.txtOrderNo.ReadOnly = true;
            this.txtOrderNo.Size = new System.Drawing.Size(101, 22);
            this.txtOrderNo.TabIndex = 14;
            this.txtOrderNo.Tag = "0";
            this.txtOrderNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFormulaCode_KeyDown);
            // 
            // txtFormulaCode
            // 
            this.txtFormulaCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFormulaCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtFormulaCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtFormulaCode.Location = new System.Drawing.Point(728, 48);
            this.txtFormulaCode.Name = "txtFormulaCode";
            this.txtFormulaCode.ReadOnly = true;
            this.txtFormulaCode.Size = new System.Drawing.Size(101, 22);
            this.txtFormulaCode.TabIndex = 3;
            this.txtFormulaCode.Tag = "0";
            this.txtFormulaCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFormulaCode_KeyDown);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label37.Location = new System.Drawing.Point(277, 80);
            this.label37.Margin = new System.Windows.Forms.Padding(3);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(60, 14);
            this.label37.TabIndex = 51;
            this.label37.Text = "سریال کالا";
            // 
            // txtKalaNo
            // 
            this.txtKalaNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKalaNo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtKalaNo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtKalaNo.Location = new System.Drawing.Point(728, 104);
            this.txtKalaNo.Name = "txtKalaNo";
            this.txtKalaNo.ReadOnly = true;
            this.txtKalaNo.Size = new System.Drawing.Size(101, 22);
            this.txtKalaNo.TabIndex = 8;
            this.txtKalaNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKalaNo_KeyDown);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label33.Location = new System.Drawing.Point(277, 108);
            this.label33.Margin = new System.Windows.Forms.Padding(3);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(41, 14);
            this.label33.TabIndex = 52;
            this.label33.Text = "واحد 2";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label2.Location = new System.Drawing.Point(835, 80);
            this.label2.Margin = new System.Windows.Forms.Padding(3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 14);
            this.label2.TabIndex = 38;
            this.label2.Text = "انبار*";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label36.Location = new System.Drawing.Point(477, 192);
            this.label36.Margin = new System.Windows.Forms.Padding(3);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(42, 14);
            this.label36.TabIndex = 48;
            this.label36.Text = "پیمانکار";
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label6.Location = new System.Drawing.Point(835, 164);
            this.label6.Margin = new System.Windows.Forms.Padding(3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(74, 14);
            this.label6.TabIndex = 41;
            this.label6.Text = "سفارش تولید";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label3.Location = new System.Drawing.Point(448, 108);
            this.label3.Margin = new System.Windows.Forms.Padding(3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 14);
            this.label3.TabIndex = 45;
            this.label3.Text = "واحد";
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label10.Location = new System.Drawing.Point(835, 52);
            this.label10.Margin = new System.Windows.Forms.Padding(3);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 14);
            this.label10.TabIndex = 37;
            this.label10.Text = "کد فرمول";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label1.Location = new System.Drawing.Point(835, 108);
            this.label1.Margin = new System.Windows.Forms.Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 14);
            this.label1.TabIndex = 39;
            this.label1.Text = "کد محصول*";
            // 
            // txtPinpProductNo
            // 
            this.txtPinpProductNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPinpProductNo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtPinpProductNo.Location = new System.Drawing.Point(728, 20);
            this.txtPinpProductNo.MaxLength = 10;
            this.txtPinpProductNo.Name = "txtPinpProductNo";
            this.txtPinpProductNo.Size = new System.Drawing.Size(101, 22);
            this.txtPinpProductNo.TabIndex = 0;
            // 
            // lblCode
            // 
            this.lblCode.AutoSize = true;
            this.lblCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lblCode.Location = new System.Drawing.Point(496, 24);
            this.lblCode.Margin = new System.Windows.Forms.Padding(3);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(36, 14);
            this.lblCode.TabIndex = 43;
            this.lblCode.Text = "تاریخ*";
            // 
            // txtpDesc
            // 
            this.txtpDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtpDesc.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtpDesc.Location = new System.Drawing.Point(11, 215);
            this.txtpDesc.MaxLength = 200;
            this.txtpDesc.Multiline = true;
            this.txtpDesc.Name = "txtpDesc";
            this.txtpDesc.Size = new System.Drawing.Size(819, 25);
            this.txtpDesc.TabIndex = 35;
            // 
            // InvBS
            // 
            this.InvBS.DataSource = typeof(Inventory.Entity.InvModel);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.GrdPinpProductDetail);
            this.groupBox3.Controls.Add(this.txtKalaIng);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(3, 253);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.groupBox3.Size = new System.Drawing.Size(938, 196);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "محصولات تکمیل شده";
            // 
            // GrdPinpProductDetail
            // 
            this.GrdPinpProductDetail.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpProductDetail.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpProductDetail.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpProductDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.GrdPinpProductDetail.DataSource = this.PinpProductDetailBS;
            GrdPinpProductDetail_DesignTimeLayout.LayoutString = resources.GetString("GrdPinpProductDetail_DesignTimeLayout.LayoutString");
            this.GrdPinpProductDetail.DesignTimeLayout = GrdPinpProductDetail_DesignTimeLayout;
            this.GrdPinpProductDetail.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.GrdPinpProductDetail.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdPinpProductDetail.GroupByBoxVisible = false;
            this.GrdPinpProductDetail.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdPinpProductDetail.Location = new System.Drawing.Point(3, 24);
            this.GrdPinpProductDetail.Name = "GrdPinpProductDetail";
            this.GrdPinpProductDetail.RecordNavigator = true;
            this.GrdPinpProductDetail.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdPinpProductDetail.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdPinpProductDetail.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdPinpProductDetail.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpProductDetail.Size = new System.Drawing.Size(932, 164);
            this.GrdPinpProductDetail.TabIndex = 0;
            this.GrdPinpProductDetail.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdPinpProductDetail.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdPinpProductDetail.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdPinpProductDetail.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpProductDetail.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdPinpProductDetail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.GrdPinpProductDetail.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.GrdPinpProductDetail.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.GrdPinpProductDetail.DeletingRecords += new System.ComponentModel.CancelEventHandler(this.GrdPinpProductDetail_DeletingRecords);
            this.GrdPinpProductDetail.RecordsDeleted += new System.EventHandler(this.GrdPinpProductDetail_RecordsDeleted);
            this.GrdPinpProductDetail.RecordAdded += new System.EventHandler(this.GrdPinpProductDetail_RecordAdded);
            this.GrdPinpProductDetail.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.GrdPinpProductDetail_UpdatingRecord);
            this.GrdPinpProductDetail.AddingRecord += new System.ComponentModel.CancelEventHandler(this.GrdPinpProductDetail_AddingRecord);
            this.GrdPinpProductDetail.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GrdPinpProductDetail_ColumnButtonClick);
            this.GrdPinpProductDetail.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.GrdPinpProductDetail_InitCustomEdit);
            this.GrdPinpProductDetail.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.GrdPinpProductDetail_EndCustomEdit);
            this.GrdPinpProductDetail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GrdPinpProductDetail_KeyDown);
            // 
            // PinpProductDetailBS
            // 
            this.PinpProductDetailBS.DataSource = typeof(DORSANEX.IndustrialAccModel.PinpProductDetailModel);
            // 
            // txtKalaIng
            // 
            this.txtKalaIng.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtKalaIng.Location = new System.Drawing.Point(369, 133);
            this.txtKalaIng.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.txtKalaIng.Name = "txtKalaIng";
            this.txtKalaIng.Size = new System.Drawing.Size(133, 23);
            this.txtKalaIng.TabIndex = 1;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.GrdPinpProductIng);
            this.groupBox4.Controls.Add(this.button1);
            this.groupBox4.Controls.Add(this.button2);
            this.groupBox4.Controls.Add(this.button3);
            this.groupBox4.Controls.Add(this.textBox1);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox4.Location = new System.Drawing.Point(3, 449);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox4.Size = new System.Drawing.Size(938, 183);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "مواد مصرفی در تکمیل کردن محصول";
            // 
            // GrdPinpProductIng
            // 
            this.GrdPinpProductIng.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpProductIng.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpProductIng.DataSource = this.PinpProductIngBS;
            GrdPinpProductIng_DesignTimeLayout.LayoutString = resources.GetString("GrdPinpProductIng_DesignTimeLayout.LayoutString");
            this.GrdPinpProductIng.DesignTimeLayout = GrdPinpProductIng_DesignTimeLayout;
            this.GrdPinpProductIng.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdPinpProductIng.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.GrdPinpProductIng.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdPinpProductIng.GroupByBoxVisible = false;
            this.GrdPinpProductIng.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdPinpProductIng.Location = new System.Drawing.Point(3, 20);
            this.GrdPinpProductIng.Name = "GrdPinpProductIng";
            this.GrdPinpProductIng.RecordNavigator = true;
            this.GrdPinpProductIng.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdPinpProductIng.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdPinpProductIng.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdPinpProductIng.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpProductIng.Size = new System.Drawing.Size(932, 159);
            this.GrdPinpProductIng.TabIndex = 5;
            this.GrdPinpProductIng.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdPinpProductIng.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdPinpProductIng.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdPinpProductIng.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpProductIng.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdPinpProductIng.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.GrdPinpProductIng.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.GrdPinpProductIng.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.GrdPinpProductIng.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.GrdPinpProductIng_DeletingRecord);
            this.GrdPinpProductIng.RecordsDeleted += new System.EventHandler(this.GrdPinpProductIng_RecordsDeleted);
            this.GrdPinpProductIng.RecordUpdated += new System.EventHandler(this.GrdPinpProductIng_RecordUpdated);
            this.GrdPinpProductIng.RecordAdded += new System.EventHandler(this.GrdPinpProductIng_RecordAdded);
            this.GrdPinpProductIng.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.GrdPinpProductIng_UpdatingRecord);
            this.GrdPinpProductIng.AddingRecord += new System.ComponentModel.CancelEventHandler(this.GrdPinpProductIng_AddingRecord);
            this.GrdPinpProductIng.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GrdPinpProductIng_ColumnButtonClick);
            this.GrdPinpProductIng.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.GrdPinpProductIng_InitCustomEdit);
            this.GrdPinpProductIng.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.GrdPinpProductIng_EndCustomEdit);
            this.GrdPinpProductIng.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GrdPinpProductIng_KeyDown);
            // 
            // PinpProductIngBS
            // 
            this.PinpProductIngBS.DataSource = typeof(DORSANEX.IndustrialAccModel.PinpProductIngModel);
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
            this.textBox1.Size = new System.Drawing.Size(133, 23);
            this.textBox1.TabIndex = 4;
            // 
            // FormPinpProduct
            // 
            this.ClientSize = new System.Drawing.Size(944, 693);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.Name = "FormPinpProduct";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Text = "ثبت تکمیل محصولات";
            this.Load += new System.EventHandler(this.FormPinpProduct_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPinpProduct_KeyDown);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WorkShiftBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtToHH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtToMM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromHH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromMM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvBS)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdPinpProductDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PinpProductDetailBS)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdPinpProductIng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PinpProductIngBS)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtKalaName;
        private System.Windows.Forms.TextBox txtAtf;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtKalaUnitName;
        private System.Windows.Forms.TextBox txtKalaNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPinpProductNo;
        private System.Windows.Forms.Label lblCode;
        private Janus.Windows.EditControls.UIButton btnKala;
        private System.Windows.Forms.BindingSource InvBS;
        private System.Windows.Forms.GroupBox groupBox3;
        private Janus.Windows.GridEX.GridEX GrdPinpProductDetail;
        private System.Windows.Forms.BindingSource PinpProductDetailBS;
        private System.Windows.Forms.TextBox txtKalaIng;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown txtToHH;
        private System.Windows.Forms.NumericUpDown txtToMM;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown txtFromHH;
        private System.Windows.Forms.NumericUpDown txtFromMM;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private Janus.Windows.EditControls.UIButton btnFormula;
        private System.Windows.Forms.TextBox txtFormulaName;
        private System.Windows.Forms.TextBox txtFormulaCode;
        private System.Windows.Forms.Label label10;
        private Janus.Windows.EditControls.UIButton btnCalcAgain;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtAmount;
        private System.Windows.Forms.ComboBox CmbWorkShift;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox txtRadyabiNo;
        private System.Windows.Forms.TextBox txtSefareshNo;
        private Janus.Windows.EditControls.UIButton btnInv;
        private System.Windows.Forms.TextBox txtInv;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtSecUnitQuantity;
        private Janus.Windows.EditControls.UIButton btnSecUnit;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox txtSecUnitName;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox txtpDesc;
        private Janus.Windows.EditControls.UIButton btnPeymankar;
        private System.Windows.Forms.TextBox txtPeymankarName;
        private System.Windows.Forms.TextBox txtPeymankarCode;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.CheckBox ChkPeymankar;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtKalaSerial;
        private Janus.Windows.EditControls.UIButton btnKalaSerial;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox txtDate;
        private Janus.Windows.EditControls.UIButton btnOrder;
        private System.Windows.Forms.TextBox txtOrderCustName;
        private System.Windows.Forms.TextBox txtOrderDate;
        private System.Windows.Forms.TextBox txtOrderCustNo;
        private System.Windows.Forms.TextBox txtOrderNo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.BindingSource WorkShiftBS;
        private System.Windows.Forms.GroupBox groupBox4;
        private Janus.Windows.GridEX.GridEX GrdPinpProductIng;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.BindingSource PinpProductIngBS;
    }
}
