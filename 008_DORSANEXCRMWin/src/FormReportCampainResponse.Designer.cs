using System;
using System.Collections.Generic;
using System.Text;
using Janus.Windows.GridEX;
using DORSANEX.CRMBLL;
using DORSANEX.CRMModel;
using Janus.Windows.UI.Dock;
namespace DORSANEX.CRM.Win
{
    partial class FormReportCampainResponse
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReportCampainResponse));
            Janus.Windows.GridEX.GridEXLayout grdCRMActivity_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnRemoveResponseType = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtResponseType = new System.Windows.Forms.TextBox();
            this.btnSelectResposeType = new System.Windows.Forms.Button();
            this.btnRemoveCampain = new System.Windows.Forms.Button();
            this.btnSelectCampain = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.txtCampain = new System.Windows.Forms.TextBox();
            this.btnRemoveActivityKind = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtActivityKind = new System.Windows.Forms.TextBox();
            this.btnSelectActivityKind = new System.Windows.Forms.Button();
            this.lblToPercent = new System.Windows.Forms.Label();
            this.txtToDate = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtfromDate = new System.Windows.Forms.TextBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExit = new System.Windows.Forms.ToolStripButton();
            this.btnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnReport = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.CRMActivityBS = new System.Windows.Forms.BindingSource(this.components);
            this.grdCRMActivity = new Janus.Windows.GridEX.GridEX();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CRMActivityBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMActivity)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnRemoveResponseType);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtResponseType);
            this.groupBox1.Controls.Add(this.btnSelectResposeType);
            this.groupBox1.Controls.Add(this.btnRemoveCampain);
            this.groupBox1.Controls.Add(this.btnSelectCampain);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.txtCampain);
            this.groupBox1.Controls.Add(this.btnRemoveActivityKind);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtActivityKind);
            this.groupBox1.Controls.Add(this.btnSelectActivityKind);
            this.groupBox1.Controls.Add(this.lblToPercent);
            this.groupBox1.Controls.Add(this.txtToDate);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtfromDate);
            this.groupBox1.Location = new System.Drawing.Point(5, 50);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(956, 83);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // btnRemoveResponseType
            // 
            this.btnRemoveResponseType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveResponseType.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveResponseType.Image")));
            this.btnRemoveResponseType.Location = new System.Drawing.Point(12, 49);
            this.btnRemoveResponseType.Name = "btnRemoveResponseType";
            this.btnRemoveResponseType.Size = new System.Drawing.Size(33, 23);
            this.btnRemoveResponseType.TabIndex = 66;
            this.btnRemoveResponseType.TabStop = false;
            this.btnRemoveResponseType.UseVisualStyleBackColor = true;
            this.btnRemoveResponseType.Click += new System.EventHandler(this.btnRemoveResponseType_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(321, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 16);
            this.label2.TabIndex = 64;
            this.label2.Text = "نوع بازخورد";
            // 
            // txtResponseType
            // 
            this.txtResponseType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtResponseType.BackColor = System.Drawing.Color.White;
            this.txtResponseType.Location = new System.Drawing.Point(93, 49);
            this.txtResponseType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtResponseType.Name = "txtResponseType";
            this.txtResponseType.ReadOnly = true;
            this.txtResponseType.Size = new System.Drawing.Size(222, 23);
            this.txtResponseType.TabIndex = 4;
            this.txtResponseType.TabStop = false;
            this.txtResponseType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtResponseType_KeyDown);
            // 
            // btnSelectResposeType
            // 
            this.btnSelectResposeType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectResposeType.Location = new System.Drawing.Point(51, 49);
            this.btnSelectResposeType.Name = "btnSelectResposeType";
            this.btnSelectResposeType.Size = new System.Drawing.Size(36, 23);
            this.btnSelectResposeType.TabIndex = 65;
            this.btnSelectResposeType.TabStop = false;
            this.btnSelectResposeType.Text = "...";
            this.btnSelectResposeType.UseVisualStyleBackColor = true;
            this.btnSelectResposeType.Click += new System.EventHandler(this.btnSelectResposeType_Click);
            // 
            // btnRemoveCampain
            // 
            this.btnRemoveCampain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveCampain.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveCampain.Image")));
            this.btnRemoveCampain.Location = new System.Drawing.Point(616, 19);
            this.btnRemoveCampain.Name = "btnRemoveCampain";
            this.btnRemoveCampain.Size = new System.Drawing.Size(33, 23);
            this.btnRemoveCampain.TabIndex = 62;
            this.btnRemoveCampain.TabStop = false;
            this.btnRemoveCampain.UseVisualStyleBackColor = true;
            this.btnRemoveCampain.Click += new System.EventHandler(this.btnRemoveCampain_Click);
            // 
            // btnSelectCampain
            // 
            this.btnSelectCampain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCampain.Location = new System.Drawing.Point(653, 19);
            this.btnSelectCampain.Name = "btnSelectCampain";
            this.btnSelectCampain.Size = new System.Drawing.Size(33, 23);
            this.btnSelectCampain.TabIndex = 60;
            this.btnSelectCampain.TabStop = false;
            this.btnSelectCampain.Text = "...";
            this.btnSelectCampain.UseVisualStyleBackColor = true;
            this.btnSelectCampain.Click += new System.EventHandler(this.btnSelectCampain_Click);
            // 
            // label14
            // 
            this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(871, 22);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(42, 16);
            this.label14.TabIndex = 61;
            this.label14.Text = "کمپین";
            // 
            // txtCampain
            // 
            this.txtCampain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCampain.BackColor = System.Drawing.Color.White;
            this.txtCampain.Location = new System.Drawing.Point(692, 19);
            this.txtCampain.Name = "txtCampain";
            this.txtCampain.ReadOnly = true;
            this.txtCampain.Size = new System.Drawing.Size(173, 23);
            this.txtCampain.TabIndex = 0;
            this.txtCampain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCampain_KeyDown);
            // 
            // btnRemoveActivityKind
            // 
            this.btnRemoveActivityKind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveActivityKind.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveActivityKind.Image")));
            this.btnRemoveActivityKind.Location = new System.Drawing.Point(12, 19);
            this.btnRemoveActivityKind.Name = "btnRemoveActivityKind";
            this.btnRemoveActivityKind.Size = new System.Drawing.Size(33, 23);
            this.btnRemoveActivityKind.TabIndex = 58;
            this.btnRemoveActivityKind.TabStop = false;
            this.btnRemoveActivityKind.UseVisualStyleBackColor = true;
            this.btnRemoveActivityKind.Click += new System.EventHandler(this.btnRemoveActivityKind_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(321, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 16);
            this.label1.TabIndex = 56;
            this.label1.Text = "نوع فعالیت";
            // 
            // txtActivityKind
            // 
            this.txtActivityKind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtActivityKind.BackColor = System.Drawing.Color.White;
            this.txtActivityKind.Location = new System.Drawing.Point(93, 19);
            this.txtActivityKind.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtActivityKind.Name = "txtActivityKind";
            this.txtActivityKind.ReadOnly = true;
            this.txtActivityKind.Size = new System.Drawing.Size(222, 23);
            this.txtActivityKind.TabIndex = 3;
            this.txtActivityKind.TabStop = false;
            this.txtActivityKind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtActivityKind_KeyDown);
            // 
            // btnSelectActivityKind
            // 
            this.btnSelectActivityKind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectActivityKind.Location = new System.Drawing.Point(51, 19);
            this.btnSelectActivityKind.Name = "btnSelectActivityKind";
            this.btnSelectActivityKind.Size = new System.Drawing.Size(36, 23);
            this.btnSelectActivityKind.TabIndex = 57;
            this.btnSelectActivityKind.TabStop = false;
            this.btnSelectActivityKind.Text = "...";
            this.btnSelectActivityKind.UseVisualStyleBackColor = true;
            this.btnSelectActivityKind.Click += new System.EventHandler(this.btnSelectActivityKind_Click);
            // 
            // lblToPercent
            // 
            this.lblToPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblToPercent.AutoSize = true;
            this.lblToPercent.Location = new System.Drawing.Point(668, 52);
            this.lblToPercent.Name = "lblToPercent";
            this.lblToPercent.Size = new System.Drawing.Size(46, 16);
            this.lblToPercent.TabIndex = 54;
            this.lblToPercent.Text = "تا تاریخ";
            // 
            // txtToDate
            // 
            this.txtToDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtToDate.Location = new System.Drawing.Point(562, 49);
            this.txtToDate.MaxLength = 10;
            this.txtToDate.Name = "txtToDate";
            this.txtToDate.Size = new System.Drawing.Size(100, 23);
            this.txtToDate.TabIndex = 2;
            this.txtToDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtToDate_KeyPress);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(871, 52);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(46, 16);
            this.label6.TabIndex = 53;
            this.label6.Text = "از تاریخ";
            // 
            // txtfromDate
            // 
            this.txtfromDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtfromDate.Location = new System.Drawing.Point(765, 49);
            this.txtfromDate.MaxLength = 10;
            this.txtfromDate.Name = "txtfromDate";
            this.txtfromDate.Size = new System.Drawing.Size(100, 23);
            this.txtfromDate.TabIndex = 1;
            this.txtfromDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtfromDate_KeyPress);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnExit.Image = global::DORSANEX.CRM.Win.Properties.Resources.Cancel;
            this.btnExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(71, 36);
            this.btnExit.Text = "خروج";
            this.btnExit.ToolTipText = "Esc";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnPrint.Image = global::DORSANEX.CRM.Win.Properties.Resources.print;
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(65, 36);
            this.btnPrint.Text = "چاپ";
            this.btnPrint.ToolTipText = "F7";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // btnReport
            // 
            this.btnReport.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnReport.Image = global::DORSANEX.CRM.Win.Properties.Resources.apply_f2;
            this.btnReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(110, 36);
            this.btnReport.Text = "گزارش گیری";
            this.btnReport.ToolTipText = "F5";
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnReport,
            this.toolStripSeparator1,
            this.btnPrint,
            this.toolStripSeparator2,
            this.btnExit});
            this.toolStrip1.Location = new System.Drawing.Point(5, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(956, 39);
            this.toolStrip1.TabIndex = 58;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // CRMActivityBS
            // 
            this.CRMActivityBS.DataSource = typeof(DORSANEX.CRMModel.CRMActivityModel);
            // 
            // grdCRMActivity
            // 
            this.grdCRMActivity.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdCRMActivity.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMActivity.DataSource = this.CRMActivityBS;
            this.grdCRMActivity.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdCRMActivity_DesignTimeLayout.LayoutString = resources.GetString("grdCRMActivity_DesignTimeLayout.LayoutString");
            this.grdCRMActivity.DesignTimeLayout = grdCRMActivity_DesignTimeLayout;
            this.grdCRMActivity.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grdCRMActivity.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdCRMActivity.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdCRMActivity.GroupByBoxVisible = false;
            this.grdCRMActivity.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdCRMActivity.Location = new System.Drawing.Point(5, 137);
            this.grdCRMActivity.Name = "grdCRMActivity";
            this.grdCRMActivity.RecordNavigator = true;
            this.grdCRMActivity.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdCRMActivity.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMActivity.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMActivity.Size = new System.Drawing.Size(956, 351);
            this.grdCRMActivity.TabIndex = 1;
            this.grdCRMActivity.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdCRMActivity.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMActivity.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdCRMActivity.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMActivity.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMActivity.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // FormReportCampainResponse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.ClientSize = new System.Drawing.Size(966, 494);
            this.Controls.Add(this.grdCRMActivity);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FormReportCampainResponse";
            this.Tag = "0471";
            this.Text = "گزارش بازخوردهای کمپین";
            this.Load += new System.EventHandler(this.FormReportCampainResponse_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormReportCampainResponse_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CRMActivityBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMActivity)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnRemoveActivityKind;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtActivityKind;
        private System.Windows.Forms.Button btnSelectActivityKind;
        private System.Windows.Forms.Label lblToPercent;
        private System.Windows.Forms.TextBox txtToDate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtfromDate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnExit;
        private System.Windows.Forms.ToolStripButton btnPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnReport;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Button btnRemoveCampain;
        private System.Windows.Forms.Button btnSelectCampain;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtCampain;
        private System.Windows.Forms.Button btnRemoveResponseType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtResponseType;
        private System.Windows.Forms.Button btnSelectResposeType;
        private System.Windows.Forms.BindingSource CRMActivityBS;
        private GridEX grdCRMActivity;
    }
}
