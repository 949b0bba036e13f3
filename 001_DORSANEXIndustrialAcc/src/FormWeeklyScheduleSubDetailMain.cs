/*
 * Shows the detail rows of one weekly schedule master in an upper grid and, in a lower grid, the
 * sub-detail rows of whichever detail row is current. Both constructors load the details through
 * the DAL, hook PositionChanged and call its handler once by hand, so the lower grid is filled
 * before the form appears. Add and delete open FormWeeklyScheduleSubDetail as a modal dialog. On
 * OK the lower list is reloaded or its current row removed, and checkForEnable then re-derives
 * which buttons work from the two list counts.
 */
using System;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

// ReSharper disable once CheckNamespace
namespace DORSANEX.IndustrialAcc
{
    public class FormWeeklyScheduleSubDetailMain : frmBase
    {
        private WeeklyScheduleMasterModel _WeeklyScheduleMaster;
        private System.Windows.Forms.Button btnAddSubDetail;
        private System.Windows.Forms.Button btnDelSubDetail;
        private Janus.Windows.GridEX.GridEX grdWeeklyScheduleSubDetail;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.BindingSource WeeklyScheduleSubDetailMainBS;
        private System.Windows.Forms.BindingSource WeeklyScheduleDetailBS;
        private Janus.Windows.GridEX.GridEX grdWeeklyScheduleDetail;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public FormWeeklyScheduleSubDetailMain(WeeklyScheduleMasterModel weeklyScheduleMasterModel)
        {
            InitializeComponent();
            _WeeklyScheduleMaster = weeklyScheduleMasterModel;
            WeeklyScheduleDetailBS.DataSource = WeeklyScheduleDetailDAL.SelectByWeeklyScheduleMasterId(weeklyScheduleMasterModel.GWeeklyScheduleMasterId);
            WeeklyScheduleDetailBS.PositionChanged += WeeklyScheduleDetailBS_PositionChanged;
            // Attaching the handler does not fire it, so it is called with null arguments; without
            // this the lower grid stays empty until the user moves to another detail row.
            WeeklyScheduleDetailBS_PositionChanged(null, null);
            checkForEnable();
            var model = (WeeklyScheduleDetailModel)WeeklyScheduleDetailBS.Current;
            if (model == null) return;
            checkForEnable();
        }


        public FormWeeklyScheduleSubDetailMain(FormMode mode, WeeklyScheduleMasterModel weeklyScheduleMasterModel)
        {
            InitializeComponent();
            _WeeklyScheduleMaster = weeklyScheduleMasterModel;
            WeeklyScheduleDetailBS.DataSource = WeeklyScheduleDetailDAL.SelectByWeeklyScheduleMasterId(weeklyScheduleMasterModel.GWeeklyScheduleMasterId);
            WeeklyScheduleDetailBS.PositionChanged += WeeklyScheduleDetailBS_PositionChanged;
            WeeklyScheduleDetailBS_PositionChanged(null, null);
            checkForEnable();
            var model = (WeeklyScheduleDetailModel)WeeklyScheduleDetailBS.Current;
            if (model == null) return;
            checkForEnable();
            // If no detail row exists, the return above skips this block, but checkForEnable has
            // already disabled both buttons because both lists are then empty.
            if (mode == FormMode.View)
            {
                btnAddSubDetail.Enabled = false;
                btnDelSubDetail.Enabled = false;
            }

        }


        private void WeeklyScheduleDetailBS_PositionChanged(object sender, EventArgs e)
        {
            // Clearing first means an empty detail list leaves the lower grid empty rather than
            // showing the previous detail's sub-details.
            WeeklyScheduleSubDetailMainBS.Clear();
            if (WeeklyScheduleDetailBS.Count == 0) return;
            var model = (WeeklyScheduleDetailModel)WeeklyScheduleDetailBS.Current;
            // The whole list is replaced from the DAL for the current detail's id, e.g. moving
            // from detail row 1 to row 2 swaps in row 2's sub-details.
            WeeklyScheduleSubDetailMainBS.DataSource = WeeklyScheduleSubDetailDAL.SelectByWeeklyScheduleDetailId(model.GWeeklyScheduleDetailId);
            checkForEnable();
        }


