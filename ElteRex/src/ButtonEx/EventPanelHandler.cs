using System;

namespace ElteRex.ButtonEx
{
    /// <summary>
    /// 面板事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void EventPanelHandler(object sender, EventArgs e);
}
