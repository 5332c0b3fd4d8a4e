using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using BelleRa;
using Xunit;

// Starts the gateway stand-in (stubs/PayGateway) where App.config points BelleRa.
public class PayGatewayFixture : IDisposable
{
    public const string Token = "token-for-tests", Merchant = "852100000000001";
    public readonly string BaseUrl;
    private readonly Process process;

    public PayGatewayFixture()
    {
        // Tests.dll.config names 127.0.0.1 and a port below the ephemeral range, free here.
        string address = ConfigurationManager.AppSettings["ZENRAREN_HTTP_API_ADDRESS"];
        BaseUrl = "http://" + address + "/";

        string folder = AppDomain.CurrentDomain.BaseDirectory.Replace(Path.Combine("tests", "bin"), Path.Combine("stubs", "PayGateway", "bin"));
        var ready = new ManualResetEventSlim();
        process = new Process { StartInfo = new ProcessStartInfo("mono", "PayGateway.exe " + address.Split(':')[1] + " " + Token + " " + Merchant) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true } };
        process.OutputDataReceived += (s, e) => { if (e.Data != null) ready.Set(); };
        process.Start();
        process.BeginOutputReadLine();
        Assert.True(ready.Wait(30000), "the gateway stand-in did not start");
        // A first request on a busy machine can take half a minute; make it here, not in a test.
        try
        {
            new WebClient().UploadString(BaseUrl + "lcsw/merchant/200/query", "{}");
        }
        catch (WebException)
        {
        }
    }

    public void Dispose()
    {
        process.Kill();
        process.Dispose();
    }
}

public class BelleRaTests : IClassFixture<PayGatewayFixture>
{
    const string Token = PayGatewayFixture.Token, Merchant = PayGatewayFixture.Merchant, Terminal = "30051100", AuthNo = "134567890123456789";
    readonly PayGatewayFixture gateway;
    readonly BlockingCollection<Tuple<Thread, object[]>> results = new BlockingCollection<Tuple<Thread, object[]>>();
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets a fresh trace and an empty
    /// results queue.
    /// </summary>
    readonly string trace = Guid.NewGuid().ToString("N");

    public BelleRaTests(PayGatewayFixture gateway)
    {
        this.gateway = gateway;
    }

    void Put(params object[] result)
    {
        // Records the thread as well, so Next can wait for the worker that made the callback to
        // finish.
        results.Add(Tuple.Create(Thread.CurrentThread, result));
    }

    // OnlinePaymentManager reports through the callback on its worker thread, and starts no
    // other call of that kind while the worker lives: wait for both.
    object[] Next()
    {
        Tuple<Thread, object[]> result;
        Assert.True(results.TryTake(out result, 60000), "no result within 60 s");
        Assert.True(result.Item1.Join(5000));
        return result.Item2;
    }

    static Dictionary<string, string> Reply(object[] result)
    {
        // The third callback argument is cast to a string dictionary; any other type throws
        // InvalidCastException here.
        return (Dictionary<string, string>)result[2];
    }

    // The stand-in's own call that marks this test's order paid; gives its order number.
    string MarkPaid()
    {
        for (int i = 0; ; i++)
        {
            try
            {
                return new WebClient().UploadString(gateway.BaseUrl + "stub/markpaid?terminal_trace=" + trace, "");
            }
            catch (WebException) when (i < 50)
            {
                Thread.Sleep(200);
            }
        }
    }

    // Opens the pay link as the payer's phone would; gives the order number.
    string OpenPayLink()
    {
        string link = OnlinePaymentManager.UserScanQRCodeToPay(Merchant, Terminal, Token, trace, "100", (p, m, d) => Put(p, m, d));
        Assert.StartsWith(gateway.BaseUrl, link);
        return Regex.Match(new WebClient().DownloadString(link), "id=\"out_trade_no\">(\\w+)<").Groups[1].Value;
    }

    [Fact]
    public void BarCodePayIsReportedPaidOnceTheOrderIsPaid()
    {
        OnlinePaymentManager.BarCodePay(Merchant, Terminal, Token, trace, AuthNo, "100", (p, m, d) => Put(p, m, d));
        string order = MarkPaid();
        object[] result = Next();
        Assert.True((bool)result[0]);
        Assert.Equal(order, Reply(result)["out_trade_no"]);
    }

