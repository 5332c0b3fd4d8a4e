/*
 * A List of grid items with one extra Add overload that builds an item from its five texts and
 * appends it.
 */
using System.Collections.Generic;

namespace ElteRex.List.ListView
{
    /// <summary>
    /// 列表项集合
    /// </summary>
    public class ZenrarenGridListViewItemCollection : List<ZenrarenGridListViewItem>
    {
        /// <summary>
        /// 添加项：标题、底部描述1、底部描述2、顶部描述1、顶部描述2
        /// </summary>
        public void Add(string headerText, string sub1HeaderText, string sub2HeaderText, string sub1TopHeaderText, string sub2TopHeaderText)
        {
            // Colours, Status and SelectedStatus keep their defaults here: White, White,
            // Transparent, Transparent, 0 and 0.
            ZenrarenGridListViewItem item = new ZenrarenGridListViewItem
            {
                HeaderText = headerText,
                Sub1HeaderText = sub1HeaderText,
                Sub2HeaderText = sub2HeaderText,
                Sub1TopHeaderText = sub1TopHeaderText,
                Sub2TopHeaderText = sub2TopHeaderText
            };
            // This resolves to the base List.Add(item), not to this method, because the argument
            // is one item rather than five strings.
            Add(item);
        }
    }
}
