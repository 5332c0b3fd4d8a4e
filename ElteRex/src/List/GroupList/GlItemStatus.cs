using System.Windows.Forms;
using System.Collections.Generic;
using ElteRex.CommonClass;

namespace ElteRex.List.GroupList
{
    /// <summary>
    /// 组件状态
    /// </summary>
    public enum GlItemStatus
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 选中
        /// </summary>
        Selected = 1,
        /// <summary>
        /// 激活
        /// </summary>
        Actived = 2,
        /// <summary>
        /// 选择激活
        /// </summary>
        ActiveSelected = 3
    }
}
