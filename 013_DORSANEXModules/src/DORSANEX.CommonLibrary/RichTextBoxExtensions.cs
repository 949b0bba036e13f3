using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DORSANEX.CommonLibrary
{
    public static class RichTextBoxExtensions
    {
        static readonly Regex Keywords = new Regex(@"\b(SELECT|FROM|WHERE|INSERT|INTO|VALUES|UPDATE|SET|DELETE|CREATE|ALTER|DROP|TABLE|PROCEDURE|EXEC|JOIN|INNER|LEFT|RIGHT|ON|AND|OR|NOT|NULL|IS|IN|AS|ORDER|GROUP|BY|TOP|DISTINCT|BEGIN|END|IF|ELSE|EXISTS)\b",
            RegexOptions.IgnoreCase);

        /// <summary>The text length of each box at its last colouring.</summary>
        static readonly ConditionalWeakTable<RichTextBox, StrongBox<int>> Lengths = new ConditionalWeakTable<RichTextBox, StrongBox<int>>();

        static bool IsWord(char c) { return char.IsLetterOrDigit(c) || c == '_'; }

        /// <summary>Colours the SQL keywords of the box blue and the rest black, keeping the caret. Only what changed since the
        /// last call is coloured again (the text put in before the caret, or the place of a deletion, widened to whole words,
        /// with the word before it), so that a keystroke costs the same in a long query as in a short one.</summary>
        public static void SqlHighlighter(this RichTextBox box)
        {
            int start = box.SelectionStart, length = box.SelectionLength;
            string text = box.Text;
            StrongBox<int> last = Lengths.GetOrCreateValue(box);
            int from = System.Math.Max(0, start - System.Math.Max(0, text.Length - last.Value)), to = start;
            last.Value = text.Length;
            while (from > 0 && !IsWord(text[from - 1])) from--;
            while (from > 0 && IsWord(text[from - 1])) from--;
            while (to < text.Length && IsWord(text[to])) to++;
            box.Select(from, to - from);
            box.SelectionColor = Color.Black;
            foreach (Match m in Keywords.Matches(text.Substring(from, to - from)))
            {
                box.Select(from + m.Index, m.Length);
                box.SelectionColor = Color.Blue;
            }
            box.Select(start, length);
            box.SelectionColor = Color.Black;
        }
    }
}
