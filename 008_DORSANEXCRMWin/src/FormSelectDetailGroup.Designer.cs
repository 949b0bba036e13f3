namespace DORSANEX.CRM.Win
{
    partial class FormSelectDetailGroup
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
            if (disposing && components != null)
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
            Janus.Windows.GridEX.GridEXLayout grdTblCustomer_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectDetailGroup));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSelect = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.grdTblCustomer = new Janus.Windows.GridEX.GridEX();
            this.DetailGroupBS = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTblCustomer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DetailGroupBS)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSelect,
            this.toolStripSeparator6,
            this.btnCancel});
            this.toolStrip1.Location = new System.Drawing.Point(5, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(686, 39);
            this.toolStrip1.TabIndex = 51;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnSelect
            // 
            this.btnSelect.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelect.Image = global::DORSANEX.CRM.Win.Properties.Resources.apply_f2;
            this.btnSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 36);
            this.btnSelect.Text = "انتخاب";
            this.btnSelect.ToolTipText = "F5";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Image = global::DORSANEX.CRM.Win.Properties.Resources.Cancel;
            this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(76, 36);
            this.btnCancel.Text = "انصراف";
            this.btnCancel.ToolTipText = "Esc";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grdTblCustomer
            // 
            this.grdTblCustomer.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdTblCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.grdTblCustomer.AutoEdit = true;
            this.grdTblCustomer.DataSource = this.DetailGroupBS;
            this.grdTblCustomer.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdTblCustomer_DesignTimeLayout.LayoutString = resources.GetString("grdTblCustomer_DesignTimeLayout.LayoutString");
            this.grdTblCustomer.DesignTimeLayout = grdTblCustomer_DesignTimeLayout;
            this.grdTblCustomer.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdTblCustomer.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
            this.grdTblCustomer.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdTblCustomer.GroupByBoxVisible = false;
            this.grdTblCustomer.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdTblCustomer.Location = new System.Drawing.Point(5, 48);
            this.grdTblCustomer.Name = "grdTblCustomer";
            this.grdTblCustomer.RecordNavigator = true;
            this.grdTblCustomer.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdTblCustomer.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdTblCustomer.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.grdTblCustomer.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdTblCustomer.Size = new System.Drawing.Size(686, 416);
            this.grdTblCustomer.TabIndex = 52;
            this.grdTblCustomer.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdTblCustomer.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdTblCustomer.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdTblCustomer.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdTblCustomer.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdTblCustomer.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // DetailGroupBS
            // 
            this.DetailGroupBS.DataSource = typeof(ArgessAccModel.DetailGroupModel);
            // 
            // FormSelectDetailGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(696, 473);
            this.Controls.Add(this.grdTblCustomer);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FormSelectDetailGroup";
            this.Text = "انتخاب گروه تفضیلی";
            this.Load += new System.EventHandler(this.FormSelectDetailGroup_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTblCustomer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DetailGroupBS)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnSelect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private Janus.Windows.GridEX.GridEX grdTblCustomer;
        private System.Windows.Forms.BindingSource DetailGroupBS;
    }
}
