/*
 * Moves tabular data between the application and Excel. An import form is opened with its context
 * identifiers. The import configuration XML is parsed into nested hashtables keyed by upper-cased
 * table and field names. A DataTable can be exported either into an .xlsx workbook copied from a
 * template and filled through OpenXmlHelper, or as tab-separated text saved under an .xls name.
 * Both exports take an optional ArrayList of FieldDic that picks and titles the columns; without
 * it, every DataTable column is written under its ColumnName.
 */
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

using System.Xml;
using System.Data;
namespace QuaviNex
{
    public class ExcelOperation
    {
        /// <summary>导入命令</summary>
        /// <param name="tableName">功能名称</param>
        /// <param name="wellID">井号</param>
        /// <param name="holeID">孔号</param>
        /// <param name="workID">项目编号</param>
        /// <param name="mainid">数据分解编号</param>
        public static void ExcelToDB(string tableName, string wellID, string holeID, string workID, string mainid)
        {
            ExcelInputForm form = new ExcelInputForm();
            // All five context values are set before Show, which is modeless, so ExcelToDB returns
            // at once while the form stays open.
            form.TableName = tableName; form.WellID = wellID; form.HoleID = holeID; form.WorkID = workID; form.MainID = mainid;
            form.Show();
        }
        /// <summary>
        /// 解析Excel导入设置文件
        /// </summary>
        /// <returns>HashTable,key存储表名称，value:HashTable(key:字段值,字段:FieldInfoClass)。</returns>
        public static Hashtable readCodeDataXML()
        {
            Hashtable structTable = null;
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, Load does not fetch external resources such as DTDs referenced
                // by the configuration file.
                xmldoc.XmlResolver = null;
                xmldoc.Load(Application.StartupPath + "\\Config\\ExcelDataConfig.xml");
                XmlElement root = xmldoc.DocumentElement;   //获得根节点 
                // GetElementsByTagName matches TableInfo elements at any depth under the root, not
                // only its direct children.
                XmlNodeList tableList = root.GetElementsByTagName("TableInfo"); //获取所有table节点列表
                structTable = new Hashtable(); //存储数据表所有配置信息，key保存数据表名称
                foreach (XmlNode tableNode in tableList)
                {
                    //获取数据表名称
                    string tableName = ((XmlElement)tableNode).GetAttribute("name");
                    //获取数据表描述
                    string cName = ((XmlElement)tableNode).GetAttribute("cname");
                    //获取所有字段信息
                    XmlNodeList fieldNodes = ((XmlElement)tableNode).GetElementsByTagName("Field");
                    // Each table's inner hashtable maps the upper-cased field name to its
                    // FieldInfoClass, so lookups must also use upper case.
                    Hashtable fieldTable = new Hashtable(); //存储所有字段信息
                    foreach (XmlNode node in fieldNodes)
                    {
                        string fName = ((XmlElement)node).GetAttribute("name");
                        string fCName = ((XmlElement)node).GetAttribute("cname");
                        string dataType = ((XmlElement)node).GetAttribute("dataType");
                        string excelColNum = ((XmlElement)node).GetAttribute("excelColNum");
                        string codeTable = ((XmlElement)node).GetAttribute("codeTable");
                        string codeName = ((XmlElement)node).GetAttribute("codeName");
                        string codeCName = ((XmlElement)node).GetAttribute("codeCName");
                        string codeType = ((XmlElement)node).GetAttribute("codeType");
                        string valueStr = ((XmlElement)node).GetAttribute("value");
                        FieldInfoClass fieldInfo = new FieldInfoClass(fName.ToUpper(), fCName, dataType, excelColNum, codeTable, codeName, codeCName, codeType, valueStr);
                        // Hashtable.Add throws on a duplicate key, so two Field elements whose
                        // names match ignoring case end parsing through the catch below.
                        fieldTable.Add(fName.ToUpper(),fieldInfo);
                    }
                    structTable.Add(tableName.ToUpper(), fieldTable);
                }
            }
            catch (Exception e)
            {
                // After this message the method still returns: null if loading failed, or a partly
                // filled table if a later node threw.
                MessageBox.Show("配置文件ExcelDataConfig.xml被损坏或格式错误！"+e.Message);
            }
            return structTable;
        }
       
