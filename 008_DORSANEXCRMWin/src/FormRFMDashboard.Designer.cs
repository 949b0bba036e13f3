namespace DORSANEX.CRM.Win
{
    partial class FormRFMDashboard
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRFMDashboard));
            Janus.Windows.GridEX.GridEXLayout GrdDashboard_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.panel1 = new System.Windows.Forms.Panel();
            this.picNeedAttention = new System.Windows.Forms.PictureBox();
            this.picKhabAlod = new System.Windows.Forms.PictureBox();
            this.picOmidvar = new System.Windows.Forms.PictureBox();
            this.picTazeVared = new System.Windows.Forms.PictureBox();
            this.picKhabZemestani = new System.Windows.Forms.PictureBox();
            this.picToVafadar = new System.Windows.Forms.PictureBox();
            this.picDarKhatar = new System.Windows.Forms.PictureBox();
            this.picAzDastNadeh = new System.Windows.Forms.PictureBox();
            this.picVafadar = new System.Windows.Forms.PictureBox();
            this.picGhahreman = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnActionView = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnViewCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.btnViewCustActivity = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnNewActivitySchedule = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPrints = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrintAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.GrdDashboard = new Janus.Windows.GridEX.GridEX();
            this.CustomerBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtAvgMScore = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtAvgFScore = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAvgRScore = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMPrice = new System.Windows.Forms.TextBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.txtCustCount = new System.Windows.Forms.TextBox();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picNeedAttention)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picKhabAlod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOmidvar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTazeVared)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picKhabZemestani)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picToVafadar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDarKhatar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAzDastNadeh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picVafadar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picGhahreman)).BeginInit();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdDashboard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CustomerBS)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.picNeedAttention);
            this.panel1.Controls.Add(this.picKhabAlod);
            this.panel1.Controls.Add(this.picOmidvar);
            this.panel1.Controls.Add(this.picTazeVared);
            this.panel1.Controls.Add(this.picKhabZemestani);
            this.panel1.Controls.Add(this.picToVafadar);
            this.panel1.Controls.Add(this.picDarKhatar);
            this.panel1.Controls.Add(this.picAzDastNadeh);
            this.panel1.Controls.Add(this.picVafadar);
            this.panel1.Controls.Add(this.picGhahreman);
            this.panel1.Location = new System.Drawing.Point(471, 9);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(551, 265);
            this.panel1.TabIndex = 0;
            // 
            // picNeedAttention
            // 
            this.picNeedAttention.BackgroundImage = global::DORSANEX.CRM.Win.Properties.Resources.RFM_NeedAttention;
            this.picNeedAttention.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picNeedAttention.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picNeedAttention.Location = new System.Drawing.Point(220, 107);
            this.picNeedAttention.Name = "picNeedAttention";
            this.picNeedAttention.Size = new System.Drawing.Size(105, 47);
            this.picNeedAttention.TabIndex = 9;
            this.picNeedAttention.TabStop = false;
            this.picNeedAttention.Click += new System.EventHandler(this.picNeedAttention_Click);
            // 
            // picKhabAlod
            // 
            this.picKhabAlod.BackgroundImage = global::DORSANEX.CRM.Win.Properties.Resources.RFM_KhabAlod;
            this.picKhabAlod.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picKhabAlod.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picKhabAlod.Location = new System.Drawing.Point(220, 160);
            this.picKhabAlod.Name = "picKhabAlod";
            this.picKhabAlod.Size = new System.Drawing.Size(105, 98);
            this.picKhabAlod.TabIndex = 8;
            this.picKhabAlod.TabStop = false;
            this.picKhabAlod.Click += new System.EventHandler(this.picKhabAlod_Click);
            // 
            // picOmidvar
            // 
            this.picOmidvar.BackgroundImage = global::DORSANEX.CRM.Win.Properties.Resources.RFM_Promising;
            this.picOmidvar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picOmidvar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picOmidvar.Location = new System.Drawing.Point(331, 211);
            this.picOmidvar.Name = "picOmidvar";
            this.picOmidvar.Size = new System.Drawing.Size(105, 47);
            this.picOmidvar.TabIndex = 7;
            this.picOmidvar.TabStop = false;
            this.picOmidvar.Click += new System.EventHandler(this.picOmidvar_Click);
            // 
            // picTazeVared
            // 
            this.picTazeVared.BackgroundImage = global::DORSANEX.CRM.Win.Properties.Resources.RFM_TazeVared;
            this.picTazeVared.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picTazeVared.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picTazeVared.Location = new System.Drawing.Point(442, 211);
            this.picTazeVared.Name = "picTazeVared";
            this.picTazeVared.Size = new System.Drawing.Size(105, 47);
            this.picTazeVared.TabIndex = 6;
            this.picTazeVared.TabStop = false;
            this.picTazeVared.Click += new System.EventHandler(this.picTazeVared_Click);
            // 
            // picKhabZemestani
            // 
            this.picKhabZemestani.BackgroundImage = global::DORSANEX.CRM.Win.Properties.Resources.RFM_Hibernating;
            this.picKhabZemestani.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picKhabZemestani.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picKhabZemestani.Location = new System.Drawing.Point(4, 160);
            this.picKhabZemestani.Name = "picKhabZemestani";
            this.picKhabZemestani.Size = new System.Drawing.Size(211, 98);
            this.picKhabZemestani.TabIndex = 5;
            this.picKhabZemestani.TabStop = false;
            this.picKhabZemestani.Click += new System.EventHandler(this.picKhabZemestani_Click);
            // 
            // picToVafadar
            // 
            this.picToVafadar.BackgroundImage = global::DORSANEX.CRM.Win.Properties.Resources.RFM_ToVafadar;
            this.picToVafadar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picToVafadar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picToVafadar.Location = new System.Drawing.Point(331, 107);
            this.picToVafadar.Name = "picToVafadar";
            this.picToVafadar.Size = new System.Drawing.Size(216, 98);
            this.picToVafadar.TabIndex = 4;
            this.picToVafadar.TabStop = false;
            this.picToVafadar.Click += new System.EventHandler(this.picToVafadar_Click);
            // 
            // picDarKhatar
            // 
            this.picDarKhatar.BackgroundImage = global::DORSANEX.CRM.Win.Properties.Resources.RFM_DarKhatar;
            this.picDarKhatar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picDarKhatar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picDarKhatar.Location = new System.Drawing.Point(3, 56);
            this.picDarKhatar.Name = "picDarKhatar";
            this.picDarKhatar.Size = new System.Drawing.Size(212, 98);
            this.picDarKhatar.TabIndex = 3;
            this.picDarKhatar.TabStop = false;
            this.picDarKhatar.Click += new System.EventHandler(this.picDarKhatar_Click);
            // 
            // picAzDastNadeh
            // 
            this.picAzDastNadeh.BackgroundImage = global::DORSANEX.CRM.Win.Properties.Resources.RFM_AzDastNadeh;
            this.picAzDastNadeh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picAzDastNadeh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picAzDastNadeh.Location = new System.Drawing.Point(3, 3);
            this.picAzDastNadeh.Name = "picAzDastNadeh";
            this.picAzDastNadeh.Size = new System.Drawing.Size(212, 47);
            this.picAzDastNadeh.TabIndex = 2;
            this.picAzDastNadeh.TabStop = false;
            this.picAzDastNadeh.Click += new System.EventHandler(this.picAzDastNadeh_Click);
            // 
            // picVafadar
            // 
            this.picVafadar.BackgroundImage = global::DORSANEX.CRM.Win.Properties.Resources.RFM_Vafadar;
            this.picVafadar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picVafadar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picVafadar.Location = new System.Drawing.Point(221, 3);
            this.picVafadar.Name = "picVafadar";
            this.picVafadar.Size = new System.Drawing.Size(215, 98);
            this.picVafadar.TabIndex = 1;
            this.picVafadar.TabStop = false;
            this.picVafadar.Click += new System.EventHandler(this.picVafadar_Click);
            // 
            // picGhahreman
            // 
            this.picGhahreman.BackgroundImage = global::DORSANEX.CRM.Win.Properties.Resources.RFM_Ghahreman;
            this.picGhahreman.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picGhahreman.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picGhahreman.Location = new System.Drawing.Point(442, 3);
            this.picGhahreman.Name = "picGhahreman";
            this.picGhahreman.Size = new System.Drawing.Size(105, 98);
            this.picGhahreman.TabIndex = 0;
            this.picGhahreman.TabStop = false;
            this.picGhahreman.Click += new System.EventHandler(this.picGhahreman_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.toolStrip1);
            this.panel2.Controls.Add(this.GrdDashboard);
            this.panel2.Location = new System.Drawing.Point(8, 9);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(457, 458);
            this.panel2.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnActionView,
            this.toolStripSeparator3,
            this.btnNewActivitySchedule,
            this.toolStripSeparator4,
            this.btnPrints,
            this.toolStripSeparator5,
            this.toolStripButton1,
            this.toolStripSeparator1,
            this.btnCancel});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(457, 39);
            this.toolStrip1.TabIndex = 33;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnActionView
            // 
            this.btnActionView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnViewCustomer,
            this.btnViewCustActivity,
            this.toolStripMenuItem2});
            this.btnActionView.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnActionView.Image = global::DORSANEX.CRM.Win.Properties.Resources.magnifying_glass1;
            this.btnActionView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnActionView.Name = "btnActionView";
            this.btnActionView.Size = new System.Drawing.Size(92, 36);
            this.btnActionView.Text = "مشاهده";
            this.btnActionView.ToolTipText = "F10";
            // 
            // btnViewCustomer
            // 
            this.btnViewCustomer.Image = ((System.Drawing.Image)(resources.GetObject("btnViewCustomer.Image")));
            this.btnViewCustomer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnViewCustomer.Name = "btnViewCustomer";
            this.btnViewCustomer.Size = new System.Drawing.Size(194, 22);
            this.btnViewCustomer.Text = "مشخصات مشتری";
            // 
            // btnViewCustActivity
            // 
            this.btnViewCustActivity.Image = ((System.Drawing.Image)(resources.GetObject("btnViewCustActivity.Image")));
            this.btnViewCustActivity.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnViewCustActivity.Name = "btnViewCustActivity";
            this.btnViewCustActivity.Size = new System.Drawing.Size(194, 22);
            this.btnViewCustActivity.Text = "تاریخچه فعالیتهای مشتری";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(191, 6);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.AccessibleDescription = "c";
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // btnNewActivitySchedule
            // 
            this.btnNewActivitySchedule.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnNewActivitySchedule.Image = global::DORSANEX.CRM.Win.Properties.Resources.address_f2;
            this.btnNewActivitySchedule.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNewActivitySchedule.Name = "btnNewActivitySchedule";
            this.btnNewActivitySchedule.Size = new System.Drawing.Size(108, 36);
            this.btnNewActivitySchedule.Text = "فعالیت\r\nزمانبندی شده";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.AccessibleDescription = "c";
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // btnPrints
            // 
            this.btnPrints.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPrint,
            this.btnPrintAll});
            this.btnPrints.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnPrints.Image = global::DORSANEX.CRM.Win.Properties.Resources.print;
            this.btnPrints.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrints.Name = "btnPrints";
            this.btnPrints.Size = new System.Drawing.Size(71, 36);
            this.btnPrints.Text = "چاپ";
            this.btnPrints.ToolTipText = "F7";
            this.btnPrints.Visible = false;
            // 
            // btnPrint
            // 
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(180, 22);
            this.btnPrint.Text = "چاپ تکی";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnPrintAll
            // 
            this.btnPrintAll.Name = "btnPrintAll";
            this.btnPrintAll.Size = new System.Drawing.Size(180, 22);
            this.btnPrintAll.Text = "چاپ کلی";
            this.btnPrintAll.Click += new System.EventHandler(this.btnPrintAll_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.AccessibleDescription = "c";
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            this.toolStripSeparator5.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnCancel.Image = global::DORSANEX.CRM.Win.Properties.Resources.Cancel;
            this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 36);
            this.btnCancel.Text = "خروج";
            this.btnCancel.ToolTipText = "Esc";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click_1);
            // 
            // GrdDashboard
            // 
            this.GrdDashboard.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdDashboard.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdDashboard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GrdDashboard.DataSource = this.CustomerBS;
            this.GrdDashboard.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdDashboard_DesignTimeLayout.LayoutString = resources.GetString("GrdDashboard_DesignTimeLayout.LayoutString");
            this.GrdDashboard.DesignTimeLayout = GrdDashboard_DesignTimeLayout;
            this.GrdDashboard.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdDashboard.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdDashboard.GroupByBoxVisible = false;
            this.GrdDashboard.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdDashboard.Location = new System.Drawing.Point(3, 42);
            this.GrdDashboard.Name = "GrdDashboard";
            this.GrdDashboard.RecordNavigator = true;
            this.GrdDashboard.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdDashboard.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdDashboard.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdDashboard.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdDashboard.Size = new System.Drawing.Size(451, 416);
            this.GrdDashboard.TabIndex = 32;
            this.GrdDashboard.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdDashboard.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdDashboard.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdDashboard.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdDashboard.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdDashboard.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdDashboard.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdDashboard.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // CustomerBS
            // 
            this.CustomerBS.DataSource = typeof(DORSANEX.CRMModel.RFMReportModel);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.txtAvgMScore);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.txtAvgFScore);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.txtAvgRScore);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.txtMPrice);
            this.groupBox4.Controls.Add(this.lblTitle);
            this.groupBox4.Controls.Add(this.label30);
            this.groupBox4.Controls.Add(this.txtCustCount);
            this.groupBox4.Location = new System.Drawing.Point(471, 280);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(551, 187);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "خلاصه اطلاعات";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(466, 160);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(79, 16);
            this.label4.TabIndex = 45;
            this.label4.Text = "میانگین مبلغ";
            // 
            // txtAvgMScore
            // 
            this.txtAvgMScore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAvgMScore.BackColor = System.Drawing.SystemColors.Window;
            this.txtAvgMScore.Location = new System.Drawing.Point(402, 157);
            this.txtAvgMScore.Name = "txtAvgMScore";
            this.txtAvgMScore.ReadOnly = true;
            this.txtAvgMScore.Size = new System.Drawing.Size(58, 23);
            this.txtAvgMScore.TabIndex = 44;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(466, 131);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 16);
            this.label3.TabIndex = 43;
            this.label3.Text = "میانگین تعداد";
            // 
            // txtAvgFScore
            // 
            this.txtAvgFScore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAvgFScore.BackColor = System.Drawing.SystemColors.Window;
            this.txtAvgFScore.Location = new System.Drawing.Point(402, 128);
            this.txtAvgFScore.Name = "txtAvgFScore";
            this.txtAvgFScore.ReadOnly = true;
            this.txtAvgFScore.Size = new System.Drawing.Size(58, 23);
            this.txtAvgFScore.TabIndex = 42;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(466, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 16);
            this.label2.TabIndex = 41;
            this.label2.Text = "میانگین تازگی";
            // 
            // txtAvgRScore
            // 
            this.txtAvgRScore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAvgRScore.BackColor = System.Drawing.SystemColors.Window;
            this.txtAvgRScore.Location = new System.Drawing.Point(402, 99);
            this.txtAvgRScore.Name = "txtAvgRScore";
            this.txtAvgRScore.ReadOnly = true;
            this.txtAvgRScore.Size = new System.Drawing.Size(58, 23);
            this.txtAvgRScore.TabIndex = 40;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(161, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 16);
            this.label1.TabIndex = 39;
            this.label1.Text = "مبلغ کل خرید";
            // 
            // txtMPrice
            // 
            this.txtMPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMPrice.BackColor = System.Drawing.SystemColors.Window;
            this.txtMPrice.Location = new System.Drawing.Point(37, 61);
            this.txtMPrice.Name = "txtMPrice";
            this.txtMPrice.ReadOnly = true;
            this.txtMPrice.Size = new System.Drawing.Size(118, 23);
            this.txtMPrice.TabIndex = 38;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("B Titr", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lblTitle.ForeColor = System.Drawing.Color.Blue;
            this.lblTitle.Location = new System.Drawing.Point(259, 19);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(62, 33);
            this.lblTitle.TabIndex = 37;
            this.lblTitle.Text = "قهرمان";
            // 
            // label30
            // 
            this.label30.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(466, 64);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(80, 16);
            this.label30.TabIndex = 2;
            this.label30.Text = "تعداد مشتری";
            // 
            // txtCustCount
            // 
            this.txtCustCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustCount.BackColor = System.Drawing.SystemColors.Window;
            this.txtCustCount.Location = new System.Drawing.Point(342, 61);
            this.txtCustCount.Name = "txtCustCount";
            this.txtCustCount.ReadOnly = true;
            this.txtCustCount.Size = new System.Drawing.Size(118, 23);
            this.txtCustCount.TabIndex = 0;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolStripButton1.Image = global::DORSANEX.CRM.Win.Properties.Resources.Excel2007;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(71, 36);
            this.toolStripButton1.Text = "اکسل";
            this.toolStripButton1.ToolTipText = "Esc";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.AccessibleDescription = "c";
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // FormRFMDashboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.ClientSize = new System.Drawing.Size(1030, 476);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "FormRFMDashboard";
            this.Text = "تنظیمات تحلیل اطلاعات مشتریان";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picNeedAttention)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picKhabAlod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOmidvar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTazeVared)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picKhabZemestani)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picToVafadar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDarKhatar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAzDastNadeh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picVafadar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picGhahreman)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdDashboard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CustomerBS)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox picGhahreman;
        private System.Windows.Forms.PictureBox picVafadar;
        private System.Windows.Forms.PictureBox picAzDastNadeh;
        private System.Windows.Forms.PictureBox picDarKhatar;
        private System.Windows.Forms.PictureBox picToVafadar;
        private System.Windows.Forms.PictureBox picKhabZemestani;
        private System.Windows.Forms.PictureBox picNeedAttention;
        private System.Windows.Forms.PictureBox picKhabAlod;
        private System.Windows.Forms.PictureBox picOmidvar;
        private System.Windows.Forms.PictureBox picTazeVared;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox txtCustCount;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtAvgMScore;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtAvgFScore;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAvgRScore;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtMPrice;
        private Janus.Windows.GridEX.GridEX GrdDashboard;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton btnActionView;
        private System.Windows.Forms.ToolStripMenuItem btnViewCustomer;
        private System.Windows.Forms.ToolStripMenuItem btnViewCustActivity;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripDropDownButton btnPrints;
        private System.Windows.Forms.ToolStripMenuItem btnPrint;
        private System.Windows.Forms.ToolStripMenuItem btnPrintAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.BindingSource CustomerBS;
        private System.Windows.Forms.ToolStripButton btnNewActivitySchedule;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
