/*
 * Defines the payment kinds a refund can name and the gateway client that OnlinePaymentManager
 * calls. Each posting method builds a dictionary of fields and signs it: selected fields are
 * joined as a name=value& string, the access token is appended, and an MD5 digest is taken via
 * GetMd5_32. The method then posts the JSON to a URL built from three configurable settings. It
 * returns the reply parsed into a string dictionary, or null when nothing came back. The pay-link
 * method posts nothing; it returns a signed URL and its timestamp.
 */
using System;
using System.Collections.Generic;


namespace BelleRa
{
    /// <summary>
    /// 支付类型
    /// </summary>
    public enum PayType
    {
        /// <summary>
        /// 微信
        /// </summary>
        PayType_WeChat = 1,

        /// <summary>
        /// 支付宝
        /// </summary>
        PayType_Alipay = 2,

        /// <summary>
        /// 现金
        /// </summary>
        PayType_Cash = 3,

        /// <summary>
        /// QQWallet
        /// </summary>
        PayType_QQWallet = 4,

        /// <summary>
        /// JDWallet
        /// </summary>
        PayType_JDWallet = 5,

        /// <summary>
        /// 大众点评
        /// </summary>
        PayType_PublicPraise = 6,

        /// <summary>
        /// 银联二维码
        /// </summary>
        PayType_UnionpayQRCode = 7,
    }

    /// <summary>
    /// 支付扫呗的专属API,该类为内部类,对用户不可见
    /// </summary>
    class SaoBeiPaymentAPI
    {
        /// <summary>
        /// Protocol, host and base path each come from appSettings, falling back to a built-in
        /// value when the key is absent. Static initializers read them once per process, so config
        /// changes take effect only after a restart.
        /// </summary>
        private static string ZENRAREN_HTTP_API_PROTOCOL = System.Configuration.ConfigurationManager.AppSettings["ZENRAREN_HTTP_API_PROTOCOL"] ?? "https";
        private static string ZENRAREN_HTTP_API_ADDRESS = System.Configuration.ConfigurationManager.AppSettings["ZENRAREN_HTTP_API_ADDRESS"] ?? "pay.lcsw.cn";
        private static string ZENRAREN_HTTP_API_PATH = System.Configuration.ConfigurationManager.AppSettings["ZENRAREN_HTTP_API_PATH"] ?? "/lcsw/";

