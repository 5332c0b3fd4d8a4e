/*
 * Holds one entry of a grouped list: display texts, free-use data and parameters, and a selection
 * status tied to its owning group. The group passed to the constructor supplies the title and a
 * shared selected-item counter. The Status setter raises or lowers the group's SelectedCount as
 * items enter or leave the selected states, and refuses new selections once MaxSelected is
 * reached.
 */
using System;
using System.Collections.Generic;

namespace ElteRex.List.GroupList
{
    public class ZenrarenGlItem
    {
        private GlItemStatus glItemStatus;
        private ZenrarenGlGroup zenrarenGlGroupSubjection;

        #region 属性
        /// <summary>
        /// 获取或设置一级类别
        /// </summary>
        public string SubHeader { get; set; }
        /// <summary>
        /// 获取或设置二级类别
        /// </summary>
        public string Header { get; set; }
        /// <summary>
        /// 获取或设置备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 获取或设置相关数据
        /// </summary>
        public Object Data { get; set; }
        /// <summary>
        /// 获取或设置附加参数1 ，可以随便用
        /// </summary>
        public int Parameter1 { get; set; }
        /// <summary>
        /// 获取或设置附加参数2，可以随便用
        /// </summary>
        public decimal Parameter2 { get; set; }

        /// <summary>
        /// 获取组标题
        /// </summary>
        public string GroupTitle
        {
            get
            {
                // Throws NullReferenceException when the item was built with a null group.
                return zenrarenGlGroupSubjection.Name;
            }
        }
        /// <summary>
        /// 获取或设置当前行状态
        /// </summary>
        public GlItemStatus Status
        {
            get
            {
                return glItemStatus;
            }
            set
            {
                // Setting the current value again is a no-op, so the counter is never adjusted
                // twice.
                if (glItemStatus == value) return;
                // From Normal, only Selected or ActiveSelected requests take effect; any other
                // value leaves the status unchanged. With MaxSelected 2 and SelectedCount 2, a
                // selection request yields Actived and the count stays 2.
                if (this.glItemStatus == GlItemStatus.Normal)
                {
                    if (value == GlItemStatus.Selected || value == GlItemStatus.ActiveSelected)
                        if (zenrarenGlGroupSubjection.SelectedCount < zenrarenGlGroupSubjection.MaxSelected)
                        {
                            this.glItemStatus = value;
                            zenrarenGlGroupSubjection.SelectedCount++;
                        }
                        else
                        {
                            this.glItemStatus = GlItemStatus.Actived;
                        }
                }
                else if (this.glItemStatus == GlItemStatus.Actived)
                {
                    // From Actived, a selection is applied only while the group has room and is
                    // otherwise dropped; any non-selected value is applied directly without
                    // touching the counter.
                    if (value == GlItemStatus.Selected || value == GlItemStatus.ActiveSelected)
                        if (zenrarenGlGroupSubjection.SelectedCount < zenrarenGlGroupSubjection.MaxSelected)
                        {
                            this.glItemStatus = value;
                            zenrarenGlGroupSubjection.SelectedCount++;
                        }
                        else
                        {
                            /*非可选状态*/
                        }
                    else
                        this.glItemStatus = value;
                }
                else
                {

                    // Any other current status is treated as selected: the new value is always
                    // applied, and the counter drops only when the item leaves both selected
                    // states, so Selected to ActiveSelected leaves it unchanged.
                    this.glItemStatus = value;
                    if (value != GlItemStatus.Selected && value != GlItemStatus.ActiveSelected)
                        zenrarenGlGroupSubjection.SelectedCount--;

                }
            }
        }

        /// <summary>
        /// 获取或设置行数
        /// </summary>
        public decimal Count
        {
            
            get; set;
        }

        #endregion

        public ZenrarenGlItem(ZenrarenGlGroup group)
        {
            // The group is stored without a null check; GroupTitle and Status rely on it.
            zenrarenGlGroupSubjection = group;
        }
    }


}
