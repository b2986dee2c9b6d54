/*
 * Checks what the main window does at sign-in and at start, each test with a fresh host. Signing
 * in fills the form's cookie container and enables collection. The update check fills the two ad
 * links and can open them. Clearing the cache empties the cookie file.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace liuliang.Tests
{
    /// <summary>
    /// Sign-in, the update and ad check at start, and clearing the browser's cookies.
    /// </summary>
    public class SignInTests
    {
        [Fact]
        public void SignInReadsTheBrowserCookiesAndEnablesCollection()
        {
            using (var host = new Host())
            {
                host.Serve("liuliang.taobao.com/beta/home.html", "<html></html>");
                var form = host.Open();
                host.Click("btnGetData");
                // btnStart turns on once sign-in finishes, so the test waits on it before reading
                // the message.
                Host.WaitFor(() => host.Run(() => Host.Field<Button>(form, "btnStart").Enabled));

                Assert.Equal("获得授权成功，点击“开始采集”按钮开始采集", host.Run(() => Host.Field<Label>(form, "lb_msg").Text));
                // the sign-in browser's pages get no scripting object
                Assert.Null(host.Run(() => Host.Field<WebBrowser>(form, "webBrowser1").ObjectForScripting));
                var cookies = Host.Field<CookieContainer>(form, "allCookie").GetCookies(new Uri("http://liuliang.taobao.com/"));
                // Cookies for the signed-in domain are copied into allCookie, and the first one's
                // name must carry this prefix.
                Assert.StartsWith("stubliuliangtaobaocom", cookies[0].Name);
            }
        }

        [Fact]
        public void UpdateCheckShowsBothAdsAndOpensTheirAddress()
        {
            using (var host = new Host())
            {
                host.Serve("update.example/GetSoftList/liuliang.aspx", "ok");
                host.Serve("update.example/GetSoftListXML/liuliang.xml",
                    "<GetSoftResult><Soft><IsShowMsg>False</IsShowMsg><Msg/><IsOpenUrl>False</IsOpenUrl><OpenUrl/>" +
                    "<IsRun>True</IsRun><IsShowAd>True</IsShowAd><WebTitle1>广告一</WebTitle1><WebUrl1>http://ad.example/1</WebUrl1>" +
                    "<WebTitle2>广告二</WebTitle2><WebUrl2>http://ad.example/2</WebUrl2></Soft></GetSoftResult>");
                string log = Path.Combine(host.Dir, "iexplore.log");
                // The browser the ad link starts writes the opened address to the file this
                // variable names.
                Environment.SetEnvironmentVariable("STUB_IEXPLORE_LOG", log);
                var form = host.Open();
                // linkLabel2 becomes visible only once the ad part of the update reply is applied.
                Host.WaitFor(() => host.Run(() => Host.Field<LinkLabel>(form, "linkLabel2").Visible));

                Assert.Equal("广告一", host.Run(() => Host.Field<LinkLabel>(form, "linkLabel1").Text));
                Assert.Equal("广告二", host.Run(() => Host.Field<LinkLabel>(form, "linkLabel2").Text));
                // The handler is private, so it is reached by reflection and given a null sender
                // and null args.
                host.Run(() => form.GetType().GetMethod("linkLabel2_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { null, null }));
                Host.WaitFor(() => File.Exists(log) && File.ReadAllText(log).Trim() == "http://ad.example/2");
            }
        }

        [Fact]
        public void ClearCacheEmptiesTheCookies()
        {
            using (var host = new Host())
            {
                // A cookie line is written first so the wait below proves the file was emptied.
                File.WriteAllText(host.Cookies, "liuliang.taobao.com\tsid=1\n");
                host.Open();
                host.Click("btnClearIE");
                Host.WaitFor(() => File.ReadAllText(host.Cookies) == "");
            }
        }
    }
}
