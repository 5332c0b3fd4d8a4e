using System.Windows.Forms;

namespace ElteRex.TextBoxEx
{
    /// <summary>
    /// 输入模式
    /// </summary>
    public enum InputType
    {
        /// <summary>
        /// 全部
        /// </summary>
        Full = 1,
        /// <summary>
        /// 数字
        /// </summary>
        Digital = 2,
        /// <summary>
        /// 小数
        /// </summary>
        Decimals = 3
    }

    /// <summary>
    /// 文本框显示状态(参考XP)
    /// </summary>
    public enum ZenrarenTextBoxState : int
    {
        /// <summary>
        /// 普通(Normarl)
        /// </summary>
        Normal = 1,
        /// <summary>
        /// 鼠标指向
        /// </summary>
        MouseOver = 2,
        /// <summary>
        /// 鼠标按下
        /// </summary>
        MouseDown = 3,
        /// <summary>
        /// 未启用
        /// </summary>
        Disable = 4,

        /// <summary>
        /// Default lies outside the mouse-driven states 1–4, so code that switches on those four
        /// states will not handle it.
        /// </summary>
        Default = 5
    }

    /// <summary>
    /// 文本框，TextValue为显示的文字
    /// </summary>
    public class ZenrarenTextBox : TextBox
    {
        public string TextValue
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
