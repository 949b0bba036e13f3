namespace DORSANEX.CRM.Win
{
    partial class oldFormLookUpStructure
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
            Janus.Windows.GridEX.GridEXLayout grdPerson_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(oldFormLookUpStructure));
            this.grdPerson = new Janus.Windows.GridEX.GridEX();
            this.bsStructure = new System.Windows.Forms.BindingSource(this.components);
            this.btnOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdPerson)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsStructure)).BeginInit();
            this.SuspendLayout();
            // 
            // grdPerson
            // 
            this.grdPerson.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdPerson.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdPerson.DataSource = this.bsStructure;
            grdPerson_DesignTimeLayout.LayoutString = resources.GetString("grdPerson_DesignTimeLayout.LayoutString");
            this.grdPerson.DesignTimeLayout = grdPerson_DesignTimeLayout;
            this.grdPerson.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdPerson.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdPerson.GroupByBoxVisible = false;
            this.grdPerson.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdPerson.Location = new System.Drawing.Point(12, 11);
            this.grdPerson.Name = "grdPerson";
            this.grdPerson.RecordNavigator = true;
            this.grdPerson.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdPerson.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdPerson.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdPerson.Size = new System.Drawing.Size(593, 385);
            this.grdPerson.TabIndex = 28;
            this.grdPerson.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdPerson.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdPerson.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdPerson.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdPerson.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdPerson.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // bsStructure
            // 
            this.bsStructure.DataSource = typeof(DORSANEX.AssetsModel.StructuresModel);
            // 
            // btnOk
            // 
            this.btnOk.Image = global::DORSANEX.CRM.Win.Properties.Resources.Ok_F2;
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(522, 406);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(83, 30);
            this.btnOk.TabIndex = 33;
            this.btnOk.Text = "انتخاب";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // oldFormLookUpStructure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(617, 443);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.grdPerson);
            this.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.Name = "oldFormLookUpStructure";
            this.Padding = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.Text = "انتخاب واحد سازماني";
            this.Load += new System.EventHandler(this.oldFormLookUpStructure_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdPerson)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsStructure)).EndInit();
            this.ResumeLayout(false);
        }

        private Janus.Windows.GridEX.GridEX grdPerson;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.BindingSource bsStructure;
    }
}
