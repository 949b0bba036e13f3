using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.FastReports;
using DORSANEX.IndustrialAcc.Properties;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccModel;
using Janus.Windows.GridEX;
using BuyAndSale;
using DORSANEX.IndustrialAcc;


namespace DORSANEX.IndustrialAcc
{
    public class FormWorkStationMain : frmBase
    {
        public WorkStationModel CurrentWorkStation { get; set; }
    //=============================================
        public FormWorkStationMain()
        {
            InitializeComponent();
            
            btnVakeshi_Click(null, null);
            WorkStationBS.PositionChanged += new System.EventHandler(WorkStationBS_PositionChanged);
            WorkStationBS_PositionChanged(null, null);
        }
        private void WorkStationBS_PositionChanged(object sender, System.EventArgs e)
        {
            WorkStationToPersonBS.Clear();
            WorkStationToServiceBS.Clear();
            if (WorkStationBS.Count == 0)
                return;
            
            WorkStationModel WorkStationModel = (WorkStationModel)WorkStationBS.Current;
            WorkStationToPersonsBLL WorkStationToPersonsBLL=new WorkStationToPersonsBLL();
            WorkStationToPersonBS.DataSource =WorkStationToPersonsBLL.SelectAll(WorkStationModel.GWorkStationId, "");
            GrdPersonel.Refetch();

            WorkStationToServiceBLL WorkStationToServiceBLL = new WorkStationToServiceBLL();
            WorkStationToServiceBS.DataSource = WorkStationToServiceBLL.SelectAll(WorkStationModel.GWorkStationId, "");
            GrdWorkStationToService.Refetch();
            
            
            
        }
    //=============================================
        public FormWorkStationMain(FormMode formMode)
        {
            InitializeComponent();
            btnVakeshi_Click(null, null);
            WorkStationBS.PositionChanged += new System.EventHandler(WorkStationBS_PositionChanged);
            WorkStationBS_PositionChanged(null, null);
            if (formMode == FormMode.View)
                btnSelect.Visible = true;

        }
    //=============================================
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Add)) return;

            FormWorkStation AddForm = new FormWorkStation(FormMode.Insert, new WorkStationModel());
            if (AddForm.ShowDialog() == DialogResult.OK)
            {
                WorkStationBS.Add(AddForm.CurrentWorkStationModel);
                grdWorkStation.Refetch();
            }
        }
    //=============================================
        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit)) return;

            if (WorkStationBS.Count == 0)
                return;
            WorkStationModel WorkStationModel = (WorkStationModel)WorkStationBS.Current;
            FormWorkStation EditForm = new FormWorkStation(FormMode.Update, WorkStationModel);
            if (EditForm.ShowDialog() == DialogResult.OK)
            {
                ((WorkStationModel)WorkStationBS.Current).MachineCode = EditForm.CurrentWorkStationModel.MachineCode;
                ((WorkStationModel)WorkStationBS.Current).GMachineId = EditForm.CurrentWorkStationModel.GMachineId;
                ((WorkStationModel)WorkStationBS.Current).WorkStationCode = EditForm.CurrentWorkStationModel.WorkStationCode;
                ((WorkStationModel)WorkStationBS.Current).GWorkStationId = EditForm.CurrentWorkStationModel.GWorkStationId;
                ((WorkStationModel)WorkStationBS.Current).MachineName = EditForm.CurrentWorkStationModel.MachineName;
                ((WorkStationModel)WorkStationBS.Current).PersonCount = EditForm.CurrentWorkStationModel.PersonCount;
                ((WorkStationModel)WorkStationBS.Current).WorkStationName = EditForm.CurrentWorkStationModel.WorkStationName;
                ((WorkStationModel)WorkStationBS.Current).WorkStationTypeCode = EditForm.CurrentWorkStationModel.WorkStationTypeCode;
                ((WorkStationModel)WorkStationBS.Current).WorkStationTypeTitle = EditForm.CurrentWorkStationModel.WorkStationTypeTitle;
                ((WorkStationModel)WorkStationBS.Current).GProductionUnitID = EditForm.CurrentWorkStationModel.GProductionUnitID;
                ((WorkStationModel)WorkStationBS.Current).ProductionUnitTitle = EditForm.CurrentWorkStationModel.ProductionUnitTitle;
                grdWorkStation.Refetch();
            }
        }
    //=============================================
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Delete)) return;

            if (WorkStationBS.Count == 0)
                return;
            if (WorkStationToPersonBS.Count>0)
            {
                FMessageBox.Show("این آیتم قابل حذف نمیباشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            else
            {
                WorkStationModel WorkStationModel = (WorkStationModel)WorkStationBS.Current;
                FormWorkStation DeleteForm = new FormWorkStation(FormMode.Delete, WorkStationModel);
                if (DeleteForm.ShowDialog() == DialogResult.OK)
                {
                    WorkStationBS.RemoveCurrent();
                    grdWorkStation.Refetch();
                }
            }
            
        }
        private void btnSelectPersonel_Click(object sender, System.EventArgs e)
        {
            if (WorkStationBS.Count == 0)
                return;
            
            WorkStationModel WorkStationModel = (WorkStationModel)WorkStationBS.Current;
            if (WorkStationModel.PersonCount <= WorkStationToPersonBS.Count)
                return;
            FormEmployee TmpFormWorkStationToPersons = new FormEmployee();
            if (TmpFormWorkStationToPersons.ShowDialog() == DialogResult.OK)
            {
                foreach (WorkStationToPersonsModel item in WorkStationToPersonBS)
			    {
                    if (item.GPersonId==TmpFormWorkStationToPersons.CurrentEmployeeModel.GempID)
                        return;
			    }
                WorkStationToPersonsBLL WorkStationToPersonsBLL = new WorkStationToPersonsBLL();
                WorkStationToPersonsModel WorkStationToPersonsModel = new WorkStationToPersonsModel();
                
                WorkStationToPersonsModel.empCode = TmpFormWorkStationToPersons.CurrentEmployeeModel.empCode;//کد پرسنلی
                WorkStationToPersonsModel.empFamily = TmpFormWorkStationToPersons.CurrentEmployeeModel.empFamily;
                WorkStationToPersonsModel.empName = TmpFormWorkStationToPersons.CurrentEmployeeModel.empName;//نام
                WorkStationToPersonsModel.GPersonId = TmpFormWorkStationToPersons.CurrentEmployeeModel.GempID;//شناسه پرسنل

                WorkStationToPersonsModel.GWorkStationId = WorkStationModel.GWorkStationId;//شناسه ایستگاه کاری
                WorkStationToPersonsModel.GWorkStationToPersonsId = WorkStationToPersonsBLL.Insert(WorkStationToPersonsModel, "");
                WorkStationToPersonBS.Add(WorkStationToPersonsModel);
                
                GrdPersonel.Refetch();
            }


        }
        private void btnDeletePersonel_Click(object sender, System.EventArgs e)
        {
            if (WorkStationToPersonBS.Count == 0)
                return;
            if (FMessageBox.Show("این شخص حذف گردد؟", "سوال", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                WorkStationToPersonsModel WorkStationToPersonsModel = (WorkStationToPersonsModel)WorkStationToPersonBS.Current;
                WorkStationToPersonsBLL WorkStationToPersonsBLL = new WorkStationToPersonsBLL();
                WorkStationToPersonsBLL.Delete(WorkStationToPersonsModel, "");
                WorkStationToPersonBS.RemoveCurrent();
                GrdPersonel.Refetch();
            }
        }
    //=============================================
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    //=============================================
        private void btnSelect_Click(object sender, System.EventArgs e)
        {
            if (WorkStationBS.Count == 0)
                return;
            CurrentWorkStation = (WorkStationModel)WorkStationBS.Current;
            DialogResult = DialogResult.OK;

            
        }
    //=============================================
        private void FormWorkStationMain_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    btnCancel_Click(null, null);
                    break;
                case Keys.F5:
                    btnSelect_Click(null, null);
                    break;
                case Keys.F4:
                    btnAdd_Click(null, null);
                    break;
                case Keys.F6:
                    btnEdit_Click(null, null);
                    break;
                case Keys.F8:
                    btnDelete_Click(null, null);
                    break;
                case Keys.F7:
                    btnPrint_Click(null, null);
                    break;
                case Keys.F10:
                    btnShow_Click(null, null);
                    break;
                case Keys.F9:
                    break;
            }
        }
    //=============================================
        private void FormWorkStationMain_Load(object sender, System.EventArgs e)
        {
            BtnAccess=CGolobalValue.SetUserAccess(Tag.ToString());
            AHelper.FarsiBuilt(grdWorkStation);
            AHelper.FarsiBuilt(GrdPersonel);
        }
    //=============================================
        private void btnPrint_Click(object sender, System.EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print)) return;

            if (WorkStationBS.Count == 0)
                return;
            #region
            string StartupPath = Application.StartupPath;
            string ReportFullPath = @StartupPath + @"\ReportFiles\WorkStation.frx";
            FormFastReport repForm = new FormFastReport(WorkStationBS.DataSource, ReportFullPath, SetReportParameters(), @StartupPath + @"\Logo.jpg", "");
            repForm.ShowDialog();
            #endregion

        }
    //=============================================
        private void btnExcel_Click(object sender, System.EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print)) return;

            CreateXLSFile("WorkStation.Xls", grdWorkStation, ExportMode.AllRows);
        }
    //=============================================
        private void btnShow_Click(object sender, System.EventArgs e)
        {
            if (WorkStationBS.Count == 0)
                return;
            WorkStationModel WorkStationModel = (WorkStationModel)WorkStationBS.Current;
            FormWorkStation Show = new FormWorkStation(FormMode.View, WorkStationModel);
            Show.ShowDialog();
        }
        private void btnVakeshi_Click(object sender, EventArgs e)
        {
            WorkStationBLL WorkStationBLL = new WorkStationBLL();
            WorkStationBS.DataSource = WorkStationBLL.SelectAll("");
            WorkStationBS_PositionChanged(null, null);

        }
        private void btnHelp_Click(object sender, EventArgs e)
        {
            AHelper.Help(Tag);
        }
        private void btnSelectService_Click(object sender, EventArgs e)
        {
            if (WorkStationBS.Count == 0)
                return;
            WorkStationModel WorkStationModel = (WorkStationModel) WorkStationBS.Current;

            FormServiceInfoMain TmpFormServiceInfoMain =
                new FormServiceInfoMain(BuyAndSale.FormMode.MasterDetail,"WHERE IsTolid = 1");

            if (TmpFormServiceInfoMain.ShowDialog() == DialogResult.OK)
            {
                foreach (WorkStationToServiceModel item in WorkStationToServiceBS)
                {
                    if (item.GServiceID == TmpFormServiceInfoMain.CurrentServiceInfo.GServiceID)
                        return;
                }
                WorkStationToServiceBLL WorkStationToServiceBLL=new WorkStationToServiceBLL();
                WorkStationToServiceModel WorkStationToServiceModel = new WorkStationToServiceModel();
                WorkStationToServiceModel.ServiceCode = TmpFormServiceInfoMain.CurrentServiceInfo.ServiceCode;
                WorkStationToServiceModel.ServiceName = TmpFormServiceInfoMain.CurrentServiceInfo.ServiceName;
                WorkStationToServiceModel.vahed1 = TmpFormServiceInfoMain.CurrentServiceInfo.vahed1;

                WorkStationToServiceModel.GServiceID = TmpFormServiceInfoMain.CurrentServiceInfo.GServiceID;
                WorkStationToServiceModel.GWorkStationId = WorkStationModel.GWorkStationId;
                WorkStationToServiceModel.GWorkStationToServiceId =
                    WorkStationToServiceBLL.Insert(WorkStationToServiceModel, "");
                WorkStationToServiceBS.Add(WorkStationToServiceModel);

                GrdWorkStationToService.Refetch();
            }
        }
        private void btnDeleteService_Click(object sender, EventArgs e)
        {
            if (WorkStationToServiceBS.Count == 0)
                return;
            if (FMessageBox.Show("این خدمت حذف گردد؟", "سوال", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                WorkStationToServiceModel WorkStationToServiceModel = (WorkStationToServiceModel)WorkStationToServiceBS.Current;
                WorkStationToServiceBLL WorkStationToServiceBLL = new WorkStationToServiceBLL();
                WorkStationToServiceBLL.Delete(WorkStationToServiceModel, "");
                WorkStationToServiceBS.RemoveCurrent();
                GrdWorkStationToService.Refetch();
            }
        }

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
            Janus.Windows.GridEX.GridEXLayout grdWorkStation_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWorkStationMain));
            Janus.Windows.GridEX.GridEXLayout GrdPersonel_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GrdWorkStationToService_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnVakeshi = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnShow = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSelect = new System.Windows.Forms.ToolStripButton();
            this.btnHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.grdWorkStation = new Janus.Windows.GridEX.GridEX();
            this.WorkStationBS = new System.Windows.Forms.BindingSource(this.components);
            this.GrdPersonel = new Janus.Windows.GridEX.GridEX();
            this.WorkStationToPersonBS = new System.Windows.Forms.BindingSource(this.components);
            this.btnDeletePersonel = new System.Windows.Forms.Button();
            this.btnSelectPersonel = new System.Windows.Forms.Button();
            this.TbDown = new System.Windows.Forms.TabControl();
            this.TbPersonal = new System.Windows.Forms.TabPage();
            this.TbServices = new System.Windows.Forms.TabPage();
            this.btnDeleteService = new System.Windows.Forms.Button();
            this.GrdWorkStationToService = new Janus.Windows.GridEX.GridEX();
            this.WorkStationToServiceBS = new System.Windows.Forms.BindingSource(this.components);
            this.btnSelectService = new System.Windows.Forms.Button();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdWorkStation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WorkStationBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GrdPersonel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WorkStationToPersonBS)).BeginInit();
            this.TbDown.SuspendLayout();
            this.TbPersonal.SuspendLayout();
            this.TbServices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdWorkStationToService)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WorkStationToServiceBS)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.toolStripSeparator1,
            this.btnEdit,
            this.toolStripSeparator2,
            this.btnDelete,
            this.toolStripSeparator3,
            this.btnVakeshi,
            this.toolStripSeparator6,
            this.btnShow,
            this.toolStripSeparator4,
            this.btnPrint,
            this.toolStripSeparator7,
            this.btnExcel,
            this.toolStripSeparator5,
            this.btnSelect,
            this.btnHelp,
            this.toolStripSeparator8,
            this.btnCancel});
            this.toolStrip1.Location = new System.Drawing.Point(5, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(884, 39);
            this.toolStrip1.TabIndex = 26;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            this.btnAdd.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnAdd.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.add;
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(71, 36);
            this.btnAdd.Text = "جديد";
            this.btnAdd.ToolTipText = "F4";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnEdit.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.edit;
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(74, 36);
            this.btnEdit.Text = "اصلاح";
            this.btnEdit.ToolTipText = "F6";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnDelete.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.delete;
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(71, 36);
            this.btnDelete.Text = "حذف";
            this.btnDelete.ToolTipText = "F8";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // btnVakeshi
            // 
            this.btnVakeshi.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnVakeshi.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Macros1;
            this.btnVakeshi.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnVakeshi.ImageTransparentColor = System.Drawing.Color.Magenta;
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
            this.btnShow.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnShow.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.magnifying_glass1;
            this.btnShow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnShow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(87, 36);
            this.btnShow.Text = "مشاهده";
            this.btnShow.ToolTipText = "F10";
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // btnPrint
            // 
            this.btnPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnPrint.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.print;
            this.btnPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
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
            this.btnExcel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnExcel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Excel2007;
            this.btnExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(74, 36);
            this.btnExcel.Text = "اكسل";
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // btnSelect
            // 
            this.btnSelect.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnSelect.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.apply_f2;
            this.btnSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(80, 36);
            this.btnSelect.Text = "انتخاب";
            this.btnSelect.ToolTipText = "F5";
            this.btnSelect.Visible = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnHelp.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Help;
            this.btnHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(73, 36);
            this.btnHelp.Text = "راهنما";
            this.btnHelp.ToolTipText = "برای راهنمایی جهت استفاده از این فرم، کلیک کنید!";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 39);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnCancel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Cancel;
            this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(71, 36);
            this.btnCancel.Text = "خروج";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grdWorkStation
            // 
            this.grdWorkStation.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdWorkStation.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdWorkStation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdWorkStation.DataSource = this.WorkStationBS;
            this.grdWorkStation.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdWorkStation_DesignTimeLayout.LayoutString = resources.GetString("grdWorkStation_DesignTimeLayout.LayoutString");
            this.grdWorkStation.DesignTimeLayout = grdWorkStation_DesignTimeLayout;
            this.grdWorkStation.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdWorkStation.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdWorkStation.GroupByBoxVisible = false;
            this.grdWorkStation.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdWorkStation.Location = new System.Drawing.Point(5, 57);
            this.grdWorkStation.Name = "grdWorkStation";
            this.grdWorkStation.RecordNavigator = true;
            this.grdWorkStation.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdWorkStation.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdWorkStation.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdWorkStation.Size = new System.Drawing.Size(884, 174);
            this.grdWorkStation.TabIndex = 27;
            this.grdWorkStation.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdWorkStation.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdWorkStation.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdWorkStation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.grdWorkStation.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.grdWorkStation.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // WorkStationBS
            // 
            this.WorkStationBS.DataSource = typeof(DORSANEX.IndustrialAccModel.WorkStationModel);
            // 
            // GrdPersonel
            // 
            this.GrdPersonel.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdPersonel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GrdPersonel.DataSource = this.WorkStationToPersonBS;
            GrdPersonel_DesignTimeLayout.LayoutString = resources.GetString("GrdPersonel_DesignTimeLayout.LayoutString");
            this.GrdPersonel.DesignTimeLayout = GrdPersonel_DesignTimeLayout;
            this.GrdPersonel.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdPersonel.GroupByBoxVisible = false;
            this.GrdPersonel.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdPersonel.Location = new System.Drawing.Point(6, 42);
            this.GrdPersonel.Name = "GrdPersonel";
            this.GrdPersonel.RecordNavigator = true;
            this.GrdPersonel.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdPersonel.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdPersonel.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPersonel.Size = new System.Drawing.Size(861, 185);
            this.GrdPersonel.TabIndex = 28;
            this.GrdPersonel.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdPersonel.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdPersonel.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdPersonel.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.GrdPersonel.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.GrdPersonel.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // WorkStationToPersonBS
            // 
            this.WorkStationToPersonBS.DataSource = typeof(DORSANEX.IndustrialAccModel.WorkStationToPersonsModel);
            // 
            // btnDeletePersonel
            // 
            this.btnDeletePersonel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeletePersonel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Delete_Ctrl_Del;
            this.btnDeletePersonel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDeletePersonel.Location = new System.Drawing.Point(695, 6);
            this.btnDeletePersonel.Name = "btnDeletePersonel";
            this.btnDeletePersonel.Size = new System.Drawing.Size(83, 30);
            this.btnDeletePersonel.TabIndex = 3;
            this.btnDeletePersonel.Text = "حذف";
            this.btnDeletePersonel.UseVisualStyleBackColor = true;
            this.btnDeletePersonel.Click += new System.EventHandler(this.btnDeletePersonel_Click);
            // 
            // btnSelectPersonel
            // 
            this.btnSelectPersonel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectPersonel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.New_Ctrl_Insert;
            this.btnSelectPersonel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectPersonel.Location = new System.Drawing.Point(784, 6);
            this.btnSelectPersonel.Name = "btnSelectPersonel";
            this.btnSelectPersonel.Size = new System.Drawing.Size(83, 30);
            this.btnSelectPersonel.TabIndex = 2;
            this.btnSelectPersonel.Text = "جدید";
            this.btnSelectPersonel.UseVisualStyleBackColor = true;
            this.btnSelectPersonel.Click += new System.EventHandler(this.btnSelectPersonel_Click);
            // 
            // TbDown
            // 
            this.TbDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TbDown.Controls.Add(this.TbPersonal);
            this.TbDown.Controls.Add(this.TbServices);
            this.TbDown.Location = new System.Drawing.Point(5, 237);
            this.TbDown.Name = "TbDown";
            this.TbDown.RightToLeftLayout = true;
            this.TbDown.SelectedIndex = 0;
            this.TbDown.Size = new System.Drawing.Size(881, 262);
            this.TbDown.TabIndex = 30;
            // 
            // TbPersonal
            // 
            this.TbPersonal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.TbPersonal.Controls.Add(this.btnDeletePersonel);
            this.TbPersonal.Controls.Add(this.GrdPersonel);
            this.TbPersonal.Controls.Add(this.btnSelectPersonel);
            this.TbPersonal.Location = new System.Drawing.Point(4, 25);
            this.TbPersonal.Name = "TbPersonal";
            this.TbPersonal.Padding = new System.Windows.Forms.Padding(3);
            this.TbPersonal.Size = new System.Drawing.Size(873, 233);
            this.TbPersonal.TabIndex = 0;
            this.TbPersonal.Text = "پرسنل ایستگاه کاری";
            // 
            // TbServices
            // 
            this.TbServices.BackColor = System.Drawing.Color.GhostWhite;
            this.TbServices.Controls.Add(this.btnDeleteService);
            this.TbServices.Controls.Add(this.GrdWorkStationToService);
            this.TbServices.Controls.Add(this.btnSelectService);
            this.TbServices.Location = new System.Drawing.Point(4, 25);
            this.TbServices.Name = "TbServices";
            this.TbServices.Padding = new System.Windows.Forms.Padding(3);
            this.TbServices.Size = new System.Drawing.Size(873, 233);
            this.TbServices.TabIndex = 1;
            this.TbServices.Text = "خدمات ایستگاه کاری";
            // 
            // btnDeleteService
            // 
            this.btnDeleteService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteService.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Delete_Ctrl_Del;
            this.btnDeleteService.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDeleteService.Location = new System.Drawing.Point(695, 6);
            this.btnDeleteService.Name = "btnDeleteService";
            this.btnDeleteService.Size = new System.Drawing.Size(83, 30);
            this.btnDeleteService.TabIndex = 30;
            this.btnDeleteService.Text = "حذف";
            this.btnDeleteService.UseVisualStyleBackColor = true;
            this.btnDeleteService.Click += new System.EventHandler(this.btnDeleteService_Click);
            // 
            // GrdWorkStationToService
            // 
            this.GrdWorkStationToService.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdWorkStationToService.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GrdWorkStationToService.DataSource = this.WorkStationToServiceBS;
            GrdWorkStationToService_DesignTimeLayout.LayoutString = resources.GetString("GrdWorkStationToService_DesignTimeLayout.LayoutString");
            this.GrdWorkStationToService.DesignTimeLayout = GrdWorkStationToService_DesignTimeLayout;
            this.GrdWorkStationToService.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdWorkStationToService.GroupByBoxVisible = false;
            this.GrdWorkStationToService.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdWorkStationToService.Location = new System.Drawing.Point(6, 42);
            this.GrdWorkStationToService.Name = "GrdWorkStationToService";
            this.GrdWorkStationToService.RecordNavigator = true;
            this.GrdWorkStationToService.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdWorkStationToService.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdWorkStationToService.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdWorkStationToService.Size = new System.Drawing.Size(861, 185);
            this.GrdWorkStationToService.TabIndex = 31;
            this.GrdWorkStationToService.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdWorkStationToService.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdWorkStationToService.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdWorkStationToService.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.GrdWorkStationToService.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.GrdWorkStationToService.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // WorkStationToServiceBS
            // 
            this.WorkStationToServiceBS.DataSource = typeof(DORSANEX.IndustrialAccModel.WorkStationToServiceModel);
            // 
            // btnSelectService
            // 
            this.btnSelectService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectService.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.New_Ctrl_Insert;
            this.btnSelectService.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectService.Location = new System.Drawing.Point(784, 6);
            this.btnSelectService.Name = "btnSelectService";
            this.btnSelectService.Size = new System.Drawing.Size(83, 30);
            this.btnSelectService.TabIndex = 29;
            this.btnSelectService.Text = "جدید";
            this.btnSelectService.UseVisualStyleBackColor = true;
            this.btnSelectService.Click += new System.EventHandler(this.btnSelectService_Click);
            // 
            // FormWorkStationMain
            // 
            this.ClientSize = new System.Drawing.Size(894, 508);
            this.Controls.Add(this.TbDown);
            this.Controls.Add(this.grdWorkStation);
            this.Controls.Add(this.toolStrip1);
            this.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.Name = "FormWorkStationMain";
            this.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Tag = "0336";
            this.Text = "تعرف ایستگاه های کاری";
            this.Load += new System.EventHandler(this.FormWorkStationMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormWorkStationMain_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdWorkStation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WorkStationBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GrdPersonel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WorkStationToPersonBS)).EndInit();
            this.TbDown.ResumeLayout(false);
            this.TbPersonal.ResumeLayout(false);
            this.TbServices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdWorkStationToService)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WorkStationToServiceBS)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.BindingSource WorkStationBS;
        private Janus.Windows.GridEX.GridEX grdWorkStation;
        private Janus.Windows.GridEX.GridEX GrdPersonel;
        private System.Windows.Forms.Button btnDeletePersonel;
        private System.Windows.Forms.BindingSource WorkStationToPersonBS;
        private System.Windows.Forms.Button btnSelectPersonel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnSelect;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.ToolStripButton btnVakeshi;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton btnShow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btnPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnExcel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton btnHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.TabControl TbDown;
        private System.Windows.Forms.TabPage TbPersonal;
        private System.Windows.Forms.TabPage TbServices;
        private System.Windows.Forms.Button btnDeleteService;
        private Janus.Windows.GridEX.GridEX GrdWorkStationToService;
        private System.Windows.Forms.Button btnSelectService;
        private System.Windows.Forms.BindingSource WorkStationToServiceBS;
    }
}
