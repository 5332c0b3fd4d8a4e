namespace BelleRa.Model
{
    /// <summary>
    /// Holds the arguments of the latest merchant query so the worker thread can read them; one
    /// shared instance is overwritten by each new request.
    /// </summary>
    internal class MerchantsQueryInfo
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string m_merchant_no;

        /// <summary>
        /// 机构号
        /// </summary>
        public string m_inst_no;

        /// <summary>
        /// 接入密钥
        /// </summary>
        public string m_access_token;

        /// <summary>
        /// 终端流水号
        /// </summary>
        public string m_trace_no;
    }
}
