/*
 * Draws a horizontal, paged strip of tabs with a page-turn button at each end, and handles clicks
 * on it. The width left between the two button strips, divided by the tab width, sets how many
 * tabs fit on a page. currentPageIndex picks which slice of Items is painted and which tab a click
 * lands on. OnPaint paints the background, then the arrow buttons and separators, then the current
 * page's tabs, then the border. Left clicks on a button strip move the page, clicks between the
 * strips set SelectedIndex (which repaints and raises OnSelectedIndexChanged), and resizing
 * returns to the first page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElteRex.TabContainer
{
    public class ZenrarenHTabContainer : UserControl
    {
        #region Private fields

        [DefaultValue(80)]
        public int ItemWidth
        {
            get
            {
                return itemWidth;
            }
            set
            {
                // Values of zero or below become 1, which keeps the divisions in PageCapcity and
                // OnMouseClick from dividing by zero.
                itemWidth = value > 0 ? value : 1;
                Invalidate();
            }
        }

        public int TurnPageBtnWidth
        {
            get
            {
                return turnPageBtnWidth;
            }
            set
            {
                // Non-positive values fall back to 40, the field's initial width; this many pixels
                // are taken at both the left and the right edge.
                turnPageBtnWidth = value > 0 ? value : 40;
                Invalidate();
            }
        }

        public bool HasBorder
        {
            get
            {
                return hasBorder;
            }
            set
            {
                // When false, OnPaint draws no outer border at all, whatever the four per-side
                // flags say.
                hasBorder = value;
                Invalidate();
            }
        }

        public bool HasLeftBorder
        {
            get
            {
                return hasLeftBorder;
            }
            set
            {
                // OnPaint turns each per-side flag into a border width of 1 or 0 for that side,
                // and the flags count only while HasBorder is true.
                hasLeftBorder = value;
                Invalidate();
            }
        }

        public bool HasTopBorder
        {
            get
            {
                return hasTopBorder;
            }
            set
            {
                hasTopBorder = value;
                Invalidate();
            }
        }

        public bool HasRightBorder
        {
            get
            {
                return hasRightBorder;
            }
            set
            {
                hasRightBorder = value;
                Invalidate();
            }
        }

        public bool HasBottomBorder
        {
            get
            {
                return hasBottomBorder;
            }
            set
            {
                hasBottomBorder = value;
                Invalidate();
            }
        }

        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
                Invalidate();
            }
        }

        public Color TabBackColor
        {
            get
            {
                return tabBackColor;
            }
            set
            {
                tabBackColor = value;
                Invalidate();
            }
        }

        public Color TabBorderColor
        {
            get
            {
                return tabBorderColor;
            }
            set
            {
                tabBorderColor = value;
                Invalidate();
            }
        }

        public Font TabFont
        {
            get
            {
                return tabFont;
            }
            set
            {
                tabFont = value;
                Invalidate();
            }
        }

        public Color TabForeColor
        {
            get
            {
                return tabForeColor;
            }
            set
            {
                tabForeColor = value;
                Invalidate();
            }
        }

        public Font SelectedTabFont
        {
            get
            {
                return selectedTabFont;
            }
            set
            {
                selectedTabFont = value;
                Invalidate();
            }
        }

        public Color SelectedTabForeColor
        {
            get
            {
                return selectedTabForeColor;
            }
            set
            {
                selectedTabForeColor = value;
                Invalidate();
            }
        }

        public Color SelectedTabColor
        {
            get
            {
                return selectedTabColor;
            }
            set
            {
                selectedTabColor = value;
                Invalidate();
            }
        }

        public Color SelectedBorderColor
        {
            get
            {
                return selectedBorderColor;
            }
            set
            {
                selectedBorderColor = value;
                Invalidate();
            }
        }

        public Color TurnPageBtnHaveColor
        {
            get
            {
                return turnPageBtnHaveColor;
            }
            set
            {
                // drawTriangle paints an arrow again in this color only when paging that way is
                // possible; other arrows keep its fixed fill color.
                turnPageBtnHaveColor = value;
                Invalidate();
            }
        }

        public ZenrarenTabCollection Items
        {
            get
            {
                return tabCollectionItems;
            }
            set
            {
                // Replacing the collection repaints but leaves selectedIndex and currentPageIndex
                // as they were, so either may point past the new Count.
                tabCollectionItems = value;
                Invalidate();
            }
        }

        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                int oldIndex;

                // The assignment happens inside the comparison: selectedIndex takes the new value
                // first, and if it equals the old one nothing is repainted or raised. Any integer
                // is stored; SelectedTab is what turns an out-of-range index into null.
                if ((oldIndex = selectedIndex) == (selectedIndex = value))
                {
                    return;
                }
                Invalidate();

                // Handlers run after Invalidate has queued the repaint, and they receive both the
                // previous and the new index.
                if (null != OnSelectedIndexChanged)
                {
                    OnSelectedIndexChanged(this, new SelecteEventArgs(oldIndex, value));
                }
            }
        }

        public ZenrarenTab SelectedTab
        {
            get
            {
                // An index below 0 or at or past Count, as after tabs are removed, gives no tab.
                if (selectedIndex > -1 && selectedIndex < tabCollectionItems.Count)
                {
                    return tabCollectionItems[selectedIndex];
                }
                return null;
            }
        }

        public int PageCapcity
        {
            get
            {
                int result;
                // Width minus both button strips, divided by the tab width and rounded down, with
                // 1 as the floor even when the control is narrower than its two buttons; e.g.
                // Width 400, buttons 40, tabs 80 gives (400 - 80) / 80 = 4 tabs per page.
                if ((result = (Width - 2 * turnPageBtnWidth) / itemWidth) < 1)//page capacity >=1, 页容量:一页能装下多少个选项卡
                {
                    return 1;
                }
                return result;
            }
        }

        public int PagesCount
        {
            get
            {
                // Ceiling of Count / PageCapcity: 9 tabs at 4 per page give 2 + 1 = 3 pages, while
                // 8 tabs give exactly 2. An empty Items gives 0 pages.
                return Items.Count / PageCapcity + (Items.Count % PageCapcity == 0 ? 0 : 1);
            }
        }

        public event SelectedIndexChanged OnSelectedIndexChanged;

        /// <summary>
        /// Index into Items of the highlighted tab; it starts at 0 even before any tab exists.
        /// </summary>
        private int selectedIndex;
        private int itemWidth = 80;//セグメント幅
        private int turnPageBtnWidth = 40;//移動ボタンの幅
        private int distance = 4;//縦距離
        private bool hasBorder = true;//是否有边框
        private bool hasLeftBorder = true;
        private bool hasTopBorder = true;
        private bool hasRightBorder = true;
        private bool hasBottomBorder = true;

        private ZenrarenTabCollection tabCollectionItems = new ZenrarenTabCollection();
        private Color borderColor = Control.DefaultBackColor;
        private Color tabBackColor = Control.DefaultBackColor;
        private Color tabBorderColor = Control.DefaultBackColor;
        private Font tabFont = Control.DefaultFont;
        private Color tabForeColor = Control.DefaultForeColor;
        private Font selectedTabFont = Control.DefaultFont;
        private Color selectedTabForeColor = Control.DefaultForeColor;
        private Color selectedTabColor = Control.DefaultBackColor;
        private Color selectedBorderColor = Control.DefaultBackColor;
        private Color turnPageBtnHaveColor = Control.DefaultBackColor;

        #endregion

        #region Construction

        public ZenrarenHTabContainer()
        {
            // UserPaint and AllPaintingInWmPaint together route all drawing, background included,
            // through OnPaint.
            SetStyle(ControlStyles.OptimizedDoubleBuffer //双缓冲，重绘控件时先在缓冲区中绘图，完成之后再转到线程中以减少闪烁
                | ControlStyles.AllPaintingInWmPaint //控件忽略 WM_ERASEBKGND 消息以减少闪烁、涂抹
                | ControlStyles.ResizeRedraw //调整控件大小时绘制
                | ControlStyles.SupportsTransparentBackColor //控件支持 alpha 组件小于 255 的背景色
                | ControlStyles.UserPaint, //控件自身绘制，而不是通过 Windows 消息处理
                true);
        }

        #endregion Construction

        #region Override methods

        protected override void OnPaint(PaintEventArgs pevent)
        {
            //背景色
            OnPaintBackground(pevent);
            // Covers the whole client area with tabBackColor, so every tab slot that isn't
            // selected shows this color.
            using (var brush = new SolidBrush(tabBackColor))
            {
                pevent.Graphics.FillRectangle(brush, ClientRectangle);
            }

            // Arrows and separators are drawn before the tabs, so the tabs' own fills and lines
            // sit on top wherever they overlap.
            drawTriangle(pevent.Graphics);


            {
                // Exclusive end of the current page, clipped to Count: with 9 tabs, 4 per page and
                // page 2, only tab 8 is drawn, so the last page may be partly empty.
                int end = Items.Count < (currentPageIndex + 1) * PageCapcity ?
                    Items.Count : (currentPageIndex + 1) * PageCapcity;
                for (int i = currentPageIndex * PageCapcity; i < end; i++)
                {
                    drawItem(pevent.Graphics, i);
                }
            }


            // The border is drawn last so it lies on top of everything else.
            if (HasBorder)
            {
                ControlPaint.DrawBorder(pevent.Graphics, ClientRectangle,
                    BorderColor, hasLeftBorder ? 1 : 0,//左
                    ButtonBorderStyle.Solid,
                    BorderColor, hasTopBorder ? 1 : 0,//上
                    ButtonBorderStyle.Solid,
                    BorderColor, hasRightBorder ? 1 : 0,//右
                    ButtonBorderStyle.Solid,
                    BorderColor, hasBottomBorder ? 1 : 0,//下
                    ButtonBorderStyle.Solid);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The left strip below turnPageBtnWidth pages back, and the right strip past Width
                // - turnPageBtnWidth pages forward; clicks between them are treated as tab hits.
                if (e.Location.X < turnPageBtnWidth)
                {
                    upPage();
                }
                else if (e.X > Width - turnPageBtnWidth)
                {
                    downPage();
                }
                else if (e.Location.X > Margin.Left)
                {
                    int itemIndex;
                    // The slot is the offset past the left strip divided by the tab width, shifted
                    // by the page start. E.g. buttons 40, tabs 80, 4 per page, page 1, X = 210:
                    // (210 - 40) / 80 = 2, plus 4 gives tab 6. The index must exist in Items and
                    // stay on the current page, which rejects clicks in the empty area after the
                    // last tab.
                    if ((itemIndex = (e.Location.X - turnPageBtnWidth) / itemWidth + currentPageIndex * PageCapcity) > -1 &&
                        itemIndex < tabCollectionItems.Count &&
                        itemIndex < (currentPageIndex + 1) * PageCapcity)
                    {
                        SelectedIndex = itemIndex;
                    }
                }
            }

            // The base call comes after the selection change, so MouseClick subscribers already
            // see the new SelectedIndex.
            base.OnMouseClick(e);
        }

        #endregion

        #region Private mthods

        /// <summary>
        /// 画item
        /// </summary>
        private void drawItem(Graphics graphics, int currentItemIndex)
        {
            //defensive programming
            if (currentItemIndex <= -1)
            {
                return;
            }

            // The tab's rectangle spans the full height at its slot within the page times
            // ItemWidth, offset by the left strip; tab 6 at 4 per page with buttons 40 sits in
            // slot 2, at x = 200.
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            //计算item位置尺寸
            Rectangle rectangle = new Rectangle(ItemWidth * (currentItemIndex % PageCapcity) + turnPageBtnWidth, 0,
                ItemWidth, Height);

            //画item
            if (currentItemIndex == selectedIndex)
            {
                //计算item的label的尺寸
                SizeF labelWidth = graphics.MeasureString(Items[currentItemIndex].Text, SelectedTabFont);

                //画item背景
                using (var brush = new SolidBrush(selectedTabForeColor))
                {
                    // The selected tab gets a full fill in selectedTabColor, then a 2-pixel strip
                    // across its top that is filled and outlined in selectedTabForeColor, the same
                    // color as its text.
                    using (var brush2 = new SolidBrush(selectedTabColor))
                    {
                        graphics.FillRectangle(brush2, rectangle);
                    }

                    //绘制item的label上方的颜色
                    Rectangle rectangle2 = new Rectangle(rectangle.X, 0, rectangle.Width, 2);
                    graphics.FillRectangle(brush, rectangle2);

                    //边框
                    using (var pen = new Pen(selectedTabForeColor))
                    {
                        graphics.DrawRectangle(pen, rectangle2);
                    }
                }

                //绘制「被选中的item的标签」
                TextRenderer.DrawText(graphics, Items[currentItemIndex].Text, selectedTabFont, rectangle,
                    selectedTabForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
                    | TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
                    | TextFormatFlags.WordBreak | TextFormatFlags.NoPadding);
            }
            else
            {
                //绘制「未被选中的item的标签」
                TextRenderer.DrawText(graphics, Items[currentItemIndex].Text, tabFont, rectangle,
                    tabForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
                    | TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter
                    | TextFormatFlags.WordBreak | TextFormatFlags.NoPadding);
            }

            //绘制 item 的左侧边框
            using (var pen2 = new Pen(TabBorderColor))
            {
                // Edge lines are drawn for each tab after its text, so neighbouring tabs share an
                // edge, and the first tab's left line lies on drawTriangle's left separator.
                graphics.DrawLine(pen2, rectangle.Location, new Point(rectangle.X, rectangle.Y + rectangle.Height));
            }

            //绘制 item 的右侧边框
            using (var pen2 = new Pen(TabBorderColor))
            {
                graphics.DrawLine(pen2, new Point(rectangle.X + rectangle.Width, 0),
                    new Point(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height));
            }

        }

        /// <summary>
        /// 绘制箭头
        /// </summary>
        private void drawTriangle(Graphics graphics)
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Both arrows are first filled with this fixed color; the block at the end paints an
            // arrow again when paging that way is possible.
            using (var brush = new SolidBrush(Color.FromArgb(92, 117, 157)))
            {
                //左侧按扭三角形坐标
                Point point1 = new Point((turnPageBtnWidth - 16) / 2, (Height - 16) / 2 + 10);
                // The left arrow points left: point1 is the tip, and the other two points sit 10
                // px to its right and 8 px above and below it. E.g. buttons 40 and Height 30 give
                // tip (12, 17) and base points (22, 9) and (22, 25).
                Point point2 = new Point(point1.X + 10, point1.Y - 8);
                Point point3 = new Point(point1.X + 10, point1.Y + 8);

                using (var p = new Pen(tabBorderColor))
                {
                    //左层分割线
                    graphics.DrawLine(p, new Point(turnPageBtnWidth, 0), new Point(turnPageBtnWidth, Height));

                    //右层分割线
                    graphics.DrawLine(p, new Point(Width - turnPageBtnWidth, 0), new Point(Width - turnPageBtnWidth, Height));
                }


                //右则三角坐标
                Point point4 = new Point(Width - (turnPageBtnWidth - 16) / 2, (Height - 16) / 2 + 10);
                // Mirror of the left arrow, measured from the right edge, so its tip points right.
                Point point5 = new Point(point4.X - 10, point4.Y - 8);
                Point point6 = new Point(point4.X - 10, point4.Y + 8);

                //画左侧移动按钮
                graphics.FillPolygon(brush, new Point[] { point1, point2, point3 });
                //画右侧移动按钮
                graphics.FillPolygon(brush, new Point[] { point4, point5, point6 });

                // With one page or none, both arrows keep the fixed fill.
                if (PagesCount > 1)
                {
                    using (var turnPageBtnHaveBrush = new SolidBrush(turnPageBtnHaveColor))
                    {
                        //如果不是首页，画左侧移动按钮中色填充
                        if (currentPageIndex > 0)
                        {
                            graphics.FillPolygon(turnPageBtnHaveBrush, new Point[] { point1, point2, point3 });
                        }

                        //如果不是最后页，画右侧移动按钮中色填充
                        if (currentPageIndex + 1 != PagesCount)
                        {
                            graphics.FillPolygon(turnPageBtnHaveBrush, new Point[] { point4, point5, point6 });
                        }

                    }
                }
            }
        }

        private void downPage()
        {
            // The upper bound is the last page; with no tabs, PagesCount - 1 is -1, so the page
            // never moves.
            if (currentPageIndex < PagesCount - 1)
            {
                currentPageIndex++;
                Invalidate();
            }
        }

        private void upPage()
        {
            // Stops at page 0, so clicking the left strip on the first page does nothing.
            if (currentPageIndex > 0)
            {
                currentPageIndex--;
                Invalidate();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // PageCapcity depends on Width, so the old page may no longer exist; resetting to the
            // first page keeps the painted and clickable range valid. The repaint itself comes
            // from the ResizeRedraw style set in the constructor.
            currentPageIndex = 0;
        }

        #endregion


        /// <summary>
        /// Zero-based page being shown; only upPage, downPage and OnSizeChanged change it, and both
        /// painting and hit-testing read it.
        /// </summary>
        private int currentPageIndex;

        #region Public methods

        public void EndEdit()
        {
            // Within this class only property setters and page turns call Invalidate, so callers
            // use this to repaint after changing tabs held in Items.
            Invalidate();
        }

        #endregion
    }

}
