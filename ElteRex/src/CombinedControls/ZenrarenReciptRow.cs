/*
 * Holds one row of an order as a serializable set of fields: amounts sold, given away and
 * returned, a unit name, list and discounted prices, taste and demand text, and billed, finished
 * and product flags. Every money or quantity figure below the plain properties is computed on each
 * read, so changing a count or price changes all of them at once. For example, quantity 10, give
 * 2, return 1, price 5 and discounted price 4 give RealQuantity 7, SubTotal 35, DiscountedSubTotal
 * 28, Discounted true, Total 50, GiveFee 10, ReturnFee 5 and ShowTotal 40.
 */
using System;

namespace ElteRex.CombinedControls
{
    /// <summary>
    /// 点菜单格
    /// </summary>
    [Serializable]
    public class ZenrarenReciptRow
    {
        /// <summary>
        /// 点菜单格Id
        /// </summary>
        private string id = string.Empty;
        /// <summary>
        /// 产品名
        /// </summary>
        private string name = string.Empty;
        /// <summary>
        /// 销售量
        /// </summary>
        private decimal quantity;
        /// <summary>
        /// 赠送量
        /// </summary>
        private decimal giveCount;
        /// <summary>
        /// 退货量
        /// </summary>
        private decimal returncount;
        /// <summary>
        /// 单位名称
        /// </summary>
        private string unitName = string.Empty;
        /// <summary>
        /// 当前价格
        /// </summary>
        private decimal price;
        /// <summary>
        /// 折扣价
        /// </summary>
        private decimal discountedPrice;
        /// <summary>
        /// 客人口味
        /// </summary>
        private string taste = string.Empty;
        /// <summary>
        /// 客人需求
        /// </summary>
        private string demand = string.Empty;
        /// <summary>
        /// 是否出单
        /// </summary>
        private bool billed = false;
        /// <summary>
        /// 是否做完
        /// </summary>
        private bool finished = false;
        /// <summary>
        /// Defaults to true, and the long constructor also uses true when the argument is left out.
        /// </summary>
        private bool isProduct = true;
        /// <summary>
        /// 构造父
        /// </summary>
        /// <param name="id">Id</param>
        public ZenrarenReciptRow(string id)
        {
            // Only the id is set here; strings stay string.Empty, decimals zero, billed and
            // finished false, and isProduct true.
            this.id = id;
        }
        public ZenrarenReciptRow(string id, string name, decimal quantity, decimal givecount, decimal returncount, string unitname, decimal price, decimal discountedPrice, string demand, string taste, bool billed, bool finished, bool isProduct = true)
        {
            // Values are stored as given with no checks, so a null string or negative count is
            // kept as it is.
            this.id = id;
            this.name = name;
            this.quantity = quantity;
            this.giveCount = givecount;
            this.returncount = returncount;
            this.unitName = unitname;
            this.price = price;
            this.discountedPrice = discountedPrice;
            // Demand comes before taste in the parameter list; both are strings, so swapping them
            // at a call site compiles without complaint.
            this.demand = demand;
            this.taste = taste;
            this.billed = billed;
            this.finished = finished;
            this.isProduct = isProduct;
        }
        /// <summary>
        /// 点菜单格Id
        /// </summary>
        public string Id
        {
            // There is no setter, so the id given to a constructor stays fixed for the row.
            get { return id; }
        }
        /// <summary>
        /// 产品名
        /// </summary>
        public string Name
        {
            set { name = value; }
            get { return name; }
        }
        /// <summary>
        /// 销售量
        /// </summary>
        public decimal Quantity
        {
            set { quantity = value; }
            get { return quantity; }
        }
        /// <summary>
        /// 赠送量
        /// </summary>
        public decimal GiveCount
        {
            set { giveCount = value; }
            get { return giveCount; }
        }
        /// <summary>
        /// 退货量
        /// </summary>
        public decimal ReturnCount
        {
            set { returncount = value; }
            get { return returncount; }
        }
        /// <summary>
        /// 单位
        /// </summary>
        public string UnitName
        {
            set { unitName = value; }
            get { return unitName; }
        }
        /// <summary>
        /// 销售价
        /// </summary>
        public decimal Price
        {
            set { price = value; }
            get { return price; }
        }
        /// <summary>
        /// 折扣价
        /// </summary>
        public decimal DiscountedPrice
        {
            set { discountedPrice = value; }
            get { return discountedPrice; }
        }
        /// <summary>
        /// 客人需求
        /// </summary>
        public string Demand
        {
            get { return demand; }
            set { demand = value; }
        }
        /// <summary>
        /// 客人口味
        /// </summary>
        public string Taste
        {
            get { return taste; }
            set { taste = value; }
        }
        /// <summary>
        /// 是否出单
        /// </summary>
        public bool Billed
        {
            get { return billed; }
            set { billed = value; }
        }
        /// <summary>
        /// 是否做完
        /// </summary>
        public bool Finished
        {
            get { return finished; }
            set { finished = value; }
        }
        /// <summary>
        /// 是否产品
        /// </summary>
        public bool IsProduct
        {
            get { return isProduct; }
            set { isProduct = value; }
        }
        /// <summary>
        /// 实销量
        /// </summary>
        public decimal RealQuantity
        {
            get
            {
                // Subtracts both given and returned amounts with no lower bound; if they exceed
                // quantity the result is negative, and so are SubTotal and DiscountedSubTotal.
                return quantity - giveCount - returncount;
            }
        }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal SubTotal
        {
            // Uses the list price, so this is the amount before any discount.
            get { return RealQuantity * price; }
        }
        /// <summary>
        /// 折后金额
        /// </summary>
        public decimal DiscountedSubTotal
        {
            get
            {
                // Uses the same RealQuantity as SubTotal, so the two totals differ only by price:
                // 7 × 4 = 28 against 7 × 5 = 35.
                return RealQuantity * discountedPrice;
            }
        }
        /// <summary>
        /// 是否折扣
        /// </summary>
        public bool Discounted
        {
            // Compares amounts rather than prices, so when RealQuantity is zero both totals are 0
            // and this is false even if the prices differ.
            get { return SubTotal != DiscountedSubTotal; }
        }
        public decimal Total
        {
            // Uses the full quantity, ignoring given and returned amounts, at list price.
            get { return Quantity * price; }
        }
        public decimal GiveFee
        {
            // Priced at list price, not the discounted price.
            get { return GiveCount * price; }
        }
        public decimal ReturnFee
        {
            get { return ReturnCount * price; }
        }
        public decimal ShowTotal
        {
            // Removes only the given amount, so returned items are still counted; this exceeds
            // SubTotal by exactly ReturnFee.
            get { return (Quantity - GiveCount) * price; }
        }
    }
}
