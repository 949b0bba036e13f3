namespace DORSANEX.CRM.Win
{
    partial class FormCRMPriceList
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
            Janus.Windows.GridEX.GridEXLayout grdCRMPriceListDetail_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCRMPriceList));
            this.grdCRMPriceListDetail = new Janus.Windows.GridEX.GridEX();
            this.CRMPriceListDetailBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblCode = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblDesc = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtCodeIng = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMPriceListDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CRMPriceListDetailBS)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdCRMPriceListDetail
            // 
            this.grdCRMPriceListDetail.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMPriceListDetail.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMPriceListDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdCRMPriceListDetail.DataSource = this.CRMPriceListDetailBS;
            this.grdCRMPriceListDetail.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdCRMPriceListDetail_DesignTimeLayout.LayoutString = resources.GetString("grdCRMPriceListDetail_DesignTimeLayout.LayoutString");
            this.grdCRMPriceListDetail.DesignTimeLayout = grdCRMPriceListDetail_DesignTimeLayout;
            this.grdCRMPriceListDetail.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.grdCRMPriceListDetail.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdCRMPriceListDetail.GroupByBoxVisible = false;
            this.grdCRMPriceListDetail.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdCRMPriceListDetail.Location = new System.Drawing.Point(7, 117);
            this.grdCRMPriceListDetail.Name = "grdCRMPriceListDetail";
            this.grdCRMPriceListDetail.RecordNavigator = true;
            this.grdCRMPriceListDetail.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdCRMPriceListDetail.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMPriceListDetail.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMPriceListDetail.Size = new System.Drawing.Size(836, 347);
            this.grdCRMPriceListDetail.TabIndex = 1;
            this.grdCRMPriceListDetail.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdCRMPriceListDetail.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMPriceListDetail.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdCRMPriceListDetail.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.grdCRMPriceListDetail.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.grdCRMPriceListDetail.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.grdCRMPriceListDetail.DeletingRecords += new System.ComponentModel.CancelEventHandler(this.grdCRMPriceListDetail_AddingRecord);
            this.grdCRMPriceListDetail.AddingRecord += new System.ComponentModel.CancelEventHandler(this.grdCRMPriceListDetail_AddingRecord);
            this.grdCRMPriceListDetail.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grdCRMPriceListDetail_ColumnButtonClick);
            this.grdCRMPriceListDetail.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.grdCRMPriceListDetail_InitCustomEdit);
            this.grdCRMPriceListDetail.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.grdCRMPriceListDetail_EndCustomEdit);
            this.grdCRMPriceListDetail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdCRMPriceListDetail_KeyDown);
            // 
            // CRMPriceListDetailBS
            // 
            this.CRMPriceListDetailBS.DataSource = typeof(DORSANEX.CRMModel.CRMPriceListDetailModel);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnOk);
            this.groupBox2.Location = new System.Drawing.Point(5, 467);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(841, 71);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(638, 26);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(736, 26);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(85, 30);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "ذخیره";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblCode
            // 
            this.lblCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new System.Drawing.Point(755, 25);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(44, 16);
            this.lblCode.TabIndex = 31;
            this.lblCode.Text = "شماره";
            // 
            // lblName
            // 
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(755, 54);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(63, 16);
            this.lblName.TabIndex = 32;
            this.lblName.Text = "نام لیست";
            // 
            // lblDesc
            // 
            this.lblDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(755, 83);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(34, 16);
            this.lblDesc.TabIndex = 33;
            this.lblDesc.Text = "شرح";
            // 
            // txtCode
            // 
            this.txtCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCode.Location = new System.Drawing.Point(664, 22);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(85, 23);
            this.txtCode.TabIndex = 0;
            this.txtCode.Leave += new System.EventHandler(this.txtCode_Leave);
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(587, 51);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(162, 23);
            this.txtName.TabIndex = 1;
            // 
            // txtDesc
            // 
            this.txtDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDesc.Location = new System.Drawing.Point(320, 80);
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new System.Drawing.Size(429, 23);
            this.txtDesc.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.lblDesc);
            this.groupBox1.Controls.Add(this.txtDesc);
            this.groupBox1.Controls.Add(this.lblName);
            this.groupBox1.Controls.Add(this.txtCode);
            this.groupBox1.Controls.Add(this.lblCode);
            this.groupBox1.Location = new System.Drawing.Point(5, -4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(837, 115);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // txtCodeIng
            // 
            this.txtCodeIng.Location = new System.Drawing.Point(241, 291);
            this.txtCodeIng.Name = "txtCodeIng";
            this.txtCodeIng.Size = new System.Drawing.Size(100, 23);
            this.txtCodeIng.TabIndex = 38;
            // 
            // FormCRMPriceList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.ClientSize = new System.Drawing.Size(850, 541);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.grdCRMPriceListDetail);
            this.Controls.Add(this.txtCodeIng);
            this.Name = "FormCRMPriceList";
            this.Text = "تعریف لیست قیمت";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCRMPriceList_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMPriceListDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CRMPriceListDetailBS)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.GridEX.GridEX grdCRMPriceListDetail;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtDesc;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.BindingSource CRMPriceListDetailBS;
        private System.Windows.Forms.TextBox txtCodeIng;
    }
}
