using System;

namespace ElteRex.TabContainer
{
    /// <summary>
    /// 选项索引改变处理事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void SelectedIndexChanged(object sender, SelecteEventArgs e);
    /// <summary>
    /// 选项索引改变处理事件EX
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void SelectedIndexExChanged(object sender, SelecteEventArgs e);

    /// <summary>
    /// 项点击事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void ItemClicked(object sender, EventArgs e);
    /// <summary>
    /// 项点击事件EX
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void ItemExClicked(object sender, EventArgs e);

    /// <summary>
    /// 项双击事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void ItemDoubleClicked(object sender, EventArgs e);

    /// <summary>
    /// 项双击事件EX
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void ItemExDoubleClicked(object sender, EventArgs e);
}
