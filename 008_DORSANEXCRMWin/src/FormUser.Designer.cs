namespace DORSANEX.CRM.Win
{
    partial class FormUser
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
            Janus.Windows.GridEX.GridEXLayout GrdCrm_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUser));
            Janus.Windows.GridEX.GridEXLayout grdUsers_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.GrdCrm = new Janus.Windows.GridEX.GridEX();
            this.CrmChildUserBS = new System.Windows.Forms.BindingSource(this.components);
            this.grdUsers = new Janus.Windows.GridEX.GridEX();
            this.TUAUserBS = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnExit = new System.Windows.Forms.ToolStripButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSaveUserCrm = new System.Windows.Forms.Button();
            this.btnAddUserCrm = new System.Windows.Forms.Button();
            this.btnDeleteUserCrm = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.GrdCrm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CrmChildUserBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TUAUserBS)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // GrdCrm
            // 
            this.GrdCrm.AutoEdit = true;
            this.GrdCrm.DataSource = this.CrmChildUserBS;
            this.GrdCrm.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdCrm_DesignTimeLayout.LayoutString = resources.GetString("GrdCrm_DesignTimeLayout.LayoutString");
            this.GrdCrm.DesignTimeLayout = GrdCrm_DesignTimeLayout;
            this.GrdCrm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdCrm.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdCrm.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdCrm.GroupByBoxVisible = false;
            this.GrdCrm.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdCrm.Location = new System.Drawing.Point(5, 328);
            this.GrdCrm.Name = "GrdCrm";
            this.GrdCrm.RecordNavigator = true;
            this.GrdCrm.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdCrm.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdCrm.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdCrm.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdCrm.Size = new System.Drawing.Size(822, 212);
            this.GrdCrm.TabIndex = 57;
            this.GrdCrm.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdCrm.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdCrm.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdCrm.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdCrm.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdCrm.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // grdUsers
            // 
            this.grdUsers.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdUsers.DataSource = this.TUAUserBS;
            this.grdUsers.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdUsers_DesignTimeLayout.LayoutString = resources.GetString("grdUsers_DesignTimeLayout.LayoutString");
            this.grdUsers.DesignTimeLayout = grdUsers_DesignTimeLayout;
            this.grdUsers.Dock = System.Windows.Forms.DockStyle.Top;
            this.grdUsers.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdUsers.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdUsers.GroupByBoxVisible = false;
            this.grdUsers.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdUsers.Location = new System.Drawing.Point(5, 45);
            this.grdUsers.Name = "grdUsers";
            this.grdUsers.RecordNavigator = true;
            this.grdUsers.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdUsers.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdUsers.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdUsers.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdUsers.Size = new System.Drawing.Size(822, 226);
            this.grdUsers.TabIndex = 60;
            this.grdUsers.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdUsers.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdUsers.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdUsers.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdUsers.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdUsers.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnRefresh,
            this.toolStripSeparator3,
            this.BtnExit});
            this.toolStrip1.Location = new System.Drawing.Point(5, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(822, 39);
            this.toolStrip1.TabIndex = 59;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Font = new System.Drawing.Font("Tahoma", 9F);
            this.btnRefresh.Image = global::DORSANEX.CRM.Win.Properties.Resources.Macros;
            this.btnRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(109, 36);
            this.btnRefresh.Text = "به روز رسانی";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // BtnExit
            // 
            this.BtnExit.Font = new System.Drawing.Font("Tahoma", 9F);
            this.BtnExit.Image = global::DORSANEX.CRM.Win.Properties.Resources.Cancel;
            this.BtnExit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BtnExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.Size = new System.Drawing.Size(68, 36);
            this.BtnExit.Text = "خروج";
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSaveUserCrm);
            this.groupBox1.Controls.Add(this.btnAddUserCrm);
            this.groupBox1.Controls.Add(this.btnDeleteUserCrm);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(5, 271);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(822, 57);
            this.groupBox1.TabIndex = 61;
            this.groupBox1.TabStop = false;
            // 
            // btnSaveUserCrm
            // 
            this.btnSaveUserCrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveUserCrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSaveUserCrm.Image = global::DORSANEX.CRM.Win.Properties.Resources.Ok_F2;
            this.btnSaveUserCrm.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSaveUserCrm.Location = new System.Drawing.Point(450, 18);
            this.btnSaveUserCrm.Name = "btnSaveUserCrm";
            this.btnSaveUserCrm.Size = new System.Drawing.Size(117, 28);
            this.btnSaveUserCrm.TabIndex = 62;
            this.btnSaveUserCrm.Text = "ذخیره تغییرات";
            this.btnSaveUserCrm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSaveUserCrm.UseVisualStyleBackColor = true;
            this.btnSaveUserCrm.Click += new System.EventHandler(this.btnSaveUserCrm_Click);
            // 
            // btnAddUserCrm
            // 
            this.btnAddUserCrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddUserCrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddUserCrm.Image = global::DORSANEX.CRM.Win.Properties.Resources.addL;
            this.btnAddUserCrm.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddUserCrm.Location = new System.Drawing.Point(696, 18);
            this.btnAddUserCrm.Name = "btnAddUserCrm";
            this.btnAddUserCrm.Size = new System.Drawing.Size(117, 28);
            this.btnAddUserCrm.TabIndex = 61;
            this.btnAddUserCrm.Text = "اضافه کردن کاربر";
            this.btnAddUserCrm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddUserCrm.UseVisualStyleBackColor = true;
            this.btnAddUserCrm.Click += new System.EventHandler(this.btnAddUserCrm_Click);
            // 
            // btnDeleteUserCrm
            // 
            this.btnDeleteUserCrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteUserCrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDeleteUserCrm.Image = global::DORSANEX.CRM.Win.Properties.Resources.delete1;
            this.btnDeleteUserCrm.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDeleteUserCrm.Location = new System.Drawing.Point(573, 18);
            this.btnDeleteUserCrm.Name = "btnDeleteUserCrm";
            this.btnDeleteUserCrm.Size = new System.Drawing.Size(117, 28);
            this.btnDeleteUserCrm.TabIndex = 63;
            this.btnDeleteUserCrm.Text = "حذف از لیست";
            this.btnDeleteUserCrm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDeleteUserCrm.UseVisualStyleBackColor = true;
            this.btnDeleteUserCrm.Click += new System.EventHandler(this.btnDeleteUserCrm_Click);
            // 
            // FormUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.ClientSize = new System.Drawing.Size(832, 546);
            this.Controls.Add(this.GrdCrm);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grdUsers);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Name = "FormUser";
            this.Tag = "0803";
            this.Text = "تعیین کاربران فعالیت";
            this.Load += new System.EventHandler(this.FormUser_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormUser_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.GrdCrm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CrmChildUserBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TUAUserBS)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Janus.Windows.GridEX.GridEX GrdCrm;
        private System.Windows.Forms.BindingSource CrmChildUserBS;
        private Janus.Windows.GridEX.GridEX grdUsers;
        private System.Windows.Forms.BindingSource TUAUserBS;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton BtnExit;
        private System.Windows.Forms.ToolStripButton btnRefresh;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSaveUserCrm;
        private System.Windows.Forms.Button btnAddUserCrm;
        private System.Windows.Forms.Button btnDeleteUserCrm;
    }
}
