using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>Bill of materials of a product as a tree: the ingredients of its formula (or of the product's formula when
    /// none is given), each ingredient that is itself made by a formula opened into its own ingredients.</summary>
    public class FormBOMTree : Form
    {
        readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, RightToLeftLayout = true };

        public FormBOMTree(Guid GKalaID, Guid GFormulaID)
        {
            Text = "درخت محصول";
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(520, 480);
            Controls.Add(tree);
            Load += (s, e) =>
            {
                FormulaModel formula = GFormulaID != Guid.Empty ? FormulaDAL.Select(GFormulaID) : FormulaDAL.SelectByProduct(GKalaID);
                if (formula == null) return;
                TreeNode root = tree.Nodes.Add(formula.FormulaCode + " - " + formula.ProductName);
                AddIngredients(root, formula.GFormulaId, new HashSet<Guid> { GKalaID });
                tree.ExpandAll();
            };
        }

        /// <summary>Adds the ingredients of formula GFormulaId under node; a good already on the path is not opened again.</summary>
        void AddIngredients(TreeNode node, Guid GFormulaId, HashSet<Guid> path)
        {
            foreach (IngredientsModel ing in IngredientsDAL.SelectAllByFormulaId(GFormulaId))
            {
                TreeNode child = node.Nodes.Add(ing.KalaNo + " - " + ing.KalaName + " : " + ing.Amount.ToString("N"));
                if (!path.Add(ing.GKalaId)) continue;
                FormulaModel sub = FormulaDAL.SelectByProduct(ing.GKalaId);
                if (sub != null) AddIngredients(child, sub.GFormulaId, path);
                path.Remove(ing.GKalaId);
            }
        }
    }
}
