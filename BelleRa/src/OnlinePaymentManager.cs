/*
 * Runs five kinds of payment-gateway request, each on its own background thread: scanned-code
 * payment, pay-link payment, order query, refund and merchant query. Each reports through a
 * callback supplied by the caller. A public method checks its kind's thread, stores the callback
 * in a static slot and hands the arguments to a Start method. That method copies them into a
 * static info object and starts a thread. The thread reads that object, calls SaoBeiPaymentAPI,
 * checks return_code and result_code in the reply dictionary, and invokes the stored callback.
 */
using System.Collections.Generic;
using System.Threading;

using BelleRa.Model;

using QuaviNex.Log;

namespace BelleRa
{
    /// <summary>
    /// Each public call stores its callback in a static field and starts at most one background
    /// thread per kind of request; results arrive on that background thread, not the caller's.
    /// A call made while its kind's thread is alive is refused through its own callback, at once.
    /// </summary>
    public class OnlinePaymentManager
    {
        #region 方法

        /// <summary>
        /// 公开的扫码支付方法
        /// </summary>
        /// <param name="merchant_no">商户号</param>
        /// <param name="terminal_id">终端号</param>
        /// <param name="access_token">接入密钥</param>
        /// <param name="terminal_trace">终端流水号</param>
        /// <param name="auth_no">付款码</param>
        /// <param name="total_fee">交易金额（按分记，如100是1元）</param>
        /// <param name="delegateBarCodePayResult">结果返回委托</param>
        public static void BarCodePay(string merchant_no, string terminal_id, string access_token, string terminal_trace, string auth_no, string total_fee, OnlinePaymentBarCodePayResultDelegate delegateBarCodePayResult)
        {
            // While a payment thread is still alive, this call starts nothing: the running payment
            // keeps its callback, and this one is told the payment was not made.
            if ((m_threadBarCodePay != null) && (m_threadBarCodePay.IsAlive))
            {
                // The busy reply carries a null dictionary, so callbacks must handle null here as
                // well as when the gateway sends nothing back.
                if (delegateBarCodePayResult != null) delegateBarCodePayResult(false, "支付失败", null);
                return;
            }
            // Each accepted call replaces the single stored callback for this kind. The worker
            // reads the slot only when it finishes, so it is set before the thread starts.
            delegateOnlinePaymentBarCodePayResult = delegateBarCodePayResult;

            // The bool that StartBarCodePayThread returns is dropped; the outcome reaches the
            // caller only through the callback.
            StartBarCodePayThread(merchant_no, terminal_id, access_token, terminal_trace, auth_no, total_fee);
        }

        /// <summary>
        /// 公开的查询交易方法
        /// </summary>
        /// <param name="merchant_no">商户号</param>
        /// <param name="terminal_id">终端号</param>
        /// <param name="access_token">接入密钥</param>
        /// <param name="terminal_trace">终端流水号</param>
        /// <param name="out_trade_no">商户订单号</param>
        /// <param name="delegatePayQueryResult">结果返回委托</param>
        public static void PayQuery(string merchant_no, string terminal_id, string access_token, string terminal_trace, string out_trade_no, OnlinePaymentPayQueryResultDelegate delegatePayQueryResult)
        {
            // A query already running keeps its callback. The new call gets "02" and the
            // failed-payment text at once, with null details, and sends no request.
            if ((m_threadPayQuery != null) && (m_threadPayQuery.IsAlive))
            {
                if (delegatePayQueryResult != null) delegatePayQueryResult("02", "支付失败", null);
                return;
            }
            // Set before the thread starts, because ThreadPayQueryMethod reads this slot once its
            // single request returns.
            delegateOnlinePaymentPayQueryResult = delegatePayQueryResult;

            StartPayQueryThread(merchant_no, terminal_id, access_token, terminal_trace, out_trade_no);
        }

