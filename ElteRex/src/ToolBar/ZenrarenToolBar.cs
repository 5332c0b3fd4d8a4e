/*
 * Toolbar control built on ZenrarenToolBarBase that keeps the base border and title painting and
 * adds ItemSize and Left as plain stored values.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ElteRex.ToolBar
{
    /// <summary>
    /// 工具栏
    /// </summary>
    public class ZenrarenToolBar : ZenrarenToolBarBase
    {
        #region 属性变量

        private System.ComponentModel.IContainer components;

        private Size itemSize;
        /// <summary>
        /// 按钮尺寸
        /// </summary>
        public Size ItemSize
        {
            get { return itemSize; }
            set { itemSize = value; }
        }
        /// <summary>
        /// This int property hides the inherited Control.Left, so code holding a ZenrarenToolBar
        /// reference gets this stored value rather than the control's x position.
        /// </summary>
        private int left = 10;
        /// <summary>
        /// 起始Left值节省计算
        /// </summary>
        public int Left
        {
            get { return left; }
            set { left = value; }
        }
        #endregion

        #region 构造函数定义
        /// <summary>
        /// 构造函数
        /// </summary>
        public ZenrarenToolBar()
        {
            InitializeComponent();
        }
        #endregion

        #region 功能函数定义

        /// <summary>
        /// Only forwards to the base, so title and border drawing stay as the base class paints
        /// them.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
        }

        #endregion

        #region 自动生成函数
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Runs after the base constructor's own InitializeComponent, so this 452x93 size replaces
        /// the base default of 498x52.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ObrotixTollBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "ObrotixTollBar";
            this.Size = new System.Drawing.Size(452, 93);
            this.ResumeLayout(false);

        }




        #endregion
    }
}
