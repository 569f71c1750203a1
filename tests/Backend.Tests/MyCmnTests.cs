/*
 * Pins the MyCmn string, number, date and HTTP helpers with small traced examples. The date test
 * first runs ExecApp.MyApp.Init. The HTTP test starts an HttpListener on a background thread that
 * answers exactly two requests, one for each MyNet call, and joins that thread in finally.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using MyCmn;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The MyCmn rules that the commands rest on.
    /// </summary>
    public class MyCmnTests
    {
        [Fact]
        public void MySplitKeepsTheEmptyPiecesBetweenSeparators()
        {
            // The text ends with the second separator, so the last piece is empty and is still
            // kept.
            Assert.Equal(new[] { "河北", "石家庄", "" }, MyString.MySplit("河北省石家庄市", '省', '市'));
            Assert.Equal(new[] { "" }, "".MySplit(';'));
            // An empty string yields one empty piece, while null yields no pieces at all.
            Assert.Empty(((string)null).MySplit(';'));
            // The leading and trailing commas add no ids: ",2,3,5,89," gives four numbers.
            Assert.Equal(new[] { 2, 3, 5, 89 }, DbEnt.dbr.GetIdsFromWbs(",2,3,5,89,"));
        }

        [Fact]
        public void SliceCountsNegativeIndexesFromTheEnd()
        {
            // The end index is exclusive: (1,3) takes indexes 1 and 2. A start after the end gives
            // "" instead of throwing.
            Assert.Equal("bc", "abcd".Slice(1, 3));
            Assert.Equal("abc", MyString.Slice("abcd", 0, -1));
            Assert.Equal("d", "abcd".Slice(-1));
            Assert.Equal("", "abcd".Slice(3, 1));
            Assert.Equal("27017/ptr", "mongodb://27017/ptr".Slice("mongodb://".Length));
        }

        [Fact]
        public void TakeOutReadsTheFirstNumberAndItsUnit()
        {
            // The first number is read wherever it stands in the text; text without digits returns
            // the given default, here 7.
            Assert.Equal(175, "身高175cm".TakeOutInt());
            Assert.Equal(7, "无".TakeOutInt(7));
            Assert.Equal(1.5, "1.5年".TakeOutDouble(0));
            // A unit after the number scales it: 8 with 千 gives 8000, 1.5 with 万 gives 15000, and
            // 元 leaves 4500 as it is. A leading minus is dropped, and 面议 has no digits, so the
            // default 0 comes back.
            Assert.Equal(8000, "8千".TakeOutDoubleWithUint(0));
            Assert.Equal(15000, "1.5万元".TakeOutDoubleWithUint(0));
            Assert.Equal(4500, "4500元".TakeOutDoubleWithUint(0));
            Assert.Equal(5000, "-5千".TakeOutDoubleWithUint(0));
            Assert.Equal(3, "-3年".TakeOutInt());
            Assert.Equal(0, "面议".TakeOutDoubleWithUint(0));
        }

        [Fact]
        public void MyDateRendersThroughMyAppInit()
        {
            // Init must run first. A midnight time prints as the date alone, other times add hours
            // and minutes, and MinValue prints as "".
            ExecApp.MyApp.Init();
            Assert.Equal("2019-10-12", new MyDate(new DateTime(2019, 10, 12)).ToString());
            Assert.Equal("2019-10-12 13:45", new MyDate(new DateTime(2019, 10, 12, 13, 45, 0)).ToString());
            Assert.Equal("", MyDate.MinValue.ToString());
        }

        [Fact]
        public void MyNetHandsRedirectsAndErrorsToTheResponseHandler()
        {
            var listener = new HttpListener();
            // Next(1000) yields 0 to 999, so the port lies between 18000 and 18999.
            var port = 18000 + new Random().Next(1000);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var server = new Thread(() =>
            {
                for (var i = 0; i < 2; i++)
                {
                    var ctx = listener.GetContext();
                    // For /login the body becomes the cookie value, so the "abc" supplied by the
                    // body writer below comes back as ssid=abc.
                    var body = new System.IO.StreamReader(ctx.Request.InputStream).ReadToEnd();
                    if (ctx.Request.Url.AbsolutePath == "/login")
                    {
                        // The handler is expected to see Found together with the Set-Cookie
                        // header, which means MyNet hands back the 302 instead of following it.
                        ctx.Response.StatusCode = 302;
                        ctx.Response.RedirectLocation = "/index";
                        ctx.Response.AddHeader("Set-Cookie", "ssid=" + body + "; path=/");
                    }
                    else ctx.Response.StatusCode = 400;
                    // Every response body is "bad:" followed by the request method, which the PUT
                    // handler reads back as "bad:PUT".
                    var bytes = System.Text.Encoding.UTF8.GetBytes("bad:" + ctx.Request.HttpMethod);
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            });
            server.Start();
            try
            {
                HttpStatusCode status = 0;
                string cookie = null, text = null;
                // The second argument supplies the body to send; the third receives the response.
                MyNet.HttpPost("http://127.0.0.1:" + port + "/login", o => "abc", o =>
                {
                    status = o.StatusCode;
                    cookie = o.Headers["Set-Cookie"];
                });
                Assert.Equal(HttpStatusCode.Found, status);
                Assert.StartsWith("ssid=abc", cookie);

                MyNet.HttpPut("http://127.0.0.1:" + port + "/doc/1", o => "{}", o =>
                {
                    status = o.StatusCode;
                    text = o.GetStringFromHttpResponse();
                });
                // A 400 still reaches the response handler, which reads the status and body
                // instead of an exception ending the call.
                Assert.Equal(HttpStatusCode.BadRequest, status);
                Assert.Equal("bad:PUT", text);
            }
            finally
            {
                // Join waits up to 5 seconds so a stuck server thread cannot hold the test, and
                // the listener is stopped either way.
                server.Join(5000);
                listener.Stop();
            }
        }
    }
}