        /// <summary>
        /// 扫呗扫码支付
        /// </summary>
        /// <param name="merchant_no">商户号</param>
        /// <param name="terminal_id">终端号</param>
        /// <param name="access_token">接入密钥</param>
        /// <param name="terminal_trace">终端流水号</param>
        /// <param name="auth_no">付款码</param>
        /// <param name="total_fee">交易金额（按分记，如100是1元）</param>
        /// <returns></returns>
        public static Dictionary<string, string> SaoBeiBarCodePay(string merchant_no, string terminal_id, string access_token, string terminal_trace, string auth_no, string total_fee)
        {
            // The URL is protocol + "://" + host + base path + endpoint, so the base path needs a
            // slash at both ends, as the built-in value has, for the endpoint to join correctly.
            string strAPIPath = String.Format("{0}://{1}{2}pay/100/barcodepay", ZENRAREN_HTTP_API_PROTOCOL, ZENRAREN_HTTP_API_ADDRESS, ZENRAREN_HTTP_API_PATH);
            Dictionary<string, string> dictBarCodePayResult = null;

            Dictionary<string, string> dictPost = new Dictionary<string, string>();
            // A 14-digit local timestamp in yyyyMMddHHmmss. The same value goes into the posted
            // terminal_time and the signed string, so the two agree.
            string strSystemTime = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            dictPost.Add("pay_ver", "100");
            dictPost.Add("pay_type", "000");
            dictPost.Add("service_id", "010");
            dictPost.Add("merchant_no", merchant_no);
            dictPost.Add("terminal_id", terminal_id);
            dictPost.Add("terminal_trace", terminal_trace);
            dictPost.Add("terminal_time", strSystemTime);
            dictPost.Add("auth_no", auth_no);
            dictPost.Add("total_fee", total_fee);

            // The signed string lists the fields in this fixed order, with values as given. Its
            // fixed pay_ver, pay_type and service_id repeat the posted ones; changing one side
            // alone makes key_sign cover values different from those sent.
            string strKeySign = "pay_ver=100&pay_type=000&service_id=010&merchant_no={0}&terminal_id={1}&terminal_trace={2}&terminal_time={3}&auth_no={4}&total_fee={5}";
            string strKeySignPre = String.Format(strKeySign, merchant_no, terminal_id, terminal_trace, strSystemTime, auth_no, total_fee);
            // The access token is appended only for the digest; it is not a posted field.
            string strKeySignPost = strKeySignPre + "&access_token=" + access_token;
            // For merchant_no "M" and total_fee "100", the text hashed is
            // "pay_ver=100&pay_type=000&service_id=010&merchant_no=M&...&total_fee=100&access_token="
            // followed by the token.
            string strKeySignLast = QuaviNex.DataAlgorithm.MessageDigestAlgorithm5.GetMd5_32(strKeySignPost);
            dictPost.Add("key_sign", strKeySignLast);

            string strJson = QuaviNex.Common.JsonHelper.ToJson(dictPost);
            // If the JSON is null or empty, the post is skipped and null is returned, the same as
            // no reply.
            if ((strJson != null) && (strJson.Length > 0))
            {
                string strLog = String.Format("SaoBeiBarCodePay(...) request, post parameter = {0}", strJson);
                QuaviNex.Log.LogHelper.WriteDebugLog(typeof(SaoBeiPaymentAPI), strLog);

                // A null or empty response leaves the result null, which the manager's workers
                // treat as a failure.
                string strFromData = QuaviNex.Core.HttpHelper.PostDataGetHtml(strAPIPath, strJson, true, null);
                if ((strFromData != null) && (strFromData.Length > 0))
                {
                    dictBarCodePayResult = QuaviNex.Common.JsonHelper.FromJson<Dictionary<string, string>>(strFromData);
                }

                // Logs the request JSON together with the raw response, including when the
                // response was empty.
                strLog = String.Format("SaoBeiBarCodePay(...) respond, post parameter = {0}, return result: {1}", strJson, strFromData);
                QuaviNex.Log.LogHelper.WriteDebugLog(typeof(SaoBeiPaymentAPI), strLog);
            }

            return dictBarCodePayResult;
        }

