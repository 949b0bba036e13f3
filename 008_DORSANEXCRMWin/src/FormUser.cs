/*
 * Shows users in a master grid and, for the selected user, the child users linked to them in a
 * second grid. Choosing another master row reloads the child list from TUA_UserBLL. Add, delete
 * and save each check the matching button right against BtnAccess before doing anything. Add and
 * delete write to the store at once and then change the bound list, so the grid follows what was
 * stored.
 */
using System;
using System.Windows.Forms;
using DORSANEX.CRM.Model;
using UserAccess;
using UserAccessModel;
using UserAccessBLL;
using UserAccessDAL;
using Dorsanex.Win;



namespace DORSANEX.CRM.Win
{
    public partial class FormUser : frmBase
    {
        public FormUser()
        {
            InitializeComponent();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void FormUser_Load(object sender, EventArgs e)
        {
            // The form's Tag selects which access rights are loaded into BtnAccess; UserHasAccess
            // reads them later.
            BtnAccess = CGolobalValue.SetUserAccess(this.Tag.ToString());

            // The handler is attached before the first load, so every later change of master row
            // reloads the child list.
            TUAUserBS.PositionChanged += new EventHandler(TUAUserBS_PositionChanged);
            btnRefresh_Click(null, null);

        }

        private void TUAUserBS_PositionChanged(object sender, EventArgs e)
        {
            CrmChildUserBS.Clear();
            // Mono raises PositionChanged while a new list is still being bound (position -1); the refresh then calls this again.
            if (TUAUserBS.Count == 0 || TUAUserBS.Position < 0) return;

            // Current is cast to TUA_UserModel, so the master source must hold that type;
            // btnRefresh_Click fills it from TUA_UserDAL.SelectAll.
            var master = (TUA_UserModel)TUAUserBS.Current;
            CrmChildUserBS.DataSource = new TUA_UserBLL().SelectCrmChildUser(master, "");


        }

        private void BtnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormUser_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                btnExit_Click(null, null);

        }

        private void btnAddUserCrm_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Add)) return;
            // With no master row there is no parent GuCode for new links, so the dialog is never
            // opened.
            if (TUAUserBS.Count == 0) return;
            var master = (TUA_UserModel)TUAUserBS.Current;

            using (FormLovUsers frm = new FormLovUsers(true, 0))
            if (frm.ShowDialog() == DialogResult.OK)
            {
                foreach (TUA_UserModel u in frm.LstUser)
                {
                    bool ok = false;
                    // Duplicates are matched by GuCode against the list as it stands now. Each
                    // accepted user is appended below, so if the dialog returns A, B, A and A is
                    // new, A is inserted once and the second A is skipped.
                    foreach (CRMChildUserModel cu in CrmChildUserBS)
                    {
                        if (u.GuCode == cu.GuCode)
                        {
                            ok = true;
                            break;
                        }
                    }
                    if (ok) continue;

                    CRMChildUserModel ck = new CRMChildUserModel();
                    // New links start with all four rights set to true; they can then be changed
                    // in the editable grid and stored with Save.
                    ck.CanMakeTask = true;
                    ck.CanView = true;
                    ck.CanEdit = true;
                    ck.CanDelete = true;
                    ck.GuCode = u.GuCode;
                    ck.ParentGuCode = master.GuCode;
                    ck.uName = u.uName;
                    ck.uTitle = u.uTitle;

                    TUA_UserBLL bll = new TUA_UserBLL();
                    bll.InsertCrmChildUser(ck, "");
                    CrmChildUserBS.Add(ck);
                }

            }

        }

        private void btnDeleteUserCrm_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Delete)) return;
            if (CrmChildUserBS.Count == 0) return;
            var ck = (CRMChildUserModel)CrmChildUserBS.Current;

            TUA_UserBLL bll = new TUA_UserBLL();
            // The row is deleted from the store before it is taken out of the list, and Refetch
            // then redraws the grid.
            bll.DeleteCrmChildUser(ck, "");

            CrmChildUserBS.RemoveCurrent();
            GrdCrm.Refetch();

        }

        private void btnSaveUserCrm_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit)) return;

            // The focus moves before the rows are read, so an edit that the grid ends when it
            // loses focus is included in the loop.
            btnSaveUserCrm.Focus();
            if (TUAUserBS.Count == 0) return;

            TUA_UserBLL bll = new TUA_UserBLL();
            // Every child row is sent through InsertCrmChildUser, the same call Add uses. An empty
            // child list sends nothing.
            foreach (CRMChildUserModel ck in CrmChildUserBS)
            {
                bll.InsertCrmChildUser(ck, "");
            }

        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            TUAUserBS.DataSource = TUA_UserDAL.SelectAll(null, null, "");
            // The handler is called directly, so the child list is rebuilt for the current user
            // whether or not the new data source raised PositionChanged.
            TUAUserBS_PositionChanged(null, null);
        }
    }
}
