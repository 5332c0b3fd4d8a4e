/*
 * Lists the visible columns of a SuperGridControl as checkable entries, lets the user check all,
 * clear all or invert the checks, then passes the grid's DataTable, the title and the checked
 * entries to ExcelOperation.ExcelOut and closes. Sgc must be set before the form is shown, because
 * the Load handler reads its columns once to fill the list; a grid assigned later never appears in
 * it. Each list entry is a FieldDic that pairs the column header the user sees with the column
 * name.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;

namespace QuaviNex
{
    public class ExcelOutForm : System.Windows.Forms.Form
    {
        #region 属性声明
        /// <summary>
        /// Read only by the Load handler, for columns, and by OkBtn_Click, for the bound data; when
        /// it is null the list stays empty.
        /// </summary>
        private DevComponents.DotNetBar.SuperGrid.SuperGridControl sgc;
        /// <summary>
        /// 导出的SuperGrid
        /// </summary>
        public DevComponents.DotNetBar.SuperGrid.SuperGridControl Sgc
        {
            get { return sgc; }
            set { sgc = value; }
        }
        /// <summary>
        /// Passed unchanged to ExcelOperation.ExcelOut as the export title; it stays null if never
        /// set.
        /// </summary>
        private string titleName;
        /// <summary>
        /// 导出Excel的Title
        /// </summary>
        public string TitleName
        {
            get { return titleName; }
            set { titleName = value; }
        }
        #endregion
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.PanelEx panelEx3;
        private DevComponents.DotNetBar.ButtonX CancelBtn;
        private DevComponents.DotNetBar.ButtonX OkBtn;
        private DevComponents.DotNetBar.ButtonX fxBtn;
        private DevComponents.DotNetBar.ButtonX NoSelectAllBtn;
        private DevComponents.DotNetBar.ButtonX SelectAllBtn;
        private System.Windows.Forms.CheckedListBox FieldCheckList;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ExcelOutForm()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelBtn_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// 全部选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllBtn_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < FieldCheckList.Items.Count; i++)
            {
                FieldCheckList.SetItemChecked(i, true);
            }
        }

        private void NoSelectAllBtn_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < FieldCheckList.Items.Count; i++)
            {
                FieldCheckList.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// Inverts each item's check state in place, so items checked, unchecked, checked become
        /// unchecked, checked, unchecked.
        /// </summary>
        private void fxBtn_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < FieldCheckList.Items.Count; i++)
            {
                FieldCheckList.SetItemChecked(i, !FieldCheckList.GetItemChecked(i));
            }
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkBtn_Click(object sender, System.EventArgs e)
        {
            // Holds the FieldDic objects themselves, in the list's display order, not their header
            // strings.
            ArrayList selectedFields = new ArrayList();
            if (FieldCheckList.CheckedItems.Count > 0)
            {
                for (int i = 0; i < FieldCheckList.CheckedItems.Count; i++)
                {
                    selectedFields.Add(FieldCheckList.CheckedItems[i]);
                }
                this.progressBarX1.Minimum = 0;
                // The grid must be bound directly to a DataTable for this cast to succeed; an
                // unbound grid gives null, which is reported below.
                DataTable dt = (DataTable)sgc.PrimaryGrid.DataSource;
                if (dt == null)
                {
                    MessageBox.Show("准备导出的数据为空，请检查。");
                    return;
                }
                // The bar's range is set to one step per row, from 0 to the row count.
                this.progressBarX1.Maximum = dt.Rows.Count;
                progressBarX1.Text = "正在导出数据，请稍候.....";
                // Runs on the UI thread, so the form does not respond until the export returns,
                // and it closes only after that.
                ExcelOperation.ExcelOut(dt, titleName, selectedFields);
                progressBarX1.Text = "数据导出完成。";
                Close();
            }
            else
            {
                // Reached when nothing is checked; the form stays open so the user can choose
                // items.
                MessageBox.Show("请选择需要导出的数据项。");
            }
        }

        /// <summary>
        /// 窗体载入时，填充checklist
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcelOutForm_Load(object sender, System.EventArgs e)
        {
            // Each link is tested in turn, so a form shown without a grid, or with a grid that has
            // no columns, opens with an empty list instead of throwing.
            if (sgc != null && sgc.PrimaryGrid != null && sgc.PrimaryGrid.Columns != null && sgc.PrimaryGrid.Columns.Count > 0)
            {
                for (int i = 0; i < sgc.PrimaryGrid.Columns.Count; i++)
                {
                    // Zero-width and hidden columns are skipped, so the list matches what the grid
                    // shows; with five columns and one hidden, four entries appear.
                    if (sgc.PrimaryGrid.Columns[i].Width == 0 || !sgc.PrimaryGrid.Columns[i].Visible)
                    {
                        continue;
                    }
                    // The second argument checks each entry at the start, so by default every
                    // shown column is exported; the list displays HeaderText through
                    // FieldDic.ToString.
                    FieldCheckList.Items.Add(new FieldDic(sgc.PrimaryGrid.Columns[i].HeaderText, sgc.PrimaryGrid.Columns[i].Name), true);
                }
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
            this.CancelBtn = new DevComponents.DotNetBar.ButtonX();
            this.OkBtn = new DevComponents.DotNetBar.ButtonX();
            this.fxBtn = new DevComponents.DotNetBar.ButtonX();
            this.NoSelectAllBtn = new DevComponents.DotNetBar.ButtonX();
            this.SelectAllBtn = new DevComponents.DotNetBar.ButtonX();
            this.FieldCheckList = new System.Windows.Forms.CheckedListBox();
            this.progressBarX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.panelEx1.SuspendLayout();
            this.panelEx3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx1.Controls.Add(this.labelX1);
            this.panelEx1.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(402, 32);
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
            this.labelX1.Location = new System.Drawing.Point(12, 6);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(125, 23);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "选择导出的数据项:";
            // 
            // panelEx3
            // 
            this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx3.Controls.Add(this.CancelBtn);
            this.panelEx3.Controls.Add(this.OkBtn);
            this.panelEx3.Controls.Add(this.fxBtn);
            this.panelEx3.Controls.Add(this.NoSelectAllBtn);
            this.panelEx3.Controls.Add(this.SelectAllBtn);
            this.panelEx3.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelEx3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelEx3.Location = new System.Drawing.Point(0, 327);
            this.panelEx3.Name = "panelEx3";
            this.panelEx3.Size = new System.Drawing.Size(402, 36);
            this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx3.Style.GradientAngle = 90;
            this.panelEx3.TabIndex = 1;
            // 
            // CancelBtn
            // 
            this.CancelBtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.CancelBtn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.CancelBtn.Location = new System.Drawing.Point(331, 7);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(58, 23);
            this.CancelBtn.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.CancelBtn.TabIndex = 4;
            this.CancelBtn.Text = "关闭";
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // OkBtn
            // 
            this.OkBtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.OkBtn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.OkBtn.Location = new System.Drawing.Point(267, 7);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(58, 23);
            this.OkBtn.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.OkBtn.TabIndex = 3;
            this.OkBtn.Text = "导出";
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // fxBtn
            // 
            this.fxBtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.fxBtn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.fxBtn.Location = new System.Drawing.Point(152, 7);
            this.fxBtn.Name = "fxBtn";
            this.fxBtn.Size = new System.Drawing.Size(64, 23);
            this.fxBtn.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.fxBtn.TabIndex = 2;
            this.fxBtn.Text = "反 选";
            this.fxBtn.Click += new System.EventHandler(this.fxBtn_Click);
            // 
            // NoSelectAllBtn
            // 
            this.NoSelectAllBtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.NoSelectAllBtn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.NoSelectAllBtn.Location = new System.Drawing.Point(82, 7);
            this.NoSelectAllBtn.Name = "NoSelectAllBtn";
            this.NoSelectAllBtn.Size = new System.Drawing.Size(64, 23);
            this.NoSelectAllBtn.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.NoSelectAllBtn.TabIndex = 1;
            this.NoSelectAllBtn.Text = "全不选";
            this.NoSelectAllBtn.Click += new System.EventHandler(this.NoSelectAllBtn_Click);
            // 
            // SelectAllBtn
            // 
            this.SelectAllBtn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.SelectAllBtn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.SelectAllBtn.Location = new System.Drawing.Point(12, 7);
            this.SelectAllBtn.Name = "SelectAllBtn";
            this.SelectAllBtn.Size = new System.Drawing.Size(64, 23);
            this.SelectAllBtn.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.SelectAllBtn.TabIndex = 0;
            this.SelectAllBtn.Text = "全 选";
            this.SelectAllBtn.Click += new System.EventHandler(this.SelectAllBtn_Click);
            // 
            // FieldCheckList
            // 
            this.FieldCheckList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FieldCheckList.FormattingEnabled = true;
            this.FieldCheckList.Location = new System.Drawing.Point(0, 32);
            this.FieldCheckList.Name = "FieldCheckList";
            this.FieldCheckList.Size = new System.Drawing.Size(402, 295);
            this.FieldCheckList.TabIndex = 2;
            // 
            // progressBarX1
            // 
            this.progressBarX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.progressBarX1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarX1.Location = new System.Drawing.Point(0, 363);
            this.progressBarX1.Name = "progressBarX1";
            this.progressBarX1.Size = new System.Drawing.Size(402, 23);
            this.progressBarX1.TabIndex = 3;
            // 
            // ExcelOutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 386);
            this.Controls.Add(this.FieldCheckList);
            this.Controls.Add(this.panelEx3);
            this.Controls.Add(this.progressBarX1);
            this.Controls.Add(this.panelEx1);
            this.MaximizeBox = false;
            this.Name = "ExcelOutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "数据导出";
            this.Load += new System.EventHandler(this.ExcelOutForm_Load);
            this.panelEx1.ResumeLayout(false);
            this.panelEx3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// 导出字段(标题与字段名)
    /// </summary>
    public class FieldDic
    {
        /// <summary>
        /// Header text that the check list displays.
        /// </summary>
        private string title;
        /// <summary>
        /// Column name that identifies the grid column behind the entry.
        /// </summary>
        private string fieldName;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        public FieldDic(string title, string fieldName)
        {
            this.title = title;
            this.fieldName = fieldName;
        }
        /// <summary>
        /// CheckedListBox shows each item through ToString, so the user sees the header text while
        /// the column name stays attached to the item.
        /// </summary>
        public override string ToString()
        {
            return title;
        }

    }
}
