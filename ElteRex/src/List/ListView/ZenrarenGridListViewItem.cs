/*
 * Holds the texts, colours and state of one grid tile. Only HasSubhander2 is computed, from
 * Sub2HeaderText on each read; every other member just stores what it is given.
 */
using System.Drawing;

namespace ElteRex.List.ListView
{
    /// <summary>
    /// 列表项
    /// </summary>
    public class ZenrarenGridListViewItem
    {
        public string HeaderText { get; set; }

        public string Sub1HeaderText { get; set; }

        public string Sub2HeaderText { get; set; }

        public string Sub1TopHeaderText { get; set; }

        public string Sub2TopHeaderText { get; set; }

        /// <summary>
        /// 描述2是否有文字
        /// </summary>
        public bool HasSubhander2
        {
            // Both null and "" make this false, so clearing the second description either way
            // reads as having none.
            get { return !string.IsNullOrEmpty(Sub2HeaderText); }
        }

        /// <summary>
        /// 底部文字
        /// </summary>
        public string bottomText;

        /// <summary>
        /// 背景色，White表示未设置
        /// </summary>
        public Color ItemColor { get; set; } = Color.White;

        /// <summary>
        /// 选中背景色，White表示未设置
        /// </summary>
        public Color ItemSelectedColor { get; set; } = Color.White;

        /// <summary>
        /// Both top-header back colours default to Transparent, unlike ItemColor and
        /// ItemSelectedColor, where White marks a colour that is not set.
        /// </summary>
        public Color ItemSub1TopHeaderBackColor { get; set; } = Color.Transparent;

        public Color ItemSub2TopHeaderBackColor { get; set; } = Color.Transparent;

        /// <summary>
        /// 状态，StateColorTable的键
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// 多选时1为选中
        /// </summary>
        public int SelectedStatus { get; set; }

        /// <summary>
        /// 最近一次绘制的位置
        /// </summary>
        public Rectangle itemRectangle;
    }
}
