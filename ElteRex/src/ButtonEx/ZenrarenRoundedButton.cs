/*
 * Draws a WinForms button entirely by itself: a rounded face whose colour depends on the enabled
 * flag and the mouse state, an optional one-pixel border, a fixed-size image, a circular badge
 * with short text in the top-right corner, the caption and an optional small down arrow. The mouse
 * overrides move the internal ControlState between Normal, Hover and Pressed, and the property
 * setters call Invalidate, so the next OnPaint shows the change. OnPaint first asks
 * CalculateTextAndImageRectangle for the image and text boxes, then paints face, border, image,
 * badge, text and arrow in that order, so later layers cover earlier ones. ChangeControlColor
 * derives the hover, pressed and highlight shades from a base colour by clamped per-channel
 * offsets, and DrawDragedEntity reuses it to paint a gradient-filled rounded shape onto any
 * Graphics.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using ElteRex.CommonClass;
namespace ElteRex.ButtonEx
{
    /// <summary>
    /// The DefaultValue attributes below only tell the designer which values need no serialization;
    /// the field initializers are what a new instance actually starts with.
    /// </summary>
    public class ZenrarenRoundedButton : Button
    {
        /// <summary>
        /// Face colour in the Normal state; the pressed shade, and the hover shade unless
        /// FlatAppearance.MouseOverBackColor is set, are derived from it at paint time, so changing
        /// it recolours those states too.
        /// </summary>
        private Color _baseColor = Color.FromArgb(51, 161, 224);
        /// <summary>
        /// Gets or sets the base color of the button.
        /// </summary>
        [DefaultValue(typeof(Color), "51, 161, 224")]
        public Color BaseColor
        {
            get { return this._baseColor; }
            set
            {
                // No range check or equality test: any colour is stored and a repaint is requested
                // even when the value is unchanged.
                this._baseColor = value;

                this.Invalidate();
            }
        }

        private int imageWidth = 18;
        /// <summary>
        /// Gets or sets the width of the image.
        /// </summary>
        /// <value>
        /// The width of the image.
        /// </value>
        [DefaultValue(18)]
        public int ImageWidth
        {
            set
            {
                if (value != this.imageWidth)
                {
                    // Values below 12 are raised to 12, so setting 5 stores 12; there is no upper
                    // bound. The image is always scaled into this width, whatever its own pixel
                    // size.
                    this.imageWidth = (value < 12) ? 12 : value;

                    this.Invalidate();
                }
            }
            get { return this.imageWidth; }
        }

        private int imageHeight = 18;
        /// <summary>
        /// 图片高度
        /// </summary>
        [DefaultValue(18)]
        [Description("图片高度")]
        public int ImageHeight
        {
            set
            {
                if (value != this.imageHeight)
                {
                    // Same floor of 12 as ImageWidth; this is the height of the box the image is
                    // stretched into in every layout case.
                    this.imageHeight = (value < 12) ? 12 : value;

                    this.Invalidate();
                }
            }
            get { return this.imageHeight; }
        }

        private RoundStyle roundStyle = RoundStyle.All;
        /// <summary>
        /// Gets or sets the style for rendering the button.
        /// </summary>
        /// <value>The rounded style.</value>
        [DefaultValue(typeof(RoundStyle), "1")]
        public RoundStyle RoundStyle
        {
            set
            {
                // The style is passed to GraphicsPathHelper.CreatePath for both the face and the
                // border, so both get the same corners.
                if (this.roundStyle != value)
                {
                    this.roundStyle = value;

                    this.Invalidate();
                }
            }
            get { return this.roundStyle; }
        }
        private int _ImageTextSpace = 5;
        /// <summary>
        /// 图片与文字之间的间距
        /// </summary>
        [DefaultValue(5)]
        [Description("图片与文字之间的间距")]
        public int ImageTextSpace
        {
            set
            {
                if (this._ImageTextSpace != value)
                {
                    // Negative gaps become 0. The gap sits between image and text in every
                    // combined layout, e.g. 5 pixels between an image ending at x 36 and text
                    // starting at x 41.
                    this._ImageTextSpace = (value < 0) ? 0 : value;

                    this.Invalidate();
                }
            }
            get { return this._ImageTextSpace; }
        }
        private int _radius = 8;
        /// <summary>
        /// 获取或设置按钮圆角边角的大小
        /// </summary>
        [DefaultValue(8)]
        public int Radius
        {
            set
            {
                if (this._radius != value)
                {
                    // Radii below 4 are raised to 4; larger values reach CreatePath unchanged.
                    this._radius = (value < 4) ? 4 : value;

                    this.Invalidate();
                }
            }
            get { return this._radius; }
        }

        private ControlState controlState;
        /// <summary>
        /// Gets or sets the current mouse state of the button.
        /// </summary>
        /// <value>The control state.</value>
        internal ControlState ControlState
        {
            set
            {
                // Repaint only on a real change, so repeated mouse events that report the same
                // state cause no extra paints.
                if (this.controlState != value)
                {
                    this.controlState = value;

                    this.Invalidate();
                }
            }
            get { return this.controlState; }
        }

        private string tip = string.Empty;
        /// <summary>
        ///获取或设置按钮右上角Tip字符串
        /// </summary>
        public string Tip
        {
            get { return this.tip; }
            set
            {
                this.tip = value;
                // showTip follows whether the string is non-empty and is updated only here, so the
                // badge appears for any non-empty string and disappears for null or empty.
                if (!string.IsNullOrEmpty(this.tip))
                {
                    this.showTip = true;
                }
                else
                {
                    this.showTip = false;
                }

                this.Invalidate();
            }
        }

        private Color _tipColor = Color.Red;
        /// <summary>
        /// 获取或设置按钮右上角Tip背景显示颜色
        /// </summary>
        public Color TipColor
        {
            get { return this._tipColor; }
            set
            {
                this._tipColor = value;

                this.Invalidate();
            }
        }

        /// <summary>
        /// Derived from Tip by its setter; OnPaint reads this flag instead of testing the string
        /// again.
        /// </summary>
        private bool showTip = false;

        public bool HasArrow
        {
            get { return this.hasArrow; }
            set
            {
                // The arrow affects layout as well as painting: CalculateTextAndImageRectangle
                // reserves 10 pixels on the right while it is set.
                this.hasArrow = value;

                this.Invalidate();
            }
        }

        private bool hasArrow = false;
        /// <summary>
        /// Initializes a new widget of the <see cref="ZenrarenRoundedButton"/> class.
        /// </summary>
        public ZenrarenRoundedButton()
        {
            // UserPaint hands all drawing to OnPaint, ResizeRedraw repaints the whole face on
            // resize (the rounded path depends on ClientRectangle), and the double-buffering
            // styles paint off screen to avoid flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
        }

        #region 重写Button方法
        /// <summary>
        /// 在鼠标移入按钮区域时改变背景色和边框色,然后重绘按钮.
        /// </summary>
        /// <param name="eventArgs">包含与事件相关的数据的 <see cref="EventArgs"/>.</param>
        protected override void OnMouseEnter(EventArgs eventArgs)
        {
            base.OnMouseEnter(eventArgs);

            // Assigning the property rather than the field is what triggers Invalidate and so the
            // hover colour.
            this.ControlState = ControlState.Hover;
        }

        /// <summary>
        /// 在鼠标移出按钮区域时改变背景色和边框色, 然后重绘按钮.
        /// </summary>
        /// <param name="eventArgs">包含与事件相关的数据的EventArgs.</param>
        protected override void OnMouseLeave(EventArgs eventArgs)
        {
            base.OnMouseLeave(eventArgs);

            // Leaving sets Normal unconditionally, whatever the current state was.
            this.ControlState = ControlState.Normal;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown"/> event. 
        /// </summary>
        /// <param name="mevent">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);

            // Only a single left click shows the pressed look; the second click of a double click
            // (Clicks == 2) and other buttons leave the state as it was.
            if (mevent.Button == MouseButtons.Left && mevent.Clicks == 1)
            {
                this.ControlState = ControlState.Pressed;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseUp"/> event.
        /// </summary>
        /// <param name="mevent">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            if (mevent.Button == MouseButtons.Left && mevent.Clicks == 1)
            {
                // After release the state follows the pointer position: still over the client area
                // gives Hover, released outside gives Normal.
                if (this.ClientRectangle.Contains(mevent.Location))
                {
                    this.ControlState = ControlState.Hover;
                }
                else this.ControlState = ControlState.Normal;
            }
        }

        /// <summary>
        /// 绘制按钮背景色和边框色，以及图片和文本。
        /// </summary>
        /// <param name="pevent">包含与事件相关的数据的<see cref="PaintEventArgs"/></param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // Only the background is painted by the base class, not base.OnPaint, so the stock
            // button face is never drawn and the area outside the rounded path keeps the
            // background.
            base.OnPaintBackground(pevent);

            Graphics graphics = pevent.Graphics;

            Rectangle imageRectangle, textRectangle;

            /* Calculate rectangle to draw text and image. */
            this.CalculateTextAndImageRectangle(out imageRectangle, out textRectangle, graphics);

            // Anti-aliasing is set before any fill so the curved corners, the badge circle and the
            // arrow get smooth edges.
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Color color;

            if (Enabled)
            {
                switch (ControlState)
                {
                    case ControlState.Hover:
                        // An explicit FlatAppearance.MouseOverBackColor wins over the derived
                        // shade; Color.Empty means none was set.
                        if (this.FlatAppearance.MouseOverBackColor != Color.Empty)
                        {
                            color = this.FlatAppearance.MouseOverBackColor;
                        }
                        else
                        {
                            // With the default base (51, 161, 224) the offsets give (16, 137,
                            // 194): red falls by 35, green by 24, blue by 30, alpha stays.
                            color = ChangeControlColor(this._baseColor, 0, -35, -24, -30);
                        }
                        break;
                    case ControlState.Pressed:
                        // Pressed keeps the red and green offsets but only -9 on blue, so the
                        // default base becomes (16, 137, 215). FlatAppearance.MouseDownBackColor
                        // is not consulted.
                        color = ChangeControlColor(this._baseColor, 0, -35, -24, -9);
                        break;
                    default:
                        color = this._baseColor;
                        break;
                }
            }
            else
            {
                // A disabled button ignores BaseColor and the mouse state; this colour is also the
                // background passed for the disabled caption below.
                color = SystemColors.ControlDark;
            }

            using (SolidBrush solidBrush = new SolidBrush(color))
            using (GraphicsPath facePath = GraphicsPathHelper.CreatePath(this.ClientRectangle, this.Radius, this.RoundStyle, true))
            {
                // The face is the rounded path that Radius and RoundStyle give, as is the border.
                graphics.FillPath(solidBrush, facePath);
            }

            /* Draw button's border. */
            if (this.FlatAppearance.BorderSize > 0)
            {
                // Width and height are reduced by one so the right and bottom strokes of the
                // one-pixel pen fall inside the client area. BorderSize only switches the border
                // on; the pen keeps its default width.
                using (GraphicsPath borderPath = GraphicsPathHelper.CreatePath(new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1), this.Radius, this.RoundStyle, false))
                {
                    using (Pen pen = new Pen(this.FlatAppearance.BorderColor))
                    {
                        graphics.DrawPath(pen, borderPath);
                    }
                }
            }

            /* Draw button's image. */
            if (this.Image != null)
            {
                // Bilinear filtering because the image is normally resized into the ImageWidth by
                // ImageHeight box.
                graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

                if (this.Enabled)
                {
                    // The whole source image is stretched into imageRectangle, so its aspect ratio
                    // is not kept when ImageWidth and ImageHeight differ from its proportions.
                    graphics.DrawImage(this.Image, imageRectangle,
                        0, 0, this.Image.Width, this.Image.Height, GraphicsUnit.Pixel);
                }
                else
                {
                    // The disabled image is scaled into imageRectangle, as the enabled one is.
                    using (Bitmap image = new Bitmap(this.Image, imageRectangle.Size))
                    {
                        // DrawImageDisabled takes only a position, so the pre-scaled bitmap fixes
                        // the size; that temporary bitmap is disposed after each paint.
                        ControlPaint.DrawImageDisabled(graphics, image,
                            imageRectangle.X, imageRectangle.Y, this.BackColor);
                    }
                }
            }

            //Draw badge
            if (showTip)
            {

                using (SolidBrush redBrush = new System.Drawing.SolidBrush(this._tipColor))
                {
                    // Measured with the button font; the measured height becomes the circle's
                    // diameter, so the badge size follows the font rather than the text length.
                    SizeF tipSize = graphics.MeasureString(this.tip, this.Font);
                    // The circle touches the top and right edges: for Width 100 and a measured
                    // height of 16 it spans x 84 to 100.
                    graphics.FillEllipse(redBrush, this.Width - tipSize.Height, 0, tipSize.Height, tipSize.Height);
                    using (SolidBrush textBrush = new System.Drawing.SolidBrush(Color.White))
                    {
                        // The text box is centred on the circle: its left edge is Width - (H + W)
                        // / 2, so its midpoint is Width - H / 2. With Width 100, H 16 and W 20 it
                        // runs from 82 to 102, centred at 92 like the circle.
                        graphics.DrawString(this.tip, this.Font, textBrush, new RectangleF(this.Width - (tipSize.Height + tipSize.Width) / 2, 0, tipSize.Width, tipSize.Height));
                    }
                }
            }

            /* Draw button's text. */
            if (this.Enabled)
            {
                // The caption is drawn after the badge, so where it reaches the top-right corner
                // it covers the badge. The format flags align text inside a box that was already
                // sized to the measured text.
                TextRenderer.DrawText(graphics,
                    this.Text, this.Font, textRectangle, this.ForeColor, GetTextFormatFlags(this.TextAlign, this.RightToLeft == RightToLeft.Yes));

            }
            else
            {
                // Passing the face colour as background lets the disabled-text effect match the
                // ControlDark face.
                ControlPaint.DrawStringDisabled(graphics, this.Text,
                    this.Font, color, textRectangle, GetTextFormatFlags(this.TextAlign, this.RightToLeft == RightToLeft.Yes));
            }
            if (hasArrow)
            {
                using (SolidBrush arrowBrush = new System.Drawing.SolidBrush(Color.FromArgb(186,186,186)))
                {
                    // The three points form a downward triangle 10 pixels wide (Width-17 to
                    // Width-7) and 6 pixels high with its tip at Width-12, vertically centred on
                    // the text box; they use the full Width, while the layout used Width minus 10.
                    Point pt1 = new Point(this.Width - 7, textRectangle.Y + (textRectangle.Height - 6) / 2);
                    Point pt2 = new Point(this.Width - 17, textRectangle.Y + (textRectangle.Height - 6) / 2);
                    Point pt3 = new Point(this.Width - 12, textRectangle.Y + (textRectangle.Height - 6) / 2+6);
                    graphics.FillPolygon(arrowBrush, new Point[] { pt1, pt2, pt3 });
                }
            }
        }

        /// <summary>
        /// 计算绘制文本和图片区域.
        /// </summary>
        /// <param name="imageRectangle">图片矩形.</param>
        /// <param name="textRectangle">文本矩形.</param>
        /// <param name="graphics">执行绘制的Graphics对象.</param>
        private void CalculateTextAndImageRectangle(out Rectangle imageRectangle, out Rectangle textRectangle, Graphics graphics)
        {
            // Both boxes start empty; a box that a branch does not set stays at 0,0 with zero
            // size, e.g. the image box in the text-only branch.
            imageRectangle = Rectangle.Empty;
            textRectangle = Rectangle.Empty;
            int width = this.Width;
            if (HasArrow)
            {
                // Horizontal positions use this reduced width, so centred and right-aligned
                // content moves left to make room for the arrow; vertical positions still use the
                // full Height.
                width -= 10;
            }
            // Measured once with TextRenderer, matching the TextRenderer.DrawText call that draws
            // enabled text.
            Size textSize = TextRenderer.MeasureText(this.Text, this.Font);
            /* 绘制文本，是没有图像。 */
            if (this.Image == null)
            {
                // Margins are 2 pixels at top and left and 3 at right and bottom. Example: Width
                // 100, Height 30, text 40 by 15, MiddleCenter gives (30, 7); with HasArrow the
                // width is 90 and x becomes 25.
                switch (this.TextAlign)
                {
                    case ContentAlignment.TopLeft:
                        textRectangle = new Rectangle(2, 2, textSize.Width, textSize.Height);
                        break;
                    case ContentAlignment.TopCenter:
                        textRectangle = new Rectangle((width - textSize.Width) / 2, 2, textSize.Width, textSize.Height);
                        break;
                    case ContentAlignment.MiddleLeft:
                        textRectangle = new Rectangle(2, (this.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                        break;
                    case ContentAlignment.MiddleCenter:
                        textRectangle = new Rectangle((width - textSize.Width) / 2, (this.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                        break;
                    case ContentAlignment.MiddleRight:
                        textRectangle = new Rectangle(width - textSize.Width - 3, (this.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                        break;
                    case ContentAlignment.BottomLeft:
                        textRectangle = new Rectangle(2, this.Height - textSize.Height - 3, textSize.Width, textSize.Height);
                        break;
                    case ContentAlignment.BottomCenter:
                        textRectangle = new Rectangle((width - textSize.Width) / 2, this.Height - textSize.Height - 3, textSize.Width, textSize.Height);
                        break;
                    case ContentAlignment.BottomRight:
                        textRectangle = new Rectangle(width - textSize.Width - 3, this.Height - textSize.Height - 3, textSize.Width, textSize.Height);
                        break;
                    case ContentAlignment.TopRight:
                        textRectangle = new Rectangle(width - textSize.Width - 3, 2, textSize.Width, textSize.Height);
                        break;
                }

                // The one-pixel right-and-down nudge gives the pressed look; it is applied before
                // RTL mirroring, so in RTL it turns into a shift to the left.
                if (this.ControlState == ControlState.Pressed)
                {
                    textRectangle.X += 1;
                    textRectangle.Y += 1;
                }

                if (this.RightToLeft == RightToLeft.Yes)
                {
                    // Mirrors the box about the layout width: a 40-wide box at X 2 with width 100
                    // moves to X 58, so left alignment becomes right alignment with the same
                    // 2-pixel margin.
                    textRectangle.X = width - textRectangle.Right;
                }
            }
            /* 绘制图像是没有文本。 */
            else if (this.Text == "")
            {
                // Reached only when the caption is exactly empty; the image box is always
                // ImageWidth by ImageHeight and uses the same margins as the text-only case.
                switch (this.ImageAlign)
                {
                    case ContentAlignment.TopLeft:
                        imageRectangle = new Rectangle(2, 2, ImageWidth, ImageHeight);
                        break;
                    case ContentAlignment.TopCenter:
                        imageRectangle = new Rectangle((width - ImageWidth) / 2, 2, ImageWidth, ImageHeight);
                        break;
                    case ContentAlignment.MiddleLeft:
                        imageRectangle = new Rectangle(2, (this.Height - ImageHeight) / 2, ImageWidth, ImageHeight);
                        break;
                    case ContentAlignment.MiddleCenter:
                        imageRectangle = new Rectangle((width - ImageWidth) / 2, (this.Height - ImageHeight) / 2, ImageWidth, ImageHeight);
                        break;
                    case ContentAlignment.MiddleRight:
                        imageRectangle = new Rectangle(width - ImageWidth - 3, (this.Height - ImageHeight) / 2, ImageWidth, ImageHeight);
                        break;
                    case ContentAlignment.BottomLeft:
                        imageRectangle = new Rectangle(2, this.Height - ImageHeight - 3, ImageWidth, ImageHeight);
                        break;
                    case ContentAlignment.BottomCenter:
                        imageRectangle = new Rectangle((width - ImageWidth) / 2, this.Height - ImageHeight - 3, ImageWidth, ImageHeight);
                        break;
                    case ContentAlignment.BottomRight:
                        imageRectangle = new Rectangle(width - ImageWidth - 3, this.Height - ImageHeight - 3, ImageWidth, ImageHeight);
                        break;
                    case ContentAlignment.TopRight:
                        imageRectangle = new Rectangle(width - ImageWidth - 3, 2, ImageWidth, ImageHeight);
                        break;
                }

                if (this.ControlState == ControlState.Pressed)
                {
                    imageRectangle.X += 1;
                    imageRectangle.Y += 1;
                }

                if (this.RightToLeft == RightToLeft.Yes)
                {
                    imageRectangle.X = width - imageRectangle.Right;
                }
            }
            /* 绘制图像和文本。 */
            else
            {
                // Any non-empty caption together with an image lands here; the group of image, gap
                // and text is centred, and neither ImageAlign nor TextAlign is used.
                switch (this.TextImageRelation)
                {
                    case TextImageRelation.Overlay:
                        // Overlay is computed exactly like ImageBeforeText, side by side.
                        imageRectangle = new Rectangle((width - ImageWidth - textSize.Width - ImageTextSpace) / 2,
                            (this.Height - ImageHeight) / 2, ImageWidth, ImageHeight);
                        textRectangle = new Rectangle(imageRectangle.Right + ImageTextSpace,
                            (this.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                        break;
                    case TextImageRelation.ImageAboveText:
                        // Stacked vertically: the image top is (Height - ImageHeight - text height
                        // - gap) / 2, so Height 60 with 18, 15 and 5 gives 11, and the text starts
                        // at 29 + 5 = 34.
                        imageRectangle = new Rectangle((width - ImageWidth) / 2,
                            (this.Height - ImageHeight - textSize.Height - ImageTextSpace) / 2, ImageWidth, ImageHeight);
                        textRectangle = new Rectangle(
                            (width - textSize.Width) / 2, imageRectangle.Bottom + ImageTextSpace, textSize.Width, textSize.Height);
                        break;
                    case TextImageRelation.TextAboveImage:
                        textRectangle = new Rectangle((width - textSize.Width) / 2,
                            (this.Height - textSize.Height - ImageHeight - ImageTextSpace) / 2, textSize.Width, textSize.Height);
                        imageRectangle = new Rectangle((width - ImageWidth) / 2, textRectangle.Bottom + ImageTextSpace, ImageWidth, ImageHeight);
                        break;
                    case TextImageRelation.ImageBeforeText:
                        // The group width ImageWidth + text width + gap is centred: Width 100,
                        // image 18, text 40, gap 5 gives x = 37 / 2 = 18 by integer division, the
                        // image at 18 to 36 and the text at 41 to 81.
                        imageRectangle = new Rectangle((width - ImageWidth - textSize.Width - ImageTextSpace) / 2,
                            (this.Height - ImageHeight) / 2, ImageWidth, ImageHeight);
                        textRectangle = new Rectangle(imageRectangle.Right + ImageTextSpace,
                            (this.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                        break;
                    case TextImageRelation.TextBeforeImage:
                        // The reverse of ImageBeforeText: text first, then the gap, then the image
                        // starting after the text's Right edge.
                        textRectangle = new Rectangle((width - ImageWidth - textSize.Width - ImageTextSpace) / 2,
                            (this.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                        imageRectangle = new Rectangle(textRectangle.Right + ImageTextSpace,
                            (this.Height - ImageHeight) / 2, ImageWidth, ImageHeight);
                        break;
                }

                // Both boxes get the pressed nudge together so their spacing stays the same.
                if (this.ControlState == ControlState.Pressed)
                {
                    imageRectangle.X += 1;
                    imageRectangle.Y += 1;
                    textRectangle.X += 1;
                    textRectangle.Y += 1;
                }

                if (this.RightToLeft == RightToLeft.Yes)
                {
                    // Each box is mirrored on its own about the layout width, so ImageBeforeText
                    // shows the image to the right of the text: image 18 to 36 and text 41 to 81
                    // become text 19 to 59 and image 64 to 82.
                    imageRectangle.X = width - imageRectangle.Right;
                    textRectangle.X = width - textRectangle.Right;
                }
            }
        }

        /// <summary>
        /// 获取文本格式标志.
        /// </summary>
        /// <param name="contentAlignment">标题对齐方式.</param>
        /// <param name="rightToLeft">是否右到左.</param>
        /// <returns>文本格式标志.</returns>
        internal static TextFormatFlags GetTextFormatFlags(ContentAlignment contentAlignment, bool rightToLeft)
        {
            // Every result starts with SingleLine and WordBreak; the direction and alignment flags
            // are OR-ed onto it.
            TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.WordBreak;

            if (rightToLeft)
            {
                // Right-to-left adds Right and RightToLeft before the alignment switch, so they
                // stay set whatever alignment follows.
                flags |= TextFormatFlags.Right | TextFormatFlags.RightToLeft;
            }

            switch (contentAlignment)
            {
                case ContentAlignment.TopLeft:
                    flags |= TextFormatFlags.Top | TextFormatFlags.Left;
                    break;
                case ContentAlignment.TopCenter:
                    flags |= TextFormatFlags.Top | TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.MiddleLeft:
                    // Left and Top are the zero values of TextFormatFlags, so left-aligned cases
                    // add only their vertical flag and MiddleLeft needs nothing but
                    // VerticalCenter.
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
                case ContentAlignment.TopRight:
                    flags |= TextFormatFlags.Top | TextFormatFlags.Right;
                    break;
            }

            return flags;
        }
        #endregion

        #region 关键方法
        /// <summary>
        /// Adds a signed offset to each ARGB channel and clamps each sum to 0..255: sums above 255
        /// become 255, negative sums become 0 through Math.Max. All-zero offsets return the same
        /// channel values. Example: (255, 51, 161, 224) with (0, 35, 24, 9) gives (255, 86, 185,
        /// 233).
        /// </summary>
        private Color ChangeControlColor(Color originalColor, int a, int r, int g, int b)
        {
            int oldA = originalColor.A;
            int oldR = originalColor.R;
            int oldG = originalColor.G;
            int oldB = originalColor.B;

            if (a + oldA <= 255)
            {
                a = Math.Max(a + oldA, 0);
            }
            else
            {
                a = 255;
            }

            if (r + oldR <= 255)
            {
                r = Math.Max(r + oldR, 0);
            }
            else
            {
                r = 255;
            }

            if (g + oldG <= 255)
            {
                g = Math.Max(g + oldG, 0);
            }
            else
            {
                g = 255;
            }

            if (b + oldB <= 255)
            {
                b = Math.Max(b + oldB, 0);
            }
            else
            {
                b = 255;
            }

            // Every channel is already within 0..255 here, so FromArgb receives only valid
            // components.
            return Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// 绘制拖拽的元素
        /// </summary>
        /// <param name="g">Graphics.</param>
        /// <param name="dragRectangle">拖拽元素所在区域</param>
        /// <param name="baseColor">基础颜色</param>
        /// <param name="outLineColor">边框颜色</param>
        /// <param name="topRectangleColor">渐变遮盖颜色</param>
        /// <param name="roundStyle">圆角控制样式</param>
        /// <param name="roundWidth">圆角弧度</param>
        /// <param name="isShowBorder">是否描边</param>
        /// <param name="isShowRadius">是否有渐变遮盖</param>
        /// <param name="linearGradientMode">渐变方式</param>
        internal void DrawDragedEntity(Graphics g, Rectangle dragRectangle, Color baseColor, Color outLineColor, Color topRectangleColor, RoundStyle roundStyle, int roundWidth, float backgroundPercent, bool isShowBorder, bool isShowRadius, LinearGradientMode linearGradientMode)
        {
            // Shrinking by one keeps the one-pixel outline's right and bottom edges inside the
            // requested area; the fill uses the same smaller rectangle. backgroundPercent is the
            // blend position where the gradient ends.
            if (isShowBorder)
            {
                dragRectangle.Width -= 1;
                dragRectangle.Height -= 1;
            }

            // The two transparent end colours are overridden by the InterpolationColors blend set
            // below.
            using (LinearGradientBrush brush = new LinearGradientBrush(dragRectangle, Color.Transparent, Color.Transparent, linearGradientMode))
            {
                // The colours run from a lighter base to the base, then base to base, so only the
                // part before backgroundPercent is graded and the rest is flat. With base (51,
                // 161, 224) the first colour is (86, 185, 233).
                Color[] colors = { ChangeControlColor(baseColor, 0, 35, 24, 9), ChangeControlColor(baseColor, 0, 0, 0, 0), baseColor, ChangeControlColor(baseColor, 0, 0, 0, 0) };

                // A ColorBlend needs positions starting at 0 and ending at 1 with one entry per
                // colour, so backgroundPercent must lie between 0 and 1; the repeated value puts a
                // hard stop there.
                brush.InterpolationColors = new ColorBlend()
                {
                    Positions = new[] { 0, backgroundPercent, backgroundPercent, 1 },
                    Colors = colors,
                };

                // RoundStyle.None draws the plain rectangle, as CreatePath makes it for that style.
                {
                    // The fill path comes from the possibly shrunk rectangle, so fill and outline
                    // line up.
                    using (GraphicsPath path = GraphicsPathHelper.CreatePath(dragRectangle, roundWidth, roundStyle, false))
                    {
                        g.FillPath(brush, path);
                    }

                    //描边，路径
                    if (isShowBorder)
                    {
                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(dragRectangle, roundWidth, roundStyle, false))
                        {
                            using (Pen pen = new Pen(outLineColor))
                            {
                                g.DrawPath(pen, path);
                            }
                        }
                    }

                    // The white overlay is 80 alpha, and it is only added when asked for and the base
                    // colour is more opaque than that.
                    if (isShowRadius && baseColor.A > 80)
                    {
                        //内部高亮 
                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(dragRectangle, roundWidth, RoundStyle.Top, false))
                        {
                            // The semi-transparent white fills the path built from the whole
                            // dragRectangle with top-only rounding, and is drawn last so it
                            // lightens both fill and outline.
                            using (SolidBrush sbrush = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                            {
                                g.FillPath(sbrush, path);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