        /// <summary>
        /// Delete needs at least one sub-detail and Add needs a current detail to attach to; with 3
        /// details and 0 sub-details, Add is enabled and Delete disabled.
        /// </summary>
        private void checkForEnable()
        {
            if (WeeklyScheduleSubDetailMainBS.Count == 0)
            {
                btnDelSubDetail.Enabled = false;
            }
            else
            {
                btnDelSubDetail.Enabled = true;
            }

            if (WeeklyScheduleDetailBS.Count == 0)
            {
                btnAddSubDetail.Enabled = false;
            }
            else
            {
                btnAddSubDetail.Enabled = true;
            }
        }


        private void btnAddSubDetail_Click(object sender, EventArgs e)
        {
            var objFrm = new FormWeeklyScheduleSubDetail(FormMode.Insert, (WeeklyScheduleDetailModel)WeeklyScheduleDetailBS.Current, new WeeklyScheduleSubDetailModel());
            if (objFrm.ShowDialog() == DialogResult.OK)
            {
                // Reloads from the DAL rather than appending the new model locally, so the grid
                // shows what was stored.
                WeeklyScheduleDetailBS_PositionChanged(null, null);
            }

            checkForEnable();
        }


        private void btnDelSubDetail_Click(object sender, EventArgs e)
        {
            var objFrm = new FormWeeklyScheduleSubDetail(FormMode.Delete, (WeeklyScheduleDetailModel)WeeklyScheduleDetailBS.Current, (WeeklyScheduleSubDetailModel)WeeklyScheduleSubDetailMainBS.Current);
            if (objFrm.ShowDialog() == DialogResult.OK)
            {
                // Only the local row is dropped and the grid refetched; the list is not reloaded
                // from the DAL.
                WeeklyScheduleSubDetailMainBS.RemoveCurrent();
                grdWeeklyScheduleSubDetail.Refetch();
            }

            checkForEnable();
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.Cancel;
        }


