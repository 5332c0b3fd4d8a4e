/*
 * Draws a one-part receipt on a Panel: a title with subtitle lines, an optional column header,
 * item rows split into pages, a paging row with previous and next buttons, an optional note, an
 * item amount row and optional footer rows ending in a payable amount. OnPaint works out how many
 * item rows fit between the fixed bands, records each page's exclusive end row index in
 * pageEndIndexes and clamps currentPage. It then calls DrawTitle, DrawColumnHeader, DrawRows and
 * DrawBorder in that order. DrawRows stores the button rectangles that OnMouseClick tests to call
 * Next or Back, which change currentPage and repaint. Callers fill Rows, SubTitles and Footers
 * directly and call EndEdit to repaint, since most setters do not invalidate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ElteRex.CombinedControls
{
    /// <summary>
    /// 一联单，冠顶说明的小票打印界面。
    /// </summary>
    public class ZenrarenReceipt : Panel
    {
        /// <summary>
        /// 标题的高度
        /// </summary>
        private int titleHeight;
        /// <summary>
        /// 价格列是否可见
        /// </summary>
        private bool priceColumnVisible;
        /// <summary>
        /// ZenrarenReceipt构造方法。
        /// </summary>
        public ZenrarenReceipt()
        {
            // The control paints everything itself, with double buffering; ResizeRedraw makes
            // every resize repaint and so re-run the paging in OnPaint.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
            rows = new List<ZenrarenReciptRow>();
            subTitles = new List<string>();
            footers = new List<ZenrarenReciptRow>();
            pageEndIndexes = new Hashtable();
            // Page 0 gets an end index of 0 before the first paint because DrawRows reads
            // pageEndIndexes[currentPage] without checking for the key; Clear puts the same entry
            // back.
            pageEndIndexes.Add(0, 0);
        }
        /// <summary>
        /// 正常状态下链接线条的颜色
        /// </summary>
        private readonly Color linkLineColor = Color.FromArgb(218, 218, 218);
        /// <summary>
        /// 正常状态下价格显示的颜色
        /// </summary>
        private readonly Color discountedPriceColor = Color.FromArgb(0, 185, 109);
        /// <summary>
        /// 已退状态下价格显示的颜色
        /// </summary>
        private readonly Color returnedColor = Color.Red;
        /// <summary>
        /// 获取或设置边框的颜色。
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            // Only the field is set; the new color shows at the next paint, for example after
            // EndEdit.
            set { borderColor = value; }
        }

        /// <summary>
        /// 获取或设置表格格子线条的颜色。
        /// </summary>
        public Color GridColor
        {
            get { return gridColor; }
            set { gridColor = value; }
        }

        /// <summary>
        /// 获取或设置一联单格子是否可见。
        /// </summary>
        public bool GridLineVisible
        {
            get { return gridLineVisible; }
            // Turning grid lines off also changes DrawRows: it then draws one rule above the item
            // amount row instead of one under every item.
            set { gridLineVisible = value; Invalidate(); }
        }
        /// <summary>
        /// 获取或设置标题。
        /// </summary>
        public string Title
        {
            get { return title; }
            // Repaints only the title band, inset one pixel from the border on each side.
            set { title = value; Invalidate(new Rectangle(1, 1, Width - 2, titleHeight - 2)); }
        }
        private string title = string.Empty;
        /// <summary>
        /// 获取或设置标题的高度。
        /// </summary>
        public int TitleHeight
        {
            get { return titleHeight; }
            // Changing this height moves every band below the title, so the whole control is
            // repainted.
            set { titleHeight = value; Invalidate(); }
        }
        /// <summary>
        /// 获取或设置标题的字体。
        /// </summary>
        public Font TitleFont
        {
            get { return titleFont; }
            set { titleFont = value; Invalidate(new Rectangle(1, 1, Width - 2, titleHeight - 2)); }
        }
        private Font titleFont = new Font("微软雅黑", 14.25f, FontStyle.Bold);
        /// <summary>
        /// 获取或设置标题行的高度。
        /// </summary>
        public int ColumnHeaderHeight
        {
            get { return columnHeaderHeight; }
            // Reserved in OnPaint's available height and added to the top of the item rows while
            // the header is visible.
            set { columnHeaderHeight = value; }
        }
        private int columnHeaderHeight = 26;
        /// <summary>
        /// 获取或设置标题行是否可见
        /// </summary>
        public bool ColumnHeaderVisible
        {
            get { return columnHeaderVisible; }
            // Hiding the header removes columnHeaderHeight both from the paging space in OnPaint
            // and from the rows' top in DrawRows, so the two stay in step.
            set { columnHeaderVisible = value; }
        }

        /// <summary>
        /// 获取或设置标题行文字的字体。
        /// </summary>
        public Font ColumnHeaderFont
        {
            get { return columnHeaderFont; }
            set { columnHeaderFont = value; }
        }

        private Font columnHeaderFont = new Font("微软雅黑", 10f);
        private Color gridColor = Color.FromArgb(186, 186, 186);
        private bool gridLineVisible = true;
        private Color borderColor = Color.FromArgb(186, 186, 186);
        /// <summary>
        /// 获取或设置价格列是否可见。
        /// </summary>
        public bool PriceColunmVisible
        {
            get { return priceColumnVisible; }
            // Hiding the price column widens the name column by priceColumnWidth, since DrawRows
            // and DrawColumnHeader subtract that width only while the column is visible.
            set { priceColumnVisible = value; }
        }
        private bool columnHeaderVisible = true;

        /// <summary>
        /// 获取或设置小计列的宽度（小计大于此值时显示为省略号）。
        /// </summary>
        public int SubTotalColumnWidth
        {
            get { return subTotalColumnWidth; }
            // The subtotal column is anchored to the right edge and spans Width -
            // subTotalColumnWidth to Width.
            set { subTotalColumnWidth = value; }
        }
        private int subTotalColumnWidth = 70;

        /// <summary>
        /// 数量列的宽度
        /// </summary>
        private int quantityColumnWidth = 60;

        /// <summary>
        /// 获取或设置价格列的宽度（价格大于此值时显示为省略号）。
        /// </summary>
        public int PriceColumnWidth
        {
            get { return priceColumnWidth; }
            set { priceColumnWidth = value; }
        }
        private int priceColumnWidth = 60;

        /// <summary>
        /// 在一联单中显示品项行时使用的字体
        /// </summary>
        private Font defaultItemFont = new Font("微软雅黑", 11.25f);

        /// <summary>
        /// 在一联单中显示品项行和金额时使用的加粗字体
        /// </summary>
        private Font boldItemFont = new Font("微软雅黑", 11.25f, FontStyle.Bold);

        /// <summary>
        /// 在一联单中显示已完结品项时使用的删除线字体
        /// </summary>
        private Font strikeoutItemFont = new Font("微软雅黑", 11.25f, FontStyle.Strikeout);

        /// <summary>
        /// 在一联单中显示其他文字标题、金额和备注时使用的字体
        /// </summary>
        private Font contentFont = new Font("微软雅黑", 10f);

        /// <summary>
        /// 获取或设置品项行普通行高。
        /// </summary>
        public int RowHeight
        {
            get { return rowHeight; }
            set { rowHeight = value; }
        }
        /// <summary>
        /// One rowHeight is used for each item line, each subtitle, the paging row, the item amount
        /// row and each footer line; OnPaint and DrawRows must count the same rows for the pages to
        /// fit.
        /// </summary>
        private int rowHeight = 26;
        /// <summary>
        /// 获取或设置用于显示品项需求、口味、赠品和退品行的字体。
        /// </summary>
        public Font DescriptionFont
        {
            get { return descriptionFont; }
            set { descriptionFont = value; }
        }
        private Font descriptionFont = new Font("微软雅黑", 9.75f);

        /// <summary>
        /// 用于显示品项需求、口味、赠品和退品行的前景色
        /// </summary>
        private Color descriptionColor = Color.FromArgb(102, 102, 102);

        /// <summary>
        /// 用于品项下方需求、口味、赠品和退品行的行的统一高度
        /// </summary>
        private int descriptionHeight = 20;

        /// <summary>
        /// 获取或设置是否显示折扣后价格（也就是售价和优惠过的价格）。
        /// </summary>
        public bool ShowDiscountedPrice
        {
            get { return showDiscountedPrice; }
            set { showDiscountedPrice = value; }
        }
        /// <summary>
        /// Takes effect only for rows whose Discounted flag is set, and only while the price column
        /// is visible.
        /// </summary>
        private bool showDiscountedPrice = false;

        /// <summary>
        /// 获取或设置备注。
        /// </summary>
        public string Note
        {
            get { return note; }
            set { note = value; }
        }
        /// <summary>
        /// An empty note reserves no space; a non-empty one is measured with word wrap in OnPaint
        /// and drawn after the paging row in DrawRows.
        /// </summary>
        private string note = string.Empty;
        /// <summary>
        /// 获取品项集合
        /// </summary>
        [Bindable(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ZenrarenReciptRow> Rows
        {
            get
            {
                // In design mode, an empty list gets five sample rows before it is returned.
                if (DesignMode && rows.Count == 0)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        rows.Add(new ZenrarenReciptRow(i.ToString(), "品项名称", i * 10 + 1, i % 2, 0, "份", 2 * (i * 10 + 1), 2 * (i * 10 + 1), "", "", false, false, true));
                    }
                }
                return rows;
            }
            // Replacing the list neither repaints nor resets currentPage; OnPaint clamps
            // currentPage at the next paint.
            set { rows = value; }
        }
        /// <summary>
        /// 获取设置短板信息。
        /// </summary>
        [Bindable(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> SubTitles
        {
            get { return subTitles; }
            set { subTitles = value; }
        }
        /// <summary>
        /// 获取设置手工账单集合
        /// </summary>
        [Bindable(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ZenrarenReciptRow> Footers
        {
            get { return footers; }
            // Footers are drawn only while FooterVisible is set, each showing its Name and
            // DiscountedSubTotal, and their sum is added into the payable amount.
            set { footers = value; }
        }
        /// <summary>
        /// 获取底部金额信息是否可见
        /// </summary>
        public bool FooterVisible
        {
            get { return this.footerVisible; }
            set { this.footerVisible = value; }
        }
        /// <summary>
        /// 底部金额信息是否可见
        /// </summary>
        private bool footerVisible;

        /// <summary>
        /// 保存品项行信息
        /// </summary>
        private List<ZenrarenReciptRow> rows;

        /// <summary>
        /// 保存短板信息
        /// </summary>
        private List<string> subTitles;

        /// <summary>
        /// 保存自定义账单行信息
        /// </summary>
        private List<ZenrarenReciptRow> footers;

        /// <summary>
        /// 以分页编号为键，保存该页最后一个品项之后的品项索引
        /// </summary>
        private Hashtable pageEndIndexes;

        /// <summary>
        /// OnPaint方法中计算出来的总共分页次数
        /// </summary>
        private int pageCount = 1;
        /// <summary>
        /// 当前在显示的分页编号
        /// </summary>
        private int currentPage = 0;

        /// <summary>
        /// 绘制控件时，根据参数决定是否绘制特定的子区域。
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            OnPaintBackground(pevent);
            // The space left for item rows is the height minus every fixed band: the title, one
            // row per subtitle plus one more row, the footer rows plus one when footers are shown,
            // the column header, and the wrapped note height plus 6. For example Height 400,
            // titleHeight 40, two subtitles, rowHeight 26, a 26-pixel header, no footer and no
            // note give 400 - 40 - 78 - 26 = 256.
            int availableHeight = Height - titleHeight - (subTitles.Count + 1) * rowHeight
                - (footerVisible ? (footers.Count + 1) * rowHeight : 0)
                - (columnHeaderVisible ? columnHeaderHeight : 0)
                - (note != string.Empty ? TextRenderer.MeasureText(pevent.Graphics, string.Format("备注：{0}", note), contentFont, new Size(Width - 4, Height), TextFormatFlags.WordBreak).Height + 6 : 0);
            // Paging is rebuilt from scratch on every paint, so changes to rows, heights or size
            // are picked up; each key is a page number and each value the exclusive end index of
            // that page's rows.
            pageCount = 1;
            pageEndIndexes.Clear();
            pageEndIndexes.Add(0, 0);
            int usedHeight = 0;
            int pageIndex = 0;
            int rowIndex = 0;
            while (rowIndex < rows.Count)
            {
                // A row's height is rowHeight plus descriptionHeight for each of a demand or taste
                // line, a gift line and a return line; DrawRows advances top by the same amounts.
                usedHeight += rowHeight;
                if (!string.IsNullOrEmpty(rows[rowIndex].Demand) || !string.IsNullOrEmpty(rows[rowIndex].Taste)) usedHeight += descriptionHeight;
                if (rows[rowIndex].GiveCount > 0) usedHeight += descriptionHeight;
                if (rows[rowIndex].ReturnCount > 0) usedHeight += descriptionHeight;
                // The first row has no row before it to hand on: it stays on page 0 even when it
                // is taller than the page.
                if (usedHeight > availableHeight && rowIndex > 0)
                {
                    // On overflow a new page opens, and the row before this one moves to it as
                    // well: the previous page's end drops by one, which frees at least rowHeight
                    // for the paging row drawn under the rows. Trace with availableHeight 100,
                    // rowHeight 26 and plain rows: row 3 reaches 104, so page 0 ends at 2 and page
                    // 1 ends at 4, holding rows 2 and 3.
                    pageCount++;
                    if (!pageEndIndexes.Contains(++pageIndex))
                    {
                        pageEndIndexes.Add(pageIndex, rowIndex + 1);
                    }
                    pageEndIndexes[pageIndex - 1] = (int)pageEndIndexes[pageIndex - 1] - 1;
                    // usedHeight restarts with the heights of the two rows now on the new page.
                    usedHeight = rowHeight + (!string.IsNullOrEmpty(rows[rowIndex - 1].Demand) || !string.IsNullOrEmpty(rows[rowIndex - 1].Taste) ? descriptionHeight : 0)
                        + (rows[rowIndex - 1].ReturnCount > 0 ? descriptionHeight : 0)
                        + (rows[rowIndex - 1].GiveCount > 0 ? descriptionHeight : 0);
                    usedHeight += rowHeight + (!string.IsNullOrEmpty(rows[rowIndex].Demand) || !string.IsNullOrEmpty(rows[rowIndex].Taste) ? descriptionHeight : 0)
                        + (rows[rowIndex].ReturnCount > 0 ? descriptionHeight : 0)
                        + (rows[rowIndex].GiveCount > 0 ? descriptionHeight : 0);
                }
                else
                {
                    // No overflow: the current page's end moves past this row, and the Hashtable
                    // indexer adds or replaces the entry.
                    pageEndIndexes[pageIndex] = rowIndex + 1;
                }
                rowIndex++;
            }
            // With more than one page, the last page shows the paging row too: when that leaves
            // no room, its last row goes on to one more page, as an overflowing row does above.
            if (pageCount > 1 && usedHeight + rowHeight > availableHeight)
            {
                // Continuing the trace with five rows: row 4 brings usedHeight to 78, and 78 + 26
                // exceeds 100, so a third page holds row 4 alone and page 1 ends at 4.
                pageCount++;
                pageEndIndexes.Add(++pageIndex, rows.Count);
                pageEndIndexes[pageIndex - 1] = rows.Count - 1;
            }
            // Rows may have shrunk since the last paint: stay within the pages there are now.
            if (currentPage > pageCount - 1) currentPage = pageCount - 1;

            // The bands are drawn top to bottom, and DrawRows must run after the paging above
            // because it reads pageEndIndexes and currentPage; the border goes on last, over
            // everything.
            DrawTitle(pevent.Graphics);
            DrawColumnHeader(pevent.Graphics);
            DrawRows(pevent.Graphics);

            DrawBorder(pevent.Graphics);
        }

        private void DrawBorder(Graphics graphics)
        {
            ControlPaint.DrawBorder(graphics, ClientRectangle, borderColor, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// 绘制一联单每行明细。
        /// </summary>
        private void DrawRows(Graphics graphics)
        {
            // Rows start below the title, one rowHeight per subtitle and the header. The name
            // column gets what the other columns leave after 22 pixels for the 2-pixel margin and
            // the 20-pixel number column, so the columns tile the width: with Width 300, subtotal
            // 70, quantity 60 and a visible 60 price column, nameWidth is 88, quantity spans 110
            // to 170, price 170 to 230 and subtotal 230 to 300.
            int top = titleHeight + rowHeight * subTitles.Count + (columnHeaderVisible ? columnHeaderHeight : 0), nameWidth = Width - subTotalColumnWidth - quantityColumnWidth - (priceColumnVisible ? priceColumnWidth : 0) - 22;
            using (Pen pen = new Pen(gridColor))
            {
                int i = 0;
                // A page starts where the page before it ends; page 0 has no key -1 and so starts
                // at 0.
                if (pageEndIndexes.Contains(currentPage - 1))
                {
                    i = (int)pageEndIndexes[currentPage - 1];
                }
                // currentPage has a key: OnPaint rebuilds the keys and keeps currentPage within
                // them before DrawRows runs.
                for (; i < (int)pageEndIndexes[currentPage]; i++)
                {
                    int x = 2;
                    if (rows[i].IsProduct)
                    {
                        // The number is the row's index in the whole list plus one, so numbering
                        // continues across pages, and only product rows get one.
                        TextRenderer.DrawText(graphics, (i + 1).ToString(), contentFont, new Rectangle(x, top, 20, rowHeight), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                    }
                    x += 20;
                    TextRenderer.DrawText(graphics, rows[i].Name, GetItemFont(rows[i]), new Rectangle(x, top, nameWidth, rowHeight), ForeColor, TextFormatFlags.PathEllipsis | TextFormatFlags.VerticalCenter);
                    // The quantity shown excludes gifts, which get their own line below: Quantity
                    // 3 with GiveCount 1 and unit 份 shows 2·份.
                    if (rows[i].IsProduct)
                        TextRenderer.DrawText(graphics, (rows[i].Quantity - rows[i].GiveCount).ToString("0.##") + (string.IsNullOrEmpty(rows[i].UnitName) ? "" : "·") + rows[i].UnitName, contentFont, new Rectangle(x + nameWidth, top, quantityColumnWidth, rowHeight), ForeColor, TextFormatFlags.PathEllipsis | TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                    if (priceColumnVisible)
                    {
                        if (rows[i].Discounted && showDiscountedPrice)
                        {
                            // The discounted price is drawn right-aligned in the price column, and
                            // its measured width then narrows the rectangle for the struck-out
                            // original price and slash, so that text ends just left of it, for
                            // example 12.5/ followed by 10.
                            TextRenderer.DrawText(graphics, rows[i].DiscountedPrice.ToString("0.##"), descriptionFont, new Rectangle(x + nameWidth + quantityColumnWidth, top, priceColumnWidth, rowHeight), discountedPriceColor, TextFormatFlags.PathEllipsis | TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                            SizeF sizeF = graphics.MeasureString(rows[i].DiscountedPrice.ToString("0.##"), descriptionFont);
                            // The strike-out font is created for each row and disposed at the end
                            // of this using block.
                            using (Font strikeoutFont = new Font(contentFont, FontStyle.Strikeout))
                            {
                                TextRenderer.DrawText(graphics, rows[i].Price.ToString("0.##") + "/", strikeoutFont, new Rectangle(x + nameWidth + quantityColumnWidth, top, priceColumnWidth - (int)sizeF.Width, rowHeight), ForeColor, TextFormatFlags.PathEllipsis | TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                            }
                        }
                        else
                        {
                            TextRenderer.DrawText(graphics, rows[i].Price.ToString("0.00"), contentFont, new Rectangle(x + nameWidth + quantityColumnWidth, top, priceColumnWidth, rowHeight), ForeColor, TextFormatFlags.PathEllipsis | TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                        }
                    }
                    // ShowTotal fills the subtotal column for every row, whether or not it is a
                    // product.
                    TextRenderer.DrawText(graphics, rows[i].ShowTotal.ToString("0.00"), contentFont, new Rectangle(Width - subTotalColumnWidth, top, subTotalColumnWidth, rowHeight), ForeColor, TextFormatFlags.EndEllipsis | TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                    // Demand and taste share one description line, joined by a vertical bar; its
                    // height matches the descriptionHeight that OnPaint counts when either of them
                    // is non-empty.
                    string text = rows[i].Demand;
                    if (!string.IsNullOrEmpty(rows[i].Taste))
                    {
                        if (text != string.Empty) text += @" | ";
                        text += rows[i].Taste;
                    }
                    if (!string.IsNullOrEmpty(text))
                    {
                        TextRenderer.DrawText(graphics, text, descriptionFont, new Rectangle(22, top + rowHeight, Width - 22, descriptionHeight), descriptionColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
                    }
                    top += rowHeight + (string.IsNullOrEmpty(text) ? 0 : descriptionHeight);
                    if (rows[i].GiveCount > 0)
                    {
                        // Gift line: the label in the returned color, the gift count with its
                        // unit, and a fixed 0.00 subtotal.
                        TextRenderer.DrawText(graphics, "[赠 x" + rows[i].GiveCount + "]", descriptionFont, new Rectangle(x, top, nameWidth, descriptionHeight), returnedColor, TextFormatFlags.PathEllipsis | TextFormatFlags.VerticalCenter);
                        TextRenderer.DrawText(graphics, rows[i].GiveCount.ToString("0.##") + (string.IsNullOrEmpty(rows[i].UnitName) ? "" : "·") + rows[i].UnitName, descriptionFont, new Rectangle(x + nameWidth, top, quantityColumnWidth, descriptionHeight), descriptionColor, TextFormatFlags.PathEllipsis | TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                        TextRenderer.DrawText(graphics, "0.00", descriptionFont, new Rectangle(Width - subTotalColumnWidth, top, subTotalColumnWidth, descriptionHeight), descriptionColor, TextFormatFlags.EndEllipsis | TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                        top += descriptionHeight;
                    }
                    if (rows[i].ReturnCount > 0)
                    {
                        // The return line shows the count and the fee as negatives, so ReturnCount
                        // 1 and ReturnFee 12 give -1 and -12.00, with the unit price only while
                        // the price column is visible.
                        TextRenderer.DrawText(graphics, "[退 x" + rows[i].ReturnCount + "]", descriptionFont, new Rectangle(x, top, nameWidth, descriptionHeight), returnedColor, TextFormatFlags.PathEllipsis | TextFormatFlags.VerticalCenter);
                        TextRenderer.DrawText(graphics, (-rows[i].ReturnCount).ToString("0.##") + (string.IsNullOrEmpty(rows[i].UnitName) ? "" : "·") + rows[i].UnitName, descriptionFont, new Rectangle(x + nameWidth, top, quantityColumnWidth, descriptionHeight), descriptionColor, TextFormatFlags.PathEllipsis | TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                        if (priceColumnVisible)
                            TextRenderer.DrawText(graphics, rows[i].Price.ToString("0.00"), descriptionFont, new Rectangle(x + nameWidth + quantityColumnWidth, top, priceColumnWidth, descriptionHeight), descriptionColor, TextFormatFlags.PathEllipsis | TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                        TextRenderer.DrawText(graphics, (-rows[i].ReturnFee).ToString("0.00"), descriptionFont, new Rectangle(Width - subTotalColumnWidth, top, subTotalColumnWidth, descriptionHeight), descriptionColor, TextFormatFlags.EndEllipsis | TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                        top += descriptionHeight;
                    }
                    // With grid lines on, each item ends with a rule across the control, under any
                    // extra lines it has.
                    if (gridLineVisible) graphics.DrawLine(pen, 1, top, Width - 2, top);
                }
                //如果有分页，则绘制“上一页”和“下一页”的按钮
                if (pageCount > 1)
                {
                    // The ellipsis shows that more rows follow and is left off the last page; both
                    // buttons are drawn on every page, and the one that cannot be used is drawn in
                    // the grid color.
                    if (currentPage != pageCount - 1) TextRenderer.DrawText(graphics, @"……", boldItemFont, new Rectangle(22, top, Width - 22, rowHeight), ForeColor, TextFormatFlags.VerticalCenter);
                    // The rectangles are kept for OnMouseClick: next sits at the right edge, and
                    // previous ends 10 pixels to its left.
                    nextPageRectangle = new Rectangle(Width - 50, top, 50, rowHeight);
                    graphics.DrawRectangle(pen, nextPageRectangle);
                    TextRenderer.DrawText(graphics, "下一页", descriptionFont, nextPageRectangle, currentPage == pageCount - 1 ? gridColor : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                    previousPageRectangle = new Rectangle(Width - 110, top, 50, rowHeight);
                    graphics.DrawRectangle(pen, previousPageRectangle);
                    TextRenderer.DrawText(graphics, "上一页", descriptionFont, previousPageRectangle, currentPage == 0 ? gridColor : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                    top += rowHeight;
                }
                else
                {
                    // With a single page both rectangles are empty, so no click can hit them.
                    nextPageRectangle = previousPageRectangle = Rectangle.Empty;
                }

                if (note != string.Empty)
                {
                    // The 5 pixels before the note and the 1 after it make up the 6 that OnPaint
                    // added to the note's measured height.
                    top += 5;
                    TextRenderer.DrawText(graphics, string.Format("备注：{0}", note), contentFont, new Rectangle(2, top, Width - 2, this.Height - top), ForeColor, TextFormatFlags.WordBreak);
                    top += TextRenderer.MeasureText(graphics, string.Format("备注：{0}", note), contentFont, new Size(Width - 4, this.Height - top), TextFormatFlags.WordBreak).Height + 1;
                }

                if (rows.Count > 0)
                {
                    // With grid lines on, the last item already drew a rule here, so one is only
                    // needed while they are off.
                    if (!gridLineVisible) graphics.DrawLine(pen, 1, top, Width - 2, top);
                    TextRenderer.DrawText(graphics, "品项金额：", boldItemFont, new Rectangle(0, top, Width - quantityColumnWidth - (priceColumnVisible ? subTotalColumnWidth : 0), rowHeight), ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                    // The sum covers the rows on every page, not only the page shown.
                    TextRenderer.DrawText(graphics, rows.Sum(p => p.SubTotal).ToString("0.00"), boldItemFont, new Rectangle(0, top, Width, rowHeight), ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                    top += rowHeight;
                }
                if (footerVisible)
                {
                    for (int footerIndex = 0; footerIndex < footers.Count; footerIndex++)
                    {
                        TextRenderer.DrawText(graphics, footers[footerIndex].Name, GetItemFont(footers[footerIndex]), new Rectangle(0, top, Width - quantityColumnWidth - (priceColumnVisible ? subTotalColumnWidth : 0), rowHeight), ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                        TextRenderer.DrawText(graphics, footers[footerIndex].DiscountedSubTotal.ToString("0.00"), GetItemFont(footers[footerIndex]), new Rectangle(0, top, Width, rowHeight), ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                        top += rowHeight;
                    }
                    graphics.DrawLine(pen, 1, top, Width - 2, top);
                    TextRenderer.DrawText(graphics, "应付金额：", boldItemFont, new Rectangle(0, top, Width - quantityColumnWidth - (priceColumnVisible ? subTotalColumnWidth : 0), rowHeight), ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                    decimal payable = rows.Sum(p => p.SubTotal) + footers.Sum(p => p.DiscountedSubTotal);
                    // Payable is the rows' SubTotal plus the footers' DiscountedSubTotal, shown as
                    // 0.00 when it is zero or below: rows totalling 50 with footers summing to -60
                    // show 0.00.
                    TextRenderer.DrawText(graphics, (payable > 0 ? payable : 0).ToString("0.00"), boldItemFont, new Rectangle(0, top, Width, rowHeight), ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                    top += rowHeight;
                }
            }
        }
        private Font GetItemFont(ZenrarenReciptRow row)
        {
            // Finished is checked before Billed, so a finished row is struck out whether or not it
            // is billed; rows that are neither are drawn bold.
            if (row == null) return defaultItemFont;
            if (row.Finished) return strikeoutItemFont;
            if (row.Billed) return defaultItemFont;
            return boldItemFont;
        }

        /// <summary>
        /// 绘制一联单标题。
        /// </summary>
        private void DrawTitle(Graphics graphics)
        {
            // TitleHeight starts at 0, so the title text appears only once a positive height is
            // set.
            if (titleHeight > 0)
            {
                TextRenderer.DrawText(graphics, Title, TitleFont, new Rectangle(5, 0, Width - 5, titleHeight), this.ForeColor, TextFormatFlags.VerticalCenter);
            }

            int top = titleHeight;
            for (int j = 0; j < subTitles.Count; j++)
            {
                // Empty subtitles are skipped without moving down, yet OnPaint and DrawRows
                // reserve rowHeight for every entry, so skipped entries leave blank space below
                // the last drawn one. Each line's text is centered in descriptionHeight but the
                // lines are spaced rowHeight apart.
                if (subTitles[j] != string.Empty)
                {
                    TextRenderer.DrawText(graphics, subTitles[j], contentFont, new Rectangle(5, top, Width - 5, descriptionHeight), this.ForeColor, TextFormatFlags.VerticalCenter);
                    top += rowHeight;
                }
            }
        }

        /// <summary>
        /// 绘制一联单标题行。
        /// </summary>
        private void DrawColumnHeader(Graphics graphics)
        {
            if (columnHeaderVisible)
            {
                // Uses the same top and column split as DrawRows, so the headings sit over their
                // columns after the 22 pixels of margin and number column.
                int top = titleHeight + (subTitles.Count) * rowHeight, nameWidth = Width - subTotalColumnWidth - quantityColumnWidth - (priceColumnVisible ? priceColumnWidth : 0) - 22;
                using (Pen pen = new Pen(gridColor))
                {
                    graphics.DrawLine(pen, 1, top, Width - 2, top);
                    TextRenderer.DrawText(graphics, "品名", columnHeaderFont, new Rectangle(22, top, nameWidth, rowHeight), this.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                    TextRenderer.DrawText(graphics, "数量", columnHeaderFont, new Rectangle(nameWidth + 22, top, quantityColumnWidth, rowHeight), this.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                    if (PriceColunmVisible) TextRenderer.DrawText(graphics, "单价", columnHeaderFont, new Rectangle(nameWidth + quantityColumnWidth + 22, top, priceColumnWidth, rowHeight), this.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                    TextRenderer.DrawText(graphics, "金额", columnHeaderFont, new Rectangle(Width - subTotalColumnWidth, top, subTotalColumnWidth, rowHeight), this.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                    // The rules above and below the header bound columnHeaderHeight, the space
                    // that OnPaint and DrawRows set aside for it.
                    graphics.DrawLine(pen, 1, top + columnHeaderHeight, Width - 2, top + columnHeaderHeight);
                }
            }
        }
        /// <summary>
        /// 下一页或上一页按钮所在的矩形区域
        /// </summary>
        private Rectangle nextPageRectangle = Rectangle.Empty;
        /// <summary>
        /// Set by DrawRows at each paint, and Rectangle.Empty while there is a single page.
        /// </summary>
        private Rectangle previousPageRectangle = Rectangle.Empty;
        /// <summary>
        /// 鼠标点击事件。
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // The base handler runs first so MouseClick subscribers are notified; then the
            // rectangles from the last paint decide which page button was hit.
            base.OnMouseClick(e);
            if (nextPageRectangle.Contains(e.Location))
            {
                Next();
            }
            else if (previousPageRectangle.Contains(e.Location))
            {
                Back();
            }
        }

        /// <summary>
        /// 清空信息。
        /// </summary>
        public void Clear()
        {
            // Returns data and paging to the constructor's start state but does not repaint, and
            // the title is set through its field, so call EndEdit afterwards.
            rows.Clear();
            subTitles.Clear();
            footers.Clear();
            pageEndIndexes.Clear();
            pageEndIndexes.Add(0, 0);
            title = note = string.Empty;
            pageCount = 1;
            currentPage = 0;
        }

        /// <summary>
        /// 编辑结束。
        /// </summary>
        public void EndEdit()
        {
            // Repaints the whole control, which re-runs the paging in OnPaint; needed after
            // changing Rows, SubTitles, Footers, Note or any setter that does not invalidate.
            this.Invalidate();
        }
        /// <summary>
        /// 翻到下一页。
        /// </summary>
        private void Next()
        {
            // The bound uses pageCount from the last paint, and the repaint that Invalidate
            // triggers then shows the new page.
            if (currentPage < pageCount - 1)
            {
                currentPage++;
                Invalidate();
            }
        }
        /// <summary>
        /// 翻到上一页。
        /// </summary>
        private void Back()
        {
            // On the first page this does nothing, in line with the grayed previous button.
            if (currentPage > 0)
            {
                currentPage--;
                Invalidate();
            }
        }
    }
}
