/*
 * Shows a production cost report in a Janus grid, filtered by a date range, an optional inventory
 * and a product number. The constructor fills in the filters. btnOk_Click converts the dates,
 * queries ProductionDAL and binds the returned DataSet, then SetGridExSetting hides, sizes and
 * totals the columns according to their key text. Print, Excel export and the daily-production
 * viewer all read the grid's current data, so they only have something to show after a query
 * succeeds. The chosen inventory is kept as its name in txtInv.Text and its id in txtInv.Tag, and
 * the two must change together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using Janus.Windows.GridEX;
using DORSANEX.FastReports;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAcc;

namespace DORSANEX.IndustrialAcc
{
	public class FormProductionCostReportRiz : frmBase
	{
		private ToolStrip toolStrip1;
		private ToolStripButton btnOk;
		private ToolStripButton btnPrint;
		private GroupBox groupBox1;
		private Label label2;
		private TextBox txtToDate;
		private Label label1;
		private TextBox txtFromDate;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton btnExit;
		private GroupBox groupBox2;
		private GridEX GrdProduction;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripButton btnExcel;
		private Label label3;
		private TextBox txtInv;
		private ToolStripSeparator toolStripSeparator4;
		private Button btnDelInv;
		private Button btnInv;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton toolStripButton1;
		/// <summary>
		/// Set only by the constructor and never changed by any control; it filters the query and
		/// is printed as a report parameter.
		/// </summary>
		private string KalaNo = string.Empty;
		private IContainer components = null;

		/// <summary>
		/// InitializeComponent must run first so the text boxes exist before they are filled. A
		/// Guid.Empty inventory leaves the inventory box empty, which btnOk_Click treats as no
		/// inventory filter.
		/// </summary>
		public FormProductionCostReportRiz(string fromDate, string toDate, Guid GinvID, string kalaNo)
		{
			this.InitializeComponent();

			this.txtFromDate.Text = fromDate;
			this.txtToDate.Text = toDate;
			this.KalaNo = kalaNo;

			if (GinvID != Guid.Empty)
			{
				var Inv = Inventory.Data.InvDAL.Select(GinvID);
				txtInv.Tag = GinvID.ToString();
				txtInv.Text = Inv.InvName;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (!CGolobalValue.CheckYearDate(txtFromDate.Text)) return;
			if (!CGolobalValue.CheckYearDate(txtToDate.Text)) return;

			Guid gInvID = Guid.Empty;
			// An empty name means no inventory was chosen, so Guid.Empty is sent. Otherwise the id
			// comes from the Tag set by the constructor or by btnInv_Click.
			if (txtInv.Text != string.Empty)
				gInvID = new Guid(txtInv.Tag.ToString());

			DataSet dsProductionCostReport;
			try
			{
				DateTime fDate = AHelper.ToMiladi(txtFromDate.Text);
				DateTime tDate = AHelper.ToMiladi(txtToDate.Text);
				// Makes the to-date inclusive by adding one day and taking off one second. For
				// example, a to-date at 00:00 on the 10th becomes 23:59:59 on the 10th.
				tDate = tDate.AddDays(1);

				dsProductionCostReport = ProductionDAL.SelectProductionCostReportRiz(
					fDate, tDate.AddSeconds(-1), gInvID, KalaNo);
			}
			catch (Exception ex)
			{
				// Errors whose message mentions division get a message about consumed materials
				// entered with a zero quantity, and any other error shows its own text. In both
				// cases the grid is emptied so old figures don't stay on screen.
				if(ex.Message.ToLower().Contains("divide"))
					FMessageBox.Show("مواد مصرفی در ثبت تولید روزانه یا فرمول ساخت با مقدار صفر وارد شده است.\r\n" +
						"پس از اصلاح مقادیر اقدام نمائید.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
				else FMessageBox.Show("در محاسبه گزارش بهای تمام شده خطای زیر رخ داده است:\r\n\r\n" + ex.Message, "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
				GrdProduction.DataSource = null;
				GrdProduction.RetrieveStructure();
				return;
			}

			// The DataMember set below binds by this table name, so the two must match.
			dsProductionCostReport.Tables[0].TableName = "ProductionCostReport";
			GrdProduction.DataSource = dsProductionCostReport;
			GrdProduction.DataMember = "ProductionCostReport";
			GrdProduction.RetrieveStructure();
			SetGridExSetting(GrdProduction);
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			if (!UserHasAccess(UserButtonAccess.Print)) return;
			// With no records nothing is printed. The cast below relies on btnOk_Click having
			// bound a DataSet to the grid.
			if (GrdProduction.RecordCount == 0) return;
			DataSet dsReport = (DataSet)GrdProduction.DataSource;
			List<DORSANEXParameter> parameters = SetReportParameters();
			DORSANEXParameter prm1 = new DORSANEXParameter();
			prm1.ParameterName = "نام شرکت";
			prm1.ParameterValue = CGolobalValue.CompName;
			parameters.Add(prm1);
			DORSANEXParameter prm2 = new DORSANEXParameter();
			prm2.ParameterName = "تاریخ گزارش";
			prm2.ParameterValue = AHelper.ToShamsi(DateTime.Now);
			parameters.Add(prm2);
			DORSANEXParameter prm3 = new DORSANEXParameter();
			prm3.ParameterName = "از تاریخ";
			prm3.ParameterValue = txtFromDate.Text;
			parameters.Add(prm3);
			DORSANEXParameter prm4 = new DORSANEXParameter();
			prm4.ParameterName = "تا تاریخ";
			prm4.ParameterValue = txtToDate.Text;
			parameters.Add(prm4);
			DORSANEXParameter prm5 = new DORSANEXParameter();
			prm5.ParameterName = "کالا";
			prm5.ParameterValue = KalaNo;
			parameters.Add(prm5);
			DORSANEXParameter prm6 = new DORSANEXParameter();
			prm6.ParameterName = "انبار";
			prm6.ParameterValue = txtInv.Text;
			parameters.Add(prm6);

			DORSANEX.FastReports.FormFastReport frmReport = new FormFastReport(dsReport, Application.StartupPath + "\\ReportFiles\\ProductionCostReport.frx", parameters, Application.StartupPath + @"\Logo.jpg", "");
			frmReport.Show();
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void btnExcel_Click(object sender, EventArgs e)
		{
			if (!UserHasAccess(UserButtonAccess.Print)) return;
			CreateXLSFile("ProductionCostReport.xls", this.GrdProduction, ExportMode.AllRows);
		}

		private void FormProductionCostReport_Load(object sender, EventArgs e)
		{
			this.Location = new Point(0, 0);
			this.Size = Screen.PrimaryScreen.WorkingArea.Size;
			// The access set is looked up from the form Tag assigned in InitializeComponent.
			this.BtnAccess = CGolobalValue.SetUserAccess(this.Tag.ToString());
			DORSANEX.CommonLibrary.AHelper.FarsiBuilt(this.GrdProduction);
			DORSANEX.CommonLibrary.AHelper.Grouping(this.GrdProduction);
		}

		private void btnInv_Click(object sender, EventArgs e)
		{
			FormInvLookup inv = new FormInvLookup();
			if (inv.ShowDialog() != DialogResult.OK) return;
			txtInv.Text = inv.CurrentInv.InvName;
			txtInv.Tag = inv.CurrentInv.GInvID;
		}

		private void btnDelInv_Click(object sender, EventArgs e)
		{
			txtInv.Text = "";
			txtInv.Tag = Guid.Empty;
		}

		private void SetGridExSetting(GridEX Gridex)
		{
			Gridex.FilterMode = FilterMode.Automatic;

			Gridex.TotalRow = InheritableBoolean.True;
			Gridex.TotalRowPosition = TotalRowPosition.BottomFixed;

			Gridex.RootTable.HeaderLines = 1;
			// The checks run in order and the first match wins. For example, a key containing
			// "Id", such as GProductionId, is hidden even if it would also match a later rule.
			// Quantity columns are summed with four decimals, and every column not matched earlier
			// is summed as a whole number.
			foreach (GridEXColumn gc in Gridex.RootTable.Columns)
			{
				if (gc.Key.ToUpper().Contains("ID") || gc.Key.ToUpper().Contains("CODE"))
				{
					gc.Visible = false;
				}
				else if (gc.Key.Contains("کد") || gc.Key.Contains("عطف") || gc.Key.Contains("شماره"))
				{
					gc.Width = 60;
				}
				else if (gc.Key.Contains("نام"))
				{
					gc.Width = 275;
				}
				else if (gc.Key.Contains("تعداد") || gc.Key.Contains("مقدار"))
				{
					gc.Width = 85;
					gc.FormatString = "N4";
					gc.AggregateFunction = AggregateFunction.Sum;
					gc.TotalFormatString = "N4";
				}
				else
				{
					gc.FormatString = "N0";
					gc.AggregateFunction = AggregateFunction.Sum;
					gc.TotalFormatString = "N0";
				}
			}
		}


		private void btnDetail_Click(object sender, EventArgs e)
		{
			if (GrdProduction.CurrentRow.RowType != RowType.Record) return;
			DataRow currentDataRow = (DataRow)GrdProduction.CurrentRow.DataRow;

			if (!DORSANEX.CommonLibrary.CGolobalValue.CheckYearDate(txtFromDate.Text)) return;
			if (!DORSANEX.CommonLibrary.CGolobalValue.CheckYearDate(txtToDate.Text)) return;
		}

		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			if (GrdProduction.RecordCount == 0) return;
			if (GrdProduction.CurrentRow.RowType != RowType.Record) return;
			DataRowView currentDataRow = (DataRowView)GrdProduction.CurrentRow.DataRow;

			// The bound table must contain a GProductionId column. That production record is
			// loaded and opened read-only in view mode.
			Guid g = new Guid(currentDataRow["GProductionId"].ToString());

			ProductionModel production = DORSANEX.IndustrialAccDAL.ProductionDAL.Select(g);
			FormProduction frmProduction = new FormProduction(FormMode.View, production, m_SoftwareType, false, false, false, 1);
			frmProduction.ShowDialog();
		}

		private void txtFromDate_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Both date boxes share this handler.
			Commponet.MRM.CFormTools.ChekDate(ref sender, ref e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the filter bar, toolbar and grid, wires each click handler, and sets the form
		/// Tag used for the access lookup.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox2 = new GroupBox();
			this.GrdProduction = new GridEX();
			this.groupBox1 = new GroupBox();
			this.txtInv = new TextBox();
			this.btnDelInv = new Button();
			this.label3 = new Label();
			this.btnInv = new Button();
			this.label2 = new Label();
			this.txtToDate = new TextBox();
			this.label1 = new Label();
			this.txtFromDate = new TextBox();
			this.toolStrip1 = new ToolStrip();
			this.btnOk = new ToolStripButton();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.toolStripButton1 = new ToolStripButton();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.btnPrint = new ToolStripButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.btnExcel = new ToolStripButton();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.btnExit = new ToolStripButton();
			this.groupBox2.SuspendLayout();
			((ISupportInitialize)this.GrdProduction).BeginInit();
			this.groupBox1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.GrdProduction);
			this.groupBox2.Dock = DockStyle.Fill;
			this.groupBox2.Location = new Point(0, 97);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(904, 485);
			this.groupBox2.TabIndex = 23;
			this.groupBox2.TabStop = false;
			// 
			// GrdProduction
			// 
			this.GrdProduction.AllowEdit = InheritableBoolean.False;
			this.GrdProduction.AllowRemoveColumns = InheritableBoolean.True;
			this.GrdProduction.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.GrdProduction.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><GroupByBoxInfo>برای گروه بندی ستون مورد نظر را اینجا بکشید</GroupByBoxInfo></LocalizableData>";
			this.GrdProduction.DefaultFilterRowComparison = FilterConditionOperator.Contains;
			this.GrdProduction.FilterMode = FilterMode.Automatic;
			this.GrdProduction.FlatBorderColor = Color.White;
			this.GrdProduction.Font = new Font("Tahoma", 9.75F);
			this.GrdProduction.GroupByBoxVisible = false;
			this.GrdProduction.HeaderFormatStyle.TextAlignment = TextAlignment.Center;
			this.GrdProduction.Location = new Point(3, 22);
			this.GrdProduction.Name = "GrdProduction";
			this.GrdProduction.RecordNavigator = true;
			this.GrdProduction.RowFormatStyle.BackColor = SystemColors.Menu;
			this.GrdProduction.RowFormatStyle.BackColorGradient = Color.White;
			this.GrdProduction.RowHeaderContent = RowHeaderContent.RowPosition;
			this.GrdProduction.RowHeaders = InheritableBoolean.True;
			this.GrdProduction.Size = new Size(894, 457);
			this.GrdProduction.TabIndex = 24;
			this.GrdProduction.TableHeaderFormatStyle.BackColor = Color.White;
			this.GrdProduction.TableHeaderFormatStyle.BackColorGradient = Color.White;
			this.GrdProduction.TableHeaders = InheritableBoolean.Default;
			this.GrdProduction.TotalRow = InheritableBoolean.True;
			this.GrdProduction.TotalRowPosition = TotalRowPosition.BottomFixed;
			this.GrdProduction.VisualStyle = VisualStyle.Office2007;
			this.GrdProduction.VisualStyleAreas.HeadersStyle = VisualStyle.Office2007;
			this.GrdProduction.VisualStyleAreas.ScrollBarsStyle = VisualStyle.Office2007;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtInv);
			this.groupBox1.Controls.Add(this.btnDelInv);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.btnInv);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtToDate);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.txtFromDate);
			this.groupBox1.Dock = DockStyle.Top;
			this.groupBox1.Location = new Point(0, 39);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(904, 58);
			this.groupBox1.TabIndex = 22;
			this.groupBox1.TabStop = false;
			// 
			// txtInv
			// 
			this.txtInv.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.txtInv.Enabled = false;
			this.txtInv.Location = new Point(112, 22);
			this.txtInv.Name = "txtInv";
			this.txtInv.Size = new Size(216, 23);
			this.txtInv.TabIndex = 18;
			// 
			// btnDelInv
			// 
			this.btnDelInv.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnDelInv.Image = DORSANEX.IndustrialAcc.Properties.Resources.Delete_Ctrl_Del;
			this.btnDelInv.Location = new Point(40, 20);
			this.btnDelInv.Name = "btnDelInv";
			this.btnDelInv.Size = new Size(31, 26);
			this.btnDelInv.TabIndex = 19;
			this.btnDelInv.UseVisualStyleBackColor = true;
			this.btnDelInv.Click += new EventHandler(this.btnDelInv_Click);
			// 
			// label3
			// 
			this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.label3.AutoSize = true;
			this.label3.Location = new Point(334, 25);
			this.label3.Name = "label3";
			this.label3.Size = new Size(29, 16);
			this.label3.TabIndex = 11;
			this.label3.Text = "انبار";
			// 
			// btnInv
			// 
			this.btnInv.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnInv.Location = new Point(77, 20);
			this.btnInv.Name = "btnInv";
			this.btnInv.Size = new Size(31, 26);
			this.btnInv.TabIndex = 19;
			this.btnInv.Text = "...";
			this.btnInv.UseVisualStyleBackColor = true;
			this.btnInv.Click += new EventHandler(this.btnInv_Click);
			// 
			// label2
			// 
			this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.label2.AutoSize = true;
			this.label2.Location = new Point(615, 25);
			this.label2.Name = "label2";
			this.label2.Size = new Size(51, 16);
			this.label2.TabIndex = 9;
			this.label2.Text = "تا تاریخ:";
			// 
			// txtToDate
			// 
			this.txtToDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.txtToDate.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.txtToDate.Location = new Point(489, 22);
			this.txtToDate.MaxLength = 10;
			this.txtToDate.Name = "txtToDate";
			this.txtToDate.Size = new Size(120, 23);
			this.txtToDate.TabIndex = 8;
			this.txtToDate.KeyPress += new KeyPressEventHandler(this.txtFromDate_KeyPress);
			// 
			// label1
			// 
			this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(809, 25);
			this.label1.Name = "label1";
			this.label1.Size = new Size(51, 16);
			this.label1.TabIndex = 7;
			this.label1.Text = "از تاریخ:";
			// 
			// txtFromDate
			// 
			this.txtFromDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.txtFromDate.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.txtFromDate.Location = new Point(683, 22);
			this.txtFromDate.MaxLength = 10;
			this.txtFromDate.Name = "txtFromDate";
			this.txtFromDate.Size = new Size(120, 23);
			this.txtFromDate.TabIndex = 6;
			this.txtFromDate.KeyPress += new KeyPressEventHandler(this.txtFromDate_KeyPress);
			// 
			// toolStrip1
			// 
			this.toolStrip1.ImageScalingSize = new Size(32, 32);
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
				this.btnOk,
				this.toolStripSeparator2,
				this.toolStripButton1,
				this.toolStripSeparator4,
				this.btnPrint,
				this.toolStripSeparator1,
				this.btnExcel,
				this.toolStripSeparator3,
				this.btnExit});
			this.toolStrip1.Location = new Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new Size(904, 39);
			this.toolStrip1.TabIndex = 21;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btnOk
			// 
			this.btnOk.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
			this.btnOk.Image = DORSANEX.IndustrialAcc.Properties.Resources.apply_f2Item;
			this.btnOk.ImageTransparentColor = Color.Magenta;
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(105, 36);
			this.btnOk.Text = "گزارش گیری";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new Size(6, 39);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
			this.toolStripButton1.Image = DORSANEX.IndustrialAcc.Properties.Resources.Bime;
			this.toolStripButton1.ImageTransparentColor = Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new Size(132, 36);
			this.toolStripButton1.Text = "نمایش تولید روزانه";
			this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new Size(6, 39);
			// 
			// btnPrint
			// 
			this.btnPrint.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
			this.btnPrint.Image = DORSANEX.IndustrialAcc.Properties.Resources.print;
			this.btnPrint.ImageTransparentColor = Color.Magenta;
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new Size(69, 36);
			this.btnPrint.Text = "چاپ ";
			this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(6, 39);
			// 
			// btnExcel
			// 
			this.btnExcel.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
			this.btnExcel.Image = DORSANEX.IndustrialAcc.Properties.Resources.Excel2007;
			this.btnExcel.ImageTransparentColor = Color.Magenta;
			this.btnExcel.Name = "btnExcel";
			this.btnExcel.Size = new Size(74, 36);
			this.btnExcel.Text = "اکسل";
			this.btnExcel.Click += new EventHandler(this.btnExcel_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new Size(6, 39);
			// 
			// btnExit
			// 
			this.btnExit.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
			this.btnExit.Image = DORSANEX.IndustrialAcc.Properties.Resources.restore_f2;
			this.btnExit.ImageTransparentColor = Color.Magenta;
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new Size(68, 36);
			this.btnExit.Text = "خروج";
			this.btnExit.Click += new EventHandler(this.btnExit_Click);
			// 
			// FormProductionCostReportRiz
			// 
			this.AutoScaleDimensions = new SizeF(7F, 16F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(904, 582);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.toolStrip1);
			this.MaximizeBox = true;
			this.Name = "FormProductionCostReportRiz";
			this.Tag = "0531";
			this.Text = "گزارش بهای تمام شده";
			this.Load += new EventHandler(this.FormProductionCostReport_Load);
			this.groupBox2.ResumeLayout(false);
			((ISupportInitialize)this.GrdProduction).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
