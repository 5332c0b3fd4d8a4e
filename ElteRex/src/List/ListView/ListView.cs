using System;
using System.Collections.Generic;

namespace ElteRex.List.ListView
{
    /// <summary>
    /// 项滑动触发事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void ListviewItemHSlide(object sender, EventArgs e);

    /// <summary>
    /// 项滑动触发事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void ListviewItemVSlide(object sender, EventArgs e);

    /// <summary>
    /// 向前滑动事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void ListviewForwardSlide(object sender, EventArgs e);

    /// <summary>
    /// 向后滑动事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void ListviewBackwardSlide(object sender, EventArgs e);

    /// <summary>
    /// 向下滑动事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void ListviewDownSlide(object sender, EventArgs e);

    /// <summary>
    /// 项点击触发事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void ListviewItemClick(object sender, EventArgs e);

    /// <summary>
    /// 项双击触发事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void ListviewItemDoubleClick(object sender, EventArgs e);

    /// <summary>
    /// 项改变前触发事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void ListviewItemSelected(object sender, EventArgs e);
    /// <summary>
    /// 箭头项点击事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件描述</param>
    public delegate void ListviewItemArrowClick(object sender, EventArgs e);

    /// <summary>
    /// 项显示模式
    /// </summary>
    public enum ListViewItemMode
    {
        /// <summary>
        /// 图文混排显示
        /// </summary>
        Normal,
        /// <summary>
        /// 仅图标显示
        /// </summary>
        Image,
        /// <summary>
        /// 仅文本显示
        /// </summary>
        Text
    }
}
