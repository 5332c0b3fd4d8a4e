/*
 * Holds the description of one report field as nine string properties, each set by the constructor
 * and writable afterwards. Nothing here checks, converts or links the values. DataType carries a
 * one-letter code whose meanings are listed on it, and the code properties name where a coded
 * value is looked up.
 */
namespace QuaviNex
{
    /// <summary>
    /// 妇幼报表字段信息类
    /// </summary>
    public class FieldInfoClass
    {
        #region 属性
        private string name;
        /// <summary>
        /// 字段名
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Display name paired with Name.
        /// </summary>
        private string cname;
        /// <summary>
        /// 字段中文名
        /// </summary>
        public string Cname
        {
            get { return cname; }
            set { cname = value; }
        }
        /// <summary>
        /// Stored as given; nothing here limits it to the listed codes, so an unknown code passes
        /// through unchanged.
        /// </summary>
        private string dataType;
        /// <summary>
        /// 字段数据类型：C字符(不定长)；D日期；M多行字符(不定长)；N数值；B单字符；U大写字母字符；P拼音字母和数字组合；1答案
        /// </summary>
        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
        /// <summary>
        /// Kept as text; nothing here turns it into a column index.
        /// </summary>
        private string excelColNum;
        /// <summary>
        /// Excel表中列名
        /// </summary>
        public string ExcelColNum
        {
            get { return excelColNum; }
            set { excelColNum = value; }
        }
        /// <summary>
        /// This property, CodeName, CodeCName and CodeType are optional as far as this class goes;
        /// null is stored as given.
        /// </summary>
        private string codeTable;
        /// <summary>
        /// 编码表
        /// </summary>
        public string CodeTable
        {
            get { return codeTable; }
            set { codeTable = value; }
        }
        private string codeName;
        /// <summary>
        /// 编码字段
        /// </summary>
        public string CodeName
        {
            get { return codeName; }
            set { codeName = value; }
        }
        private string codeCName;
        /// <summary>
        /// 编码字段中文名
        /// </summary>
        public string CodeCName
        {
            get { return codeCName; }
            set { codeCName = value; }
        }
        private string codeType;
        /// <summary>
        /// 编码类型(单证)
        /// </summary>
        public string CodeType
        {
            get { return codeType; }
            set { codeType = value; }
        }
        /// <summary>
        /// The backing field is named value, so the setter must write this.value to tell the field
        /// apart from the setter's implicit value parameter, while the getter's bare value reads
        /// the field.
        /// </summary>
        private string value;
        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
        #endregion
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="name">字段名</param>
        /// <param name="cname">字段标题</param>
        /// <param name="dataType">字段数据类型</param>
        /// <param name="excelColNum">表格列号</param>
        /// <param name="codeTable">编码表</param>
        /// <param name="codeName">编码字段名</param>
        /// <param name="codeCName">编码字段中文名</param>
        /// <param name="codeType">编码类型</param>
        /// <param name="value">值</param>
        public FieldInfoClass(string name, string cname, string dataType, string excelColNum, string codeTable,
            string codeName, string codeCName, string codeType, string value)
        {
            // Assigns the fields directly rather than through the setters, which only store the
            // value anyway.
            this.name = name;
            this.cname = cname;
            this.dataType = dataType;
            this.excelColNum = excelColNum;
            this.codeTable = codeTable;
            this.codeName = codeName;
            this.codeCName = codeCName;
            this.codeType = codeType;
            this.value = value;
        }
    }
}
