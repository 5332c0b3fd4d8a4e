using System;

namespace ElteRex.KeyBoard
{
    /// <summary>
    /// 点击事件
    /// </summary>
    public delegate void EnterClickEventHandler(object sender, EventArgs e);
}
