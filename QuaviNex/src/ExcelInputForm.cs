/*
 * Imports rows from one worksheet of a spreadsheet file into a database table, following a field
 * map. Picking a file lists its sheet names, and picking a sheet sets the end row to that sheet's
 * last row number. The import button looks up the field map for TableName, builds the column list
 * in getSql, and passes both to readExcelDataWriteToDB. That method walks the rows from startRow
 * to endRow. For each mapped field, in sorted key order, it takes a cell value or a fixed or token
 * value, may translate it through GetCodeData, then runs one insert per row. The well, hole, work
 * and main ID properties supply the token values and must be set before the import runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using ZENRARENSystemDataDG.ZENRARENSqlHelper;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace QuaviNex
{
    public partial class ExcelInputForm : Form
    {
        #region 数据层私有变量

        /// <summary>
        /// 井号
        /// </summary>
        private string wellID;
        /// <summary>
        /// Supplies the value written for any field whose map value is the token #wellid. Left
        /// unset it is null, which a STRING field sends as an empty parameter.
        /// </summary>
        public string WellID
        {
            set
            {
                this.wellID = value;
            }
            get
            {
                return this.wellID;
            }
        }
        /// <summary>
        /// 井身号
        /// </summary>
        private string holeID;
        /// <summary>
        /// Supplies the value written for fields mapped to the #holeid token.
        /// </summary>
        public string HoleID
        {
            set
            {
                this.holeID = value;
            }
            get
            {
                return this.holeID;
            }
        }
        /// <summary>
        /// 作业次数
        /// </summary>
        private string workID;
        /// <summary>
        /// Supplies the value written for fields mapped to the #workid token.
        /// </summary>
        public string WorkID
        {
            set
            {
                this.workID = value;
            }
            get
            {
                return this.workID;
            }
        }
        /// <summary>
        /// 工序编码
        /// </summary>
        private string mainID;

        /// <summary>
        /// Supplies the value written for fields mapped to the #mainid token.
        /// </summary>
        public string MainID
        {
            set
            {
                this.mainID = value;
            }
            get
            {
                return this.mainID;
            }
        }
        /// <summary>
        /// 表名
        /// </summary>
        private string tableName = "";
        /// <summary>
        /// Names the target table of the insert, and in upper case it is the key that selects the
        /// field map. runBtn_Click does nothing while it is blank.
        /// </summary>
        public string TableName
        {
            set
            {
                this.tableName = value;
            }
            get
            {
                return this.tableName;
            }
        }
        #endregion 

        public ExcelInputForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Plain holder for a row and column pair, both starting at 0.
        /// </summary>
        public class ExcelRange
        {
            public ExcelRange()
            {
                row = 0;
                column = 0;
            }
            private int _row;
            public int row
            {
                get { return _row; }
                set { _row = value; }
            }
            private int _column;
            public int column
            {
                get { return _column; }
                set { _column = value; }
            }
        }
        /// <summary>
        /// 关闭Excel文件
        /// </summary>
        public void CloseExcelApplication()
        {
        }
        /// <summary>
        /// 选择导入文件
        /// </summary>
        private void SelectFileBtn_Click(object sender, EventArgs e)
        {
            // Only an OK result reloads the sheet list. Cancelling keeps the current file and
            // selection.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The old sheet names are cleared first, so a failed open leaves the list
                    // empty instead of showing the previous workbook's sheets.
                    this.sheetsCbx.Items.Clear();
                    this.FileNameTxt.Text = openFileDialog1.FileName;
                    // The file is opened read-only here only to list its sheets. The selection
                    // handlers reopen it by path each time they need rows.
                    using (SpreadsheetDocument spreadSheet = SpreadsheetDocument.Open(FileNameTxt.Text, false))
                    {
                        Worksheet worksheet = OpenXmlHelper.GetWorksheet(spreadSheet);
                        List<Row> rows = worksheet.Descendants<Row>().ToList();
                        SharedStringTablePart shareStringPart = OpenXmlHelper.GetSharedStringTable(spreadSheet);
                        IEnumerable<Sheet> sheets = spreadSheet.WorkbookPart.Workbook.Descendants<Sheet>();
                        // Each Sheet element adds the value of its first attribute whose local
                        // name is name, matched case-insensitively. The names appear in document
                        // order.
                        foreach (OpenXmlElement element in sheets)
                        {
                            foreach (OpenXmlAttribute attr in element.GetAttributes())
                            {
                                if (attr.LocalName.ToLower() == "name")
                                {
                                    this.sheetsCbx.Items.Add(attr.Value);
                                    break;
                                }
                            }
                        }
                    }
                    // Setting index 0 raises the selection events, which open the chosen sheet and
                    // set endRow. With no sheet names listed this assignment throws, so the error
                    // box appears and import stays disabled.
                    this.sheetsCbx.SelectedIndex = 0;//默认选择第一个sheet
                    runBtn.Enabled = true; 
                }
                catch (Exception)
                {
                    MessageBox.Show("文件打开失败，文件破坏或被占用。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Resets the process working directory to the application folder, which the file
                // dialog may have changed.
                System.IO.Directory.SetCurrentDirectory(Application.StartupPath);
            }
        }
        /// <summary>
        /// 选择要导入的表格
        /// </summary>
        private void sheetsCbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                
                // Reopens the file by its path on every selection change. sheetsCbx.Text, the
                // chosen sheet name, picks the worksheet.
                using (SpreadsheetDocument spreadSheet = SpreadsheetDocument.Open(FileNameTxt.Text, false))
                {
                    Worksheet worksheet = OpenXmlHelper.GetWorksheet(spreadSheet, sheetsCbx.Text);
                    List<Row> rows = worksheet.Descendants<Row>().ToList();
                    // Takes the row number of the last row element, not a count. A sheet whose
                    // final row element is row 120 yields 120 even when earlier rows are absent,
                    // and a sheet with no rows yields 0.
                    int rowCount = rows.Count == 0 ? 0 : (int)rows.Last().RowIndex.Value;
                    this.endRow.Value = rowCount;
                    // The same number becomes both the default end row and its upper limit, so the
                    // end row cannot be set past the sheet's last row.
                    this.endRow.MaxValue = rowCount;
                   
                }
               

            }
            catch (Exception)
            {
                MessageBox.Show("文件打开失败，文件破坏或被占用。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 关闭窗体后Excel进程也会退出
        /// </summary>
        private void ExcelInputForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseExcelApplication();
        }

        /// <summary>
        /// Repeats the endRow refresh of the index-changed handler, this time on the value-changed
        /// event.
        /// </summary>
        private void sheetsCbx_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {

                using (SpreadsheetDocument spreadSheet = SpreadsheetDocument.Open(FileNameTxt.Text, false))
                {
                    Worksheet worksheet = OpenXmlHelper.GetWorksheet(spreadSheet, sheetsCbx.Text);
                    List<Row> rows = worksheet.Descendants<Row>().ToList();
                    int rowCount = rows.Count == 0 ? 0 : (int)rows.Last().RowIndex.Value;
                    this.endRow.Value = rowCount;
                    this.endRow.MaxValue = rowCount;

                }


            }
            catch (Exception)
            {
                MessageBox.Show("文件打开失败，文件破坏或被占用。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void runBtn_Click(object sender, EventArgs e)
        {
            // Import needs a chosen file, a chosen sheet and a table name. If any of them is blank
            // the click does nothing.
            if (this.FileNameTxt.Text.Trim() != "" && this.sheetsCbx.Text.Trim() != "" && this.tableName.Trim() != "")
            {
                // The button is disabled while the import runs. Any exception from the lookup or
                // the import is caught below, and the button is then re-enabled.
                runBtn.Enabled = false;

                try
                {
                    Hashtable structTable = ExcelOperation.readCodeDataXML();
                    // Looks up the field map by the upper-cased table name. A missing entry gives
                    // null, which getSql turns into an empty string and readExcelDataWriteToDB
                    // skips.
                    Hashtable fieldTable = (Hashtable)structTable[this.tableName.ToUpper()];
                    this.readExcelDataWriteToDB(fieldTable, this.getSql(fieldTable));
                }
                catch (Exception)
                {

                }
                runBtn.Enabled = true;
            }
        }
        /// <summary>
        /// 根据HashTable生成insert语句
        /// </summary>
        private string getSql(Hashtable fieldTable)
        {
            string fieldNames = "";
            // A null or empty map leaves fieldNames empty, so the method returns an empty string,
            // not null.
            if (fieldTable != null && fieldTable.Count > 0)
            {
                // The keys are sorted so that the column order here matches the value order
                // readExcelDataWriteToDB builds, because that method sorts the same keys the same
                // way. Each field's Name is wrapped in square brackets.
                ArrayList keys = new ArrayList(fieldTable.Keys);
                keys.Sort();
                foreach(string key in keys)
                {
                    FieldInfoClass fi = (FieldInfoClass)fieldTable[key];
                    if (fieldNames == "")
                    {
                        fieldNames =string.Format("[{0}]",fi.Name);
                    }
                    else
                    {
                        fieldNames = fieldNames + "," + string.Format("[{0}]",fi.Name);
                    }
                }
               
            }
            if (fieldNames != "")
            {
                // Five audit columns follow the mapped ones, and each row later gets five matching
                // trailing values. For two fields sorted as ID then NAME on table T this gives "
                // Insert into T([ID],[NAME],CREATER_ID,MODIFYER_ID,DATE_CREATE,MODIFI_DATE,BSFLAG)
                // ".
                fieldNames=" Insert into " + this.tableName + "(" + fieldNames+",CREATER_ID,MODIFYER_ID,DATE_CREATE,MODIFI_DATE,BSFLAG) ";
            }
            return fieldNames;
        }

        //此方法返回字母表示的列号，excelColNumToName(0) = "A" excelColNumToName(1) = "B"  
        private string toName(int index)
        {
            // Converts a zero-based column index to letters by repeated division by 26. Every step
            // after the first subtracts one, because the letters have no zero digit. A negative
            // index gives an empty string.
            if (index < 0)
                return "";

            ArrayList chars = new ArrayList();
            do
            {
                // Trace for index 27: the first pass adds B (27 % 26 = 1) and leaves 1; the second
                // pass decrements it to 0 and prepends A, giving AB. Index 26 gives AA the same
                // way, and 701 gives ZZ.
                if (chars.Count > 0) index--;
                chars.Insert(0, ((char)(index % 26 + 'A')).ToString());
                index = (index - index % 26) / 26;
            } while (index > 0);

            return String.Join(string.Empty, (string[])chars.ToArray(typeof(string)));
        } 
        /// <summary>
        /// 读取Excel数据写到数据库中
        /// </summary>
        private void readExcelDataWriteToDB(Hashtable fieldTable,string sqlStr)
        {
            // valueStr collects the SQL text of one row's values. Every ? written into it is
            // paired with one entry added to the values list, so the placeholder count always
            // equals the parameter count.
            string valueStr = "";
            // The log and progress bar are reset on every call, even when the field map is null
            // and nothing is imported.
            this.logRichTxt.Text = "";
            this.progressBarX1.Value = 0;
            this.progressBarX1.Text = "准备";
            if (fieldTable != null && sqlStr != null)
            {
                try
                {
                    // The workbook is reopened read-only and the sheet named in the combo box is
                    // read. Its rows are loaded into memory once and reused for every cell lookup.
                    using (SpreadsheetDocument spreadSheet = SpreadsheetDocument.Open(FileNameTxt.Text, false))
                    {
                        Worksheet worksheet = OpenXmlHelper.GetWorksheet(spreadSheet, sheetsCbx.Text);
                        List<Row> rows = worksheet.Descendants<Row>().ToList();
                        SharedStringTablePart shareStringPart = OpenXmlHelper.GetSharedStringTable(spreadSheet);
                        try
                        {
                            // Sorted the same way as in getSql, so each value lands under its own
                            // column.
                            ArrayList keys = new ArrayList(fieldTable.Keys);
                            keys.Sort();
                            //进度设置
                            this.progressBarX1.Minimum = 0;
                            // The bar counts rows: start 3 and end 12 give a maximum of 10.
                            this.progressBarX1.Maximum = endRow.Value - startRow.Value + 1;
                            this.progressBarX1.Text = "开始导入数据，请稍候...";
                            // Both ends are inclusive. If endRow is below startRow the loop body
                            // never runs, and the form still reports completion and closes.
                            for (int j = startRow.Value; j <= endRow.Value; j++)//行循环
                            {
                                valueStr = "";
                                List<string> values = new List<string>();

                                foreach (string key in keys)//列循环,按字段顺序循环
                                {
                                    FieldInfoClass fi = (FieldInfoClass)fieldTable[key];
                                    string value = "";
                                    // A field with no fixed Value is read from the sheet.
                                    // Otherwise its Value is either a token or a literal.
                                    if (string.IsNullOrEmpty(fi.Value))
                                    {
                                        // ExcelColNum is one-based, so column 3 on row 5 becomes
                                        // the reference C5 through toName(2). A non-numeric
                                        // ExcelColNum throws outside the per-row try, which ends
                                        // the loop.
                                        int columnIndex = int.Parse(fi.ExcelColNum);
                                        IList<Cell> cells = OpenXmlHelper.GetCells(rows, j);
                                        string cellText = OpenXmlHelper.GetCellValue(cells, toName(columnIndex - 1) + j.ToString(), shareStringPart);
                                        value = string.IsNullOrEmpty(cellText) ? "" : cellText;
                                    }
                                    else
                                    {
                                        #region 不为空时
                                        // Tokens are matched case-insensitively. #guid gives a new
                                        // 32-digit hex GUID without hyphens for each row and
                                        // field, the ID tokens copy the form's properties, and any
                                        // other text is used as a literal.
                                        switch (fi.Value.ToLower())
                                        {
                                            case "#guid":
                                                value = Guid.NewGuid().ToString("N");
                                                break;
                                            case "#wellid":
                                                value = this.wellID;
                                                break;
                                            case "#holeid":
                                                value = this.holeID;
                                                break;
                                            case "#workid":
                                                value = this.workID;
                                                break;
                                            case "#mainid":
                                                value = this.mainID;
                                                break;
                                            default:
                                                value = fi.Value;
                                                break;
                                        }
                                        #endregion
                                    }
                                    // A field with a CodeName is translated to a code through
                                    // GetCodeData. An empty value skips the lookup, and a value
                                    // with no match becomes an empty string.
                                    if (!string.IsNullOrEmpty(fi.CodeName)&&!string.IsNullOrEmpty(value))
                                    {
                                        value = this.GetCodeData(fi.CodeType,value, fi.CodeTable, fi.CodeName, fi.CodeCName);
                                    }
                                    // DataType decides how the value enters the statement. STRING
                                    // always goes in as a ? parameter, DATE and DATETIME as quoted
                                    // literals when the value converts, and NUMBER inline. Any
                                    // other type adds nothing for the field.
                                    switch(fi.DataType.ToUpper())
                                    {
                                        case "STRING":
                                            if (valueStr == "")
                                            {
                                                valueStr = "?";
                                            }
                                            else
                                            {
                                                valueStr = valueStr + ",?";
                                            }
                                            // A null value, such as an unset ID property, is sent
                                            // as an empty string.
                                            values.Add(value ?? "");
                                            break;
                                        case "DATE":
                                            if (!string.IsNullOrEmpty(value))
                                            {
                                                try
                                                {
                                                    // The text is read as a serial day number, so a
                                                    // value ending in .5 falls at 12:00:00. Only the
                                                    // yyyy-MM-dd part is written, as a quoted literal.
                                                    DateTime dt = this.ConvertExcelDateTimeIntoCLRDateTime(value);
                                                    if (valueStr == "")
                                                    {
                                                        valueStr = "'" + dt.ToString("yyyy-MM-dd") + "'";
                                                    }
                                                    else
                                                    {
                                                        valueStr = valueStr + ",'" + dt.ToString("yyyy-MM-dd") + "'";
                                                    }
                                                }
                                                catch
                                                {
                                                    // Text that is not a number, or lies out of the
                                                    // serial range, falls back to a ? parameter that
                                                    // carries the raw text.
                                                    if (valueStr == "")
                                                    {
                                                        valueStr = "?";
                                                    }
                                                    else
                                                    {
                                                        valueStr = valueStr + ",?";
                                                    }
                                                    values.Add(value);
                                                }

                                            }
                                            else
                                            {
                                                // An empty date is written as an empty quoted
                                                // string, not NULL.
                                                if (valueStr == "")
                                                {
                                                    valueStr = "''";
                                                }
                                                else
                                                {
                                                    valueStr = valueStr + ",''";
                                                }
                                            }
                                            break;
                                        case "DATETIME":
                                            if (!string.IsNullOrEmpty(value))
                                            {
                                                try
                                                {
                                                    // Works the same as DATE but keeps the time,
                                                    // formatted with a 24-hour HH:mm:ss.
                                                    DateTime dt = this.ConvertExcelDateTimeIntoCLRDateTime(value);
                                                    if (valueStr == "")
                                                    {
                                                        valueStr = "'" + dt.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                                                    }
                                                    else
                                                    {
                                                        valueStr = valueStr + ",'" + dt.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                                                    }
                                                }
                                                catch
                                                {
                                                    if (valueStr == "")
                                                    {
                                                        valueStr = "?";
                                                    }
                                                    else
                                                    {
                                                        valueStr = valueStr + ",?";
                                                    }
                                                    values.Add(value);
                                                }

                                            }
                                            else
                                            {
                                                if (valueStr == "")
                                                {
                                                    valueStr = "''";
                                                }
                                                else
                                                {
                                                    valueStr = valueStr + ",''";
                                                }
                                            }
                                            break;
                                        case "NUMBER":
                                            if (!string.IsNullOrEmpty(value))
                                            {
                                                // Numbers are parsed again and written unquoted, so
                                                // "12.50" becomes 12.5. Text that does not parse
                                                // throws here, outside the per-row try, which ends
                                                // the loop.
                                                value = double.Parse(value).ToString();
                                            }
                                            else
                                            {
                                                // An empty number is written as SQL null.
                                                value = "null";
                                            }
                                            if (valueStr == "")
                                            {
                                                valueStr = value;
                                            }
                                            else
                                            {
                                                valueStr = valueStr + "," + value;
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                    
                                }
                                string runSqlStr = "";
                                try
                                {
                                    // When the row has any value, five audit values are added to
                                    // match the audit columns from getSql: empty strings for the
                                    // two ID columns, the current time twice, and the flag 0.
                                    if (!string.IsNullOrEmpty(valueStr))
                                    {
                                        valueStr = valueStr + ",'','','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','0'";
                                    }
                                    // With ID as STRING and QTY as NUMBER 5, this yields
                                    // Values(?,5,'','','now','now','0') with one parameter.
                                    runSqlStr = sqlStr + " Values(" + valueStr + ")";
                                    // Each statement and its parameters go into the log before
                                    // they run, so a failed row's error line follows its SQL.
                                    this.logRichTxt.Text = this.logRichTxt.Text + "\r【信息】插入数据的Sql语句：" + runSqlStr + "，参数：" + string.Join(",", values);
                                    // Each row is its own statement. A failure is logged below and
                                    // the next row is still tried.
                                    SqlHelper.ExecuteNonQuery(runSqlStr, values.ToArray());
                                }
                                catch (Exception ex)
                                {
                                    this.logRichTxt.Text = this.logRichTxt.Text + "\r【错误】数据导入失败，错误原因：" + ex.Message;
                                }
                                // Progress is the number of rows done. With start 3, end 12 and j
                                // = 7 the bar stands at 5 of 10 and shows 50%, using integer
                                // division that rounds down.
                                this.progressBarX1.Value = j - startRow.Value + 1;
                                this.progressBarX1.Text = "数据导入进度：" + ((j - this.startRow.Value + 1) * 100 / (this.endRow.Value - this.startRow.Value + 1)).ToString() + "%";

                            }
                            this.logRichTxt.Text = this.logRichTxt.Text + "\r【信息】数据导入完成。";
                            this.progressBarX1.Text = "数据导入完成。";
                            // The form closes itself after the last row, even when some rows
                            // failed.
                            this.Close();
                        }
                        catch (Exception ex)
                        {
                            // Errors outside a single insert, such as a bad column number or
                            // unparsable number text, stop the remaining rows and leave the form
                            // open with its log.
                            this.logRichTxt.Text = this.logRichTxt.Text + "\r【错误】数据导入失败，错误原因：" + ex.Message;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures to open the file or read the sheet.
                    this.logRichTxt.Text = this.logRichTxt.Text + "\r【错误】数据导入失败，错误原因：" + ex.Message;
                }
            }
        }
        /// <summary>
        /// 获取前台代码的值
        /// </summary>
        private string GetCodeData(string bigClass,string value, string codeTable,string codeName,string codeCName)
        {
            // Finds the sys_enum_all rows of class bigClass whose codeName column equals value,
            // and returns the NODE_ID of the first by NODE_ID order, or an empty string when
            // nothing matches. The class and the column name are formatted into the SQL text,
            // while value is passed as a ? parameter.
            string codeValue = "";
            string sql = "select NODE_ID,ENUM_NODE_NAME from sys_enum_all where big_class='{0}' and {1}=? order by NODE_ID";
            System.Data.DataTable table = SqlHelper.ExecuteDataTable(string.Format(sql, bigClass, codeName), value);
            if (table.Rows.Count > 0)
            {
                codeValue = table.Rows[0]["NODE_ID"].ToString();
            }
            return codeValue;
        }
        /// <summary>
        /// 转化时间格式
        /// </summary>
        private DateTime ConvertExcelDateTimeIntoCLRDateTime(object value)
        {
            // A DateTime goes through its string form and back. Anything else is read as a serial
            // day number in the invariant culture, so 1.25 means one and a quarter days past the
            // serial origin.
            if(value is DateTime)
            {
                return DateTime.Parse(value.ToString());
            }
            else
            {
                // Formatting with "s" and parsing back drops fractions of a second. Non-numeric
                // text throws a FormatException, which the DATE and DATETIME branches catch.
                string dt = DateTime.FromOADate(Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture)).ToString("s");
                return DateTime.Parse(dt);
            }
        }
    }
}