        /// <summary>
        /// 扫呗查询交易
        /// </summary>
        /// <param name="merchant_no">商户号</param>
        /// <param name="terminal_id">终端号</param>
        /// <param name="access_token">接入密钥</param>
        /// <param name="terminal_trace">终端流水号</param>
        /// <param name="out_trade_no">商户订单号</param>
        /// <param name="terminal_trace_time">终端交易时间</param>
        /// <returns></returns>
        public static Dictionary<string, string> SaoBeiPayQuery(string merchant_no, string terminal_id, string access_token, string terminal_trace, string out_trade_no, string terminal_trace_time)
        {
            string strAPIPath = String.Format("{0}://{1}{2}pay/100/query", ZENRAREN_HTTP_API_PROTOCOL, ZENRAREN_HTTP_API_ADDRESS, ZENRAREN_HTTP_API_PATH);
            Dictionary<string, string> dictPayQueryResult = null;

            Dictionary<string, string> dictPost = new Dictionary<string, string>();
            string strSystemTime = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            dictPost.Add("pay_ver", "100");
            dictPost.Add("pay_type", "000");
            dictPost.Add("service_id", "020");
            dictPost.Add("merchant_no", merchant_no);
            dictPost.Add("terminal_id", terminal_id);
            dictPost.Add("terminal_trace", terminal_trace);
            dictPost.Add("terminal_time", strSystemTime);
            // pay_trace and pay_time are added only when a trace time is given, as the pay-link
            // poll does. They are not part of the signed string below.
            if((terminal_trace_time!=null)&&(terminal_trace_time.Length > 0))
            {
                dictPost.Add("pay_trace", terminal_trace);
                dictPost.Add("pay_time", terminal_trace_time);
            }
            // out_trade_no is posted and signed even when empty, as it is in the pay-link poll.
            dictPost.Add("out_trade_no", out_trade_no);

            //签名
            string strKeySign = "pay_ver=100&pay_type=000&service_id=020&merchant_no={0}&terminal_id={1}&terminal_trace={2}&terminal_time={3}&out_trade_no={4}";
            string strKeySignPre = String.Format(strKeySign, merchant_no, terminal_id, terminal_trace, strSystemTime, out_trade_no);
            string strKeySignPost = strKeySignPre + "&access_token=" + access_token;
            string strKeySignLast = QuaviNex.DataAlgorithm.MessageDigestAlgorithm5.GetMd5_32(strKeySignPost);
            dictPost.Add("key_sign", strKeySignLast);

            string strJson = QuaviNex.Common.JsonHelper.ToJson(dictPost);
            if ((strJson != null) && (strJson.Length > 0))
            {
                string strLog = String.Format("SaoBeiPayQuery(...) request, post parameter = {0}", strJson);
                QuaviNex.Log.LogHelper.WriteDebugLog(typeof(SaoBeiPaymentAPI), strLog);

                string strFromData = QuaviNex.Core.HttpHelper.PostDataGetHtml(strAPIPath, strJson, true, null);
                if ((strFromData != null) && (strFromData.Length > 0))
                {
                    dictPayQueryResult = QuaviNex.Common.JsonHelper.FromJson<Dictionary<string, string>>(strFromData);
                }

                strLog = String.Format("SaoBeiPayQuery(...) respond, post parameter = {0}, return result: {1}", strJson, strFromData);
                QuaviNex.Log.LogHelper.WriteDebugLog(typeof(SaoBeiPaymentAPI), strLog);
            }

            return dictPayQueryResult;
        }

