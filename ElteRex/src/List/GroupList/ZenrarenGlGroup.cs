/*
 * Plain holder for a group's name and two counts; nothing here checks one count against the other.
 */
namespace ElteRex.List.GroupList
{
    /// <summary>
    /// 组：组名、已选数和最多可选数
    /// </summary>
    public class ZenrarenGlGroup
    {
        public string Name { get; set; }

        public int SelectedCount { get; set; }

        public int MaxSelected { get; set; }
    }
}
