#region

using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.GridEX;

#endregion

namespace DORSANEX.IndustrialAcc
{
    partial class FormProductionOrderMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            Janus.Windows.GridEX.GridEXLayout grdProductionOrder_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProductionOrderMain));
            Janus.Windows.GridEX.GridEXLayout GrdProductionDetail_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.grdProductionOrder = new Janus.Windows.GridEX.GridEX();
            this.ProductionOrderBS = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnVakeshi = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnShow = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOperation = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnOk = new System.Windows.Forms.ToolStripMenuItem();
            this.btnEbtal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.btnReturnOK = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.btnHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.GrdProductionDetail = new Janus.Windows.GridEX.GridEX();
            this.ProductionOrderDetailBS = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grdProductionOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionOrderBS)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdProductionDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionOrderDetailBS)).BeginInit();
            this.SuspendLayout();
            // 
            // grdProductionOrder
            // 
            this.grdProductionOrder.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdProductionOrder.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdProductionOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdProductionOrder.DataSource = this.ProductionOrderBS;
            this.grdProductionOrder.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdProductionOrder_DesignTimeLayout.LayoutString = resources.GetString("grdProductionOrder_DesignTimeLayout.LayoutString");
            this.grdProductionOrder.DesignTimeLayout = grdProductionOrder_DesignTimeLayout;
            this.grdProductionOrder.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdProductionOrder.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdProductionOrder.GroupByBoxVisible = false;
            this.grdProductionOrder.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdProductionOrder.Location = new System.Drawing.Point(12, 48);
            this.grdProductionOrder.Name = "grdProductionOrder";
            this.grdProductionOrder.RecordNavigator = true;
            this.grdProductionOrder.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdProductionOrder.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdProductionOrder.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.grdProductionOrder.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdProductionOrder.Size = new System.Drawing.Size(1021, 285);
            this.grdProductionOrder.TabIndex = 35;
            this.grdProductionOrder.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdProductionOrder.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdProductionOrder.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdProductionOrder.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdProductionOrder.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdProductionOrder.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // ProductionOrderBS
            // 
            this.ProductionOrderBS.DataSource = typeof(DORSANEX.IndustrialAccModel.ProductionOrderModel);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.toolStripSeparator1,
            this.btnEdit,
            this.toolStripSeparator2,
            this.btnDelete,
            this.toolStripSeparator4,
            this.btnVakeshi,
            this.toolStripSeparator6,
            this.btnShow,
            this.toolStripSeparator5,
            this.btnPrint,
            this.toolStripSeparator7,
            this.btnExcel,
            this.toolStripSeparator3,
            this.toolStripButton1,
            this.toolStripSeparator8,
            this.btnOperation,
            this.toolStripSeparator9,
            this.btnHelp,
            this.toolStripSeparator11,
            this.btnCancel});
            this.toolStrip1.Location = new System.Drawing.Point(5, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1031, 39);
            this.toolStrip1.TabIndex = 34;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.add;
            this.btnAdd.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(68, 36);
            this.btnAdd.Text = "جديد";
            this.btnAdd.ToolTipText = "F4";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // btnEdit
            // 
            this.btnEdit.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.edit;
            this.btnEdit.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(71, 36);
            this.btnEdit.Text = "اصلاح";
            this.btnEdit.ToolTipText = "F6";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.delete;
            this.btnDelete.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(68, 36);
            this.btnDelete.Text = "حذف";
            this.btnDelete.ToolTipText = "F8";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // btnVakeshi
            // 
            this.btnVakeshi.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Macros1;
            this.btnVakeshi.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnVakeshi.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnVakeshi.Name = "btnVakeshi";
            this.btnVakeshi.Size = new System.Drawing.Size(109, 36);
            this.btnVakeshi.Text = "به روز رسانی";
            this.btnVakeshi.Click += new System.EventHandler(this.btnVakeshi_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // btnShow
            // 
            this.btnShow.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.magnifying_glass1;
            this.btnShow.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnShow.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(87, 36);
            this.btnShow.Text = "مشاهده";
            this.btnShow.ToolTipText = "F10";
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // btnPrint
            // 
            this.btnPrint.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.print;
            this.btnPrint.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPrint.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(65, 36);
            this.btnPrint.Text = "چاپ";
            this.btnPrint.ToolTipText = "F7";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
            // 
            // btnExcel
            // 
            this.btnExcel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Excel2007;
            this.btnExcel.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(74, 36);
            this.btnExcel.Text = "اكسل";
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.attach_f2;
            this.toolStripButton1.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(78, 36);
            this.toolStripButton1.Text = "پیوست";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 39);
            // 
            // btnOperation
            // 
            this.btnOperation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOk,
            this.btnEbtal,
            this.toolStripSeparator10,
            this.btnReturnOK});
            this.btnOperation.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.dbrestore;
            this.btnOperation.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnOperation.Name = "btnOperation";
            this.btnOperation.Size = new System.Drawing.Size(88, 36);
            this.btnOperation.Text = "عملیات";
            // 
            // btnOk
            // 
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(180, 22);
            this.btnOk.Text = "تائید سفارش";
            this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnEbtal
            // 
            this.btnEbtal.Name = "btnEbtal";
            this.btnEbtal.Size = new System.Drawing.Size(180, 22);
            this.btnEbtal.Text = "ابطال سفارش";
            this.btnEbtal.Click += new System.EventHandler(this.btnEbtal_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(177, 6);
            // 
            // btnReturnOK
            // 
            this.btnReturnOK.Name = "btnReturnOK";
            this.btnReturnOK.Size = new System.Drawing.Size(180, 22);
            this.btnReturnOK.Text = "برگشت از تائید";
            this.btnReturnOK.Click += new System.EventHandler(this.btnReturnOK_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 39);
            // 
            // btnHelp
            // 
            this.btnHelp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnHelp.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Help;
            this.btnHelp.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnHelp.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(73, 36);
            this.btnHelp.Text = "راهنما";
            this.btnHelp.ToolTipText = "برای راهنمایی جهت استفاده از این فرم، کلیک کنید!";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 39);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Cancel;
            this.btnCancel.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(68, 36);
            this.btnCancel.Text = "خروج";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // GrdProductionDetail
            // 
            this.GrdProductionDetail.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdProductionDetail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GrdProductionDetail.DataSource = this.ProductionOrderDetailBS;
            this.GrdProductionDetail.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdProductionDetail_DesignTimeLayout.LayoutString = resources.GetString("GrdProductionDetail_DesignTimeLayout.LayoutString");
            this.GrdProductionDetail.DesignTimeLayout = GrdProductionDetail_DesignTimeLayout;
            this.GrdProductionDetail.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdProductionDetail.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdProductionDetail.GroupByBoxVisible = false;
            this.GrdProductionDetail.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdProductionDetail.Location = new System.Drawing.Point(12, 339);
            this.GrdProductionDetail.Name = "GrdProductionDetail";
            this.GrdProductionDetail.RecordNavigator = true;
            this.GrdProductionDetail.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdProductionDetail.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdProductionDetail.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.GrdProductionDetail.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdProductionDetail.Size = new System.Drawing.Size(1021, 184);
            this.GrdProductionDetail.TabIndex = 35;
            this.GrdProductionDetail.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdProductionDetail.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdProductionDetail.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdProductionDetail.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdProductionDetail.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdProductionDetail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdProductionDetail.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdProductionDetail.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // ProductionOrderDetailBS
            // 
            this.ProductionOrderDetailBS.DataSource = typeof(DORSANEX.IndustrialAccModel.ProductionOrderDetailModel);
            // 
            // FormProductionOrderMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1041, 532);
            this.Controls.Add(this.GrdProductionDetail);
            this.Controls.Add(this.grdProductionOrder);
            this.Controls.Add(this.toolStrip1);
            this.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.Name = "FormProductionOrderMain";
            this.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Tag = "0342";
            this.Text = "سفارش تولید";
            this.Load += new System.EventHandler(this.FormProductionOrderMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdProductionOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionOrderBS)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdProductionDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionOrderDetailBS)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