        /// <summary>
        /// 公开的退款交易方法
        /// 支付类型：
        /// 微信（pay_type：01，service_id：0010, 000）；  
        /// 支付宝（pay_type：02，service_id：0020 ,000）；
        /// 现金（pay_type：03，service_id：040）
        /// QQ钱包pay_type：04，service_id：0060，000）（暂不需支持）
        /// 京东钱包（pay_type：05，service_id：080，000）（暂不需支持）
        /// 大众点评（pay_type：06，service_id：0090，000）（暂不需支持）
        /// 银联二维码（pay_type：07，service_id：110，000）（暂不需支持）
        /// </summary>
        /// <param name="pay_type">支付类型</param>
        /// <param name="merchant_no">商户号</param>
        /// <param name="terminal_id">终端号</param>
        /// <param name="access_token">接入密钥</param>
        /// <param name="terminal_trace">终端流水号</param>
        /// <param name="refund_fee">退款金额（按分计，如500是5元）</param>
        /// <param name="out_trade_no">原网关交易生成的订单号</param>
        /// <param name="delegatePayRefundResult">结果返回委托</param>
        public static void PayRefund(PayType pay_type, string merchant_no, string terminal_id, string access_token, string terminal_trace, string refund_fee, string out_trade_no, OnlinePaymentPayRefundResultDelegate delegatePayRefundResult)
        {
            // While a refund thread is alive, the running refund keeps its callback and this call
            // is told the refund was not made.
            if ((m_threadPayRefund != null) && (m_threadPayRefund.IsAlive))
            {
                // The busy reply uses "02", the refund-failed text and a null dictionary, the same
                // shape as a refund the gateway did not accept.
                if (delegatePayRefundResult != null) delegatePayRefundResult("02", "退款失败", null);
                return;
            }
            // Stored before the thread starts, because ThreadPayRefundMethod reads it after the
            // gateway replies.
            delegateOnlinePaymentPayRefundResult = delegatePayRefundResult;

            StartPayRefundThread(pay_type, merchant_no, terminal_id, access_token, terminal_trace, refund_fee, out_trade_no);
        }

        /// <summary>
        /// 公开的用户扫码支付方法
        /// </summary>
        /// <param name="merchant_no">商户号</param>
        /// <param name="terminal_id">终端号</param>
        /// <param name="access_token">接入密钥</param>
        /// <param name="terminal_trace">终端流水号</param>
        /// <param name="total_fee">交易金额（按分记，如100是1元）</param>
        /// <param name="delegateBarCodePayResult">结果返回委托</param>
        public static string UserScanQRCodeToPay(string merchant_no, string terminal_id, string access_token, string terminal_trace, string total_fee, OnlinePaymentBarCodePayResultDelegate delegateBarCodePayResult)
        {
            // While a pay-link thread is alive, no new link is made: the running poll keeps its
            // order and callback, and this call is told the payment was not made.
            if ((m_threadUserScanQRCodeToPay != null) && (m_threadUserScanQRCodeToPay.IsAlive))
            {
                // Besides the callback, the busy case returns an empty string, so a caller that
                // gets "" has no link to show.
                if (delegateBarCodePayResult != null) delegateBarCodePayResult(false, "支付失败", null);
                return "";
            }
            // Set before polling starts. StopCurrentUserScanQRCodeToPay clears this same slot to
            // silence the poll.
            delegateOnlinePaymentUserScanQRCodeToPayResult = delegateBarCodePayResult;

            string strSystemTime = "";
            // Builds the signed link locally, with no network call. The timestamp signed into it
            // comes back through strSystemTime and is handed to the poll, which sends it as
            // pay_time together with the trace so the query refers to the order made from this
            // link.
            string strQRCodeData = SaoBeiPaymentAPI.SaoBeiWapSDKPayGetURL(merchant_no, terminal_id, access_token, terminal_trace, total_fee, out strSystemTime);
            // Polling starts right after the link is built.
            StartUserScanQRCodeToPayThread(merchant_no, terminal_id, access_token, terminal_trace, total_fee, strSystemTime);
            // The link is returned while polling runs; the payment result arrives later through
            // the callback, after at most 15 polls.
            return strQRCodeData;
        }

