/*
 * Draws a paged grid of rounded item tiles on a UserControl, with a page counter and previous/next
 * arrows in a strip at the bottom, and turns mouse presses and releases into selection, click,
 * slide and page-turn notifications. Layout state (hCount, vCount, pageIndex, ItemSize, Margin,
 * BottomHeight, BottomBlank) is shared by getItemRectangle, getGridPosition and the paint path, so
 * calMatrixOfPage has to run whenever a size-related value changes. OnPaint draws only the tiles
 * of the current page through drawItem, and subscribers to OnDrawHeader, OnDrawSubHeader and
 * OnDrawSelectedBorder can take over parts of that drawing by setting Handled. Outside OnPaint,
 * single tiles are redrawn at once with CreateGraphics, both on selection changes and in the text
 * animation driven by a 10 ms timer. OnMouseDown records the press point, and OnMouseUp compares
 * it with the release point to decide which event, if any, to raise.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using ElteRex.CommonClass;
using ElteRex.List.ListView;
using ElteRex.Properties;

namespace ElteRex.List.ListView
{
	/// <summary>
	/// 带底部翻页栏的网格列表控件
	/// </summary>
    public class ZenrarenGridListViewExBottomForTable : UserControl
    {

        /// <summary>
        /// Backing delegates for the public events below. SetSelectedIndexFunction,
        /// OnMouseDoubleClick and dealOnMouseUpMethod read them directly and invoke each one only
        /// when it is not null.
        /// </summary>
        private ListviewItemSelected listviewItemSelected_Event;
        private ListviewItemDoubleClick listviewItemDoubleClick_Event;
        private ListviewItemClick listviewItemClick_Event;
        private ListviewItemHSlide listviewItemHSlide_Event;
        private ListviewItemVSlide listviewItemVSlide_Event;
        private ListviewDownSlide listviewDownSlide_Event;
        private ListviewForwardSlide listviewForwardSlide_Event;
        private ListviewBackwardSlide listviewBackwardSlide_Event;
        private ListviewItemArrowClick listviewItemArrowClick_Event;

        /// <summary>
        /// 分页控件中选项项变化后引发
        /// </summary>
        public event ListviewItemSelected OnListviewItemSelected
        {
            // Raised from SetSelectedIndexFunction only when a release selects a different item
            // than before; the MouseEventArgs of that release is passed on.
            add { this.listviewItemSelected_Event += value; }
            remove { this.listviewItemSelected_Event -= value; }
        }

        /// <summary>
        /// 当Item被双击后引发
        /// </summary>
        public event ListviewItemDoubleClick OnListviewItemDoubleClick
        {
            // Raised for a left double-click on a grid cell that holds an item on the current
            // page, after selectedIndex has been moved to that item.
            add { this.listviewItemDoubleClick_Event += value; }
            remove { this.listviewItemDoubleClick_Event -= value; }
        }

        /// <summary>
        /// 当Item被点击后引发
        /// </summary>
        public event ListviewItemClick OnListviewItemClick
        {
            // Raised only when no OnArrowClick handler is attached. While a click handler is
            // attached, the horizontal and vertical slide events are never raised, because they
            // sit in the else branches after it.
            add { this.listviewItemClick_Event += value; }
            remove { this.listviewItemClick_Event -= value; }
        }

        /// <summary>
        /// 水平滑动引发
        /// </summary>
        public event ListviewItemHSlide OnListviewItemHSlide
        {
            // Raised when press and release fall in the same occupied cell and the pointer moved
            // sideways by more than a third of ItemSize.Width but vertically by less than
            // ItemSize.Height. For example, with 60x30 items a 25 px sideways move qualifies.
            add { this.listviewItemHSlide_Event += value; }
            remove { this.listviewItemHSlide_Event -= value; }
        }

        /// <summary>
        /// 垂直滑动引发
        /// </summary>
        public event ListviewItemVSlide OnListviewItemVSlide
        {
            // Raised on a press and release in the same cell when the horizontal drift is under 10
            // px and the vertical move is more than a third of ItemSize.Height. It is tried only
            // when no click handler is attached and the horizontal-slide test did not apply.
            add { this.listviewItemVSlide_Event += value; }
            remove { this.listviewItemVSlide_Event -= value; }
        }

        /// <summary>
        /// 向下滑动引发
        /// </summary>
        public event ListviewDownSlide OnListviewDownMove
        {
            // Tested first when press and release are in different cells or do not hit an item. It
            // needs a downward move of more than twice ItemSize.Height, with a sideways drift no
            // greater than ItemSize.Width.
            add { this.listviewDownSlide_Event += value; }
            remove { this.listviewDownSlide_Event -= value; }
        }

        /// <summary>
        /// 向左滑动引发
        /// </summary>
        public event ListviewForwardSlide OnListviewForwardMove
        {
            // Raised for a leftward move of more than twice ItemSize.Width with a vertical drift
            // of at most ItemSize.Height. It is tested only after the downward-slide test has
            // failed.
            add { this.listviewForwardSlide_Event += value; }
            remove { this.listviewForwardSlide_Event -= value; }
        }

        /// <summary>
        /// 向右滑动引发
        /// </summary>
        public event ListviewBackwardSlide OnListviewBackwordMove
        {
            // Mirror of the forward slide: raised for a rightward move of more than twice
            // ItemSize.Width. It is tested only after both the downward and leftward tests have
            // failed.
            add { this.listviewBackwardSlide_Event += value; }
            remove { this.listviewBackwardSlide_Event -= value; }
        }

        /// <summary>
        /// 箭头被点击时引发
        /// </summary>
        public event ListviewItemArrowClick OnArrowClick
        {
            // While attached, a tap whose release point lies at or beyond 35 px in from the
            // selected tile's right and bottom edges raises this event, after first showing
            // ContextMenuStrip there if one is set. A tap elsewhere on a tile then raises no click
            // or slide event.
            add { this.listviewItemArrowClick_Event += value; }
            remove { this.listviewItemArrowClick_Event -= value; }
        }

        /// <summary>
        /// Backing fields for the draw events. Their add and remove accessors replace them through
        /// a compare-exchange loop, while drawItem and drawSelectedItemShadowColor read and invoke
        /// them directly.
        /// </summary>
        private EventHandler<ZenrarenGridListViewExDrawEventArgs> drawHeaderHandler;
        private EventHandler<ZenrarenGridListViewExDrawEventArgs> drawSubHeaderHandler;
        private EventHandler<ZenrarenGridListViewExDrawEventArgs> drawSelectedBorderHandler;

        /// <summary>
        /// 当绘制按钮的主标题时引发
        /// </summary>
        [Description("绘制按钮主标题时引发事件")]
        public event EventHandler<ZenrarenGridListViewExDrawEventArgs> OnDrawHeader
        {
            add
            {
                // Lock-free add. Delegate.Combine builds a new invocation list from a snapshot,
                // and Interlocked.CompareExchange installs it only if the field still holds that
                // snapshot. If another thread changed the field in between, the loop retries with
                // the newer value, so no concurrent subscription is lost.
                EventHandler<ZenrarenGridListViewExDrawEventArgs> current = this.drawHeaderHandler;
                EventHandler<ZenrarenGridListViewExDrawEventArgs> expected;
                do
                {
                    expected = current;
                    EventHandler<ZenrarenGridListViewExDrawEventArgs> updated = (EventHandler<ZenrarenGridListViewExDrawEventArgs>)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange<EventHandler<ZenrarenGridListViewExDrawEventArgs>>(ref this.drawHeaderHandler, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                // Same retry loop with Delegate.Remove. Removing a handler that was never added
                // leaves the list unchanged.
                EventHandler<ZenrarenGridListViewExDrawEventArgs> current = this.drawHeaderHandler;
                EventHandler<ZenrarenGridListViewExDrawEventArgs> expected;
                do
                {
                    expected = current;
                    EventHandler<ZenrarenGridListViewExDrawEventArgs> updated = (EventHandler<ZenrarenGridListViewExDrawEventArgs>)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange<EventHandler<ZenrarenGridListViewExDrawEventArgs>>(ref this.drawHeaderHandler, updated, expected);
                }
                while (current != expected);
            }
        }

        /// <summary>
        /// 当绘制按钮的副标题时引发
        /// </summary>
        [Description("绘制按钮底部标题时引发事件")]
        public event EventHandler<ZenrarenGridListViewExDrawEventArgs> OnDrawSubHeader
        {
            add
            {
                // Same compare-exchange add loop as OnDrawHeader, applied to the sub-header
                // handler.
                EventHandler<ZenrarenGridListViewExDrawEventArgs> current = this.drawSubHeaderHandler;
                EventHandler<ZenrarenGridListViewExDrawEventArgs> expected;
                do
                {
                    expected = current;
                    EventHandler<ZenrarenGridListViewExDrawEventArgs> updated = (EventHandler<ZenrarenGridListViewExDrawEventArgs>)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange<EventHandler<ZenrarenGridListViewExDrawEventArgs>>(ref this.drawSubHeaderHandler, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                // Same compare-exchange remove loop as OnDrawHeader.
                EventHandler<ZenrarenGridListViewExDrawEventArgs> current = this.drawSubHeaderHandler;
                EventHandler<ZenrarenGridListViewExDrawEventArgs> expected;
                do
                {
                    expected = current;
                    EventHandler<ZenrarenGridListViewExDrawEventArgs> updated = (EventHandler<ZenrarenGridListViewExDrawEventArgs>)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange<EventHandler<ZenrarenGridListViewExDrawEventArgs>>(ref this.drawSubHeaderHandler, updated, expected);
                }
                while (current != expected);
            }
        }

        /// <summary>
        /// 当绘制选中的边框时引发
        /// </summary>
        [Description("绘制选中边框时引发该事件")]
        public event EventHandler<ZenrarenGridListViewExDrawEventArgs> OnDrawSelectedBorder
        {
            add
            {
                // Same compare-exchange add loop, applied to the selected-border handler.
                EventHandler<ZenrarenGridListViewExDrawEventArgs> current = this.drawSelectedBorderHandler;
                EventHandler<ZenrarenGridListViewExDrawEventArgs> expected;
                do
                {
                    expected = current;
                    EventHandler<ZenrarenGridListViewExDrawEventArgs> updated = (EventHandler<ZenrarenGridListViewExDrawEventArgs>)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange<EventHandler<ZenrarenGridListViewExDrawEventArgs>>(ref this.drawSelectedBorderHandler, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                // Same compare-exchange remove loop as OnDrawHeader.
                EventHandler<ZenrarenGridListViewExDrawEventArgs> current = this.drawSelectedBorderHandler;
                EventHandler<ZenrarenGridListViewExDrawEventArgs> expected;
                do
                {
                    expected = current;
                    EventHandler<ZenrarenGridListViewExDrawEventArgs> updated = (EventHandler<ZenrarenGridListViewExDrawEventArgs>)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange<EventHandler<ZenrarenGridListViewExDrawEventArgs>>(ref this.drawSelectedBorderHandler, updated, expected);
                }
                while (current != expected);
            }
        }

        /// <summary>
        /// 子对象的大小
        /// </summary>
        public Size ItemSize
		{
			get
			{
				return this.itemSize;
			}
			set
			{
				// A new tile size changes how many columns and rows fit, so hCount and vCount are
				// recomputed before the repaint; getItemRectangle and the hit tests depend on both
				// counts.
				this.itemSize = value;
				this.calMatrixOfPage();
                this.Invalidate();
			}
		}

        /// <summary>
        /// 列表项对象集合
        /// </summary>
        public ZenrarenGridListViewItemCollection Items
        {
            get
            {
                // In the designer, reading Items fills thirty sample items when the collection is
                // empty and selects index 1, so a preview is drawn. At run time the collection is
                // returned as it is.
                if (this.DesignMode)
                {
                    this.fillSampleItems();
                }
                return this.zenrarenGridListViewItemCollection;
            }
            set
            {
                // The repaint happens only after EndEdit has set editFinished. Before the first
                // EndEdit, or between BeginEdit and EndEdit, replacing the collection does not
                // repaint.
                this.zenrarenGridListViewItemCollection = value;
                if (this.editFinished)
                {
                    this.Invalidate();
                }
            }
        }
	
		/// <summary>
		/// 获取或设置选中的项的索引
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return this.selectedIndex;
			}
			set
			{
				// Only stores the index. Nothing is repainted and OnListviewItemSelected is not
				// raised, so the old and new tiles keep their look until they are next painted.
				this.selectedIndex = value;
			}
		}

        /// <summary>
        /// 获取当前选中的Item对象
        /// </summary>
        public ZenrarenGridListViewItem SelectedItem
        {
            get
            {
                // Returns null for -1 and for any index at or past Items.Count, for example after
                // the collection has shrunk.
                if (this.selectedIndex > -1 && this.selectedIndex < this.Items.Count)
                {
                    return this.Items[this.selectedIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// 设置item状态颜色的Hashtable键值对，即数据库的字段值为键，该条件下的item的状态色为值，(status对应状态的索引）
        /// </summary>
        public Hashtable StateColorTable
        {
            get
            {
                return this.stateColorTable;
            }
            set
            {
                // drawItem looks up each item's Status in this table. A match overrides both the
                // item and the selected background colour unless MulSelectedItem is on. Values are
                // unboxed with a cast to Color, so each value has to be a Color.
                this.stateColorTable = value;
            }
        }

        /// <summary>
        /// 每一行显示item的个数
        /// </summary>
        public int HCount
		{
			get
			{
				// Set only by calMatrixOfPage, which keeps it at 1 or more.
				return this.hCount;
			}
		}

		/// <summary>
		/// 行数
		/// </summary>
		public int VCount
		{
			get
			{
				return this.vCount;
			}
		}

        /// <summary>
        /// 每页的容量
        /// </summary>
        public int PageCapcity
        {
            get
            {
                // Never zero, because calMatrixOfPage keeps both counts at 1 or more. For example,
                // 4 columns by 3 rows gives 12 items per page.
                return this.vCount * this.hCount;
            }
        }
		
		/// <summary>
		/// 获取总页数
		/// </summary>
		public int PageCount
		{
			get
			{
				// Ceiling division. For example, 25 items at 12 per page gives 25/12 = 2 with
				// remainder 1, so 3 pages; an empty list gives 0 pages.
				int pageCount = this.Items.Count / this.PageCapcity;
				if (this.Items.Count % this.PageCapcity != 0)
				{
					pageCount++;
				}
				return pageCount;
			}
		}

		/// <summary>
		/// 当前页码
		/// </summary>
		public int PageIndex
		{
			get
			{
				return this.pageIndex;
			}
			set
			{
				// Stored without a range check or a repaint. OnPaint starts drawing at PageIndex *
				// PageCapcity, so an index past the last page draws no tiles.
				this.pageIndex = value;
			}
		}
		
		/// <summary>
		/// 获取或设置是否绘制左边框
		/// </summary>
		public bool HasLeftBorder
		{
			get
			{
				return this.hasLeftBorder;
			}
			set
			{
				this.hasLeftBorder = value;
				// Only the one-pixel column at the left edge is invalidated, because that is where
				// ControlPaint.DrawBorder draws this side in OnPaint.
				this.Invalidate(new Rectangle(0, 0, 1, this.Height));
			}
		}

		/// <summary>
		/// 获取或设置是否绘制上边框
		/// </summary>
		public bool HasTopBorder
		{
			get
			{
				return this.hasTopBorder;
			}
			set
			{
				this.hasTopBorder = value;
				// Invalidates just the one-pixel top row where the top border is drawn.
				this.Invalidate(new Rectangle(0, 0, this.Width, 1));
			}
		}

		/// <summary>
		/// 获取或设置是否绘制右边框
		/// </summary>
		public bool HasRightBorder
		{
			get
			{
				return this.hasRightBorder;
			}
			set
			{
				this.hasRightBorder = value;
				// Invalidates just the one-pixel column at x = Width - 1 where the right border is
				// drawn.
				this.Invalidate(new Rectangle(this.Width - 1, 0, 1, this.Height));
			}
		}

		/// <summary>
		/// 获取或设置是否绘制底边框
		/// </summary>
		public bool HasBottomBorder
		{
			get
			{
				return this.hasBottomBorder;
			}
			set
			{
				this.hasBottomBorder = value;
				// Invalidates just the one-pixel row at y = Height - 1 where the bottom border is
				// drawn.
				this.Invalidate(new Rectangle(0, this.Height - 1, this.Width, 1));
			}
		}

		/// <summary>
		/// 获取或设置控件的边框颜色
		/// </summary>
		public Color BorderColor
		{
			get
			{
				return this.borderColor;
			}
			set
			{
				this.borderColor = value;
				// Each visible edge is invalidated separately, so only border pixels are repainted
				// rather than the whole grid; hidden sides are skipped.
				if (this.hasLeftBorder)
				{
					this.Invalidate(new Rectangle(0, 0, 1, this.Height));
				}
				if (this.hasTopBorder)
				{
					this.Invalidate(new Rectangle(0, 0, this.Width, 1));
				}
				if (this.hasRightBorder)
				{
					this.Invalidate(new Rectangle(this.Width - 1, 0, 1, this.Height));
				}
				if (this.hasBottomBorder)
				{
					this.Invalidate(new Rectangle(0, this.Height - 1, this.Width, 1));
				}
			}
		}

		/// <summary>
		/// 获取或设置子项的边框颜色
		/// </summary>
		public Color ItemBorderColor
		{
			get
			{
				return this.itemBorderColor;
			}
			set
			{
				this.itemBorderColor = value;
				// drawItem blends this colour with ItemBorderAlpha to outline every tile, so the
				// whole control is repainted.
				this.Invalidate();
			}
		}

		/// <summary>
		/// 获取或设置Item的背景色
		/// </summary>
		public Color ItemBackColor
		{
			get
			{
				return this.itemBackColor;
			}
			set
			{
				this.itemBackColor = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// 获取或设置Item被选中后的背景色
		/// </summary>
		public Color SelectedItemBackColor
		{
			get
			{
				return this.selectedItemBackColor;
			}
			set
			{
                // No repaint is requested here; the new colour appears the next time the selected
                // tile is drawn.
                this.selectedItemBackColor = value;
			}
		}

		/// <summary>
		/// 获取或设置当前选中时标题文字的颜色
		/// </summary>
		[Description("当前选中时标题文字的颜色")]
		public Color SelectedHeaderColor
		{
			get
			{
				return this.selectedHeaderColor;
			}
			set
			{
				this.selectedHeaderColor = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// 获取或设置当前选中时描述1文字的颜色
		/// </summary>
		[Description("当前选中时描述1文字的颜色")]
		public Color SelectedSub1HeaderColor
		{
			get
			{
				return this.selectedSub1HeaderColor;
			}
			set
			{
                this.selectedSub1HeaderColor = value;
                this.Invalidate();
			}
		}

		/// <summary>
		/// 获取或设置当前选中时描述2文字的颜色
		/// </summary>
		[Description("当前选中时描述2文字的颜色")]
		public Color SelectedSub2HeaderColor
		{
			get
			{
				return this.selectedSub2HeaderColor;
			}
			set
			{
                this.selectedSub2HeaderColor = value;
                this.Invalidate();
			}
		}

		/// <summary>
		/// 获取或设置当前选中时顶部描述1文字的颜色
		/// </summary>
		[Description("当前选中时顶部描述1文字的颜色")]
		public Color SelectedSub1TopHeaderColor
		{
			get
			{
				return this.selectedSub1TopHeaderColor;
			}
			set
			{
                this.selectedSub1TopHeaderColor = value;
                this.Invalidate();
			}
		}

		/// <summary>
		/// 获取或设置当前选中时顶部描述2文字的颜色
		/// </summary>
		[Description("当前选中时顶部描述2文字的颜色")]
		public Color SelectedSub2TopHeaderColor
		{
			get
			{
				return this.selectedSub2TopHeaderColor;
			}
			set
			{
                this.selectedSub2TopHeaderColor = value;
                this.Invalidate();
			}
		}
	
		/// <summary>
		/// 标题文字的颜色
		/// </summary>
		public Color ItemHeaderForeColor
		{
			get
			{
				return this.itemHeaderForeColor;
			}
			set
			{
				// No repaint is requested; the colour is used the next time drawHeaderText runs
				// for a tile that is not selected.
				this.itemHeaderForeColor = value;
			}
		}

		/// <summary>
		/// 标题文字的大小
		/// </summary>
		public Font ItemHeaderFont
		{
			get
			{
				return this.itemHeaderFont;
			}
			set
			{
				this.itemHeaderFont = value;
				// Every header is drawn with this font, so the whole control is invalidated.
				this.Invalidate();
			}
		}

        /// <summary>
        /// 描述1文字的颜色
        /// </summary>
        public Color ItemSub1HeaderForeColor
        {
            get
            {
                return this.itemSub1HeaderForeColor;
            }
            set
            {
                this.itemSub1HeaderForeColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 描述1文字的大小
        /// </summary>
        public Font ItemSub1HeaderFont
        {
            get
            {
                return this.itemSub1HeaderFont;
            }
            set
            {
                this.itemSub1HeaderFont = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 描述2文字的颜色
        /// </summary>
        public Color ItemSub2HeaderForeColor
        {
            get
            {
                return this.itemSub2HeaderForeColor;
            }
            set
            {
                this.itemSub2HeaderForeColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 描述2文字的大小
        /// </summary>
        public Font ItemSub2HeaderFont
        {
            get
            {
                return this.itemSub2HeaderFont;
            }
            set
            {
                this.itemSub2HeaderFont = value;
                this.Invalidate();
            }
        }
		
		/// <summary>
		/// 顶部描述1文字的颜色
		/// </summary>
		public Color ItemSub1TopHeaderForeColor
		{
			get
			{
				return this.itemSub1TopHeaderForeColor;
			}
			set
			{
				this.itemSub1TopHeaderForeColor = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// 顶部描述1文字的大小
		/// </summary>
		public Font ItemSub1TopHeaderFont
		{
			get
			{
				return this.itemSub1TopHeaderFont;
			}
			set
			{
				this.itemSub1TopHeaderFont = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// 顶部描述2文字的颜色
		/// </summary>
		public Color ItemSub2TopHeaderForeColor
		{
			get
			{
				return this.itemSub2TopHeaderForeColor;
			}
			set
			{
				this.itemSub2TopHeaderForeColor = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// 顶部描述2文字的大小
		/// </summary>
		public Font ItemSub2TopHeaderFont
		{
			get
			{
				return this.itemSub2TopHeaderFont;
			}
			set
			{
				this.itemSub2TopHeaderFont = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// 获取或设置选中子项阴影的宽度
		/// </summary>
		[DefaultValue(0)]
        public int SelectedShoadowWidth
        {
            get
            {
                return this.selectedShadowWidth;
            }
            set
            {
                // How far, in pixels, DrawBorderShadow grows the outer rounded path beyond the
                // tile on each side. At 0, the filled ring shrinks to the thin sliver where the
                // tile path, one pixel larger to the right and bottom, differs from the outer
                // path.
                this.selectedShadowWidth = value;
            }
        }

		/// <summary>
		/// 获取或设置选中子项阴影的的边框色
		/// </summary>
		public Color SelectedShadowBorderColor
		{
			get
			{
				return this.selectedShadowBorderColor;
			}
			set
			{
				this.selectedShadowBorderColor = value;
				// Only the selected tile's rectangle is invalidated. -1 means nothing is selected,
				// so there is nothing to repaint.
				if (this.selectedIndex != -1)
				{
					this.Invalidate(this.getItemRectangle(this.selectedIndex));
				}
			}
		}

		/// <summary>
		/// 获取或设置选中子项阴影的颜色
		/// </summary>
		public Color SelectedShadowColor
		{
			get
			{
				return this.selectedShadowColor;
			}
			set
			{
				this.selectedShadowColor = value;
				this.Invalidate();
				if (this.selectedIndex != -1)
				{
					this.Invalidate(this.getItemRectangle(this.selectedIndex));
				}
			}
		}

		/// <summary>
		/// 当前项的透明度
		/// </summary>
		[DefaultValue(125)]
		public int Alpha
		{
			get
			{
				return this.alpha;
			}
			set
			{
				// Redraws the selected tile at once through CreateGraphics instead of invalidating
				// it. With no selection, drawItem ignores the -1 index.
				this.alpha = value;
				this.paintItem(this.SelectedIndex);
			}
		}

		/// <summary>
		/// 子项被选中后获得的透明边框的颜色透明度
		/// </summary>
		[DefaultValue(75)]
		public int ItemBorderAlpha
		{
			get
			{
				return this.itemBorderAlpha;
			}
			set
			{
				// Used as the alpha channel of the tile outline in drawItem:
				// Color.FromArgb(ItemBorderAlpha, ItemBorderColor). The default of 75 out of 255
				// gives a faint line; a value outside 0 to 255 makes Color.FromArgb throw while
				// painting.
				this.itemBorderAlpha = value;
			}
		}


        /// <summary>
        /// 底部栏高度
        /// </summary>
        [DefaultValue(30)]
        public int BottomBlank
		{
            get
            {
                return this.bottomBlank;
            }
            set
            {
                // Space reserved at the bottom for the page strip. It reduces the height that
                // calMatrixOfPage divides into rows, and drawTurnPage and the page-arrow hit tests
                // measure upward from the control's bottom by this amount.
                this.bottomBlank = value;
                this.calMatrixOfPage();
                this.Invalidate();
            }
        }



        /// <summary>
        /// 公共底部栏对象高度
        /// </summary>
        public int BottomHeight
        {
            get
            {
                return bottomHeight;
            }
            set
            {
                // Also subtracted from the height available for rows, but it does not move the
                // page strip. OnPaint uses it only to decide whether the painted area reaches the
                // strip.
                bottomHeight = value;
                calMatrixOfPage();
                Invalidate();
            }
        }

		/// <summary>
		/// 获取或设置是否最后一项出现还有更多提示
		/// </summary>
		public bool HasMore
		{
			get
			{
				return this.hasMore;
			}
			set
			{
				// When true, every tile drawn gets the grey corner triangle from drawMorePolygon.
				// No repaint is requested here.
				this.hasMore = value;
			}
		}

		/// <summary>
		/// 获取或设置Item底部是否打虚线
		/// </summary>
		public bool HasDashBottomLine
		{
			get
			{
				return this.hasDashBottomLine;
			}
			set
			{
				this.hasDashBottomLine = value;
				// When on, drawItemBackground adds a dashed grey line along the bottom edge of
				// each tile.
				this.Invalidate();
			}
		}

		/// <summary>
		/// 获取或设置标题文字多行显示
		/// </summary>
		public bool WordWrap
		{
			get
			{
				return this.wordWrap;
			}
			set
			{
                // Switches drawHeaderText between wrapping the header over several lines and
                // cutting it to a single line with an ellipsis. It takes effect on the next paint.
                this.wordWrap = value;
			}
		}

		/// <summary>
		/// 获取或设置当前子项绘制描述1文字
		/// </summary>
		public bool HasSub1HeaderText
		{
			get
			{
				return this.hasSub1HeaderText;
			}
			set
			{
                // Together with HasSub2HeaderText, this picks the bottom caption layout in
                // drawSubBottomHeaderText and sets how much height drawHeaderText leaves for the
                // header.
                this.hasSub1HeaderText = value;
			}
		}

		/// <summary>
		/// 获取或设置当前子项绘制描述2文字
		/// </summary>
		public bool HasSub2HeaderText
		{
			get
			{
				return this.hasSub2HeaderText;
			}
			set
			{
                // When on without caption 1, bottom caption 2 is drawn only for items whose
                // HasSubhander2 is true.
                this.hasSub2HeaderText = value;
			}
		}

		/// <summary>
		/// 获取或设置当前子项绘制顶部描述1文字
		/// </summary>
		public bool HasSub1TopHeaderText
		{
			get
			{
				return this.hasSub1TopHeaderText;
			}
			set
			{
                // Together with HasSub2TopHeaderText, this picks the layout used by
                // drawSubTopHeaderText.
                this.hasSub1TopHeaderText = value;
			}
		}

		/// <summary>
		/// 获取或设置当前子项绘制顶部描述2文字
		/// </summary>
		public bool HasSub2TopHeaderText
		{
			get
			{
				return this.hasSub2TopHeaderText;
			}
			set
			{
                this.hasSub2TopHeaderText = value;
			}
		}

		/// <summary>
		/// 是否多选项目
		/// </summary>
		public bool MulSelectedItem
		{
			get
			{
				return this.mulSelectedItem;
			}
			set
			{
				// When on, drawItem colours each tile by its own SelectedStatus (1 means selected)
				// and ignores both the state colour table and SelectedIndex when choosing the
				// background.
				this.mulSelectedItem = value;
			}
		}

		/// <summary>
		/// Default tile size until it is changed. calMatrixOfPage divides the control's size by
		/// this size plus Margin.
		/// </summary>
		private Size itemSize = new Size(60, 30);
		ZenrarenGridListViewItemCollection zenrarenGridListViewItemCollection = new ZenrarenGridListViewItemCollection();
		/// <summary>
		/// -1 means no selection; fillSampleItems sets it to 1 for the designer preview.
		/// </summary>
		private int selectedIndex = -1;
		private Hashtable stateColorTable = new Hashtable();
		/// <summary>
		/// Both counts start at 1, so PageCapcity is not zero before calMatrixOfPage first runs.
		/// </summary>
		private int hCount = 1;
		private int vCount = 1;
		private bool hasLeftBorder = true;
		private bool hasTopBorder = true;
		private bool hasRightBorder = true;
		private bool hasBottomBorder = true;
		private Color borderColor = Color.FromArgb(218, 218, 218);
		private Color itemBorderColor = Color.FromArgb(135, 135, 135);
		private Color itemBackColor = Color.White;
		private Color selectedItemBackColor = Color.White;
		private Color selectedHeaderColor = Color.Black;
		private Color selectedSub1HeaderColor = Color.Black;
		private Color selectedSub2HeaderColor = Color.Black;
		private Color selectedSub1TopHeaderColor = Color.Black;
		private Color selectedSub2TopHeaderColor = Color.Black;
		private Color itemHeaderForeColor = SystemColors.ControlText;
		private Font itemHeaderFont = Control.DefaultFont;
		private Color itemSub1HeaderForeColor = Color.FromArgb(102, 102, 102);
		private Font itemSub1HeaderFont = Control.DefaultFont;
		private Color itemSub2HeaderForeColor = Color.FromArgb(102, 102, 102);
		private Font itemSub2HeaderFont = Control.DefaultFont;
		private Color itemSub1TopHeaderForeColor = Color.FromArgb(102, 102, 102);
		private Font itemSub1TopHeaderFont = Control.DefaultFont;
		private Color itemSub2TopHeaderForeColor = Color.FromArgb(102, 102, 102);
		private Font itemSub2TopHeaderFont = Control.DefaultFont;
		private Color selectedShadowBorderColor = Color.Red;
		private Color selectedShadowColor = Color.FromArgb(238, 238, 238);
		private int alpha = 125;
		private int itemBorderAlpha = 75;
		/// <summary>
		/// Arrow images for the page strip. drawTurnPage and the page-area hit tests both use their
		/// sizes, so changing an image also moves its clickable area.
		/// </summary>
		private Image imageNextPage = Resources.下一页;
		private Image imagePrePage = Resources.上一页;
		private int bottomBlank = 30;
		/// <summary>
		/// Zero-based current page; OnSizeChanged resets it to 0.
		/// </summary>
		private int pageIndex;
		private bool hasMore;
		private bool hasDashBottomLine;
		private int selectedShadowWidth;



        /// <summary>
        /// Press point in client coordinates. OnMouseDown sets it, and it is cleared to Point.Empty
        /// after each release has been handled.
        /// </summary>
        private Point mouseDownPoint = Point.Empty;
		/// <summary>
		/// Item index the text animation runs on, taken from selectedIndex when Animate is called.
		/// </summary>
		private int animateIndex;
		private string animateText;
		/// <summary>
		/// Grows by one point on each timer tick, starting from 20. The run ends once the size
		/// passes 32, so 13 frames are drawn, at sizes 20 to 32.
		/// </summary>
		private int animateFontSize = 20;
		/// <summary>
		/// Set by EndEdit and cleared by BeginEdit; it only decides whether the Items setter
		/// repaints.
		/// </summary>
		private bool editFinished;
		private bool hasSub1HeaderText = true;
		private bool hasSub2HeaderText = false;
		private bool hasSub1TopHeaderText = false;
		private bool hasSub2TopHeaderText = false;
		/// <summary>
		/// Height subtracted, together with BottomBlank, from the space calMatrixOfPage divides
		/// into rows; 0 by default.
		/// </summary>
		private int bottomHeight;
        private bool mulSelectedItem = false;
        private System.Windows.Forms.Timer animateTimer;

        private Label animateLabel;

        /// <summary>
        /// Height that drawHeaderText keeps free below the header for the bottom captions. The
        /// constructor sets it to the taller line height of the two caption fonts, and
        /// drawHeaderText overwrites it for each item.
        /// </summary>
        private int subHeaderTextHeight;

        private bool wordWrap;

        /// <summary>
        /// 初始化<see cref="ZenrarenGridListViewExBottomForTable"/>
        /// </summary>
        public ZenrarenGridListViewExBottomForTable()
		{
			// UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer makes all drawing
			// happen in OnPaint through an off-screen buffer. ResizeRedraw repaints the whole
			// control on every resize.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // A single sample character is measured in each caption font to get its line height,
            // and the taller result sizes the caption band.
            int subHeader1Height = TextRenderer.MeasureText("菜", this.itemSub1HeaderFont).Height;
            int subHeader2Height = TextRenderer.MeasureText("菜", this.itemSub2HeaderFont).Height;
            this.subHeaderTextHeight = ((subHeader1Height > subHeader2Height) ? subHeader1Height : subHeader2Height);
            this.animateLabel = new Label();
            this.animateLabel.Text = "+1";
            this.animateLabel.Font = Font;
            this.animateLabel.AutoSize = true;
            this.animateLabel.ForeColor = Color.Red;
            this.animateLabel.BackColor = Color.Transparent;
            this.animateLabel.Visible = false;
            base.Controls.Add(this.animateLabel);
			// A Windows Forms timer ticks on the UI thread, so animateTimer_Tick can draw on the
			// control directly. 10 ms asks for about a hundred ticks a second, though the timer's
			// real resolution may be coarser.
			this.animateTimer = new System.Windows.Forms.Timer();
			this.animateTimer.Interval = 10;
			this.animateTimer.Tick += new EventHandler(this.animateTimer_Tick);
		}

        /// <summary>
        /// 当没有数据看到样式时，构造一份数据用来绘制
        /// </summary>
        private void fillSampleItems()
		{
			// Fills only when the collection is empty, so items already present are kept. Each
			// sample gets a numbered header and four fixed captions; string.Format with no
			// placeholders returns those captions unchanged.
			if (this.zenrarenGridListViewItemCollection.Count == 0)
			{
				for (int i = 0; i < 30; i++)
				{
					this.zenrarenGridListViewItemCollection.Add(string.Format ("项目{0}", i + 1), string.Format("描述1", new object[0]), string.Format("描述2", new object[0]), string.Format("描述3", new object[0]), string.Format("描述4", new object[0]));
				}
			}
			// Runs on every designer read of Items, even when the items were already present.
			this.selectedIndex = 1;
		}

        /// <summary>
        /// 自定义绘制
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaint(PaintEventArgs pevent)
		{   
            base.OnPaint(pevent);
            if (this.Items != null)
			{
				// endIndex is the smaller of the list length and the first index of the next page.
				// For example, with 25 items at 12 per page, page 0 draws indices 0 to 11 and page
				// 2 draws only index 24.
				int endIndex = (this.Items.Count < (this.PageIndex + 1) * this.PageCapcity) ? this.Items.Count : ((this.PageIndex + 1) * this.PageCapcity);
				for (int i = this.PageIndex * this.PageCapcity; i < endIndex; i++)
				{
					this.drawItem(pevent.Graphics, i,false);
				}
				// The page strip is drawn only when the invalid area reaches below Height -
				// BottomHeight - BottomBlank, so repainting a single tile higher up skips it.
				// Tiles are always drawn, but the paint clip leaves pixels outside the invalid
				// area untouched.
				if (pevent.ClipRectangle.Y + pevent.ClipRectangle.Height > this.Height - BottomHeight - this.BottomBlank)
				{
					this.drawTurnPage(pevent.Graphics);
				}
			}
			// The outer border is drawn last, so tiles and the page strip cannot paint over it; a
			// width of 0 turns that side off.
			ControlPaint.DrawBorder(pevent.Graphics, this.ClientRectangle, this.borderColor, this.hasLeftBorder ? 1 : 0, ButtonBorderStyle.Solid, this.borderColor, this.hasTopBorder ? 1 : 0, ButtonBorderStyle.Solid, this.borderColor, this.hasRightBorder ? 1 : 0, ButtonBorderStyle.Solid, this.borderColor, this.hasBottomBorder ? 1 : 0, ButtonBorderStyle.Solid);
		}



        /// <summary>
        /// Shorthand used by most callers: draws one tile immediately, outside the normal paint
        /// cycle.
        /// </summary>
        private void paintItem(int itemIndex)
		{
			this.paintItem(itemIndex, true);
		}

		private void paintItem(int itemIndex, bool isRedraw)
		{
			// Draws straight onto the screen through CreateGraphics, bypassing OnPaint's double
			// buffer, so the change shows without waiting for a WM_PAINT. The Graphics is disposed
			// once the tile is drawn.
			using (Graphics graphics = this.CreateGraphics())
			{
				this.drawItem(graphics, itemIndex,isRedraw);
			}
		}

        public void ReDrawItem(int itemIndex)
        {
            // Public route to redraw a single tile at once. An index outside 0 to Count - 1 draws
            // nothing, because drawItem checks the range.
            this.paintItem(itemIndex, true);
        }

		/// <summary>
		/// 绘制子对象
		/// </summary>
		/// <param name="graphics">System.Drawing.Graphics 对象以绘制控件图形</param>
		/// <param name="itemIndex">要操作项的索引</param>
		private void drawItem(Graphics graphics, int itemIndex,bool isRedraw)
		{
			// Out-of-range indices, including -1 when nothing is selected, are ignored, so callers
			// can pass selectedIndex without checking it first.
			if (itemIndex <= this.Items.Count - 1 && itemIndex >= 0)
			{
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				// The position comes from the index within its page. With 12 items per page, item
				// 14 is drawn in slot 2.
				Rectangle rectangle = this.getItemRectangle(itemIndex % this.PageCapcity);
				// The selection shadow is drawn before the tile body, so the body covers its inner
				// part and only the ring around the tile stays visible.
				if (itemIndex == this.SelectedIndex)
				{
					this.drawSelectedItemShadowColor(graphics, rectangle, this.SelectedShadowColor, this.SelectedShadowBorderColor, itemIndex);
				}
				ZenrarenGridListViewItem item = this.Items[itemIndex];
				// The drawn rectangle is stored on the item each time it is painted.
				item.itemRectangle = rectangle;
				Color itemBackPaintColor = this.itemBackColor;//获取默认背景色
				// An item colour equal to Color.White is treated as unset, and ItemBackColor is
				// used instead.
				if (Color.White != item.ItemColor)
				{
                    itemBackPaintColor = item.ItemColor;
				}
				Color selectedPaintColor = this.SelectedItemBackColor;
				if (Color.White != item.ItemSelectedColor)
				{
					// Only this item takes its own selected colour; SelectedItemBackColor is kept
					// for the others.
					selectedPaintColor = item.ItemSelectedColor;
				}
                // Background precedence: a StateColorTable entry for the item's Status wins;
                // otherwise the selected colour for the selected item; otherwise the item's own
                // colour or the default. MulSelectedItem, below, overrides all of these.
                Color color = itemBackPaintColor;
                if ((this.stateColorTable != null && this.stateColorTable.Count > 0 && this.stateColorTable.ContainsKey(this.Items[itemIndex].Status)))
                {
                    color = ((Color)this.stateColorTable[this.Items[itemIndex].Status]);
                }
                else if (itemIndex == this.SelectedIndex)
                {
                    color = selectedPaintColor;
                }
                if (this.mulSelectedItem)
				{
					if (item.SelectedStatus == 1)
					{
                        color = selectedPaintColor;
                    }
					else
					{
                        color = itemBackPaintColor;
					}
				}
                // The outline is ItemBorderColor with ItemBorderAlpha as its alpha. With the
                // defaults this is grey 135,135,135 at 75 out of 255 opacity.
                this.drawItemBackground(graphics, rectangle, Color.FromArgb(this.itemBorderAlpha, this.ItemBorderColor), color);
                // One args object serves both draw events. Handled is reset to false before each
                // event, so a header handler cannot suppress the captions.
                ZenrarenGridListViewExDrawEventArgs drawEventArgs = new ZenrarenGridListViewExDrawEventArgs(graphics, rectangle, this.Items[itemIndex], itemIndex);
				drawEventArgs.Handled = false;
				if (this.drawHeaderHandler != null)
				{
					this.drawHeaderHandler(this, drawEventArgs);
				}
				// The built-in header text is drawn only if no OnDrawHeader handler set Handled.
				if (!drawEventArgs.Handled)
				{
					this.drawHeaderText(graphics, rectangle, itemIndex);
				}
				drawEventArgs.Handled = false;
				if (this.drawSubHeaderHandler != null)
				{
					this.drawSubHeaderHandler(this, drawEventArgs);
				}
				// Setting Handled in OnDrawSubHeader suppresses the top and bottom captions
				// together, including the item's bottomText.
				if (!drawEventArgs.Handled)
				{
					this.drawSubTopHeaderText(graphics, rectangle, itemIndex);
					this.drawSubBottomHeaderText(graphics, rectangle, itemIndex);
				}
				// When HasMore is set, the corner triangle is drawn last, on top of the captions.
				if (this.hasMore)
				{
					this.drawMorePolygon(graphics, rectangle);
				}
			}
		}

		/// <summary>
		/// 绘制子对象的边框
		/// </summary>
		/// <param name="graphics">用于雕琢子对象边框的 System.Drawing.Graphics 对象</param>
		/// <param name="rectangle">指定子对象的 System.Drawing.Rectangle </param>
		/// <param name="lineColor">边框颜色 , System.Drawing.Color </param>
		/// <param name="fillColor">背景颜色 , System.Drawing.Color </param>
		private void drawItemBackground(Graphics graphics, Rectangle rectangle, Color lineColor, Color fillColor)
		{
			// Builds a rounded-rectangle path through GraphicsPathHelper with 4 as the corner
			// size, fills it, and then outlines the same path, so the outline lies on the fill's
			// edge.
			using (GraphicsPath graphicsPath = GraphicsPathHelper.CreatePath(rectangle, 4, RoundStyle.All, false))
			{
				using (Brush brush = new SolidBrush(fillColor))
				{
					graphics.FillPath(brush, graphicsPath);
				}
				using (Pen pen = new Pen(lineColor))
				{
					graphics.DrawPath(pen, graphicsPath);
				}
				if (this.hasDashBottomLine)
				{
					// With width 0 on three sides, ControlPaint.DrawBorder draws only the bottom
					// side, dashed in grey; lineColor has no effect on the hidden sides.
					ControlPaint.DrawBorder(graphics, rectangle, lineColor, 0, ButtonBorderStyle.Solid, lineColor, 0, ButtonBorderStyle.Solid, lineColor, 0, ButtonBorderStyle.Solid, Color.FromArgb(138, 138, 138), 1, ButtonBorderStyle.Dashed);
				}
			}
		}

		/// <summary>
		/// 绘制标题文字
		/// </summary>
		/// <param name="graphics">用于绘制表头的System.Drawing.Graphics对象</param>
		/// <param name="rectangleItem">当前项位置 , System.Drawing.Rectangle </param>
		/// <param name="itemIndex">当前项索引</param>
		private void drawHeaderText(Graphics graphics, Rectangle rectangleItem, int itemIndex)
		{
			// The selected tile uses SelectedHeaderColor; every other tile uses
			// ItemHeaderForeColor.
			Color foreColor = this.ItemHeaderForeColor;
			if (itemIndex == this.SelectedIndex)
			{
				foreColor = this.SelectedHeaderColor;
			}

            //判断是是否有子文字数据
            if (!HasSub1HeaderText && !HasSub2HeaderText)
            {
                // With no bottom captions, the header may use the full tile height below its 10 px
                // top offset.
                subHeaderTextHeight = 0;
            }
            else if (HasSub2HeaderText && !Items[itemIndex].HasSubhander2)//看看文字2是否有数据   
            {
                // The first caption, when on, is still drawn below the header.
                subHeaderTextHeight = HasSub1HeaderText ? TextRenderer.MeasureText("菜", itemSub1HeaderFont).Height : 0;
            }
            else if (HasSub2HeaderText && Items[itemIndex].HasSubhander2)
            {
                // When caption 2 is on and the item has one, only the caption-2 font height is
                // reserved. When only caption 1 is on, no branch matches and the height left by
                // the previous item or by the constructor is used.
                subHeaderTextHeight = TextRenderer.MeasureText("菜", itemSub2HeaderFont).Height;                
            }

            // The header box starts 10 px below the tile top and is ItemSize.Height -
            // subHeaderTextHeight - 3 tall. For example, a 30 px tile with a 13 px band gives a 14
            // px box from y + 10, and the text is centred in it.
            if (this.wordWrap)
            {
                TextRenderer.DrawText(graphics, Items[itemIndex].HeaderText, ItemHeaderFont, new Rectangle(rectangleItem.X, rectangleItem.Y+10, rectangleItem.Width, rectangleItem.Height - subHeaderTextHeight-3), foreColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
			}
			else
			{
				// Without wrapping, the header is kept to one line and cut with an ellipsis;
				// NoPadding drops the side padding TextRenderer would otherwise add.
				TextRenderer.DrawText(graphics, Items[itemIndex].HeaderText, ItemHeaderFont, new Rectangle(rectangleItem.X, rectangleItem.Y+10, rectangleItem.Width, rectangleItem.Height - subHeaderTextHeight-3), foreColor, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
			}
		}

		/// <summary>
		/// 绘制顶部描述文字
		/// </summary>
		/// <param name="graphics">System operation for plotting the child object Drawing.Graphics object</param>
		/// <param name="rectangle">specifies a sub System.Drawing.Rectangle target position</param>
		/// <param name="itemIndex">sub-target index location</param>
		private void drawSubTopHeaderText(Graphics graphics, Rectangle rectangle, int itemIndex)
		{
			// Nothing is drawn when both top captions are off.
			if (!this.HasSub1TopHeaderText && !this.HasSub2TopHeaderText)
			{
				return;
			}
            Color sub1Color = this.itemSub1TopHeaderForeColor;
            Color sub2Color = this.itemSub2TopHeaderForeColor;
            // The selected tile switches both top captions to their selected colours.
            if (itemIndex == this.SelectedIndex)
            {
                sub1Color = this.SelectedSub1TopHeaderColor;
                sub2Color = this.SelectedSub2TopHeaderColor;
            }
            // A single caption is centred across the tile, 2 px below its top, with caption 1
            // shifted 2 px further right. With both captions on, caption 1 starts at the left and
            // caption 2 ends at the right edge, each in a half-width box.
            if (this.HasSub1TopHeaderText && !this.HasSub2TopHeaderText)
            {
                using (Brush brush = new SolidBrush(sub1Color))
                {
                    // MeasureString gives the text width, so the box can start at the centred x.
                    // For example, a 60 px tile with 20 px of text starts at X + 2 + 20.
                    SizeF p2 = graphics.MeasureString(this.Items[itemIndex].Sub1TopHeaderText, this.itemSub1TopHeaderFont);
                    graphics.DrawString(this.Items[itemIndex].Sub1TopHeaderText, this.itemSub1TopHeaderFont, brush, new RectangleF((float)(rectangle.X + 2 + (rectangle.Size.Width - p2.Width) / 2.0), rectangle.Y + 2f, rectangle.Width, p2.Height));
                }
            }
            else if (!this.HasSub1TopHeaderText && this.HasSub2TopHeaderText)
            {
                // Caption 2 alone is skipped for items whose HasSubhander2 is false; the branch
                // with both captions draws it without this check.
                if (!this.Items[itemIndex].HasSubhander2)
                {
                    return;
                }
                using (Brush brush = new SolidBrush(sub2Color))
                {
                    SizeF p2 = graphics.MeasureString(this.Items[itemIndex].Sub2TopHeaderText, this.itemSub2TopHeaderFont);
                    graphics.DrawString(this.Items[itemIndex].Sub2TopHeaderText, this.itemSub2TopHeaderFont, brush, new RectangleF((float)(rectangle.X + (rectangle.Size.Width - p2.Width) / 2.0), rectangle.Y + 2f, rectangle.Width, p2.Height));
                }
            }
            else
            {
                using (Brush brush = new SolidBrush(sub1Color))
                {
                    SizeF p2 = graphics.MeasureString(this.Items[itemIndex].Sub1TopHeaderText, this.itemSub1TopHeaderFont);
                    graphics.DrawString(this.Items[itemIndex].Sub1TopHeaderText, this.itemSub1TopHeaderFont, brush, new RectangleF(rectangle.X + 2, rectangle.Y + 2f, rectangle.Width / 2f, p2.Height));
                }
                using (Brush brush = new SolidBrush(sub2Color))
                {
                    SizeF p2 = graphics.MeasureString(this.Items[itemIndex].Sub2TopHeaderText, this.itemSub2TopHeaderFont);
                    // Starting at X + Width - textWidth puts the end of the text on the tile's
                    // right edge. For example, a 60 px tile with 18 px of text starts at X + 42.
                    graphics.DrawString(this.Items[itemIndex].Sub2TopHeaderText, this.itemSub2TopHeaderFont, brush, new RectangleF(rectangle.X + (rectangle.Width - p2.Width), rectangle.Y + 2f, rectangle.Width / 2f, p2.Height));
                }
            }
		}

		/// <summary>
		/// 绘制底部描述文字
		/// </summary>
		/// <param name="graphics">System operation for plotting the child object Drawing.Graphics object</param>
		/// <param name="rectangle">specifies a sub System.Drawing.Rectangle target position</param>
		/// <param name="itemIndex">sub-target index location</param>
		private void drawSubBottomHeaderText(Graphics graphics, Rectangle rectangle, int itemIndex)
		{
            // Returns early when both bottom captions are off, which also skips the item's
            // bottomText.
            if (!this.HasSub1HeaderText && !this.HasSub2HeaderText)
            {
                return;
            }
            Color sub1Color = this.itemSub1HeaderForeColor;
            Color sub2Color = this.itemSub2HeaderForeColor;
            if (itemIndex == this.SelectedIndex)
            {
                sub1Color = this.SelectedSub1HeaderColor;
                sub2Color = this.SelectedSub2HeaderColor;
            }
            // Same layout as the top captions, but each box is placed so its bottom sits 3 px
            // above the tile's bottom edge.
            if (this.HasSub1HeaderText && !this.HasSub2HeaderText)
            {
                using (Brush brush = new SolidBrush(sub1Color))
                {
                    SizeF p2 = graphics.MeasureString(Items[itemIndex].Sub1HeaderText, itemSub1HeaderFont);
                    // For example, a tile at Y = 0 that is 30 px tall, with a 13 px text height,
                    // puts the caption's box top at 30 - 13 - 3 = 14.
                    graphics.DrawString(Items[itemIndex].Sub1HeaderText, itemSub1HeaderFont, brush, new RectangleF((float)(rectangle.X + 2 + (rectangle.Size.Width - p2.Width) / 2.0), rectangle.Y + rectangle.Height - p2.Height - 3f, rectangle.Width, p2.Height));
                }
            }
            else if (!this.HasSub1HeaderText && this.HasSub2HeaderText)
            {
                // As with the top captions, caption 2 alone is drawn only for items that report
                // HasSubhander2.
                if (!Items[itemIndex].HasSubhander2)
                {
                    return;
                }
                using (Brush brush = new SolidBrush(sub2Color))
                {
                    SizeF p2 = graphics.MeasureString(Items[itemIndex].Sub2HeaderText, itemSub2HeaderFont);
                    graphics.DrawString(Items[itemIndex].Sub2HeaderText, itemSub2HeaderFont, brush, new RectangleF((float)(rectangle.X + (rectangle.Size.Width - p2.Width) / 2.0), rectangle.Y + rectangle.Height - p2.Height - 3f, rectangle.Width, p2.Height));
                }
            }
            else
            {
                using (Brush brush = new SolidBrush(sub1Color))
                {
                    SizeF p2 = graphics.MeasureString(Items[itemIndex].Sub1HeaderText, itemSub1HeaderFont);
                    graphics.DrawString(Items[itemIndex].Sub1HeaderText, itemSub1HeaderFont, brush, new RectangleF(rectangle.X + 2, rectangle.Y + rectangle.Height - p2.Height - 3f, rectangle.Width / 2f, p2.Height));
                }
                using (Brush brush = new SolidBrush(sub2Color))
                {
                    SizeF p2 = graphics.MeasureString(Items[itemIndex].Sub2HeaderText, itemSub2HeaderFont);
                    graphics.DrawString(Items[itemIndex].Sub2HeaderText, itemSub2HeaderFont, brush, new RectangleF(rectangle.X + (rectangle.Width - p2.Width), rectangle.Y + rectangle.Height - p2.Height - 3f, rectangle.Width / 2f, p2.Height));
                }
            }
            // When present, bottomText is drawn centred in a 20 px band that ends 3 px above the
            // tile's bottom, using the caption-2 font and the control's ForeColor, on top of any
            // caption already there.
            if (!string.IsNullOrEmpty(Items[itemIndex].bottomText))
            {
                TextRenderer.DrawText(graphics, Items[itemIndex].bottomText, itemSub2HeaderFont, new Rectangle(rectangle.X, rectangle.Y + rectangle.Height - 20 - 3, rectangle.Width, 20), this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }

        }

		/// <summary>
		/// 当还有更多时绘制的提示标记
		/// </summary>
		/// <param name="graphics">用来绘制的 System.Drawing.Graphics 对象</param>
		/// <param name="rectangle">指定一个子项真的提示的矩形 , System.Drawing.Rectangle 对象</param>
		private void drawMorePolygon(Graphics graphics, Rectangle rectangle)
		{
			// A right triangle with 10 px legs whose right angle sits 5 px in from the tile's
			// bottom-right corner. For a tile spanning (0,0) to (60,30), the points are (55,25),
			// (45,25) and (55,15).
			using (Brush brush = new SolidBrush(Color.FromArgb(170, 170, 170)))
			{
				Point point = new Point(rectangle.Location.X + rectangle.Width - 5, rectangle.Location.Y + rectangle.Height - 5);
				Point point2 = new Point(point.X - 10, point.Y);
				Point point3 = new Point(point.X, point.Y - 10);
				Point[] points = new Point[]
				{
					point,
					point2,
					point3
				};
				graphics.FillPolygon(brush, points);
			}
		}

		/// <summary>
		/// Used when the selection moves. The selected index gets the shadow colours; any other
		/// index is painted over with BackColor for both fill and border, which makes
		/// DrawBorderShadow grow the outer path by one more pixel. -1 is ignored.
		/// </summary>
		private void drawItemShadow(int itemIndex)
		{
			if (itemIndex > -1)
			{
				Rectangle rectangle = this.getItemRectangle(itemIndex % this.PageCapcity);
				using (Graphics graphics = this.CreateGraphics())
				{
					if (itemIndex == this.selectedIndex)
					{
						this.drawSelectedItemShadowColor(graphics, rectangle, this.SelectedShadowColor, this.SelectedShadowBorderColor, itemIndex);
					}
					else
					{
                        this.drawSelectedItemShadowColor(graphics, rectangle, this.BackColor, this.BackColor, itemIndex);
					}
				}
			}
		}

		/// <summary>
		/// 绘制子对象阴影
		/// </summary>
		/// <param name="graphics">绘制所用的 System.Drawing.Graphics 对象</param>
		/// <param name="rectangle">指定阴影范围的 System.Drawing.Rectangle</param>
		/// <param name="shadowColor">阴影色的 System.Drawing.Color</param>
		/// <param name="shadowBorderColor">阴影边框的 System.Drawing.Color</param>
		/// <param name="itemIndex">项目在集合中的索引位置</param>
		private void drawSelectedItemShadowColor(Graphics graphics, Rectangle rectangle, Color shadowColor, Color shadowBorderColor, int itemIndex)
		{
			// item is null when itemIndex is past the end of the list; OnDrawSelectedBorder is
			// then skipped and the default shadow is drawn.
			ZenrarenGridListViewItem item = (this.Items.Count > itemIndex) ? this.Items[itemIndex] : null;
			ZenrarenGridListViewExDrawEventArgs drawEventArgs = new ZenrarenGridListViewExDrawEventArgs(graphics, rectangle, item, itemIndex);
			drawEventArgs.Handled = false;
			if (this.drawSelectedBorderHandler != null && this.Items.Count > itemIndex)
			{
				this.drawSelectedBorderHandler(this, drawEventArgs);
			}
			// A handler that sets Handled replaces the built-in shadow completely.
			if (!drawEventArgs.Handled)
			{
				this.DrawBorderShadow(graphics, rectangle, shadowColor, shadowBorderColor);
			}
		}

        /// <summary>
        /// 绘制子对象阴影
        /// </summary>
        /// <param name="graphics">绘制所用的 System.Drawing.Graphics 对象</param>
        /// <param name="rectangle">指定阴影范围的 System.Drawing.Rectangle</param>
        /// <param name="shadowColor">阴影色的 System.Drawing.Color</param>
        /// <param name="shadowBorderColor">阴影边框的 System.Drawing.Color</param>
		public void DrawBorderShadow(Graphics graphics, Rectangle rectangle, Color shadowColor, Color shadowBorderColor)
		{
			// Fills the ring between a tile-sized rounded path, one pixel larger to the right and
			// bottom, and an outer path grown by SelectedShoadowWidth on every side, then outlines
			// the outer path. For example, a 60x30 tile at (10,10) with width 3 gives an outer
			// 66x36 path at (7,7).
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			GraphicsPath graphicsPath = GraphicsPathHelper.CreatePath(new Rectangle(rectangle.X, rectangle.Y, rectangle.Width + 1, rectangle.Height + 1), 4, RoundStyle.All, false);
			// In the erase case from drawItemShadow, where the border colour equals BackColor, the
			// outer path is one pixel larger on every side.
			if (shadowBorderColor == this.BackColor)
			{
				rectangle.Inflate(1, 1);
			}
			GraphicsPath path = GraphicsPathHelper.CreatePath(new Rectangle(rectangle.X - SelectedShoadowWidth, rectangle.Y - SelectedShoadowWidth, rectangle.Width + SelectedShoadowWidth * 2, rectangle.Height + SelectedShoadowWidth * 2), 4, RoundStyle.All, false);
            Region region = new Region(graphicsPath);
			// Xor keeps only the area covered by exactly one of the two paths, which is the ring
			// around the tile.
			region.Xor(path);
			using (Brush brush = new SolidBrush(shadowColor))
			{
				graphics.FillRegion(brush, region);
			}
			using (Pen pen = new Pen(shadowBorderColor))
			{
				graphics.DrawPath(pen, path);
			}
			if (shadowBorderColor == this.BackColor)
			{
				rectangle.Inflate(-1, -1);
			}
			graphicsPath.Dispose();
			path.Dispose();
			region.Dispose();
		}

		/// <summary>
		/// 获取子对象的矩形范围
		/// </summary>
		/// <param name="itemIndex">项的索引</param>
		/// <returns></returns>
		private Rectangle getItemRectangle(int itemIndex)
		{
            // Slot position: column = index % HCount and row = index / HCount. Each cell is the
            // item size plus both margins, offset by the leading margin. With HCount 4, 60x30
            // items and margins of 3, index 5 is column 1, row 1, at (1*66 + 3, 1*36 + 3) = (69,
            // 39).
            int x = itemIndex % this.PageCapcity % this.HCount * (this.ItemSize.Width + this.Margin.Left + this.Margin.Right) + this.Margin.Left;
			int y = itemIndex % this.PageCapcity / this.HCount * (this.ItemSize.Height + this.Margin.Top + this.Margin.Bottom) + this.Margin.Top;
			return new Rectangle(x, y, this.ItemSize.Width, this.ItemSize.Height);
		}

		/// <summary>
		/// 绘制翻页提示
		/// </summary>
		/// <param name="graphics"></param>
		private void drawTurnPage(Graphics graphics)
		{
            // Nothing is drawn when everything fits on one page.
            if (this.PageCount > 1)
            {
                // The page label is one-based, for example "2/3" on the second of three pages.
                string text = string.Format("{0}/{1}", this.pageIndex + 1, this.PageCount);
                SizeF p = graphics.MeasureString(text, this.Font);
                float x = (this.Width - p.Width) / 2f;
                // The label is centred horizontally. Vertically its centre matches the arrows'
                // centre at Height - BottomBlank - imagePrePage.Height / 2, because the arrows'
                // bottom edge sits BottomBlank above the control's bottom.
                float y = this.Height - this.bottomBlank - p.Height - (this.imagePrePage.Height - p.Height) / 2f;				
                 //设置文字
                using (Brush brush = new SolidBrush(Color.FromArgb(102, 102, 102)))
                {
                    graphics.DrawString(text, Font, brush, x, y);
                }
				// The arrows sit 12 px to the left and right of the label; both take their top
				// edge from imagePrePage's height.
				graphics.DrawImage(this.imagePrePage, x - this.imagePrePage.Width - 12f, this.Height - this.bottomBlank - this.imagePrePage.Height);
				graphics.DrawImage(this.imageNextPage, x + p.Width + 12f, this.Height - this.bottomBlank - this.imagePrePage.Height);
			}
		}

        /// <summary>
        /// 预览按键按下事件，当前无实现
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			base.OnPreviewKeyDown(e);
		}

        /// <summary>
        /// 鼠标双击时的操作方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// The click point is converted to a column and row through the cell pitch.
				Point point = this.getGridPosition(e.Location);
                if (this.Items.Count > 0)
                {
                    // cellIndex counts slots row by row on the page; adding pageIndex *
                    // PageCapcity turns it into an item index. With 4 columns and 12-item pages,
                    // column 2, row 1 on page 1 gives 6 + 12 = 18.
                    int cellIndex = point.X + this.HCount * point.Y;
                    // point.X < hCount rejects clicks in the leftover strip to the right of the
                    // last column, and point.Y < vCount rejects clicks below the last row, where
                    // cellIndex would otherwise fall into another slot.
                    if (cellIndex + this.pageIndex * this.PageCapcity < this.Items.Count && point.X < this.hCount && point.Y < this.vCount)
                    {
                        if (cellIndex + this.pageIndex * this.PageCapcity != this.SelectedIndex)
                        {
                            // The selection changes without a repaint or OnListviewItemSelected.
                            // The first click of a double-click has already selected the item
                            // through OnMouseUp and SetSelectedIndexFunction.
                            this.selectedIndex = cellIndex + this.pageIndex * this.PageCapcity;
                        }
                        if (this.listviewItemDoubleClick_Event != null)
                        {
                            this.listviewItemDoubleClick_Event(this, e);
                        }
                    }
                }
			}
		}

        /// <summary>
        /// 鼠标按下时捕获
        /// </summary>
        /// <param name="mevent"></param>
        protected override void OnMouseDown(MouseEventArgs mevent)
		{
			// The press point is recorded before base.OnMouseDown raises MouseDown to subscribers.
			this.dealOnMouseDownMethod();
			base.OnMouseDown(mevent);
		}

        /// <summary>
        /// 鼠标弹起时捕获
        /// </summary>
        /// <param name="mevent"></param>
        protected override void OnMouseUp(MouseEventArgs mevent)
		{
			this.dealOnMouseUpMethod(mevent);
			base.OnMouseUp(mevent);
		}

        /// <summary>
        /// 记录鼠标按下的位置
        /// </summary>
        private void dealOnMouseDownMethod()
		{
			// Reads the cursor position and converts it to client coordinates, rather than using
			// the event's location.
			this.mouseDownPoint = this.PointToClient(Cursor.Position);
		}

        /// <summary>
        /// 鼠标弹起后的处理方式
        /// </summary>
        /// <param name="mevent"></param>
        private void dealOnMouseUpMethod(MouseEventArgs mevent)
        {
            // Returns early once the control is disposed, before PointToClient is called on it.
            if (this.IsDisposed)
            {
                return;
            }
            else
            {
                Point pos = this.PointToClient(Cursor.Position);
                // Press and release are both mapped to grid cells. A tap counts only when both
                // land in the same cell inside the grid and that cell holds an item.
                Point pressCell = this.getGridPosition(this.mouseDownPoint);
                Point releaseCell = this.getGridPosition(pos);
                // The pressed cell's item index on the current page, for example column 1, row 2
                // with 4 columns on page 0 gives 1 + 8 = 9.
                int dataIndex = pressCell.X + this.HCount * pressCell.Y + this.pageIndex * this.PageCapcity;
                if (pressCell == releaseCell && pressCell.X < this.hCount && pressCell.Y < this.vCount && dataIndex < this.zenrarenGridListViewItemCollection.Count)
                {
                    // The selection is updated before any click or arrow event, so those handlers
                    // already see the new SelectedIndex and SelectedItem.
                    this.SetSelectedIndexFunction(dataIndex, mevent);
                    if (this.listviewItemArrowClick_Event != null)
                    {
                        Rectangle arrowRectangle = this.getItemRectangle(this.SelectedIndex);
                        // Moving the full tile rectangle by (Width - 35, Height - 35) makes its
                        // top-left corner the start of the arrow area in the tile's bottom-right
                        // corner.
                        arrowRectangle.Offset(arrowRectangle.Width - 35, arrowRectangle.Height - 35);
                        if (arrowRectangle.Contains(pos))
                        {
                            if (this.ContextMenuStrip != null)
                            {
                                // The menu opens 15 px into that corner area, in control
                                // coordinates.
                                this.ContextMenuStrip.Show(this, new Point(arrowRectangle.Location.X + 15, arrowRectangle.Location.Y + 15));
                            }
                            this.listviewItemArrowClick_Event(this, mevent);
                        }
                    }
                    else
                    {
                        if (this.listviewItemClick_Event != null)
                        {
                            this.listviewItemClick_Event(this, mevent);
                        }
                        else if (this.listviewItemHSlide_Event != null && this.isHorizontalSlide(this.mouseDownPoint, pos))
                        {
                            this.listviewItemHSlide_Event(this, mevent);
                        }
                        else
                        {
                            if (this.listviewItemVSlide_Event != null && this.isVerticalSlide(this.mouseDownPoint, pos))
                            {
                                this.listviewItemVSlide_Event(this, mevent);
                            }
                        }
                    }
                }
                else
                {
                    // Any release that is not a tap on an item, such as one starting on empty
                    // space or crossing cells, goes through a chain. Down, left and right slides
                    // are tried in that order, and the page strip is checked only if none of them
                    // has a handler that matches.
                    if (this.listviewDownSlide_Event != null && this.isDownSlide(this.mouseDownPoint, pos))
                    {
                        this.listviewDownSlide_Event(this, mevent);
                    }
                    else
                    {
                        if (this.listviewForwardSlide_Event != null && this.isForwardSlide(this.mouseDownPoint, pos))
                        {
                            this.listviewForwardSlide_Event(this, mevent);
                        }
                        else
                        {
                            if (this.listviewBackwardSlide_Event != null && this.isBackwardSlide(this.mouseDownPoint, pos))
                            {
                                this.listviewBackwardSlide_Event(this, mevent);
                            }
                            else
                            {
                                // Next page is decided by where the press started; previous page
                                // is decided by where the release happened.
                                if (this.isNextPageArea(this.mouseDownPoint))
                                {
                                    this.NextPage();
                                }
                                else
                                {
                                    if (this.isPrePageArea(pos))
                                    {
                                        this.PrePage();
                                    }
                                }
                            }
                        }
                    }
                }
                // Reset so a release without a recorded press maps from (0,0).
                this.mouseDownPoint = Point.Empty;
            }
        }

        /// <summary>
        /// 设置选中项
        /// </summary>
        /// <param name="numValue"></param>
        /// <param name="mevent"></param>
        private void SetSelectedIndexFunction(int numValue,MouseEventArgs mevent)
        {
            // Tapping the item that is already selected changes nothing and raises no selection
            // event.
            if (this.selectedIndex != numValue && numValue < this.Items.Count)
            {
                int index = selectedIndex;//之前选中的对象
                this.SelectedIndex = numValue;//将selectedIndex赋值为numValue
                // The old tile is redrawn only when it is on the current page, since drawItem
                // would otherwise paint it into the slot with the same index modulo PageCapcity.
                // -1 fails this test, so nothing is erased.
                if (index >= this.PageIndex * this.PageCapcity && index < (this.PageIndex + 1) * this.PageCapcity)
                {                    
                    // drawItemShadow covers the old shadow with BackColor first, and then
                    // paintItem redraws the tile body on top of it.
                    this.drawItemShadow(index);
                    // Both tiles are repainted in full, as their captions change colour with
                    // selection.
                    this.paintItem(index);
                }
                // The new selection gets its shadow first and then its body, the same order
                // OnPaint uses.
                this.drawItemShadow(this.selectedIndex);                
                this.paintItem(this.selectedIndex);
                if (this.listviewItemSelected_Event != null)
                {                    
                    this.listviewItemSelected_Event(this, mevent);
                }
            }
        }

        /// <summary>
        /// Starts a growing red text effect on the currently selected tile; animateTimer_Tick draws
        /// each frame until the font size passes 32.
        /// </summary>
        public void Animate(string text)
        {
            // Stops any running animation and repaints the previously animated tile, if it is on
            // the current page, to erase its leftover text. animateFontSize is not reset here, so
            // a restarted run continues from the current size.
            this.animateTimer.Stop();
            if (this.animateIndex >= this.PageCapcity * this.pageIndex && this.animateIndex < this.PageCapcity * (this.pageIndex + 1))
            {
                this.paintItem(this.animateIndex);
            }
            // The animation stays on the item that was selected when it was called; later
            // selection changes do not move it.
            this.animateIndex = this.selectedIndex;
            this.animateText = text;
            this.animateTimer.Start();
        }

        private void animateTimer_Tick(object sender, EventArgs e)
		{
			// Final tick: repaints the tile to remove the text, resets the size for the next run
			// and stops the timer.
			if (this.animateFontSize > 32)
			{
				this.paintItem(this.animateIndex);
				this.animateFontSize = 20;
				this.animateTimer.Stop();
				return;
			}
			using (Graphics graphics = this.CreateGraphics())
			{
				// Repainting the tile first erases the previous, smaller text before the next size
				// is drawn.
				this.paintItem(this.animateIndex);
				// getItemRectangle receives the absolute index and reduces it modulo PageCapcity
				// itself.
				Rectangle rectangle = this.getItemRectangle(this.animateIndex);
                // The post-increment draws at the current size and enlarges the next frame; each
                // font is disposed after its frame.
                using (Font font = new Font(Control.DefaultFont.Name, this.animateFontSize++))
                {
                    // The text uses TextRenderer's default flags, so it starts at the tile's
                    // top-left. It stays only until the tile is next repainted.
                    TextRenderer.DrawText(graphics, this.animateText, font, rectangle, Color.Red);
                }
			}
		}

		private bool isHorizontalSlide(Point startPoint, Point endPoint)
		{
			// With 60x30 items: more than 20 px sideways and less than 30 px vertically.
			return Math.Abs(endPoint.X - startPoint.X) > this.ItemSize.Width / 3 && Math.Abs(endPoint.Y - startPoint.Y) < this.ItemSize.Height;
		}

		private bool isVerticalSlide(Point startPoint, Point endPoint)
		{
			// With 30 px tall items, more than 10 px vertically and less than 10 px sideways.
			return Math.Abs(endPoint.X - startPoint.X) < 10 && Math.Abs(endPoint.Y - startPoint.Y) > this.ItemSize.Height / 3;
		}

		private bool isDownSlide(Point startPoint, Point endPoint)
		{
			// Positive Y difference means the pointer moved down. With 60x30 items: more than 60
			// px down and at most 60 px sideways.
			return Math.Abs(endPoint.X - startPoint.X) <= this.ItemSize.Width && endPoint.Y - startPoint.Y > this.ItemSize.Height * 2;
		}

		private bool isForwardSlide(Point startPoint, Point endPoint)
		{
			// Start minus end being positive means the pointer moved left. With 60 px wide items,
			// that is more than 120 px.
			return Math.Abs(endPoint.Y - startPoint.Y) <= this.ItemSize.Height && startPoint.X - endPoint.X > this.ItemSize.Width * 2;
		}

		private bool isBackwardSlide(Point startPoint, Point endPoint)
		{
			// End minus start being positive means the pointer moved right, by more than twice the
			// item width.
			return Math.Abs(endPoint.Y - startPoint.Y) <= this.ItemSize.Height && endPoint.X - startPoint.X > this.ItemSize.Width * 2;
		}

		private bool isNextPageArea(Point point)
		{
			// Area right of centre, up to two image widths wide, below the image height plus
			// BottomBlank above the bottom, where the arrow is drawn.
			return point.Y > this.Height - this.bottomBlank - this.imageNextPage.Height && point.X > this.Width / 2 && point.X < this.Width / 2 + this.imageNextPage.Width * 2;
		}

		/// <summary>
		/// Mirror of the next-page area: left of centre, within two image widths, and inside the
		/// same bottom band.
		/// </summary>
		private bool isPrePageArea(Point point)
		{
			return point.Y > this.Height - this.bottomBlank - this.imagePrePage.Height && point.X < this.Width / 2 && point.X > this.Width / 2 - this.imagePrePage.Width * 2;
		}

		private Point getGridPosition(Point point)
		{
			// Integer division by the cell pitch, which is the item size plus both margins. For
			// example, x = 140 with 66 px cells gives column 2. Coordinates from -65 to -1 also
			// give 0, because division truncates toward zero.
			Point gridPosition = Point.Empty;
			gridPosition.X = point.X / (this.ItemSize.Width + this.Margin.Left + this.Margin.Right);
			gridPosition.Y = point.Y / (this.ItemSize.Height + this.Margin.Top + this.Margin.Bottom);
			return gridPosition;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// A resize changes how many items fit on a page, so the grid is recomputed and the
			// view returns to the first page; ResizeRedraw takes care of the repaint.
			base.OnSizeChanged(e);
			this.calMatrixOfPage();
			this.pageIndex = 0;
		}

        
        /// <summary>
        /// 计算当前页容量
        /// </summary>
		private void calMatrixOfPage()
		{
			int fitCount;
			// Guards against division by zero when the item size plus margins is 0 on either axis.
			if (this.ItemSize.Width + this.Margin.Left + this.Margin.Right != 0 && this.ItemSize.Height + this.Margin.Top + this.Margin.Bottom != 0)
			{
				// Counts only whole cells, with at least one each way. For example, a width of 270
				// with 66 px cells fits 4 columns, and a height of 200 minus a 30 px blank with 36
				// px rows fits 4 rows.
				fitCount = this.Width / (this.ItemSize.Width + this.Margin.Left + this.Margin.Right);
				this.hCount = ((fitCount < 1) ? 1 : fitCount);
				fitCount = (this.Height - this.BottomHeight - this.BottomBlank) / (this.ItemSize.Height + this.Margin.Top + this.Margin.Bottom);
				this.vCount = ((fitCount < 1) ? 1 : fitCount);
			}
			else
			{
				// With a zero pitch the grid falls back to a single cell.
				this.hCount = 1;
				this.vCount = 1;
			}
		}

        /// <summary>
        /// 翻页操作
        /// </summary>
		public void NextPage()
		{
			// Stops at the last page. With an empty list PageCount is 0, so the test fails and
			// nothing changes.
			if (this.pageIndex < this.PageCount - 1)
			{
				this.pageIndex++;
				this.Invalidate();
			}
		}

        /// <summary>
        /// 上一页的翻页操作
        /// </summary>
		public void PrePage()
		{
			// Stops at page 0.
			if (this.pageIndex > 0)
			{
				this.pageIndex--;
				this.Invalidate();
			}
		}

		/// <summary>
		/// 开始编辑数据源
		/// </summary>
		public void BeginEdit()
		{
			// Only affects the Items setter: while editFinished is false, assigning a new
			// collection does not repaint.
			this.editFinished = false;
		}

		/// <summary>
		/// 结束编辑数据源
		/// </summary>
		public void EndEdit()
		{
			// Repaints immediately, so changes made to the collection during editing become
			// visible.
			this.editFinished = true;
			this.Invalidate();
		}
		
		/// <summary>
		/// 刷新Item的显示内容
		/// </summary>
		/// <param name="index"></param>
		public void RefreshItem(int index)
		{
			// Same as ReDrawItem: the tile is drawn at once through CreateGraphics rather than
			// invalidated.
			this.paintItem(index);
		}
	}
}
