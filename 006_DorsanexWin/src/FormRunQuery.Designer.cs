namespace Dorsanex.Win
{
    partial class FormRunQuery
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
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ChkSelect = new System.Windows.Forms.CheckBox();
            this.rbStore = new System.Windows.Forms.RadioButton();
            this.rbCommand = new System.Windows.Forms.RadioButton();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnRunCommand = new System.Windows.Forms.Button();
            this.txtResult = new System.Windows.Forms.RichTextBox();
            this.GrdWorkflow = new Janus.Windows.GridEX.GridEX();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.فایلToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.بارگزاریازفایلToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ذخیرهToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.اسکریپتهایآمادهToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.حسابداریToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.خزانهداریToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.دارائیثابتToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.فروشToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.تولیدوصنعتیToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdWorkflow)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.richTextBox1.Location = new System.Drawing.Point(5, 29);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.richTextBox1.Size = new System.Drawing.Size(790, 194);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            this.richTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyDown);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ChkSelect);
            this.groupBox1.Controls.Add(this.rbStore);
            this.groupBox1.Controls.Add(this.rbCommand);
            this.groupBox1.Controls.Add(this.btnExit);
            this.groupBox1.Controls.Add(this.btnRunCommand);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(5, 411);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(790, 66);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // ChkSelect
            // 
            this.ChkSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ChkSelect.AutoSize = true;
            this.ChkSelect.Location = new System.Drawing.Point(334, 26);
            this.ChkSelect.Name = "ChkSelect";
            this.ChkSelect.Size = new System.Drawing.Size(152, 20);
            this.ChkSelect.TabIndex = 7;
            this.ChkSelect.Text = "نمایش اطلاعات در گرید";
            this.ChkSelect.UseVisualStyleBackColor = true;
            this.ChkSelect.CheckedChanged += new System.EventHandler(this.ChkSelect_CheckedChanged);
            // 
            // rbStore
            // 
            this.rbStore.AutoSize = true;
            this.rbStore.Location = new System.Drawing.Point(661, 26);
            this.rbStore.Name = "rbStore";
            this.rbStore.Size = new System.Drawing.Size(114, 20);
            this.rbStore.TabIndex = 6;
            this.rbStore.Text = "StoreProcedure";
            this.rbStore.UseVisualStyleBackColor = true;
            // 
            // rbCommand
            // 
            this.rbCommand.AutoSize = true;
            this.rbCommand.Checked = true;
            this.rbCommand.Location = new System.Drawing.Point(545, 26);
            this.rbCommand.Name = "rbCommand";
            this.rbCommand.Size = new System.Drawing.Size(101, 20);
            this.rbCommand.TabIndex = 5;
            this.rbCommand.TabStop = true;
            this.rbCommand.Text = "SqlCommand";
            this.rbCommand.UseVisualStyleBackColor = true;
            // 
            // btnExit
            // 
            this.btnExit.Image = global::Dorsanex.Win.Properties.Resources.Restore;
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExit.Location = new System.Drawing.Point(12, 23);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(90, 29);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "خروج";
            this.btnExit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnRunCommand
            // 
            this.btnRunCommand.Image = global::Dorsanex.Win.Properties.Resources.apply_f2;
            this.btnRunCommand.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRunCommand.Location = new System.Drawing.Point(108, 23);
            this.btnRunCommand.Name = "btnRunCommand";
            this.btnRunCommand.Size = new System.Drawing.Size(109, 29);
            this.btnRunCommand.TabIndex = 0;
            this.btnRunCommand.Text = "اجرای فرمان";
            this.btnRunCommand.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRunCommand.UseVisualStyleBackColor = true;
            this.btnRunCommand.Click += new System.EventHandler(this.btnRunCommand_Click);
            // 
            // txtResult
            // 
            this.txtResult.BackColor = System.Drawing.SystemColors.InfoText;
            this.txtResult.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtResult.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtResult.ForeColor = System.Drawing.Color.Aquamarine;
            this.txtResult.Location = new System.Drawing.Point(5, 223);
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtResult.Size = new System.Drawing.Size(790, 188);
            this.txtResult.TabIndex = 2;
            this.txtResult.Text = "";
            // 
            // GrdWorkflow
            // 
            this.GrdWorkflow.AlternatingColors = true;
            this.GrdWorkflow.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Like;
            this.GrdWorkflow.Dock = System.Windows.Forms.DockStyle.Top;
            this.GrdWorkflow.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.GrdWorkflow.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdWorkflow.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdWorkflow.GroupByBoxVisible = false;
            this.GrdWorkflow.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdWorkflow.Location = new System.Drawing.Point(5, 411);
            this.GrdWorkflow.Name = "GrdWorkflow";
            this.GrdWorkflow.RecordNavigator = true;
            this.GrdWorkflow.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.GrdWorkflow.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdWorkflow.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdWorkflow.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.Current;
            this.GrdWorkflow.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdWorkflow.Size = new System.Drawing.Size(790, 188);
            this.GrdWorkflow.TabIndex = 3;
            this.GrdWorkflow.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdWorkflow.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdWorkflow.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdWorkflow.Visible = false;
            this.GrdWorkflow.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.GrdWorkflow.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.GrdWorkflow.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.فایلToolStripMenuItem,
            this.اسکریپتهایآمادهToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(5, 5);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(790, 24);
            this.menuStrip1.TabIndex = 9;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // فایلToolStripMenuItem
            // 
            this.فایلToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.بارگزاریازفایلToolStripMenuItem,
            this.ذخیرهToolStripMenuItem});
            this.فایلToolStripMenuItem.Name = "فایلToolStripMenuItem";
            this.فایلToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.فایلToolStripMenuItem.Text = "فایل";
            // 
            // بارگزاریازفایلToolStripMenuItem
            // 
            this.بارگزاریازفایلToolStripMenuItem.Name = "بارگزاریازفایلToolStripMenuItem";
            this.بارگزاریازفایلToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.بارگزاریازفایلToolStripMenuItem.Text = "بارگزاری از فایل...";
            // 
            // ذخیرهToolStripMenuItem
            // 
            this.ذخیرهToolStripMenuItem.Name = "ذخیرهToolStripMenuItem";
            this.ذخیرهToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.ذخیرهToolStripMenuItem.Text = "ذخیره...";
            // 
            // اسکریپتهایآمادهToolStripMenuItem
            // 
            this.اسکریپتهایآمادهToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.حسابداریToolStripMenuItem,
            this.خزانهداریToolStripMenuItem,
            this.دارائیثابتToolStripMenuItem,
            this.فروشToolStripMenuItem,
            this.تولیدوصنعتیToolStripMenuItem});
            this.اسکریپتهایآمادهToolStripMenuItem.Name = "اسکریپتهایآمادهToolStripMenuItem";
            this.اسکریپتهایآمادهToolStripMenuItem.Size = new System.Drawing.Size(114, 20);
            this.اسکریپتهایآمادهToolStripMenuItem.Text = "اسکریپت های آماده";
            // 
            // حسابداریToolStripMenuItem
            // 
            this.حسابداریToolStripMenuItem.Name = "حسابداریToolStripMenuItem";
            this.حسابداریToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.حسابداریToolStripMenuItem.Text = "حسابداری";
            // 
            // خزانهداریToolStripMenuItem
            // 
            this.خزانهداریToolStripMenuItem.Name = "خزانهداریToolStripMenuItem";
            this.خزانهداریToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.خزانهداریToolStripMenuItem.Text = "خزانه داری";
            // 
            // دارائیثابتToolStripMenuItem
            // 
            this.دارائیثابتToolStripMenuItem.Name = "دارائیثابتToolStripMenuItem";
            this.دارائیثابتToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.دارائیثابتToolStripMenuItem.Text = "انبارداری";
            // 
            // فروشToolStripMenuItem
            // 
            this.فروشToolStripMenuItem.Name = "فروشToolStripMenuItem";
            this.فروشToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.فروشToolStripMenuItem.Text = "فروش";
            // 
            // تولیدوصنعتیToolStripMenuItem
            // 
            this.تولیدوصنعتیToolStripMenuItem.Name = "تولیدوصنعتیToolStripMenuItem";
            this.تولیدوصنعتیToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.تولیدوصنعتیToolStripMenuItem.Text = "تولید و صنعتی";
            // 
            // FormRunQuery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 482);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.GrdWorkflow);
            this.Controls.Add(this.txtResult);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "FormRunQuery";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Text = "اجرای فرامین در بانک اطلاعاتی";
            this.Load += new System.EventHandler(this.FormRunQuery_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormRunQuery_KeyPress);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdWorkflow)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnRunCommand;
        private System.Windows.Forms.RadioButton rbStore;
        private System.Windows.Forms.RadioButton rbCommand;
        private System.Windows.Forms.RichTextBox txtResult;
        private System.Windows.Forms.CheckBox ChkSelect;
        private Janus.Windows.GridEX.GridEX GrdWorkflow;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem فایلToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem بارگزاریازفایلToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ذخیرهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem اسکریپتهایآمادهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem حسابداریToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem خزانهداریToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem دارائیثابتToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem فروشToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem تولیدوصنعتیToolStripMenuItem;

    }
}
