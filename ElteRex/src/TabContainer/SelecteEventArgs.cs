/*
 * Carries the index a selection moved from and the index it moved to. Both are set only in the
 * constructor.
 */
using System;

namespace ElteRex.TabContainer
{
    /// <summary>
    /// 选项索引改变事件参数
    /// </summary>
    public class SelecteEventArgs : EventArgs
    {
        public int OldIndex { get; private set; }

        public int NewIndex { get; private set; }

        public SelecteEventArgs(int oldIndex, int newIndex)
        {
            OldIndex = oldIndex;
            NewIndex = newIndex;
        }
    }
}
