namespace BelleRa.Model
{
    /// <summary>
    /// Holds the arguments of the latest order query for the worker thread; one shared instance,
    /// overwritten on each accepted request.
    /// </summary>
    internal class PayQueryInfo
    {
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
        /// 商户订单号
        /// </summary>
        public string m_out_trade_no;
    }
}
