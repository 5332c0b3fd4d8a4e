// Stand-in for the DotNetBar control suite (DevComponents.Editors): the whole-number input,
// a NumericUpDown with int Value/MinValue/MaxValue.
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.Editors
{
    public class ButtonFreeText
    {
        public eShortcut Shortcut { get; set; }
    }

    public class IntegerInput : NumericUpDown
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ButtonFreeText ButtonFreeText { get; } = new ButtonFreeText();
        public bool ShowUpDown { get; set; }

        /// <summary>The value; one past the bounds moves the bound, as callers set Value before its new MaxValue.</summary>
        public new int Value
        {
            get { return (int)base.Value; }
            set
            {
                if (value > base.Maximum) base.Maximum = value;
                if (value < base.Minimum) base.Minimum = value;
                base.Value = value;
            }
        }

        public int MinValue
        {
            get { return (int)Minimum; }
            set { Minimum = value; }
        }

        public int MaxValue
        {
            get { return (int)Maximum; }
            set { Maximum = value; }
        }
    }
}