        /// <summary>
        /// 导出Excel2010格式
        /// </summary>
        public static void ExcelOut(DataTable table,string  fileName,ArrayList al=null)
        {
            //打开文件对话框
            SaveFileDialog sfDialog = new System.Windows.Forms.SaveFileDialog();
            sfDialog.Filter = "Excel文件（*.xlsx）|*.xlsx";
            sfDialog.Title = "设置导出的文件名";
            sfDialog.FileName=fileName;
            // Cancelling the dialog returns without creating or touching any file.
            if (sfDialog.ShowDialog() != DialogResult.OK)
            {

                return;
            }

           
            try
            {
                //从template目录将空Excel文件拷贝至指定位置
                string appPath = System.Windows.Forms.Application.StartupPath;
                // Only the template copy is wrapped; errors while opening or writing the workbook
                // propagate unchanged.
                File.Copy(appPath + "/template/template.xlsx", sfDialog.FileName, true);
            }

            catch (Exception err)
            {
                // The copy overwrites an existing file at the chosen path. Its failure is rethrown
                // with this prefix, so the caller sees the reason and nothing is opened.
                throw new Exception("创建Excel文件出错" + err.Message);
            }

            // 根据名称打开该Excel文件
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(sfDialog.FileName, true))
            {
                SheetData theData = OpenXmlHelper.GetFirstSheetData(document, null);

                OpenXmlHelper.CellStyleIndex = 1;
                if (al == null)
                {
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        // The cell reference is the name from toName(i) plus the row number.
                        // Headers go on row 2, so row 1 of the template is left as it was.
                        OpenXmlHelper.SetCellValue(theData, OpenXmlHelper.toName(i) + '2', table.Columns[i].ColumnName);
                    }
                }
                else
                {
                    for (int i = 0; i < al.Count; i++)
                    {
                        // Each element of al must be a FieldDic; any other object makes the
                        // as-cast yield null and the Title access throw.
                        OpenXmlHelper.SetCellValue(theData, OpenXmlHelper.toName(i) + '2',(al[i] as FieldDic).Title);
                    }
                }
                // Data rows start at row 3, one row per DataRow, so the fifth DataRow lands on row
                // 7.
                int index = 3;
                foreach (DataRow item in table.Rows)
                {
                    if (al == null)
                    {
                        for (int i = 0; i < table.Columns.Count; i++)
                        {
                            OpenXmlHelper.SetCellValue(theData, OpenXmlHelper.toName(i) + index.ToString(), item[i].ToString().Trim());
                        }
                    }
                    else
                    {
                        for (int i = 0; i < al.Count; i++)
                        {
                            // The DataRow indexer throws ArgumentException when FieldName names no
                            // column in the table. A DBNull value becomes an empty string after
                            // ToString.
                            OpenXmlHelper.SetCellValue(theData, OpenXmlHelper.toName(i) + index.ToString(), item[(al[i] as FieldDic).FieldName].ToString().Trim());
                        }
                    }
                     index++;
                }
                
                MessageBox.Show("数据导出完成。");
            }
        }
        /// <summary>
        /// 导出Excel文件
        /// </summary>
        /// <param name="table"></param>
        /// <param name="fileName"></param>
        /// <param name="al"></param>
        public static void DataTableToExcel(DataTable table, string fileName, ArrayList al = null)
        {
            //选择导出文件类型
            SaveFileDialog sfDialog = new SaveFileDialog();
            // Despite the .xls filter, the output is plain tab-separated text written with
            // Encoding.Default. Excel opens it as a text table.
            sfDialog.Filter = "Excel文件（*.xls）|*.xls";
            sfDialog.Title = "设置导出的文件名";
            sfDialog.FileName = fileName;
            if (sfDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string exportLine = "";
            using FileStream objFileStream = new FileStream(sfDialog.FileName.ToString(), FileMode.Create);
            using StreamWriter objStreamWriter = new StreamWriter(new BufferedStream(objFileStream), System.Text.Encoding.Default);
            if (al == null)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    exportLine += (table.Columns[i].ColumnName + '\t');
                }
            }
            else
            {
                for (int i = 0; i < al.Count; i++)
                {
                    exportLine += ((al[i] as FieldDic).Title+ '\t');
                }
            }
            // This drops the trailing tab and ends the line with "\n", e.g. headers "A","B" give
            // "A\tB\t" then "A\tB\n". With no columns the string is empty and Substring(0, -1)
            // throws ArgumentOutOfRangeException.
            exportLine = exportLine.Substring(0, exportLine.Length - 1) + "\n";
            objStreamWriter.Write(exportLine);
            //内容
            foreach (DataRow item in table.Rows)
            {
                exportLine = "";
                if (al == null)
                {
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        // Values are trimmed, but tabs or newlines inside a value are written as
                        // they are and will split cells or rows.
                        exportLine += item[i].ToString().Trim() + '\t';
                    }
                }
                else
                {
                    for (int i = 0; i < al.Count; i++)
                    {
                        exportLine += item[(al[i] as FieldDic).FieldName].ToString().Trim() + '\t';
                    }
                }
                // Same trailing-tab removal as the header line, so each row has one fewer tab than
                // it has columns.
                exportLine = exportLine.Substring(0, exportLine.Length - 1) + "\n";
                objStreamWriter.Write(exportLine);
            }
            // The writer and stream are closed here before the message; when writing throws, the
            // using declarations close them as the exception leaves.
            objStreamWriter.Close();
            objFileStream.Close();
            MessageBox.Show("数据导出完成。");
        }

        /// <summary>
        /// Builds an untyped DataTable from what the grid shows: one string column per visible grid
        /// column, named by its header text, and one row per grid row.
        /// </summary>
        public static DataTable GetDgvToTable(DataGridViewX dgv)
        {
            DataTable dt = new DataTable();
            // 列强制转换
            for (int gridColumn = 0; gridColumn < dgv.Columns.Count; gridColumn++)
            {
                if (dgv.Columns[gridColumn].Visible)
                {
                    DataColumn dc = new DataColumn(dgv.Columns[gridColumn].HeaderText.ToString());
                    // Adding a column whose name already exists throws, so two visible columns
                    // with the same header text make this method fail.
                    dt.Columns.Add(dc);
                }
            }
            // 循环行
            for (int gridRow = 0; gridRow < dgv.Rows.Count; gridRow++)
            {
                DataRow dr = dt.NewRow();
                // colIndex counts only visible columns, keeping grid positions in step with table
                // positions: with grid columns 0 and 2 visible and 1 hidden, they fill table
                // columns 0 and 1.
                int colIndex = 0;
                for (int gridColumn = 0; gridColumn < dgv.Columns.Count; gridColumn++)
                {
                    try
                    {
                        if (dgv.Columns[gridColumn].Visible)
                        {
                            // Null cell values are skipped, leaving that table cell as DBNull.
                            if (dgv.Rows[gridRow].Cells[gridColumn].Value != null)
                            {
                                dr[colIndex] = Convert.ToString(dgv.Rows[gridRow].Cells[gridColumn].Value);
                            }
                            colIndex++;
                        }
                    }

                    catch { }
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
        
    }
}