        /// <summary>
        /// F4 and F8 go through PerformClick, which does not raise Click on a disabled button, so
        /// these shortcuts obey checkForEnable; Escape calls the handler directly.
        /// </summary>
        private void FormFormulaMain_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    btnCancel_Click(null, null);
                    break;
                case Keys.F4:
                    btnAddSubDetail.PerformClick();
                    break;
                case Keys.F8:
                    btnDelSubDetail.PerformClick();
                    break;
            }
        }


        private void FormWeeklyScheduleSubDetailMain_Load(object sender, EventArgs e)
        {
            AHelper.FarsiBuilt(grdWeeklyScheduleDetail);
            AHelper.FarsiBuilt(grdWeeklyScheduleSubDetail);
        }


        protected override void Dispose(bool disposing)
        {
            // components owns both BindingSources, so disposing it releases them with the form.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout grdWeeklyScheduleSubDetail_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWeeklyScheduleSubDetailMain));
            Janus.Windows.GridEX.GridEXLayout grdWeeklyScheduleDetail_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.btnAddSubDetail = new System.Windows.Forms.Button();
            this.btnDelSubDetail = new System.Windows.Forms.Button();
            this.grdWeeklyScheduleSubDetail = new Janus.Windows.GridEX.GridEX();
            this.WeeklyScheduleSubDetailMainBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grdWeeklyScheduleDetail = new Janus.Windows.GridEX.GridEX();
            this.WeeklyScheduleDetailBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdWeeklyScheduleSubDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WeeklyScheduleSubDetailMainBS)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdWeeklyScheduleDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WeeklyScheduleDetailBS)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAddSubDetail
            // 
            this.btnAddSubDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddSubDetail.Location = new System.Drawing.Point(600, 19);
            this.btnAddSubDetail.Name = "btnAddSubDetail";
            this.btnAddSubDetail.Size = new System.Drawing.Size(75, 26);
            this.btnAddSubDetail.TabIndex = 45;
            this.btnAddSubDetail.Text = "جدید";
            this.btnAddSubDetail.UseVisualStyleBackColor = true;
            this.btnAddSubDetail.Click += new System.EventHandler(this.btnAddSubDetail_Click);
            // 
            // btnDelSubDetail
            // 
            this.btnDelSubDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelSubDetail.Location = new System.Drawing.Point(519, 19);
            this.btnDelSubDetail.Name = "btnDelSubDetail";
            this.btnDelSubDetail.Size = new System.Drawing.Size(75, 26);
            this.btnDelSubDetail.TabIndex = 46;
            this.btnDelSubDetail.Text = "حذف";
            this.btnDelSubDetail.UseVisualStyleBackColor = true;
            this.btnDelSubDetail.Click += new System.EventHandler(this.btnDelSubDetail_Click);
            // 
            // grdWeeklyScheduleSubDetail
            // 
            this.grdWeeklyScheduleSubDetail.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdWeeklyScheduleSubDetail.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdWeeklyScheduleSubDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdWeeklyScheduleSubDetail.DataSource = this.WeeklyScheduleSubDetailMainBS;
            grdWeeklyScheduleSubDetail_DesignTimeLayout.LayoutString = resources.GetString("grdWeeklyScheduleSubDetail_DesignTimeLayout.LayoutString");
            this.grdWeeklyScheduleSubDetail.DesignTimeLayout = grdWeeklyScheduleSubDetail_DesignTimeLayout;
            this.grdWeeklyScheduleSubDetail.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdWeeklyScheduleSubDetail.GroupByBoxVisible = false;
            this.grdWeeklyScheduleSubDetail.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdWeeklyScheduleSubDetail.Location = new System.Drawing.Point(8, 258);
            this.grdWeeklyScheduleSubDetail.Name = "grdWeeklyScheduleSubDetail";
            this.grdWeeklyScheduleSubDetail.RecordNavigator = true;
            this.grdWeeklyScheduleSubDetail.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdWeeklyScheduleSubDetail.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdWeeklyScheduleSubDetail.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdWeeklyScheduleSubDetail.Size = new System.Drawing.Size(681, 224);
            this.grdWeeklyScheduleSubDetail.TabIndex = 47;
            this.grdWeeklyScheduleSubDetail.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdWeeklyScheduleSubDetail.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdWeeklyScheduleSubDetail.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdWeeklyScheduleSubDetail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdWeeklyScheduleSubDetail.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdWeeklyScheduleSubDetail.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // WeeklyScheduleSubDetailMainBS
            // 
            this.WeeklyScheduleSubDetailMainBS.DataSource = typeof(DORSANEX.IndustrialAccModel.WeeklyScheduleSubDetailModel);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnAddSubDetail);
            this.groupBox1.Controls.Add(this.btnDelSubDetail);
            this.groupBox1.Location = new System.Drawing.Point(8, 201);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(681, 51);
            this.groupBox1.TabIndex = 48;
            this.groupBox1.TabStop = false;
            // 
            // grdWeeklyScheduleDetail
            // 
            this.grdWeeklyScheduleDetail.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdWeeklyScheduleDetail.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdWeeklyScheduleDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdWeeklyScheduleDetail.DataSource = this.WeeklyScheduleDetailBS;
            grdWeeklyScheduleDetail_DesignTimeLayout.LayoutString = resources.GetString("grdWeeklyScheduleDetail_DesignTimeLayout.LayoutString");
            this.grdWeeklyScheduleDetail.DesignTimeLayout = grdWeeklyScheduleDetail_DesignTimeLayout;
            this.grdWeeklyScheduleDetail.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdWeeklyScheduleDetail.GroupByBoxVisible = false;
            this.grdWeeklyScheduleDetail.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdWeeklyScheduleDetail.Location = new System.Drawing.Point(8, 14);
            this.grdWeeklyScheduleDetail.Name = "grdWeeklyScheduleDetail";
            this.grdWeeklyScheduleDetail.RecordNavigator = true;
            this.grdWeeklyScheduleDetail.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdWeeklyScheduleDetail.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdWeeklyScheduleDetail.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdWeeklyScheduleDetail.Size = new System.Drawing.Size(681, 181);
            this.grdWeeklyScheduleDetail.TabIndex = 49;
            this.grdWeeklyScheduleDetail.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdWeeklyScheduleDetail.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdWeeklyScheduleDetail.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdWeeklyScheduleDetail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdWeeklyScheduleDetail.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdWeeklyScheduleDetail.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // WeeklyScheduleDetailBS
            // 
            this.WeeklyScheduleDetailBS.DataSource = typeof(DORSANEX.IndustrialAccModel.WeeklyScheduleDetailModel);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Location = new System.Drawing.Point(22, 523);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(587, 51);
            this.groupBox2.TabIndex = 50;
            this.groupBox2.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(6, 16);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 28);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "خروج";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormWeeklyScheduleSubDetailMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(701, 492);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.grdWeeklyScheduleDetail);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grdWeeklyScheduleSubDetail);
            this.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.Name = "FormWeeklyScheduleSubDetailMain";
            this.Padding = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.Text = "جزئیات توقف هفتگی";
            this.Load += new System.EventHandler(this.FormWeeklyScheduleSubDetailMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFormulaMain_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.grdWeeklyScheduleSubDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WeeklyScheduleSubDetailMainBS)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdWeeklyScheduleDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WeeklyScheduleDetailBS)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