        /// <summary>
        /// 公开的停止当前的用户扫码支付方法
        /// </summary>
        public static bool StopCurrentUserScanQRCodeToPay()
        {
            // True only when a live poll thread was found and aborted; false means nothing was
            // running, though the callback is cleared either way.
            bool isSuccess = false;
            // The pay link's callback is cleared first so a thread that finishes before the abort
            // lands reports nothing; a scanned-code payment keeps its own.
            delegateOnlinePaymentUserScanQRCodeToPayResult = null;
            if (m_threadUserScanQRCodeToPay != null && m_threadUserScanQRCodeToPay.IsAlive)
            {
                // Clearing the field after the abort lets the next UserScanQRCodeToPay start a new
                // poll at once, without its IsAlive check seeing the old thread.
                m_threadUserScanQRCodeToPay.Abort();
                m_threadUserScanQRCodeToPay = null;
                isSuccess = true;
            }

            return isSuccess;
        }

        /// <summary>
        /// 公开的扫呗查询商户方法
        /// </summary>
        /// <param name="inst_no">机构号</param>
        /// <param name="trace_no">终端流水号</param>
        /// <param name="merchant_no">商户号</param>
        /// <param name="access_token">接入密钥</param>
        /// <param name="delegatePayQueryResult">结果返回委托</param>
        public static void QueryMerchants(string inst_no, string trace_no, string merchant_no, string access_token, OnlinePaymentMerchantsQueryResultDelegate delegatePayQueryResult)
        {
            // The busy reply uses "02", the failed-query text and null details, and no request is
            // sent.
            if ((m_threadMerchantsQuery != null) && (m_threadMerchantsQuery.IsAlive))
            {
                if (delegatePayQueryResult != null) delegatePayQueryResult("02", "查询失败", null);
                return;
            }
            delegateOnlinePaymentMerchantsQueryResult = delegatePayQueryResult;

            StartMerchantsQueryThread(inst_no, trace_no, merchant_no, access_token);
        }
        #endregion

        #region 数据结构

        /// <summary>
        /// Each info object is one static instance reused for every request of its kind. The Start
        /// method overwrites its fields and the worker reads them, and the public methods only
        /// reach Start when that kind's thread is not alive.
        /// </summary>
        private static BarCodePayInfo m_barCodePayInfo = new BarCodePayInfo();
        /// <summary>
        /// The pay-link flow has its own info object, so a scanned-code payment and a pay-link poll
        /// do not share fields.
        /// </summary>
        private static BarCodePayInfo m_userScanQRCodeToPayInfo = new BarCodePayInfo();
        private static PayQueryInfo m_payQueryInfo = new PayQueryInfo();
        private static PayRefundInfo m_payRefundInfo = new PayRefundInfo();
        private static MerchantsQueryInfo m_merchantsQueryInfo = new MerchantsQueryInfo();

        #endregion

        #region 委托

        /// <summary>
        /// isPayStatus is true only when the gateway reported result_code "01". The dictionary is
        /// the raw reply of whichever call decided the result, or null.
        /// </summary>
        public delegate void OnlinePaymentBarCodePayResultDelegate(bool isPayStatus, string return_msg, Dictionary<string, string> dictBarCodePayResult);
        /// <summary>
        /// result_code is the gateway's code passed through, or "02" when the reply was empty, had
        /// no result_code, or its return_code was not "01".
        /// </summary>
        public delegate void OnlinePaymentPayQueryResultDelegate(string result_code, string return_msg, Dictionary<string, string> dictPayQueryResult);
        public delegate void OnlinePaymentPayRefundResultDelegate(string result_code, string return_msg, Dictionary<string, string> dictPayRefundResult);

        public delegate void OnlinePaymentMerchantsQueryResultDelegate(string result_code, string return_msg, Dictionary<string, string> dictPayQueryResult);

