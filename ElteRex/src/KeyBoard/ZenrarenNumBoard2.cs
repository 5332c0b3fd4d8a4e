/*
 * Draws a second 4×4 numeric keypad with the same grid and digits but a different set of special
 * keys: a done key spanning the right column's top two cells, the decimal point below it,
 * backspace in the bottom-right cell, clear at bottom row column 2, and a zero spanning columns 0
 * and 1. OnPaint draws the grid and labels, and then the helpers paint the special keys over them.
 * OnMouseDown stores the press point, hit-tests it in a fixed order, paints that key pressed and
 * types into InputControl through SendKeys, clears it, or raises EnterClicked. OnMouseUp hit-tests
 * the same stored point to paint the key back.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElteRex.KeyBoard
{
    public class ZenrarenNumBoard2 : UserControl
    {
        /// <summary>
        /// Extended window styles merged in CreateParams: a tool window that does not become active
        /// when clicked, so activation can stay with the window that holds InputControl.
        /// </summary>
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const int WS_EX_NOACTIVATE = 0x08000000;

        #region Properties

        /// <summary>
        /// Press point shared between OnMouseDown and OnMouseUp; Point.Empty, (0,0), marks that no
        /// press is pending.
        /// </summary>
        private Point mpointLocation = Point.Empty;
        private Color color_Border = Color.FromArgb(204, 204, 204);
        /// <summary>
        /// Fill color of a held key; its label or text is drawn white while held.
        /// </summary>
        private Color pressColor = Color.FromArgb(0, 187, 110);
        /// <summary>
        /// Font used only for the clear and done labels.
        /// </summary>
        private Font fontSpecialKey = Control.DefaultFont;
        /// <summary>
        /// Labels indexed [row, column]; empty strings leave cells blank in OnPaint. Cells taken by
        /// the done, backspace, clear and zero keys are painted over afterwards.
        /// </summary>
        private string[,] key_content=new string[4,4]{
                                        {"7","8","9",""},
                                        {"4","5","6",""},
                                        {"1","2","3","."},
                                        {"0","","",""}
            },key_code=new string[4,4]{
                                        {"55","56","57",""},
                                        {"52","53","54",""},
                                        {"49","50","51",""},
                                        {"48","48","",""}
            };

        /// <summary>
        /// 完成按钮被点击的事件
        /// </summary>
        public event EnterClickEventHandler EnterClicked;
        

        /// <summary>
        /// 清屏字体控制
        /// </summary>
        public Font SpecialKeyFont
        {
            // Invalidate makes the special-key labels repaint with the new font.
            set { fontSpecialKey = value; Invalidate(); }
            get { return fontSpecialKey; }
        }

        /// <summary>
        /// 输入控件
        /// </summary>
        public Control InputControl { set; get; }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // OR-ing keeps the extended styles the base class already set.
                cp.ExStyle |= WS_EX_TOOLWINDOW | WS_EX_NOACTIVATE;
                return cp;
            }
        }
        #endregion

        public ZenrarenNumBoard2()
        {
            InitializeComponent();
        }
        #region Events

        /// <summary>
        /// Order matters: background, grid, labels, then special keys over the grid, and the outer
        /// border last so nothing covers it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // Do the base paint
            base.OnPaintBackground(pevent);

            using (Pen borderPen = new Pen(color_Border))
            {
                // Vertical lines span the full height from y 0, so they are drawn only while i is
                // 0.
                bool isSecond = false;
                for (int i = 0; i < 4; i++)
                {
                    pevent.Graphics.DrawLine(borderPen, 0, i * Height / 4, Width, i * Height / 4);
                    for (int j = 0; j < 4; j++)
                    {
                        if (!isSecond)
                        {
                            // With Width 237 the columns start at x 0, 59, 118 and 177.
                            pevent.Graphics.DrawLine(borderPen, j * Width / 4, Height / 4 * i, j * Width / 4, Height);
                        }
                        if (key_content[i, j] != string.Empty)
                        {
                            TextRenderer.DrawText(pevent.Graphics, key_content[i, j],
                                                  Font,
                                                  new Rectangle(j * Width / 4, i * Height / 4, Width / 4, Height / 4),
                                                  ForeColor,
                                                  TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                        }
                    }
                    isSecond = true;
                }
                // Painted after the grid, so the done fill hides the line between rows 0 and 1 of
                // the right column and the zero fill hides the line between columns 0 and 1.
                DrawAllCharAndImageButton(pevent.Graphics);
                pevent.Graphics.DrawRectangle(borderPen, new Rectangle(0, 0, Width - 1, Height - 1));
            }
            base.OnPaint(pevent);
        }

        private void DrawAllCharAndImageButton(Graphics graphics)
        {
            DrawBackspaceButton(graphics, false);
            DrawClearButton(graphics, false);
            DrawDoneButton(graphics, false);
            Draw0Button(graphics, false);
        }

        /// <summary>
        /// Paints one grid cell pressed or not. Sizes are differences of edges so cells meet the
        /// grid: with Width 237, column 3 is 237 - 177 = 60 wide, less one pixel so the border
        /// stays inside the control.
        /// </summary>
        private void DrawNumberButton(Graphics graphics, bool pressed,int i,int j)
        {
            var rect = new Rectangle(j * Width / 4, i * Height / 4, (j + 1) * Width / 4 - j * Width / 4 - (j == 3 ? 1 : 0), (i + 1) * Height / 4 - i * Height / 4 - (i == 3 ? 1 : 0));
            using (Brush backBrush = new SolidBrush(pressed ? pressColor : BackColor))
            {
                using (Pen backPen = new Pen(color_Border))
                {
                    graphics.FillRectangle(backBrush, rect);
                    graphics.DrawRectangle(backPen, rect);
                }
            }

            TextRenderer.DrawText(graphics, key_content[i,j], Font, rect, pressed ? Color.White : ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        private void DrawBackspaceButton(Graphics graphics, bool pressed)
        {
            // Bottom-right cell, inset one pixel on the left and top so the surrounding grid lines
            // remain.
            var rect = new Rectangle(3 * Width / 4 + 1, 3 * Height / 4 + 1, Width / 4 - 1, Height / 4 - 1);
            using (Brush backBrush = new SolidBrush(pressed ? pressColor : BackColor))
            {
                graphics.FillRectangle(backBrush, rect);
            }

            using (Bitmap backspace = Properties.Resources.backspace)
                graphics.DrawImage(backspace, rect.Left + (rect.Width - backspace.Width) / 2, rect.Top + (rect.Height - backspace.Height) / 2);
        }

        private void DrawClearButton(Graphics graphics, bool pressed)
        {
            // Bottom row, column 2, inset one pixel like the other special keys.
            var rect = new Rectangle(2 * Width / 4 + 1, 3 * Height / 4 + 1, Width / 4 - 1, Height / 4 - 1);
            using (Brush backBrush = new SolidBrush(pressed ? pressColor : BackColor))
            {
                graphics.FillRectangle(backBrush, rect);
            }
            TextRenderer.DrawText(graphics, "清除", fontSpecialKey, rect, pressed ? Color.White : ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        private void DrawDoneButton(Graphics graphics, bool pressed)
        {
            // Right column, rows 0 and 1: at 237×221 this is x 178, y 1, 58 wide and 221 - 110 - 2
            // = 109 high.
            var rect = new Rectangle(3 * Width / 4 + 1, 1, Width / 4 - 1, Height - 2*Height / 4 - 2);
            using (Brush backBrush = new SolidBrush(pressed ? pressColor : BackColor))
            {
                graphics.FillRectangle(backBrush, rect);
            }
            using (Bitmap ok = Properties.Resources.ok, done = Properties.Resources.done)
                graphics.DrawImage(pressed ? done : ok, new Point(rect.Left + (rect.Width - ok.Width) / 2, rect.Top + (rect.Height / 2 - ok.Height) / 2+10));
            // The label is measured so it can be centered horizontally; its top sits 10 pixels
            // below the key's middle.
            var tmpSize = TextRenderer.MeasureText("确定", fontSpecialKey);
            TextRenderer.DrawText(graphics, "确定", fontSpecialKey, new Point(rect.Left + (rect.Width - tmpSize.Width) / 2, rect.Top + rect.Height / 2 + 10), pressed ? Color.White : ForeColor);
        }

        private void Draw0Button(Graphics graphics, bool pressed)
        {
            using (Brush backBrush = new SolidBrush(pressed ? pressColor : BackColor))
            {
                // The fill spans columns 0 and 1, but the "0" label is centered only in the first
                // column's rectangle.
                graphics.FillRectangle(backBrush, 1, 3 * Height / 4 + 1, 2 * Width / 4 - 1, Height - 3 * Height / 4 - 2);
            }
            TextRenderer.DrawText(graphics, "0", Font, new Rectangle(1, 3 * Height / 4 + 1, Width / 4 - 1, Height / 4 - 1), pressed ? Color.White : ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // Saved first so OnMouseUp repaints the same key.
            mpointLocation = mevent.Location;
            // A press at exactly (0,0) is ignored because it equals the no-press value.
            if (mpointLocation == Point.Empty)
                return;
            // Tests run in order, so cells on the exact boundary pixels fall through to later
            // branches; a pixel that none of them match, the last being the decimal point's cell,
            // types nothing.
            if (mpointLocation.X < 3 * Width / 4 && mpointLocation.Y < 3 * Height / 4)
            {
                // Integer division selects the cell: at 237×221, a click at (30, 120) gives j = 30
                // / 59 = 0 and i = 120 / 55 = 2, typing "1". The branch test keeps both indexes
                // within 0–2.
                int j = mpointLocation.X / (Width / 4);
                int i = mpointLocation.Y / (Height / 4);
                if (i>4||j>4)
                    return;
                
                // Painted immediately through CreateGraphics rather than Invalidate; OnMouseUp
                // restores it.
                using (Graphics graphics = CreateGraphics()) DrawNumberButton(graphics, true, i,j);
                // Focus goes to the target first since SendKeys delivers to whatever has focus in
                // the active application.
                FocusInputControl();
                
                SendKeys.Send(key_content[i,j]);
            }
            else if (mpointLocation.X > 3*Width / 4 && mpointLocation.Y <Height  && mpointLocation.Y > 3 * Height / 4)
            {
                using (Graphics graphics = CreateGraphics()) DrawBackspaceButton(graphics, true);
                FocusInputControl();
                // {BKSP} is the SendKeys code for Backspace.
                SendKeys.Send(@"{BKSP}");
            }
            else if (mpointLocation.X > 2 * Width / 4 && mpointLocation.Y >3 *Height / 4 && mpointLocation.Y<Height)
            {
                // The backspace test comes first, so this branch only gets bottom-row clicks with
                // 118 < X ≤ 177 at default size.
                using (Graphics graphics = CreateGraphics()) DrawClearButton(graphics, true);
                FocusInputControl();
                // ZenrarenTextBox is cleared through TextValue, TextBox and ZenrarenTextBoxEx
                // through Text; other control types are left unchanged.
                if (InputControl != null)
                {
                    if (InputControl is TextBoxEx.ZenrarenTextBox)
                    {
                        (InputControl as TextBoxEx.ZenrarenTextBox).TextValue = string.Empty;
                    }
                    else if ((InputControl is TextBox) ||
                             (InputControl is TextBoxEx.ZenrarenTextBoxEx))
                    {
                        InputControl.Text = string.Empty;
                    }
                }
            }
            else if (mpointLocation.X > 3 * Width / 4 && mpointLocation.Y <2*Height / 4)
            {
                using (Graphics graphics = CreateGraphics()) DrawDoneButton(graphics, true);
                // A subscriber replaces the Enter key: nothing is sent, InputControl is not
                // focused, and the args passed are null. With none, "~" sends Enter.
                if (EnterClicked != null)
                {
                    EnterClicked(this,null);
                }
                else
                {
                    FocusInputControl();
                    SendKeys.Send("~");
                }
            }
            else if (mpointLocation.X < 2 * Width / 4 && mpointLocation.Y > 3 * Height / 4)
            {
                // Left two columns of the bottom row.
                using (Graphics graphics = CreateGraphics()) Draw0Button(graphics, true);
                FocusInputControl();
                SendKeys.Send("0");
            }
            else if (mpointLocation.X > 3 * Width / 4 && mpointLocation.Y > 2 * Height / 4 && mpointLocation.Y < 3 * Height / 4)
            {
                // The decimal point at cell [2,3] is tested last and reuses DrawNumberButton.
                using (Graphics graphics = CreateGraphics()) DrawNumberButton(graphics, true,2,3);
                FocusInputControl();
                SendKeys.Send(".");
            }
            base.OnMouseDown(mevent);
        }

        /// <summary>
        /// Uses the stored press point, not the release point, so the repainted key is the one
        /// pressed even if the pointer moved; the tests mirror OnMouseDown in the same order.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (mpointLocation.X < 3 * Width / 4 && mpointLocation.Y < 3 * Height / 4)
            {
                int j = mpointLocation.X / (Width / 4);
                int i = mpointLocation.Y / (Height / 4);
                if (i>4||j>4)
                    return;
                using (Graphics graphics = CreateGraphics()) DrawNumberButton(graphics, false, i,j);
            }
            else if (mpointLocation.X > 3 * Width / 4 && mpointLocation.Y < Height && mpointLocation.Y>3*Height / 4)
            {
                using (Graphics graphics = CreateGraphics()) DrawBackspaceButton(graphics, false);
            }
            else if (mpointLocation.X > 2 * Width / 4 && mpointLocation.Y >3 * Height / 4 && mpointLocation.Y<Height)
            {
                using (Graphics graphics = CreateGraphics()) DrawClearButton(graphics, false);
            }
            else if (mpointLocation.X > 3*Width / 4 && mpointLocation.Y < 2*Height / 4)
            {
                using (Graphics graphics = CreateGraphics()) DrawDoneButton(graphics, false);
            }
            else if (mpointLocation.X < 2 * Width / 4 && mpointLocation.Y > 3 * Height / 4)
            {
                using (Graphics graphics = CreateGraphics()) Draw0Button(graphics, false);
            }
            else if (mpointLocation.X > 3 * Width / 4 && mpointLocation.Y > 2 * Height / 4 && mpointLocation.Y < 3 * Height / 4)
            {
                using (Graphics graphics = CreateGraphics()) DrawNumberButton(graphics, false,2,3);
            }
            // Reset to the no-press value for the next press.
            mpointLocation = Point.Empty;
            base.OnMouseUp(mevent);
        }

        /// <summary>
        /// No-op when InputControl is null; keys then go to whatever holds focus.
        /// </summary>
        private void FocusInputControl()
        {
            if (InputControl != null)
            {
                InputControl.Focus();
            }
        }
        #endregion

        #region IDesign


        /// <summary>
        /// Releases the components container when disposing from code, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The default 237×221 size gives 59×55-pixel cells after integer division.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = Color.WhiteSmoke;
            this.Font = new Font("Microsoft YaHei", 9F);
            this.Name = "ObrotixNumBoard";
            this.Size = new Size(237, 221);
            this.ResumeLayout(false);
        }

        #endregion
    }

}