    [Fact]
    public void BarCodePayLeftUnpaidThroughEveryPollIsNotReportedPaid()
    {
        OnlinePaymentManager.BarCodePay(Merchant, Terminal, Token, trace, AuthNo, "100", (p, m, d) => Put(p, m, d));
        // Fifteen polls five seconds apart, with nobody paying.
        Tuple<Thread, object[]> result;
        // The 120 s timeout covers the fifteen polls (about 75 s) plus request time.
        Assert.True(results.TryTake(out result, 120000) && result.Item1.Join(5000));
        Assert.False((bool)result.Item2[0]);
    }

    [Fact]
    public void FailedBarCodePayIsNotReportedPaid()
    {
        OnlinePaymentManager.BarCodePay(Merchant, Terminal, Token, trace, "12345", "100", (p, m, d) => Put(p, m, d));
        object[] result = Next();
        Assert.False((bool)result[0]);
        Assert.Equal("02", Reply(result)["result_code"]);
    }

    [Fact]
    public void WrongAccessTokenIsRefused()
    {
        OnlinePaymentManager.BarCodePay(Merchant, Terminal, "wrong-token", trace, AuthNo, "100", (p, m, d) => Put(p, m, d));
        object[] result = Next();
        Assert.False((bool)result[0]);
        Assert.Equal("02", Reply(result)["return_code"]);
    }

    [Fact]
    public void UserScanQRCodeToPayIsReportedPaidOnceThePayerPays()
    {
        string order = OpenPayLink();
        Assert.Equal(order, MarkPaid());
        Assert.True((bool)Next()[0]);
    }

    [Fact]
    public void StopCurrentUserScanQRCodeToPayEndsThePoll()
    {
        OpenPayLink();
        // Once the poll is stopped, paying the order must bring no callback within 7 s, which is
        // longer than the five-second interval between polls.
        Assert.True(OnlinePaymentManager.StopCurrentUserScanQRCodeToPay());
        MarkPaid();
        Tuple<Thread, object[]> result;
        Assert.False(results.TryTake(out result, 7000));
    }

    [Fact]
    public void BarCodePayDuringAPayLinkPollKeepsEachOrderAndCallbackApart()
    {
        string order = OpenPayLink();
        var barCode = new BlockingCollection<Tuple<Thread, object[]>>();
        // This call has its own queue and trace, so its failure callback cannot be mistaken for
        // the pay-link result, and MarkPaid with this test's trace still finds the pay-link order.
        OnlinePaymentManager.BarCodePay(Merchant, Terminal, Token, Guid.NewGuid().ToString("N"), "12345", "100", (p, m, d) => barCode.Add(Tuple.Create(Thread.CurrentThread, new object[] { p, m, d })));
        Tuple<Thread, object[]> failed;
        Assert.True(barCode.TryTake(out failed, 60000) && failed.Item1.Join(5000));
        Assert.False((bool)failed.Item2[0]);
        Assert.Equal(order, MarkPaid());
        object[] result = Next();
        Assert.True((bool)result[0]);
        Assert.Equal(order, Reply(result)["out_trade_no"]);
    }

    [Fact]
    public void PayQueryAnswersPaid()
    {
        string order = OpenPayLink();
        // Stopping the poll before paying keeps a pay-link callback from reaching results ahead of
        // PayQuery's.
        OnlinePaymentManager.StopCurrentUserScanQRCodeToPay();
        MarkPaid();
        OnlinePaymentManager.PayQuery(Merchant, Terminal, Token, trace, order, (c, m, d) => Put(c, m, d));
        Assert.Equal("01", Next()[0]);
    }

    [Fact]
    public void PayRefundRefundsAPaidOrder()
    {
        string order = OpenPayLink();
        OnlinePaymentManager.StopCurrentUserScanQRCodeToPay();
        MarkPaid();
        OnlinePaymentManager.PayRefund(PayType.PayType_WeChat, Merchant, Terminal, Token, trace, "100", order, (c, m, d) => Put(c, m, d));
        Assert.Equal("01", Next()[0]);
    }

    [Fact]
    public void PayRefundOfAnUnpaidOrderFails()
    {
        string order = OpenPayLink();
        OnlinePaymentManager.StopCurrentUserScanQRCodeToPay();
        OnlinePaymentManager.PayRefund(PayType.PayType_WeChat, Merchant, Terminal, Token, trace, "100", order, (c, m, d) => Put(c, m, d));
        Assert.Equal("02", Reply(Next())["result_code"]);
    }

    [Fact]
    public void QueryMerchantsAnswersTheMerchant()
    {
        OnlinePaymentManager.QueryMerchants("52100001", trace, Merchant, Token, (c, m, d) => Put(c, m, d));
        Assert.Equal("01", Next()[0]);
    }
}
