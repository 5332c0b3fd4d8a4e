/*
 * Drives ElteRex controls as a user would, inside a real window on an X display such as Xvfb.
 * ElteRexUi shows a form, gives it keyboard focus through Xlib and moves the cursor. It presses
 * controls by invoking their protected WndProc with left-button messages, so handlers run at once
 * rather than through the queue. It captures drawings with DrawToBitmap and counts matching
 * pixels. The tests check drawn colours and positions, raised events, paging arithmetic and group
 * selection limits, and that repeated painting leaves process memory and the X server's resource
 * count steady, the latter read over xcb from the X-Resource extension.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ElteRex.ButtonEx;
using ElteRex.CombinedControls;
using ElteRex.ComboBoxEx;
using ElteRex.KeyBoard;
using ElteRex.List.GroupList;
using ElteRex.List.ListView;
using ElteRex.TabContainer;
using ElteRex.TextBoxEx;
using ElteRex.ToolBar;
using Xunit;

/// <summary>
/// Hosts controls on a shown window and presses them with the left button where a user would.
/// </summary>
static class ElteRexUi
{
    [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11")] static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
    [DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);

    /// <summary>
    /// The caller owns the returned form and disposes it, which also closes it. Pumping messages
    /// after Show lets the window map and paint before anything is pressed.
    /// </summary>
    public static Form Host(params Control[] controls)
    {
        var form = new Form { ClientSize = new Size(640, 480) };
        form.Controls.AddRange(controls);
        form.Show();
        Pump();
        // Xvfb runs no window manager: give the window the keyboard focus a user's window has,
        // so that SendKeys reaches it.
        IntPtr display = XOpenDisplay(IntPtr.Zero);
        // Xlib is used directly because WinForms has no call that hands an unmanaged window the
        // server's input focus.
        XSetInputFocus(display, form.Handle, 2, IntPtr.Zero);
        XCloseDisplay(display);
        Pump();
        return form;
    }

    public static void Pump()
    {
        // Three rounds of DoEvents with 20 ms sleeps in between give queued paints and follow-up
        // messages time to arrive and run.
        for (int i = 0; i < 3; i++) { Application.DoEvents(); Thread.Sleep(20); }
    }

    public static void Enter(Control c)
    {
        // The cursor is placed at the control's centre so that code reading Cursor.Position sees
        // it over the control. OnMouseEnter is protected, so it is called through reflection,
        // because no real pointer crossing happens.
        Cursor.Position = c.PointToScreen(new Point(c.Width / 2, c.Height / 2));
        typeof(Control).GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
    }

    /// <summary>
    /// 0x201, 0x202 and 0x203 are the Win32 left-button down, up and double-click messages. A
    /// wParam of 1 marks the left button as held during the press.
    /// </summary>
    public static void Down(Control c, int x, int y) { Send(c, 0x201, 1, x, y); }

    /// <summary>
    /// Pumping after the release lets Click handlers and repaints triggered by the release finish
    /// before the caller checks anything.
    /// </summary>
    public static void Up(Control c, int x, int y) { Send(c, 0x202, 0, x, y); Pump(); }

    public static void DoubleDown(Control c, int x, int y) { Send(c, 0x203, 1, x, y); }

    public static void Click(Control c, int x, int y) { Down(c, x, y); Up(c, x, y); }

    static void Send(Control c, int msg, int buttons, int x, int y)
    {
        Cursor.Position = c.PointToScreen(new Point(x, y));
        // lParam packs y into the high 16 bits and x into the low ones; for example (45, 20)
        // becomes 20 << 16 | 45 = 1310765. The cursor is moved to the same point first, for
        // controls that read its position.
        object[] args = { Message.Create(c.Handle, msg, (IntPtr)buttons, (IntPtr)((y << 16) | x)) };
        // WndProc is protected, so it is invoked through reflection. This handles the message
        // synchronously, without going through the message queue.
        typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, args);
    }

    public static Bitmap Shot(Control c)
    {
        var bitmap = new Bitmap(c.Width, c.Height);
        // Renders the control as it currently paints, without needing it to be visible on screen.
        c.DrawToBitmap(bitmap, new Rectangle(Point.Empty, c.Size));
        return bitmap;
    }

    public static int Count(Bitmap b, Rectangle area, Func<Color, bool> match)
    {
        int n = 0;
        // The area must lie within the bitmap, because GetPixel throws outside it.
        for (int x = area.Left; x < area.Right; x++)
            for (int y = area.Top; y < area.Bottom; y++)
                if (match(b.GetPixel(x, y))) n++;
        return n;
    }

    public static T Field<T>(object o, string name)
    {
        // Finds only non-public instance fields declared on the object's runtime type itself; a
        // private field of a base class is not found.
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    }

    /// <summary>
    /// Loose thresholds let anti-aliased edges of red text and marks still count as red.
    /// </summary>
    public static bool Red(Color c) { return c.R > 200 && c.G < 90 && c.B < 90; }
}

public class ElteRexButtonTests
{
    [Fact]
    public void ZenrarenButtonDrawsTheFrameOfItsStateAndATipBadge()
    {
        // A 150 x 30 strip holds five 30 px frames in these colours, one per button state. Each
        // check reads the pixel at the button's middle to see which frame was stretched over it.
        Color[] frames = { Color.Black, Color.Blue, Color.Lime, Color.Yellow, Color.Gray };
        var strip = new Bitmap(150, 30);
        using (Graphics g = Graphics.FromImage(strip))
            for (int i = 0; i < 5; i++)
                using (var brush = new SolidBrush(frames[i])) g.FillRectangle(brush, i * 30, 0, 30, 30);
        var button = new ZenrarenButton { BackImg = strip, TotalPicCount = 5, IsFocus = false, Location = new Point(100, 100), Size = new Size(90, 40) };
        using (ElteRexUi.Host(button))
        {
            Func<Color> middle = () => ElteRexUi.Shot(button).GetPixel(45, 20);
            // At rest, and with no focus, the button shows the second frame (blue). Hovering shows
            // lime, pressing shows yellow, releasing goes back to blue, and disabling shows gray.
            Assert.Equal(Color.Blue.ToArgb(), middle().ToArgb());
            ElteRexUi.Enter(button);
            Assert.Equal(Color.Lime.ToArgb(), middle().ToArgb());
            ElteRexUi.Down(button, 45, 20);
            Assert.Equal(Color.Yellow.ToArgb(), middle().ToArgb());
            ElteRexUi.Up(button, 45, 20);
            Assert.Equal(Color.Blue.ToArgb(), middle().ToArgb());

            // The top-right 20 x 20 corner of the 90 x 40 button is where the tip badge must
            // appear. It has no red before a Tip is set and more than 40 red pixels after.
            var corner = new Rectangle(70, 0, 20, 20);
            Assert.Equal(0, ElteRexUi.Count(ElteRexUi.Shot(button), corner, ElteRexUi.Red));
            button.Tip = "3";
            Assert.True(ElteRexUi.Count(ElteRexUi.Shot(button), corner, ElteRexUi.Red) > 40);

            button.Enabled = false;
            Assert.Equal(Color.Gray.ToArgb(), middle().ToArgb());

            // Without the default background a button keeps a background of its own, but has none
            // of the built-in strip.
            button.UseDefaultBg = false;
            Assert.Same(strip, button.BackImg);
            Assert.Null(new ZenrarenButton { UseDefaultBg = false }.BackImg);
        }
    }

    [Fact]
    public void ZenrarenButtonExAndRoundedButtonShowThePressAndRaiseClick()
    {
        var ex = new ZenrarenButtonEx { Text = "确定", BaseColor = Color.Blue, Location = new Point(10, 10), Size = new Size(100, 40) };
        ex.FlatAppearance.MouseDownBackColor = Color.Lime;
        var rounded = new ZenrarenRoundedButton { Text = "取消", BaseColor = Color.FromArgb(100, 100, 100), Location = new Point(10, 60), Size = new Size(100, 40) };
        var square = new ZenrarenButtonEx { BaseColor = Color.Blue, RoundStyle = ElteRex.CommonClass.RoundStyle.None, Location = new Point(120, 10), Size = new Size(100, 40) };
        var icon = new Bitmap(40, 40);
        using (Graphics g = Graphics.FromImage(icon)) g.Clear(Color.Red);
        var greyedEx = new ZenrarenButtonEx { Image = icon, Enabled = false, Location = new Point(120, 60), Size = new Size(100, 40) };
        var greyedRounded = new ZenrarenRoundedButton { Image = icon, Enabled = false, Location = new Point(230, 60), Size = new Size(100, 40) };
        using (ElteRexUi.Host(ex, rounded, square, greyedEx, greyedRounded))
        {
            // Each tuple holds a button, its colour at rest, and its colour while pressed. The
            // plain button takes its pressed colour from FlatAppearance.MouseDownBackColor, and
            // the rounded one uses a fixed colour.
            foreach (var pair in new[] { Tuple.Create((Button)ex, Color.Blue, Color.Lime), Tuple.Create((Button)rounded, Color.FromArgb(100, 100, 100), Color.FromArgb(65, 76, 91)) })
            {
                Button button = pair.Item1;
                int clicks = 0;
                button.Click += (s, e) => clicks++;
                Assert.Equal(pair.Item2.ToArgb(), ElteRexUi.Shot(button).GetPixel(8, 20).ToArgb());
                ElteRexUi.Down(button, 50, 20);
                Assert.Equal(pair.Item3.ToArgb(), ElteRexUi.Shot(button).GetPixel(8, 20).ToArgb());
                // Click must be raised by the release, not by the press.
                Assert.Equal(0, clicks);
                ElteRexUi.Up(button, 50, 20);
                Assert.Equal(1, clicks);
            }

            // A square button is filled to its corners.
            Assert.Equal(Color.Blue.ToArgb(), ElteRexUi.Shot(square).GetPixel(1, 1).ToArgb());

            // A disabled 40 x 40 image is greyed within its 18 x 18 place in the middle, the size
            // an enabled one is drawn at.
            Func<Color, bool> greyed = c => c.R == 127 && c.G == 127 && c.B == 127;
            // The centre of a 100 x 40 button is (50, 20), so an 18 x 18 square centred there
            // spans x 41 to 59 and y 11 to 29.
            var place = new Rectangle(41, 11, 18, 18);
            foreach (Button button in new Button[] { greyedEx, greyedRounded })
            {
                Bitmap shot = ElteRexUi.Shot(button);
                Assert.True(ElteRexUi.Count(shot, place, greyed) > 250);
                // Every grey pixel in the whole button must lie inside that square, which shows
                // the image was not drawn at its full 40 x 40.
                Assert.Equal(ElteRexUi.Count(shot, place, greyed), ElteRexUi.Count(shot, new Rectangle(0, 0, 100, 40), greyed));
            }
        }
    }

    [Fact]
    public void ZenrarenRadioButtonChecksTheClickedOneOnly()
    {
        var first = new ZenrarenRadioButton { Text = "现金", Location = new Point(10, 10), Size = new Size(100, 20), Checked = true };
        var second = new ZenrarenRadioButton { Text = "刷卡", Location = new Point(10, 40), Size = new Size(100, 20) };
        using (ElteRexUi.Host(first, second))
        {
            // The 5 x 5 area at (3, 7) is where a checked button draws its red dot.
            Func<ZenrarenRadioButton, int> dot = r => ElteRexUi.Count(ElteRexUi.Shot(r), new Rectangle(3, 7, 5, 5), ElteRexUi.Red);
            Assert.True(dot(first) > 0);
            Assert.Equal(0, dot(second));
            ElteRexUi.Click(second, 5, 10);
            Assert.True(second.Checked);
            Assert.False(first.Checked);
            Assert.True(dot(second) > 0);
            Assert.Equal(0, dot(first));
        }
    }

    [Fact]
    public void ZenrarenComboBoxGivesTheDataOfTheChosenItem()
    {
        var combo = new ZenrarenComboBox { Location = new Point(10, 10), Size = new Size(120, 24) };
        using (ElteRexUi.Host(combo))
        {
            combo.AddItem("堂食", 1);
            combo.AddItem("外卖", 2);
            combo.Items.Add("自取");
            // With nothing selected, there is no data.
            Assert.Null(combo.GetSelectedData());
            combo.SelectedIndex = 1;
            Assert.Equal("外卖", combo.Text);
            Assert.Equal(2, combo.GetSelectedData());
            Assert.Equal(2, combo.GetSelectedData<int>());
            Assert.Equal(1, combo.GetIndexByData(2));
            combo.SelectedIndex = 2;
            // An item added through Items.Add carries no data: the untyped call returns the item's
            // text, and the typed call returns default(int), 0.
            Assert.Equal("自取", combo.GetSelectedData());
            Assert.Equal(0, combo.GetSelectedData<int>());

            // Each repaint frees the picture it draws in: a hundred repaints of a wide box leave
            // the memory in use as it was.
            combo.Width = 4000;
            var process = System.Diagnostics.Process.GetCurrentProcess();
            long used = process.PrivateMemorySize64;
            for (int i = 0; i < 100; i++) combo.Refresh();
            process.Refresh();
            // The box is made 4000 px wide so a leak would be plain: one 4000 x 24 picture of 4
            // bytes a pixel is 384000 bytes, so 100 leaked repaints would take about 38 MB, well
            // over the 16 MiB (16 << 20) allowed.
            Assert.True(process.PrivateMemorySize64 - used < 16 << 20);
        }
    }
}

public class ElteRexKeyBoardTests
{
    /// <summary>
    /// These structs mirror the layouts of libxcb's xcb_extension_t and xcb_protocol_request_t, so
    /// they can be passed to it directly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] struct XcbExtension { public IntPtr Name; public int Id; }
    [StructLayout(LayoutKind.Sequential)] struct XcbRequest { public UIntPtr Count; public IntPtr Extension; public byte Opcode; public byte IsVoid; }
    [DllImport("libxcb.so.1")] static extern IntPtr xcb_connect(string name, IntPtr screen);
    [DllImport("libxcb.so.1")] static extern uint xcb_send_request(IntPtr c, int flags, IntPtr vector, ref XcbRequest request);
    [DllImport("libxcb.so.1")] static extern IntPtr xcb_wait_for_reply(IntPtr c, uint sequence, IntPtr error);
    [DllImport("libc")] static extern void free(IntPtr p);
    /// <summary>
    /// The xcb connection and the X-Resource extension descriptor are made on first use and kept
    /// for the life of the process, so every count goes through the same connection.
    /// </summary>
    static IntPtr xcb, xres;

    /// <summary>
    /// Asks the X server's X-Resource extension how many resources (windows, pixmaps, graphics
    /// contexts, pictures...) all its clients hold.
    /// </summary>
    static int XResources()
    {
        if (xcb == IntPtr.Zero)
        {
            xcb = xcb_connect(null, IntPtr.Zero);
            xres = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(XcbExtension)));
            Marshal.StructureToPtr(new XcbExtension { Name = Marshal.StringToHGlobalAnsi("X-Resource") }, xres, false);
        }
        IntPtr clients = XResAsk(1, 0, 4);   // QueryClients
        int total = 0;
        // The number of clients is read from byte 8 of the reply. Client entries start at byte 32,
        // 8 bytes each, and their first int is the client's resource base, which is then asked for
        // that client's resources.
        for (int i = 0; i < Marshal.ReadInt32(clients, 8); i++)
        {
            IntPtr types = XResAsk(2, Marshal.ReadInt32(clients, 32 + 8 * i), 8);   // QueryClientResources
            for (int k = 0; k < Marshal.ReadInt32(types, 8); k++)
                total += Marshal.ReadInt32(types, 32 + 8 * k + 4);
            // Replies from xcb_wait_for_reply are allocated by libxcb, so they are released with
            // libc free.
            free(types);
        }
        free(clients);
        return total;
    }

    static IntPtr XResAsk(byte opcode, int argument, int length)
    {
        // Two iovecs (the request's bytes, its padding) after the two that xcb_send_request uses itself.
        IntPtr bytes = Marshal.AllocHGlobal(8);
        // The first four bytes are left zero for xcb_send_request to fill with the request header.
        // The argument follows at byte 4, and a 4-byte request never sends it.
        Marshal.WriteInt32(bytes, 0);
        Marshal.WriteInt32(bytes, 4, argument);
        // The eight words are four (base, length) iovecs: two zero ones for xcb, then the request
        // bytes, then padding with no base. The padding length -length & 3 is 0 for lengths 4 and
        // 8, and would be 3 for a 5-byte request.
        IntPtr[] vector = { IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, bytes, (IntPtr)length, IntPtr.Zero, (IntPtr)(-length & 3) };
        // The array is pinned so it cannot move while libxcb reads it through the raw pointer.
        GCHandle pin = GCHandle.Alloc(vector, GCHandleType.Pinned);
        var request = new XcbRequest { Count = (UIntPtr)2, Extension = xres, Opcode = opcode };
        // Skipping 4 * IntPtr.Size bytes passes the third iovec as the vector's start; on 64-bit
        // that is 32 bytes, the two 16-byte iovecs libxcb may write before it. Count 2 covers the
        // request and its padding.
        uint sequence = xcb_send_request(xcb, 1, pin.AddrOfPinnedObject() + 4 * IntPtr.Size, ref request);
        // Blocks until the reply arrives. With no error pointer given, a failed request gives back
        // a zero reply.
        IntPtr reply = xcb_wait_for_reply(xcb, sequence, IntPtr.Zero);
        pin.Free();
        Marshal.FreeHGlobal(bytes);
        return reply;
    }

    [Fact]
    public void ZenrarenKeyBoardExTypesClearsAndRaisesEnterClicked()
    {
        var text = new TextBox { Location = new Point(10, 260) };
        var zenraren = new ZenrarenTextBox { Location = new Point(200, 260), TextValue = "123" };
        var keyboard = new ZenrarenKeyBoardEx { Location = new Point(0, 0), InputControl = text };
        int entered = 0;
        keyboard.EnterClicked += (s, e) => entered++;
        using (ElteRexUi.Host(keyboard, text, zenraren))
        {
            ElteRexUi.Click(keyboard, 27, 73);   // q
            ElteRexUi.Click(keyboard, 82, 73);   // w
            ElteRexUi.Click(keyboard, 522, 122); // backspace
            ElteRexUi.Click(keyboard, 27, 24);   // 1
            // The coordinates are key centres on the keyboard. w was erased by backspace before 1
            // was typed, so only q and 1 remain.
            Assert.Equal("q1", text.Text);
            // Switching InputControl sends later keys to the other box: clearing empties only that
            // box and leaves the TextBox as it was.
            keyboard.InputControl = zenraren;
            ElteRexUi.Click(keyboard, 522, 171); // 清除
            Assert.Equal(string.Empty, zenraren.TextValue);
            Assert.Equal("q1", text.Text);
            ElteRexUi.Click(keyboard, 520, 220); // 确定
            Assert.Equal(1, entered);
        }
    }

    [Fact]
    public void NumBoardsTypeDigitsBackspaceAndClear()
    {
        // Key centres on the 237 x 221 boards: 7, 8, backspace and (where there is one) clear.
        var boards = new List<Tuple<UserControl, Point[]>>
        {
            Tuple.Create((UserControl)new ZenrarenNumBoard(), new[] { new Point(29, 27), new Point(88, 27), new Point(207, 27), new Point(207, 82) }),
            Tuple.Create((UserControl)new ZenrarenNumBoard2(), new[] { new Point(29, 27), new Point(88, 27), new Point(207, 193), new Point(148, 193) }),
            Tuple.Create((UserControl)new ZenrarenNumBoard3(), new[] { new Point(39, 27), new Point(118, 27), new Point(197, 193) }),
        };
        foreach (var board in boards)
        {
            var box = new ZenrarenTextBox { Location = new Point(300, 10) };
            ((dynamic)board.Item1).InputControl = box;
            using (ElteRexUi.Host(board.Item1, box))
            {
                Point[] keys = board.Item2;
                ElteRexUi.Click(board.Item1, keys[0].X, keys[0].Y);
                ElteRexUi.Click(board.Item1, keys[1].X, keys[1].Y);
                ElteRexUi.Click(board.Item1, keys[0].X, keys[0].Y);
                // The taps go 7, 8, 7, using keys[0] twice.
                Assert.Equal("787", box.TextValue);
                ElteRexUi.Click(board.Item1, keys[2].X, keys[2].Y);
                Assert.Equal("78", box.TextValue);
                if (keys.Length > 3)
                {
                    ElteRexUi.Click(board.Item1, keys[3].X, keys[3].Y);
                    Assert.Equal(string.Empty, box.TextValue);
                    // A key's press and release draw through Graphics that hold X resources until they are disposed: none are left.
                    int resources = XResources();
                    ElteRexUi.Down(board.Item1, keys[1].X, keys[1].Y);
                    ElteRexUi.Pump();
                    Assert.Equal(resources, XResources());
                    ElteRexUi.Up(board.Item1, keys[1].X, keys[1].Y);
                    Assert.Equal(resources, XResources());
                    Assert.Equal("8", box.TextValue);
                }
                else
                {
                    // NumBoard3's bottom pixel row lies below its last key row: a press there types nothing.
                    ElteRexUi.Click(board.Item1, 39, 220);
                    Assert.Equal("78", box.TextValue);
                }
            }
        }
    }
}

public class ElteRexListTests
{
    [Fact]
    public void GridListViewsPageAndReportTheTappedItem()
    {
        foreach (UserControl list in new UserControl[] { new ZenrarenGridListViewExBottomForTable(), new ZenrarenGridListViewExBottomForTimingTable() })
        {
            // 280 x 230 less a 60 px bottom blank, with 60 x 30 tiles and 3 px margins: 4 columns,
            // 4 rows, 16 tiles a page.
            dynamic view = list;
            list.Size = new Size(280, 230);
            view.BottomBlank = 60;
            ZenrarenGridListViewItemCollection items = view.Items;
            for (int i = 0; i < 40; i++) items.Add("菜" + i, "¥" + i, "", "", "");
            var selected = new List<string>();
            var clicked = new List<string>();
            var doubled = new List<string>();
            // Each handler records the HeaderText of whatever item is selected when its event
            // fires, so the lists show both which events fired and for which item.
            view.OnListviewItemSelected += new ListviewItemSelected((s, e) => selected.Add(((ZenrarenGridListViewItem)view.SelectedItem).HeaderText));
            view.OnListviewItemClick += new ListviewItemClick((s, e) => clicked.Add(((ZenrarenGridListViewItem)view.SelectedItem).HeaderText));
            view.OnListviewItemDoubleClick += new ListviewItemDoubleClick((s, e) => doubled.Add(((ZenrarenGridListViewItem)view.SelectedItem).HeaderText));
            using (ElteRexUi.Host(list))
            {
                view.EndEdit();
                // 40 items at 16 a page give 2.5, so 3 pages. Three NextPage calls stop at the
                // last page, index 2, and three PrePage calls stop at 0.
                Assert.Equal(3, (int)view.PageCount);
                view.NextPage();
                view.NextPage();
                view.NextPage();
                Assert.Equal(2, (int)view.PageIndex);
                view.PrePage();
                view.PrePage();
                view.PrePage();
                Assert.Equal(0, (int)view.PageIndex);

                // The arrows lie either side of the "1/3" counter, above the 60 px bottom blank.
                ElteRexUi.Click(list, 170, 160);
                // From page 0, the next-page arrow goes to page 1. Pressing it again reaches page
                // 2, and the previous-page arrow brings it back to 1.
                Assert.Equal(1, (int)view.PageIndex);
                ElteRexUi.Click(list, 170, 160);
                ElteRexUi.Click(list, 110, 160);
                Assert.Equal(1, (int)view.PageIndex);

                // On page 1, (99, 18) lies in the second tile of the first row: 16 + 1 = 17. A
                // second tap on the same item raises Click again but not Selected. (33, 54) is the
                // first tile of the second row: 16 + 4 = 20.
                ElteRexUi.Click(list, 99, 18);
                Assert.Equal(17, (int)view.SelectedIndex);
                Assert.Equal(new[] { "菜17" }, selected);
                Assert.Equal(new[] { "菜17" }, clicked);
                ElteRexUi.Click(list, 99, 18);
                Assert.Equal(new[] { "菜17" }, selected);
                Assert.Equal(2, clicked.Count);
                ElteRexUi.Click(list, 33, 54);
                Assert.Equal(new[] { "菜17", "菜20" }, selected);

                // With 菜1 selected on page 1, a double tap on page 2 whose first press slips from
                // tile 16 into tile 17 reports 菜17; one on an empty slot of page 3 reports nothing.
                view.PrePage();
                ElteRexUi.Click(list, 99, 18);
                view.NextPage();
                ElteRexUi.Down(list, 64, 18);
                ElteRexUi.Up(list, 67, 18);
                ElteRexUi.DoubleDown(list, 67, 18);
                ElteRexUi.Up(list, 67, 18);
                view.NextPage();
                // Page 2 holds items 32 to 39, two rows of four, so (165, 90) in the third row is
                // an empty slot.
                ElteRexUi.Click(list, 165, 90);
                ElteRexUi.DoubleDown(list, 165, 90);
                ElteRexUi.Up(list, 165, 90);
                Assert.Equal(new[] { "菜17" }, doubled);
            }
        }
    }

    [Fact]
    public void ZenrarenHTabContainerPagesAndReportsOldAndNewIndex()
    {
        // 400 wide with 40 px arrows and 80 px tabs: 4 tabs a page.
        var tabs = new ZenrarenHTabContainer { Location = new Point(10, 10), Size = new Size(400, 40) };
        for (int i = 0; i < 9; i++) tabs.Items.Add(new ZenrarenTab { Text = "类别" + i });
        var changes = new List<string>();
        tabs.OnSelectedIndexChanged += (s, e) => changes.Add(e.OldIndex + ">" + e.NewIndex);
        using (ElteRexUi.Host(tabs))
        {
            // The right arrow at x 390 turns to the second page, tabs 4 to 7. x 80 lies in the
            // first 80 px slot after the 40 px left arrow (40 to 120), which selects tab 4.
            ElteRexUi.Click(tabs, 390, 20);
            ElteRexUi.Click(tabs, 80, 20);
            Assert.Equal(4, tabs.SelectedIndex);
            Assert.Equal("类别4", tabs.SelectedTab.Text);
            ElteRexUi.Click(tabs, 390, 20);
            ElteRexUi.Click(tabs, 390, 20);
            // Two more right-arrow clicks leave page 2, which has only tab 8. Its second slot (x
            // 160) is empty, so the selection stays at 4.
            ElteRexUi.Click(tabs, 160, 20);
            Assert.Equal(4, tabs.SelectedIndex);
            ElteRexUi.Click(tabs, 10, 20);
            ElteRexUi.Click(tabs, 10, 20);
            // Back on page 0, the second slot is tab 1. Tapping the tab that is already selected
            // raises no further change.
            ElteRexUi.Click(tabs, 160, 20);
            Assert.Equal(new[] { "0>4", "4>1" }, changes);
            ElteRexUi.Click(tabs, 160, 20);
            Assert.Equal(2, changes.Count);

            // Tabs removed from under the selected one leave no tab selected.
            tabs.Items.RemoveRange(1, 8);
            Assert.Null(tabs.SelectedTab);
        }
    }

    [Fact]
    public void ZenrarenGlItemKeepsSelectionsWithinTheGroupMaximum()
    {
        var group = new ZenrarenGlGroup { Name = "主食", MaxSelected = 1 };
        var rice = new ZenrarenGlItem(group);
        var noodles = new ZenrarenGlItem(group);
        // With MaxSelected 1, once rice is selected the group is full: noodles asking for
        // ActiveSelected or Selected is held at Actived, and the selected count stays 1.
        rice.Status = GlItemStatus.Selected;
        noodles.Status = GlItemStatus.ActiveSelected;
        Assert.Equal(GlItemStatus.Actived, noodles.Status);
        noodles.Status = GlItemStatus.Selected;
        Assert.Equal(GlItemStatus.Actived, noodles.Status);
        Assert.Equal(1, group.SelectedCount);
        // Rice moving from Selected to ActiveSelected keeps its slot rather than taking a second
        // one.
        rice.Status = GlItemStatus.ActiveSelected;
        Assert.Equal(1, group.SelectedCount);
        rice.Status = GlItemStatus.Normal;
        // Setting rice back to Normal frees the slot, so noodles can now be selected.
        noodles.Status = GlItemStatus.Selected;
        Assert.Equal(GlItemStatus.Selected, noodles.Status);
        Assert.Equal(1, group.SelectedCount);
    }
}

public class ElteRexPanelTests
{
    [Fact]
    public void ZenrarenToolBarDrawsTheMarkedWordInTheSpecialColour()
    {
        var bar = new ZenrarenToolBar { Location = new Point(0, 0), Size = new Size(400, 52), BorderSize = 0 };
        using (ElteRexUi.Host(bar))
        {
            bar.Title = "应付金额 88.00 元";
            // With no ForeColor change, plain text draws no red. Only the part marked with <sp ...
            // > is drawn in the red special colour.
            Assert.Equal(0, ElteRexUi.Count(ElteRexUi.Shot(bar), new Rectangle(0, 0, 400, 52), ElteRexUi.Red));
            bar.Title = "应付金额 <sp 88.00 > 元";
            Assert.True(ElteRexUi.Count(ElteRexUi.Shot(bar), new Rectangle(0, 0, 400, 52), ElteRexUi.Red) > 20);

            // Three lines in the 52 px bar are spaced by one line's height: each shows apart.
            bar.ForeColor = Color.Red;
            bar.Title = "A\r\nB\r\nC";
            Bitmap lines = ElteRexUi.Shot(bar);
            int shown = 0;
            // A line counts as shown each time a pixel row with red follows a row with none, so
            // three counts mean three lines with gaps between them.
            for (int y = 0, above = 0; y < 52; y++)
            {
                int red = ElteRexUi.Count(lines, new Rectangle(0, y, 400, 1), ElteRexUi.Red);
                if (red > 0 && above == 0) shown++;
                above = red;
            }
            Assert.Equal(3, shown);
        }
    }

    [Fact]
    public void ZenrarenReceiptPagesItsRowsAndTotalsThem()
    {
        // 300 high, 40 px title, header and one spare row leave 208 px: 8 rows of 26.
        var receipt = new ZenrarenReceipt { Location = new Point(0, 0), Size = new Size(320, 300), TitleHeight = 40, Title = "001桌" };
        for (int i = 0; i < 12; i++) receipt.Rows.Add(new ZenrarenReciptRow(i.ToString(), "菜" + i, 2, 0, 0, "份", 10, 10, "", "", false, false));
        var gifted = new ZenrarenReciptRow("g", "鱼", 5, 1, 1, "条", 20, 20, "", "", true, false);
        // A gifted row's SubTotal and ShowTotal are expected to differ: 60 against 80.
        Assert.Equal(60m, gifted.SubTotal);
        Assert.Equal(80m, gifted.ShowTotal);
        using (ElteRexUi.Host(receipt))
        {
            receipt.EndEdit();
            ElteRexUi.Pump();
            // 12 rows at 8 a page would fit on 2 pages. The first page ends at index 7, and the
            // paging row takes the place of row 7.
            Assert.Equal(2, ElteRexUi.Field<int>(receipt, "pageCount"));
            Func<Rectangle> next = () => ElteRexUi.Field<Rectangle>(receipt, "nextPageRectangle");
            Func<Rectangle> back = () => ElteRexUi.Field<Rectangle>(receipt, "previousPageRectangle");
            // Row 8 overflows page 0, which hands its last row on: page 0 shows rows 0 to 6.
            Assert.Equal(7, (int)ElteRexUi.Field<System.Collections.Hashtable>(receipt, "pageEndIndexes")[0]);
            // The paging row sits under the 40 px title, the 26 px header and seven 26 px rows: 40
            // + 26 + 182 = 248.
            Assert.Equal(40 + 26 + 7 * 26, next().Top);
            // The click point is 25 px in and 13 px down from each button rectangle's top-left
            // corner. Next on the last page and back on the first page change nothing.
            ElteRexUi.Click(receipt, next().X + 25, next().Y + 13);
            Assert.Equal(1, ElteRexUi.Field<int>(receipt, "currentPage"));
            ElteRexUi.Click(receipt, next().X + 25, next().Y + 13);
            Assert.Equal(1, ElteRexUi.Field<int>(receipt, "currentPage"));
            ElteRexUi.Click(receipt, back().X + 25, back().Y + 13);
            Assert.Equal(0, ElteRexUi.Field<int>(receipt, "currentPage"));
            // Rows removed while the last page is shown: the next paint goes back to the one page left.
            ElteRexUi.Click(receipt, next().X + 25, next().Y + 13);
            // Removing 7 of 12 rows leaves 5, which fits on one page, so painting brings
            // currentPage back from 1 to 0.
            receipt.Rows.RemoveRange(5, 7);
            receipt.EndEdit();
            ElteRexUi.Shot(receipt);
            Assert.Equal(0, ElteRexUi.Field<int>(receipt, "currentPage"));
            // 15 rows fill the second page: its paging row still leaves room for the total below it.
            for (int i = 5; i < 15; i++) receipt.Rows.Add(new ZenrarenReciptRow(i.ToString(), "菜" + i, 2, 0, 0, "份", 10, 10, "", "", false, false));
            receipt.EndEdit();
            ElteRexUi.Pump();
            // Three next-page clicks are enough to reach the last page, whatever the page count of
            // 15 rows comes to.
            for (int i = 0; i < 3; i++) ElteRexUi.Click(receipt, next().X + 25, next().Y + 13);
            Assert.Equal(ElteRexUi.Field<int>(receipt, "pageCount") - 1, ElteRexUi.Field<int>(receipt, "currentPage"));
            Assert.True(next().Bottom + 26 <= receipt.Height);
            // A receipt too short for even its first row still paints.
            receipt.Height = 100;
            // Shot forces a paint at 100 px high; the test only needs it to finish without
            // throwing.
            ElteRexUi.Shot(receipt);
            ElteRexUi.Pump();
        }
    }

    [Fact]
    public void ZenrarenPayDetailsShowsEachPaymentAndWhatIsLeftToPayInCents()
    {
        var details = new ZenrarenPayDetails { Size = new Size(300, 160), NeedPay = 100m, YouhuiMoney = 12.5m, ForeColor = Color.Red };
        using (ElteRexUi.Host(details))
        {
            details.YishouMoney = 30.555m;
            // 100 - 12.5 - 30.555 = 56.945, which must come out rounded to 56.95 cents. Receiving
            // more than is owed leaves a negative amount: 100 - 12.5 - 90 = -2.5.
            Assert.Equal(56.95m, details.LastMoney);
            details.YishouMoney = 90m;
            Assert.Equal(-2.5m, details.LastMoney);

            // A payment takes a grey 22 px row under 已收金额 (y 80 to 102) and moves the red 剩余金额
            // below it; ClearPayDetail takes the row away.
            Func<Color, bool> grey = c => c.R < 170 && c.R == c.G && c.G == c.B;
            var row = new Rectangle(0, 80, 300, 22);
            details.AddPayDetail("现金", 90m);
            Bitmap shot = ElteRexUi.Shot(details);
            Assert.True(ElteRexUi.Count(shot, row, grey) > 20);
            Assert.Equal(0, ElteRexUi.Count(shot, row, ElteRexUi.Red));
            // The red total now lies in the 30 px below the payment row, from y 102, instead of in
            // the row itself.
            Assert.True(ElteRexUi.Count(shot, new Rectangle(0, 102, 300, 30), ElteRexUi.Red) > 20);
            details.ClearPayDetail();
            Assert.Equal(0, ElteRexUi.Count(ElteRexUi.Shot(details), row, grey));
        }
    }
}