        /// <summary>
        /// One callback slot per kind, read by its worker when it finishes. Scanned-code and
        /// pay-link payment share a delegate type but keep separate slots.
        /// </summary>
        private static OnlinePaymentBarCodePayResultDelegate delegateOnlinePaymentBarCodePayResult = null;
        private static OnlinePaymentBarCodePayResultDelegate delegateOnlinePaymentUserScanQRCodeToPayResult = null;
        private static OnlinePaymentPayQueryResultDelegate delegateOnlinePaymentPayQueryResult = null;
        private static OnlinePaymentPayRefundResultDelegate delegateOnlinePaymentPayRefundResult = null;
        private static OnlinePaymentMerchantsQueryResultDelegate delegateOnlinePaymentMerchantsQueryResult = null;

        #endregion

        #region 私有变量

        /// <summary>
        /// Each field holds the last thread started for its kind. A null field, or one whose
        /// IsAlive is false, means the kind is free; this is how the public methods tell busy from
        /// idle.
        /// </summary>
        private static Thread m_threadBarCodePay = null;
        private static Thread m_threadUserScanQRCodeToPay = null;
        private static Thread m_threadPayQuery = null;
        private static Thread m_threadPayRefund = null;
        private static Thread m_threadMerchantsQuery = null;
        #endregion

        #region 私有方法
        /// <summary>
        /// 启动线程
        /// </summary>
        private static bool StartBarCodePayThread(string merchant_no, string terminal_id, string access_token, string terminal_trace, string auth_no, string total_fee)
        {
            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartBarCodePayThread()");

            bool isSuccess = false;

            // When a thread is already running, this returns true and leaves m_barCodePayInfo
            // untouched. The query, refund and merchant starters return false in the same case.
            if ((m_threadBarCodePay != null) && (m_threadBarCodePay.IsAlive))
            {
                isSuccess = true;
                return isSuccess;
            }

            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartBarCodePayThread() begin");

            // All fields are written before Start, so the new thread sees the whole request.
            m_barCodePayInfo.m_merchant_no = merchant_no;
            m_barCodePayInfo.m_terminal_id = terminal_id;
            m_barCodePayInfo.m_access_token = access_token;
            m_barCodePayInfo.m_terminal_trace = terminal_trace;
            m_barCodePayInfo.m_auth_no = auth_no;
            m_barCodePayInfo.m_total_fee = total_fee;

            //启动线程
            ThreadStart startThreadBarCodePay = new ThreadStart(ThreadBarCodePayMethod);
            m_threadBarCodePay = new Thread(startThreadBarCodePay);
            m_threadBarCodePay.Start();

            isSuccess = true;
            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartBarCodePayThread() end");
            return isSuccess;
        }

