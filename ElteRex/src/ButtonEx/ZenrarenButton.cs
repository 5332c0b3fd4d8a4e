/*
 * Draws a WinForms button entirely by hand from a strip of background frames, an optional image,
 * the text and an optional round tip badge. Mouse overrides set buttonState and invalidate.
 * OnPaint turns that state, plus focus and Enabled, into a frame index and passes it with
 * TotalPicCount to ImageUtility.DrawRect. The constructor loads an embedded default strip of five
 * frames, and UseDefaultBg can release it again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;
using ElteRex;

namespace ElteRex.ButtonEx
{
    /// <summary>
    /// 按钮控件
    /// </summary>
    public class ZenrarenButton : Button
    {
        /// <summary>
        /// 按钮状态
        /// </summary>
        private ZenrarenButtonState buttonState = ZenrarenButtonState.Normal;
        /// <summary>
        /// 按钮背景图
        /// </summary>
        public Bitmap _BackImg = null;
        /// <summary>
        /// 背景重绘
        /// </summary>
        public Rectangle _BacklightLTRB;
        /// <summary>
        /// 是否允许tab
        /// </summary>
        public bool _IsFocus = true;
        /// <summary>
        /// 使用默认背景图
        /// </summary>
        private bool useDefaultBg = true;
        /// <summary>
        /// 构造函数载入的默认背景图
        /// </summary>
        private Bitmap defaultBackImg;
        /// <summary>
        /// 前景画刷
        /// </summary>
        private Brush textBrush;
        /// <summary>
        /// 总图片数（自动计算图片的偏移）
        /// </summary>
        private int totalPicCount = 4;
        /// <summary>
        /// 是否绘制提示气泡
        /// </summary>
        private bool showTip;
        /// <summary>
        /// 是否使用默认背景图
        /// </summary>
        public bool UseDefaultBg
        {
            // Turning the default off disposes the bitmap only while it is still the constructor's
            // bitmap, so an image assigned through BackImg is kept. Setting true again does not
            // reload anything, because the default is loaded only in the constructor.
            set
            {
                useDefaultBg = value;
                // 不使用默认背景图时，去掉构造函数载入且仍在使用的默认背景图
                if (!useDefaultBg && _BackImg != null && _BackImg == defaultBackImg)
                {
                    _BackImg.Dispose();
                    _BackImg = null;
                }
                this.Invalidate();
            }
            get
            {
                return useDefaultBg;
            }
        }
        /// <summary>
        /// 获取背景图片数
        /// </summary>
        public int TotalPicCount
        {
            // OnPaint passes this count with the frame index to ImageUtility.DrawRect, so it must
            // match the frame count of the current BackImg. The constructor sets 5 when the
            // default image loads, otherwise it stays 4.
            set
            {
                totalPicCount = value;
                this.Invalidate();
            }
            get
            {
                return totalPicCount;
            }
        }

        [Description("按钮背景图片"), Category("自定义属性")]
        public Bitmap BackImg
        {
            get
            {
                return _BackImg;
            }
            // The button takes ownership of the assigned bitmap, because Dispose releases whatever
            // _BackImg holds.
            set
            {
                _BackImg = value;
                this.Invalidate();
            }
        }
        [Description("按钮背景光泽重绘边界"), Category("自定义属性")]
        public Rectangle BacklightLTRB
        {
            get
            {
                return _BacklightLTRB;
            }
            // There is no Invalidate here, so a new value shows only at the next repaint.
            set
            {
                _BacklightLTRB = value;
            }
        }
        [Description("是否允许Tab焦点"), DefaultValue(true), Category("自定义属性")]
        public bool IsFocus
        {
            get
            {
                return _IsFocus;
            }
            // OnPaint reads this only to decide whether focus shows frame 1.
            set
            {
                _IsFocus = value;
            }
        }

        private string tip = string.Empty;

        public string Tip
        {
            get
            {
                return tip;
            }
            // Any value other than string.Empty, including null, sets showTip.
            set
            {
                tip = value;
                if (tip != string.Empty)
                {
                    showTip = true;
                }
                else
                {
                    showTip = false;
                }
                this.Invalidate();
            }
        }

        private Color tipColor = Color.Red;

        public Color TipColor
        {
            get
            {
                return tipColor;
            }
            set
            {
                tipColor = value;
                this.Invalidate();
            }
        }

        #region 构造函数
        /// <summary>
        /// UserPaint hands all drawing to OnPaint, and the double buffering avoids flicker on the
        /// frequent Invalidate calls from mouse events.
        /// </summary>
        public ZenrarenButton()
        {
            try
            {
                SetStyle(ControlStyles.DoubleBuffer, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);//绘制消息只发送到无效的区域  
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                SetStyle(ControlStyles.StandardDoubleClick, false);// 双击不响应                
                SetStyle(ControlStyles.Selectable, true);
                ResizeRedraw = true;
                BackColor = Color.Transparent;  //透明

                // Field initializers have already run, so this branch runs on every construction.
                // If the resource load throws, the catch prints the error, leaving _BackImg null
                // and totalPicCount at 4.
                if (_BackImg == null && useDefaultBg)//没有背景图片
                {
                    this._BackImg = defaultBackImg = ImageUtility.GetResourceImage("ElteRex.Resources.button.png");
                    this.totalPicCount = 5;//按钮背景5张图
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            // This releases the default bitmap or any bitmap assigned through BackImg.
            if (disposing && (_BackImg != null)) _BackImg.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region 重写事件

        protected override void OnMouseEnter(EventArgs eventArgs_0)      //鼠标进入  
        {
            buttonState = ZenrarenButtonState.MouseOver;
            //绘制按钮  
            this.Invalidate();
            ////鼠标进入按钮的区域，重绘按钮控件
            base.OnMouseEnter(eventArgs_0);
        }

        protected override void OnMouseLeave(EventArgs eventArgs_0)     //当鼠标离开是  
        {
            buttonState = ZenrarenButtonState.Normal;
            //绘制按钮  
            this.Invalidate();
            base.OnMouseLeave(eventArgs_0);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)     //当鼠标摁下时  
        {
            // A right or middle press returns before base.OnMouseDown, so no MouseDown event is
            // raised for it.
            if ((mevent.Button & MouseButtons.Left) != MouseButtons.Left)
                return;

            buttonState = ZenrarenButtonState.MouseDown;
            //绘制按钮  
            this.Invalidate();
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)       //鼠标当松开时  
        {
            //松开鼠标左键后恢复Normal状态下的按钮外观。
            if ((mevent.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                buttonState = ZenrarenButtonState.Normal;
            }
            this.Invalidate();
            base.OnMouseUp(mevent);
        }
        #endregion
        #region 重绘背景
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // Later checks override in order. Focus with IsFocus replaces every state except
            // MouseDown with frame 1, and a disabled button always uses the Disable frame. For
            // example, a focused, hovered, enabled button paints frame 1.
            int frame = (int)buttonState;
            if (Focused && buttonState != ZenrarenButtonState.MouseDown && _IsFocus)  //如果被选中
            {
                frame = 1;  //就算是第2种状态
            }
            if (!Enabled)     //如果为不可用状态
            {
                frame = (int)ZenrarenButtonState.Disable;  //就是无效状态 
            }
            Rectangle rect = this.ClientRectangle;
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;//提高画图的质量，感觉效果不明  

            // With UserPaint set, the background, including the transparent BackColor, must be
            // painted explicitly before the frame image.
            this.InvokePaintBackground(this, new PaintEventArgs(pevent.Graphics, this.ClientRectangle));
            // A failure while drawing the frame is only printed, so the image, text and tip are
            // still drawn.
            try
            {
                if (BackImg != null)
                {
                    //绘制背景图片
                    if (_BacklightLTRB != Rectangle.Empty)
                    {
                        // The X, Y, Width and Height fields are passed as left, top, right and
                        // bottom. For example, Rectangle(5,6,7,8) becomes FromLTRB(5,6,7,8), which
                        // has width 2 and height 2.
                        ImageUtility.DrawRect(g, BackImg, rect, Rectangle.FromLTRB(_BacklightLTRB.X, _BacklightLTRB.Y, _BacklightLTRB.Width, _BacklightLTRB.Height), frame, TotalPicCount);
                    }
                    else
                    {
                        // The fallback passes FromLTRB(10,10,10,10), a zero-size rectangle at
                        // (10,10).
                        ImageUtility.DrawRect(g, BackImg, rect, Rectangle.FromLTRB(10, 10, 10, 10), frame, TotalPicCount);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            //绘制图象  
            Image image = null;
            Size textSize = Size.Empty;
            Size imageSize = Size.Empty;

            // Image takes priority. An ImageList entry is used only when Image is null and
            // ImageIndex is set.
            if (Image != null)
            {
                image = Image;
            }
            else if ((ImageList != null) && (ImageIndex != -1))
            {
                image = ImageList.Images[this.ImageIndex];
            }

            if (image != null)
            {
                imageSize.Width = image.Width;
                imageSize.Height = image.Height;
            }

            using (StringFormat measureFormat = new StringFormat())
            {
                measureFormat.HotkeyPrefix = HotkeyPrefix.Show;
                // The text is measured against the full client area, before the 4-pixel inset
                // below.
                textSize = Size.Ceiling(g.MeasureString(Text, Font, new SizeF(rect.Width, rect.Height), measureFormat));
            }

            // The inset shrinks every side by 4. For example, a 100x30 client area leaves
            // (4,4,92,22) for the image and text.
            rect.Inflate(-4, -4);

            // A zero width or height skips drawing the image.
            if ((imageSize.Width * imageSize.Height) != 0)
            {
                Rectangle imageRect = rect;
                imageRect = ImageUtility.HAlignWithin(imageSize, imageRect, ImageAlign);
                imageRect = ImageUtility.VAlignWithin(imageSize, imageRect, ImageAlign);

                if (!Enabled)
                {
                    ControlPaint.DrawImageDisabled(g, image, imageRect.Left, imageRect.Top, BackColor);
                }
                else
                {
                    g.DrawImage(image, imageRect.Left, imageRect.Top, image.Width, image.Height);
                }
            }

            // The text is aligned independently of the image, in the same inset rectangle, so the
            // two can overlap.
            Rectangle textRect = rect;
            textRect = ImageUtility.HAlignWithin(textSize, textRect, TextAlign);
            textRect = ImageUtility.VAlignWithin(textSize, textRect, TextAlign);

            StringFormat stringFormat = new StringFormat();
            stringFormat.HotkeyPrefix = HotkeyPrefix.Show;

            if (RightToLeft == RightToLeft.Yes)     //设置是否从右向左显示  
            {
                stringFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }

            textBrush = new SolidBrush(ForeColor);

            g.DrawString(Text, Font, textBrush, textRect, stringFormat);
            textBrush.Dispose();
            stringFormat.Dispose();
            // A null Tip still sets showTip, so the empty check here keeps an empty or null tip
            // from being drawn.
            if (showTip && !string.IsNullOrEmpty(Tip))
            {
                using (Brush b = new SolidBrush(tipColor))
                {
                    SizeF tipSize= g.MeasureString(tip, Font);
                    // The badge is a circle whose diameter is the tip's text height, placed in the
                    // top-right corner.
                    g.FillEllipse(b, Width - tipSize.Height, 0, tipSize.Height, tipSize.Height);
                    using (Brush b2 = new SolidBrush(Color.White))
                    {
                        // The text is centered on the circle. With Width 100, height 16 and text
                        // width 10, the circle spans 84 to 100, x = 100 - 26/2 = 87, and the text
                        // spans 87 to 97, centered at 92 like the circle.
                        g.DrawString(tip, this.Font, b2, new RectangleF(Width-(tipSize.Height + tipSize.Width) / 2, 0, tipSize.Width, tipSize.Height));
                    }
                }
            }
        }

        #endregion

    }
}
