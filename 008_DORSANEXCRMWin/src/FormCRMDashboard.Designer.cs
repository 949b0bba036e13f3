namespace DORSANEX.CRM.Win
{
    partial class FormCRMDashboard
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
            Janus.Windows.GridEX.GridEXLayout grdIncomeLetter_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCRMDashboard));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblOverallRate = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblOppToWinRate = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblLeadToOppRate = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblLostDeals = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblWonDeals = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblOpportunities = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblNewLeads = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblTotalLeads = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.NoteBS = new System.Windows.Forms.BindingSource(this.components);
            this.grdIncomeLetter = new Janus.Windows.GridEX.GridEX();
            this.MessagesBS = new System.Windows.Forms.BindingSource(this.components);
            this.GrpKasboKar = new System.Windows.Forms.GroupBox();
            this.chartFunnel = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NoteBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdIncomeLetter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MessagesBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFunnel)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 20000;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lblOverallRate);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.lblOppToWinRate);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.lblLeadToOppRate);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.lblLostDeals);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.lblWonDeals);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.lblOpportunities);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.lblNewLeads);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.lblTotalLeads);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.grdIncomeLetter);
            this.groupBox1.Location = new System.Drawing.Point(270, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(650, 235);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "لیست پیامها";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // lblOverallRate
            // 
            this.lblOverallRate.AutoSize = true;
            this.lblOverallRate.Location = new System.Drawing.Point(27, 212);
            this.lblOverallRate.Name = "lblOverallRate";
            this.lblOverallRate.Size = new System.Drawing.Size(14, 16);
            this.lblOverallRate.TabIndex = 43;
            this.lblOverallRate.Text = "1";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(137, 212);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(142, 16);
            this.label9.TabIndex = 42;
            this.label9.Text = "نرخ تبدیل سرنخ به فروش";
            // 
            // lblOppToWinRate
            // 
            this.lblOppToWinRate.AutoSize = true;
            this.lblOppToWinRate.Location = new System.Drawing.Point(27, 185);
            this.lblOppToWinRate.Name = "lblOppToWinRate";
            this.lblOppToWinRate.Size = new System.Drawing.Size(14, 16);
            this.lblOppToWinRate.TabIndex = 41;
            this.lblOppToWinRate.Text = "1";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(137, 185);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(143, 16);
            this.label8.TabIndex = 40;
            this.label8.Text = "نرخ تبدیل فرصت به فروش";
            // 
            // lblLeadToOppRate
            // 
            this.lblLeadToOppRate.AutoSize = true;
            this.lblLeadToOppRate.Location = new System.Drawing.Point(27, 160);
            this.lblLeadToOppRate.Name = "lblLeadToOppRate";
            this.lblLeadToOppRate.Size = new System.Drawing.Size(14, 16);
            this.lblLeadToOppRate.TabIndex = 39;
            this.lblLeadToOppRate.Text = "1";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(137, 160);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(143, 16);
            this.label7.TabIndex = 38;
            this.label7.Text = "نرخ تبدیل سرنخ به فرصت";
            // 
            // lblLostDeals
            // 
            this.lblLostDeals.AutoSize = true;
            this.lblLostDeals.Location = new System.Drawing.Point(27, 133);
            this.lblLostDeals.Name = "lblLostDeals";
            this.lblLostDeals.Size = new System.Drawing.Size(14, 16);
            this.lblLostDeals.TabIndex = 37;
            this.lblLostDeals.Text = "1";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(142, 133);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(138, 16);
            this.label6.TabIndex = 36;
            this.label6.Text = "تعداد فروش های ناموفق";
            // 
            // lblWonDeals
            // 
            this.lblWonDeals.AutoSize = true;
            this.lblWonDeals.Location = new System.Drawing.Point(27, 106);
            this.lblWonDeals.Name = "lblWonDeals";
            this.lblWonDeals.Size = new System.Drawing.Size(14, 16);
            this.lblWonDeals.TabIndex = 35;
            this.lblWonDeals.Text = "1";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(150, 106);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(130, 16);
            this.label5.TabIndex = 34;
            this.label5.Text = "تعداد فروش های موفق";
            // 
            // lblOpportunities
            // 
            this.lblOpportunities.AutoSize = true;
            this.lblOpportunities.Location = new System.Drawing.Point(27, 78);
            this.lblOpportunities.Name = "lblOpportunities";
            this.lblOpportunities.Size = new System.Drawing.Size(14, 16);
            this.lblOpportunities.TabIndex = 33;
            this.lblOpportunities.Text = "1";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(121, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(159, 16);
            this.label4.TabIndex = 32;
            this.label4.Text = "تعداد فرصت های فروش فعال";
            // 
            // lblNewLeads
            // 
            this.lblNewLeads.AutoSize = true;
            this.lblNewLeads.Location = new System.Drawing.Point(27, 50);
            this.lblNewLeads.Name = "lblNewLeads";
            this.lblNewLeads.Size = new System.Drawing.Size(14, 16);
            this.lblNewLeads.TabIndex = 31;
            this.lblNewLeads.Text = "1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(129, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(151, 16);
            this.label3.TabIndex = 30;
            this.label3.Text = "تعداد مشتریان بالقوه جدید";
            // 
            // lblTotalLeads
            // 
            this.lblTotalLeads.AutoSize = true;
            this.lblTotalLeads.Location = new System.Drawing.Point(27, 22);
            this.lblTotalLeads.Name = "lblTotalLeads";
            this.lblTotalLeads.Size = new System.Drawing.Size(14, 16);
            this.lblTotalLeads.TabIndex = 29;
            this.lblTotalLeads.Text = "1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(141, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(139, 16);
            this.label1.TabIndex = 28;
            this.label1.Text = "تعداد کل مشتریان بالقوه";
            // 
            // NoteBS
            // 
            this.NoteBS.DataSource = typeof(JalnovoAccModel.NoteModel);
            // 
            // grdIncomeLetter
            // 
            this.grdIncomeLetter.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdIncomeLetter.DataSource = this.MessagesBS;
            grdIncomeLetter_DesignTimeLayout.LayoutString = resources.GetString("grdIncomeLetter_DesignTimeLayout.LayoutString");
            this.grdIncomeLetter.DesignTimeLayout = grdIncomeLetter_DesignTimeLayout;
            this.grdIncomeLetter.Dock = System.Windows.Forms.DockStyle.Right;
            this.grdIncomeLetter.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdIncomeLetter.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.grdIncomeLetter.GroupByBoxVisible = false;
            this.grdIncomeLetter.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdIncomeLetter.Location = new System.Drawing.Point(293, 19);
            this.grdIncomeLetter.Name = "grdIncomeLetter";
            this.grdIncomeLetter.RecordNavigator = true;
            this.grdIncomeLetter.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdIncomeLetter.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdIncomeLetter.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdIncomeLetter.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdIncomeLetter.Size = new System.Drawing.Size(354, 213);
            this.grdIncomeLetter.TabIndex = 27;
            this.grdIncomeLetter.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdIncomeLetter.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdIncomeLetter.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdIncomeLetter.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.grdIncomeLetter.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.grdIncomeLetter.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.grdIncomeLetter.DoubleClick += new System.EventHandler(this.grdIncomeLetter_DoubleClick);
            // 
            // MessagesBS
            // 
            this.MessagesBS.DataSource = typeof(SecretariatModel.MessagesModel);
            // 
            // GrpKasboKar
            // 
            this.GrpKasboKar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GrpKasboKar.Location = new System.Drawing.Point(12, 247);
            this.GrpKasboKar.Name = "GrpKasboKar";
            this.GrpKasboKar.Size = new System.Drawing.Size(909, 241);
            this.GrpKasboKar.TabIndex = 26;
            this.GrpKasboKar.TabStop = false;
            this.GrpKasboKar.Text = "کسب و کار در یک نگاه";
            this.GrpKasboKar.Visible = false;
            // 
            // chartFunnel
            // 
            chartArea1.Name = "ChartArea1";
            this.chartFunnel.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chartFunnel.Legends.Add(legend1);
            this.chartFunnel.Location = new System.Drawing.Point(9, 9);
            this.chartFunnel.Name = "chartFunnel";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Funnel;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chartFunnel.Series.Add(series1);
            this.chartFunnel.Size = new System.Drawing.Size(255, 232);
            this.chartFunnel.TabIndex = 27;
            this.chartFunnel.Text = "chart1";
            // 
            // FormCRMDashboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(236)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(929, 494);
            this.Controls.Add(this.chartFunnel);
            this.Controls.Add(this.GrpKasboKar);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FormCRMDashboard";
            this.Opacity = 0.2D;
            this.Padding = new System.Windows.Forms.Padding(6);
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "خوش آمديد";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmWelcome_FormClosing);
            this.Load += new System.EventHandler(this.FormCRMDashboard_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NoteBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdIncomeLetter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MessagesBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFunnel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.BindingSource MessagesBS;
        private System.Windows.Forms.GroupBox GrpKasboKar;
        private System.Windows.Forms.BindingSource NoteBS;
        private Janus.Windows.GridEX.GridEX grdIncomeLetter;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartFunnel;
        private System.Windows.Forms.Label lblOverallRate;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblOppToWinRate;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblLeadToOppRate;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblLostDeals;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblWonDeals;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblOpportunities;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblNewLeads;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblTotalLeads;
        private System.Windows.Forms.Label label1;
    }
}
