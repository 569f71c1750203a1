/*
 * Sends synchronous POST and PUT requests through HttpWebRequest and reads response bodies as
 * text. Also turns "~/" paths into site-relative or full URLs, using the ASP.NET runtime and the
 * current request.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace MyCmn
{
    /// <summary>
    /// 同步 Http 请求. 不跟随跳转, 400 以上的状态也交给响应处理.
    /// </summary>
    public static class MyNet
    {
        public static void HttpPost(string Url, Func<HttpWebRequest, string> Request, Action<HttpWebResponse> Response = null)
        {
            Http("POST", Url, Request, Response);
        }

        public static void HttpPut(string Url, Func<HttpWebRequest, string> Request, Action<HttpWebResponse> Response = null)
        {
            Http("PUT", Url, Request, Response);
        }

        private static void Http(string Method, string Url, Func<HttpWebRequest, string> Request, Action<HttpWebResponse> Response)
        {
            var req = (HttpWebRequest)WebRequest.Create(Url);
            req.Method = Method;
            req.AllowAutoRedirect = false;
            // The Request callback may set headers on req and returns the body. A null callback or
            // a null body sends zero bytes.
            var body = Request == null ? null : Request(req);
            var bytes = Encoding.UTF8.GetBytes(body ?? "");
            // ContentLength must be set before GetRequestStream, because the headers go out before
            // the body.
            req.ContentLength = bytes.Length;
            using (var stream = req.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
            }
            HttpWebResponse res;
            try
            {
                res = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException exp)
            {
                // Error statuses arrive as a WebException with a response and are passed on like
                // successes. Failures with no response, such as a lost connection, are rethrown.
                res = exp.Response as HttpWebResponse;
                if (res == null) throw;
            }
            // The response is disposed right after the callback, so the callback must read the
            // body inside it.
            using (res)
            {
                if (Response != null) Response(res);
            }
        }

        public static string GetStringFromHttpResponse(this HttpWebResponse Response)
        {
            var encoding = Encoding.UTF8;
            if (Response.CharacterSet.HasValue())
            {
                // An unknown charset name leaves the encoding as UTF-8.
                try { encoding = Encoding.GetEncoding(Response.CharacterSet); } catch (ArgumentException) { }
            }
            using (var reader = new StreamReader(Response.GetResponseStream(), encoding))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// "~/" 开头的地址转为站点内的绝对路径
        /// </summary>
        public static string ResolveUrl(string Url)
        {
            // Only a leading "~" is tested, so "~a" and "~/a" resolve the same way.
            if (Url.HasNoValue() || !Url.StartsWith("~")) return Url;
            var root = HttpRuntime.AppDomainAppVirtualPath ?? "/";
            // Example: with virtual path "/app", "~/a/b" becomes "/app/a/b". Outside ASP.NET the
            // root falls back to "/".
            return root.TrimEnd('/') + "/" + Url.Substring(1).TrimStart('/');
        }

        /// <summary>
        /// 带协议与主机的完整地址, 主机取自当前请求
        /// </summary>
        public static string GetFullUrl(string Url)
        {
            if (Url.HasNoValue() || Url.Contains("://")) return Url;
            Url = ResolveUrl(Url);
            var context = HttpContext.Current;
            if (context == null || context.Request == null) return Url;
            return context.Request.Url.GetLeftPart(UriPartial.Authority) + (Url.StartsWith("/") ? "" : "/") + Url;
        }
    }
}
