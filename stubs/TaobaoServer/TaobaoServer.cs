// 替身：淘宝店铺搜索（/search）和店铺宝贝列表（/itemlist/default.htm）的替身服务器，用 HttpListener，
// 每个回应都由目录文件算出。目录文件每行一件宝贝，按店铺的默认排序：掌柜名称 宝贝ID 标题 价格 销量（Tab 分隔）。
// 程序通过 http_proxy 指向本服务器，不改动代码。
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace TaobaoServer
{
    public class TaobaoServer
    {
        HttpListener listener = new HttpListener();
        List<string> shops = new List<string>();
        Dictionary<string, List<string[]>> items = new Dictionary<string, List<string[]>>();

        public TaobaoServer(string catalogue, int port)
        {
            foreach (string line in File.ReadAllLines(catalogue, Encoding.UTF8))
            {
                string[] f = line.Split('\t');
                if (f.Length < 5)
                {
                    continue;
                }
                // Shops and their items keep catalogue order, and the pages below use that order
                // as both shop numbering and default ranking.
                if (!items.ContainsKey(f[0]))
                {
                    shops.Add(f[0]);
                    items[f[0]] = new List<string[]>();
                }
                items[f[0]].Add(f);
            }
            listener.Prefixes.Add("http://+:" + port + "/");
        }

        static void Main(string[] args)
        {
            TaobaoServer server = new TaobaoServer(args.Length > 1 ? args[1] : "catalogue.tsv", int.Parse(args[0]));
            server.Start();
            Console.WriteLine("淘宝替身服务器已启动，端口 " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(new ThreadStart(Serve));
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch
                {
                    return;
                }
                NameValueCollection q = HttpUtility.ParseQueryString(ctx.Request.Url.Query);
                int offset = Number(q["s"], 0);
                string body = "";
                // 按 Host 头分站：s.taobao.com 只答搜索，list.taobao.com 只答宝贝列表
                string site = ctx.Request.Headers["Host"] + ctx.Request.Url.AbsolutePath;
                if (site == "s.taobao.com/search")
                {
                    // 搜索地址里 q 出现两次，取第一个
                    body = Search(q.GetValues("q") == null ? "" : q.GetValues("q")[0], offset);
                }
                else if (site == "list.taobao.com/itemlist/default.htm")
                {
                    body = ItemList(q["nick"] ?? "", offset, Number(q["pSize"], 96), q["callback"]);
                }
                else
                {
                    ctx.Response.StatusCode = 404;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.ContentType = "text/html; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        /// <summary>
        /// 名称含 q 的店铺，从 offset 起每页 20 家
        /// </summary>
        private string Search(string q, int offset)
        {
            List<string> found = shops.FindAll(delegate(string name) { return name.Contains(q); });
            StringBuilder sb = new StringBuilder("<html><body>\n");
            for (int i = offset; i < found.Count && i < offset + 20; i++)
            {
                sb.Append("<span class=\"shop-info-list\"><a href=\"http://shop" + (shops.IndexOf(found[i]) + 1) + ".taobao.com/\">" + HttpUtility.HtmlEncode(found[i]) + "</a></span>\n");
            }
            // The page text is current/total at 20 per page: 22 matches give 1/2 at s=0 and 2/2 at
            // s=20, and no match gives 1/0.
            sb.Append("<span class=\"page-info\">" + (offset / 20 + 1) + "/" + (found.Count + 19) / 20 + "</span>\n</body></html>");
            return sb.ToString();
        }

        /// <summary>
        /// 店铺从 offset 起的宝贝，最多 size 件，按默认排序
        /// </summary>
        private string ItemList(string nick, int offset, int size, string callback)
        {
            List<string[]> list;
            if (!items.TryGetValue(nick, out list))
            {
                list = new List<string[]>();
            }
            // A missing callback concatenates as empty, so the JSONP text then starts with a bare
            // parenthesis.
            StringBuilder sb = new StringBuilder(callback + "({\"totalNumber\":\"" + list.Count + "\",\"itemList\":[");
            for (int i = offset; i < list.Count && i < offset + size; i++)
            {
                string[] f = list[i];
                sb.Append(i > offset ? "," : "");
                sb.AppendFormat("{{\"image\":\"http://img.taobao.com/bao/{0}.jpg\",\"title\":\"{1}\",\"itemId\":\"{0}\",\"currentPrice\":\"{2}\",\"tradeNum\":\"{3}\",\"href\":\"http://item.taobao.com/item.htm?id={0}\"}}",
                    f[1], HttpUtility.JavaScriptStringEncode(f[2]), f[3], f[4]);
            }
            return sb.Append("]})").ToString();
        }

        private static int Number(string s, int empty)
        {
            int n;
            return int.TryParse(s, out n) ? n : empty;
        }
    }
}
