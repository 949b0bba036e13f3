/*
 * Handles the production form's product pick, cancel and OK buttons, and the three ways the OK
 * button saves. btnOk_Click runs a series of guard checks, then chooses one path: SaveQC when
 * ForQC is set, SaveCenterBase when ForCenterBase is set, or otherwise building a full
 * ProductionModel from the form fields and binding sources and passing it to Save. Save fills the
 * audit fields according to FMode and calls ProductionBLL Insert, Update or Delete.
 * CurrentProduction, CurrentProductionQC and m_ProductionId are shared form state that these paths
 * both read and update. The dialog is closed with OK once a save path returns normally.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ArgessAccData;
using ArgessAccModel;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAcc;

#endregion

namespace DORSANEX.IndustrialAcc
{
	public partial class FormProduction : frmBase
	{
		/// <summary>
		/// باز کردن گزینش کالا
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnKala_Click(object sender, EventArgs e)
		{
			// The warehouse box's Tag is parsed as a Guid just below, so an empty warehouse stops
			// here with a warning before the item list opens.
			if (this.txtInv.Text == string.Empty)
			{
				FMessageBox.Show("ابتدا انبار را انتخاب نمایید", "انتخاب انبار",
								 MessageBoxButtons.OK,
								 MessageBoxIcon.Exclamation);
				return;
			}
			// The item list is limited to the selected warehouse's Guid; the other arguments are
			// passed as empty or default values.
			BuyAndSale.FormKalaList lst =
					new BuyAndSale.FormKalaList(
							Guid.Empty, new Guid(this.txtInv.Tag.ToString()),
							false, "",0,Guid.Empty,Guid.Empty,"",false);
			if (lst.ShowDialog() == DialogResult.OK)
			{
				// Only items whose GroupID is 1 are accepted; any other group shows a warning and
				// leaves the fields unchanged.
				if (lst.KalaSelect.GroupID != 1)
				{
					DORSANEX.CommonLibrary.FMessageBox.Show("آیتمی که انتخاب نموده اید، کالا نمیباشد.", "اخطار",
									 MessageBoxButtons.OK,
								   MessageBoxIcon.Stop);
					return;
				}
				// Items whose InvKalaTypeID is 2 are rejected in the same way, so the fields keep
				// their previous product.
				if (lst.KalaSelect.InvKalaTypeID == 2)
				{
					DORSANEX.CommonLibrary.FMessageBox.Show("کالا با ماهیت مواد اولیه را نمی توانید انتخاب نمائید.", "اخطار",
										MessageBoxButtons.OK,
									  MessageBoxIcon.Stop);
					return;
				}
				this.txtKalaNo.Text = lst.KalaSelect.KalaNo;
				// The Tag holds GKalaID, which btnOk_Click later parses into P.GProductId.
				this.txtKalaNo.Tag = lst.KalaSelect.GKalaID;
				this.txtKalaName.Text = lst.KalaSelect.KalaName;
				this.txtFaniNo.Text = lst.KalaSelect.FaniNo;
				this.txtKalaUnitName.Text = lst.KalaSelect.vahed1;
				this.txtSefareshNo.Text = lst.KalaSelect.SefareshNo;
				this.txtRadyabiNo.Text = lst.KalaSelect.RadyabiNo;
				this.txtAmount.Focus();
			}
		}

		/// <summary>
		/// دکمه انصراف
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Setting DialogResult on a modal form closes it without saving.
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// دکمه تایید
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOk_Click(object sender, EventArgs e)
		{
			txtDate.Select();
			// Each guard below ends the click with the form still open. The order is: date inside
			// the financial year, a saving mode, year status not "3", and inventory not closed for
			// that date.
			if (!CGolobalValue.CheckYearDate(txtDate.Text)) return;
			// View mode stops here, so Save's View case is never reached from this button.
			if (FMode != FormMode.Insert && FMode != FormMode.Update && FMode != FormMode.Delete)
				return;
			if (ArgessAccWin.CGolobalValue.GetYearStatus(txtDate.Text, true, "") == "3")
				return;
			if (InventoryWin.CGolobalValue.CheckInvCloseDate(txtDate.Text))
				return;
			// Delete skips input validation; the other modes must pass IsInputDataValid before
			// anything is built.
			if (FMode != FormMode.Delete)
				if (!IsInputDataValid())
					return;
			// ForQC is tested first, so it wins when both flags are set.
			if (ForQC)
				SaveQC();
			else if (ForCenterBase)
				SaveCenterBase();
			else
			{
				ProductionModel P = new ProductionModel();
				P.GSanadID = new Guid(this.txtPeymankarName.Tag.ToString());

				P.GProductId = new Guid(this.txtKalaNo.Tag.ToString());
				P.ProductName = this.txtKalaName.Text;
				P.ProductCode = this.txtKalaNo.Text;
				P.ProductUnit = this.txtKalaUnitName.Text;
				P.ProductionNo = this.txtProductionNo.Text;
				// The id comes from the loaded record so that Update and Delete target it; on
				// Insert, Save replaces it with the id returned by Insert.
				P.GProductionId = CurrentProduction.GProductionId;
				P.Atf = this.txtAtf.Text;
				// The control value is turned into a string and then parsed as a decimal using the
				// current culture.
				P.Amount = decimal.Parse(this.txtAmount.Value.ToString());
				P.GInvID = new Guid(this.txtInv.Tag.ToString());
				P.InvName = this.txtInv.Text;
				// Times are stored as "HH:MM" with two-digit padding; hour 7 and minute 5 give
				// "07:05".
				P.StartTime = this.txtFromHH.Value.ToString().PadLeft(2, '0') + ":" + this.txtFromMM.Value.ToString().PadLeft(2, '0');
				P.EndTime = this.txtToHH.Value.ToString().PadLeft(2, '0') + ":" + this.txtToMM.Value.ToString().PadLeft(2, '0');
				// GFormulaId is set only when a formula code is shown; otherwise the model keeps
				// its default value.
				if (this.txtFormulaCode.Text != string.Empty)
					P.GFormulaId = new Guid(txtFormulaCode.Tag.ToString());
				P.FormulaCode = this.txtFormulaCode.Text;
				P.FormulaName = this.txtFormulaName.Text;
				// The date is stored twice: converted to Gregorian by AHelper.ToMiladi, and as the
				// typed Shamsi text.
				P.ProductionDate = AHelper.ToMiladi(this.txtDate.Text);
				P.ShamsiProductionDate = this.txtDate.Text;
				P.FinancialYear = CGolobalValue.year;
				// The shift id is read from the combo only for Namadpa; other software types store
				// Guid.Empty but still keep the combo text.
				if (m_SoftwareType == SoftwareType.Namadpa)
					P.GWorkShiftId = new Guid(CmbWorkShift.SelectedValue.ToString());
				else
					P.GWorkShiftId = Guid.Empty;
				P.WorkShiftTitle = CmbWorkShift.Text;
				P.SefareshNo = this.txtSefareshNo.Text;
				P.RadyabiNo = this.txtRadyabiNo.Text;
				P.pDesc = this.txtpDesc.Text;
				P.RealAmount = decimal.Parse(this.txtRealAmount.Value.ToString());
				P.GKalaSecUnitID = new Guid(this.txtSecUnitName.Tag.ToString());
				P.SecUnitName = txtSecUnitName.Text;
				P.SecUnitQuantity = decimal.Parse(this.txtSecUnitQuantity.Value.ToString());
				P.GLastProductId = new Guid(this.txtLastProductCode.Tag.ToString());
				P.LastProductCode = this.txtLastProductCode.Text;
				P.LastProductName = this.txtLastProductName.Text;
				P.GAccID = new Guid(this.txtAccCode.Tag.ToString());
				P.AccCode = this.txtAccCode.Text;
				P.AccName = this.txtAccName.Text;
				P.GSubDetailID = new Guid(txtTafzilCode.Tag.ToString());
				P.SubDetailCode = this.txtTafzilCode.Text;
				P.SubDetailName = this.txtTafzilName.Text;
				P.GSubDetailID5 = new Guid(txtTafzil5Code.Tag.ToString());
				P.SubDetailCode5 = this.txtTafzil5Code.Text;
				P.SubDetailName5 = this.txtTafzil5Name.Text;
				P.GSubDetailID6 = new Guid(txtTafzil6Code.Tag.ToString());
				P.SubDetailCode6 = this.txtTafzil6Code.Text;
				P.SubDetailName6 = this.txtTafzil6Name.Text;
				P.GProductionOrderId = new Guid(txtProductionOrderNo.Tag.ToString());
				P.ProductionOrderNo = txtProductionOrderNo.Text;
				// Sale request, consumption unit and both center/project links are optional. A
				// null Tag leaves the model default, and the child rows below then copy whatever P
				// holds.
				if (txtSaleReqNo.Tag != null)
					P.GSaleRequestID = new Guid(txtSaleReqNo.Tag.ToString());
				P.SaleRequestNo = txtSaleReqNo.Text;
				P.SaleReqCustName = txtSaleReqName.Text;
				if (txtMasrafUnitCode.Tag != null)
					P.MasrafUnitId = new Guid(txtMasrafUnitCode.Tag.ToString());
				P.MasrafUnitCode = txtMasrafUnitCode.Text;
				P.MasrafUnitName = txtMasrafUnitName.Text;
				if (txtVcpCode1.Tag != null)
					P.CenterProjectId1 = new Guid(txtVcpCode1.Tag.ToString());
				P.VcpCode1 = txtVcpCode1.Text;
				P.VcpName1 = txtVcpName1.Text;
				if (txtVcpCode2.Tag != null)
					P.CenterProjectId2 = new Guid(txtVcpCode2.Tag.ToString());
				P.VcpCode2 = txtVcpCode2.Text;
				P.VcpName2 = txtVcpName2.Text;


				P.HavePeymankar = ChkPeymankar.Checked;
				// Contractor id, name and number are filled only when the box is checked;
				// otherwise they are cleared to Guid.Empty and empty strings.
				if (ChkPeymankar.Checked)
				{
					P.GCustomerID = new Guid(txtPeymankarCode.Tag.ToString());
					P.CustName = txtPeymankarName.Text;
					P.CustNo = txtPeymankarCode.Text;
				}
				else
				{
					P.GCustomerID = Guid.Empty;
					P.CustName = "";
					P.CustNo = "";
				}
				// Serials are reused from CurrentProduction as they are, not rebuilt from the
				// form.
				P.LstKalaSerials = CurrentProduction.LstKalaSerials;
				// This path always saves with status code 1.
				P.StatusCode = 1;
				P.KartSefareshNo = this.txtKartSefareshNo.Text;
				P.GKartSefareshId = new Guid(this.txtKartSefareshNo.Tag.ToString());


				#region ProductionIngredients
				// Each child list is rebuilt fresh from its binding source. The row objects
				// themselves are changed in place, so the grid rows also receive the header values
				// copied below.
				P.LstProductionIngredients = new System.Collections.Generic.List<ProductionIngredientsModel>();
				foreach (ProductionIngredientsModel PI in ProductionIngredientsBS)
				{
					// Every ingredient row gets the header's sale request, both center/project
					// pairs and its consumption unit, so rows and header agree.
					PI.GSaleRequestID = P.GSaleRequestID;
					PI.SaleRequestNo = P.SaleRequestNo;
					PI.SaleReqCustName = P.SaleReqCustName;
					PI.CenterProjectId1 = P.CenterProjectId1;
					PI.CenterProjectId2 = P.CenterProjectId2;
					PI.VcpCode1 = P.VcpCode1;
					PI.VcpCode2 = P.VcpCode2;
					PI.VcpName1 = P.VcpName1;
					PI.VcpName2 = P.VcpName2;
					PI.MasrafUnitId = P.MasrafUnitId;
					PI.MasrafUnitCode = P.MasrafUnitCode;
					PI.MasrafUnitName = P.MasrafUnitName;

					P.LstProductionIngredients.Add(PI);
				}


				#endregion
				#region ProductionLossProduct
				P.LstProductionLossProduct = new System.Collections.Generic.List<ProductionLossProductModel>();
				foreach (ProductionLossProductModel PL in ProductionLossProductBS)
				{
					// Loss rows with a zero amount are dropped and never saved; a kind of 0 is
					// treated as Lost.
					if (PL.Amount == 0)
						continue;
					if (PL.ProductionLossKindId == 0)
						PL.ProductionLossKindId = (Byte)ProductionLossKind.Lost;
					// Rows that pass the two checks above get the same header values as the
					// ingredient rows.
					PL.GSaleRequestID = P.GSaleRequestID;
					PL.SaleRequestNo = P.SaleRequestNo;
					PL.SaleReqCustName = P.SaleReqCustName;
					PL.CenterProjectId1 = P.CenterProjectId1;
					PL.CenterProjectId2 = P.CenterProjectId2;
					PL.VcpCode1 = P.VcpCode1;
					PL.VcpCode2 = P.VcpCode2;
					PL.VcpName1 = P.VcpName1;
					PL.VcpName2 = P.VcpName2;
					PL.MasrafUnitId = P.MasrafUnitId;
					PL.MasrafUnitCode = P.MasrafUnitCode;
					PL.MasrafUnitName = P.MasrafUnitName;

					P.LstProductionLossProduct.Add(PL);
				}

				
				#endregion
				#region ProductionToOperator
				P.LstProductionToOperator = new System.Collections.Generic.List<ProductionToOperatorEntity>();
				foreach (ProductionToOperatorEntity PK in ProductionToOperatorBS)
				{
					// Operator rows get the same header values and are all kept.
					PK.GSaleRequestID = P.GSaleRequestID;
					PK.SaleRequestNo = P.SaleRequestNo;
					PK.SaleReqCustName = P.SaleReqCustName;
					PK.CenterProjectId1 = P.CenterProjectId1;
					PK.CenterProjectId2 = P.CenterProjectId2;
					PK.VcpCode1 = P.VcpCode1;
					PK.VcpCode2 = P.VcpCode2;
					PK.VcpName1 = P.VcpName1;
					PK.VcpName2 = P.VcpName2;
					PK.MasrafUnitId = P.MasrafUnitId;
					PK.MasrafUnitCode = P.MasrafUnitCode;
					PK.MasrafUnitName = P.MasrafUnitName;

					P.LstProductionToOperator.Add(PK);
				}
				#endregion
				#region Services
				P.LstProductionService = new System.Collections.Generic.List<ProductionServiceModel>();

				// The customer is looked up once, outside the loop, using the contractor code's
				// Tag. Its GSubDetailID becomes the default contractor for service rows.
				TblCustomerModel pMoshakhase =
						TblCustomerDAL.Select(new Guid(this.txtPeymankarCode.Tag.ToString()), "1", null, null, "");

				foreach (ProductionServiceModel PS in ProductionServiceBS)
				{
					// A null description is stored as an empty string.
					if (PS.Description == null) PS.Description = "";

					PS.GSaleRequestID = P.GSaleRequestID;
					PS.SaleRequestNo = P.SaleRequestNo;
					PS.SaleReqCustName = P.SaleReqCustName;
					PS.CenterProjectId1 = P.CenterProjectId1;
					PS.CenterProjectId2 = P.CenterProjectId2;
					PS.VcpCode1 = P.VcpCode1;
					PS.VcpCode2 = P.VcpCode2;
					PS.VcpName1 = P.VcpName1;
					PS.VcpName2 = P.VcpName2;
					PS.MasrafUnitId = P.MasrafUnitId;
					PS.MasrafUnitCode = P.MasrafUnitCode;
					PS.MasrafUnitName = P.MasrafUnitName;
					// Only rows without a contractor get the default; rows that already have one
					// keep it.
					if (PS.GPeymankarID == Guid.Empty)
						PS.GPeymankarID = pMoshakhase.GSubDetailID;
					P.LstProductionService.Add(PS);
				}


				#endregion
				#region ProductionToWorkStation
				P.LstProductionToWorkStation = new System.Collections.Generic.List<ProductionToWorkStationModel>();

				// Workstation rows are saved only when HavePaymankar is false and the software
				// type is Default or Sorena; otherwise the list goes out empty.
				if (!HavePaymankar &&
					(m_SoftwareType == SoftwareType.Default || m_SoftwareType == SoftwareType.Sorena))
				{
					foreach (ProductionToWorkStationModel PQ in ProductionToWorkStationBS)
					{
						PQ.GSaleRequestID = P.GSaleRequestID;
						PQ.SaleRequestNo = P.SaleRequestNo;
						PQ.SaleReqCustName = P.SaleReqCustName;
						PQ.CenterProjectId1 = P.CenterProjectId1;
						PQ.CenterProjectId2 = P.CenterProjectId2;
						PQ.VcpCode1 = P.VcpCode1;
						PQ.VcpCode2 = P.VcpCode2;
						PQ.VcpName1 = P.VcpName1;
						PQ.VcpName2 = P.VcpName2;
						PQ.MasrafUnitId = P.MasrafUnitId;
						PQ.MasrafUnitCode = P.MasrafUnitCode;
						PQ.MasrafUnitName = P.MasrafUnitName;
						// Blank time fields are replaced with zero strings. Note the formats
						// differ: FromTime and ToTime use "00:00:00", SetupTime uses "0000:00",
						// and wFunction uses "0000:00:00".
						if (String.IsNullOrEmpty(PQ.FromTime))
							PQ.FromTime = "00:00:00";
						if (String.IsNullOrEmpty(PQ.ToTime))
							PQ.ToTime = "00:00:00";
						if (String.IsNullOrEmpty(PQ.SetupTime))
							PQ.SetupTime = "0000:00";
						if (String.IsNullOrEmpty(PQ.wFunction))
							PQ.wFunction = "0000:00:00";
						P.LstProductionToWorkStation.Add(PQ);
					}
				}
				#endregion
				#region ProductionToCenterBase
				P.LstProductionToCenterBase = new System.Collections.Generic.List<ProductionToCenterBaseModel>();
				// Cost-center rows depend only on HavePaymankar, not on the software type.
				if (!HavePaymankar)
				{
					foreach (ProductionToCenterBaseModel PC in ProductionToCenterBaseBS)
					{
						PC.GSaleRequestID = P.GSaleRequestID;
						PC.SaleRequestNo = P.SaleRequestNo;
						PC.SaleReqCustName = P.SaleReqCustName;
						PC.CenterProjectId1 = P.CenterProjectId1;
						PC.CenterProjectId2 = P.CenterProjectId2;
						PC.VcpCode1 = P.VcpCode1;
						PC.VcpCode2 = P.VcpCode2;
						PC.VcpName1 = P.VcpName1;
						PC.VcpName2 = P.VcpName2;
						PC.MasrafUnitId = P.MasrafUnitId;
						PC.MasrafUnitCode = P.MasrafUnitCode;
						PC.MasrafUnitName = P.MasrafUnitName;
						P.LstProductionToCenterBase.Add(PC);
					}
				}
				#endregion
				#region ProductionKardex
				P.LstProductionKardex = new System.Collections.Generic.List<ProductionKardexModel>();
				// Kardex rows are added exactly as they are, without the header values the other
				// lists receive.
				foreach (ProductionKardexModel PK in ProductionKardexBS)
				{
					P.LstProductionKardex.Add(PK);
				}
				#endregion
				// Save returns the same model carrying its id and audit fields; it becomes the
				// current record, and m_ProductionId follows its id.
				CurrentProduction = Save(P);
				m_ProductionId = CurrentProduction.GProductionId;
			}
			// Reached after any of the three paths returns, including SaveCenterBase, which has
			// already set OK itself.
			this.DialogResult = DialogResult.OK;
		}

		private void SaveCenterBase()
		{
			// The stored production is reloaded by m_ProductionId, so the values copied into rows
			// come from the database, not from the form fields. Only the workstation and
			// cost-center lists are replaced before UpdateCenterBase. Unlike btnOk_Click, this
			// path has no HavePaymankar or software-type filter.
			ProductionModel P = ProductionDAL.Select(m_ProductionId, null, null, "");
			P.LstProductionToWorkStation = new System.Collections.Generic.List<ProductionToWorkStationModel>();
			foreach (ProductionToWorkStationModel PQ in ProductionToWorkStationBS)
			{
				PQ.GSaleRequestID = P.GSaleRequestID;
				PQ.SaleRequestNo = P.SaleRequestNo;
				PQ.SaleReqCustName = P.SaleReqCustName;
				PQ.CenterProjectId1 = P.CenterProjectId1;
				PQ.CenterProjectId2 = P.CenterProjectId2;
				PQ.VcpCode1 = P.VcpCode1;
				PQ.VcpCode2 = P.VcpCode2;
				PQ.VcpName1 = P.VcpName1;
				PQ.VcpName2 = P.VcpName2;
				PQ.MasrafUnitId = P.MasrafUnitId;
				PQ.MasrafUnitCode = P.MasrafUnitCode;
				PQ.MasrafUnitName = P.MasrafUnitName;
				// Blank time fields get the same zero defaults as in btnOk_Click.
				if (String.IsNullOrEmpty(PQ.FromTime))
					PQ.FromTime = "00:00:00";
				if (String.IsNullOrEmpty(PQ.ToTime))
					PQ.ToTime = "00:00:00";
				if (String.IsNullOrEmpty(PQ.SetupTime))
					PQ.SetupTime = "0000:00";
				if (String.IsNullOrEmpty(PQ.wFunction))
					PQ.wFunction = "0000:00:00";
				P.LstProductionToWorkStation.Add(PQ);
			}
			P.LstProductionToCenterBase = new System.Collections.Generic.List<ProductionToCenterBaseModel>();
			foreach (ProductionToCenterBaseModel PC in ProductionToCenterBaseBS)
			{
				// Each cost-center row gets the reloaded header's sale request, center/project and
				// consumption unit values.
				PC.GSaleRequestID = P.GSaleRequestID;
				PC.SaleRequestNo = P.SaleRequestNo;
				PC.SaleReqCustName = P.SaleReqCustName;
				PC.CenterProjectId1 = P.CenterProjectId1;
				PC.CenterProjectId2 = P.CenterProjectId2;
				PC.VcpCode1 = P.VcpCode1;
				PC.VcpCode2 = P.VcpCode2;
				PC.VcpName1 = P.VcpName1;
				PC.VcpName2 = P.VcpName2;
				PC.MasrafUnitId = P.MasrafUnitId;
				PC.MasrafUnitCode = P.MasrafUnitCode;
				PC.MasrafUnitName = P.MasrafUnitName;
				P.LstProductionToCenterBase.Add(PC);
			}

			// Only the center-base update runs here; the Insert, Update and Delete calls in Save
			// are not used.
			ProductionBLL Pro = new ProductionBLL();
			Pro.UpdateCenterBase(P, "");
			this.DialogResult = DialogResult.OK;

		}
		private void SaveQC()
		{
			// Amounts here are parsed from the boxes' Text; an empty or non-numeric value makes
			// decimal.Parse throw a FormatException.
			ProductionQCModel P = new ProductionQCModel();
			P.ProductionQCID = CurrentProductionQC.ProductionQCID;
			P.GProductionID = CurrentProduction.GProductionId;
			P.ProductionNo = txtProductionNo.Text;
			P.ProductName = txtKalaName.Text;
			P.ProductNo = txtKalaNo.Text;
			P.ProductVahed = txtKalaUnitName.Text;
			P.Amount = decimal.Parse(txtAmount.Text);
			P.QCOKAmount = decimal.Parse(txtQCOKAmount.Text);
			P.LossAmount = decimal.Parse(txtLossAmount.Text);
			P.GInvID = new Guid(this.txtInv.Tag.ToString());
			P.InvName = this.txtInv.Text;
			P.ProductionQCDate = txtDate.Text;
			// The fani number comes from the current production, not from a form field, and fills
			// both FaniNo and ProductFaniNo.
			P.FaniNo = CurrentProduction.FaniNo;
			P.GLossProductID = new Guid(txtLossKalaNo.Tag.ToString());
			P.GStockInventoryBalancingID = new Guid(txtLossKalaName.Tag.ToString());
			P.KalaName = txtLossKalaName.Text;
			P.KalaNo = txtLossKalaNo.Text;
			P.LossPrice = decimal.Parse(this.txtLossPrice.Value.ToString());
			P.ProductFaniNo = CurrentProduction.FaniNo;
			// The balancing number is carried over from the current QC record rather than entered
			// on the form.
			P.StockInventoryBalancingNo = CurrentProductionQC.StockInventoryBalancingNo;
			P.vahed1 = this.txtVahed.Text;
			P.FinancialYear = CGolobalValue.year;
			P.LstProductionQCDetail = new System.Collections.Generic.List<ProductionQCDetailModel>();
			// QC detail rows are copied as they are into a new list.
			foreach (ProductionQCDetailModel PD in ProductionQCDetailBS)
			{
				P.LstProductionQCDetail.Add(PD);
			}

			ProductionQCBLL PQ = new ProductionQCBLL();
			// An empty ProductionQCID means a new record. Insert stamps the current user and the
			// Shamsi time, and its returned id becomes the model's id.
			if (CurrentProductionQC.ProductionQCID == Guid.Empty)
			{
				P.GCreatedBy = CGolobalValue.GUCode;
				P.CreatedDate = AHelper.ToShamsi(DateTime.Now);
				P.LastUpdatedDate = "";

				P.ProductionQCID = PQ.Insert(P, "");
			}
			else
			{
				// On update, the original creator and creation date are kept, and the current user
				// and time are stamped as the last update.
				P.GCreatedBy = CurrentProductionQC.GCreatedBy;
				P.CreatedDate = CurrentProductionQC.CreatedDate;
				P.GLastUpdatedID = CGolobalValue.GUCode;
				P.LastUpdatedDate = AHelper.ToShamsi(DateTime.Now);
				PQ.Update(P, "");
			}
		}

		/// <summary>
		/// ذخیره مدل در دیتابیس
		/// </summary>
		/// <param name="Production"></param>
		/// <returns></returns>
		private ProductionModel Save(ProductionModel Production)
		{
			// Save is the only caller of the production business layer on the main path. It
			// returns the model it was given, updated in place.
			DORSANEX.IndustrialAccBLL.ProductionBLL BussinessBase = new DORSANEX.IndustrialAccBLL.ProductionBLL();
			switch (FMode)
			{
				// On insert, the current user is recorded as creator and the update fields are
				// blanked; the id returned by Insert replaces the model's GProductionId.
				case FormMode.Insert:
					Production.GCreatedBy = CGolobalValue.GUCode;
					Production.CreatedByName = CGolobalValue.User_Name;
					Production.CreatedDate = AHelper.ToShamsi(DateTime.Now);
					Production.GLastUpdatedBy = Guid.Empty;
					Production.LastUpdatedDate = "";
					Production.LastUpdatedByName = "";
					Production.GProductionId = BussinessBase.Insert(Production, BuyAndSale.CGolobalValue.globalValue, "");
					break;
				// On update, the creator fields are copied from CurrentProduction so editing does
				// not change them; only the last-update fields get the current user and time.
				case FormMode.Update:
					Production.GCreatedBy = CurrentProduction.GCreatedBy;
					Production.CreatedByName = CurrentProduction.CreatedByName;
					Production.CreatedDate = CurrentProduction.CreatedDate;
					Production.GLastUpdatedBy = CGolobalValue.GUCode;
					Production.LastUpdatedDate = AHelper.ToShamsi(DateTime.Now);
					Production.LastUpdatedByName = CGolobalValue.User_Name;
					
					BussinessBase.Update(Production, BuyAndSale.CGolobalValue.globalValue, "");
					break;
				// Delete passes the current user's code; the model is returned otherwise
				// unchanged.
				case FormMode.Delete:
					BussinessBase.Delete(Production, CGolobalValue.GUCode, "");
					break;
				// View mode makes no database call.
				case FormMode.View:
					break;
			}
			return Production;
		}
	}
}
