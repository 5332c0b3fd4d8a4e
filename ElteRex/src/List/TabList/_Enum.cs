/*
 * Declares five int-backed enums in the TabList namespace for dish operations, gift kinds,
 * promotion kinds, row kinds and dish kinds, each numbered explicitly from 0 upward.
 */
namespace ElteRex.List.TabList
{
    /// <summary>
    /// 菜品操作类型
    /// </summary>
    public enum DishesOperationType
    {
        /// <summary>
        /// Each enum here gives 0 to its None or Normal member, so a field left at default(T) reads
        /// as that member, and ints stored elsewhere map back by these fixed numbers.
        /// </summary>
        DishesOperationTypeNone = 0,
        DishesOperationTypeLuodan = 1,
        DishesOperationTypeGuaqi = 2,
        DishesOperationTypeGQ = 3
    }

    /// <summary>
    /// 赠送类型
    /// </summary>
    public enum DonateType
    {
        DonateTypeNone = 0,
        DonateTypeHost = 1,
        DonateTypeSend = 2
    }

    /// <summary>
    /// 促销类型
    /// </summary>
    public enum PromotionType
    {
        PromotionTypeNone = 0,
        PromotionTypeHost = 1,
        PromotionTypeSend = 2
    }

    /// <summary>
    /// 行类型
    /// </summary>
    public enum TabRowType
    {
        Normal = 0,
        Dishes = 1,
        Dishes_TouchPC = 2
    }

    /// <summary>
    /// 菜品类型
    /// </summary>
    public enum _DishesType
    {
        DishesTypeNormal = 0,
        DishesTypeTaoCai = 1,
        DishesTypeDishesOfTaoCai = 2
    }
}
