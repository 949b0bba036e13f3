using System.Collections.Generic;
using System.Windows.Forms;

namespace DORSANEX.CRM.Win
{
    /// <summary>A list to pick one record from: OK (or a double click) returns the selected row in Current.</summary>
    public class FormPick<T> : Form where T : class
    {
        protected readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };

        public T Current { get { return Grid.CurrentRow == null ? null : Grid.CurrentRow.DataBoundItem as T; } }

        public FormPick(string title, List<T> rows)
        {
            Text = title;
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(600, 400);
            Grid.DataSource = rows;
            var ok = new Button { Text = "تایید", Dock = DockStyle.Bottom };
            ok.Click += (s, e) => { if (Current != null) DialogResult = DialogResult.OK; };
            Grid.CellDoubleClick += (s, e) => ok.PerformClick();
            Controls.Add(Grid);
            Controls.Add(ok);
        }
    }

    /// <summary>Price list picker (dbo.CRMPriceList).</summary>
    public class FormCRMPriceListMain : FormPick<CRMModel.CRMPriceListModel>
    {
        /// <param name="kind">passed 1 (pick); not read</param>
        public FormCRMPriceListMain(int kind) : base("لیست قیمت", new CRMBLL.CRMPriceListBLL().SelectAll()) { }

        public CRMModel.CRMPriceListModel CurrentCRMPriceList { get { return Current; } }
    }

    /// <summary>Request type picker (dbo.CrmRequestType).</summary>
    public class FormCrmRequestTypeMain : FormPick<CRMModel.CrmRequestTypeModel>
    {
        public FormCrmRequestTypeMain(FormMode mode) : base("نوع درخواست", new CRMBLL.CrmRequestTypeBLL().SelectAll()) { }

        public CRMModel.CrmRequestTypeModel CurrentCrmRequestType { get { return Current; } }
    }
}

namespace DORSANEX.CRM.Win
{
    /// <summary>Campaign picker (dbo.Campain).</summary>
    public class FormCampainMain : FormPick<CRMModel.CampainModel>
    {
        /// <param name="select">passed true (pick); not read</param>
        public FormCampainMain(bool select) : base("کمپین", new CRMBLL.CampainBLL().SelectAll()) { }

        public CRMModel.CampainModel CurrentCampainM { get { return Current; } }
    }

    /// <summary>Activity kind picker (dbo.CRMActivityKind).</summary>
    public class FormActivityKindMain : FormPick<CRMModel.CRMActivityKindModel>
    {
        public FormActivityKindMain() : base("نوع فعالیت", new CRMBLL.CRMActivityKindBLL().SelectAll()) { }

        public CRMModel.CRMActivityKindModel CurrentActivityKind { get { return Current; } }
    }

    /// <summary>Response type picker (dbo.ResponseType).</summary>
    public class FormResponseTypeMain : FormPick<CRMModel.ResponseTypeModel>
    {
        /// <param name="select">passed true (pick); not read</param>
        public FormResponseTypeMain(bool select) : base("نوع پاسخ", new CRMBLL.ResponseTypeBLL().SelectAll()) { }

        public CRMModel.ResponseTypeModel CurrentResponseType { get { return Current; } }
    }

    /// <summary>Order group picker (dbo.OrderGroup), for the group whose transport is entered.</summary>
    public class FormOrderGroupPick : FormPick<CRMModel.OrderGroupModel>
    {
        public FormOrderGroupPick() : base("گروه سفارش", new CRMBLL.OrderGroupBLL().SelectAll()) { }
    }
}

namespace DORSANEX.CRM.Win
{
    /// <summary>Defect picker (dbo.Defect).</summary>
    public class FormDefectLov : FormPick<CRMModel.DefectModel>
    {
        public FormDefectLov() : base("ایراد", new Bussiness.DefectBLL().SelectAll()) { }

        public CRMModel.DefectModel m_Defect { get { return Current; } }
    }

    /// <summary>Reception status picker (dbo.ReceptionStatus).</summary>
    public class FormReceptionStatusMain : FormPick<CRMModel.ReceptionStatusModel>
    {
        public FormReceptionStatusMain(FormMode mode) : base("وضعیت پذیرش", new Bussiness.ReceptionStatusBLL().SelectAll()) { }

        public CRMModel.ReceptionStatusModel m_CurrentReceptionStatus { get { return Current; } }
    }

    /// <summary>Customer picker (dbo.tblCustomer, the customers the user may see).</summary>
    public class FormTblCustomerMain : FormPick<CRMModel.TblCustomerModel>
    {
        /// <param name="multi">passed false; not read</param>
        /// <param name="kind">passed Customer; every customer is listed</param>
        public FormTblCustomerMain(FormMode mode, bool multi, BuyAndSale.CustomerKind kind)
            : base("مشتری", CRMDAL.TblCustomerDAL.SelectAll(CGolobalValue.GUCode)) { }

        public CRMModel.TblCustomerModel CurrentTblCustomer { get { return Current; } }
    }

    /// <summary>Sale invoice picker: the invoices of the financial year.</summary>
    public class FormLovSaleFactor : FormPick<BuyAndSale.Entity.SaleFactorMasterModel>
    {
        public FormLovSaleFactor()
            : base("فاکتور فروش", BuyAndSale.Data.SaleFactorMasterDAL.SelectAll(CGolobalValue.year, CGolobalValue.GUCode, CGolobalValue.FromDate,
                CGolobalValue.ToDate, 0, System.Guid.Empty, null, 0, false, 0)) { }

        public BuyAndSale.Entity.SaleFactorMasterModel SaleFactorMaster { get { return Current; } }
    }
}
