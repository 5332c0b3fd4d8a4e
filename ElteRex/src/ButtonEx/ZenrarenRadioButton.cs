/*
 * A radio button that draws itself: it clears the control to BackColor and paints a white circle
 * RadioDia pixels wide, vertically centered at the left edge and outlined in RadioBorderColor.
 * When checked, it fills a smaller circle in CheckedRadioColor, InnerDia pixels wide, and it draws
 * the text to the right. Each property setter calls Invalidate, so every change triggers a
 * repaint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElteRex.ButtonEx
{
    public class ZenrarenRadioButton : RadioButton
    {
        int intRadioDia = 10;
        [DefaultValue(10)]
        public int RadioDia { 
            get { return intRadioDia; } 
            // The limit uses Height at the time of assignment only.
            set { intRadioDia = value > Height ? Height : value;
            this.Invalidate();
            } 
        }

        int intInnerDia = 10;
        [Description("当选中填充圆的直径，设置不可大于外圈直径")]
        [DefaultValue(10)]
        public int InnerDia
        {
            get { return intInnerDia; }
            // The limit uses RadioDia as it stands now, so set RadioDia before InnerDia when
            // changing both.
            set { intInnerDia = value > intRadioDia ? intRadioDia : value;this.Invalidate(); }
        }

        Color borderColor = Color.Red;
        public Color RadioBorderColor
        {//未选中圈的颜色
            get { return borderColor; }
            set { borderColor = value; this.Invalidate(); }
        }

        Color checkedColor = Color.Red;
        public Color CheckedRadioColor
        {//被选中的颜色
            get { return checkedColor; }
            set { checkedColor = value; this.Invalidate(); }
        }

        Color mouseInColor = Color.FromArgb(19, 201, 225);
        public Color MouseInRadioColor
        {
            get { return mouseInColor; }
            set { mouseInColor = value; this.Invalidate(); }
        }


        public ZenrarenRadioButton()
        {
            // UserPaint hands all drawing to OnPaint below, and ResizeRedraw repaints after each
            // resize.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Rectangle rect = new Rectangle(0, (Height - intRadioDia) / 2, intRadioDia, intRadioDia);
            Graphics g = pevent.Graphics;

            using (SolidBrush backBrush = new SolidBrush(this.BackColor))
            {
                g.FillRectangle(backBrush, this.ClientRectangle);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                using (SolidBrush innerBrush = new SolidBrush(Color.White))
                {
                    g.FillEllipse(innerBrush, rect);
                }
            }

            using (Pen pen = new Pen(borderColor))
            {
                g.DrawEllipse(pen, rect);

                if (Checked)
                {
                    // Minus half the gap shrinks rect on every side around the same center. For
                    // RadioDia 10 and InnerDia 6 this gives -2, so the fill is 6 pixels wide. With
                    // an odd gap, such as 10 and 5, integer division gives -2, and the fill comes
                    // out 6 pixels wide, not 5.
                    int dia = (RadioDia - InnerDia) / 2 * -1;
                    rect.Inflate(dia, dia);
                    using (SolidBrush checkedBrush = new SolidBrush(checkedColor))
                    {
                        g.FillEllipse(checkedBrush, rect);
                    }
                }
            }

            using (Brush textBrush = new SolidBrush(Enabled ? ForeColor : Color.FromArgb(161, 161, 146)))
            {
                SizeF strSize = g.MeasureString(this.Text, this.Font);
                // The text starts 2 pixels past the circle and is centered vertically by its
                // measured height.
                g.DrawString(Text, Font, textBrush, new PointF(intRadioDia + 2, (Height - strSize.Height) / 2));
            }
        }
    }
}
