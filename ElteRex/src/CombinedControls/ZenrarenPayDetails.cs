/*
 * Draws a bordered payment summary panel with four parts: the amount due, the amount received, one
 * row per named payment entry, and the remaining amount. Setting NeedPay, YishouMoney or
 * YouhuiMoney repaints the whole control, while AddPayDetail and ClearPayDetail repaint only the
 * band from the second row down. OnPaint lays out the rows from top to bottom using a running y
 * offset, so each row's position depends on how many entries are stored. The remaining amount is
 * recomputed on every read from the due, discount and received values. The discount is subtracted
 * but has no row of its own, and adding entries does not change the received total.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ElteRex.CombinedControls
{
    /// <summary>
    /// 支付明细
    /// </summary>
    public class ZenrarenPayDetails : Panel
    {
        /// <summary>
        /// Maps each entry name to its amount; keys are unique, so repeated names share one row.
        /// </summary>
        Dictionary<string, decimal> payDetails;
        #region 金额
        /// <summary>
        /// 需要支付的金额
        /// </summary>
        decimal needPay;

        public decimal NeedPay
        {
            get { return needPay; }
            set
            {
                // Only a real change triggers a repaint; assigning the same amount does nothing.
                if (needPay != value)
                {
                    needPay = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 已收的金额
        /// </summary>
        decimal yishouMoney = 0;
        /// <summary>
        /// 已收的金额
        /// </summary>
        public decimal YishouMoney
        {
            get
            {
                return yishouMoney;
            }
            set
            {
                // Unlike NeedPay, this setter repaints even when the value is unchanged.
                yishouMoney = value;
                Invalidate();

            }
        }

        /// <summary>
        /// 还剩余的金额
        /// </summary>
        decimal lastMoney;

        /// <summary>
        /// 还剩余的金额
        /// </summary>
        public decimal LastMoney
        {
            // Rounds to two decimals by formatting and parsing back, e.g. 100 - 5.5 - 20.123 =
            // 74.377 becomes "74.38" and so 74.38. The result goes negative when more has been
            // received or discounted than is due.
            get { return decimal.Parse((needPay - youhuiMoney - yishouMoney).ToString("0.00")); }
        }

        /// <summary>
        /// 优惠金额
        /// </summary>
        decimal youhuiMoney;

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal YouhuiMoney
        {
            get { return youhuiMoney; }
            set
            {
                youhuiMoney = value;
                Invalidate();
            }
        }
        #endregion
        #region 样式
        /// <summary>
        /// 分隔线颜色
        /// </summary>
        Color lineColor = Color.FromArgb(204, 204, 204);
        /// <summary>
        /// 边框颜色
        /// </summary>
        Color borderColor = Color.FromArgb(204, 204, 204);
        /// <summary>
        /// 金额字体
        /// </summary>
        Font moneyFont = new Font("微软雅黑", 15, FontStyle.Bold);
        /// <summary>
        /// 项目字体
        /// </summary>
        Font itemFont = new Font("微软雅黑", 11.25f);
        /// <summary>
        /// Text colour for the entry rows, which are drawn in the smaller item font rather than the
        /// bold amount font.
        /// </summary>
        Color darkColor = Color.FromArgb(102, 102, 102);
        /// <summary>
        /// 左右边距
        /// </summary>
        int padding = 15;
        /// <summary>
        /// 每一行的高度
        /// </summary>
        int moneyItemHeight = 40;
        /// <summary>
        /// 缴款、退款明细的高度
        /// </summary>
        int payItemHeight = 80;
        /// <summary>
        /// 已收明细每一行的高度
        /// </summary>
        int moneyPayDetailItemHeight = 22;
        #endregion

        public ZenrarenPayDetails()
        {
            // Double buffering with all painting done in WM_PAINT avoids flicker, and ResizeRedraw
            // is needed because every row's width is derived from Width.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
            payDetails = new Dictionary<string, decimal>(); 
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Both fonts are created by this control, so it disposes them here.
                moneyFont.Dispose();
                itemFont.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            // Content is drawn first so the border drawn after it stays on top.
            drawContent(pevent.Graphics);
            drawBorder(pevent.Graphics);
        }

        /// <summary>
        /// 绘制内部内容
        /// </summary>
        /// <param name="graphics"></param>
        void drawContent(Graphics graphics)
        {
            using (Pen pencil = new Pen(lineColor))
            {
                int y = 0;

                //应收金额
                TextRenderer.DrawText(graphics, "应收金额：", Font, new Rectangle(padding, 0, Width - 2 * padding, moneyItemHeight), ForeColor, TextFormatFlags.VerticalCenter);
                // Label and amount share one rectangle; the Right flag places the amount at the
                // far edge of the same row.
                TextRenderer.DrawText(graphics, needPay.ToString("0.00"), moneyFont, new Rectangle(padding, 0, Width - 2 * padding, moneyItemHeight), ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                y = moneyItemHeight;
                // The line runs between the left and right padding, under the text and amounts.
                graphics.DrawLine(pencil,
                   padding, y, Width - padding, y);
                //已收金额
                TextRenderer.DrawText(graphics, "已收金额：", Font, new Rectangle(padding, y, Width - 2 * padding, moneyItemHeight), ForeColor, TextFormatFlags.VerticalCenter);
                TextRenderer.DrawText(graphics, yishouMoney.ToString("0.00"), moneyFont, new Rectangle(padding, y, Width - 2 * padding, moneyItemHeight), ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                // y is now 80, the top of the first entry row.
                y += moneyItemHeight;
                // Each payment entry takes one row below 已收金额.
                foreach (KeyValuePair<string, decimal> detail in payDetails)
                {
                    TextRenderer.DrawText(graphics, detail.Key, itemFont, new Rectangle(padding, y, Width - 2 * padding, moneyPayDetailItemHeight), darkColor, TextFormatFlags.VerticalCenter);
                    TextRenderer.DrawText(graphics, detail.Value.ToString("0.00"), itemFont, new Rectangle(padding, y, Width - 2 * padding, moneyPayDetailItemHeight), darkColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                    // After n entries y is 80 + 22n, which is where the closing line and the
                    // remaining-amount row are drawn.
                    y += moneyPayDetailItemHeight;
                }

                //绘制线
                graphics.DrawLine(pencil,
                    padding, y, Width - padding, y);
                //剩余金额
                bool haveShengyu = true;
                // With haveShengyu set, the box is 30 pixels high instead of 40, so this text
                // centres a little higher than the rows above.
                TextRenderer.DrawText(graphics, "剩余金额：", Font, new Rectangle(padding, y, Width - 2 * padding, moneyItemHeight - (haveShengyu ? 10 : 0)), ForeColor, TextFormatFlags.VerticalCenter);
                TextRenderer.DrawText(graphics, LastMoney.ToString("0.00"), moneyFont, new Rectangle(padding, y, Width - 2 * padding, moneyItemHeight - (haveShengyu ? 10 : 0)), ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            }
        }
        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="graphics"></param>
        void drawBorder(Graphics graphics)
        {
            ControlPaint.DrawBorder(graphics, this.ClientRectangle, borderColor, ButtonBorderStyle.Solid);
        }
        /// <summary>
        /// 清除缴款、退款明细
        /// </summary>
        public void ClearPayDetail()
        {
            // Counted before Clear so the repaint region still covers the rows being removed.
            int count = payDetails.Count;
            payDetails.Clear();
            // The region starts at the received row (y = 40) and spans that row, the old entry
            // rows and the remaining row; e.g. 3 entries give 40 + 66 + 40 = 146 pixels, which
            // also covers where the remaining row now moves up to.
            Invalidate(new Rectangle(padding, moneyItemHeight, Width - 2 * padding, moneyItemHeight + moneyPayDetailItemHeight * count + moneyItemHeight));
        }
        /// <summary>
        /// 添加支付明细
        /// </summary>
        public void AddPayDetail(string name, decimal amount)
        {
            // A name already present has the amount added to its total instead of getting a second
            // row.
            if (payDetails.ContainsKey(name))
            {
                payDetails[name] += amount;
            }
            else
            {
                payDetails.Add(name, amount);
            }
            // Uses the count after adding, so a new row is included; the remaining row moves down
            // by 22 pixels and still falls inside this region, whose bottom is at 120 + 22n.
            Invalidate(new Rectangle(padding, moneyItemHeight, Width - 2 * padding, moneyItemHeight + moneyPayDetailItemHeight * payDetails.Count + moneyItemHeight));
        }
    }
}
