namespace ElteRex.TabContainer
{
    /// <summary>
    /// 选项卡
    /// </summary>
    public class ZenrarenTab
    {
        public string Text { get; set; }
    }
}
