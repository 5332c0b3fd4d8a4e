/*
 * Paints a paged grid of fixed-size tiles from an item collection as a WinForms user control; each
 * tile shows a header, optional top and bottom captions, an optional corner triangle and, when
 * selected, a ring around it. calMatrixOfPage turns the control size, ItemSize, Margin,
 * BottomHeight and BottomBlank into columns and rows per page, and everything that pages,
 * hit-tests or paints reads that grid through PageCapcity. OnPaint draws only the slice of Items
 * that belongs to PageIndex, then a page indicator when there is more than one page, then the
 * outer border. A mouse press records a point; the release maps both points to grid cells and then
 * either selects the tile and raises one click-style event or tests drag gestures and the
 * page-arrow zones. Selection changes, ReDrawItem, RefreshItem and the Animate timer draw single
 * tiles at once through CreateGraphics rather than waiting for a paint.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System;
using ElteRex.CommonClass;

namespace ElteRex.List.ListView
{
    /// <summary>
    /// All layout and paint state lives in fields of this control. hCount and vCount are written
    /// only by calMatrixOfPage and start at 1, so PageCapcity is at least 1 and the many divisions
    /// and remainders by it cannot divide by zero.
    /// </summary>
    public class ZenrarenGridListViewExBottomForTimingTable : UserControl
    {
        #region Evetn
        /// <summary>
        /// Each event in this region stores its handlers in a private delegate field through
        /// Delegate.Combine and Delegate.Remove. The raising code reads the field directly and
        /// checks it for null, so a field whose handlers have all been removed is null and its
        /// event is skipped.
        /// </summary>
        private ListviewItemSelected listviewItemSelected_Event;
        public event ListviewItemSelected OnListviewItemSelected
        {
            add
            {
                listviewItemSelected_Event = (ListviewItemSelected)Delegate.Combine(listviewItemSelected_Event, value);
            }
            remove
            {
                listviewItemSelected_Event = (ListviewItemSelected)Delegate.Remove(listviewItemSelected_Event, value);
            }
        }

        private ListviewItemDoubleClick listviewItemDoubleClick_Event;
        public event ListviewItemDoubleClick OnListviewItemDoubleClick
        {
            add
            {
                listviewItemDoubleClick_Event = (ListviewItemDoubleClick)Delegate.Combine(listviewItemDoubleClick_Event, value);
            }
            remove
            {
                listviewItemDoubleClick_Event = (ListviewItemDoubleClick)Delegate.Remove(listviewItemDoubleClick_Event, value);
            }
        }

        private ListviewItemClick listviewItemClick_Event;
        /// <summary>
        /// Raised on a tap (press and release in the same tile) when no OnArrowClick handler is
        /// attached. While a handler is attached here, the two slide events below are never raised,
        /// because the mouse-up code tries them only in the else branch.
        /// </summary>
        public event ListviewItemClick OnListviewItemClick
        {
            add
            {
                listviewItemClick_Event = (ListviewItemClick)Delegate.Combine(listviewItemClick_Event, value);
            }
            remove
            {
                listviewItemClick_Event = (ListviewItemClick)Delegate.Remove(listviewItemClick_Event, value);
            }
        }

        ListviewItemHSlide listviewItemHSlide_Event;
        /// <summary>
        /// Raised only when press and release fall in the same grid cell and the horizontal drag is
        /// long enough for isHSlide; a click handler takes precedence over it.
        /// </summary>
        public event ListviewItemHSlide OnListviewItemHSlide
        {
            add
            {
                listviewItemHSlide_Event = (ListviewItemHSlide)Delegate.Combine(listviewItemHSlide_Event, value);
            }
            remove
            {
                listviewItemHSlide_Event = (ListviewItemHSlide)Delegate.Remove(listviewItemHSlide_Event, value);
            }
        }

        private ListviewItemVSlide listviewItemVSlide_Event;
        /// <summary>
        /// Tried only after the horizontal slide test fails, and under the same same-cell and
        /// no-click-handler conditions; it needs an almost vertical drag as tested by isVSlide.
        /// </summary>
        public event ListviewItemVSlide OnListviewItemVSlide
        {
            add
            {
                listviewItemVSlide_Event = (ListviewItemVSlide)Delegate.Combine(listviewItemVSlide_Event, value);
            }
            remove
            {
                listviewItemVSlide_Event = (ListviewItemVSlide)Delegate.Remove(listviewItemVSlide_Event, value);
            }
        }

        private ListviewDownSlide listviewDownSlide_Event;
        /// <summary>
        /// Raised only when the release falls outside the pressed tile, or the press was not on a
        /// tile, and the pointer moved down more than twice the tile height (isDownSlide).
        /// </summary>
        public event ListviewDownSlide OnListviewDownMove
        {
            add
            {
                listviewDownSlide_Event = (ListviewDownSlide)Delegate.Combine(listviewDownSlide_Event, value);
            }
            remove
            {
                listviewDownSlide_Event = (ListviewDownSlide)Delegate.Remove(listviewDownSlide_Event, value);
            }
        }

        private ListviewForwardSlide listviewForwardSlide_Event;
        /// <summary>
        /// Raised for a leftward drag longer than twice the tile width that did not count as a tap;
        /// it is tested after the down-slide event and before the backward one.
        /// </summary>
        public event ListviewForwardSlide OnListviewForwardMove
        {
            add
            {
                listviewForwardSlide_Event = (ListviewForwardSlide)Delegate.Combine(listviewForwardSlide_Event, value);
            }
            remove
            {
                listviewForwardSlide_Event = (ListviewForwardSlide)Delegate.Remove(listviewForwardSlide_Event, value);
            }
        }

        private ListviewBackwardSlide listviewBackwardSlide_Event;
        /// <summary>
        /// Mirror of the forward event: a rightward drag longer than twice the tile width, tested
        /// only when neither the down nor the forward gesture matched.
        /// </summary>
        public event ListviewBackwardSlide OnListviewBackwordMove
        {
            add
            {
                listviewBackwardSlide_Event = (ListviewBackwardSlide)Delegate.Combine(listviewBackwardSlide_Event, value);
            }
            remove
            {
                listviewBackwardSlide_Event = (ListviewBackwardSlide)Delegate.Remove(listviewBackwardSlide_Event, value);
            }
        }

        private ListviewItemArrowClick listviewItemArrowClick_Event;
        /// <summary>
        /// Once a handler is attached, a tap on a tile fires this event only inside a corner hit
        /// zone, and the plain click and slide events are no longer considered for taps.
        /// </summary>
        public event ListviewItemArrowClick OnArrowClick
        {
            add
            {
                listviewItemArrowClick_Event = (ListviewItemArrowClick)Delegate.Combine(listviewItemArrowClick_Event, value);
            }
            remove
            {
                listviewItemArrowClick_Event = (ListviewItemArrowClick)Delegate.Remove(listviewItemArrowClick_Event, value);
            }
        }

        /// <summary>
        /// Raised once per painted tile before the built-in header text is drawn; a handler that
        /// sets Handled to true replaces that text with its own drawing on the supplied Graphics.
        /// </summary>
        [Description("绘制按钮主标题时引发事件")]
        public event EventHandler<ZenrarenGridListViewExDrawEventArgs> OnDrawHeader;

        /// <summary>
        /// Receives the same args object as OnDrawHeader, with Handled reset to false first;
        /// setting Handled suppresses both the top captions and the bottom captions, separator line
        /// included.
        /// </summary>
        [Description("绘制按钮底部标题时引发事件")]
        public event EventHandler<ZenrarenGridListViewExDrawEventArgs> OnDrawSubHeader;

        /// <summary>
        /// Raised before the selection ring is drawn, but only when the index is inside Items;
        /// setting Handled skips DrawBorderShadow for that tile.
        /// </summary>
        [Description("绘制选中边框时引发该事件")]
        public event EventHandler<ZenrarenGridListViewExDrawEventArgs> OnDrawSelectedBorder;
        #endregion Event

        #region 属性
        /// <summary>
        /// Tile size in pixels, 60 by 30 by default. The setter recomputes the grid so PageCapcity
        /// matches the new size before the repaint, but unlike OnSizeChanged it leaves pageIndex
        /// unchanged.
        /// </summary>
        private Size itemSize = new Size(60, 30);
        public Size ItemSize
        {
            get
            {
                return itemSize;
            }
            set
            {
                itemSize = value;
                calMatrixOfPage();
                this.Invalidate();
            }
        }
        /// <summary>
        /// Backing collection for Items; it starts empty and is swapped whole by the setter.
        /// </summary>
        private ZenrarenGridListViewItemCollection zenrarenGridListViewItemCollection = new ZenrarenGridListViewItemCollection();
        public ZenrarenGridListViewItemCollection Items
        {
            get
            {
                // In the designer, every read of Items adds 30 sample tiles if the list is empty
                // and forces the selection to index 1, so the designer preview shows a populated
                // grid with one selected tile.
                if (this.DesignMode)
                {
                    fillSampleItems();
                }
                return zenrarenGridListViewItemCollection;
            }
            set
            {
                zenrarenGridListViewItemCollection = value;
                // canInvalidate is false until EndEdit runs, so assigning a new collection
                // repaints only after EndEdit has been called at least once and no BeginEdit has
                // followed it.
                if (canInvalidate)
                {
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Backs SelectedShoadowWidth, the number of pixels the selection ring extends beyond the
        /// tile on each side; the default of 0 gives almost no visible ring.
        /// </summary>
        int selectedShoadowWidth;
        /// <summary>
        /// Absolute index into Items across all pages; -1 means nothing is selected.
        /// </summary>
        private int selectedIndex = -1;
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                // Stores the value with no range check and no repaint; SetSelectedIndexFunction
                // repaints the old and new tiles itself after assigning through this setter.
                selectedIndex = value;
            }
        }

        public ZenrarenGridListViewItem SelectedItem
        {
            get
            {
                // Returns null both for -1 and for an index left past the end after Items shrank.
                if (selectedIndex > -1 && selectedIndex < Items.Count)
                {
                    return Items[selectedIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// Maps an item's Status to a background Color. drawItem casts the value to Color, so every
        /// value stored here has to be a Color.
        /// </summary>
        private Hashtable stateColorTable = new Hashtable();
        public Hashtable StateColorTable
        {
            get
            {
                return stateColorTable;
            }
            set
            {
                stateColorTable = value;
            }
        }

        /// <summary>
        /// Columns per page, never below 1.
        /// </summary>
        private int hCount = 1;
        public int HCount
        {
            get
            {
                return hCount;
            }
        }

        /// <summary>
        /// Rows per page, never below 1; rows are counted only in the height left after
        /// BottomHeight and BottomBlank.
        /// </summary>
        private int vCount = 1;
        public int VCount
        {
            get
            {
                return vCount;
            }
        }

        public int PageCapcity
        {
            get
            {
                return vCount * hCount;
            }
        }

        /// <summary>
        /// Rounds up: 25 items at a capacity of 12 give 25 / 12 = 2 with a remainder of 1, so 3
        /// pages. An empty list gives 0 pages.
        /// </summary>
        public int PageCount
        {
            get
            {
                int pageCount = Items.Count / PageCapcity;
                if (Items.Count % PageCapcity != 0)
                {
                    pageCount++;
                }
                return pageCount;
            }
        }

        /// <summary>
        /// Zero-based page number. The setter neither clamps nor repaints; NextPage and PrePage
        /// clamp and invalidate, and OnSizeChanged resets it to 0.
        /// </summary>
        private int pageIndex;
        public int PageIndex
        {
            get
            {
                return pageIndex;
            }
            set
            {
                pageIndex = value;
            }
        }

        #region Border
        private bool hasLeftBorder = true;
        public bool HasLeftBorder
        {
            get
            {
                return hasLeftBorder;
            }
            set
            {
                hasLeftBorder = value;
                // Each edge setter invalidates only the 1-pixel strip along its own edge, which is
                // where ControlPaint.DrawBorder in OnPaint draws that side.
                this.Invalidate(new Rectangle(0, 0, 1, this.Height));
            }
        }

        private bool hasTopBorder = true;
        public bool HasTopBorder
        {
            get
            {
                return hasTopBorder;
            }
            set
            {
                hasTopBorder = value;
                this.Invalidate(new Rectangle(0, 0, this.Width, 1));
            }
        }

        private bool hasRightBorder = true;
        public bool HasRightBorder
        {
            get
            {
                return hasRightBorder;
            }
            set
            {
                hasRightBorder = value;
                this.Invalidate(new Rectangle(this.Width - 1, 0, 1, this.Height));
            }
        }

        private bool hasBottomBorder = true;
        public bool HasBottomBorder
        {
            get
            {
                return hasBottomBorder;
            }
            set
            {
                hasBottomBorder = value;
                this.Invalidate(new Rectangle(0, this.Height - 1, this.Width, 1));
            }
        }

        private Color borderColor = Color.FromArgb(218, 218, 218);
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                // Only the strips of edges that are switched on are invalidated, since a disabled
                // edge is drawn with width 0 and shows no colour.
                borderColor = value;

                if (hasLeftBorder)
                {
                    this.Invalidate(new Rectangle(0, 0, 1, this.Height));
                }
                if (hasTopBorder)
                {
                    this.Invalidate(new Rectangle(0, 0, this.Width, 1));
                }
                if (hasRightBorder)
                {
                    this.Invalidate(new Rectangle(this.Width - 1, 0, 1, this.Height));
                }
                if (hasBottomBorder)
                {
                    this.Invalidate(new Rectangle(0, this.Height - 1, this.Width, 1));
                }
            }
        }
        #endregion border

        /// <summary>
        /// Outline colour of each tile; drawItem applies ItemBorderAlpha to it as the alpha
        /// channel, replacing the alpha it already had.
        /// </summary>
        private Color itemBorderColor = Color.FromArgb(135, 135, 135);
        public Color ItemBorderColor
        {
            get
            {
                return itemBorderColor;
            }
            set
            {
                itemBorderColor = value;
                this.Invalidate();
            }
        }

        private Color itemBackColor = Color.White;
        /// <summary>
        /// 每个Item项目的背景色
        /// </summary>
        public Color ItemBackColor
        {
            get
            {
                return itemBackColor;
            }
            set
            {
                itemBackColor = value;
                this.Invalidate();
            }
        }

        private Color selectedItemBackColor = Color.White;
        /// <summary>
        /// 选中Item项目后的背景色
        /// </summary>
        public Color SelectedItemBackColor
        {
            get
            {
                return selectedItemBackColor;
            }
            set
            {
                selectedItemBackColor = value;
            }
        }


        private Color selectedHeaderColor = Color.Black;
        /// <summary>
        /// Used by drawHeaderText in place of ItemHeaderForeColor, but only for the tile at
        /// SelectedIndex; tiles marked through MulSelectedItem keep the normal header colour.
        /// </summary>
        [Description("当前选中时标题文字的颜色")]
        public Color SelectedHeaderColor
        {
            get
            {
                return selectedHeaderColor;
            }
            set
            {
                selectedHeaderColor = value;
                this.Invalidate();
            }
        }

        private Color selectedSub1HeaderColor = Color.Black;
        /// <summary>
        /// Replaces ItemSub1HeaderForeColor for the bottom caption of the tile at SelectedIndex
        /// only.
        /// </summary>
        [Description("当前选中时描述1文字的颜色")]
        public Color SelectedSub1HeaderColor
        {
            get
            {
                return selectedSub1HeaderColor;
            }
            set
            {
                selectedSub1HeaderColor = value;
                this.Invalidate();
            }
        }

        private Color selectedSub2HeaderColor = Color.Black;
        [Description("当前选中时描述2文字的颜色")]
        public Color SelectedSub2HeaderColor
        {
            get
            {
                return selectedSub2HeaderColor;
            }
            set
            {
                selectedSub2HeaderColor = value;
                this.Invalidate();
            }
        }

        private Color selectedSub1TopHeaderColor = Color.Black;
        /// <summary>
        /// Replaces ItemSub1TopHeaderForeColor for the top caption of the tile at SelectedIndex
        /// only.
        /// </summary>
        [Description("当前选中时顶部描述1文字的颜色")]
        public Color SelectedSub1TopHeaderColor
        {
            get
            {
                return selectedSub1TopHeaderColor;
            }
            set
            {
                selectedSub1TopHeaderColor = value;
                this.Invalidate();
            }
        }

        private Color selectedSub2TopHeaderColor = Color.Black;
        [Description("当前选中时顶部描述2文字的颜色")]
        public Color SelectedSub2TopHeaderColor
        {
            get
            {
                return selectedSub2TopHeaderColor;
            }
            set
            {
                selectedSub2TopHeaderColor = value;
                this.Invalidate();
            }
        }

        private Color itemHeaderForeColor = SystemColors.ControlText;
        /// <summary>
        /// 每个Item项目的字体颜色
        /// </summary>
        [Description("中间文字的字体颜色")]
        public Color ItemHeaderForeColor
        {
            get
            {
                return itemHeaderForeColor;
            }
            set
            {
                itemHeaderForeColor = value;
                this.Invalidate();
            }
        }

        private Font itemHeaderFont = Control.DefaultFont;
        /// <summary>
        /// 每个Item项目的字体
        /// </summary>
        [Description("中间文字的字体")]
        public Font ItemHeaderFont
        {
            get
            {
                return itemHeaderFont;
            }
            set
            {
                itemHeaderFont = value;
                this.Invalidate();
            }
        }


        private Color itemSub1HeaderForeColor = Color.FromArgb(102, 102, 102);
        /// <summary>
        /// 每个Item项目的第一个字标题的字体颜色
        /// </summary>
        [Description("底部描述1文字的字体颜色")]
        public Color ItemSub1HeaderForeColor
        {
            get
            {
                return itemSub1HeaderForeColor;
            }
            set
            {
                itemSub1HeaderForeColor = value;
                this.Invalidate();
            }
        }

        private Font itemSub1HeaderFont = Control.DefaultFont;
        /// <summary>
        /// 每个Item项目的第一个字标题的字体
        /// </summary>
        [Description("底部描述1文字的字体")]
        public Font ItemSub1HeaderFont
        {
            get
            {
                return itemSub1HeaderFont;
            }
            set
            {
                itemSub1HeaderFont = value;
                this.Invalidate();
            }
        }

        private Color itemSub2HeaderForeColor = Color.FromArgb(102, 102, 102);
        /// <summary>
        /// 每个Item项目的第二个字标题的字体颜色
        /// </summary>
        [Description("底部描述2文字的字体颜色")]
        public Color ItemSub2HeaderForeColor
        {
            get
            {
                return itemSub2HeaderForeColor;
            }
            set
            {
                itemSub2HeaderForeColor = value;
                this.Invalidate();
            }
        }

        private Font itemSub2HeaderFont = Control.DefaultFont;
        /// <summary>
        /// 每个Item项目的第二个字标题的字体
        /// </summary>
        [Description("底部描述2文字的字体")]
        public Font ItemSub2HeaderFont
        {
            get
            {
                return itemSub2HeaderFont;
            }
            set
            {
                itemSub2HeaderFont = value;
                this.Invalidate();
            }
        }


        private Color itemSub1TopHeaderForeColor = Color.FromArgb(102, 102, 102);
        /// <summary>
        /// 每个Item项目顶部第一个字标题的字体颜色
        /// </summary>
        [Description("顶部描述1文字的字体颜色")]
        public Color ItemSub1TopHeaderForeColor
        {
            get
            {
                return itemSub1TopHeaderForeColor;
            }
            set
            {
                itemSub1TopHeaderForeColor = value;
                this.Invalidate();
            }
        }

        private Font itemSub1TopHeaderFont = Control.DefaultFont;
        /// <summary>
        /// 每个Item项目的顶部第一个字标题的字体
        /// </summary>
        [Description("顶部描述1文字的字体")]
        public Font ItemSub1TopHeaderFont
        {
            get
            {
                return itemSub1TopHeaderFont;
            }
            set
            {
                itemSub1TopHeaderFont = value;
                this.Invalidate();
            }
        }

        private Color itemSub2TopHeaderForeColor = Color.FromArgb(102, 102, 102);
        /// <summary>
        /// 每个Item项目顶部第二个字标题的字体颜色
        /// </summary>
        [Description("顶部描述2文字的字体颜色")]
        public Color ItemSub2TopHeaderForeColor
        {
            get
            {
                return itemSub2TopHeaderForeColor;
            }
            set
            {
                itemSub2TopHeaderForeColor = value;
                this.Invalidate();
            }
        }

        private Font itemSub2TopHeaderFont = Control.DefaultFont;
        /// <summary>
        /// 每个Item项目的顶部第二个字标题的字体
        /// </summary>
        [Description("顶部描述2文字的字体")]
        public Font ItemSub2TopHeaderFont
        {
            get
            {
                return itemSub2TopHeaderFont;
            }
            set
            {
                itemSub2TopHeaderFont = value;
                this.Invalidate();
            }
        }

        private Color itemSub1TopHeaderBackgroundColor = Color.Transparent;
        [Description("顶部描述1文字的背景颜色")]
        public Color ItemSub1TopHeaderBackgroundColor
        {
            get
            {
                return itemSub1TopHeaderBackgroundColor;
            }
            set
            {
                itemSub1TopHeaderBackgroundColor = value;
                this.Invalidate();
            }
        }

        private Color itemSub2TopHeaderBackgroundColor = Color.Transparent;
        [Description("顶部描述2文字的背景颜色")]
        public Color ItemSub2TopHeaderBackgroundColor
        {
            get
            {
                return itemSub2TopHeaderBackgroundColor;
            }
            set
            {
                itemSub2TopHeaderBackgroundColor = value;
                this.Invalidate();
            }
        }

        private Color selectedSub1TopHeaderBackgroundColor = Color.Transparent;
        [Description("顶部描述1文字的选中后背景颜色")]
        public Color SelectedSub1TopHeaderBackgroundColor
        {
            get
            {
                return selectedSub1TopHeaderBackgroundColor;
            }
            set
            {
                selectedSub1TopHeaderBackgroundColor = value;
                this.Invalidate();
            }
        }

        private Color selectedSub2TopHeaderBackgroundColor = Color.Transparent;
        [Description("顶部描述2文字的选中后背景颜色")]
        public Color SelectedSub2TopHeaderBackgroundColor
        {
            get
            {
                return selectedSub2TopHeaderBackgroundColor;
            }
            set
            {
                selectedSub2TopHeaderBackgroundColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 选中的边框阴影宽度
        /// </summary>
        [DefaultValue(0)]
        public int SelectedShoadowWidth
        {
            // Setting the width does not repaint; the new ring width appears the next time the
            // selected tile is drawn.
            get => selectedShoadowWidth;
            set => selectedShoadowWidth = value;
        }

        private Color selectedShadowBorderColor = Color.Red;
        public Color SelectedShadowBorderColor
        {
            get
            {
                return selectedShadowBorderColor;
            }
            set
            {
                selectedShadowBorderColor = value;
                // Redraws only the selected tile's cell; getItemRectangle reduces the absolute
                // index to its place on the page.
                if (selectedIndex != -1)
                {
                    this.Invalidate(getItemRectangle(selectedIndex));
                }
            }
        }

        private Color selectedShadowColor = Color.FromArgb(238, 238, 238);
        public Color SelectedShadowColor
        {
            get
            {
                return selectedShadowColor;
            }
            set
            {
                selectedShadowColor = value;
                this.Invalidate();
                if (selectedIndex != -1)
                {
                    this.Invalidate(getItemRectangle(selectedIndex));
                }
            }
        }

        /// <summary>
        /// Backs Alpha; the setter repaints the selected tile at once, and drawItem returns without
        /// drawing when SelectedIndex is -1.
        /// </summary>
        private int alpha = 125;
        /// <summary>
        /// 选中的边框阴影透明度，值(0.180)区间
        /// </summary>
        [DefaultValue(125)]
        public int Alpha
        {
            get
            {
                return alpha;
            }
            set
            {
                alpha = value;
                drawItem(SelectedIndex, true);
            }
        }

        /// <summary>
        /// Used at paint time as the alpha of the tile outline, with 75 as the default; the setter
        /// does not repaint.
        /// </summary>
        private int itemBorderAlpha = 75;
        /// <summary>
        /// Item边框的(0,180)区间
        /// </summary>
        [DefaultValue(75)]
        public int ItemBorderAlpha
        {
            get
            {
                return itemBorderAlpha;
            }
            set
            {
                itemBorderAlpha = value;
            }
        }

        /// <summary>
        /// The two arrow images are drawn on either side of the page label, and their sizes also
        /// define the click zones for turning pages. The vertical placement of both arrows uses
        /// imagePrePage's height.
        /// </summary>
        private Image imageNextPage = Properties.Resources.下一页;
        private Image imagePrePage = Properties.Resources.上一页;
        /// <summary>
        /// Bottom gap in pixels. It is taken off the height available for rows, and the page
        /// indicator is drawn just above it.
        /// </summary>
        private int bottomBlank = 30;
        [DefaultValue(30)]
        public int BottomBlank
        {
            get
            {
                return bottomBlank;
            }
            set
            {
                bottomBlank = value;
                calMatrixOfPage();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Extra height reserved at the bottom, 0 by default. calMatrixOfPage subtracts it together
        /// with BottomBlank when counting rows, but the indicator position depends only on
        /// BottomBlank.
        /// </summary>
        private int bottomHeight;
        public int BottomHeight
        {
            get
            {
                return bottomHeight;
            }
            set
            {
                bottomHeight = value;
                calMatrixOfPage();
                this.Invalidate();
            }
        }

        /// <summary>
        /// When true, every tile gets the grey corner triangle from drawMorePolygon; the setter
        /// does not repaint.
        /// </summary>
        private bool hasMore;
        public bool HasMore
        {
            get
            {
                return hasMore;
            }
            set
            {
                hasMore = value;
            }
        }

        /// <summary>
        /// Adds a 1-pixel dashed grey line along the bottom edge of every tile.
        /// </summary>
        private bool hasDashBottomLine;
        public bool HasDashBottomLine
        {
            get
            {
                return hasDashBottomLine;
            }
            set
            {
                hasDashBottomLine = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Chooses between word-wrapped header text and single-line text cut with an ellipsis.
        /// </summary>
        private bool wordWrap;
        public bool WordWrap
        {
            get
            {
                return wordWrap;
            }
            set
            {
                wordWrap = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Together with HasSub2HeaderText, this chooses the bottom caption layout and how much
        /// tile height drawHeaderText leaves free for them.
        /// </summary>
        private bool hasSub1HeaderText = true;
        public bool HasSub1HeaderText
        {
            get
            {
                return hasSub1HeaderText;
            }
            set
            {
                hasSub1HeaderText = value;
                this.Invalidate();
            }
        }

        private bool hasSub2HeaderText = false;
        public bool HasSub2HeaderText
        {
            get
            {
                return hasSub2HeaderText;
            }
            set
            {
                hasSub2HeaderText = value;
                this.Invalidate();
            }
        }

        private bool hasSub1TopHeaderText = false;
        public bool HasSub1TopHeaderText
        {
            get
            {
                return hasSub1TopHeaderText;
            }
            set
            {
                hasSub1TopHeaderText = value;
                this.Invalidate();
            }
        }

        private bool hasSub2TopHeaderText = false;
        public bool HasSub2TopHeaderText
        {
            get
            {
                return hasSub2TopHeaderText;
            }
            set
            {
                hasSub2TopHeaderText = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Height reserved below the header for the bottom captions. The constructor seeds it, and
        /// drawHeaderText rewrites it tile by tile; because it is a shared field, a value set for
        /// one tile carries over to the next tile when only the first caption is enabled.
        /// </summary>
        private int subHeaderTextHeight;

        /// <summary>
        /// When true, each item's SelectedStatus decides its background (1 gives the selected
        /// colour), overriding both the state colour table and the single selection.
        /// </summary>
        private bool mulSelectedItem = false;

        public bool MulSelectedItem
        {
            get
            {
                return mulSelectedItem;
            }
            set
            {
                mulSelectedItem = value;
                this.Invalidate();
            }
        }

        #endregion 

        #region
        /// <summary>
        /// Drives the Animate text effect; it is created in the constructor and started only by
        /// Animate.
        /// </summary>
        private Timer timer;
        private Label animateLabel;

        /// <summary>
        /// InitializeComponent runs first, so the control's Font is already set when the animation
        /// label copies it.
        /// </summary>
        public ZenrarenGridListViewExBottomForTimingTable()
        {
            InitializeComponent();
            // The double-buffered full paints happen in OnPaint. Single-tile updates drawn through
            // CreateGraphics bypass this buffer and are overwritten by the next full paint.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Measures a one-character sample in both bottom caption fonts and keeps the taller
            // line height as the starting reserve. Both fonts are still Control.DefaultFont at
            // this point.
            int subHeader1Height = TextRenderer.MeasureText("菜", itemSub1HeaderFont).Height;
            int subHeader2Height = TextRenderer.MeasureText("菜", itemSub2HeaderFont).Height;
            subHeaderTextHeight = subHeader1Height > subHeader2Height ? subHeader1Height : subHeader2Height;

            animateLabel = new Label();
            animateLabel.Text = "+1";
            animateLabel.Font = Font;
            animateLabel.AutoSize = true;
            animateLabel.ForeColor = Color.Red;
            animateLabel.BackColor = Color.Transparent;
            animateLabel.Visible = false;
            this.Controls.Add(animateLabel);
            timer = new Timer();
            // The timer drives the text animation every 10 ms. It is only started by Animate.
            timer.Interval = 10;
            timer.Tick += new EventHandler(timer_Tick);
        }

        /// <summary>
        /// Adds the 30 sample tiles only when the list is empty, but sets the selection to index 1
        /// on every call.
        /// </summary>
        private void fillSampleItems()
        {
            if (zenrarenGridListViewItemCollection.Count == 0)
            {
                for (int i = 0; i < 30; i++)
                {
                    zenrarenGridListViewItemCollection.Add(string.Format("项目{0}", i + 1), string.Format("描述1"), string.Format("描述2"), string.Format("描述3"), string.Format("描述4"));
                }
            }
            selectedIndex = 1;
        }
        #endregion

        #region Draw
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (Items != null)
            {
                // The paint slice runs from PageIndex * PageCapcity up to but not including the
                // smaller of Items.Count and the next page's start: with 30 items and a capacity
                // of 12, page 2 paints items 24 to 29.
                int endIndex = Items.Count < ((PageIndex + 1) * PageCapcity) ? Items.Count : ((PageIndex + 1) * PageCapcity);
                for (int i = PageIndex * PageCapcity; i < endIndex; i++)
                {
                    drawItem(pevent.Graphics, i, false);
                }
                // The page bar is redrawn only when the clip rectangle reaches into the bottom
                // band. With a height of 300, BottomHeight 0 and BottomBlank 30, the clip has to
                // extend below y = 270.
                if (pevent.ClipRectangle.Y + pevent.ClipRectangle.Height > this.Height - BottomHeight - BottomBlank)
                {
                    drawTurnPage(pevent.Graphics);
                }
            }

            // The outer border is drawn last so it lies above any tile that touches the control
            // edge; an edge with width 0 is not drawn.
            ControlPaint.DrawBorder(pevent.Graphics, this.ClientRectangle,
                            borderColor, hasLeftBorder ? 1 : 0, ButtonBorderStyle.Solid,
                            borderColor, hasTopBorder ? 1 : 0, ButtonBorderStyle.Solid,
                            borderColor, hasRightBorder ? 1 : 0, ButtonBorderStyle.Solid,
                            borderColor, hasBottomBorder ? 1 : 0, ButtonBorderStyle.Solid
                            );

        }

        /// <summary>
        /// Draws one tile immediately with a temporary Graphics, outside the paint cycle, and
        /// disposes that Graphics afterwards.
        /// </summary>
        private void drawItem(int itemIndex, bool calIntersected)
        {
            using (Graphics graphics = this.CreateGraphics())
            {
                drawItem(graphics, itemIndex, calIntersected);
            }
        }
        /// <summary>
        /// 重绘某一项
        /// </summary>
        /// <param name="itemIndex"></param>
        public void ReDrawItem(int itemIndex)
        {
            // Any index below Items.Count is drawn, in the cell given by its remainder modulo
            // PageCapcity.
            drawItem(itemIndex, true);
        }
        /// <summary>
        /// 绘制一个项目
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="itemIndex"></param>
        private void drawItem(Graphics graphics, int itemIndex, bool calIntersected)
        {
            // Indexes outside Items, including -1 for no selection, draw nothing.
            if (itemIndex > Items.Count - 1 || itemIndex < 0)
            {
                return;
            }
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Cell position comes from the index modulo the page capacity: with a capacity of 12
            // and 4 columns, index 17 becomes 5, which is column 1 of row 1.
            Rectangle rectangleItem = getItemRectangle(itemIndex % PageCapcity);

            // The selection ring is drawn before the tile, so the tile fill and outline lie over
            // the ring's inner edge.
            if (itemIndex == SelectedIndex)
            {
                drawSelectedItemShadowColor(graphics, rectangleItem, SelectedShadowColor, SelectedShadowBorderColor, itemIndex);
            }
            ZenrarenGridListViewItem item = Items[itemIndex];
            // Records on the item the rectangle where it was last drawn.
            item.itemRectangle = rectangleItem;
            Color bcolor = itemBackColor;
            // White counts as "no per-item colour". System.Drawing.Color equality also compares
            // how a colour was created, so a white built with FromArgb is not equal to Color.White
            // and is used as a real override.
            if (Color.White != item.ItemColor)
            {
                bcolor = item.ItemColor;
            }
            // A non-white per-item selected colour is used for this item only; the control-wide
            // SelectedItemBackColor stays in effect for the others.
            Color scolor = SelectedItemBackColor;
            if (Color.White != item.ItemSelectedColor)
            {
                scolor = item.ItemSelectedColor;
            }
            // Background priority: a state-table entry for the item's Status wins, then the
            // selected colour for the selected tile, then the item or control background. For
            // example, a selected item whose Status is in the table still gets the table colour.
            Color bakcolor = stateColorTable != null && stateColorTable.Count > 0 && stateColorTable.ContainsKey(Items[itemIndex].Status) ? ((Color)stateColorTable[Items[itemIndex].Status]) : (itemIndex == selectedIndex ? scolor : bcolor);
            // Multi-select replaces the result above for every tile, state-table matches included.
            if (MulSelectedItem)
            {
                if (item.SelectedStatus == 1)
                    bakcolor = scolor;
                else
                    bakcolor = bcolor;
            }
            drawItemBackgroundAndBorder(graphics, rectangleItem, Color.FromArgb(itemBorderAlpha, ItemBorderColor), bakcolor);
            // One args object per tile carries the Graphics, the tile rectangle, the item and its
            // absolute index to both custom-draw events.
            ZenrarenGridListViewExDrawEventArgs drawEventArgs = new ZenrarenGridListViewExDrawEventArgs(graphics, rectangleItem, Items[itemIndex], itemIndex);
            drawEventArgs.Handled = false;
            if (OnDrawHeader != null)
            {
                OnDrawHeader(this, drawEventArgs);
            }
            if (!drawEventArgs.Handled)
            {
                drawHeaderText(graphics, rectangleItem, itemIndex);
            }
            drawEventArgs.Handled = false;
            if (OnDrawSubHeader != null)
            {
                OnDrawSubHeader(this, drawEventArgs);
            }
            if (!drawEventArgs.Handled)
            {
                drawSubTopHeaderText(graphics, rectangleItem, itemIndex);
                drawSubBottomHeaderText(graphics, rectangleItem, itemIndex);
            }

            if (hasMore)
            {
                drawMorePolygon(graphics, rectangleItem);
            }
        }

        /// <summary>
        /// 绘制一个项目的背景和边框
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="rectangleItemClient"></param>
        /// <param name="colorBorder"></param>
        /// <param name="colorBackground"></param>
        private void drawItemBackgroundAndBorder(Graphics graphics, Rectangle rectangleItemClient, Color colorBorder, Color colorBackground)
        {
            // Fills and outlines the same rounded path built by the helper with 4 and
            // RoundStyle.All, so the outline follows the filled shape exactly.
            using (GraphicsPath graphicsPath = GraphicsPathHelper.CreatePath(rectangleItemClient, 4, RoundStyle.All, false))
            {
                using (var brush = new SolidBrush(colorBackground))
                {
                    graphics.FillPath(brush, graphicsPath);
                }
                using (var pen = new Pen(colorBorder))
                {
                    graphics.DrawPath(pen, graphicsPath);
                }
                if (hasDashBottomLine)
                {
                    // Widths of 0 on the left, top and right leave only a 1-pixel dashed bottom
                    // edge in a fixed grey; this line does not use colorBorder.
                    ControlPaint.DrawBorder(graphics, rectangleItemClient,
                                    colorBorder, 0, ButtonBorderStyle.Solid,
                                    colorBorder, 0, ButtonBorderStyle.Solid,
                                    colorBorder, 0, ButtonBorderStyle.Solid,
                                    Color.FromArgb(138, 138, 138), 1, ButtonBorderStyle.Dashed
                                    );
                }
            }
        }

        /// <summary>
        /// 绘制标题
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="rectangleItem"></param>
        /// <param name="itemIndex"></param>
        private void drawHeaderText(Graphics graphics, Rectangle rectangleItem, int itemIndex)
        {

            Color fcolor = ItemHeaderForeColor;
            if (itemIndex == SelectedIndex)
            {
                fcolor = SelectedHeaderColor;
            }
            // With no bottom captions, the header may use the whole tile apart from its fixed
            // offsets.
            if (!HasSub1HeaderText && !HasSub2HeaderText)
            {
                subHeaderTextHeight = 0;
            }
            else
            {
                // With only the first bottom caption on, this block leaves subHeaderTextHeight
                // unchanged from its previous value.
                if (HasSub2HeaderText)
                {
                    // When the second caption is enabled, the reserved height follows whether this
                    // particular item has one, so the header of an item without it can use the
                    // whole tile, less the first caption when that is on.
                    if (!Items[itemIndex].HasSubhander2)
                    {
                        subHeaderTextHeight = HasSub1HeaderText ? TextRenderer.MeasureText("菜", itemSub1HeaderFont).Height : 0;
                    }
                    else
                    {
                        subHeaderTextHeight = TextRenderer.MeasureText("菜", itemSub2HeaderFont).Height;
                    }
                }
            }
            if (wordWrap)
            {
                // The header box starts 10 pixels below the tile top and is the tile height minus
                // the reserve minus 3 tall: a reserve of 15 in a 30-pixel tile gives a 12-pixel
                // band starting 10 pixels down.
                TextRenderer.DrawText(graphics, Items[itemIndex].HeaderText, ItemHeaderFont,
                new Rectangle(rectangleItem.X, rectangleItem.Y + 10, rectangleItem.Width, rectangleItem.Height - subHeaderTextHeight - 3), fcolor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
            else
            {
                // Without wrapping, an overlong header is cut with an ellipsis and centred in the
                // same box.
                TextRenderer.DrawText(graphics, Items[itemIndex].HeaderText, ItemHeaderFont,
               new Rectangle(rectangleItem.X, rectangleItem.Y + 10, rectangleItem.Width, rectangleItem.Height - subHeaderTextHeight - 3), fcolor,
               TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
            }
        }

        /// <summary>
        /// Top captions come in three layouts chosen by the two top flags: the first caption alone,
        /// centred; the second alone, centred and only for items with HasSubhander2; or both, the
        /// first on the left and the second right-aligned.
        /// </summary>
        private void drawSubTopHeaderText(Graphics graphics, Rectangle rectangle, int itemIndex)
        {
            if (!HasSub1TopHeaderText && !HasSub2TopHeaderText)
            {
                return;
            }

            Color fcolor1 = itemSub1TopHeaderForeColor;
            Color fcolor2 = itemSub2TopHeaderForeColor;

            Color backcolor1 = itemSub1TopHeaderBackgroundColor;
            Color backcolor2 = ItemSub2TopHeaderBackgroundColor;

            // The selected tile swaps both the text colours and the band colours for their
            // selected variants.
            if (itemIndex == SelectedIndex)
            {
                fcolor1 = SelectedSub1TopHeaderColor;
                fcolor2 = selectedSub2TopHeaderColor;

                backcolor1 = selectedSub1TopHeaderBackgroundColor;
                backcolor2 = selectedSub2TopHeaderBackgroundColor;
            }

            if (backcolor1 != Items[itemIndex].ItemSub1TopHeaderBackColor)
            {
                backcolor1 = Items[itemIndex].ItemSub1TopHeaderBackColor;
            }

            if (backcolor2 != Items[itemIndex].ItemSub2TopHeaderBackColor)
            {
                backcolor2 = Items[itemIndex].ItemSub2TopHeaderBackColor;
            }

            if (HasSub1TopHeaderText && !HasSub2TopHeaderText)
            {
                using (Brush brush = new SolidBrush(fcolor1))
                {
                    // The band under the caption is the full tile width and the measured text
                    // height plus 2 pixels tall, starting at the tile top.
                    SizeF strSize = graphics.MeasureString(Items[itemIndex].Sub1TopHeaderText, itemSub1TopHeaderFont);
                    Brush brush1 = new SolidBrush(backcolor1);
                    //以下矩形设置长和宽只是本人根据自己思维定义的
                    graphics.FillRectangle(brush1, new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, strSize.Height + 2));
                    brush1.Dispose();
                    // Centring: for a 60-pixel tile and 30-pixel text, the text starts at X + 2 +
                    // 15 = X + 17, 2 pixels below the band top.
                    graphics.DrawString(Items[itemIndex].Sub1TopHeaderText, itemSub1TopHeaderFont, brush, new RectangleF(rectangle.X + 2 + (rectangle.Size.Width - strSize.Width) / 2, rectangle.Y + 2, rectangle.Width, strSize.Height));
                }
            }
            else if (!HasSub1TopHeaderText && HasSub2TopHeaderText)
            {
                // Items without a second caption get no top band at all in this layout.
                if (!Items[itemIndex].HasSubhander2)
                {
                    return;
                }
                using (Brush brush = new SolidBrush(fcolor2))
                {
                    SizeF strSize = graphics.MeasureString(Items[itemIndex].Sub2TopHeaderText, itemSub2TopHeaderFont);
                    Brush brush2 = new SolidBrush(backcolor2);
                    //以下矩形设置长和宽只是本人根据自己思维定义的
                    graphics.FillRectangle(brush2, new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, strSize.Height + 2));
                    brush2.Dispose();
                    graphics.DrawString(Items[itemIndex].Sub2TopHeaderText, itemSub2TopHeaderFont, brush, new RectangleF(rectangle.X + (rectangle.Size.Width - strSize.Width) / 2, rectangle.Y + 2, rectangle.Width, strSize.Height));
                }
            }
            else
            {
                // With both captions on, only the first caption's height sizes the shared band,
                // and the second caption is drawn over it without a fill of its own.
                using (Brush brush = new SolidBrush(fcolor1))
                {
                    SizeF strSize = graphics.MeasureString(Items[itemIndex].Sub1TopHeaderText, itemSub1TopHeaderFont);
                    Brush brush1 = new SolidBrush(backcolor1);
                    //以下矩形设置长和宽只是本人根据自己思维定义的
                    graphics.FillRectangle(brush1, new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, strSize.Height + 2));
                    brush1.Dispose();
                    graphics.DrawString(Items[itemIndex].Sub1TopHeaderText, itemSub1TopHeaderFont, brush, new RectangleF(rectangle.X + 2, rectangle.Y + 2, rectangle.Width / 2f, strSize.Height));
                }
                using (Brush brush = new SolidBrush(fcolor2))
                {
                    SizeF strSize = graphics.MeasureString(Items[itemIndex].Sub2TopHeaderText, itemSub2TopHeaderFont);
                    // Right-aligned by starting at X + Width - textWidth: a 60-pixel tile with
                    // 24-pixel text starts at X + 36, in a box half the tile wide.
                    graphics.DrawString(Items[itemIndex].Sub2TopHeaderText, itemSub2TopHeaderFont, brush, new RectangleF(rectangle.X + (rectangle.Width - strSize.Width), rectangle.Y + 2, (float)rectangle.Width / 2, strSize.Height));
                }
            }
        }

        /// <summary>
        /// 绘制副标题
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="rectangleItemClient"></param>
        /// <param name="itemIndex"></param>
        private void drawSubBottomHeaderText(Graphics graphics, Rectangle rectangleItemClient, int itemIndex)
        {
            // Bottom captions use the same three layouts as the top ones, keyed by
            // HasSub1HeaderText and HasSub2HeaderText.
            if (!HasSub1HeaderText && !HasSub2HeaderText)
            {
                return;
            }
            Pen p = new Pen(Color.Silver, 0.5f);
            // A thin silver separator runs 26 pixels above the tile bottom, inset 4 pixels from
            // each side, whenever either bottom caption is on.
            Point p1 = new Point(rectangleItemClient.X + 4, rectangleItemClient.Y + rectangleItemClient.Height - 26);
            Point p2 = new Point(rectangleItemClient.X + rectangleItemClient.Width - 4, rectangleItemClient.Y + rectangleItemClient.Height - 26);
            graphics.DrawLine(p, p1, p2);
            p.Dispose();

            Color fcolor1 = itemSub1HeaderForeColor;
            Color fcolor2 = itemSub2HeaderForeColor;
            if (itemIndex == SelectedIndex)
            {
                fcolor1 = SelectedSub1HeaderColor;
                fcolor2 = SelectedSub2HeaderColor;
            }

            if (HasSub1HeaderText && !HasSub2HeaderText)
            {
                using (Brush brush = new SolidBrush(fcolor1))
                {
                    // Each bottom caption sits with its text bottom 3 pixels above the tile
                    // bottom: with 15-pixel text in a tile from Y = 10 to Y = 40, the box starts
                    // at Y = 22.
                    SizeF strSize = graphics.MeasureString(Items[itemIndex].Sub1HeaderText, itemSub1HeaderFont);
                    graphics.DrawString(Items[itemIndex].Sub1HeaderText, itemSub1HeaderFont, brush,
                                        new RectangleF(rectangleItemClient.X + 2 + (rectangleItemClient.Size.Width - strSize.Width) / 2, rectangleItemClient.Y + rectangleItemClient.Height - strSize.Height - 3, rectangleItemClient.Width, strSize.Height));
                }
            }
            else if (!HasSub1HeaderText && HasSub2HeaderText)
            {
                // As with the top captions, an item without HasSubhander2 shows no caption in the
                // second-only layout and also skips the bottomText drawn below.
                if (!Items[itemIndex].HasSubhander2)
                {
                    return;
                }
                using (Brush brush = new SolidBrush(fcolor2))
                {
                    SizeF strSize = graphics.MeasureString(Items[itemIndex].Sub2HeaderText, itemSub2HeaderFont);
                    graphics.DrawString(Items[itemIndex].Sub2HeaderText, itemSub2HeaderFont, brush,
                                        new RectangleF(rectangleItemClient.X + (rectangleItemClient.Size.Width - strSize.Width) / 2, rectangleItemClient.Y + rectangleItemClient.Height - strSize.Height - 3, rectangleItemClient.Width, strSize.Height));
                }
            }
            else
            {
                using (Brush brush = new SolidBrush(fcolor1))
                {
                    SizeF strSize = graphics.MeasureString(Items[itemIndex].Sub1HeaderText, itemSub1HeaderFont);
                    graphics.DrawString(Items[itemIndex].Sub1HeaderText, itemSub1HeaderFont, brush,
                                        new RectangleF(rectangleItemClient.X + 2, rectangleItemClient.Y + rectangleItemClient.Height - strSize.Height - 3, (float)rectangleItemClient.Width / 2, strSize.Height));
                }

                using (Brush brush = new SolidBrush(fcolor2))
                {
                    SizeF strSize = graphics.MeasureString(Items[itemIndex].Sub2HeaderText, itemSub2HeaderFont);
                    graphics.DrawString(Items[itemIndex].Sub2HeaderText, itemSub2HeaderFont, brush,
                                        new RectangleF(rectangleItemClient.X + (rectangleItemClient.Width - strSize.Width), rectangleItemClient.Y + rectangleItemClient.Height - strSize.Height - 3, (float)rectangleItemClient.Width / 2, strSize.Height));
                }
            }

            // An item's bottomText is drawn last, centred in a 20-pixel band ending 3 pixels above
            // the tile bottom, in the control's ForeColor with the second caption font, on top of
            // any captions already there.
            if (!string.IsNullOrEmpty(Items[itemIndex].bottomText))
            {
                TextRenderer.DrawText(graphics, Items[itemIndex].bottomText, itemSub2HeaderFont,
                    new Rectangle(rectangleItemClient.X, rectangleItemClient.Y + rectangleItemClient.Height - 20 - 3, rectangleItemClient.Width, 20), this.ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
        /// <summary>
        /// 在Item右下角绘制三角形标记
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="rectangle"></param>
        private void drawMorePolygon(Graphics graphics, Rectangle rectangle)
        {
            // The right angle sits 5 pixels in from the bottom-right corner, with legs of 10
            // pixels: for a tile at (10, 10, 60, 30) the points are (65, 35), (55, 35) and (65,
            // 25).
            using (Brush brush = new SolidBrush(Color.FromArgb(170, 170, 170)))
            {
                Point bottomRight = new Point(rectangle.Location.X + rectangle.Width - 5, rectangle.Location.Y + rectangle.Height - 5);
                Point toRight = new Point(bottomRight.X - 10, bottomRight.Y);
                Point toBottom = new Point(bottomRight.X, bottomRight.Y - 10);
                Point[] triangle = { bottomRight, toRight, toBottom };
                graphics.FillPolygon(brush, triangle);
            }
        }
        /// <summary>
        /// 绘制或擦除某一项的选中边框阴影
        /// </summary>
        /// <param name="selectedIndex"></param>
        private void drawSelectedItemShadowColor(int selectedIndex)
        {
            // Draws the ring in selection colours when the index is the current selection, or
            // paints it in BackColor to erase it otherwise; SetSelectedIndexFunction relies on the
            // erase path for the tile losing the selection.
            if (selectedIndex > -1)
            {
                Rectangle rectangle = getItemRectangle(selectedIndex % PageCapcity);
                using (Graphics graphics = this.CreateGraphics())
                {
                    if (selectedIndex == this.selectedIndex)
                    {
                        drawSelectedItemShadowColor(graphics, rectangle, SelectedShadowColor, SelectedShadowBorderColor, selectedIndex);
                    }
                    else
                    {
                        drawSelectedItemShadowColor(graphics, rectangle, this.BackColor, this.BackColor, selectedIndex);
                    }
                }
            }
        }
        /// <summary>
        /// 绘制某一项的选中边框阴影
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="rectangle"></param>
        /// <param name="shadowColor"></param>
        /// <param name="shadowBorderColor"></param>
        /// <param name="itemIndex"></param>
        private void drawSelectedItemShadowColor(Graphics graphics, Rectangle rectangle, Color shadowColor, Color shadowBorderColor, int itemIndex)
        {
            // item stays null for an index past the end. The event is then not raised, but the
            // default ring is still drawn.
            ZenrarenGridListViewItem item = null;
            if (Items.Count > itemIndex)
            {
                item = Items[itemIndex];
            }
            ZenrarenGridListViewExDrawEventArgs drawEventArgs = new ZenrarenGridListViewExDrawEventArgs(graphics, rectangle, item, itemIndex);
            drawEventArgs.Handled = false;
            if (OnDrawSelectedBorder != null && Items.Count > itemIndex)
            {
                OnDrawSelectedBorder(this, drawEventArgs);
            }
            if (!drawEventArgs.Handled)
            {
                DrawBorderShadow(graphics, rectangle, shadowColor, shadowBorderColor);
            }
        }

        public void DrawBorderShadow(Graphics graphics, Rectangle rectangle, Color shadowColor, Color shadowBorderColor)
        {
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The ring is the XOR of two rounded rectangles: the tile grown by 1 pixel, and the
            // tile grown by SelectedShoadowWidth on every side. For a 60x30 tile at (10, 10) with
            // width 3, the outer path is (7, 7, 66, 36).
            Rectangle innerRectangle = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width + 1, rectangle.Height + 1);
            GraphicsPath innerGraphicsPath = GraphicsPathHelper.CreatePath(innerRectangle, 4, RoundStyle.All, false);

            // When erasing, recognised by the border colour being BackColor, the ring is grown by
            // 1 more pixel so the wipe also covers the anti-aliased edge of the old ring: a width
            // of 3 on (10, 10, 60, 30) erases out to (6, 6, 68, 38).
            if (shadowBorderColor == this.BackColor)
            {
                rectangle.Inflate(1, 1);
            }
            Rectangle outerRectangle = new Rectangle(
                rectangle.X - SelectedShoadowWidth,
                rectangle.Y - SelectedShoadowWidth,
                rectangle.Width + SelectedShoadowWidth * 2,
                rectangle.Height + SelectedShoadowWidth * 2);

            GraphicsPath outerGraphicsPath = GraphicsPathHelper.CreatePath(outerRectangle, 4, RoundStyle.All, false);

            Region region = new Region(innerGraphicsPath);
            region.Xor(outerGraphicsPath);

            using (Brush brush = new SolidBrush(shadowColor))
            {
                graphics.FillRegion(brush, region);
            }

            // The outer outline is drawn over the filled ring in the border colour.
            using (Pen pen = new Pen(shadowBorderColor))
            {
                graphics.DrawPath(pen, outerGraphicsPath);
            }
            if (shadowBorderColor == this.BackColor)
            {
                rectangle.Inflate(-1, -1);
            }

            innerGraphicsPath.Dispose();
            outerGraphicsPath.Dispose();
            region.Dispose();
        }
        #endregion drawItem
        private Rectangle getItemRectangle(int itemIndex)
        {
            // A cell's pitch is the tile size plus both margins. With 4 columns, a 60x30 tile and
            // margins of 3, index 5 is column 1 of row 1, giving x = 66 + 3 = 69 and y = 36 + 3 =
            // 39.
            int xItem = itemIndex % PageCapcity % HCount * (itemSize.Width + this.Margin.Left + this.Margin.Right) + this.Margin.Left;
            int yItem = (itemIndex % PageCapcity / HCount) * (itemSize.Height + this.Margin.Top + this.Margin.Bottom) + this.Margin.Top;
            return new Rectangle(xItem, yItem, itemSize.Width, itemSize.Height);
        }

        #region 翻页相关
        /// <summary>
        /// 绘制翻页栏
        /// </summary>
        /// <param name="graphics"></param>
        private void drawTurnPage(Graphics graphics)
        {
            // Nothing is drawn for a single page or an empty list.
            if (PageCount > 1)
            {
                // The label is the one-based page over the page count, for example "2/3", centred
                // horizontally.
                string pageIndexStr = string.Format("{0}/{1}", pageIndex + 1, PageCount);
                SizeF size = graphics.MeasureString(pageIndexStr, this.Font);
                float x = (this.Width - size.Width) / 2;
                // The label is centred vertically on the arrow images: with a height of 300,
                // BottomBlank 30, 17-pixel text and a 24-pixel image, the image spans 246 to 270
                // and the text starts at 249.5, both centred on 258.
                float y = this.Height - bottomBlank - size.Height - (imagePrePage.Height - size.Height) / 2;
                using (Brush brush = new SolidBrush(Color.FromArgb(102, 102, 102)))
                {
                    graphics.DrawString(pageIndexStr, this.Font, brush, x, y);
                }
                // Each arrow is drawn 12 pixels from the label, on its own side, with its bottom
                // at BottomBlank above the control bottom.
                graphics.DrawImage(imagePrePage, x - imagePrePage.Width - 12, this.Height - bottomBlank - imagePrePage.Height);
                graphics.DrawImage(imageNextPage, x + size.Width + 12, this.Height - bottomBlank - imagePrePage.Height);
            }
        }
        #endregion

        #region Mouse && Key
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
        }

        protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point coordinate = getItemCoordinateByPoint(e.Location);
                // The cell coordinates come from the double-click location, and the current page's
                // offset is added to make an absolute index.
                int itemIndex = coordinate.X + HCount * coordinate.Y + pageIndex * PageCapcity;
                // itemIndex is absolute: the page offset is added before the checks. This path
                // sets the field without repainting.
                if (itemIndex < Items.Count && coordinate.X < hCount && coordinate.Y < vCount)
                {
                    if (itemIndex != SelectedIndex)
                    {
                        selectedIndex = itemIndex;
                    }
                    // The double-click event is raised even when the tile was already selected.
                    if (listviewItemDoubleClick_Event != null)
                    {
                        listviewItemDoubleClick_Event(this, e);
                    }
                }
            }
        }

        /// <summary>
        /// Press position in client coordinates; Point.Empty means no press is pending, and
        /// dealOnMouseUpMethod resets it to that value when it finishes.
        /// </summary>
        Point pointMouseDown = Point.Empty;
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs mevent)
        {
            // The press point is recorded before the base handler raises MouseDown, so the release
            // logic always has a start point.
            dealOnMouseDownMethod();
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs mevent)
        {
            dealOnMouseUpMethod(mevent);
            base.OnMouseUp(mevent);
        }

        /// <summary>
        /// OnMouseDown中的处理操作
        /// </summary>
        private void dealOnMouseDownMethod()
        {
            // The position comes from Cursor.Position converted to client coordinates rather than
            // from the event arguments.
            pointMouseDown = this.PointToClient(Cursor.Position);
        }

        /// <summary>
        /// OnMouseUp中的处理操作
        /// </summary>
        /// <param name="mevent"></param>
        private void dealOnMouseUpMethod(MouseEventArgs mevent)
        {
            // A handler raised earlier may have disposed the control, so the method returns before
            // any conversion or drawing.
            if (this.IsDisposed) return;
            Point pointMouseUp = this.PointToClient(Cursor.Position);
            Point coordinateMouseDown = getItemCoordinateByPoint(pointMouseDown);
            Point coordinateMouseUp = getItemCoordinateByPoint(pointMouseUp);
            // The tile index is derived from the press cell only; the release cell counts just in
            // the equality test that follows.
            int indexOfItem = coordinateMouseDown.X + HCount * coordinateMouseDown.Y + pageIndex * PageCapcity;
            // A tap needs press and release in the same cell, a cell inside the grid (coordinates
            // beyond the column or row count would wrap into the next row or page), and an index
            // below the item count.
            if (coordinateMouseDown == coordinateMouseUp && coordinateMouseDown.X < hCount && coordinateMouseDown.Y < vCount && indexOfItem < zenrarenGridListViewItemCollection.Count)
            {
                // The tile is selected before any event is raised, so handlers see the new
                // SelectedIndex.
                SetSelectedIndexFunction(indexOfItem, mevent);
                if (listviewItemArrowClick_Event != null)
                {
                    Rectangle rectangle = getItemRectangle(SelectedIndex);
                    // The offset moves the whole tile rectangle so it starts 35 pixels inside its
                    // bottom-right corner: for a 60x30 tile at (10, 10), the zone is (35, 5, 60,
                    // 30).
                    rectangle.Offset(rectangle.Width - 35, rectangle.Height - 35);
                    if (rectangle.Contains(pointMouseUp))
                    {
                        if (this.ContextMenuStrip != null)
                        {
                            // The context menu, if any, is shown 15 pixels inside the zone's
                            // corner before the arrow event is raised.
                            this.ContextMenuStrip.Show(this, new Point(rectangle.Location.X + 15, rectangle.Location.Y + 15));
                        }
                        listviewItemArrowClick_Event(this, mevent);
                    }
                }
                else
                {
                    if (listviewItemClick_Event != null)
                    {
                        listviewItemClick_Event(this, mevent);
                    }
                    else
                    {
                        // Slides inside one cell are recognised only when no click handler is
                        // attached, and the horizontal test comes before the vertical one.
                        if (listviewItemHSlide_Event != null && isHSlide(pointMouseDown, pointMouseUp))
                        {
                            listviewItemHSlide_Event(this, mevent);
                        }
                        else
                        {
                            if (listviewItemVSlide_Event != null && isVSlide(pointMouseDown, pointMouseUp))
                            {
                                listviewItemVSlide_Event(this, mevent);
                            }
                        }
                    }
                }
            }
            else if (listviewDownSlide_Event != null && isDownSlide(pointMouseDown, pointMouseUp))
            {
                listviewDownSlide_Event(this, mevent);
            }
            else if (listviewForwardSlide_Event != null && isForwardSlide(pointMouseDown, pointMouseUp))
            {
                listviewForwardSlide_Event(this, mevent);
            }
            else if (listviewBackwardSlide_Event != null && isBackwardSlide(pointMouseDown, pointMouseUp))
            {
                listviewBackwardSlide_Event(this, mevent);
            }
            else
            {
                // When no drag handler matched, a release can still turn the page through the
                // arrow hit zones.
                if (isNextPageArea(pointMouseDown))
                {
                    NextPage();
                }
                else if (isPrePageArea(pointMouseUp))
                {
                    PrePage();
                }
            }
            pointMouseDown = Point.Empty;
        }
        /// <summary>
        /// 设置选中索引
        /// </summary>
        /// <param name="numValue"></param>
        /// <param name="mevent"></param>
        private void SetSelectedIndexFunction(int numValue, MouseEventArgs mevent)
        {
            // Reselecting the current tile does nothing and raises no event; indexes at or beyond
            // the item count are ignored.
            if (selectedIndex != numValue && numValue < Items.Count)
            {
                int lastSelectedIndex = selectedIndex;
                SelectedIndex = numValue;
                // The tile losing the selection is erased and redrawn only when it lies on the
                // current page, so a selection left on another page is never painted over the
                // current grid.
                if (lastSelectedIndex >= pageIndex * PageCapcity && lastSelectedIndex < (pageIndex + 1) * PageCapcity)
                {
                    drawSelectedItemShadowColor(lastSelectedIndex);
                    // Both tiles are repainted in full, as their captions change colour with
                    // selection.
                    drawItem(lastSelectedIndex, true);
                }
                drawSelectedItemShadowColor(selectedIndex);
                drawItem(selectedIndex, true);

                // The selection event is raised after both tiles have been repainted.
                if (listviewItemSelected_Event != null)
                {
                    listviewItemSelected_Event(this, mevent);
                }
            }
        }
        #endregion

        #region Animate
        int animateItemIndex;
        string animateText;
        public void Animate(string text)
        {
            // Restarts the text's flash on the current selection. The previously animated tile is
            // repainted first, if it is on this page, so a half-drawn frame does not remain.
            timer.Stop();
            if (animateItemIndex >= PageCapcity * pageIndex && animateItemIndex < PageCapcity * (pageIndex + 1))
            {
                drawItem(animateItemIndex, true);
            }
            // The animation follows whichever tile is selected when Animate is called, and keeps
            // that tile even if the selection changes during the effect.
            animateItemIndex = selectedIndex;
            animateText = text;
            timer.Start();
        }
        private void timer_Tick(object sender, EventArgs e)
        {
            // The font grows by one point per tick from 20 to 32, giving 13 frames; the next tick
            // sees 33, redraws the plain tile, resets the size and stops the timer.
            if (animateFontSize > 32)
            {
                drawItem(animateItemIndex, true);
                animateFontSize = 20;
                timer.Stop();
                return;
            }

            using (var graphics = this.CreateGraphics())
            {
                // Each frame repaints the tile to wipe the previous, smaller text before drawing
                // the next one.
                drawItem(animateItemIndex, true);
                Rectangle itemRectangle = getItemRectangle(animateItemIndex);
                // A new font is created at each frame's size and disposed right after drawing; the
                // post-increment grows the size for the next tick.
                using (var font = new Font(Control.DefaultFont.Name, animateFontSize++))
                {
                    TextRenderer.DrawText(graphics, animateText, font, itemRectangle, Color.Red);
                }
            }
        }
        #endregion

        #region 手势判断
        int animateFontSize = 20;
        private bool isMouseUpPointSameAsMouseDownPoint(Point pointMouseDown, Point pointMouseUp)
        {
            Point coordinateMouseDown = getItemCoordinateByPoint(pointMouseDown);
            Point coordinateMouseUp = getItemCoordinateByPoint(pointMouseUp);
            return coordinateMouseDown == coordinateMouseUp;
        }
        private bool isHSlide(Point pointMouseDown, Point pointMouseUp)
        {
            // Horizontal slide: more than a third of the tile width across and less than a full
            // tile height vertically; for 60x30 tiles, that is over 20 pixels across and under 30
            // vertically.
            return Math.Abs(pointMouseUp.X - pointMouseDown.X) > ItemSize.Width / 3 && Math.Abs(pointMouseUp.Y - pointMouseDown.Y) < ItemSize.Height;
        }

        private bool isVSlide(Point pointMouseDown, Point pointMouseUp)
        {
            // Vertical slide: under 10 pixels of horizontal drift and more than a third of the
            // tile height up or down; for 30-pixel tiles, over 10 pixels.
            return Math.Abs(pointMouseUp.X - pointMouseDown.X) < 10 && Math.Abs(pointMouseUp.Y - pointMouseDown.Y) > ItemSize.Height / 3;
        }

        private bool isDownSlide(Point pointMouseDown, Point pointMouseUp)
        {
            // Downward only: the release must be more than two tile heights below the press (over
            // 60 pixels for 30-pixel tiles) with no more than a tile width of sideways drift.
            return Math.Abs(pointMouseUp.X - pointMouseDown.X) <= ItemSize.Width && pointMouseUp.Y - pointMouseDown.Y > ItemSize.Height * 2;
        }

        private bool isForwardSlide(Point pointMouseDown, Point pointMouseUp)
        {
            // Forward means leftward: the press must be more than two tile widths to the right of
            // the release, with no more than one tile height of vertical drift.
            return Math.Abs(pointMouseUp.Y - pointMouseDown.Y) <= ItemSize.Height && pointMouseDown.X - pointMouseUp.X > ItemSize.Width * 2;
        }

        private bool isBackwardSlide(Point pointMouseDown, Point pointMouseUp)
        {
            return Math.Abs(pointMouseUp.Y - pointMouseDown.Y) <= ItemSize.Height && pointMouseUp.X - pointMouseDown.X > ItemSize.Width * 2;
        }

        private bool isNextPageArea(Point point)
        {
            // The hit band starts BottomBlank plus the image height above the bottom, where the
            // arrow is drawn. Horizontally, the zone runs from the centre line to two arrow-image
            // widths right of it.
            return point.Y > this.Height - bottomBlank - imageNextPage.Height
                && point.X > this.Width / 2
                && point.X < this.Width / 2 + imageNextPage.Width * 2;
        }

        private bool isPrePageArea(Point point)
        {
            // Mirror of the next-page zone: left of the centre line, within two image widths of
            // it, below the same vertical threshold.
            return point.Y > this.Height - bottomBlank - imagePrePage.Height
                && point.X < this.Width / 2
                && point.X > this.Width / 2 - imagePrePage.Width * 2;
        }

        private Point getItemCoordinateByPoint(Point point)
        {
            Point coordinate = Point.Empty;
            // Integer division by the cell pitch, so the margins around a tile count as part of
            // its cell: with a pitch of 66, x = 65 is still column 0.
            coordinate.X = point.X / (itemSize.Width + this.Margin.Left + this.Margin.Right);
            coordinate.Y = point.Y / (itemSize.Height + this.Margin.Top + this.Margin.Bottom);
            return coordinate;
        }
        #endregion

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The grid is recomputed and paging restarts at page 0, since a page index valid for
            // the old capacity could point past the new last page.
            calMatrixOfPage();
            pageIndex = 0;
        }

        /// <summary>
        /// 计算每页中的行列数量
        /// </summary>
        private void calMatrixOfPage()
        {
            int p;
            // The guard covers a zero pitch, such as a zero ItemSize with no margins, by falling
            // back to a 1 by 1 grid.
            if ((itemSize.Width + this.Margin.Left + this.Margin.Right) != 0 && (itemSize.Height + this.Margin.Top + this.Margin.Bottom) != 0)
            {
                // Example: a width of 280 with a pitch of 66 gives 4 columns; a height of 300
                // minus 0 and 30, divided by a pitch of 36, gives 7 rows, so 28 tiles per page.
                p = (this.Width) / (itemSize.Width + this.Margin.Left + this.Margin.Right);
                hCount = (p < 1 ? 1 : p);
                p = (this.Height - BottomHeight - BottomBlank) / (itemSize.Height + this.Margin.Top + this.Margin.Bottom);
                vCount = (p < 1 ? 1 : p);
            }
            else
            {
                hCount = 1;
                vCount = 1;
            }
        }


        #region
        public void NextPage()
        {
            // Clamped at the last page; an empty list has a PageCount of 0, so the page never
            // advances.
            if (pageIndex < PageCount - 1)
            {
                pageIndex++;
                this.Invalidate();
            }
        }

        public void PrePage()
        {
            if (pageIndex > 0)
            {
                pageIndex--;
                this.Invalidate();
            }
        }
        #endregion

        #region 编辑的优先级
        bool canInvalidate;
        /// <summary>
        /// BeginEdit and EndEdit gate only the repaint in the Items setter; the property setters
        /// and the direct tile redraws ignore this flag.
        /// </summary>
        public void BeginEdit()
        {
            canInvalidate = false;
        }

        public void EndEdit()
        {
            canInvalidate = true;
            this.Invalidate();
        }


        /// <summary>
        /// Same immediate single-tile redraw as ReDrawItem.
        /// </summary>
        public void RefreshItem(int index)
        {
            drawItem(index, true);
        }
        #endregion


        #region Designer Code
        /// <summary>
        /// Turns off automatic scaling and sets a fixed 9-point font, which the constructor then
        /// copies to the animation label.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // zenrarenGridListView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "ObrotixListViewEx";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
