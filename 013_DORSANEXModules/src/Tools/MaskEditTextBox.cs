using System.ComponentModel;
using System.Windows.Forms;
using Tools.Enumerations;

namespace Tools
{
    /// <summary>Text box that, as a date box, takes digits only and puts the slashes of yyyy/MM/dd in as they are typed;
    /// its whole text is selected on entry unless SelectOnEntry is False.</summary>
    public class MaskEditTextBox : TextBox
    {
        public MaskTypeEnum MaskType { get; set; }
        public BooleanType SelectOnEntry { get; set; }

        public MaskEditTextBox(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        protected override void OnEnter(System.EventArgs e)
        {
            base.OnEnter(e);
            if (SelectOnEntry != BooleanType.False) SelectAll();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (MaskType == MaskTypeEnum.Date && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
                if (!char.IsDigit(e.KeyChar) || TextLength >= 10) return;
                SelectedText = e.KeyChar.ToString();
                if (TextLength == 4 || TextLength == 7) AppendText("/");
                return;
            }
            base.OnKeyPress(e);
        }
    }
}
