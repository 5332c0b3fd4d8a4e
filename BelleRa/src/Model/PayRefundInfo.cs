namespace BelleRa.Model
{
    /// <summary>
    /// Holds the arguments of the latest refund for the worker thread; the refund fee is a string
    /// of cents, so 500 means five yuan.
    /// </summary>
    internal class PayRefundInfo
    {
        /// <summary>
        /// 支付类型
        /// </summary>
        public PayType m_pay_type;

        /// <summary>
        /// 商户号
        /// </summary>
        public string m_merchant_no;

        /// <summary>
        /// 终端号
        /// </summary>
        public string m_terminal_id;

        /// <summary>
        /// 接入密钥
        /// </summary>
        public string m_access_token;

        /// <summary>
        /// 终端流水号
        /// </summary>
        public string m_terminal_trace;

        /// <summary>
        /// 退款金额（按分计，如500是5元）
        /// </summary>
        public string m_refund_fee;

        /// <summary>
        /// 原网关交易生成的订单号
        /// </summary>
        public string m_out_trade_no;
    }
}
