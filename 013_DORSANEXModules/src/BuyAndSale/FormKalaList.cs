using System;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using Inventory.Data;
using Inventory.Entity;

namespace BuyAndSale
{
    /// <summary>Choice of a good of a store, with its stock: by a search over code, technical number and name, or among
    /// the goods of a production order. KalaSelect is the chosen good.</summary>
    public class FormKalaList : FormLookup
    {
        readonly TextBox txtSearch = new TextBox { Dock = DockStyle.Top };
        public KalaModel KalaSelect { get { return (KalaModel)Selected; } }
        /// <summary>The store the list shows.</summary>
        public Guid gInvId { get; private set; }

        public FormKalaList() : this(Guid.Empty, Guid.Empty, false, "", 0, Guid.Empty, Guid.Empty, "", false) { }

        public FormKalaList(Guid GKalaID, Guid GInvID, bool ShowExisting, string Search, int StartTab, Guid GCustomerID, Guid GSaleBackID, string FilterKala)
            : this(GKalaID, GInvID, ShowExisting, Search, StartTab, GCustomerID, GSaleBackID, FilterKala, false) { }

        /// <param name="GInvID">the store whose stock is shown</param>
        /// <param name="ShowExisting">only goods in stock</param>
        /// <param name="Search">the search text the list starts with</param>
        public FormKalaList(Guid GKalaID, Guid GInvID, bool ShowExisting, string Search, int StartTab, Guid GCustomerID, Guid GSaleBackID, string FilterKala, bool GetPackageKala)
            : base("انتخاب کالا")
        {
            gInvId = GInvID;
            txtSearch.Text = Search;
            txtSearch.TextChanged += (s, e) => Fill(GInvID, ShowExisting);
            Controls.Add(txtSearch);
            Load += (s, e) => Fill(GInvID, ShowExisting);
        }

        /// <summary>The goods ordered in production order GProductionOrderId; without an order (Guid.Empty) the goods of store GInvID.</summary>
        public FormKalaList(Guid GInvID, Guid GProductionOrderId) : base("انتخاب کالا")
        {
            gInvId = GInvID;
            Load += (s, e) => { if (GProductionOrderId == Guid.Empty) Fill(GInvID, false); else Show(KalaDAL.SelectAllByProductionOrder(GInvID, GProductionOrderId, CGolobalValue.year),
                "KalaNo", "کد کالا", "KalaName", "نام کالا", "vahed1", "واحد", "Amount", "موجودی"); };
        }

        void Fill(Guid GInvID, bool ShowExisting)
        {
            Show(KalaDAL.SelectAllByInv(GInvID, CGolobalValue.year, txtSearch.Text.Trim(), ShowExisting),
                "KalaNo", "کد کالا", "KalaName", "نام کالا", "FaniNo", "شماره فنی", "vahed1", "واحد", "Amount", "موجودی");
        }
    }
}