        /// <summary>
        /// Sends the scanned-code payment, then decides the outcome. A result other than "03" is
        /// taken from the pay reply at once; "03" starts a poll of up to 15 queries on the
        /// out_trade_no from that reply. Trace: if every query says "02", each one records a
        /// failure and the loop goes on. After 15 queries and 15 sleeps, about 75 seconds plus
        /// request time, the callback gets false, the latest "02" message and the final query
        /// reply.
        /// </summary>
        private static void ThreadBarCodePayMethod()
        {
            // Runs on the worker thread; reads the payment's info object, so the fields must not
            // change until this call returns.
            Dictionary<string, string> dictBarCodePayResult = SaoBeiPaymentAPI.SaoBeiBarCodePay(m_barCodePayInfo.m_merchant_no, m_barCodePayInfo.m_terminal_id, m_barCodePayInfo.m_access_token, m_barCodePayInfo.m_terminal_trace, m_barCodePayInfo.m_auth_no, m_barCodePayInfo.m_total_fee);

            bool isPayStatus = false;
            // isQueryStatus chooses which dictionary goes to the callback: true once any query
            // gave "01" or "02", false otherwise.
            bool isQueryStatus = false;
            // This default text stays when the reply is empty, return_code is not "01",
            // result_code is absent, or no poll answer decides the result.
            string return_msg = "支付失败";
            Dictionary<string, string> dictPayQueryResult = null;

            //1.返回数据解析确认                
            if ((dictBarCodePayResult != null) && (dictBarCodePayResult.Count > 0))
            {
                // result_code is read only when return_code is "01"; return_code "02" or any other
                // value leaves the failure defaults.
                if (dictBarCodePayResult.ContainsKey("return_code"))
                {
                    string return_code = dictBarCodePayResult["return_code"];
                    //2.通信成功
                    if (return_code == "01")
                    {
                        if (dictBarCodePayResult.ContainsKey("result_code"))
                        {
                            string result_code = dictBarCodePayResult["result_code"];
                            string out_trade_no = dictBarCodePayResult["out_trade_no"];
                            //3.交易状态未知,需要循环查询
                            if (result_code == "03")
                            {
                                // Each query is followed by a 5000 ms sleep, and only "01" leaves
                                // the loop early, so the longest wait is about 75 seconds of sleep
                                // plus 15 request times.
                                for (int nIndex = 0; nIndex < 15; nIndex++)
                                {
                                    // Queries by the gateway order number from the pay reply with
                                    // no trace time, so no pay_trace or pay_time is sent.
                                    dictPayQueryResult = SaoBeiPaymentAPI.SaoBeiPayQuery(m_barCodePayInfo.m_merchant_no, m_barCodePayInfo.m_terminal_id, m_barCodePayInfo.m_access_token, m_barCodePayInfo.m_terminal_trace, out_trade_no, null);

                                    if ((dictPayQueryResult != null) && (dictPayQueryResult.Count > 0))
                                    {
                                        string query_return_code = dictPayQueryResult["return_code"];
                                        if ((query_return_code == "01") && (dictPayQueryResult.ContainsKey("result_code")))
                                        {
                                            string query_result_code = dictPayQueryResult["result_code"];
                                            if (query_result_code == "01")
                                            {
                                                //4.支付成功，不需要询问,弹出支付成功                                                
                                                isPayStatus = true;
                                                isQueryStatus = true;
                                                return_msg = dictPayQueryResult["return_msg"];
                                                break;
                                            }
                                            else if (query_result_code == "02")
                                            {
                                                //5.用户支付失败，等待输入新的付款码
                                                isPayStatus = false;
                                                // A failed answer does not end the loop; a later
                                                // "01" still turns the outcome into success.
                                                isQueryStatus = true;
                                                return_msg = dictPayQueryResult["return_msg"];
                                            }
                                        }
                                    }

                                    //延迟5秒询问
                                    Thread.Sleep(5000);
                                }
                            }
                            else
                            {
                                // Any result other than "03" is reported directly from the pay
                                // reply with no polling; only "01" is paid.
                                isPayStatus = (result_code == "01");
                                isQueryStatus = false;
                                return_msg = dictBarCodePayResult["return_msg"];
                            }
                        }
                    }
                    else if (return_code == "02")
                    {
                        //通信失败
                        isPayStatus = false;
                    }
                }
            }

            //将支付状态返回给调用者
            if (delegateOnlinePaymentBarCodePayResult != null)
            {
                // With no deciding query answer, isQueryStatus is still false and the original pay
                // reply is sent. For example, a "03" pay reply followed by 15 empty queries
                // reports false, the default failure text and the pay reply.
                if (isQueryStatus == false)
                {
                    delegateOnlinePaymentBarCodePayResult(isPayStatus, return_msg, dictBarCodePayResult);
                }
                else
                {
                    delegateOnlinePaymentBarCodePayResult(isPayStatus, return_msg, dictPayQueryResult);
                }
            }
        }