        /// <summary>
        /// 扫呗交易退款
        /// </summary>
        /// <param name="pay_type">支付类型</param>
        /// <param name="merchant_no">商户号</param>
        /// <param name="terminal_id">终端号</param>
        /// <param name="access_token">接入密钥</param>
        /// <param name="terminal_trace">终端流水号</param>
        /// <param name="refund_fee">退款金额（按分计，如500是5元）</param>
        /// <param name="out_trade_no">原网关交易生成的订单号</param>
        /// <returns></returns>
        public static Dictionary<string, string> SaoBeiPayRefund(PayType pay_type, string merchant_no, string terminal_id, string access_token, string terminal_trace, string refund_fee, string out_trade_no)
        {
            string strAPIPath = String.Format("{0}://{1}{2}pay/100/refund", ZENRAREN_HTTP_API_PROTOCOL, ZENRAREN_HTTP_API_ADDRESS, ZENRAREN_HTTP_API_PATH);
            Dictionary<string, string> dictPayRefundResult = null;

            Dictionary<string, string> dictPost = new Dictionary<string, string>();

            // Starts at "040", the cash code, so a value outside the listed enum members falls
            // through to default and is sent with that code.
            string strPayType = "040";
            switch (pay_type)
            {
                case PayType.PayType_WeChat:
                    {
                        strPayType = "010";
                    }
                    break;
                case PayType.PayType_Alipay:
                    {
                        strPayType = "020";
                    }
                    break;
                case PayType.PayType_Cash:
                    {
                        strPayType = "040";
                    }
                    break;
                case PayType.PayType_QQWallet:
                    {
                        strPayType = "060";
                    }
                    break;
                case PayType.PayType_JDWallet:
                    {
                        strPayType = "080";
                    }
                    break;
                case PayType.PayType_PublicPraise:
                    {
                        strPayType = "090";
                    }
                    break;
                case PayType.PayType_UnionpayQRCode:
                    {
                        strPayType = "110";
                    }
                    break;
                default:
                    break;
            }

            // One timestamp serves both the posted terminal_time and the signed string.
            string strSystemTime = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            dictPost.Add("pay_ver", "100");
            // The mapped code is both posted and signed, so the switch result governs both.
            dictPost.Add("pay_type", strPayType);
            dictPost.Add("service_id", "030");
            dictPost.Add("merchant_no", merchant_no);
            dictPost.Add("terminal_id", terminal_id);
            dictPost.Add("terminal_trace", terminal_trace);
            dictPost.Add("terminal_time", strSystemTime);
            dictPost.Add("refund_fee", refund_fee);
            dictPost.Add("out_trade_no", out_trade_no);

            // pay_type is the only variable placed ahead of service_id; the other fields follow
            // the posted order.
            string strKeySign = "pay_ver=100&pay_type={0}&service_id=030&merchant_no={1}&terminal_id={2}&terminal_trace={3}&terminal_time={4}&refund_fee={5}&out_trade_no={6}";
            string strKeySignPre = String.Format(strKeySign, strPayType, merchant_no, terminal_id, terminal_trace, strSystemTime, refund_fee, out_trade_no);
            string strKeySignPost = strKeySignPre + "&access_token=" + access_token;
            string strKeySignLast = QuaviNex.DataAlgorithm.MessageDigestAlgorithm5.GetMd5_32(strKeySignPost);
            dictPost.Add("key_sign", strKeySignLast);

            string strJson = QuaviNex.Common.JsonHelper.ToJson(dictPost);
            if ((strJson != null) && (strJson.Length > 0))
            {
                string strLog = String.Format("SaoBeiPayRefund(...) request, post parameter = {0}", strJson);
                QuaviNex.Log.LogHelper.WriteDebugLog(typeof(SaoBeiPaymentAPI), strLog);

                string strFromData = QuaviNex.Core.HttpHelper.PostDataGetHtml(strAPIPath, strJson, true, null);
                if ((strFromData != null) && (strFromData.Length > 0))
                {
                    dictPayRefundResult = QuaviNex.Common.JsonHelper.FromJson<Dictionary<string, string>>(strFromData);
                }

                strLog = String.Format("SaoBeiPayRefund(...) respond, post parameter = {0}, return result: {1}", strJson, strFromData);
                QuaviNex.Log.LogHelper.WriteDebugLog(typeof(SaoBeiPaymentAPI), strLog);
            }

            return dictPayRefundResult;
        }

