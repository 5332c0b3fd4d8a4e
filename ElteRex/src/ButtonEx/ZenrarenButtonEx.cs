/*
 * Draws a flat button entirely by hand: a filled path in a base color, an optional 2-pixel bottom
 * strip, a scaled icon and text, all placed by its own geometry instead of the stock button
 * renderer. Mouse handlers move an internal ControlState between Normal, Hover and Pressed, and
 * each change invalidates the control so OnPaint runs again. OnPaint first asks
 * CalculateRectangles for the image and text rectangles, which read ControlState for a one-pixel
 * pressed offset. It then picks colors from Enabled and ControlState, calls DrawBackground, and
 * finally draws the image and text into those rectangles. The public appearance properties clamp
 * their inputs and invalidate when set, so setting them in any order just schedules a repaint.
 */
using System; 
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using ElteRex.CommonClass;
using System.ComponentModel;

namespace ElteRex.ButtonEx
{
    /// <summary>
    /// Derives from Button, so click handling, FlatAppearance, Image, ImageAlign, TextAlign and
    /// TextImageRelation come from the base class; only painting and hover/pressed tracking are
    /// replaced here.
    /// </summary>
    public class ZenrarenButtonEx : Button
    {
        /// <summary>
        /// Base fill color, used for the normal background, for every border color and, with alpha
        /// 150, for the disabled background; the DefaultValue on BaseColor must match this initial
        /// value for the designer to treat it as unchanged.
        /// </summary>
        private Color m_bkBaseColor = Color.FromArgb(40, 131, 207);

        /// <summary>
        /// 底色
        /// </summary>
        [DefaultValue(typeof(Color), "40, 131, 207")]
        public Color BaseColor
        {
            get
            {
                return m_bkBaseColor;
            }

            // Unlike the other setters, this one repaints even when the new color equals the
            // stored one.
            set
            {
                m_bkBaseColor = value;
                Invalidate();
            }
        }

        private int m_nImageWidth = 18;

        /// <summary>
        /// 图片宽度
        /// </summary>
        [DefaultValue(18)]
        public int ImageWidth
        {
            get
            {
                return m_nImageWidth;
            }

            set
            {
                // The change check compares the raw value, so setting 5 while the stored width is
                // 10 passes it, is clamped back to 10 and still triggers a repaint.
                if (value != m_nImageWidth)
                {
                    // Widths below 10 become 10; the width is used unchanged in every image branch
                    // of CalculateRectangles and so also sets the size of the scaled disabled
                    // bitmap.
                    m_nImageWidth = (value < 10) ? 10 : value;
                    Invalidate();
                }
            }
        }

        private int m_nImageHeight = 18;

        /// <summary>
        /// 图片高度
        /// </summary>
        [Description("图片高度")]
        [DefaultValue(18)]
        public int ImageHeight
        {
            get
            {
                return m_nImageHeight;
            }

            set
            {
                if (value != m_nImageHeight)
                {
                    // Heights below 12 become 12, a different floor from ImageWidth's 10, so the
                    // smallest image area is 10 by 12.
                    m_nImageHeight = (value < 12) ? 12 : value;
                    Invalidate();
                }
            }
        }

        private RoundStyle m_nRoundStyleType = RoundStyle.All; 

        /// <summary>
        ///  获取或设置指定按钮圆角样式，圆角大小
        /// </summary>
        [DefaultValue(typeof(ElteRex.CommonClass.RoundStyle), "1")]
        public RoundStyle RoundStyle
        {
            get
            {
                return m_nRoundStyleType;
            }

            // Passed unchanged to GraphicsPathHelper.CreatePath for the main fill; the bottom
            // strip always uses RoundStyle.Bottom whatever this is set to.
            set
            {
                if (m_nRoundStyleType != value)
                {
                    m_nRoundStyleType = value;
                    Invalidate();
                }
            }
        }

        private int m_nImageTextSpace = 5;

        /// <summary>
        /// 图片与文字之间的间距
        /// </summary>
        [DefaultValue(5)]
        [Description("图片与文字之间的间距")]
        public int ImageTextSpace
        {
            get
            {
                return m_nImageTextSpace;
            }

            set
            {
                if (m_nImageTextSpace != value)
                {
                    // Negative spacing is raised to 0; the spacing is only used when both an image
                    // and non-empty text are present.
                    m_nImageTextSpace = (value < 0) ? 0 : value;
                    Invalidate();
                }
            }
        }

        private int m_nRadius = 5;

