// The host example (not SharePoint, and no logic of the plug-in): serves <web URL>/_layouts/RefreshData.aspx,
// the page that holds the plug-in's Refresh Data web parts, through Mono's ASP.NET runtime in this process.
// The application is the folder SharePointRoot beside this program (the build puts the page, web.config, the
// plug-in's user control and, in its bin/, the assemblies there). Before a page runs, SPContextModule puts into Context.Items what
// SharePoint puts there for a list page: "DefaultSPContext", "HttpHandlerSPSite" and "HttpHandlerSPWeb".
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Microsoft.SharePoint;

namespace SharePointHost
{
    /// <summary>A page's answer, handed back from the application's domain.</summary>
    [Serializable]
    public class PageResponse
    {
        public int Status;
        public NameValueCollection Headers;
        public byte[] Body;
    }

    /// <summary>Runs requests in the ASP.NET application's domain.</summary>
    public class PageGateway : MarshalByRefObject
    {
        public PageResponse Process(string method, Uri url, NameValueCollection headers, byte[] body)
        {
            PageRequest request = new PageRequest(method, url, headers, body);
            HttpRuntime.ProcessRequest(request);
            request.Wait();
            return new PageResponse { Status = request.Status, Headers = request.ResponseHeaders, Body = request.ResponseBody.ToArray() };
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>A request as the host hands it to ASP.NET, and the response it gets back.</summary>
    public class PageRequest : HttpWorkerRequest
    {
        public const string WebUrlHeader = "SP-Web-Url";
        public const string PathHeader = "SP-Path";

        private readonly string method, path, query;
        private readonly Uri url;
        private readonly NameValueCollection headers;
        private readonly byte[] body;
        private readonly ManualResetEvent done = new ManualResetEvent(false);

        public int Status = 200;
        public readonly NameValueCollection ResponseHeaders = new NameValueCollection();
        public readonly MemoryStream ResponseBody = new MemoryStream();

        /// <summary>A request for url; the page of <web URL>/_layouts/ is the application's /_layouts/.</summary>
        public PageRequest(string method, Uri url, NameValueCollection headers, byte[] body)
        {
            this.method = method;
            this.url = url;
            this.headers = new NameValueCollection(headers);
            this.body = body ?? new byte[0];
            this.headers["Content-Length"] = this.body.Length.ToString();
            string absolute = url.GetLeftPart(UriPartial.Path);
            this.headers[WebUrlHeader] = absolute.Substring(0, absolute.IndexOf("/_layouts/", StringComparison.OrdinalIgnoreCase));
            path = url.AbsolutePath;
            this.headers[PathHeader] = path;
            query = url.Query.TrimStart('?');
        }

        public void Wait()
        {
            done.WaitOne();
        }

        public override string GetUriPath() { return path; }
        public override string GetQueryString() { return query; }
        public override string GetRawUrl() { return query.Length == 0 ? path : path + "?" + query; }
        public override string GetHttpVerbName() { return method; }
        public override string GetHttpVersion() { return "HTTP/1.1"; }
        public override string GetRemoteAddress() { return "127.0.0.1"; }
        public override int GetRemotePort() { return 0; }
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override int GetLocalPort() { return url.Port; }
        public override string GetServerName() { return url.Host; }
        public override string GetAppPath() { return "/"; }
        public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
        public override string GetFilePath() { return path; }
        public override string GetFilePathTranslated() { return MapPath(path); }
        public override string GetPathInfo() { return ""; }
        public override string MapPath(string virtualPath) { return Path.Combine(HttpRuntime.AppDomainAppPath, SPContextModule.Layouts(virtualPath).TrimStart('/', '~')); }

        public override string GetKnownRequestHeader(int index)
        {
            return headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return headers[name];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            return headers.AllKeys.Where(k => GetKnownRequestHeaderIndex(k) < 0).Select(k => new[] { k, headers[k] }).ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override void SendStatus(int statusCode, string statusDescription) { Status = statusCode; }
        public override void SendKnownResponseHeader(int index, string value) { ResponseHeaders[GetKnownResponseHeaderName(index)] = value; }
        public override void SendUnknownResponseHeader(string name, string value) { ResponseHeaders[name] = value; }
        public override void SendResponseFromMemory(byte[] data, int length) { ResponseBody.Write(data, 0, length); }
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            byte[] data = File.ReadAllBytes(filename);
            ResponseBody.Write(data, (int)offset, (int)(length < 0 ? data.Length - offset : length));
        }
        public override void SendResponseFromFile(IntPtr handle, long offset, long length) { throw new NotSupportedException(); }
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() { done.Set(); }
        public override void CloseConnection() { }
    }

    /// <summary>
    /// Puts the list page's SharePoint objects into Context.Items before the page runs, and serves
    /// <web URL>/_layouts/ from the application's /_layouts/ folder, as SharePoint does.
    /// </summary>
    public class SPContextModule : IHttpModule
    {
        public static string Layouts(string virtualPath)
        {
            int layouts = virtualPath.IndexOf("/_layouts/", StringComparison.OrdinalIgnoreCase);
            return layouts > 0 ? virtualPath.Substring(layouts) : virtualPath;
        }

        public void Init(HttpApplication application)
        {
            // the page is found under the application's /_layouts/, then runs with the address it was called by
            application.PostMapRequestHandler += delegate { application.Context.RewritePath(application.Request.Headers[PageRequest.PathHeader], false); };
            application.BeginRequest += delegate
            {
                HttpContext context = application.Context;
                context.RewritePath(Layouts(context.Request.Path), false);
                string webUrl = context.Request.Headers[PageRequest.WebUrlHeader];
                SPSite site = new SPSite(webUrl);
                SPWeb web = site.OpenWeb(new Uri(webUrl).AbsolutePath);
                string listTag = context.Request.QueryString["List"] ?? "";
                Guid listId;
                SPList list = Guid.TryParse(listTag, out listId) ? web.Lists[listId] : web.Lists[listTag];
                context.Items["DefaultSPContext"] = SPContext.GetContext(context, 0, list == null ? Guid.Empty : list.ID, web);
                context.Items["HttpHandlerSPSite"] = site;
                context.Items["HttpHandlerSPWeb"] = web;
            };
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Renders the web parts it holds by their contents: Mono's WebPart can't render its own frame.</summary>
    public class WebPartFrame : System.Web.UI.Control
    {
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            foreach (System.Web.UI.Control part in Controls)
            {
                foreach (System.Web.UI.Control child in part.Controls)
                {
                    child.RenderControl(writer);
                }
            }
        }
    }

    public static class LayoutsPages
    {
        private static readonly object sync = new object();
        private static PageGateway gateway;

        /// <summary>The ASP.NET application of the SharePointRoot folder, in a domain of its own.</summary>
        private static PageGateway Start()
        {
            lock (sync)
            {
                if (gateway != null)
                {
                    return gateway;
                }
                string bin = Path.GetDirectoryName(typeof(LayoutsPages).Assembly.Location);
                string root = Path.Combine(bin, "SharePointRoot");
                // the application's own copy of the SharePoint stand-in works on this farm
                if (String.IsNullOrEmpty(Environment.GetEnvironmentVariable("SP_FARM")))
                {
                    Environment.SetEnvironmentVariable("SP_FARM", Path.Combine(bin, "farm.xml"));
                }
                gateway = (PageGateway)ApplicationHost.CreateApplicationHost(typeof(PageGateway), "/", root);
                return gateway;
            }
        }

        /// <summary>Runs one request through ASP.NET and waits for its end.</summary>
        public static PageResponse Process(string method, Uri url, NameValueCollection headers, byte[] body)
        {
            return Start().Process(method, url, headers, body);
        }

        /// <summary>Serves <web URL>/_layouts/ of every web of the farm's web applications.</summary>
        public static HttpListener Serve(IEnumerable<string> webUrls)
        {
            HttpListener listener = new HttpListener();
            foreach (string webUrl in webUrls)
            {
                // any host name, as the WCF services listen on the same ports
                UriBuilder prefix = new UriBuilder(webUrl.TrimEnd('/') + "/_layouts/") { Host = "placeholder" };
                listener.Prefixes.Add(prefix.Uri.ToString().Replace("//placeholder", "//+"));
            }
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Answer(context));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context)
        {
            try
            {
                MemoryStream body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                PageResponse answer = Process(context.Request.HttpMethod, context.Request.Url, context.Request.Headers, body.ToArray());
                context.Response.StatusCode = answer.Status;
                foreach (string name in answer.Headers)
                {
                    if (name != "Content-Length" && name != "Transfer-Encoding")
                    {
                        context.Response.AddHeader(name, answer.Headers[name]);
                    }
                }
                byte[] bytes = answer.Body;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                byte[] bytes = Encoding.UTF8.GetBytes(e.ToString());
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            context.Response.Close();
        }
    }
}
