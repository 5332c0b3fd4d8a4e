/*
 * A UserControl that draws its own multi-line title and a border with optional sides. Each
 * property setter stores its value and calls Invalidate, so OnPaint picks up the change on the
 * next paint. OnPaint splits Title into lines and spaces them evenly down the control height. Text
 * inside each "<sp ... >" marker is drawn in the special font and color, raised 10 pixels, and all
 * other text uses Font and ForeColor. The border is drawn last, over any text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

namespace ElteRex.ToolBar
{
    /// <summary>
    /// 基础工具栏控件
    /// </summary>
    public class ZenrarenToolBarBase : System.Windows.Forms.UserControl
    {
        #region 私有变量

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// 边框颜色
        /// </summary>
        private Color borderColor = Color.FromArgb(186, 186, 186);
        /// <summary>
        /// 边框大小
        /// </summary>
        private int borderSize = 1;

        /// <summary>
        /// 是否有左边框
        /// </summary>
        private bool hasLeftBorder = true;
        /// <summary>
        /// 是否有上边框
        /// </summary>
        private bool hasTopBorder = true;
        /// <summary>
        /// 是否有右边框
        /// </summary>
        private bool hasRightBorder = true;
        /// <summary>
        /// 是否有下边框
        /// </summary>
        private bool hasBottomBorder = true;
        /// <summary>
        /// 标题文本
        /// </summary>
        private string title = string.Empty;
        /// <summary>
        /// 特殊控制标识
        /// </summary>
        private string specialSign = "<sp >";
        /// <summary>
        /// 特殊文字显示颜色
        /// </summary>
        private Color specsColor = Color.Red;
        /// <summary>
        /// 特殊文字字体
        /// </summary>
        private Font specsFont = new Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);

        #endregion

        #region 属性

        /// <summary>
        /// 特殊字体
        /// </summary>
        public Font SpecialFont
        {
            get { return specsFont; }
            // Line spacing in OnPaint is measured with Font only, so the size of this font does
            // not change where lines are placed.
            set { specsFont = value; this.Invalidate(); }
        }

        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; this.Invalidate(); }
        }

        /// <summary>
        /// 边框大小
        /// </summary>
        public int BorderSize
        {
            get { return borderSize; }
            // At 0 or less OnPaint draws no border at all; otherwise each enabled side is drawn
            // this many pixels wide.
            set { borderSize = value; this.Invalidate(); }
        }

        /// <summary>
        /// 是否有左边框
        /// </summary>
        public bool HasLeftBorder
        {
            get { return hasLeftBorder; }
            set { hasLeftBorder = value; this.Invalidate(); }
        }

        /// <summary>
        /// 是否有上边框
        /// </summary>
        public bool HasTopBorder
        {
            get { return hasTopBorder; }
            set { hasTopBorder = value; this.Invalidate(); }
        }

        /// <summary>
        /// 是否有右边框
        /// </summary>
        public bool HasRightBorder
        {
            get { return hasRightBorder; }
            set { hasRightBorder = value; this.Invalidate(); }
        }

        /// <summary>
        /// 是否有下边框
        /// </summary>
        public bool HasBottomBorder
        {
            get { return hasBottomBorder; }
            set { hasBottomBorder = value; this.Invalidate(); }
        }

        /// <summary>
        /// 标题文本
        /// </summary>
        public string Title
        {
            get { return title; }
            // Lines are split on CR or LF; empty lines are dropped before drawing.
            set { title = value; this.Invalidate(); }
        }

        /// <summary>
        /// 特殊控制标识
        /// </summary>
        public string SpecialSign
        {
            // Read-only; OnPaint matches markers with its own regex literal and does not read this
            // value.
            get { return specialSign; }
        }

        /// <summary>
        /// 特殊文字显示颜色
        /// </summary>
        public Color SpecialForeColor
        {
            get { return specsColor; }
            set { specsColor = value; this.Invalidate(); }
        }

        #endregion

        #region 构造函数定义

        /// <summary>
        /// 基础工具栏控件构造函数
        /// </summary>
        public ZenrarenToolBarBase()
        {
            InitializeComponent();
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer routes all drawing
            // through a buffered OnPaint. ResizeRedraw repaints on every resize, which the title
            // layout needs because line spacing depends on Height.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
        #endregion

        #region 基础功能实现
        /// <summary>
        /// 重载控件的渲染函数
        /// </summary>
        /// <param name="pevent">事件对象</param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            Pen pen = new Pen(borderColor, borderSize);
            SolidBrush foreBrush = new SolidBrush(this.ForeColor), specsBrush = new SolidBrush(specsColor);
            float lineTop = 0;
            if (!string.IsNullOrEmpty(title))
            {
                // Splits on '\r' and '\n' separately and removes empty entries, so "A\r\n\r\nB"
                // gives just ["A", "B"] and a CRLF pair never yields an empty line.
                string[] lines = title.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Measures the lines joined into one, so the height is that of a single line, which
                // feeds the spacing below.
                SizeF lineSize = pevent.Graphics.MeasureString(string.Join(" ", lines), this.Font);
                // Splits the leftover height equally into lines+1 gaps. Example: Height 52, line
                // height 17, two lines gives (52 - 34) / 3 = 6, so the lines start at 6 and 29.
                // The gap turns negative when the lines do not fit.
                float lineGap = (this.Height - lineSize.Height * lines.Length) / (lines.Length + 1);
                for (int i = 0; i < lines.Length; i++)
                {
                    // Every line restarts at a 10-pixel left inset.
                    float x = 10;
                    // When the measured height is not smaller than the control, lineTop is not
                    // updated and keeps its previous value, which starts at 0.
                    if (lineSize.Height < this.Height)
                        lineTop = i * (lineSize.Height + lineGap) + lineGap;
                    // The lazy ".*?" ends each marker at the first " >". Example: "Total <sp 12 >
                    // items" gives plain "Total ", key "12" and a trailing " items".
                    Regex markerPattern = new Regex("<sp (?<key>.*?) >", RegexOptions.Singleline);
                    MatchCollection markers = markerPattern.Matches(lines[i]);
                    if (markers.Count > 0)
                    {
                        // Marks the end of the previous marker, so each Substring takes only the
                        // plain text between markers.
                        int before = 0;
                        for (int j = 0; j < markers.Count; j++)
                        {
                            string plainText = lines[i].Substring(before, markers[j].Index - before);
                            pevent.Graphics.DrawString(plainText, this.Font, foreBrush, new System.Drawing.PointF(x, lineTop));
                            x += pevent.Graphics.MeasureString(plainText, this.Font).Width;
                            // Marker text is drawn 10 pixels above the line top, and x then moves
                            // past its measured width so the following text does not overlap it.
                            pevent.Graphics.DrawString(markers[j].Groups["key"].Value, specsFont, specsBrush, new System.Drawing.PointF(x, lineTop - 10));
                            x += pevent.Graphics.MeasureString(markers[j].Groups["key"].Value, specsFont).Width;
                            before = markers[j].Index + markers[j].Length;
                        }
                        // Draws whatever follows the last marker at the x reached after all
                        // earlier segments.
                        pevent.Graphics.DrawString(lines[i].Substring(markers[markers.Count - 1].Index + markers[markers.Count - 1].Length), this.Font, foreBrush, new System.Drawing.PointF(x, lineTop));
                    }
                    else
                    {
                        pevent.Graphics.DrawString(lines[i], this.Font, foreBrush, new System.Drawing.PointF(x, lineTop));
                    }
                }
            }

            // A disabled side is passed a width of 0, so DrawBorder skips that side while the
            // others are still drawn.
            if (borderSize > 0)
                ControlPaint.DrawBorder(pevent.Graphics, this.ClientRectangle,
                borderColor, hasLeftBorder ? borderSize : 0, ButtonBorderStyle.Solid,
                borderColor, hasTopBorder ? borderSize : 0, ButtonBorderStyle.Solid,
                borderColor, hasRightBorder ? borderSize : 0, ButtonBorderStyle.Solid,
                borderColor, hasBottomBorder ? borderSize : 0, ButtonBorderStyle.Solid);
            pen.Dispose();
            foreBrush.Dispose();
            specsBrush.Dispose();
        }
        #endregion

        #region 自动生成函数

        /// <summary>
        /// components is disposed only when it was created; base disposal runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化函数
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ObrotixToolBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ObrotixToolBar";
            this.Size = new System.Drawing.Size(498, 52);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
