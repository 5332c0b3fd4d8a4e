using System.Windows.Forms;

namespace ElteRex.TextBoxEx
{
    /// <summary>
    /// 文本框，Text为其内容
    /// </summary>
    public class ZenrarenTextBoxEx : TextBox
    {
    }
}
