using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DORSANEX.CommonLibrary
{
    public static class RichTextBoxExtensions
    {
        static readonly Regex Keywords = new Regex(@"\b(SELECT|FROM|WHERE|INSERT|INTO|VALUES|UPDATE|SET|DELETE|CREATE|ALTER|DROP|TABLE|PROCEDURE|EXEC|JOIN|INNER|LEFT|RIGHT|ON|AND|OR|NOT|NULL|IS|IN|AS|ORDER|GROUP|BY|TOP|DISTINCT|BEGIN|END|IF|ELSE|EXISTS)\b",
            RegexOptions.IgnoreCase);

        /// <summary>Colours the SQL keywords of the box blue and the rest black, keeping the caret.</summary>
        public static void SqlHighlighter(this RichTextBox box)
        {
            int start = box.SelectionStart, length = box.SelectionLength;
            box.SelectAll();
            box.SelectionColor = Color.Black;
            foreach (Match m in Keywords.Matches(box.Text))
            {
                box.Select(m.Index, m.Length);
                box.SelectionColor = Color.Blue;
            }
            box.Select(start, length);
            box.SelectionColor = Color.Black;
        }
    }
}