        /// <summary>
        /// 返回或设置边框圆角大小
        /// </summary>
        [DefaultValue(5)]
        public int Radius
        {
            get
            {
                return m_nRadius;
            }

            set
            {
                if (m_nRadius != value)
                {
                    // Radii below 4 become 4; the same radius is handed to CreatePath for both the
                    // main fill and the bottom strip.
                    m_nRadius = (value < 4) ? 4 : value;
                    Invalidate();
                }
            }
        }

        private ControlState m_nControlState;

        /// <summary>
        /// 按钮状态
        /// </summary>
        internal  ControlState ControlState
        {
            get
            {
                return m_nControlState;
            }

            set
            {
                if (m_nControlState != value)
                {
                    m_nControlState = value;
                    Invalidate();
                }
            }
        }

        public ZenrarenButtonEx()
        {
            // UserPaint with AllPaintingInWmPaint means OnPaint below does all drawing, including
            // the background, and OptimizedDoubleBuffer double-buffers the frequent state
            // repaints; ResizeRedraw matters because every rectangle is derived from Width and
            // Height.
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.ResizeRedraw |
                          ControlStyles.SupportsTransparentBackColor |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            ControlState = ControlState.Hover;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving resets to Normal even if the left button is still held, so the Pressed look
            // is dropped while the pointer is outside.
            ControlState = ControlState.Normal;
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);

            // Only a single left click shows the pressed look; the second press of a double-click
            // (Clicks 2) and other mouse buttons leave the state as it is.
            if(mevent.Button == MouseButtons.Left && mevent.Clicks == 1)
            {
                ControlState = ControlState.Pressed;
            }   
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);

            // Uses the same test as OnMouseDown; mouse locations are in client coordinates, so the
            // containment check decides between Hover and Normal after the release.
            if (mevent.Button == MouseButtons.Left && mevent.Clicks == 1)
            {
                //如果鼠标还在控件上
                if(ClientRectangle.Contains(mevent.Location))
                {
                    ControlState = ControlState.Hover;
                }
                else ControlState = ControlState.Normal;
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // Calls OnPaintBackground instead of base.OnPaint, so the stock button face is never
            // drawn; what it paints stays visible wherever the fill path does not reach.
            base.OnPaintBackground(pevent);
            System.Drawing.Graphics graphics = pevent.Graphics;

            Rectangle imageRectangle;
            Rectangle textRectangle;
            // Rectangles are computed before any drawing and already include the pressed offset
            // and right-to-left mirroring.
            this.CalculateRectangles(out imageRectangle, out textRectangle, graphics);

            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            Color color;    //前景色
            Color backColor;    //底色
            Color borderColor;

            // When enabled, the text uses ForeColor and the fill comes from FlatAppearance for
            // Hover and Pressed, falling back to BaseColor for Normal and any other state.
            if (base.Enabled)
            {
                color = base.ForeColor;

                switch (this.ControlState)
                {
                    case ControlState.Hover:
                        backColor = FlatAppearance.MouseOverBackColor;
                        borderColor = m_bkBaseColor;
                        break;
                    case ControlState.Pressed:
                        backColor = FlatAppearance.MouseDownBackColor;
                        borderColor = m_bkBaseColor;
                        break;
                    default:
                        backColor = m_bkBaseColor;
                        borderColor = m_bkBaseColor;
                        break;
                }
            }
            else
            {
                //使按钮不可用时透明
                backColor = Color.FromArgb(150, m_bkBaseColor);
                borderColor = m_bkBaseColor;

                // Disabled text is a translucent ControlDark at alpha 200, independent of
                // ForeColor.
                color = Color.FromArgb(200, SystemColors.ControlDark);
            }

            // Fills the whole client rectangle; the bottom strip is requested whenever
            // FlatAppearance.BorderSize is positive, but its height stays 2 pixels whatever that
            // size is.
            this.DrawBackground(graphics, base.ClientRectangle, backColor, borderColor, RoundStyle, Radius, FlatAppearance.BorderSize > 0);

            //如果有图片图标
            if (this.Image != null)
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBilinear; ;

                if (!base.Enabled)
                {
                    //画半透明的图，与可用时一样缩放到ImageWidth×ImageHeight
                    using (Bitmap image = new Bitmap(this.Image, imageRectangle.Size))
                    {
                        // DrawImageDisabled draws the greyed copy at the copy's own pixel size,
                        // and the using block disposes that temporary bitmap on every paint, so
                        // each disabled repaint allocates a new one.
                        ControlPaint.DrawImageDisabled(pevent.Graphics, image, imageRectangle.X, imageRectangle.Y, Color.White);
                    }
                }
                else
                {
                    // Stretches the whole source image, in pixels, into imageRectangle, so the
                    // image's own dimensions never affect the layout.
                    graphics.DrawImage(this.Image, imageRectangle, 0, 0, this.Image.Width, this.Image.Height, GraphicsUnit.Pixel);
                }
            }


