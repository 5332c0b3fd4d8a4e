// Stand-in for the scan-to-pay gateway that BelleRa's SaoBeiPaymentAPI posts to. It is not the
// real service: a small HTTP server on 127.0.0.1 that keeps its orders in memory.
//
//   mono PayGateway.exe <port> <access_token> <merchant_no>
//
// It answers pay/100/barcodepay, pay/100/query, pay/100/refund and merchant/200/query (JSON
// posts) and serves the pay link open/wap/110/pay (opening it creates the order), under any base
// path. Every call's key_sign is checked against the access token given here. Nothing is ever
// paid by a payer: orders stay unpaid until POST /stub/markpaid?out_trade_no=... (or
// ?terminal_trace=...) marks one paid; only tests and tries make that call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace PayGateway
{
    class Order
    {
        public string OutTradeNo;
        public string MerchantNo;
        public string TerminalTrace;
        public string TerminalTime;
        public string TotalFee;
        // "unpaid", "paid", "failed" or "refunded"
        public string State;
    }

    class Program
    {
        private static string accessToken;
        private static string merchantNo;
        private static readonly List<Order> orders = new List<Order>();
        private static int orderCount = 0;

        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: mono PayGateway.exe <port> <access_token> <merchant_no>");
                return 1;
            }
            accessToken = args[1];
            merchantNo = args[2];

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            listener.Start();
            Console.WriteLine("PayGateway listening on http://127.0.0.1:" + args[0] + "/");

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string reply;
                try
                {
                    reply = Handle(context);
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    reply = ex.Message;
                }
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " -> " + context.Response.StatusCode + " " + reply);
                try
                {
                    byte[] data = Encoding.UTF8.GetBytes(reply);
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                    context.Response.Close();
                }
                catch (Exception ex)
                {
                    // The caller went away (its thread was aborted mid-request).
                    Console.WriteLine("  not answered: " + ex.Message);
                }
            }
        }

        private static string Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            if (request.HttpMethod == "GET" && path.EndsWith("/open/wap/110/pay"))
            {
                context.Response.ContentType = "text/html; charset=utf-8";
                return PayPage(context);
            }
            if (request.HttpMethod != "POST")
            {
                context.Response.StatusCode = 404;
                return "not found";
            }
            if (path == "/stub/markpaid")
            {
                return MarkPaid(context);
            }

            context.Response.ContentType = "application/json; charset=utf-8";
            Dictionary<string, string> post;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                string body = reader.ReadToEnd();
                Console.WriteLine("  " + body);
                post = JsonConvert.DeserializeObject<Dictionary<string, string>>(body);
            }
            Dictionary<string, string> answer;
            if (path.EndsWith("/pay/100/barcodepay"))
            {
                answer = BarCodePay(post);
            }
            else if (path.EndsWith("/pay/100/query"))
            {
                answer = Query(post);
            }
            else if (path.EndsWith("/pay/100/refund"))
            {
                answer = Refund(post);
            }
            else if (path.EndsWith("/merchant/200/query"))
            {
                answer = QueryMerchant(post);
            }
            else
            {
                context.Response.StatusCode = 404;
                return "not found";
            }
            return JsonConvert.SerializeObject(answer);
        }

        private static Dictionary<string, string> BarCodePay(Dictionary<string, string> post)
        {
            if (!SignOk(post, "access_token", "pay_ver", "pay_type", "service_id", "merchant_no", "terminal_id", "terminal_trace", "terminal_time", "auth_no", "total_fee"))
            {
                return BadSign();
            }
            Order order = NewOrder(post, Field(post, "terminal_time"));
            // A payer's payment code is a string of 16 to 24 digits; anything else is refused.
            if (!Regex.IsMatch(Field(post, "auth_no"), "^[0-9]{16,24}$"))
            {
                order.State = "failed";
                return Answer(order, "02", "付款码无效");
            }
            return Answer(order, "03", "等待用户付款");
        }

        private static Dictionary<string, string> Query(Dictionary<string, string> post)
        {
            if (!SignOk(post, "access_token", "pay_ver", "pay_type", "service_id", "merchant_no", "terminal_id", "terminal_trace", "terminal_time", "out_trade_no"))
            {
                return BadSign();
            }
            Order order;
            string outTradeNo = Field(post, "out_trade_no");
            if (outTradeNo.Length > 0)
            {
                order = orders.FirstOrDefault(o => o.OutTradeNo == outTradeNo);
            }
            else
            {
                order = orders.FirstOrDefault(o => o.TerminalTrace == Field(post, "pay_trace") && o.TerminalTime == Field(post, "pay_time"));
            }
            if (order == null || order.MerchantNo != Field(post, "merchant_no"))
            {
                return Answer(null, "02", "订单不存在");
            }
            switch (order.State)
            {
                case "paid":
                    return Answer(order, "01", "支付成功");
                case "unpaid":
                    return Answer(order, "03", "等待用户付款");
                case "refunded":
                    return Answer(order, "02", "订单已退款");
                default:
                    return Answer(order, "02", "支付失败");
            }
        }

        private static Dictionary<string, string> Refund(Dictionary<string, string> post)
        {
            if (!SignOk(post, "access_token", "pay_ver", "pay_type", "service_id", "merchant_no", "terminal_id", "terminal_trace", "terminal_time", "refund_fee", "out_trade_no"))
            {
                return BadSign();
            }
            Order order = orders.FirstOrDefault(o => o.OutTradeNo == Field(post, "out_trade_no") && o.MerchantNo == Field(post, "merchant_no"));
            if (order == null)
            {
                return Answer(null, "02", "订单不存在");
            }
            if (order.State != "paid")
            {
                return Answer(order, "02", "订单未支付，不能退款");
            }
            order.State = "refunded";
            Dictionary<string, string> answer = Answer(order, "01", "退款成功");
            answer["refund_fee"] = Field(post, "refund_fee");
            return answer;
        }

        private static Dictionary<string, string> QueryMerchant(Dictionary<string, string> post)
        {
            if (!SignOk(post, "key", "api_ver", "inst_no", "merchant_no", "trace_no"))
            {
                return BadSign();
            }
            if (Field(post, "merchant_no") != merchantNo)
            {
                return Answer(null, "02", "商户不存在");
            }
            Dictionary<string, string> answer = Answer(null, "01", "查询成功");
            answer["merchant_no"] = merchantNo;
            answer["inst_no"] = Field(post, "inst_no");
            answer["trace_no"] = Field(post, "trace_no");
            return answer;
        }

        // The page a payer's phone opens from the pay link: it creates the order (once per
        // terminal trace and time) and shows it waiting for payment.
        private static string PayPage(HttpListenerContext context)
        {
            Dictionary<string, string> query = new Dictionary<string, string>();
            foreach (string key in context.Request.QueryString.AllKeys)
            {
                query[key] = context.Request.QueryString[key];
            }
            if (!SignOk(query, "access_token", "merchant_no", "terminal_id", "terminal_time", "terminal_trace", "total_fee"))
            {
                context.Response.StatusCode = 403;
                return "<html><body><p>签名错误</p></body></html>";
            }
            string time = Field(query, "terminal_time");
            Order order = orders.FirstOrDefault(o => o.TerminalTrace == Field(query, "terminal_trace") && o.TerminalTime == time && o.MerchantNo == Field(query, "merchant_no"));
            if (order == null)
            {
                order = NewOrder(query, time);
            }
            return "<html><body><p>订单号 <span id=\"out_trade_no\">" + order.OutTradeNo + "</span></p><p>金额 <span id=\"total_fee\">" + order.TotalFee + "</span> 分</p><p id=\"state\">" + order.State + "</p></body></html>";
        }

        private static string MarkPaid(HttpListenerContext context)
        {
            string outTradeNo = context.Request.QueryString["out_trade_no"];
            string terminalTrace = context.Request.QueryString["terminal_trace"];
            Order order = orders.FirstOrDefault(o => o.State == "unpaid" && (outTradeNo != null ? o.OutTradeNo == outTradeNo : o.TerminalTrace == terminalTrace));
            if (order == null)
            {
                context.Response.StatusCode = 404;
                return "no unpaid order";
            }
            order.State = "paid";
            return order.OutTradeNo;
        }

        private static Order NewOrder(Dictionary<string, string> fields, string time)
        {
            orderCount++;
            Order order = new Order();
            order.OutTradeNo = DateTime.Now.ToString("yyyyMMddHHmmss") + orderCount.ToString("D6");
            order.MerchantNo = Field(fields, "merchant_no");
            order.TerminalTrace = Field(fields, "terminal_trace");
            order.TerminalTime = time;
            order.TotalFee = Field(fields, "total_fee");
            order.State = "unpaid";
            orders.Add(order);
            return order;
        }

        // key_sign is the lower-case hex MD5 of "name=value&..." over the signed fields in order,
        // followed by "&<keyName>=<access token>".
        private static bool SignOk(Dictionary<string, string> fields, string keyName, params string[] names)
        {
            string text = string.Join("&", names.Select(n => n + "=" + Field(fields, n))) + "&" + keyName + "=" + accessToken;
            using (MD5 md5 = MD5.Create())
            {
                string sign = string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
                return sign == Field(fields, "key_sign");
            }
        }

        private static Dictionary<string, string> BadSign()
        {
            Dictionary<string, string> answer = new Dictionary<string, string>();
            answer["return_code"] = "02";
            answer["return_msg"] = "签名错误";
            return answer;
        }

        private static Dictionary<string, string> Answer(Order order, string resultCode, string message)
        {
            Dictionary<string, string> answer = new Dictionary<string, string>();
            answer["return_code"] = "01";
            answer["return_msg"] = message;
            answer["result_code"] = resultCode;
            answer["out_trade_no"] = order == null ? "" : order.OutTradeNo;
            if (order != null)
            {
                answer["terminal_trace"] = order.TerminalTrace;
                answer["total_fee"] = order.TotalFee;
            }
            return answer;
        }

        private static string Field(Dictionary<string, string> fields, string name)
        {
            string value;
            return fields != null && fields.TryGetValue(name, out value) && value != null ? value : "";
        }
    }
}
