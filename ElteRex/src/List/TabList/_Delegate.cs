using System;
using System.Collections.Generic;
using ElteRex.CommonClass;

namespace ElteRex.List.TabList
{
    /// <summary>
    /// 添加行事件
    /// </summary>
    public delegate void RowAddedEventHandler();
    /// <summary>
    /// 删除行事件
    /// </summary>
    /// <param name="index">索引</param>
    public delegate void RowDeleteEventHandler(int index);
    /// <summary>
    /// 清空行事件
    /// </summary>
    public delegate void RowsClearedEventHandler();
    /// <summary>
    /// sender行双击事件
    /// </summary>
    public delegate void MbpRowDoubleClick(object sender, EventArgs e);
    /// <summary>
    /// sender行点击事件
    /// </summary>
    public delegate void MbpRowClick(object sender, EventArgs e);

    /// <summary>
    /// 行选择改变事件处理
    /// </summary>
    /// <param name="oldIndex">改变前的选择的行索引</param>
    /// <param name="newIndex">改变后的选择的行索引</param>
    public delegate void MbpRowSelected(int oldIndex, int newIndex);

}
