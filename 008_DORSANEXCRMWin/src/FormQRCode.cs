/*
 * Loads sales invoices for a date range and a QR status filter, shows each invoice's QR records
 * beside it, and creates and prints those QR records. btnRefresh_Click fills the invoice list,
 * then calls SaleFactorBS_PositionChanged by hand to fill the detail grid for the current invoice.
 * When rdAllQR is checked, the detail grid instead holds every QR record in the range, and
 * position changes leave it alone. btnQR1_Click builds one QR record per unit of quantity for the
 * checked invoices and the checked goods groups, saves them, and then reruns the refresh. The
 * print items and the Excel export work on whatever the detail grid currently holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;
using DORSANEX.FastReports;
using Inventory.Entity;
using Janus.Windows.GridEX;
using SalMaliModel;
using Dorsanex.Win;

namespace DORSANEX.CRM.Win
{
  public partial class FormQRCode : frmBase
  {
    /// <summary>
    /// Shared by every data-access call in this form; nothing in this class assigns it.
    /// </summary>
    System.Data.SqlClient.SqlConnection SqlCon = null;

    public FormQRCode()
    {
      InitializeComponent();
    }

    private void FormQRCode_Load(object sender, EventArgs e)
    {
      // The form's Tag, which is also passed to the help call, selects the user's button rights;
      // btnQR1_Click checks them through UserHasAccess. The handler is attached here rather than
      // in the designer, and invoices with status code 4 are tinted LightCyan.
      BtnAccess = CGolobalValue.SetUserAccess(Tag.ToString());
      SaleFactorBS.PositionChanged += SaleFactorBS_PositionChanged;
      BuyAndSale.JanusSetting.GridFormatConditionSetting(grdSaleFactorMaster, grdSaleFactorMaster.RootTable.Columns["SaleFactorStatusCode"], "4", ConditionOperator.Equal, System.Drawing.Color.LightCyan);
    }

    #region SetDataGrid
    private void SetGridEXSetting()
    {
    }
    #endregion

    private void btnExcel_Click(object sender, EventArgs e)
    {
      try
      {
        // Any existing file at the chosen path is deleted before the export. Once written, the
        // file is opened with its shell-associated program.
        var sd = new SaveFileDialog();
        sd.Filter = "Excel files (*.xls)|*.xls";
        sd.InitialDirectory = Application.StartupPath + "\\Excels";
        sd.FileName = "Report";
        sd.FilterIndex = 2;
        sd.RestoreDirectory = true;
        var myDlgResult = sd.ShowDialog();
        if (myDlgResult == DialogResult.Cancel) return;
        if (System.IO.File.Exists(sd.FileName))
          System.IO.File.Delete(sd.FileName);
        Janus.Windows.GridEX.Export.GridEXExporter g = new Janus.Windows.GridEX.Export.GridEXExporter();
        g.GridEX = grdSaleFactorDetail;
        // Exports all rows of the detail grid, not just the selected ones.
        g.ExportMode = ExportMode.AllRows;
        using (var stream = sd.OpenFile())
          g.Export(stream);
        System.Diagnostics.Process p = new System.Diagnostics.Process();
        p.StartInfo.FileName = sd.FileName;
        p.Start();
      }
      catch (Exception ex)
      {
        FMessageBox.Show("خطا در ایجاد فایل!\r\n" + ex.Message, "خطا در ایجاد فایل Excel", MessageBoxButtons.OK,
          MessageBoxIcon.Hand);
      }
    }

    private void txtFromDate_KeyPress(object sender, KeyPressEventArgs e)
    {
      Commponet.MRM.CFormTools.ChekDate(ref sender, ref e);
    }

    private void txtToDate_KeyPress(object sender, KeyPressEventArgs e)
    {
      Commponet.MRM.CFormTools.ChekDate(ref sender, ref e);
    }

    private void btnRefresh_Click(object sender, EventArgs e)
    {
      string FromDate = txtFromDate.Text;
      string ToDate = txtToDate.Text;
      string Filter = "";
      // Status codes go to the query as a comma list. Status 4 is the set shown as already issued;
      // the default without-QR option asks for codes 2 and 1.
      if (rdAllFact.Checked) Filter = "4, 2, 1";
      if (rdQR.Checked) Filter = "4";
      if (rdWithoutQR.Checked) Filter = "2, 1";
      SaleFactorBS.DataSource = BuyAndSale.Data.SaleFactorMasterDAL.SelectByDataForQR(FromDate, ToDate, Filter, SqlCon);
      grdSaleFactorMaster.Refetch();
      // Called by hand so the detail grid follows the newly loaded current invoice, because
      // replacing DataSource may not raise PositionChanged.
      SaleFactorBS_PositionChanged(null, null);
      if (rdAllQR.Checked)
      {
        // Guid.Empty stands in for no single invoice, so this fetches every QR record in the date
        // range.
        SaleFactorDetailBS.DataSource = BuyAndSale.Data.SaleFactorDetailDAL.SelectAllQR(Guid.Empty, FromDate, ToDate, SqlCon);
        grdSaleFactorDetail.Refetch();
      }
    }

    void SaleFactorBS_PositionChanged(object sender, EventArgs e)
    {
      // In all-QR mode the detail grid is not tied to the selected invoice, so moving the
      // selection must not reload it.
      if (rdAllQR.Checked) return;
      SaleFactorDetailBS.Clear();
      if (SaleFactorBS.Count == 0) return;
      string FromDate = txtFromDate.Text;
      string ToDate = txtToDate.Text;
      Guid GSaleFactorMasterId = ((SaleFactorMasterModel)SaleFactorBS.Current).GSaleFactorMasterID;
      SaleFactorDetailBS.DataSource =
        BuyAndSale.Data.SaleFactorDetailDAL.SelectAllQR(GSaleFactorMasterId, FromDate, ToDate, SqlCon);
      grdSaleFactorDetail.Refetch();
    }

    private void btnQR1_Click(object sender, EventArgs e)
    {
      if (!UserHasAccess(UserButtonAccess.Add)) return;
      List<SaleFactQRModel> SaleFactQRList = new List<SaleFactQRModel>();
      List<KalaGroupModel> KalaGroupList = new List<KalaGroupModel>();
      // Only a null list is rejected. An empty checked list matches no group, so nothing is
      // generated and an empty list is still sent to Insert_QR.
      if (CmbKalaGroup.CheckedItems == null)
      {
        DORSANEX.CommonLibrary.FMessageBox.Show("گروه های کالایی را انتخاب نمائید.", "اخطار", MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
        return;
      }
      // Only the group ids are copied; the inner loop below matches detail lines on GGroupID
      // alone.
      foreach (KalaGroupModel xx in CmbKalaGroup.CheckedItems)
      {
        KalaGroupModel ss = new KalaGroupModel();
        ss.GGroupID = xx.GGroupID;
        KalaGroupList.Add(ss);
      }
      try
      {
        foreach (var row in grdSaleFactorMaster.GetCheckedRows())
        {
          var SaleFactorMasterModel = (SaleFactorMasterModel) row.DataRow;
          // Invoices already at status 4 get no new codes.
          if (SaleFactorMasterModel.SaleFactorStatusCode == 4)
          {
            continue;
          }
          var list = BuyAndSale.Data.SaleFactorDetailDAL.SelectBySaleFactorMasterID(((SaleFactorMasterModel)row.DataRow).GSaleFactorMasterID, false, SqlCon);
          foreach (SaleFactorDetailModel s in list)
          {
            bool FindGroup = false;
            foreach (KalaGroupModel kl in KalaGroupList)
            {
              if (s.GGroupId == kl.GGroupID)
              {
                FindGroup = true;
                break;
              }
            }
            if (!FindGroup) continue;
            // One record per unit. A fractional quantity rounds up; for example, 2.5 yields i = 0,
            // 1 and 2.
            for (int i = 0; i < s.Quantity; i++)
            {
              SaleFactQRModel SaleFactQR = new SaleFactQRModel();
              SaleFactQR.GSaleFactorMasterId = SaleFactorMasterModel.GSaleFactorMasterID;
              SaleFactQR.CustomerNo = SaleFactorMasterModel.CustomerNo;
              SaleFactQR.CustomerName = SaleFactorMasterModel.CustomerName;
              SaleFactQR.SaleFactorDate = SaleFactorMasterModel.SaleFactorDate;
              SaleFactQR.SaleFactorNo = SaleFactorMasterModel.SaleFactorNo;
              SaleFactQR.GKalaId = s.GKalaID;
              SaleFactQR.GroupCode = "";
              SaleFactQR.GroupName = "";
              SaleFactQR.KalaName = s.KalaName;
              SaleFactQR.KalaNo = s.KalaNo;
              SaleFactQR.ImgCode = s.KalaNo;
              SaleFactQR.Vahed = s.vahed1;
              // The code is the prefix text followed by the first N hex digits of a new GUID. N
              // comes from txtSize, whose range of 7–32 keeps it within the 32 hex characters, so
              // the default of 8 gives the prefix plus 8 characters.
              SaleFactQR.QrCode1 = txtBFR.Text + Guid.NewGuid().ToString().Replace("-", "").Substring(0, (int) txtSize.Value);
              SaleFactQR.QrCode2 = "";
              SaleFactQR.QrCode3 = "";
              // Reads the fifth character from the end of KalaNo, so KalaNo must be at least five
              // characters long. A shorter value throws, and the catch below shows the message
              // before anything is inserted.
              string IsFemale = SaleFactQR.KalaNo.Substring(SaleFactQR.KalaNo.Length - 5, 1);
              switch (IsFemale)
              {
                case "1":
                  SaleFactQR.WSize = "M"; break;
                case "2":
                  SaleFactQR.WSize = "L"; break;
                case "3":
                  SaleFactQR.WSize = "M"; break;
                case "4":
                  SaleFactQR.WSize = "L"; break;
                case "5":
                  SaleFactQR.WSize = "L"; break;
                case "6":
                  SaleFactQR.WSize = "L"; break;
                default:
                  SaleFactQR.WSize = "M"; break;
              }

              // On even units only (i = 0, 2, …), a 5 or 6 in that position is swapped for 1 or 3
              // in ImgCode and the size becomes M. For example, KalaNo "X51234" with quantity 3
              // gives "X11234"/M for units 0 and 2, and "X51234"/L for unit 1.
              if ((IsFemale == "5" || IsFemale == "6") && i % 2 == 0)
              {
                string male = (IsFemale == "5") ? "1" : "3";
                SaleFactQR.ImgCode = s.KalaNo.Substring(0, SaleFactQR.KalaNo.Length - 5) + male + s.KalaNo.Substring(SaleFactQR.KalaNo.Length - 4, 4);
                SaleFactQR.WSize = "M";
              }
              SaleFactQRList.Add(SaleFactQR);
            }
          }
        }
        // All records for all checked invoices are inserted in one call, after every list has been
        // built. The refresh afterwards reloads both grids with the new status.
        BuyAndSale.Data.SaleFactorDetailDAL.Insert_QR(SaleFactQRList, SqlCon);
        btnRefresh_Click(null, null);
      }
      catch (Exception ex)
      {
        DORSANEX.CommonLibrary.FMessageBox.Show(ex.Message);
      }
    }

    private void btnPrint1_Click(object sender, EventArgs e)
    {
      PrintQRCode("QR1.frx");
    }

    private void btnPrint2_Click(object sender, EventArgs e)
    {
      PrintQRCode("QR2.frx");
    }

    private void btnPrint3_Click(object sender, EventArgs e)
    {
      PrintQRCode("QR3.frx");
    }

    private void PrintQRCode(string RptFileName)
    {
      // An empty detail list opens no report. Otherwise the detail grid's current data source is
      // bound to the chosen .frx file in the ReportFiles folder under the startup path.
      if (SaleFactorDetailBS.Count == 0) return;
      var dataset = SaleFactorDetailBS.DataSource;
      string rptFileName = System.Windows.Forms.Application.StartupPath + "\\ReportFiles\\" + RptFileName;
      FormFastReport FR = new FormFastReport(dataset, rptFileName, null, null, null);
      FR.ShowDialog();
    }

    private void rdAllFact_CheckedChanged(object sender, EventArgs e)
    {
      // CheckedChanged also fires on the radio button being unchecked, so the check limits the
      // reset to the newly selected option.
      if (rdAllFact.Checked) EnableItems();
    }

    private void rdWithoutQR_CheckedChanged(object sender, EventArgs e)
    {
      if (rdWithoutQR.Checked) EnableItems();
    }

    private void rdQR_CheckedChanged(object sender, EventArgs e)
    {
      if (rdQR.Checked) EnableItems(); 
    }

    private void EnableItems()
    {
      // Every status change returns the view to per-invoice mode and clears both lists, leaving
      // the user to refresh. Only the issued filter may switch to all-QR mode.
      groupBox2.Enabled = false;
      rdByFact.Checked = true;
      SaleFactorBS.Clear();
      SaleFactorDetailBS.Clear();
      if (rdQR.Checked) groupBox2.Enabled = true;
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void btnHelp_Click(object sender, EventArgs e)
    {
      AHelper.Help(Tag);
    }
  }
}
