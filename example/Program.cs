/*
 * Main first looks in sqlite_master for WORK_DATA and, if the table is absent, runs
 * Config\schema.sql as one command before showing MainForm. MainForm builds its controls in code:
 * the toolbar holds the import and export buttons, and the ten dishes fill the tiles, the receipt
 * rows and the table bound to the grid. Typed or on-screen input in the amount box goes to the
 * payment panel when the pay button is clicked.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;
using ElteRex.ButtonEx;
using ElteRex.CombinedControls;
using ElteRex.KeyBoard;
using ElteRex.List.ListView;
using ElteRex.TabContainer;
using ElteRex.ToolBar;
using QuaviNex;
using ZENRARENSystemDataDG.ZENRARENSqlHelper;

namespace Example
{
    /// <summary>
    /// An example of the libraries: one till window of ElteRex controls, with the Excel import into
    /// the SQLite database of App.config and the export of a grid.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// WinForms needs a single-threaded apartment on its UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // A missing database file is made by opening it; it then gets the shipped schema.
            if (SqlHelper.ExecuteDataTable("select name from sqlite_master where name = 'WORK_DATA'").Rows.Count == 0)
            {
                // The schema file path is built from the program's startup folder, not the working
                // directory.
                SqlHelper.ExecuteNonQuery(File.ReadAllText(Application.StartupPath + "\\Config\\schema.sql"));
            }
            Application.Run(new MainForm());
        }
    }

    class MainForm : Form
    {
        public MainForm()
        {
            Text = "Example";
            ClientSize = new Size(1010, 700);

            ZenrarenToolBar toolBar = new ZenrarenToolBar { Dock = DockStyle.Top, Height = 52, Title = "应付金额 <sp 260.00 > 元" };
            ZenrarenButtonEx import = new ZenrarenButtonEx { Text = "导入Excel", BaseColor = Color.SteelBlue, Location = new Point(690, 8), Size = new Size(150, 36) };
            import.Click += delegate { ExcelOperation.ExcelToDB("WORK_DATA", "W-1", "H-1", "WK-1", "M-1"); };
            ZenrarenRoundedButton export = new ZenrarenRoundedButton { Text = "导出表格", BaseColor = Color.SeaGreen, Location = new Point(850, 8), Size = new Size(150, 36) };
            // The two buttons are children of the toolbar, so their locations are relative to it.
            toolBar.Controls.AddRange(new Control[] { import, export });

            ZenrarenHTabContainer tabs = new ZenrarenHTabContainer { Location = new Point(10, 60), Size = new Size(400, 40) };
            foreach (string name in new[] { "热菜", "凉菜", "主食", "汤类", "酒水", "甜点" })
            {
                tabs.Items.Add(new ZenrarenTab { Text = name });
            }

            ZenrarenGridListViewExBottomForTable tiles = new ZenrarenGridListViewExBottomForTable { Location = new Point(10, 110), Size = new Size(400, 300), ItemSize = new Size(90, 50) };
            ZenrarenReceipt receipt = new ZenrarenReceipt { Location = new Point(420, 60), Size = new Size(320, 350), TitleHeight = 40, Title = "001桌" };
            DataTable dishes = new DataTable();
            dishes.Columns.Add("名称");
            dishes.Columns.Add("单价");
            dishes.Columns.Add("数量");
            string[] names = { "宫保鸡丁", "鱼香肉丝", "麻婆豆腐", "米饭", "酸辣汤", "啤酒", "水饺", "拍黄瓜", "红烧肉", "可乐" };
            // Dish i costs (i + 2) * 4: ¥8 for the first and ¥44 for the last. The ten prices sum
            // to 260, which matches NeedPay and the toolbar title.
            for (int i = 0; i < names.Length; i++)
            {
                tiles.Items.Add(names[i], "¥" + (i + 2) * 4, "", "", "");
                receipt.Rows.Add(new ZenrarenReciptRow(i.ToString(), names[i], 1, 0, 0, "份", (i + 2) * 4, (i + 2) * 4, "", "", false, false));
                // The DataTable columns have no declared type, so they default to string and the
                // numbers are stored as text.
                dishes.Rows.Add(names[i], (i + 2) * 4, 1);
            }

            ZenrarenPayDetails payDetails = new ZenrarenPayDetails { Location = new Point(750, 60), Size = new Size(250, 180), NeedPay = 260m };
            TextBox amount = new TextBox { Location = new Point(750, 250), Width = 130 };
            ZenrarenButton pay = new ZenrarenButton { Text = "收款", Tip = "1", Location = new Point(890, 245), Size = new Size(110, 40) };
            pay.Click += delegate
            {
                decimal value;
                // Text that does not parse is ignored and left in the box; parsing follows the
                // current culture.
                if (decimal.TryParse(amount.Text, out value))
                {
                    payDetails.AddPayDetail("现金", value);
                    // A payment is both listed and added to the received total. These are two
                    // separate updates, so both calls are needed.
                    payDetails.YishouMoney += value;
                    amount.Text = string.Empty;
                }
            };

            SuperGridControl grid = new SuperGridControl { Location = new Point(750, 295), Size = new Size(250, 115), AllowUserToAddRows = false, RowHeadersVisible = false };
            export.Click += delegate
            {
                // The dialog is given the grid control itself and is disposed once it closes.
                using (ExcelOutForm form = new ExcelOutForm { Sgc = grid, TitleName = "菜品" })
                {
                    form.ShowDialog(this);
                }
            };

            // Both on-screen keyboards type into the same amount box that the pay button reads.
            ZenrarenKeyBoardEx keyboard = new ZenrarenKeyBoardEx { Location = new Point(10, 430), InputControl = amount };
            ZenrarenNumBoard numBoard = new ZenrarenNumBoard { Location = new Point(570, 430), InputControl = amount };
            Controls.AddRange(new Control[] { tabs, tiles, receipt, payDetails, amount, pay, grid, keyboard, numBoard, toolBar });
            // The grid is bound only after it has been added to the form, and EndEdit on the tiles
            // and receipt is called after all their items and rows are added.
            grid.PrimaryGrid.DataSource = dishes;
            tiles.EndEdit();
            receipt.EndEdit();
        }
    }
}
