/*
 * Sets up and drives the production form's loading and its "other cost" services grid. On load it
 * sizes the form and applies decimal formats from the sale configuration. It hooks the ingredient
 * and loss binding sources so that each row change refreshes the models that the rest of the form
 * reads. In AutoEdit mode it recalculates and saves at once. The services grid shares one text
 * box, txtCodeIng, as the custom editor for three code columns. Typed codes are checked in
 * EndCustomEdit, and F3 or a column button opens a lookup instead; both paths write each picked
 * value twice, to the grid cells and to the bound ProductionServiceModel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using Janus.Windows.GridEX;
using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAcc
{
	public partial class FormProduction : frmBase
	{
		private void FormProduction_Load(System.Object sender, System.EventArgs e)
		{
			// The form fills the primary screen's working area, which excludes the taskbar,
			// starting at the top-left corner.
			this.Location = new System.Drawing.Point(0, 0);
			this.Size = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;

			// The QC group box is only enabled when the form was opened for QC; otherwise it keeps
			// its designer state.
			if (ForQC)
				GrpQC.Enabled = true;

            SetQCIndex();
            SetTestMethod();
            // When no sale configuration row comes back, the format block below is skipped and
            // every textbox and grid column keeps its designer format.
            config = BuyAndSale.Data.SaleConfigDAL.Select("SaleFactor", CGolobalValue.GUCode, null, null, "");
            if (config != null)
            {
                // Vahed1Decimal sets the decimals for main-unit quantities and Vahed2Decimal for
                // secondary-unit quantities. For example, Vahed1Decimal = 3 gives "N3", so 1234.5
                // shows as 1,234.500 with group separators.
                txtAmount.FormatString = "N" + config.Vahed1Decimal.ToString();
                txtRealAmount.FormatString = "N" + config.Vahed1Decimal.ToString();
                txtSecUnitQuantity.FormatString = "N" + config.Vahed2Decimal.ToString();

                //for grid ingredients
                GrdProductionIngredients.RootTable.Columns["Charge1"].FormatString = "N" + config.Vahed1Decimal.ToString();
                // TotalFormatString is set beside FormatString so that the grid's total row rounds
                // the same way as its cells.
                GrdProductionIngredients.RootTable.Columns["Charge1"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProductionIngredients.RootTable.Columns["Charge2"].FormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProductionIngredients.RootTable.Columns["Charge2"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProductionIngredients.RootTable.Columns["Charge3"].FormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProductionIngredients.RootTable.Columns["Charge3"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProductionIngredients.RootTable.Columns["Amount"].FormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProductionIngredients.RootTable.Columns["Amount"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProductionIngredients.RootTable.Columns["SecUnitQuantity"].FormatString = "N" + config.Vahed2Decimal.ToString();
                GrdProductionIngredients.RootTable.Columns["SecUnitQuantity"].TotalFormatString = "N" + config.Vahed2Decimal.ToString();
                
                //for grid loss porduct
                grdProductionLossProduct.RootTable.Columns["Amount"].FormatString = "N" + config.Vahed1Decimal.ToString();
                grdProductionLossProduct.RootTable.Columns["Amount"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();
                grdProductionLossProduct.RootTable.Columns["SecUnitQuantity"].FormatString = "N" + config.Vahed2Decimal.ToString();
                grdProductionLossProduct.RootTable.Columns["SecUnitQuantity"].TotalFormatString = "N" + config.Vahed2Decimal.ToString();

                GrdProductionIngredients.RootTable.Columns["Amount"].FormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProductionIngredients.RootTable.Columns["Amount"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();
                GrdProductionIngredients.RootTable.Columns["SecUnitQuantity"].FormatString = "N" + config.Vahed2Decimal.ToString();
                GrdProductionIngredients.RootTable.Columns["SecUnitQuantity"].TotalFormatString = "N" + config.Vahed2Decimal.ToString();

                //for grid Kardex
                GrdKardex.RootTable.Columns["Amount"].FormatString = "N" + config.Vahed1Decimal.ToString();
                GrdKardex.RootTable.Columns["Amount"].TotalFormatString = "N" + config.Vahed1Decimal.ToString();
                GrdKardex.RootTable.Columns["SecUnitAmount"].FormatString = "N" + config.Vahed2Decimal.ToString();
                GrdKardex.RootTable.Columns["SecUnitAmount"].TotalFormatString = "N" + config.Vahed2Decimal.ToString();

                // The services grid's Quantity column uses the main-unit decimals.
                GrdOtherCostStock.RootTable.Columns["Quantity"].FormatString = "N" + config.Vahed1Decimal.ToString();
                GrdOtherCostStock.RootTable.Columns["Quantity"].TotalFormatString = "N" + config.Vahed1Decimal.ToString(); 
            }
			
			// The serial and loss-to-operator lists start empty; the PositionChanged handlers
			// below replace them from the current rows.
			IngListKalaSerials = new List<Inventory.Entity.KalaSerialModel>();
			LossListKalaSerials = new List<Inventory.Entity.KalaSerialModel>();
			ListLossToOperator = new List<LossToOperatorEntity>();

            // FillSanadKala_Old runs before the handlers are hooked, so any row moves it causes do
            // not fire them.
            FillSanadKala_Old();

			ProductionIngredientsBS.PositionChanged += new System.EventHandler(ProductionIngredientsBS_PositionChanged);
			// Calling the handler by hand with nulls sets ProductionIngredients to the binding
			// source's first current row, or to an empty model if there are no rows.
			ProductionIngredientsBS_PositionChanged(null, null);

			ProductionLossProductBS.PositionChanged += new System.EventHandler(ProductionLossProductBS_PositionChanged);
			ProductionLossProductBS_PositionChanged(null, null);

			// AutoEdit runs with no user input. It recalculates through one of two button
			// handlers, chosen by AutoEditType (1 means calculate again, anything else means
			// refresh the formula), then saves.
			if (FMode == FormMode.AutoEdit)
			{
				Flg_AutoEdit = true;
				if (AutoEditType == 1)
					btnCalcAgain_Click(null, null);
				else
					btnRefreshFrmul_Click(null, null);
				// FMode is switched to Update before btnOk_Click runs, so that handler sees Update
				// and not AutoEdit.
				FMode = FormMode.Update;
				btnOk_Click(null, null);
			}

			// CenterBaseMode runs after any automatic save, so its disabled controls and removed
			// tabs do not affect that save.
			CenterBaseMode();
            LoadAllTemplate();
		}

		/// <summary>
		/// In center-base mode the header group, the ingredients grid and the copy-service button
		/// are locked, and the loss product, contractor and QC tabs are removed. When ForCenterBase
		/// is false nothing changes.
		/// </summary>
		private void CenterBaseMode()
		{
			if (!ForCenterBase)
				return;

			groupBox1.Enabled = false;
			GrdProductionIngredients.Enabled = false;
			btnCopyPrService.Enabled = false;
			TbOtherCost.TabPages.Remove(TbLossProduct);
			TbOtherCost.TabPages.Remove(TbPeymankar);
			TbOtherCost.TabPages.Remove(TbQC);
		}

		/// <summary>
		/// Before moving to the new row, the serial and loss-to-operator lists of the row being
		/// left are copied to the form-level lists. Both model fields are then reset to new empty
		/// models. They point at the binding source's Current item only when it has rows, so
		/// neither field is ever null after this runs.
		/// </summary>
		private void ProductionLossProductBS_PositionChanged(System.Object sender, System.EventArgs e)
		{
			if (ProductionLossProduct != null)
			{
				LossListKalaSerials = ProductionLossProduct.LstKalaSerials;
				ListLossToOperator = ProductionLossProduct.LstLossToOperator;
			}

			ProductionLossProduct = new ProductionLossProductModel();
			m_ProductionLossProduct = new ProductionLossProductModel();

			if (ProductionLossProductBS.Count == 0)
				return;

			m_ProductionLossProduct = ((ProductionLossProductModel)ProductionLossProductBS.Current);
			ProductionLossProduct = ((ProductionLossProductModel)ProductionLossProductBS.Current);
		}

		/// <summary>
		/// Works like the loss-product handler: it keeps the serial list of the ingredient being
		/// left, then points both ingredient fields at the current row, or at empty models when the
		/// source is empty.
		/// </summary>
		private void ProductionIngredientsBS_PositionChanged(System.Object sender, System.EventArgs e)
		{
			if (ProductionIngredients != null)
				IngListKalaSerials = ProductionIngredients.LstKalaSerials;

			ProductionIngredients = new ProductionIngredientsModel();
			m_ProductionIngredients = new ProductionIngredientsModel();

			if (ProductionIngredientsBS.Count == 0)
				return;

			m_ProductionIngredients = ((ProductionIngredientsModel)ProductionIngredientsBS.Current);
			ProductionIngredients = ((ProductionIngredientsModel)ProductionIngredientsBS.Current);
		}

		/// <summary>
		/// The inventory lookup only opens in AddNew or Update mode. The chosen name goes in Text
		/// and its GInvID in Tag, so later code reads the ID from Tag.
		/// </summary>
		private void btnInv_Click(System.Object sender, System.EventArgs e)
		{
			if (!(FMode == FormMode.AddNew || FMode == FormMode.Update))
				return;

			FormInvLookup Form = new FormInvLookup();
			if (!(Form.ShowDialog() == DialogResult.OK))
				return;

			txtInv.Text = Form.CurrentInv.InvName;
			txtInv.Tag = Form.CurrentInv.GInvID;
		}

		/// <summary>
		/// Space or F3 in the inventory box opens the same lookup as the button.
		/// </summary>
		private void txtInv_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
				btnInv_Click(null, null);
		}

		/// <summary>
		/// The secondary-unit dialog needs a chosen item. Only the Text is checked, but the item's
		/// Guid is parsed from Tag, so Tag must hold a Guid string whenever Text is non-empty.
		/// </summary>
		private void btnSecUnit_Click(System.Object sender, System.EventArgs e)
		{
			if (txtKalaNo.Text == "")
				return;

			BuyAndSale.FormkalaUnit FrmSecunit = new BuyAndSale.FormkalaUnit(new Guid(txtKalaNo.Tag.ToString()));

			if (FrmSecunit.ShowDialog() == DialogResult.OK)
			{
				txtSecUnitName.Text = FrmSecunit.SecondaryUnit.SecUnitName;
				txtSecUnitName.Tag = FrmSecunit.SecondaryUnit.GSecUnitID;
			}
		}

		private void txtSecUnitName_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
				btnSecUnit_Click(null, null);
		}

		private void ChkPeymankar_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			// Turning the contractor option off also clears the code, the name and the Guid in
			// Tag, so no stale contractor stays once the option is unchecked.
			if (ChkPeymankar.Checked == true)
				btnPeymankar.Enabled = true;
			else
			{
				btnPeymankar.Enabled = false;
				txtPeymankarCode.Text = txtPeymankarName.Text = "";
				txtPeymankarCode.Tag = default(Guid);
			}
		}

		private void btnPeymankar_Click(System.Object sender, System.EventArgs e)
		{
			// The customer list opens filtered to CustomerKind.SazandeSenad. The code goes to
			// txtPeymankarCode with its GCustomerID in Tag, and the name goes to txtPeymankarName.
			BuyAndSale.FormCustomerList Frm = new BuyAndSale.FormCustomerList(BuyAndSale.CustomerKind.SazandeSenad, false, "");

			if (Frm.ShowDialog() == DialogResult.OK)
			{
				txtPeymankarCode.Text = Frm.CustomerSelect.CustNo;
				txtPeymankarCode.Tag = Frm.CustomerSelect.GCustomerID;
				txtPeymankarName.Text = Frm.CustomerSelect.CustName;
			}
		}

		private void grdOtherCostStock_DeletingRecord(object sender, RowActionCancelEventArgs e)
		{
			// Deleting a service row needs a Yes in the confirmation box; any other answer cancels
			// the delete.
			DialogResult Result = FMessageBox.Show("آیا از انجام این کار مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (Result != DialogResult.Yes)
				e.Cancel = true;
		}

		private void grdOtherCostStock_AddingRecord(object sender, CancelEventArgs e)
		{
			// A new service row is only added when CanSaveRowGrdPardakhtDetail accepts the grid's
			// current values.
			if (!CanSaveRowGrdPardakhtDetail())
				e.Cancel = true;
		}

		/// <summary>
		/// Validates the current service-grid row in a fixed order: contractor, service, non-zero
		/// quantity, then a debit account when there is a unit price. The first failing check shows
		/// its warning and returns false.
		/// </summary>
		private bool CanSaveRowGrdPardakhtDetail()
		{
			Guid PeymankarID;
			// TryParse is used so that an empty or null contractor cell gives Guid.Empty
			// (Convert.ToString(null) is ""), which is then caught by the default(Guid) check.
			Guid.TryParse(Convert.ToString(GrdOtherCostStock.GetValue("GPeymankarID")), out PeymankarID);

			if (PeymankarID == default(Guid))
			{
				FMessageBox.Show("لطفا پیمانکار را انتخاب نمایید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			Guid ServiceId = new Guid(GrdOtherCostStock.GetValue("GServiceID").ToString());
			if (ServiceId == default(Guid))
			{
				FMessageBox.Show("لطفا خدمات را انتخاب نمایید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// Putting "0" in front lets an empty cell parse as 0 and leaves other values
			// unchanged; for example "12.5" becomes "012.5", which parses as 12.5.
			if (decimal.Parse("0" + GrdOtherCostStock.GetValue("Quantity").ToString()) == 0)
			{
				FMessageBox.Show("مقدار را وارد نمایید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// A debit account is only needed when the unit price is above zero, so a zero-priced
			// service row passes without one.
			if (decimal.Parse("0" + GrdOtherCostStock.GetValue("UnitPrice").ToString()) > 0)
			{
				if (new Guid(GrdOtherCostStock.GetValue("GDebitAccId").ToString()) == default(Guid))
				{
					FMessageBox.Show("لطفا کد هزینه را انتخاب نمایید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Called when txtCodeIng's edit ends on one of the three code columns. Each branch runs
		/// only when the typed text differs from the old cell value. It then looks up the code, and
		/// on a hit fills the related cells; on a miss it shows an error, unless nothing was typed,
		/// and clears the cells.
		/// </summary>
		private void grdOtherCostStock_EndCustomEdit(object sender, EndCustomEditEventArgs e)
		{
			// The else belongs to the inner if. A null value with an empty text box returns early;
			// a null value with typed text becomes "" so the comparisons below can use ToString.
			if (e.Value == null)
				if (txtCodeIng.Text != string.Empty)
					e.Value = string.Empty;
				else
					return;

			if (e.Column.DataMember == "PeymankarNo")
			{
				if (txtCodeIng.Text.CompareTo(e.Value.ToString()) != 0)
				{
					e.DataChanged = true;
					e.Value = txtCodeIng.Text;

					// The contractor code is looked up as a sub-detail code. On a hit the row's
					// ID, code and name cells are filled from the result.
					ArgessAccModel.SubDetailGroupModel SubDetailGroup = ArgessAccData.SubDetailGroupDAL.SelectByCodeRecord(txtCodeIng.Text, null, null, "");
					if (SubDetailGroup != null)
					{
						e.Row.Cells["GPeymankarID"].Value = SubDetailGroup.GSubDetailID;
						e.Row.Cells["PeymankarNo"].Value = SubDetailGroup.SubDetailCode;
						e.Row.Cells["PeymankarName"].Value = SubDetailGroup.SubDetailName;
						// The bound ProductionServiceModel is only written when the current row is
						// a data record and not the new-row placeholder. On the new row only the
						// cells are set, and the values reach a model when the row is added.
						if (GrdOtherCostStock.CurrentRow.RowType == RowType.Record)
						{
							((ProductionServiceModel)ProductionServiceBS.Current).GPeymankarID = SubDetailGroup.GSubDetailID;
							((ProductionServiceModel)ProductionServiceBS.Current).PeymankarNo = SubDetailGroup.SubDetailCode;
							((ProductionServiceModel)ProductionServiceBS.Current).PeymankarName = SubDetailGroup.SubDetailName;
						}
					}
					else
					{
						if (txtCodeIng.Text != "")
							FMessageBox.Show("این کد خدمات موجود نمیباشد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);

						e.Row.Cells["GPeymankarID"].Value = default(Guid);
						txtCodeIng.Text = string.Empty;
						e.Row.Cells["PeymankarNo"].Value = string.Empty;
						e.Row.Cells["PeymankarName"].Value = string.Empty;
						e.Value = string.Empty;
						if (GrdOtherCostStock.CurrentRow.RowType == RowType.Record)
						{
							((ProductionServiceModel)ProductionServiceBS.Current).PeymankarNo = string.Empty;
							((ProductionServiceModel)ProductionServiceBS.Current).PeymankarName = string.Empty;
							((ProductionServiceModel)ProductionServiceBS.Current).GPeymankarID = default(Guid);
						}
					}
					GrdOtherCostStock.Refresh();
				}
			}

			if (e.Column.DataMember == "ServiceCode")
			{
				if (txtCodeIng.Text.CompareTo(e.Value.ToString()) != 0)
				{
					e.DataChanged = true;
					e.Value = txtCodeIng.Text;

					// The service is looked up by code. A price of zero or less leaves the row's
					// existing UnitPrice as it is. For example, a service with Price = 0 changes
					// the code and name but keeps the price the user typed.
					BuyAndSale.Entity.ServiceInfoModel Service = new BuyAndSale.Entity.ServiceInfoModel();
					Service = BuyAndSale.Data.ServiceInfoDAL.SelectByServiceCode(txtCodeIng.Text, null, null, "");
					if (Service != null)
					{
						e.Row.Cells["GServiceId"].Value = Service.GServiceID;
						e.Row.Cells["ServiceCode"].Value = Service.ServiceCode;
						e.Row.Cells["ServiceName"].Value = Service.ServiceName;
						if (Service.Price > 0)
							e.Row.Cells["UnitPrice"].Value = Service.Price;

						if (GrdOtherCostStock.CurrentRow.RowType == RowType.Record)
						{
							((ProductionServiceModel)ProductionServiceBS.Current).ServiceCode = Service.ServiceCode;
							((ProductionServiceModel)ProductionServiceBS.Current).ServiceName = Service.ServiceName;
							((ProductionServiceModel)ProductionServiceBS.Current).GServiceId = Service.GServiceID;
							if (Service.Price > 0)
								((ProductionServiceModel)ProductionServiceBS.Current).UnitPrice = Service.Price;
						}
					}
					else
					{
						if (txtCodeIng.Text != "")
							FMessageBox.Show("این کد خدمات موجود نمیباشد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);

						e.Row.Cells["GServiceId"].Value = default(Guid);
						txtCodeIng.Text = string.Empty;
						e.Row.Cells["ServiceCode"].Value = string.Empty;
						e.Row.Cells["ServiceName"].Value = string.Empty;
						e.Value = string.Empty;
						if (GrdOtherCostStock.CurrentRow.RowType == RowType.Record)
						{
							((ProductionServiceModel)ProductionServiceBS.Current).ServiceCode = string.Empty;
							((ProductionServiceModel)ProductionServiceBS.Current).ServiceName = string.Empty;
							((ProductionServiceModel)ProductionServiceBS.Current).GServiceId = default(Guid);
						}
					}
					GrdOtherCostStock.Refresh();
				}
			}
			// For the account column the AccCode field holds the last code that was accepted.
			if (e.Column.DataMember == "AccCode")
			{
				if (txtCodeIng.Text.CompareTo(e.Value.ToString()) != 0)
				{
					e.DataChanged = true;
					e.Value = txtCodeIng.Text;

					ArgessAccModel.AccountCodeModel model = new ArgessAccModel.AccountCodeModel();
					model.AccCode = txtCodeIng.Text;
					model = ArgessAccData.AccountCodeData.SelectByCode(txtCodeIng.Text, null, null, "");
					if (model != null)
					{
						e.Row.Cells["AccCode"].Value = model.AccCode;
						e.Row.Cells["GDebitAccID"].Value = model.GAccID;
						// When the typed code equals the stored AccCode, the cells are updated but
						// the method returns before the bound model is written and before
						// AutomaticOpenWindows. This stops the windows for the same account from
						// opening a second time.
						if (txtCodeIng.Text.CompareTo(AccCode) == 0)
						{
							AccCode = txtCodeIng.Text;
							return;
						}
						AccCode = txtCodeIng.Text;
						if (GrdOtherCostStock.CurrentRow.RowType == RowType.Record)
						{
							((ProductionServiceModel)ProductionServiceBS.Current).AccCode = model.AccCode;
							((ProductionServiceModel)ProductionServiceBS.Current).AccName = model.AccName;
							((ProductionServiceModel)ProductionServiceBS.Current).GDebitAccID = model.GAccID;
						}
						// AutomaticOpenWindows gets the accepted account's GAccID and runs only
						// after the cells and model hold the new account.
						AutomaticOpenWindows(model.GAccID);
					}
					else
					{
						// An unknown account code clears the text box, the account cells and, on a
						// record row, the model's account fields.
						if (txtCodeIng.Text != "")
							FMessageBox.Show("این کد حساب موجود نمیباشد");
						txtCodeIng.Text = string.Empty;
						e.Row.Cells["GDebitAccID"].Value = default(Guid);
						e.Row.Cells["AccCode"].Value = string.Empty;
						e.Value = string.Empty;
						if (GrdOtherCostStock.CurrentRow.RowType == RowType.Record)
						{
							((ProductionServiceModel)ProductionServiceBS.Current).AccCode = string.Empty;
							((ProductionServiceModel)ProductionServiceBS.Current).AccName = string.Empty;
							((ProductionServiceModel)ProductionServiceBS.Current).GDebitAccID = default(Guid);
						}
					}
					GrdOtherCostStock.Refresh();
				}
			}
		}

		/// <summary>
		/// Prepares the shared txtCodeIng as the editor for the three code columns. When editing
		/// starts with a keystroke and the box is writable, it begins with that character and the
		/// caret after it, so typing goes on naturally. Otherwise it loads the cell's current
		/// value, or "" for null, and selects it all.
		/// </summary>
		private void grdOtherCostStock_InitCustomEdit(object sender, InitCustomEditEventArgs e)
		{
			if (e.Column.DataMember == "PeymankarNo")
			{
				if (e.EditChar != 0 && !txtCodeIng.ReadOnly)
				{
					txtCodeIng.Text = e.EditChar.ToString();
					txtCodeIng.SelectionStart = txtCodeIng.Text.Length;
				}
				else
				{
					if (e.Value == null)
						txtCodeIng.Text = string.Empty;
					else
						txtCodeIng.Text = e.Value.ToString();
					txtCodeIng.SelectionLength = txtCodeIng.Text.Length;
				}
				e.EditControl = txtCodeIng;
			}

			if (e.Column.DataMember == "ServiceCode")
			{
				if (e.EditChar != 0 && !txtCodeIng.ReadOnly)
				{
					txtCodeIng.Text = e.EditChar.ToString();
					txtCodeIng.SelectionStart = txtCodeIng.Text.Length;
				}
				else
				{
					if (e.Value == null)
						txtCodeIng.Text = string.Empty;
					else
						txtCodeIng.Text = e.Value.ToString();
					txtCodeIng.SelectionLength = txtCodeIng.Text.Length;
				}
				e.EditControl = txtCodeIng;
			}

			if (e.Column.DataMember == "AccCode")
			{
				if (e.EditChar != 0 && !txtCodeIng.ReadOnly)
				{
					txtCodeIng.Text = e.EditChar.ToString();
					txtCodeIng.SelectionStart = txtCodeIng.Text.Length;
				}
				else
				{
					if (e.Value == null)
						txtCodeIng.Text = string.Empty;
					else
						txtCodeIng.Text = e.Value.ToString();
					txtCodeIng.SelectionLength = txtCodeIng.Text.Length;
				}
				e.EditControl = txtCodeIng;
			}
		}

		/// <summary>
		/// F3 in the services grid does the same as clicking the current column's button; passing
		/// null is possible because that handler reads only CurrentColumn.
		/// </summary>
		private void grdOtherCostStock_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F3)
			{
				grdOtherCostStock_ColumnButtonClick(null, null);
			}
		}
		/// <summary>
		/// Opens the lookup dialog for whichever code column is current and copies the choice into
		/// txtCodeIng, the row cells and, on a record row, the bound model. Keeping txtCodeIng in
		/// step means a later EndCustomEdit sees no change and repeats no lookup.
		/// </summary>
		private void grdOtherCostStock_ColumnButtonClick(object sender, ColumnActionEventArgs e)
		{

			if (GrdOtherCostStock.CurrentColumn.DataMember == "PeymankarNo")
			{
				ArgessAccWin.FormLookupSubDetailGroup Frm = new ArgessAccWin.FormLookupSubDetailGroup(default(Guid));

				if (Frm.ShowDialog() == DialogResult.OK)
				{
					txtCodeIng.Text = Frm.SubDetailGroup.SubDetailCode;
					GrdOtherCostStock.SetValue("PeymankarNo", Frm.SubDetailGroup.SubDetailCode);
					GrdOtherCostStock.SetValue("PeymankarName", Frm.SubDetailGroup.SubDetailName);
					GrdOtherCostStock.SetValue("GPeymankarID", Frm.SubDetailGroup.GSubDetailID);

					if (GrdOtherCostStock.CurrentRow.RowType == RowType.Record)
					{
						((ProductionServiceModel)ProductionServiceBS.Current).GPeymankarID = Frm.SubDetailGroup.GSubDetailID;
						((ProductionServiceModel)ProductionServiceBS.Current).PeymankarNo = Frm.SubDetailGroup.SubDetailCode;
						((ProductionServiceModel)ProductionServiceBS.Current).PeymankarName = Frm.SubDetailGroup.SubDetailName;
					}
				}
			}

			if (GrdOtherCostStock.CurrentColumn.DataMember == "ServiceCode")
			{
				// The service list opens in TarifeToProduction mode. As in the typed path, only a
				// positive price replaces UnitPrice.
				BuyAndSale.FormServiceInfoMain Frm = new BuyAndSale.FormServiceInfoMain(BuyAndSale.FormMode.TarifeToProduction, "");

				if (Frm.ShowDialog() == DialogResult.OK)
				{
					txtCodeIng.Text = Frm.CurrentServiceInfo.ServiceCode;
					GrdOtherCostStock.SetValue("ServiceCode", Frm.CurrentServiceInfo.ServiceCode);
					GrdOtherCostStock.SetValue("ServiceName", Frm.CurrentServiceInfo.ServiceName);
					GrdOtherCostStock.SetValue("GServiceID", Frm.CurrentServiceInfo.GServiceID);
					if (Frm.CurrentServiceInfo.Price > 0)
						GrdOtherCostStock.SetValue("UnitPrice", Frm.CurrentServiceInfo.Price);

					if (GrdOtherCostStock.CurrentRow.RowType == RowType.Record)
					{
						((ProductionServiceModel)ProductionServiceBS.Current).ServiceCode = Frm.CurrentServiceInfo.ServiceCode;
						((ProductionServiceModel)ProductionServiceBS.Current).ServiceName = Frm.CurrentServiceInfo.ServiceName;
						((ProductionServiceModel)ProductionServiceBS.Current).GServiceId = Frm.CurrentServiceInfo.GServiceID;
						if (Frm.CurrentServiceInfo.Price > 0)
							((ProductionServiceModel)ProductionServiceBS.Current).UnitPrice = Frm.CurrentServiceInfo.Price;
					}
				}
			}
			else if (GrdOtherCostStock.CurrentColumn.DataMember == "AccCode")
			{
				Grid_AccCode_Click();
			}
		}

		/// <summary>
		/// Opens the account-code lookup and applies the chosen row to the current service line.
		/// The dialog result is not checked; a non-null drvCoding is taken as a selection.
		/// </summary>
		private void Grid_AccCode_Click()
		{
			Guid GDetailNo1 = default(Guid);

			ArgessAccWin.FormLookUpAccountCode Form = new ArgessAccWin.FormLookUpAccountCode(ArgessAccWin.SoftwareType.fmrTraffic, false, 3);
			Form.ShowDialog();
			if (Form.drvCoding != null)
			{
				// The three sub-detail levels (base, 5 and 6) are cleared first, both in the cells
				// and, on a record row, in the model, because they belong to the previously chosen
				// account.
				GrdOtherCostStock.SetValue("SubDetailCode", "");
				GrdOtherCostStock.SetValue("SubDetailCode5", "");
				GrdOtherCostStock.SetValue("SubDetailCode6", "");
				GrdOtherCostStock.SetValue("GSubDetailID", default(Guid));
				GrdOtherCostStock.SetValue("GSubDetailID5", default(Guid));
				GrdOtherCostStock.SetValue("GSubDetailID6", default(Guid));
				if (GrdOtherCostStock.CurrentRow.RowType == RowType.Record)
				{
					((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode = "";
					((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode5 = "";
					((ProductionServiceModel)ProductionServiceBS.Current).SubDetailCode6 = "";
					((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName = "";
					((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName5 = "";
					((ProductionServiceModel)ProductionServiceBS.Current).SubDetailName6 = "";
					((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID = default(Guid);
					((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID5 = default(Guid);
					((ProductionServiceModel)ProductionServiceBS.Current).GSubDetailID6 = default(Guid);
				}

				txtCodeIng.Text = Form.drvCoding["AccCode"].ToString();

				GrdOtherCostStock.SetValue("AccCode", Form.drvCoding["AccCode"].ToString());
				GrdOtherCostStock.SetValue("GDebitAccID", new Guid(Form.drvCoding["GAccID"].ToString()));

				// Updating AccCode here makes a later EndCustomEdit with the same code take its
				// early return instead of opening the account windows again.
				AccCode = txtCodeIng.Text;

				if (GrdOtherCostStock.CurrentRow.RowType == RowType.Record)
				{
					((ProductionServiceModel)ProductionServiceBS.Current).GDebitAccID = new Guid(Form.drvCoding["GAccID"].ToString());
					((ProductionServiceModel)ProductionServiceBS.Current).AccCode = Form.drvCoding["AccCode"].ToString();
					((ProductionServiceModel)ProductionServiceBS.Current).AccName = Form.drvCoding["AccName"].ToString();

					// Refetch reloads the row from the model just written; AccCode is then read
					// back from that model so it matches the stored value.
					GrdOtherCostStock.Refetch();
					AccCode = ((ProductionServiceModel)ProductionServiceBS.Current).AccCode;
				}
				// The chosen account's GAccID is parsed again from the lookup row and passed to
				// AutomaticOpenWindows, on both record and new rows.
				GDetailNo1 = new Guid(Form.drvCoding["GAccID"].ToString());
				AutomaticOpenWindows(GDetailNo1);
			}
		}
	}
}
