/*
 * Draws a 5-row, 10-column on-screen keyboard and turns mouse presses into keystrokes sent with
 * SendKeys to the control set as InputControl. OnPaint draws the grid of labels from table, then
 * paints the merged special keys over it: backspace, clear, caps, space, IME and OK. Every
 * position is computed from Width and Height with integer division, so the drawing code and the
 * isIn... hit tests share the same boundaries. OnMouseDown stores the press point, draws the key
 * pressed, focuses the input control and sends the key. OnMouseUp uses that stored point to redraw
 * the same key released. The caps flag changes both the drawn labels and the sent text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ElteRex.TextBoxEx;
using ElteRex.Properties;

namespace ElteRex.KeyBoard
{
    public class ZenrarenKeyBoardEx : UserControl
    {
        /// <summary>
        /// Key labels indexed [row, column]. An empty string marks a cell with no text or a cell
        /// covered by a special key. The painting and hit-test code assume exactly 5 rows and 10
        /// columns.
        /// </summary>
        private string[,] table;
        /// <summary>
        /// Uses the same indices as table. OnMouseDown only compares these values with "37" to "40"
        /// to pick an arrow key; every other grid cell sends its label from table instead.
        /// </summary>
        private string[,] keyTables;
        /// <summary>
        /// When set, labels are drawn and sent upper-cased, and the caps key keeps the pressed
        /// colour.
        /// </summary>
        private bool isCapsLocked;
        /// <summary>
        /// Location of the current press, kept so OnMouseUp redraws the key that was pressed even
        /// if the pointer has moved. Point.Empty means no press is recorded.
        /// </summary>
        private Point lastPoint = Point.Empty;
        /// <summary>
        /// These are the Win32 extended window styles WS_EX_TOOLWINDOW and WS_EX_NOACTIVATE.
        /// </summary>
        private const int TOOL_WINDOW = 0x80;
        private const int NO_ACTIVATE = 0x08000000;
        private IContainer components;
        /// <summary>
        /// Gets focus before each SendKeys call and is the target of the clear key. When null,
        /// focus stays where it is and clear does nothing.
        /// </summary>
        private Control controlInput;

        #region Properties

        /// <summary>
        /// Enter Click Event
        /// </summary>
        public event EnterClickEventHandler EnterClicked;

        [Category("External Behavior"), Description("InputControl"), DefaultValue("ZenrarenTextBoxEx")]
        public Font SpecialKeyFont
        {
            get { return _specialFont; }
            set
            {
                _specialFont = value;
                // Invalidate so the special-key labels are redrawn in the new font.
                this.Invalidate();
            }
        }

        [Category("External Behavior"), Description("InputControl"), DefaultValue("TextBox")]
        public Control InputControl
        {
            get { return controlInput; }
            // Setting this only stores the reference; nothing is focused or repainted until the
            // next key press.
            set { controlInput = value; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                // The styles are ORed into the base flags so the other flags are kept. NO_ACTIVATE
                // keeps clicks from activating the keyboard window, so focus can stay with the
                // input control that receives SendKeys output.
                p.ExStyle |= TOOL_WINDOW | NO_ACTIVATE;
                return p;
            }
        }

        #endregion Properties

        public ZenrarenKeyBoardEx()
		{
            InitializeComponent();
            // Row 4 holds only the two arrow labels, because caps, space, IME and OK draw their
            // own text.
            table = new string[5, 10]{
                {"1", "2", "3", "4", "5", "6", "7", "8", "9", "0"},
                {"q", "w", "e", "r", "t", "y", "u", "i", "o", "p"},
                {"a", "s", "d", "f", "g", "h", "j", "k", "l", ""},
                {"z", "x", "c", "v", "b", "n", "m", ",", ".",""},
                {"", "←", "→", "", "","", "", "", "",""}
            };
            keyTables = new string[5, 10]{
                {"49", "50", "51", "52", "53", "54", "55", "56", "57", "48"},
                {"81", "87", "69", "82", "84", "89", "85", "73", "79","80"},
                {"65", "83", "68", "70", "71", "72", "74", "75", "76","8"},
                {"90", "88", "67", "86", "66", "78", "77", "188", "192",""},
                {"20", "37", "39", "32", "32","32", "32", "32","",""}
            };
        }

        #region override PaintEvent
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // The background is painted first; the base OnPaint runs last, so Paint handlers draw
            // over the keys.
            base.OnPaintBackground(pevent);
            using (Pen borderLine = new Pen(_borderColor))
            {
                for (int i = 0; i < 5; i++)
                {
                    // Boundaries are computed as i * Height / 5, multiplying first, in the same
                    // form the hit tests use, so drawn lines and click areas agree. With Height
                    // 245, rows start at 0, 49, 98, 147 and 196.
                    pevent.Graphics.DrawLine(borderLine, 0, i * this.Height / 5, this.Width, i * this.Height / 5);

                    for (int k = 0; k < 10; k++)
                    {
                        pevent.Graphics.DrawLine(borderLine, k * this.Width / 10, this.Height / 5 * i,
                                                               k * this.Width / 10, this.Height / 5);

                        // A label is drawn for every cell, including cells that special keys later
                        // cover; empty labels draw nothing.
                        TextRenderer.DrawText(pevent.Graphics, isCapsLocked ? table[i, k].ToUpper() : table[i, k], this.Font,
                            new Rectangle(k * this.Width / 10, i * this.Height / 5, this.Width / 10, this.Height / 5), this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }
                }
                // Special keys are drawn after the grid so their fills cover the grid lines and
                // labels inside the merged keys.
                drawSpecialKeys(pevent.Graphics);
                // Width - 1 and Height - 1 are used because DrawRectangle covers one pixel beyond
                // the given size; otherwise the right and bottom edges would fall outside the
                // control.
                pevent.Graphics.DrawRectangle(borderLine, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            }
            base.OnPaint(pevent);
        }

        /// <summary>
        /// OnPaint calls this with every key released. The separators are drawn last and mark the
        /// bottom-row key edges. They include the split at 8.5 columns between IME and OK, which no
        /// grid line covers.
        /// </summary>
        private void drawSpecialKeys(Graphics graphics)
        {
            drawBackspaceButton(graphics, false);
            drawClearButton(graphics, false);
            drawOKButton(graphics, false);
            drawCapsButton(graphics, false);
            drawIMEButton(graphics, false);
            drawBlankButton(graphics, false);

            using (Pen borderLine = new Pen(_borderColor))
            {
                graphics.DrawLine(borderLine, 1 * this.Width / 10, 4 * this.Height / 5, 1 * this.Width / 10, this.Height);
                graphics.DrawLine(borderLine, 2 * this.Width / 10, 4 * this.Height / 5, 2 * this.Width / 10, this.Height);
                graphics.DrawLine(borderLine, 3 * this.Width / 10, 4 * this.Height / 5, 3 * this.Width / 10, this.Height);
                graphics.DrawLine(borderLine, 7 * this.Width / 10, 4 * this.Height / 5, 7 * this.Width / 10, this.Height);
                graphics.DrawLine(borderLine, 8 * this.Width / 10 + this.Width / 10 / 2, 4 * this.Height / 5,
                                    8 * this.Width / 10 + this.Width / 10 / 2, this.Height);
            }
        }

        private void drawBackspaceButton(Graphics graphics, bool isPressed)
        {
            // Backspace is column 9 of row 2. The rectangle is inset by one pixel on the left and
            // top so the fill leaves the surrounding lines visible.
            Rectangle rect = new Rectangle(9 * this.Width / 10 + 1, 2 * this.Height / 5 + 1, this.Width / 10 - 1, this.Height / 5 - 1);
            using (Brush brush = new SolidBrush(isPressed ? _borderBackColor : this.BackColor))
            {
                graphics.FillRectangle(brush, rect);
            }
            // The bitmap is disposed after each draw. The x position centres it in the last
            // column: with Width 550 and a 24-pixel image, 550 - (55 + 24) / 2 = 511, inside the
            // cell that starts at 495.
            using (Bitmap backspace = Resources.backspace)
                if (backspace != null)
                    graphics.DrawImage(backspace,
                                    this.Width - ((this.Width / 10 + backspace.Width) / 2), rect.Y + (this.Height / 5 - backspace.Height) / 2);
        }

        private void drawClearButton(Graphics graphics, bool isPressed)
        {
            // Clear is column 9 of row 3, directly below backspace.
            Rectangle rect = new Rectangle(9 * this.Width / 10 + 1, 3 * this.Height / 5 + 1, this.Width / 10 - 1, this.Height / 5 - 1);
            using (Brush brush = new SolidBrush(isPressed ? _borderBackColor : this.BackColor))
            {
                graphics.FillRectangle(brush, rect);
            }
            TextRenderer.DrawText(graphics, "清除", _specialFont, rect, isPressed ? Color.White : this.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        private void drawOKButton(Graphics graphics, bool isPressed)
        {
            // OK spans the last one and a half columns of row 4. With Width 550 it starts at 8 *
            // 55 + 27 + 1 = 468 and is 55 + 27 - 1 = 81 wide.
            Rectangle rect = new Rectangle(8 * this.Width / 10 + this.Width / 10 / 2 + 1, 4 * this.Height / 5 + 1,
                (this.Width / 10 + (this.Width / 10 / 2) - 1), this.Height - (4 * this.Height / 5) - 2);
            using (Brush brush = new SolidBrush(isPressed ? _borderBackColor : this.BackColor))
            {
                graphics.FillRectangle(brush, rect);
            }
            Size tSize = TextRenderer.MeasureText("确定", _specialFont);
            using (Bitmap ok = Resources.ok)
            {
                // Image and text are centred together as one block whose width is the image plus
                // the measured text. The text rectangle starts right after the image and is twice
                // the measured width.
                int width = ok.Width + tSize.Width;
                graphics.DrawImage(ok, new Point(rect.X + (rect.Width - width) / 2, rect.Y + (rect.Height - ok.Height) / 2));
                TextRenderer.DrawText(graphics, "确定 ", _specialFont, new Rectangle(rect.X + ok.Width + (rect.Width - width) / 2, rect.Y, tSize.Width * 2, rect.Height), isPressed ? Color.White : this.ForeColor,
                    TextFormatFlags.VerticalCenter);
            }
        }

        private void drawCapsButton(Graphics graphics, bool isPressed)
        {
            Rectangle rect = new Rectangle(1, 4 * this.Height / 5 + 1, this.Width / 10 - 1, this.Height - (4 * this.Height / 5) - 2);
            // The caps key keeps the pressed colours while isCapsLocked is set, so it shows the
            // lock state after the mouse is released.
            using (Brush brush = new SolidBrush((isPressed || isCapsLocked) ? _borderBackColor : this.BackColor))
            {
                graphics.FillRectangle(brush, rect);
            }
            TextRenderer.DrawText(graphics, "Caps", _specialFont, new Rectangle(0, this.Height / 5 * 4, this.Width / 10 - 1, this.Height / 5), (isPressed || isCapsLocked) ? Color.White : this.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        private void drawIMEButton(Graphics graphics, bool isPressed)
        {
            // IME spans from column 7 to the split at 8.5 columns. With Width 550 it starts at x
            // 386 and is 467 - 385 - 1 = 81 wide.
            Rectangle rect = new Rectangle(7 * this.Width / 10 + 1, 4 * this.Height / 5 + 1,
                        (8 * this.Width / 10 + this.Width / 10 / 2 - 7 * this.Width / 10) - 1, this.Height - (4 * this.Height / 5) - 2);
            using (Brush brush = new SolidBrush(isPressed ? _borderBackColor : this.BackColor))
            {
                graphics.FillRectangle(brush, rect);
            }
            TextRenderer.DrawText(graphics, "输入法", _specialFont, rect, isPressed ? Color.White : this.ForeColor,
               TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        private void drawBlankButton(Graphics graphics, bool isPressed)
        {
            // Space covers columns 3 to 6 of row 4, between the arrow keys and the IME key.
            Rectangle rect = new Rectangle(3 * this.Width / 10 + 1, 4 * this.Height / 5 + 1,
                    (4 * this.Width / 10) - 1, this.Height - (4 * this.Height / 5) - 2);
            using (Brush brush = new SolidBrush(isPressed ? _borderBackColor : this.BackColor))
            {
                graphics.FillRectangle(brush, rect);
            }
            TextRenderer.DrawText(graphics, "空    格", _specialFont, rect, isPressed ? Color.White : this.ForeColor,
               TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        private void drawGridKey(Graphics graphics, bool isPressed, int row, int col)
        {
            // Width and height are the difference of two boundary positions rather than Width /
            // 10, so cells tile without rounding gaps. The last column and the last row lose one
            // pixel so DrawRectangle stays inside the control. With Width 555, column 9 starts at
            // 499 and is 555 - 499 - 1 = 55 wide.
            Rectangle rect = new Rectangle(col * this.Width / 10, row * this.Height / 5,
                (col + 1) * this.Width / 10 - col * this.Width / 10 - (col == 9 ? 1 : 0), (row + 1) * this.Height / 5 - row * this.Height / 5 - (row == 4 ? 1 : 0));
            using (Brush brush = new SolidBrush(isPressed ? _borderBackColor : this.BackColor))
            {
                graphics.FillRectangle(brush, rect);
                using (Pen borderLine = new Pen(_borderColor))
                {
                    graphics.DrawRectangle(borderLine, rect);
                }
            }
            // Called only for grid keys that clicks can reach, and all of those have non-empty
            // labels.
            TextRenderer.DrawText(graphics, isCapsLocked ? table[row, col].ToUpper() : table[row, col], this.Font, rect, isPressed ? Color.White : this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
        #endregion override
        #region isInValueArea

        private bool isInBackspaceArea(Point pt)
        {
            // Covers rows 0 to 2 of column 9. OnMouseDown tests the grid first, and the grid
            // claims rows 0 and 1, so only row 2 reaches this branch.
            return (pt.X > 9 * this.Width / 10 && pt.Y < 3 * this.Height / 5);
        }

        private bool isInClearArea(Point pt)
        {
            return (pt.X > 9 * this.Width / 10 &&
                (pt.Y > 3 * this.Height / 5 && pt.Y < 4 * this.Height / 5));
        }

        private bool isInCapsArea(Point pt)
        {
            // The bound is half of three columns. Clicks on the arrow cells in columns 1 and 2 are
            // caught earlier by isInGridKeyArea.
            return (pt.X < 3 * this.Width / 10 / 2 && pt.Y > 4 * this.Height / 5);
        }

        private bool isInIMEArea(Point pt)
        {
            // Width / 20 equals Width / 10 / 2 under integer division, so this bound matches the
            // drawn IME/OK split. With Width 550 both give 27, putting the split at 467.
            return (pt.X > 7 * this.Width / 10 && pt.X < 8 * this.Width / 10 + this.Width / 20 && pt.Y > 4 * this.Height / 5);
        }

        private bool isInBlankArea(Point pt)
        {
            return (pt.X > 3 * this.Width / 10 && pt.X < 7 * this.Width / 10 && pt.Y > 4 * this.Height / 5);
        }

        private bool isInOKArea(Point pt)
        {
            // Starts at the same 8.5-column split where isInIMEArea ends, and both comparisons are
            // strict.
            return (pt.X > 8 * this.Width / 10 + this.Width / 20 && pt.Y > 4 * this.Height / 5);
        }

        private bool isInGridKeyArea(Point pt)
        {
            // Three regions count as grid keys: columns 0 to 8 of rows 0 to 3, the full width of
            // rows 0 and 1 (so "0" and "p" are ordinary keys), and the two arrow cells of row 4. A
            // point exactly on a boundary, such as Y equal to 4 * Height / 5, fails this test and
            // every other one, so that press sends nothing.
            return ((pt.X < 9 * this.Width / 10 && pt.Y < 4 * this.Height / 5) || pt.Y < 2 * this.Height / 5 ||
                (pt.X > 1 * this.Width / 10 && pt.X < 3 * this.Width / 10 && pt.Y > 4 * this.Height / 5));
        }

        #endregion isInValueArea

        #region override MouseEvent

        /// <summary>
        /// Hit tests run in a fixed order and the first match wins. isInGridKeyArea covers the whole
        /// of the top two rows, including column 9, so isInBackspaceArea only ever handles row 2 of
        /// the last column (backspace). Reordering the branches changes which key a point maps to.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            lastPoint = mevent.Location;
            if (isInGridKeyArea(lastPoint))
            {
                // Integer division by the cell size can give 10 near the right edge when Width is
                // not a multiple of 10. With Width 555, X = 552 gives 552 / 55 = 10, and the guard
                // below returns without drawing or sending.
                int col = lastPoint.X / (this.Width / 10);
                int row = lastPoint.Y / (this.Height / 5);
                if (row > 4 || col > 9) return;
                // The pressed state is drawn straight to the screen outside the paint cycle.
                // OnMouseUp or the next OnPaint restores it.
                using (Graphics graphics = this.CreateGraphics()) drawGridKey(graphics, true, row, col);
                // Focus moves to the input control before SendKeys, because SendKeys types into
                // whichever control has focus.
                this.FocusInputControl();
                // In the shown tables, only the "←" and "→" cells carry arrow codes, 37 and 39.
                if (keyTables[row, col] == "37")
                {
                    SendKeys.Send("{LEFT}");
                }
                else if (keyTables[row, col] == "38")
                {
                    SendKeys.Send("{UP}");
                }
                else if (keyTables[row, col] == "39")
                {
                    SendKeys.Send("{RIGHT}");
                }
                else if (keyTables[row, col] == "40")
                {
                    SendKeys.Send("{DOWN}");
                }
                else
                    SendKeys.Send(isCapsLocked ? table[row, col].ToUpper() : table[row, col]);
            }
            else if (isInBackspaceArea(lastPoint))
            {
                using (Graphics graphics = this.CreateGraphics()) drawBackspaceButton(graphics, true);
                this.FocusInputControl();
                // "{BKSP}" is SendKeys notation for Backspace.
                SendKeys.Send("{BKSP}");
            }
            else if (isInClearArea(lastPoint))
            {
                using (Graphics graphics = this.CreateGraphics()) drawClearButton(graphics, true);
                this.FocusInputControl();

                // ZenrarenTextBox is cleared through TextValue, while TextBox and ZenrarenTextBoxEx
                // are cleared through Text. Any other control type is left unchanged.
                if ((null != controlInput))
                {
                    if (controlInput is ZenrarenTextBox)
                    {
                        (controlInput as ZenrarenTextBox).TextValue = string.Empty;
                    }
                    else if (controlInput is TextBox || controlInput is ZenrarenTextBoxEx)
                    {
                        controlInput.Text = string.Empty;
                    }
                }
            }
            else if (isInOKArea(lastPoint))
            {
                using (Graphics graphics = this.CreateGraphics()) drawOKButton(graphics, true);
                // When a handler is attached, the event takes the place of the Enter key: focus
                // does not change and "~" is not sent. The event args are null.
                if (null != EnterClicked)
                {
                    this.EnterClicked(this, null);
                }
                else
                {
                    this.FocusInputControl();
                    // "~" is SendKeys notation for Enter.
                    SendKeys.Send("~");
                }
            }
            else if (isInBlankArea(lastPoint))
            {
                using (Graphics graphics = this.CreateGraphics()) drawBlankButton(graphics, true);
                this.FocusInputControl();
                SendKeys.Send(" ");
            }
            else if (isInCapsArea(lastPoint))
            {
                // ToggleCapsLock invalidates the whole control, so a full repaint follows; the
                // code below shows the new case at once. Only rows 1 to 3 are redrawn, because
                // ToUpper leaves row 0's digits unchanged and row 4 holds no letters.
                ToggleCapsLock();
                Graphics graphics = this.CreateGraphics();
                drawCapsButton(graphics, true);
                for (int i = 1; i < 4; i++)
                {
                    for (int k = 0; k < 10; k++)
                    {
                        if (table[i, k] != string.Empty)
                        {
                            TextRenderer.DrawText(graphics, isCapsLocked ? table[i, k].ToUpper() : table[i, k], this.Font,
                                    new Rectangle(k * this.Width / 10, i * this.Height / 5, this.Width / 10, this.Height / 5), this.ForeColor,
                                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                        }
                    }
                }
                graphics.Dispose();
            }
            else if (isInIMEArea(lastPoint))
            {
                using (Graphics graphics = this.CreateGraphics()) drawIMEButton(graphics, true);
                this.FocusInputControl();
                // "^+" is SendKeys notation for the Ctrl and Shift modifiers.
                SendKeys.Send("^+");
            }
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // Point.Empty is (0, 0), so a press exactly at the top-left corner also counts as no
            // recorded press. Its release returns here without redrawing the key or calling
            // base.OnMouseUp.
            if (lastPoint == Point.Empty)
            {
                return;
            }

            // Uses the press location, not mevent.Location, and the same test order as
            // OnMouseDown, so the key that was drawn pressed is the one redrawn released.
            if (isInGridKeyArea(lastPoint))
            {
                int col = lastPoint.X / (this.Width / 10);
                int row = lastPoint.Y / (this.Height / 5);
                if (row > 4 || col > 9) return;
                using (Graphics graphics = this.CreateGraphics()) drawGridKey(graphics, false, row, col);
            }
            else if (isInBackspaceArea(lastPoint))
            {
                using (Graphics graphics = this.CreateGraphics()) drawBackspaceButton(graphics, false);
            }
            else if (isInClearArea(lastPoint))
            {
                using (Graphics graphics = this.CreateGraphics()) drawClearButton(graphics, false);
            }
            else if (isInOKArea(lastPoint))
            {
                using (Graphics graphics = this.CreateGraphics()) drawOKButton(graphics, false);
            }
            else if (isInBlankArea(lastPoint))
            {
                using (Graphics graphics = this.CreateGraphics()) drawBlankButton(graphics, false);
            }
            else if (isInCapsArea(lastPoint))
            {
                using (Graphics graphics = this.CreateGraphics()) drawCapsButton(graphics, false);
            }
            else if (isInIMEArea(lastPoint))
            {
                using (Graphics graphics = this.CreateGraphics()) drawIMEButton(graphics, false);
            }
            // Cleared so that a later release with no matching press in this control is ignored.
            lastPoint = Point.Empty;
            base.OnMouseUp(mevent);
        }
        #endregion override
        #region Event

        private void ToggleCapsLock()
        {
            isCapsLocked = !isCapsLocked;
            // The repaint redraws every label in the new case and updates the caps key colour.
            this.Invalidate();
        }

        private void FocusInputControl()
        {
            //该组件有独立的显示窗口，如果它获取的焦点，输入空间会失去焦点或者由于输入框框体改变而重绘，造成控件失效
            if (controlInput != null)
            {
                controlInput.Focus();
            }
        }

        #endregion Event
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // components is only disposed here; nothing shown assigns it, so it stays null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ZenrarenKeyBoardEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "ZenrarenKeyBoardEx";
            this.Size = new System.Drawing.Size(550, 245);
            this.ResumeLayout(false);

        }
        #endregion Dispose


        /// <summary>
        /// Colour of the grid lines, separators and outer border.
        /// </summary>
        private Color _borderColor = Color.FromArgb(0xCC, 0xCC, 0xCC);

        /// <summary>
        /// Fill colour of a pressed key, and of the caps key while locked; labels on this fill are
        /// drawn white.
        /// </summary>
        private Color _borderBackColor = Color.FromArgb(0x00, 0xBB, 0x6E);

        /// <summary>
        /// Special-key labels start in Control.DefaultFont, while grid labels use the control's
        /// Font.
        /// </summary>
        private Font _specialFont = DefaultFont;
    }
}
