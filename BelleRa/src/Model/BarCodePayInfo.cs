namespace BelleRa.Model
{
    /// <summary>
    /// Shared by both the scanned-code payment and the pay-link flow, so starting one overwrites
    /// the fields the other's thread is reading.
    /// </summary>
    internal class BarCodePayInfo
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
        /// 终端交易时间
        /// </summary>
        public string m_terminal_trace_time;

        /// <summary>
        /// 付款码
        /// </summary>
        public string m_auth_no;

        /// <summary>
        /// 交易金额（按分记，如100是1元）
        /// </summary>
        public string m_total_fee;
    }
}
