/*
 * Tests the Excel import and export routines of ExcelOperation and their forms. Each job in
 * ExcelJobs is started in a separate process by the host program, which is given the job's name
 * and the scratch folder; a job that throws ends with a non-zero exit code, and its stderr text
 * becomes the assertion message. ExcelJobs builds its inputs: an .xlsx written with Open XML, a
 * two-row people table, and a bound grid. It answers the jobs' modal dialogs through User, then
 * checks the database rows or files the job wrote. GetDgvToTable opens no dialog, so it is tested
 * in this process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.SuperGrid;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using QuaviNex;
using Xunit;
using ZENRARENSystemDataDG.ZENRARENSqlHelper;

public class ExcelTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own new folder under the temp path, named by a fresh GUID, so
    /// runs never share files.
    /// </summary>
    private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "excel-" + Guid.NewGuid().ToString("N"))).FullName;

    public void Dispose()
    {
        // The recursive delete removes whatever the job wrote into the folder.
        Directory.Delete(dir, true);
    }

    /// <summary>Runs the named method of ExcelJobs, given the scratch folder, in the tests' host program (Host/Program.cs).</summary>
    private void AsProgram(string method)
    {
        string bin = AppDomain.CurrentDomain.BaseDirectory;
        // The host gets four arguments: the test assembly, the class name, the method name and the
        // folder. The host's Main turns them into ExcelJobs.<method>(dir). The paths are quoted so
        // spaces in them survive.
        ProcessStartInfo start = new ProcessStartInfo(Path.Combine(bin, "Host.exe"), "\"" + Path.Combine(bin, "Tests.dll") + "\" ExcelJobs " + method + " \"" + dir + "\"");
        start.UseShellExecute = false;
        // Mono's file dialog keeps its last folder under HOME and refuses a name while that folder is gone.
        start.EnvironmentVariables["HOME"] = dir;
        start.RedirectStandardError = true;
        using (Process host = Process.Start(start))
        {
            // Stderr is drained asynchronously before waiting, so a child that writes a long fault
            // cannot block on a full pipe while this side waits for it.
            System.Threading.Tasks.Task<string> fault = host.StandardError.ReadToEndAsync();
            // Two minutes is the limit, for example for a job stuck on a dialog nobody answered.
            // The second WaitForExit makes sure the killed process has ended before ExitCode is
            // read.
            if (!host.WaitForExit(120000))
                host.Kill();
            host.WaitForExit();
            Assert.True(host.ExitCode == 0, fault.Result);
        }
    }

    [Fact]
    public void ImportPicksAFileAndSheetAndWritesEachRowIntoTheDatabase()
    {
        AsProgram(nameof(ExcelJobs.Import));
    }

    [Fact]
    public void ReadCodeDataXmlReadsTheShippedSettingsAndTellsOfABrokenFile()
    {
        AsProgram(nameof(ExcelJobs.ReadCodeDataXml));
    }

    [Fact]
    public void ExcelOutWritesHeadersOnRowTwoAndDataFromRowThreeOverAChosenFile()
    {
        AsProgram(nameof(ExcelJobs.ExcelOut));
    }

    [Fact]
    public void ExcelOutFormExportsTheColumnsLeftChecked()
    {
        AsProgram(nameof(ExcelJobs.ExcelOutForm));
    }

    [Fact]
    public void DataTableToExcelWritesTabSeparatedText()
    {
        AsProgram(nameof(ExcelJobs.DataTableToExcel));
    }

    [Fact]
    public void GetDgvToTableCopiesTheVisibleColumnsAsText()
    {
        // AllowUserToAddRows is off so that the grid has no empty new-row line, which would show
        // up as a second table row.
        using (DataGridViewX grid = new DataGridViewX { AllowUserToAddRows = false })
        {
            grid.Columns.Add("a", "甲");
            grid.Columns.Add("b", "乙");
            grid.Columns.Add("c", "丙");
            // Column b is hidden and must be left out, so the table gets the header texts of a and
            // c only.
            grid.Columns[1].Visible = false;
            // The null in the third cell must come back as DBNull, while the 1 comes back as the
            // string "1".
            grid.Rows.Add(1, 2, null);
            DataTable table = ExcelOperation.GetDgvToTable(grid);
            Assert.Equal(new[] { "甲", "丙" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new object[] { "1", DBNull.Value }, Assert.Single(table.Rows.Cast<DataRow>()).ItemArray);
        }
    }
}

/// <summary>The Excel jobs as a program does them, with a user answering its dialogs; run by the tests' host program.</summary>
public static class ExcelJobs
{
    /// <summary>A user at the screen: fills each file dialog with the next name and presses each box's default button, keeping its text.</summary>
    internal sealed class User : IDisposable
    {
        /// <summary>
        /// This is a Windows Forms timer, so it ticks on the UI thread. That includes the nested
        /// message loop a modal dialog runs, which is how answers arrive while ShowDialog is still
        /// blocking the job.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly Queue<string> files;
        /// <summary>
        /// Answered dialogs are remembered, so a dialog that is still open after its press was
        /// queued is not pressed a second time.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();
        /// <summary>
        /// Holds the text of each message box, in the order the boxes were answered.
        /// </summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>
        /// The names are used in order, one for each file dialog; once they run out, any further
        /// file dialog is cancelled.
        /// </summary>
        public User(params string[] files)
        {
            this.files = new Queue<string>(files);
            timer.Tick += delegate { Answer(); };
            timer.Start();
        }

        private void Answer()
        {
            // ToArray runs the filter, and with it answered.Add, for every matching form before
            // any of them is touched.
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.AcceptButton != null && answered.Add(f)).ToArray())
            {
                IButtonControl button = dialog.AcceptButton;
                // A plain ComboBox of exactly that type with DropDown style marks a file dialog; a
                // form without one is treated as a message box.
                ComboBox nameBox = dialog.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                if (nameBox == null)
                    Messages.Add((string)dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog));
                else if (files.Count == 0)
                    button = dialog.CancelButton;
                else
                    nameBox.Text = files.Dequeue();
                // Pressed once this tick has returned, so that a box the press opens gets its own answer.
                dialog.BeginInvoke((MethodInvoker)button.PerformClick);
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    internal static T Find<T>(Form form, string name) where T : System.Windows.Forms.Control
    {
        // Searches all nested controls; if no control has the name, indexing [0] throws.
        return (T)form.Controls.Find(name, true)[0];
    }

    /// <summary>
    /// Appends a worksheet to the document and registers it under the given name. A null row is
    /// skipped but still uses up its row number, so { null, headers } puts the headers on row 2. A
    /// null cell is skipped too. Strings go into the shared string table. Other values are written
    /// with the invariant culture, so 12.5 is stored as "12.5".
    /// </summary>
    private static void WriteSheet(SpreadsheetDocument doc, string name, params object[][] rows)
    {
        WorkbookPart book = doc.WorkbookPart;
        WorksheetPart part = book.AddNewPart<WorksheetPart>();
        SheetData data = new SheetData();
        part.Worksheet = new Worksheet(data);
        SharedStringTable strings = book.SharedStringTablePart.SharedStringTable;
        for (int r = 0; r < rows.Length; r++)
        {
            if (rows[r] == null) continue;
            Row row = data.AppendChild(new Row { RowIndex = (uint)r + 1 });
            for (int c = 0; c < rows[r].Length; c++)
            {
                if (rows[r][c] == null) continue;
                // The column letters come from OpenXmlHelper.toName for the zero-based column
                // index, followed by the one-based row number.
                Cell cell = row.AppendChild(new Cell { CellReference = OpenXmlHelper.toName(c) + (r + 1) });
                if (rows[r][c] is string text)
                {
                    strings.AppendChild(new SharedStringItem(new Text(text)));
                    cell.DataType = CellValues.SharedString;
                    // After the append, the new item is the last one in the table, so its index is
                    // Count - 1. Equal strings each get their own entry.
                    cell.CellValue = new CellValue((strings.ChildElements.Count - 1).ToString());
                }
                else
                    cell.CellValue = new CellValue(Convert.ToString(rows[r][c], System.Globalization.CultureInfo.InvariantCulture));
            }
        }
        // Sheets is created by the first call. SheetId is worked out before the append, so the
        // first sheet gets 1 and the second gets 2.
        Sheets sheets = book.Workbook.GetFirstChild<Sheets>() ?? book.Workbook.AppendChild(new Sheets());
        sheets.AppendChild(new Sheet { Id = book.GetIdOfPart(part), SheetId = (uint)sheets.ChildElements.Count + 1, Name = name });
    }

    private static string[][] ReadSheet(string file)
    {
        using (SpreadsheetDocument doc = SpreadsheetDocument.Open(file, false))
        {
            // Every cell of the first worksheet must carry style index 1; a cell with no style
            // index makes .Value throw.
            Assert.All(doc.WorkbookPart.WorksheetParts.First().Worksheet.Descendants<Cell>(), c => Assert.Equal(1u, c.StyleIndex.Value));
            // Each row becomes its row number followed by "reference=text" entries; for example,
            // row 2 with 年龄 in A gives { "2", "A2=年龄" }.
            return OpenXmlHelper.GetFirstSheetData(doc, null).Elements<Row>()
                .Select(r => new[] { r.RowIndex.ToString() }.Concat(r.Elements<Cell>().Select(c => c.CellReference + "=" + c.InnerText)).ToArray()).ToArray();
        }
    }

    /// <summary>
    /// Holds two people, with every column as text; the jobs below use it as their export source.
    /// </summary>
    internal static DataTable People()
    {
        DataTable table = new DataTable();
        table.Columns.Add("NAME");
        table.Columns.Add("SEX");
        table.Columns.Add("AGE");
        table.Rows.Add("张三", "男", "30");
        table.Rows.Add("李四", "女", "41");
        return table;
    }

    public static void Import(string dir)
    {
        // Points DataDirectory at the scratch folder, so a connection string that uses
        // |DataDirectory| opens a database there.
        AppDomain.CurrentDomain.SetData("DataDirectory", dir + "/");
        SqlHelper.ExecuteNonQuery(File.ReadAllText(Path.Combine(Application.StartupPath, "Config", "schema.sql")));
        SqlHelper.ExecuteNonQuery("alter table WORK_DATA add HOLE_ID TEXT");
        string config = Path.Combine(Application.StartupPath, "Config", "ExcelDataConfig.xml");
        string good = File.ReadAllText(config);
        string xlsx = Path.Combine(dir, "in.xlsx");
        using (SpreadsheetDocument doc = SpreadsheetDocument.Create(xlsx, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
        {
            doc.AddWorkbookPart().Workbook = new Workbook();
            doc.WorkbookPart.AddNewPart<SharedStringTablePart>().SharedStringTable = new SharedStringTable();
            // The first sheet must not be imported. The second has row 1 empty, headers on row 2
            // and data on rows 3 to 5. Dates are Excel serial numbers, for example 32874 and
            // 45292.5, which are expected back as 1990-01-01 and 2024-01-01 12:00:00.
            WriteSheet(doc, "说明", new object[] { "不导入" });
            WriteSheet(doc, "数据", null, new object[] { "名称", "性别", "出生日期", "检查时间", "数量" },
                new object[] { "张三", "男", 32874, 45292, 12.5 },
                new object[] { "李四", "未知", 33239, null, null },
                new object[] { "王'五", "未'知", 33604, 45292.5, null });
        }

        // One file name, for the open dialog that SelectFileBtn brings up.
        using (User user = new User(xlsx))
        {
            // The assertions show where the arguments end up: W-1 in WELL_ID, WK-7 in WORK_ID, and
            // H-1 in the #holeid field added below. The call returns with the form still open.
            ExcelOperation.ExcelToDB("WORK_DATA", "W-1", "H-1", "WK-7", "M-1");
            ExcelInputForm form = Application.OpenForms.OfType<ExcelInputForm>().Single();
            Find<Button>(form, "SelectFileBtn").PerformClick();
            ComboBox sheets = Find<ComboBox>(form, "sheetsCbx");
            Assert.Equal(new object[] { "说明", "数据" }, sheets.Items.Cast<object>());
            sheets.SelectedIndex = 1;
            // The end row defaults to 5, the last row of the chosen sheet.
            Assert.Equal(5, Find<DevComponents.Editors.IntegerInput>(form, "endRow").Value);
            // For this run only, the table also has a field for the hole ID.
            File.WriteAllText(config, good.Replace("<Field name=\"WELL_ID\"", "<Field name=\"HOLE_ID\" dataType=\"STRING\" value=\"#holeid\" /><Field name=\"WELL_ID\""));
            try
            {
                Find<Button>(form, "runBtn").PerformClick();
            }
            finally
            {
                // The shipped file is restored even when the run throws, because ReadCodeDataXml
                // and later runs read the same file.
                File.WriteAllText(config, good);
            }
            // A successful import closes the form and shows no message box.
            Assert.True(form.IsDisposed);
            Assert.Empty(user.Messages);
        }

        DataTable rows = SqlHelper.ExecuteDataTable("select ID, WORK_ID, WELL_ID, NAME, SEX, BIRTH_DATE, CHECK_TIME, AMOUNT, BSFLAG from WORK_DATA order by rowid");
        Assert.Equal(3, rows.Rows.Count);
        // Skip(1) leaves out ID, which is checked on its own below. 男 maps to "1", while 未知 and
        // 未'知 both give "". An empty check time is stored as "" and an empty amount as DBNull. The
        // apostrophes must survive as written.
        Assert.Equal(new object[] { "WK-7", "W-1", "张三", "1", "1990-01-01", "2024-01-01 00:00:00", 12.5m, "0" }, rows.Rows[0].ItemArray.Skip(1));
        Assert.Equal(new object[] { "WK-7", "W-1", "李四", "", "1991-01-01", "", DBNull.Value, "0" }, rows.Rows[1].ItemArray.Skip(1));
        Assert.Equal(new object[] { "WK-7", "W-1", "王'五", "", "1992-01-01", "2024-01-01 12:00:00", DBNull.Value, "0" }, rows.Rows[2].ItemArray.Skip(1));
        // Each ID is 32 lowercase hex digits, and the first two must differ.
        Assert.All(rows.Rows.Cast<DataRow>(), r => Assert.Matches("^[0-9a-f]{32}$", (string)r["ID"]));
        Assert.Equal(new object[] { "H-1", "H-1", "H-1" }, SqlHelper.ExecuteDataTable("select HOLE_ID from WORK_DATA order by rowid").Rows.Cast<DataRow>().Select(r => r[0]));
        Assert.NotEqual(rows.Rows[0]["ID"], rows.Rows[1]["ID"]);
    }

    public static void ReadCodeDataXml(string dir)
    {
        Hashtable tables = ExcelOperation.readCodeDataXML();
        // The result maps table names to hashtables, which map field names to FieldInfoClass
        // entries read from the shipped config.
        FieldInfoClass sex = (FieldInfoClass)((Hashtable)tables["WORK_DATA"])["SEX"];
        Assert.Equal(new[] { "SEX", "STRING", "2", "sys_enum_all", "ENUM_NODE_NAME", "SEX", "" },
            new[] { sex.Name, sex.DataType, sex.ExcelColNum, sex.CodeTable, sex.CodeName, sex.CodeType, sex.Value });
        Assert.Equal("#guid", ((FieldInfoClass)((Hashtable)tables["WORK_DATA"])["ID"]).Value);

        string config = Path.Combine(Application.StartupPath, "Config", "ExcelDataConfig.xml");
        string good = File.ReadAllText(config);
        try
        {
            // An unclosed element makes the file unreadable. The reader must then return null and
            // show exactly one message box.
            File.WriteAllText(config, "<ExcelDataConfig><TableInfo name=\"A\">");
            using (User user = new User())
            {
                Assert.Null(ExcelOperation.readCodeDataXML());
                Assert.StartsWith("配置文件ExcelDataConfig.xml被损坏或格式错误！", Assert.Single(user.Messages));
            }
        }
        finally
        {
            File.WriteAllText(config, good);
        }
    }

    public static void DataTableToExcel(string dir)
    {
        string file = Path.Combine(dir, "out.xls");
        // Two file names, one for each of the two save dialogs.
        using (ExcelJobs.User user = new ExcelJobs.User(file, file))
        {
            ExcelOperation.DataTableToExcel(ExcelJobs.People(), "人员");
            // The output is tab-separated text with \n line ends, read back in the default
            // encoding.
            Assert.Equal("NAME\tSEX\tAGE\n张三\t男\t30\n李四\t女\t41\n", File.ReadAllText(file, System.Text.Encoding.Default));
            // With a field list, only AGE is written, under the header 年龄.
            ExcelOperation.DataTableToExcel(ExcelJobs.People(), "人员", new ArrayList { new FieldDic("年龄", "AGE") });
            Assert.Equal("年龄\n30\n41\n", File.ReadAllText(file, System.Text.Encoding.Default));
        }
    }

    public static void ExcelOut(string dir)
    {
        string xlsx = Path.Combine(dir, "out.xlsx");
        // The file already exists with other content, so the export has to replace it with a real
        // workbook.
        File.WriteAllText(xlsx, "old");
        using (User user = new User(xlsx, xlsx))
        {
            ExcelOperation.ExcelOut(People(), "人员", new ArrayList { new FieldDic("年龄", "AGE"), new FieldDic("姓名", "NAME") });
            // The headers are on row 2 and the data starts on row 3. Columns follow the order of
            // the field list, so 年龄 comes before 姓名.
            Assert.Equal(new[] { new[] { "2", "A2=年龄", "B2=姓名" }, new[] { "3", "A3=30", "B3=张三" }, new[] { "4", "A4=41", "B4=李四" } }, ReadSheet(xlsx));
            ExcelOperation.ExcelOut(People(), "人员");
            // Without a field list, the column names themselves become the headers.
            Assert.Equal(new[] { "2", "A2=NAME", "B2=SEX", "C2=AGE" }, ReadSheet(xlsx)[0]);
            Assert.Equal("数据导出完成。", user.Messages.Last());
        }
    }

    public static void ExcelOutForm(string dir)
    {
        using (Form host = new Form())
        using (SuperGridControl grid = new SuperGridControl())
        {
            host.Controls.Add(grid);
            host.Show();
            DataTable table = People();
            // The hidden ID column must not be offered. AGE has no header text, so it is listed by
            // its column name.
            table.Columns.Add("ID");
            grid.PrimaryGrid.DataSource = table;
            grid.PrimaryGrid.Columns["NAME"].HeaderText = "姓名";
            grid.PrimaryGrid.Columns["SEX"].HeaderText = "性别";
            grid.PrimaryGrid.Columns["ID"].Visible = false;
            string xlsx = Path.Combine(dir, "grid.xlsx");
            // One file name, for the save dialog opened by OkBtn.
            using (User user = new User(xlsx))
            using (QuaviNex.ExcelOutForm form = new QuaviNex.ExcelOutForm { Sgc = grid, TitleName = "人员" })
            {
                form.Show();
                CheckedListBox list = Find<CheckedListBox>(form, "FieldCheckList");
                Assert.Equal(new[] { "姓名", "性别", "AGE" }, list.CheckedItems.Cast<object>().Select(i => i.ToString()));
                Find<Button>(form, "NoSelectAllBtn").PerformClick();
                Find<Button>(form, "OkBtn").PerformClick();
                // With nothing checked, OkBtn only shows this box and the form stays open.
                Assert.Equal("请选择需要导出的数据项。", Assert.Single(user.Messages));
                Find<Button>(form, "SelectAllBtn").PerformClick();
                list.SetItemChecked(1, false);
                // After 性别 is unchecked, 姓名 and AGE are checked; fxBtn then inverts the checks, so
                // only 性别 is exported.
                Find<Button>(form, "fxBtn").PerformClick();
                Find<Button>(form, "OkBtn").PerformClick();
                Assert.True(form.IsDisposed);
            }
            Assert.Equal(new[] { new[] { "2", "A2=性别" }, new[] { "3", "A3=男" }, new[] { "4", "A4=女" } }, ReadSheet(xlsx));
        }
    }
}