            // textRectangle is already positioned and sized to the measured text, so the flags
            // only align within it and set right-to-left reading; when an image is present and
            // Text is empty, textRectangle is Rectangle.Empty.
            TextRenderer.DrawText(graphics, this.Text, this.Font, textRectangle, color, ZenrarenButtonEx.GetTextFormatFlags(this.TextAlign, this.RightToLeft == RightToLeft.Yes));
        }

        /// <summary>
        /// Produces the rectangles for one of three cases: text only, placed by TextAlign; image
        /// with empty text, placed by ImageAlign; or both, placed together by TextImageRelation.
        /// Any rectangle a case does not use stays Rectangle.Empty. Edge placements use a 2-pixel
        /// left/top margin and a 3-pixel right/bottom margin.
        /// </summary>
        private void CalculateRectangles(out Rectangle imageRect, out Rectangle textRect, Graphics graphics)
        {
            imageRect = Rectangle.Empty;
            textRect = Rectangle.Empty;
            int width = this.Width;
            // The measured size is truncated to int at every use, so a width of 40.7 becomes 40
            // before the centering arithmetic.
            SizeF size = graphics.MeasureString(this.Text, this.Font);
            if (this.Image == null)
            {
                switch (this.TextAlign)
                {
                    case ContentAlignment.TopLeft:
                        textRect = new Rectangle(2, 2, (int)size.Width, (int)size.Height);
                        break;

                    case ContentAlignment.TopCenter:
                        // Centered cases add 1 or 2 pixels of width over the truncated
                        // measurement; the left and right cases do not.
                        textRect = new Rectangle((width - ((int)size.Width)) / 2, 2, ((int)size.Width) + 1, (int)size.Height);
                        break;

                    case ContentAlignment.TopRight:
                        textRect = new Rectangle((width - ((int)size.Width)) - 3, 2, (int)size.Width, (int)size.Height);
                        break;

                    case ContentAlignment.MiddleLeft:
                        textRect = new Rectangle(2, (this.Height - ((int)size.Height)) / 2, (int)size.Width, (int)size.Height);
                        break;

                    case ContentAlignment.MiddleCenter:
                        // With Width 100, Height 30 and text measured at 40 by 15: X = (100 - 40)
                        // / 2 = 30, Y = (30 - 15) / 2 = 7 by integer division, and the size is 42
                        // by 15.
                        textRect = new Rectangle((width - ((int)size.Width)) / 2, (this.Height - ((int)size.Height)) / 2, ((int)size.Width) + 2, (int)size.Height);
                        break;

                    case ContentAlignment.MiddleRight:
                        textRect = new Rectangle((width - ((int)size.Width)) - 3, (this.Height - ((int)size.Height)) / 2, (int)size.Width, (int)size.Height);
                        break;

                    case ContentAlignment.BottomLeft:
                        textRect = new Rectangle(2, (this.Height - ((int)size.Height)) - 3, (int)size.Width, (int)size.Height);
                        break;

                    case ContentAlignment.BottomCenter:
                        textRect = new Rectangle((width - ((int)size.Width)) / 2, (this.Height - ((int)size.Height)) - 3, ((int)size.Width) + 2, (int)size.Height);
                        break;

                    case ContentAlignment.BottomRight:
                        textRect = new Rectangle((width - ((int)size.Width)) - 3, (this.Height - ((int)size.Height)) - 3, (int)size.Width, (int)size.Height);
                        break;
                }
                if (this.ControlState == ControlState.Pressed)
                {   //文本随着控件往右向下移动1个像素
                    textRect.X += 1;
                    textRect.Y += 1;
                }
                if (this.RightToLeft == RightToLeft.Yes)
                {
                    // Mirrors horizontally: with Width 100 and a MiddleLeft rectangle at X 2 and
                    // width 40 (Right 42), X becomes 58 and Right 98, one pixel away from the
                    // MiddleRight position of 57.
                    textRect.X = width - textRect.Right;
                }
            }
            else if (this.Text == "")
            {
                // Reached only when Image is set and Text is empty; the cases repeat the text-only
                // layout using ImageWidth and ImageHeight, without the extra width that the
                // centered text cases add.
                switch (this.ImageAlign)
                {
                    case ContentAlignment.TopLeft:
                        imageRect = new Rectangle(2, 2, this.ImageWidth, this.ImageHeight);
                        break;

                    case ContentAlignment.TopCenter:
                        imageRect = new Rectangle((width - this.ImageWidth) / 2, 2, this.ImageWidth, this.ImageHeight);
                        break;

                    case ContentAlignment.TopRight:
                        imageRect = new Rectangle((width - this.ImageWidth) - 3, 2, this.ImageWidth, this.ImageHeight);
                        break;

                    case ContentAlignment.MiddleLeft:
                        imageRect = new Rectangle(2, (this.Height - this.ImageHeight) / 2, this.ImageWidth, this.ImageHeight);
                        break;

                    case ContentAlignment.MiddleCenter:
                        imageRect = new Rectangle((width - this.ImageWidth) / 2, (this.Height - this.ImageHeight) / 2, this.ImageWidth, this.ImageHeight);
                        break;

                    case ContentAlignment.MiddleRight:
                        imageRect = new Rectangle((width - this.ImageWidth) - 3, (this.Height - this.ImageHeight) / 2, this.ImageWidth, this.ImageHeight);
                        break;

                    case ContentAlignment.BottomLeft:
                        imageRect = new Rectangle(2, (this.Height - this.ImageHeight) - 3, this.ImageWidth, this.ImageHeight);
                        break;

                    case ContentAlignment.BottomCenter:
                        imageRect = new Rectangle((width - this.ImageWidth) / 2, (this.Height - this.ImageHeight) - 3, this.ImageWidth, this.ImageHeight);
                        break;

                    case ContentAlignment.BottomRight:
                        imageRect = new Rectangle((width - this.ImageWidth) - 3, (this.Height - this.ImageHeight) - 3, this.ImageWidth, this.ImageHeight);
                        break;
                }
                if (this.ControlState == ControlState.Pressed)
                {   //向右下角移动1个像素
                    imageRect.X += 1;
                    imageRect.Y += 1;
                }
                if (this.RightToLeft == RightToLeft.Yes)
                {
                    imageRect.X = width - imageRect.Right;
                }
            }
            else
            {
                // Overlay is laid out exactly like ImageBeforeText, so the image and text sit side
                // by side rather than on top of each other.
                switch (this.TextImageRelation)
                {
                    case TextImageRelation.Overlay:
                        // With Width 120, ImageWidth 18, text width 50 and ImageTextSpace 5, the
                        // image X is (120 - 18 - 50 - 5) / 2 = 23 and its Right is 41; the text
                        // then runs from 46 to 96, leaving 24 pixels on the right.
                        imageRect = new Rectangle((width - this.ImageWidth - ((int)size.Width) - ImageTextSpace) / 2, (this.Height - this.ImageHeight) / 2, this.ImageWidth, this.ImageHeight);
                        textRect = new Rectangle(imageRect.Right + ImageTextSpace, (this.Height - ((int)size.Height)) / 2, (int)size.Width, (int)size.Height);
                        break;
                    case TextImageRelation.ImageAboveText:
                        // For the vertical relations, the combined height of the image, the
                        // spacing and the text is centered, then the second item is placed one
                        // spacing below the first one's Bottom.
                        imageRect = new Rectangle((width - this.ImageWidth) / 2, (this.Height - this.ImageHeight - ((int)size.Height) - ImageTextSpace) / 2, this.ImageWidth, this.ImageHeight);
                        textRect = new Rectangle((width - ((int)size.Width)) / 2, imageRect.Bottom + ImageTextSpace, (int)size.Width, (int)size.Height);
                        break;
                    case TextImageRelation.TextAboveImage:
                        textRect = new Rectangle((width - ((int)size.Width)) / 2, (this.Height - ((int)size.Height) - this.ImageHeight - ImageTextSpace) / 2, (int)size.Width, (int)size.Height);
                        imageRect = new Rectangle((width - this.ImageWidth) / 2, textRect.Bottom + ImageTextSpace, this.ImageWidth, this.ImageHeight);
                        break;
                    case TextImageRelation.ImageBeforeText:
                        imageRect = new Rectangle((width - this.ImageWidth - ((int)size.Width) - ImageTextSpace) / 2, (this.Height - this.ImageHeight) / 2, this.ImageWidth, this.ImageHeight);
                        textRect = new Rectangle(imageRect.Right + ImageTextSpace, (this.Height - ((int)size.Height)) / 2, (int)size.Width, (int)size.Height);
                        break;
                    case TextImageRelation.TextBeforeImage:
                        // Same centered span as ImageBeforeText, with the text first and the image
                        // placed after the text's Right.
                        textRect = new Rectangle((width - this.ImageWidth - ((int)size.Width) - ImageTextSpace) / 2, (this.Height - ((int)size.Height)) / 2, (int)size.Width, (int)size.Height);
                        imageRect = new Rectangle(textRect.Right + ImageTextSpace, (this.Height - this.ImageHeight) / 2, this.ImageWidth, this.ImageHeight);
                        break;
                }
                // If the content is wider or taller than the control, the centered start
                // coordinates go negative and the items are clipped at the edges.
                if (this.ControlState == ControlState.Pressed)
                {   //文本与图片一起往控制右下移动1个像素
                    imageRect.X += 1;
                    imageRect.Y += 1;

                    textRect.X += 1;
                    textRect.Y += 1;
                }
                if (this.RightToLeft == RightToLeft.Yes)
                {//水平移动，注意imageRect与textRect即图片与文本的坐标指的是两个区域的左上角，调整时要注意！
                    // Each rectangle is mirrored on its own, so the pair swaps sides: in the
                    // 120-wide example the image moves from 23–41 to 79–97 and the text from 46–96
                    // to 24–74, keeping the 5-pixel gap.
                    imageRect.X = width - imageRect.Right;
                    textRect.X = width - textRect.Right;
                }
            }
        }

        /// <summary>
        /// Builds TextRenderer flags from a ContentAlignment: TopLeft adds nothing because top-left
        /// is the default, and every other value adds its matching horizontal and vertical flags.
        /// </summary>
        internal static TextFormatFlags GetTextFormatFlags(ContentAlignment alignment, bool rightToLeft)
        {
            // WordBreak and SingleLine are always set together; SingleLine keeps the output on one
            // line.
            TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.SingleLine;
            if (rightToLeft)
            {
                // Right-to-left adds Right before the alignment switch runs, so a centered
                // alignment ends up with both Right and HorizontalCenter set.
                flags |= TextFormatFlags.RightToLeft | TextFormatFlags.Right;
            }
            switch (alignment)
            {
                case ContentAlignment.TopCenter:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;

                case ContentAlignment.TopRight:
                    flags |= TextFormatFlags.Right;
                    break;

                case ContentAlignment.MiddleLeft:
                    flags |= TextFormatFlags.VerticalCenter;
                    break;

                case ContentAlignment.MiddleCenter:
                    flags |= TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    break;

                case ContentAlignment.MiddleRight:
                    flags |= TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                    break;

                case ContentAlignment.BottomLeft:
                    flags |= TextFormatFlags.Bottom;
                    break;

                case ContentAlignment.BottomCenter:
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                    break;

                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.Right;
                    break;
            }
            return flags;
        }


        /// <summary>
        /// Fills a path from GraphicsPathHelper.CreatePath over rect with backColor and outlines
        /// the same path with a pen of that color. When drawBottomBorder is true, it then paints
        /// the bottom strip over the filled body.
        /// </summary>
        internal void DrawBackground(Graphics graphics, Rectangle rect, Color backColor, Color borderColor, RoundStyle roundStyle, int radius, bool drawBottomBorder)
        {
            // RoundStyle.None fills the plain rectangle, as CreatePath makes it for that style.
            using (Brush backBrush = new SolidBrush(backColor))
            {
                {
                    using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, roundStyle, true))
                    {
                        graphics.FillPath(backBrush, path);
                        using (Pen pen = new Pen(backColor))
                        {
                            graphics.DrawPath(pen, path);
                        }
                    }
                    if (drawBottomBorder)
                    {
                        // The strip covers the bottom 2 pixels of rect, for example Y 28 to 30 on
                        // a 30-high button, and is shaped with RoundStyle.Bottom using the same
                        // radius as the body.
                        using (GraphicsPath bottomPath = GraphicsPathHelper.CreatePath(new Rectangle(rect.X, rect.Y + rect.Height - 2, rect.Width, 2), radius, RoundStyle.Bottom, true))
                        {
                            // Disabled buttons use the border color at alpha 150, the same
                            // translucency as the disabled fill.
                            Color color = Enabled ? FlatAppearance.BorderColor : Color.FromArgb(150, FlatAppearance.BorderColor);

                            using (Brush brush = new SolidBrush(color))
                            {
                                graphics.FillPath(brush, bottomPath);
                                using (Pen bottomPen = new Pen(color))
                                {
                                    graphics.DrawPath(bottomPen, bottomPath);
                                }
                            }
                        }
                    }
                }
            }
        }

    }
}
