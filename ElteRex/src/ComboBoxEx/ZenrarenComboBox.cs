/*
 * Paints a ComboBox face by hand: OnPaint draws the border, the right-hand arrow image and the
 * current text, or a placeholder with its own colour when Text is empty. OnDrawItem draws list
 * entries with ItemFont, ItemPadding and ItemTextHeight when the control is in an owner-draw mode.
 * Items can be ZenrarenComboBoxItem wrappers that pair display text with an arbitrary data object.
 * AddItem creates the wrappers, the GetData and GetSelectedData methods unwrap them, and
 * GetIndexByData searches them by data.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using ElteRex.Properties;
namespace ElteRex.ComboBoxEx
{
    public class ZenrarenComboBox : ComboBox
    {
        #region Api
        //获取窗口设备描述表，EntryPoint表示调用API函数时使用的名称

        [DllImport("user32.dll ", EntryPoint = "GetWindowDC")]
        static extern IntPtr GetWindowDC(IntPtr hWnd);
        //释放DC EntryPoint表示调用API函数时使用的名称

        [DllImport("user32.dll ", EntryPoint = "ReleaseDC")]
        static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);




        #endregion
        #region 属性
        /// <summary>
        /// Drawn at the right edge both by OnPaint and by OnDrawItem when no item index is given;
        /// setting it to null removes the arrow and the space reserved for it.
        /// </summary>
        private Image m_imageRightIcon = Resources.small_arrow_down;

        private Padding m_paddingLeftIcon = new Padding(0);

        private Padding m_paddingRightIcon = new Padding(0);
        /// <summary>
        /// Shown in place of Text whenever Text equals the empty string, but only while the control
        /// is enabled.
        /// </summary>
        private string m_strNullText = "请选择";

        private Color m_colorNullTextFore = Color.FromArgb(102, 102, 102);

        private Color m_colorBorder = Color.FromArgb(186, 186, 186);
        private Image m_imageLelftIcon;

        private Padding m_paddingText = new Padding(0);
        private Font m_fontItem = Control.DefaultFont;
        private Padding m_paddingItem = new Padding(3);
        /// <summary>
        /// Height used for item background and focus rectangle; with the default 0 both are drawn
        /// with zero height, so nothing shows until it is set.
        /// </summary>
        private int m_nItemTextHeight;
        public new ComboBoxStyle DropDownStyle
        {
            set { base.DropDownStyle = value; }
            get { return base.DropDownStyle; }
        }
        [Category("外观")]
        public Color BorderColor
        {
            get { return m_colorBorder; }
            set{m_colorBorder=value;}
        }
        [Description("当选择为空时提示文字的颜色"), Category("外观")]

        public Color NullTextForeColor
        {
            get { return m_colorNullTextFore; }
            set { m_colorNullTextFore = value; }
        }
        [Description("当选择为空时,显示的提示文字"), Category("外观")]
        public string NullText
        {
            get { return m_strNullText; }
            set { m_strNullText = value; }
        }
        [Category("外观"), Description("左侧图标")]
        public Image LelftIcon
        {
            get
            {
                return m_imageLelftIcon;
            }
            set
            {
                m_imageLelftIcon = value;
            }
        }
        [Category("外观"), Description("左边图标边距")]
        public Padding LeftIconPadding
        {
            get { return m_paddingLeftIcon; }
            set { m_paddingLeftIcon = value; }
        }
        [Description("右侧图标"), Category("外观")]
        public Image RightIcon
        {
            get { return m_imageRightIcon; }
            set { m_imageRightIcon = value; }
        }
        [Category("外观"), Description("右边图标边距")]
        public Padding RightIconPadding
        {
            get { return m_paddingRightIcon; }
            set { m_paddingRightIcon = value; }
        }
        [Description("选中的文字边距"), Category("外观")]
        [Browsable(true)]
        public Padding TextPadding
        {
            get { return m_paddingText; }
            set
            {
                m_paddingText = value;
            }
        }
        [Browsable(true), Category("外观"), Description("下拉选项的字体")]
        public Font ItemFont
        {
            get { return m_fontItem; }
            set { m_fontItem = value; }
        }
        [Category("外观"), Description("下拉选项的边距")]
        [Browsable(true)]
        public Padding ItemPadding
        {
            get { return m_paddingItem; }
            set
            {
                m_paddingItem = value;
            }
        }
        public int ItemTextHeight
        {
            get { return m_nItemTextHeight; }
            set { m_nItemTextHeight = value; }
        }
        #endregion
        public ZenrarenComboBox()
        {
            // UserPaint makes WinForms route painting through OnPaint below, and
            // AllPaintingInWmPaint with OptimizedDoubleBuffer keeps background erase and drawing
            // in one buffered pass.
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.ResizeRedraw |
                          ControlStyles.SupportsTransparentBackColor |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // Background, border and arrow are composed on this off-screen bitmap, which is copied
            // to the screen only for non-Simple styles, while the text is drawn straight onto
            // pevent.Graphics.
            using (Bitmap bitmap = new Bitmap(this.Width, this.Height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                if (DropDownStyle != ComboBoxStyle.Simple)
                {
                    using (Brush backBrush = new SolidBrush(this.BackColor))
                    {
                        // Fills a 19-pixel strip inside the right edge with BackColor, one pixel
                        // in from top and bottom so the border drawn next stays intact.
                        g.FillRectangle(backBrush, this.Width - 20, 1, 19, this.Height - 2);
                    }
                }


                using (Pen borderPen = new Pen(m_colorBorder))
                {
                    // Width and height are reduced by one because DrawRectangle strokes one pixel
                    // beyond the rectangle's far edges.
                    g.DrawRectangle(borderPen, new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1));
                }

                //绘制右侧图标


                Point p;
                if (m_imageRightIcon != null)
                {
                    // For a 120x24 client area, a 16x16 icon and RightIconPadding Left 2, Right 4,
                    // x = 120-16-4-2 = 98 and y = |24-16|/2 = 4. Math.Abs keeps y non-negative
                    // when the icon is taller than the control.
                    p = new Point(this.ClientRectangle.Width - m_imageRightIcon.Width - RightIconPadding.Right - m_paddingRightIcon.Left,
                     Math.Abs(this.ClientRectangle.Height - m_imageRightIcon.Height) / 2);
                    g.DrawImage(m_imageRightIcon, p);
                }
                //绘制文字
                int nLeft = this.ClientRectangle.X + this.TextPadding.Left;
                // With TextPadding.Left 5, LeftIconPadding.Left 3 and a 16-pixel left icon, the
                // text starts at x = 24; the icon itself is not drawn here.
                if (this.m_imageLelftIcon!=null)
                {
                    nLeft+=this.m_paddingLeftIcon.Left+this.m_imageLelftIcon.Width;
                }
                int nRightIconWidth = this.TextPadding.Right;
                if (this.m_imageRightIcon != null)
                {
                        // Only RightIconPadding.Right is added here, while the icon position also
                        // subtracts RightIconPadding.Left, so the text area and the icon can
                        // overlap.
                        nRightIconWidth+= this.m_paddingRightIcon.Right + m_imageRightIcon.Width;
                }
                // Continuing the example above, with TextPadding.Right 0 the text rectangle is
                // 120-24-(0+4+16) = 76 pixels wide and spans the full client height.
                Rectangle rect = new Rectangle(nLeft, this.ClientRectangle.Y,
               this.ClientRectangle.Width - nLeft-nRightIconWidth, this.ClientRectangle.Height);
                if (DropDownStyle != ComboBoxStyle.Simple)
                {
                    pevent.Graphics.DrawImage(bitmap, new Point(0, 0));
                }
              
                // Placeholder text and colour are picked together, so an empty Text shows NullText
                // in NullTextForeColor.
                String strText =this.Text == string.Empty ? m_strNullText : this.Text;
               Color color = this.Text == string.Empty ? m_colorNullTextFore : this.ForeColor;
               if (this.Enabled)
               {
                   TextRenderer.DrawText(pevent.Graphics, strText, Font, rect, color, TextFormatFlags.VerticalCenter);
               }
               else
               {
                   // When disabled, Text is drawn in a fixed grey with no placeholder, so an
                   // empty, disabled control shows no text.
                   TextRenderer.DrawText(pevent.Graphics, this.Text, Font, rect,
                      Color.FromArgb(161, 161, 146), TextFormatFlags.VerticalCenter);
               }
            }
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {

            // A negative index is the case with no list item to draw; only the arrow image is
            // drawn then, at the same position OnPaint uses.
            if (e.Index < 0)
            {
                if (m_imageRightIcon != null)
                { Point p = new Point(this.ClientRectangle.Width - m_imageRightIcon.Width - RightIconPadding.Right - m_paddingRightIcon.Left,
                          Math.Abs(this.ClientRectangle.Height - m_imageRightIcon.Height) / 2);
                    e.Graphics.DrawImage(m_imageRightIcon, p);

                }
                
            }
            else
            {
               DrawItemBackground(e);
                DrawItemKuang(e);
                using (Brush brush = new SolidBrush(e.ForeColor))
                {
                    // Items[e.Index].ToString() yields a wrapper's Text, so the list shows that
                    // text and not the attached data.
                    e.Graphics.DrawString(Items[e.Index].ToString(), ItemFont,
                        brush, e.Bounds.X + ItemPadding.Left, e.Bounds.Y + ItemPadding.Top);
                }

            }

        }
        private void DrawItemBackground(DrawItemEventArgs e)
        {
            using (Brush brush = new SolidBrush(e.BackColor))
            {
                Rectangle rect = e.Bounds;
                // Only the top ItemTextHeight pixels of the item bounds are filled, not the whole
                // e.Bounds.
                rect.Height = ItemTextHeight;
                e.Graphics.FillRectangle(brush, rect);
            }
        }
        private void DrawItemKuang(DrawItemEventArgs e)
        {
            Rectangle kuangTarget = e.Bounds;
            kuangTarget.Height = ItemTextHeight;
            // The dotted focus rectangle is drawn only when the item has focus and the system has
            // not asked to hide focus cues.
            if ((e.State & DrawItemState.Focus) == DrawItemState.Focus
                   && (e.State & DrawItemState.NoFocusRect) != DrawItemState.NoFocusRect)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, kuangTarget, e.ForeColor, e.BackColor);
            }
        }
        /// <summary>
        /// 添加新的选择项，使用该方法后可以使用GetSelectedData获取当前选中项的传入的参数data
        /// </summary>
        [Description("添加新的选择项，使用该方法后可以使用GetSelectedData获取当前选中项的传入的参数data")]
        public void AddItem(string text, object data)
        {
            // The wrapper's ToString returns text, which is what the ComboBox displays for the
            // entry.
            Items.Add(new ZenrarenComboBoxItem(text, data));
        }
        /// <summary>
        /// 获取选择项自定义数据data
        /// </summary>
        [System.ComponentModel.Description("添加新的选择项，使用该方法后可以使用GetSelectedData获取当前选中项的传入的参数data")]
        public object GetSelectedData()
        {
            // Falls back to the raw SelectedItem for entries added without AddItem, and returns
            // null when nothing is selected.
            ZenrarenComboBoxItem _Item = this.SelectedItem as ZenrarenComboBoxItem;
            if (_Item != null)
            {
                return _Item.Data;
            }
            else
            {
                return this.SelectedItem;
            }

        }
        /// <summary>
        /// 获取项数据data
        /// </summary>
        [System.ComponentModel.Description("获取项数据data")]
        public T GetData<T>(int index)
        {
            // An index at or past Count returns default(T). A negative index goes on to the Items
            // indexer, which throws ArgumentOutOfRangeException.
            if (Items.Count<=index)
            {
                return default(T);
            }
            ZenrarenComboBoxItem _Item = Items[index] as ZenrarenComboBoxItem;
            if (_Item != null)
            {
                // The cast throws InvalidCastException when Data is of another type, and
                // NullReferenceException when Data is null and T is a value type.
                return (T)_Item.Data;
            }
            else
                return default(T);

        }
        /// <summary>
        /// 获取选择项自定义数据data
        /// </summary>
        [System.ComponentModel.Description("获取项数据data")]
        public T GetSelectedData<T>()
        {
            // Returns default(T) when nothing is selected or the selection is not a wrapper, so
            // default(T) cannot tell those cases apart from stored data equal to it.
            if (this.SelectedItem == null)
            {
                return default(T);
            }
            ZenrarenComboBoxItem _Item = this.SelectedItem as ZenrarenComboBoxItem;
            if (_Item != null)
            {
                return (T)_Item.Data;
            }
            else
            {
                return default(T);
            }

        }
        /// <summary>
        /// 根据用户数据找到对应的下标
        /// </summary>
        public int GetIndexByData(object data)
        {
            int index = 0;
            // Non-wrapper items are skipped but still counted, so the result matches positions in
            // Items. The first match wins, and -1 means no wrapper holds equal data.
            foreach (object o in this.Items)
            {
                ZenrarenComboBoxItem _Item = o as ZenrarenComboBoxItem;
                if (_Item != null)
                {
                    // object.Equals treats two nulls as equal and otherwise uses the stored
                    // value's Equals override, so boxed values with equal contents match.
                    if (object.Equals(_Item.Data, data))
                    {
                        return index;
                    }
                }
                index++;
            }
            return -1;

        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // ZenrarenComboBox
            this.ResumeLayout(false);

        }
    }
    /// <summary>
    /// 可以自定义Data的选项，配合GetSelectedData使用,详细参考AddItem方法
    /// </summary>
    public class ZenrarenComboBoxItem
    {
        #region 属性
        /// <summary>
        /// 下拉项的文字
        /// </summary>
        public string Text
        {
            get; private set;
        }
        /// <summary>
        /// 下拉项的自定义数据
        /// </summary>
        public object Data
        {
            get; private set;
        }
        #endregion
        /// <summary>
        /// Text and Data have private setters, so they are fixed once the item is constructed.
        /// </summary>
        public ZenrarenComboBoxItem(string text, object data)
        {
            this.Text = text;
            this.Data = data;
        }
        public override string ToString()
        {
            // Returning Text here is what lets both the ComboBox display and OnDrawItem show the
            // item's label.
            return this.Text;
        }
    }
}
