// The CRM screens name FormMode bare: it is 006's enum.
global using FormMode = Dorsanex.Win.FormMode;
using System;
using System.Windows.Forms;
using Dorsanex.Win;

namespace DORSANEX.CRM.Win
{
    /// <summary>Main window of the CRM program: one button per screen that no other screen opens.</summary>
    public class FormMain : Form
    {
        /// <summary>
        /// Buttons stack top to bottom in the order Add is called and scroll once they pass the
        /// window's height.
        /// </summary>
        readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true, Padding = new Padding(10) };

        public FormMain()
        {
            // The title is built once, so later changes to these global values do not show in it.
            Text = "DORSANEX CRM - " + CGolobalValue.CompName + " - " + CGolobalValue.year + " - " + CGolobalValue.User_Name;
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            ClientSize = new System.Drawing.Size(420, 640);
            Controls.Add(panel);
            // The customer is picked in a modal list first; cancelling opens nothing, and only the
            // picked customer's id is passed on.
            Add("مشتری", () => { using (var pick = new BuyAndSale.FormCustomerList(BuyAndSale.CustomerKind.Customer, false, "")) return pick.ShowDialog() == DialogResult.OK ? new FormCustomerCrm(new JalnovoAccModel.TblCustomerModel { GCustomerID = pick.CustomerSelect.GCustomerID }) : null; });
            Add("کمپین جدید", () => new FormCampain(FormMode.InsertForm, Guid.Empty));
            Add("گزارش پاسخ کمپین", () => new FormReportCampainResponse());
            Add("پذیرش", () => new FormCRMReceptionMain());
            Add("انجام خدمات", () => new FormCRMDoServiceMain());
            Add("فاکتور خدمات", () => new FormCRMFactorServiceMain());
            Add("لیست قیمت جدید", () => new FormCRMPriceList(FormMode.Insert, Guid.Empty));
            Add("درخواست", Request);
            Add("حمل گروه سفارش", OrderGroupTransfers);
            Add("داشبورد", () => new FormCRMDashboard());
            Add("داشبورد RFM", () => new FormRFMDashboard());
            Add("کد QR", () => new FormQRCode());
            Add("کاربران", () => new FormUser());
            Add("علل ابطال", () => new FormEbtalReasonMain());
            Add("اجرای پرس و جو", () => new FormRunQuery());
        }

        /// <summary>The transport of an order group: the group is picked first.</summary>
        Form OrderGroupTransfers()
        {
            // The picker is disposed after its choice is read; cancelling returns null, so Add
            // shows nothing.
            using (var pick = new FormOrderGroupPick())
                return pick.ShowDialog(this) == DialogResult.OK ? new FormOrderGroupTransfers(pick.Current.GOrderGroupID) : null;
        }

        /// <summary>A request: its line is entered on the request-line screen (number 1) and saved as a new request with the next number.</summary>
        Form Request()
        {
            // The request is saved here with today's date and its one line, and null is returned
            // either way, so no window is left open.
            using (var f = new FormCrmRequestDetail(FormMode.Insert, new DORSANEX.CRMModel.CrmRequestDetailModel { CrmRequestDetailNo = "1" }))
                if (f.ShowDialog(this) == DialogResult.OK)
                    new DORSANEX.CRMBLL.CrmRequestBLL().Insert(new DORSANEX.CRMModel.CrmRequestModel { CrmRequestNo = DORSANEX.CRMDAL.CrmRequestDAL.SelectNewCode(), RequestDate = DateTime.Today,
                        AtfNo = "", StartTime = "", EndTime = "", LstCrmRequestDetail = new System.Collections.Generic.List<DORSANEX.CRMModel.CrmRequestDetailModel> { f.CrmRequestDetail } });
            return null;
        }

        /// <summary>
        /// open runs on every click, so each click builds a new form; a non-null form is shown
        /// modeless and owned by the main window.
        /// </summary>
        void Add(string text, Func<Form> open)
        {
            var button = new Button { Text = text, Width = 380, Height = 32 };
            button.Click += (s, e) => { Form f = open(); if (f != null) f.Show(this); };
            panel.Controls.Add(button);
        }
    }
}
