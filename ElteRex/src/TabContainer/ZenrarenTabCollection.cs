using System.Collections.Generic;

namespace ElteRex.TabContainer
{
    /// <summary>
    /// 选项卡集合
    /// </summary>
    public class ZenrarenTabCollection : List<ZenrarenTab>
    {
    }
}
