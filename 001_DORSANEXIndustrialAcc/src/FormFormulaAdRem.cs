/*
 * Builds all of its controls in the constructor. The good and store lookup buttons store their
 * picks in two fields, which the add and remove buttons then read. The actual change is made by
 * the IngredientsDAL call on the formula list passed in. Setting DialogResult to OK afterwards
 * closes the form when it is shown modally.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>Adds a good (with its store and amount) to, or removes it from, the ingredients of the chosen formulas.</summary>
    public class FormFormulaAdRem : Form
    {
        /// <summary>
        /// Both stay Guid.Empty until a lookup returns OK, and a cancelled lookup keeps the earlier
        /// pick.
        /// </summary>
        Guid gKalaId, gInvId;

        public FormFormulaAdRem(List<FormulaModel> Formulas)
        {
            Text = "افزودن یا حذف کالا در " + Formulas.Count + " فرمول";
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            var btnKala = new Button { Text = "کالا...", AutoSize = true };
            var btnInv = new Button { Text = "انبار...", AutoSize = true };
            // The amount ranges from 0 to 1000000000 with four decimals, and zero is passed on as
            // is.
            var txtAmount = new NumericUpDown { DecimalPlaces = 4, Maximum = 1000000000, Width = 120 };
            var btnAdd = new Button { Text = "افزودن", AutoSize = true };
            var btnRemove = new Button { Text = "حذف", AutoSize = true };
            btnKala.Click += (s, e) =>
            {
                // The good list receives the store picked so far, which is still Guid.Empty if no
                // store has been chosen yet.
                var f = new BuyAndSale.FormKalaList(Guid.Empty, gInvId, false, "", 0, Guid.Empty, Guid.Empty, "", false);
                if (f.ShowDialog() == DialogResult.OK) { gKalaId = f.KalaSelect.GKalaID; btnKala.Text = f.KalaSelect.KalaNo + " " + f.KalaSelect.KalaName; }
            };
            btnInv.Click += (s, e) =>
            {
                var f = new FormInvLookup();
                if (f.ShowDialog() == DialogResult.OK) { gInvId = f.CurrentInv.GInvID; btnInv.Text = f.CurrentInv.InvName; }
            };
            btnAdd.Click += (s, e) =>
            {
                // Adding needs both a good and a store. With either missing, the click does
                // nothing and the form stays open.
                if (gKalaId == Guid.Empty || gInvId == Guid.Empty) return;
                IngredientsDAL.AddKalaToFormula(Formulas, gKalaId, gInvId, txtAmount.Value);
                DialogResult = DialogResult.OK;
            };
            btnRemove.Click += (s, e) =>
            {
                // Removing needs only the good, so no store has to be picked first.
                if (gKalaId == Guid.Empty) return;
                IngredientsDAL.RemoveKalaFromFormula(Formulas, gKalaId);
                DialogResult = DialogResult.OK;
            };
            var panel = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(10) };
            panel.Controls.AddRange(new Control[] { btnKala, btnInv, new Label { Text = "مقدار", AutoSize = true }, txtAmount, btnAdd, btnRemove });
            Controls.Add(panel);
        }
    }
}