        /// <summary>
        /// 启动线程
        /// </summary>
        private static bool StartPayQueryThread(string merchant_no, string terminal_id, string access_token, string terminal_trace, string out_trade_no)
        {
            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartPayQueryThread()");

            bool isSuccess = false;

            // Returns false when busy and leaves m_payQueryInfo unchanged; PayQuery has already
            // refused that case before calling.
            if ((m_threadPayQuery != null) && (m_threadPayQuery.IsAlive))
            {
                isSuccess = false;
                return isSuccess;
            }

            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartPayQueryThread() begin");

            // Filled before Start; the worker reads these fields for its single request.
            m_payQueryInfo.m_merchant_no = merchant_no;
            m_payQueryInfo.m_terminal_id = terminal_id;
            m_payQueryInfo.m_access_token = access_token;
            m_payQueryInfo.m_terminal_trace = terminal_trace;
            m_payQueryInfo.m_out_trade_no = out_trade_no;

            //启动线程
            ThreadStart startThreadPayQuery = new ThreadStart(ThreadPayQueryMethod);
            m_threadPayQuery = new Thread(startThreadPayQuery);
            m_threadPayQuery.Start();

            isSuccess = true;
            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartPayQueryThread() end");
            return isSuccess;
        }

        /// <summary>
        /// Makes one query with no polling and no trace time, then passes the gateway's result_code
        /// and return_msg to the callback. An empty reply, or a return_code other than "01", yields
        /// "02" with the failed-payment text and the reply as received, which may be null.
        /// </summary>
        private static void ThreadPayQueryMethod()
        {
            string result_code = "02";
            string return_msg = "支付失败";

            Dictionary<string, string> dictPayQueryResult = SaoBeiPaymentAPI.SaoBeiPayQuery(m_payQueryInfo.m_merchant_no, m_payQueryInfo.m_terminal_id, m_payQueryInfo.m_access_token, m_payQueryInfo.m_terminal_trace, m_payQueryInfo.m_out_trade_no, null);

            //1.返回数据解析确认                
            if ((dictPayQueryResult != null) && (dictPayQueryResult.Count > 0))
            {
                string query_return_code = dictPayQueryResult["return_code"];
                if ((query_return_code == "01") && (dictPayQueryResult.ContainsKey("result_code")))
                {
                    // Passed through unchanged, so the callback can see any code the gateway
                    // returns, not only "01" or "02".
                    result_code = dictPayQueryResult["result_code"];
                    return_msg = dictPayQueryResult["return_msg"];
                }
            }

            //将支付状态返回给调用者
            if (delegateOnlinePaymentPayQueryResult != null)
            {
                delegateOnlinePaymentPayQueryResult(result_code, return_msg, dictPayQueryResult);
            }
        }









        /// <summary>
        /// 启动线程
        /// </summary>
        private static bool StartPayRefundThread(PayType pay_type, string merchant_no, string terminal_id, string access_token, string terminal_trace, string refund_fee, string out_trade_no)
        {
            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartPayRefundThread()");

            bool isSuccess = false;

            // Returns false when busy, leaving m_payRefundInfo holding the running refund.
            if ((m_threadPayRefund != null) && (m_threadPayRefund.IsAlive))
            {
                isSuccess = false;
                return isSuccess;
            }

            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartPayRefundThread() begin");

            // The pay type is stored as the enum; SaoBeiPayRefund turns it into the gateway's
            // pay_type code.
            m_payRefundInfo.m_pay_type = pay_type;
            m_payRefundInfo.m_merchant_no = merchant_no;
            m_payRefundInfo.m_terminal_id = terminal_id;
            m_payRefundInfo.m_access_token = access_token;
            m_payRefundInfo.m_terminal_trace = terminal_trace;
            m_payRefundInfo.m_refund_fee = refund_fee;
            m_payRefundInfo.m_out_trade_no = out_trade_no;

            //启动线程
            ThreadStart startThreadPayRefund = new ThreadStart(ThreadPayRefundMethod);
            m_threadPayRefund = new Thread(startThreadPayRefund);
            m_threadPayRefund.Start();

            isSuccess = true;
            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartPayRefundThread() end");
            return isSuccess;
        }

