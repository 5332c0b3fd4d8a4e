namespace QuaviNex
{
    partial class ExcelInputForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.FileNameTxt = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.SelectFileBtn = new DevComponents.DotNetBar.ButtonX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.sheetsCbx = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.startRow = new DevComponents.Editors.IntegerInput();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.endRow = new DevComponents.Editors.IntegerInput();
            this.runBtn = new DevComponents.DotNetBar.ButtonX();
            this.LogOutBtn = new DevComponents.DotNetBar.ButtonX();
            this.groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.logRichTxt = new DevComponents.DotNetBar.Controls.RichTextBoxEx();
            this.progressBarX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.startRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endRow)).BeginInit();
            this.groupPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.LogOutBtn);
            this.panelEx1.Controls.Add(this.runBtn);
            this.panelEx1.Controls.Add(this.endRow);
            this.panelEx1.Controls.Add(this.labelX4);
            this.panelEx1.Controls.Add(this.startRow);
            this.panelEx1.Controls.Add(this.labelX3);
            this.panelEx1.Controls.Add(this.sheetsCbx);
            this.panelEx1.Controls.Add(this.labelX2);
            this.panelEx1.Controls.Add(this.SelectFileBtn);
            this.panelEx1.Controls.Add(this.FileNameTxt);
            this.panelEx1.Controls.Add(this.labelX1);
            this.panelEx1.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(582, 141);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 0;
            // 
            // labelX1
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Location = new System.Drawing.Point(28, 16);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(104, 23);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "选择导入的文件：";
            // 
            // FileNameTxt
            // 
            this.FileNameTxt.Border.Class = "TextBoxBorder";
            this.FileNameTxt.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.FileNameTxt.Location = new System.Drawing.Point(128, 17);
            this.FileNameTxt.Name = "FileNameTxt";
            this.FileNameTxt.PreventEnterBeep = true;
            this.FileNameTxt.ReadOnly = true;
            this.FileNameTxt.Size = new System.Drawing.Size(415, 21);
            this.FileNameTxt.TabIndex = 1;
            // 
            // SelectFileBtn
            // 
            this.SelectFileBtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.SelectFileBtn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.SelectFileBtn.Location = new System.Drawing.Point(539, 16);
            this.SelectFileBtn.Name = "SelectFileBtn";
            this.SelectFileBtn.Size = new System.Drawing.Size(27, 23);
            this.SelectFileBtn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.SelectFileBtn.TabIndex = 2;
            this.SelectFileBtn.Text = "...";
            this.SelectFileBtn.Click += new System.EventHandler(this.SelectFileBtn_Click);
            // 
            // labelX2
            // 
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.Location = new System.Drawing.Point(28, 45);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(104, 23);
            this.labelX2.TabIndex = 3;
            this.labelX2.Text = "选择导入的数据：";
            // 
            // sheetsCbx
            // 
            this.sheetsCbx.DisplayMember = "Text";
            this.sheetsCbx.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.sheetsCbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sheetsCbx.FormattingEnabled = true;
            this.sheetsCbx.ItemHeight = 15;
            this.sheetsCbx.Location = new System.Drawing.Point(128, 45);
            this.sheetsCbx.Name = "sheetsCbx";
            this.sheetsCbx.Size = new System.Drawing.Size(250, 21);
            this.sheetsCbx.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.sheetsCbx.TabIndex = 4;
            this.sheetsCbx.SelectedIndexChanged += new System.EventHandler(this.sheetsCbx_SelectedIndexChanged);
            this.sheetsCbx.SelectedValueChanged += new System.EventHandler(this.sheetsCbx_SelectedValueChanged);
            // 
            // labelX3
            // 
            this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX3.Location = new System.Drawing.Point(28, 74);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(104, 23);
            this.labelX3.TabIndex = 5;
            this.labelX3.Text = "导入数据开始行：";
            // 
            // startRow
            // 
            this.startRow.BackgroundStyle.Class = "DateTimeInputBackground";
            this.startRow.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.startRow.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.startRow.Location = new System.Drawing.Point(128, 75);
            this.startRow.MaxValue = 65535;
            this.startRow.MinValue = 1;
            this.startRow.Name = "startRow";
            this.startRow.ShowUpDown = true;
            this.startRow.Size = new System.Drawing.Size(154, 21);
            this.startRow.TabIndex = 6;
            this.startRow.Value = 3;
            // 
            // labelX4
            // 
            this.labelX4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX4.Location = new System.Drawing.Point(288, 74);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(104, 23);
            this.labelX4.TabIndex = 7;
            this.labelX4.Text = "导入数据终止行：";
            // 
            // endRow
            // 
            this.endRow.BackgroundStyle.Class = "DateTimeInputBackground";
            this.endRow.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.endRow.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.endRow.Location = new System.Drawing.Point(398, 75);
            this.endRow.MaxValue = 65535;
            this.endRow.MinValue = 3;
            this.endRow.Name = "endRow";
            this.endRow.ShowUpDown = true;
            this.endRow.Size = new System.Drawing.Size(141, 21);
            this.endRow.TabIndex = 8;
            this.endRow.Value = 3;
            // 
            // runBtn
            // 
            this.runBtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.runBtn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.runBtn.Enabled = false;
            this.runBtn.Location = new System.Drawing.Point(374, 111);
            this.runBtn.Name = "runBtn";
            this.runBtn.Size = new System.Drawing.Size(75, 23);
            this.runBtn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.runBtn.TabIndex = 9;
            this.runBtn.Text = "导入";
            this.runBtn.Click += new System.EventHandler(this.runBtn_Click);
            // 
            // LogOutBtn
            // 
            this.LogOutBtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.LogOutBtn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.LogOutBtn.Enabled = false;
            this.LogOutBtn.Location = new System.Drawing.Point(464, 111);
            this.LogOutBtn.Name = "LogOutBtn";
            this.LogOutBtn.Size = new System.Drawing.Size(79, 23);
            this.LogOutBtn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LogOutBtn.TabIndex = 10;
            this.LogOutBtn.Text = "日志导出";
            // 
            // groupPanel1
            // 
            this.groupPanel1.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel1.Controls.Add(this.logRichTxt);
            this.groupPanel1.DisabledBackColor = System.Drawing.Color.Empty;
            this.groupPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupPanel1.DrawTitleBox = false;
            this.groupPanel1.Location = new System.Drawing.Point(0, 141);
            this.groupPanel1.Name = "groupPanel1";
            this.groupPanel1.Size = new System.Drawing.Size(582, 284);
            this.groupPanel1.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanel1.Style.BackColorGradientAngle = 90;
            this.groupPanel1.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanel1.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderBottomWidth = 1;
            this.groupPanel1.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel1.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderLeftWidth = 1;
            this.groupPanel1.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderRightWidth = 1;
            this.groupPanel1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderTopWidth = 1;
            this.groupPanel1.Style.CornerDiameter = 4;
            this.groupPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel1.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanel1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel1.TabIndex = 1;
            this.groupPanel1.Text = "数据导入执行日志";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Excel文件(*.xls,*.xlsx)|*.xls;*.xlsx";
            // 
            // logRichTxt
            // 
            this.logRichTxt.BackgroundStyle.Class = "RichTextBoxBorder";
            this.logRichTxt.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.logRichTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logRichTxt.Location = new System.Drawing.Point(0, 0);
            this.logRichTxt.Name = "logRichTxt";
            this.logRichTxt.Rtf = "{\\rtf1\\ansi\\ansicpg936\\deff0\\deflang1033\\deflangfe2052{\\fonttbl{\\f0\\fnil\\fcharset134 \\'cb\\'ce\\'cc\\'e5;}}\r\n\\viewkind4\\uc1\\pard\\lang2052\\f0\\fs18\\par\r\n}\r\n";
            this.logRichTxt.Size = new System.Drawing.Size(576, 260);
            this.logRichTxt.TabIndex = 0;
            // 
            // progressBarX1
            // 
            this.progressBarX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.progressBarX1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarX1.Location = new System.Drawing.Point(0, 402);
            this.progressBarX1.Name = "progressBarX1";
            this.progressBarX1.Size = new System.Drawing.Size(582, 23);
            this.progressBarX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.progressBarX1.TabIndex = 2;
            this.progressBarX1.TextVisible = true;
            // 
            // ExcelInputForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(582, 425);
            this.Controls.Add(this.progressBarX1);
            this.Controls.Add(this.groupPanel1);
            this.Controls.Add(this.panelEx1);
            this.MaximizeBox = false;
            this.Name = "ExcelInputForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "数据导入";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExcelInputForm_FormClosed);
            this.panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.startRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endRow)).EndInit();
            this.groupPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx sheetsCbx;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.ButtonX SelectFileBtn;
        private DevComponents.DotNetBar.Controls.TextBoxX FileNameTxt;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.ButtonX LogOutBtn;
        private DevComponents.DotNetBar.ButtonX runBtn;
        private DevComponents.Editors.IntegerInput endRow;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.Editors.IntegerInput startRow;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.Controls.RichTextBoxEx logRichTxt;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;
    }
}
