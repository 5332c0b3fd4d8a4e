/*
 * Draws a 4-row by 3-column on-screen number pad and turns clicks into keystrokes for another
 * control. The stringNum grid drives both painting and hit testing: each cell's text is drawn and
 * sent with SendKeys, and the one empty cell acts as a backspace key drawn with an image. A press
 * repaints its cell highlighted and remembers the point, so the release repaints the same cell
 * normally. The extended window styles keep a click from activating the pad, and InputControl
 * receives focus before each keystroke is sent.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using ElteRex.Properties;

namespace ElteRex.KeyBoard
{
    /// <summary>
    /// 功能说明：输入法面板
    /// </summary>
    public class ZenrarenNumBoard3 : UserControl
    {
        /// <summary>
        /// Added to the extended style in CreateParams; with it, a click does not activate the
        /// pad's window.
        /// </summary>
        private const int WS_EX_NOACTIVATE = 0x08000000;
        private const int WS_EX_TOOLWINDOW = 0x80;
        private Font fontSpecialKey = Control.DefaultFont;


        public event EnterClickEventHandler EnterClicked;
        /// <summary>
        /// 获取或设置功能键字体大小
        /// </summary>
        public Font SpecialKeyFont
        {
            get { return fontSpecialKey; }
            set
            {
                fontSpecialKey = value;
                // Requests a repaint after the font changes.
                this.Invalidate();
            }
        }
        /// <summary>
        /// Point where the last press landed; OnMouseUp reads it instead of its own location so the
        /// highlighted cell is the one restored, and Point.Empty marks that no press is pending.
        /// </summary>
        private Point pointLocation = Point.Empty;
        private System.Drawing.Color colorBorder = Color.FromArgb(204, 204, 204);
        private Color colorBtnHover = Color.FromArgb(0, 187, 110);
        private string[,] stringNum;

        private string[,] stringChar;


        public ZenrarenNumBoard3()
        {

            InitializeComponent();
            // Row-major key layout with the top row 7-8-9 as on a keypad; the empty entry at row
            // 3, column 2 is the backspace cell, recognised by its empty text in both painting and
            // hit testing.
            stringNum = new string[4, 3]
            {
                { "7","8","9" },
                { "4","5","6" },
                { "1","2","3" },
                { "0",".","" 
                }
            };
            stringChar = new string[4, 4]
            {    {"55","56","57","" },
                { "52","53","54","" },
                { "49","50","51","" },
                { "48","48","","" }
            };
        }

        #region override test

        protected override void OnPaint(PaintEventArgs pevent)
        {

            // Clears to BackColor first, since the grid and text are drawn over it.
            base.OnPaintBackground(pevent);
            using (Pen pen = new Pen(colorBorder))
            {
                // Vertical lines run the full height, so they are drawn only on the first row
                // pass; later passes add just their horizontal line.
                bool notDrawLine = false;
                for (int i = 0; i < 4; i++)
                {
                    // Row tops fall at i*Height/4; with the default 237x221 size these are y=0,
                    // 55, 110 and 165.
                    pevent.Graphics.DrawLine(pen, 0, i * this.Height / 4, this.Width, i * this.Height / 4);
                    for (int j = 0; j < 3; j++)
                    {
                        if (!notDrawLine)
                            pevent.Graphics.DrawLine(pen, j * this.Width / 3, this.Height / 4 * i, j * this.Width / 3, this.Height);

                        // The empty backspace cell gets no text; its image is drawn by
                        // DrawAllCharAndImageButton.
                        if (stringNum[i,j] != string.Empty)
                        TextRenderer.DrawText(pevent.Graphics, stringNum[i,j],
                                              this.Font,
                                              new Rectangle(j * this.Width / 3, i * this.Height / 4,
                                              this.Width / 3, this.Height / 4), this.ForeColor,
                                              TextFormatFlags.VerticalCenter |
                                              TextFormatFlags.HorizontalCenter
                                             );
                    }
                    notDrawLine = true;
                }
                DrawAllCharAndImageButton(pevent.Graphics);


                // The border is drawn last at Width-1 and Height-1 so its right and bottom edges
                // fall inside the client area.
                pevent.Graphics.DrawRectangle(pen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            }
            base.OnPaint(pevent);
        }
        private void DrawAllCharAndImageButton(Graphics graphics)
        {
            DrawBackspaceButton(graphics, false);
        }
        private void DrawNumberButton(Graphics graphics, bool pressed, int row, int col)
        {
            // Cell bounds use the same integer formulas as OnPaint so the highlight lines up with
            // the grid; the last column and row lose one pixel so the outline stays inside the
            // control, e.g. width 237 gives column 2 a width of 237-158-1=78.
            Rectangle rectHover = new Rectangle(col * this.Width / 3, row * this.Height / 4, (col + 1) * this.Width / 3 - col * this.Width / 3 - (col == 2 ? 1 : 0), (row + 1) * this.Height / 4 - row * this.Height / 4 - (row == 3 ? 1 : 0));
            using (Brush brush = new SolidBrush(pressed ? colorBtnHover : this.BackColor))
            {
                graphics.FillRectangle(brush, rectHover);
                using (Pen pen = new Pen(colorBorder))
                {
                    graphics.DrawRectangle(pen, rectHover);
                }
            }

            // A pressed key shows white text on the highlight colour.
            TextRenderer.DrawText(graphics, stringNum[row,col],
                          this.Font,
                          rectHover, pressed ? Color.White : this.ForeColor,
                          TextFormatFlags.VerticalCenter |
                          TextFormatFlags.HorizontalCenter
                         );
        }
        private void DrawBackspaceButton(Graphics graphics, bool pressed)
        {
            // Bottom-right cell inset by one pixel on every side, so filling it leaves the
            // surrounding grid lines intact.
            Rectangle rectHover = new Rectangle(2 * this.Width / 3 + 1, 3 * this.Height / 4 + 1, 3 * this.Width / 3 - 2 * this.Width / 3-2, 4 * this.Height / 4 - 3 * this.Height / 4-2);
            using (Brush brush = new SolidBrush(pressed ? colorBtnHover : this.BackColor))
            {
                graphics.FillRectangle(brush, rectHover);
            }
            // The bitmap is centred in the cell, and the using block disposes it after drawing.
            using (Bitmap backspace = Resources.backspace)
                graphics.DrawImage(backspace,
                        rectHover.Left + (rectHover.Width - backspace.Width) / 2,
              rectHover.Top + (rectHover.Height - backspace.Height) / 2);
}
        protected override void OnMouseDown(MouseEventArgs mevent)
        {

            // Stored before hit testing so OnMouseUp can restore the same cell.
            this.pointLocation = mevent.Location;
            // A press at (0,0) equals Point.Empty, the no-press marker, and is ignored.
            if (pointLocation == Point.Empty) return;
            if (pointLocation.X < 3 * this.Width / 3 && pointLocation.Y < 4 * this.Height / 4)
            {
                // Integer division maps the point to a cell: at the default size columns are 79 px
                // and rows 55 px, so (100,120) gives column 1, row 2, key "2".
                int offsetX = pointLocation.X / (this.Width / 3);// 
                int offsetY = pointLocation.Y / (this.Height / 4);// 
                // Height/4 rounds down, so the last few pixels can yield row 4: at height 221,
                // y=220 gives 220/55=4, which this check skips.
                if (offsetY < 4 && offsetX < 3)
                {
                    if (stringNum[offsetY, offsetX] == string.Empty)
                    {
                        // Paints the highlight straight onto the control through CreateGraphics
                        // rather than waiting for OnPaint.
                        using (Graphics graphics = this.CreateGraphics()) DrawBackspaceButton(graphics, true);
                        // Focus moves to InputControl first because SendKeys types into the
                        // control that has focus.
                        FocusInputControl();
                        // {BKSP} is the SendKeys code for Backspace.
                        SendKeys.Send("{BKSP}");

                    }
                    else
                    {
                        using (Graphics graphics = this.CreateGraphics()) DrawNumberButton(graphics, true, offsetY, offsetX);
                        FocusInputControl();

                        // Keypad text is sent as is; none of "0" to "9" or "." is a SendKeys
                        // special character.
                        SendKeys.Send(stringNum[offsetY,offsetX]);
                    }

                }
            }
            base.OnMouseDown(mevent);
        }
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // Uses the point saved on press, not the release point, so dragging off a key still
            // restores the key that was highlighted.
            if (pointLocation.X < 3 * this.Width / 3 && pointLocation.Y < 4 * this.Height / 4)
            {
                int offsetX = pointLocation.X / (this.Width / 3);// 
                int offsetY = pointLocation.Y / (this.Height / 4);// 
                if (offsetY < 4 && offsetX < 3)
                {
                     if (stringNum[offsetY,offsetX] == string.Empty)
                    {
                        using (Graphics graphics = this.CreateGraphics()) DrawBackspaceButton(graphics, false);
                    }
                    else
                    {
                        using (Graphics graphics = this.CreateGraphics()) DrawNumberButton(graphics, false, offsetY, offsetX);
                    }

                }
                else
                {
                    return;
                }
            }
            pointLocation = Point.Empty;
            base.OnMouseUp(mevent);
        }
        #endregion


        private void FocusInputControl()
        {
            // With no InputControl set, keystrokes go to whichever control already has focus.
            if (this.InputControl != null)
                this.InputControl.Focus();
        }

        private Control controlInputTexBox;
        /// <summary>
        /// 获取或设置输入的Text控件
        /// </summary>
        public Control InputControl
        {
            get
            {
                return controlInputTexBox;
            }
            set
            {
                controlInputTexBox = value;
            }
        }



        protected override CreateParams CreateParams
        {

            get
            {
                CreateParams createParams = base.CreateParams;
                // NOACTIVATE keeps clicks on the pad from activating its window; TOOLWINDOW
                // applies the tool window style.
                createParams.ExStyle |= WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW;

                return createParams;
            }
        }



        #region 设计器
        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.Name = "ObrotixNumBoard";
            this.Size = new System.Drawing.Size(237, 221);
            this.ResumeLayout(false);
        }
        #endregion


    }
}