        /// <summary>
        /// Sends one refund request and reports it the same way ThreadPayQueryMethod reports a
        /// query. It passes the gateway's result_code and return_msg when return_code is "01" and
        /// result_code is present; otherwise it reports "02" with the refund-failed text.
        /// </summary>
        private static void ThreadPayRefundMethod()
        {
            string result_code = "02";
            string return_msg = "退款失败";

            Dictionary<string, string> dictPayRefundResult = SaoBeiPaymentAPI.SaoBeiPayRefund(m_payRefundInfo.m_pay_type, m_payRefundInfo.m_merchant_no, m_payRefundInfo.m_terminal_id, m_payRefundInfo.m_access_token, m_payRefundInfo.m_terminal_trace, m_payRefundInfo.m_refund_fee, m_payRefundInfo.m_out_trade_no);
            //1.返回数据解析确认                
            if ((dictPayRefundResult != null) && (dictPayRefundResult.Count > 0))
            {
                string refund_return_code = dictPayRefundResult["return_code"];
                if ((refund_return_code == "01") && (dictPayRefundResult.ContainsKey("result_code")))
                {
                    result_code = dictPayRefundResult["result_code"];
                    return_msg = dictPayRefundResult["return_msg"];
                }
            }

            //将退款状态返回给调用者
            if (delegateOnlinePaymentPayRefundResult != null)
            {
                delegateOnlinePaymentPayRefundResult(result_code, return_msg, dictPayRefundResult);
            }
        }








        /// <summary>
        /// 启动线程
        /// </summary>
        private static bool StartUserScanQRCodeToPayThread(string merchant_no, string terminal_id, string access_token, string terminal_trace, string total_fee, string strSystemTime)
        {
            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartUserScanQRCodeToPayThread()");

            bool isSuccess = false;

            // Returns true without restarting when a pay-link thread is alive, leaving its info
            // holding the older order.
            if ((m_threadUserScanQRCodeToPay != null) && (m_threadUserScanQRCodeToPay.IsAlive))
            {
                isSuccess = true;
                return isSuccess;
            }

            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartUserScanQRCodeToPayThread() begin");

            // The trace time comes from the link builder, so the poll sends the same timestamp
            // that was signed into the link.
            m_userScanQRCodeToPayInfo.m_merchant_no = merchant_no;
            m_userScanQRCodeToPayInfo.m_terminal_id = terminal_id;
            m_userScanQRCodeToPayInfo.m_access_token = access_token;
            m_userScanQRCodeToPayInfo.m_terminal_trace = terminal_trace;
            // Only this flow sets the trace time.
            m_userScanQRCodeToPayInfo.m_terminal_trace_time = strSystemTime;
            m_userScanQRCodeToPayInfo.m_total_fee = total_fee;

            //启动线程
            ThreadStart startThreadUserScanQRCodeToPay = new ThreadStart(ThreadUserScanQRCodeToPayMethod);
            m_threadUserScanQRCodeToPay = new Thread(startThreadUserScanQRCodeToPay);
            m_threadUserScanQRCodeToPay.Start();

            isSuccess = true;
            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartUserScanQRCodeToPayThread() end");
            return isSuccess;
        }

