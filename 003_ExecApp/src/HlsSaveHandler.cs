/*
 * Logs in to a streaming device's web interface and then adds an HLS stream entry called Name that
 * points at Url. The handler gets Host, Name and Url from the command arguments. The session
 * cookie from the login response is sent with the second POST. Do returns an empty string after
 * sending that request, or a message when an argument is missing or login fails.
 */
using System;
using System.Linq;

using MyCmn;
using DbEnt;
using MongoDB.Driver;
using MongoDB.Bson;

using System.Net;
using MongoDB.Bson.Serialization.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Web;

namespace ExecApp
{
    public class HlsSaveHandler : ICommandHandler
    {
        public string Host { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public HlsSaveHandler(CmdArgs args)
        {
            args.ToModel(this);
        }
        public string Do()
        {
            if (Name.HasNoValue())
                return "请提供 Name 参数";
            if (Url.HasNoValue())
                return "请提供 Url 参数";
            var ssid = "";
            MyNet.HttpPost(Host + "/login.html", o =>
            {
                o.Headers["Cookie"] = "language0=0";
                o.ContentType = "application/x-www-form-urlencoded";
                return "name=admin&password=YOUR_PASSWORD";
            }, o =>
            {
                // Only a 302 Found reply counts as a successful login. Any other status leaves
                // ssid empty, so Do stops with the login failure message.
                if (o.StatusCode != HttpStatusCode.Found)
                    return;
                // Keeps only the text before the first ';' of Set-Cookie, which is the cookie's
                // name=value pair without its attributes.
                ssid = o.Headers["Set-Cookie"].AsString("").MySplit(';').First();
            });
            if (ssid.HasNoValue())
                return "登录失败";
            MyNet.HttpPost(Host + "/api/addHLSList", o =>
             {
                 o.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                 o.Headers["Cookie"] = "language0=0; " + ssid;
                 // Name and Url are URL-encoded because they sit inside a form body. This call has no
                 // response handler, so its outcome does not change what Do returns.
                 return string.Format("n1={0}&n2={1}&n3=0", HttpUtility.UrlEncode(Name), HttpUtility.UrlEncode(Url));
             });
            return "";
        }
    }
}