        /// <summary>
        /// 扫呗用户扫码支付链接
        /// </summary>
        /// <param name="merchant_no">商户号</param>
        /// <param name="terminal_id">终端号</param>
        /// <param name="access_token">接入密钥</param>
        /// <param name="terminal_trace">终端流水号</param>
        /// <param name="total_fee">交易金额（按分计，如500是5元）</param>
        /// <param name="strSystemTime">Out strSystemTime</param>
        /// <returns></returns>
        public static string SaoBeiWapSDKPayGetURL(string merchant_no, string terminal_id, string access_token, string terminal_trace, string total_fee, out string strSystemTime)
        {
            // The base ends in "?", so the signed parameters are appended directly as the query
            // string.
            string strQRCodeData = String.Format("{0}://{1}{2}open/wap/110/pay?", ZENRAREN_HTTP_API_PROTOCOL, ZENRAREN_HTTP_API_ADDRESS, ZENRAREN_HTTP_API_PATH);

            // The out timestamp lets the caller's poll send the same pay_time that is signed into
            // the link.
            strSystemTime = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            // Unlike the posted requests, these fields are in alphabetical order and carry no
            // pay_ver, pay_type or service_id.
            string strParameterKeySign = "merchant_no={0}&terminal_id={1}&terminal_time={2}&terminal_trace={3}&total_fee={4}";
            string strParameterKeySignPre = String.Format(strParameterKeySign, merchant_no, terminal_id, strSystemTime, terminal_trace, total_fee);
            string strParameterKeySignPost = strParameterKeySignPre + "&access_token=" + access_token;
            string strParameterKeySignLast = QuaviNex.DataAlgorithm.MessageDigestAlgorithm5.GetMd5_32(strParameterKeySignPost);

            // The link carries the parameters plus key_sign; the access token appears only inside
            // the digest. It looks like
            // "...open/wap/110/pay?merchant_no=M&...&total_fee=100&key_sign=" followed by the
            // digest.
            strQRCodeData = strQRCodeData + strParameterKeySignPre + "&key_sign=" + strParameterKeySignLast;

            return strQRCodeData;
        }

        /// <summary>
        /// 扫呗查询商户
        /// </summary>
        /// <param name="inst_no">机构号</param>
        /// <param name="trace_no">终端流水号</param>
        /// <param name="merchant_no">商户号</param>
        /// <param name="access_token">接入密钥</param>
        /// <returns></returns>
        public static Dictionary<string, string> SaoBeiQueryMerchants(string inst_no, string trace_no, string merchant_no, string access_token)
        {
            string strAPIPath = String.Format("{0}://{1}{2}merchant/200/query", ZENRAREN_HTTP_API_PROTOCOL, ZENRAREN_HTTP_API_ADDRESS, ZENRAREN_HTTP_API_PATH);
            Dictionary<string, string> dictMerchantsQueryResult = null;

            Dictionary<string, string> dictPost = new Dictionary<string, string>();
            // api_ver "201" is both posted and written into the signed string below.
            dictPost.Add("api_ver", "201");
            dictPost.Add("inst_no", inst_no);
            dictPost.Add("merchant_no", merchant_no);
            dictPost.Add("trace_no", trace_no);

            //签名
            string strKeySign = "api_ver=201&inst_no={0}&merchant_no={1}&trace_no={2}";
            string strKeySignPre = String.Format(strKeySign, inst_no, merchant_no, trace_no);
            // This endpoint appends the token as "key" rather than "access_token" before hashing.
            string strKeySignPost = strKeySignPre + "&key=" + access_token;
            string strKeySignLast = QuaviNex.DataAlgorithm.MessageDigestAlgorithm5.GetMd5_32(strKeySignPost);
            dictPost.Add("key_sign", strKeySignLast);

            string strJson = QuaviNex.Common.JsonHelper.ToJson(dictPost);
            if ((strJson != null) && (strJson.Length > 0))
            {
                string strLog = String.Format("SaoBeiQueryMerchants(...) request strAPIPath = {0}, post parameter = {1}", strAPIPath, strJson);
                QuaviNex.Log.LogHelper.WriteDebugLog(typeof(SaoBeiPaymentAPI), strLog);

                string strFromData = QuaviNex.Core.HttpHelper.PostDataGetHtml(strAPIPath, strJson, true, null);
                if ((strFromData != null) && (strFromData.Length > 0))
                {
                    dictMerchantsQueryResult = QuaviNex.Common.JsonHelper.FromJson<Dictionary<string, string>>(strFromData);
                }

                // Unlike the request log above, this response log omits the URL.
                strLog = String.Format("SaoBeiQueryMerchants(...) respond, post parameter = {0}, return result: {1}", strJson, strFromData);
                QuaviNex.Log.LogHelper.WriteDebugLog(typeof(SaoBeiPaymentAPI), strLog);
            }

            return dictMerchantsQueryResult;
        }
    }
}