        /// <summary>
        /// Polls up to 15 times, five seconds apart, for the order made from the pay link. The
        /// order is identified by trace and trace time, with an empty out_trade_no. Only "01" ends
        /// the loop early. "02" records a failure and polling continues, so a later "01" still
        /// wins. If no query decides, the callback gets false, the default text and the final query
        /// reply.
        /// </summary>
        private static void ThreadUserScanQRCodeToPayMethod()
        {
            bool isPayStatus = false;
            string return_msg = "支付失败";
            Dictionary<string, string> dictPayQueryResult = null;

            for (int nIndex = 0; nIndex < 15; nIndex++)
            {
                // The non-empty trace time makes SaoBeiPayQuery add pay_trace and pay_time to the
                // request.
                dictPayQueryResult = SaoBeiPaymentAPI.SaoBeiPayQuery(m_userScanQRCodeToPayInfo.m_merchant_no, m_userScanQRCodeToPayInfo.m_terminal_id, m_userScanQRCodeToPayInfo.m_access_token, m_userScanQRCodeToPayInfo.m_terminal_trace, "", m_userScanQRCodeToPayInfo.m_terminal_trace_time);

                if ((dictPayQueryResult != null) && (dictPayQueryResult.Count > 0))
                {
                    string query_return_code = dictPayQueryResult["return_code"];
                    if ((query_return_code == "01") && (dictPayQueryResult.ContainsKey("result_code")))
                    {
                        string query_result_code = dictPayQueryResult["result_code"];
                        if (query_result_code == "01")
                        {
                            //4.支付成功，不需要询问,弹出支付成功                                                
                            isPayStatus = true;
                            return_msg = dictPayQueryResult["return_msg"];
                            break;
                        }
                        else if (query_result_code == "02")
                        {
                            //5.用户支付失败，等待输入新的付款码
                            isPayStatus = false;
                            return_msg = dictPayQueryResult["return_msg"];
                        }
                    }
                }

                //延迟5秒询问
                Thread.Sleep(5000);
            }

            //将支付状态返回给调用者
            if (delegateOnlinePaymentUserScanQRCodeToPayResult != null)
            {
                // The slot is read only at the end, so a stop that cleared it before this point
                // suppresses the result.
                delegateOnlinePaymentUserScanQRCodeToPayResult(isPayStatus, return_msg, dictPayQueryResult);
            }
        }























        /// <summary>
        /// 启动线程
        /// </summary>
        private static bool StartMerchantsQueryThread(string inst_no, string trace_no, string merchant_no, string access_token)
        {
            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartMerchantsQueryThread()");

            bool isSuccess = false;

            // Returns false when busy, leaving m_merchantsQueryInfo holding the running query.
            if ((m_threadMerchantsQuery != null) && (m_threadMerchantsQuery.IsAlive))
            {
                isSuccess = false;
                return isSuccess;
            }

            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartMerchantsQueryThread() begin");

            // Filled before Start for ThreadMerchantsQueryMethod to read.
            m_merchantsQueryInfo.m_merchant_no = merchant_no;
            m_merchantsQueryInfo.m_inst_no = inst_no;
            m_merchantsQueryInfo.m_access_token = access_token;
            m_merchantsQueryInfo.m_trace_no = trace_no;

            //启动线程
            ThreadStart startThreadMerchantsQuery = new ThreadStart(ThreadMerchantsQueryMethod);
            m_threadMerchantsQuery = new Thread(startThreadMerchantsQuery);
            m_threadMerchantsQuery.Start();

            isSuccess = true;
            LogHelper.WriteDebugLog(typeof(OnlinePaymentManager), "StartMerchantsQueryThread() end");
            return isSuccess;
        }

        /// <summary>
        /// Makes one merchant query and reports it like the order query. It passes the gateway's
        /// codes when return_code is "01" and a result_code is present; otherwise it reports "02"
        /// with the failed-query text.
        /// </summary>
        private static void ThreadMerchantsQueryMethod()
        {
            string result_code = "02";
            string return_msg = "查询失败";

            Dictionary<string, string> dictMerchantsQueryResult = SaoBeiPaymentAPI.SaoBeiQueryMerchants(m_merchantsQueryInfo.m_inst_no, m_merchantsQueryInfo.m_trace_no, m_merchantsQueryInfo.m_merchant_no, m_merchantsQueryInfo.m_access_token);
            //1.返回数据解析确认                
            if ((dictMerchantsQueryResult != null) && (dictMerchantsQueryResult.Count > 0))
            {
                string query_return_code = dictMerchantsQueryResult["return_code"];
                if ((query_return_code == "01") && (dictMerchantsQueryResult.ContainsKey("result_code")))
                {
                    result_code = dictMerchantsQueryResult["result_code"];
                    return_msg = dictMerchantsQueryResult["return_msg"];
                }
            }

            //将查询结果返回给调用者
            if (delegateOnlinePaymentMerchantsQueryResult != null)
            {
                delegateOnlinePaymentMerchantsQueryResult(result_code, return_msg, dictMerchantsQueryResult);
            }
        }

        #endregion
    }
}
