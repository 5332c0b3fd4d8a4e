namespace ElteRex.ButtonEx
{
    /// <summary>
    /// ZENRARENButton显示状态(参考XP)
    /// </summary>
    public enum ZenrarenButtonState : int
    {
        /// <summary>
        /// 普通
        /// </summary>
        Normal = 1,
        /// <summary>
        /// 鼠标指向
        /// </summary>
        MouseOver = 2,
        /// <summary>
        /// 鼠标按下
        /// </summary>
        MouseDown = 3,
        /// <summary>
        /// 未启用
        /// </summary>
        Disable = 4
    }

    /// <summary>
    /// 控件状态
    /// </summary>
    public enum ControlState
    {
        /// <summary>
        /// 普通
        /// </summary>
        Normal,
        /// <summary>
        /// 鼠标经过
        /// </summary>
        Hover,
        /// <summary>
        /// 鼠标按下
        /// </summary>
        Pressed,
        /// <summary>
        /// 未启用
        /// </summary>
        UnEnable
    }
}
