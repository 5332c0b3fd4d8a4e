namespace ElteRex.CombinedControls
{
    /// <summary>
    /// 滑页事件 
    /// </summary>
    public delegate void CheckOut();
}
