/*
 * Given a seller nickname typed by the user, the form finds that seller's shop through the shop
 * search and pages through the seller's item listing, 96 items per page. It then compares each
 * item's position in the listing with its position after sorting by ComparerClass1, and flags top
 * items that moved. The constructor opens a login page in an embedded browser. When that browser
 * reaches a recognised page, its WinINet cookies are copied into TaobaoCookies, which every
 * getHtmlWithCookie request sends. The button click clears the grids and starts run1 on a
 * background thread. run1 posts every UI change back through Invoke with the private delegates:
 * status codes go to setlabelstate, the raw list goes to initdgvallbb and the sorted list goes to
 * initsdgv.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using HtmlAgilityPack;
using YingLuo.Common;

using System.Text;
using System.Net;
using System.Web;
using TaobaoSEO;
using Telerik.WinControls.UI.Data;

using System.Runtime.InteropServices;
using System.ComponentModel;

using System.IO;
using System.Security.Cryptography;

namespace DownWeight
{
    public partial class RadForm1 : Telerik.WinControls.UI.RadForm
    {
        #region 控件
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadButton radbtnAcl;
        private Telerik.WinControls.UI.RadTextBox radtxt;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label lblstate;
        private System.Windows.Forms.Panel panel3;
        private Telerik.WinControls.UI.RadTabStrip radtab;
        private Telerik.WinControls.UI.TabItem tabItem1;
        private Telerik.WinControls.UI.TabItem tabItem3;
        private Telerik.WinControls.UI.RadComboBox radComboBox1;
        private Telerik.WinControls.UI.TabItem tabItem4;
        private Telerik.WinControls.UI.TabItem tabItem5;
        private Telerik.WinControls.UI.TabItem tabItem6;
        private Telerik.WinControls.UI.RadGridView dgvAllBB;
        private Telerik.WinControls.UI.RadGridView dgvYXJQBB;
        private Telerik.WinControls.UI.RadComboBoxItem radComboBoxItem1;
        private Telerik.WinControls.UI.RadComboBoxItem radComboBoxItem2;
        private Telerik.WinControls.UI.RadComboBoxItem radComboBoxItem3;
        private System.Windows.Forms.WebBrowser webBrowser2;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.WebBrowser webBrowser3;
        private Telerik.WinControls.UI.TabItem tabItem2;
        private System.Windows.Forms.WebBrowser webBrowser4;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.WebBrowser web_firstLogin;
        private System.Windows.Forms.Label label25;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 变量及声明
        /// <summary>
        /// Login page the embedded browser opens at construction; its redirect parameter sends a
        /// signed-in user back to the home page, which web_firstLogin_DocumentCompleted recognises.
        /// </summary>
        string tbloginWeb = "https://login.taobao.com/member/login.jhtml?f=top&redirectURL=http%3A%2F%2Fwww.taobao.com%2F";

        /// <summary>
        /// Reads the cookies WinINet holds for a URL, including those the embedded WebBrowser set
        /// during login; getWbFullCookie wraps it.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool InternetGetCookieEx(
        string pchURL, string pchCookieName, StringBuilder pchCookieData, ref uint pcchCookieData, int dwFlags, IntPtr lpReserved);

        [DllImport("wininet.dll", EntryPoint = "InternetSetCookieEx", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        private static extern int InternetSetCookieEx(

       string lpszURL,
       string lpszCookieName,
        string lpszCookieData,
       int dwFlags,
       IntPtr dwReserved

        );
        /// <summary>
        /// Sent as the Cookie header by getHtmlWithCookie. It keeps its initial value until the
        /// login browser reaches one of the pages listed in web_firstLogin_DocumentCompleted, and
        /// is replaced again on each later match.
        /// </summary>
        public string TaobaoCookies = "YOUR_TAOBAO_COOKIES";
        #endregion
        public RadForm1(string verId)
        {
            InitializeComponent();
            // The handler is attached before Navigate so that the first completed load is not
            // missed.
            SetWebBrowser(web_firstLogin);
            web_firstLogin.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(web_firstLogin_DocumentCompleted);
            web_firstLogin.Navigate(tbloginWeb);

            // Both grids are made read-only and column-filling before any data is bound.
            setThemes(dgvAllBB);
            setThemes(dgvYXJQBB);
            setControls();

            // Hosts a Form_AD instance inside panel4.
            panel4.Controls.Add(new Form_AD());
            label5.Text = "1.如果你的宝贝是0销量或者新上架宝贝，请不用管任何隐形降权提醒，这个完全不影响！\r\n2.如果你的宝贝是主要销量宝贝，如果隐形降权负值大于-2以上，那么这个宝贝权重是不足的，如何解决？必须提高宝贝转化率，最好再提高下宝贝最近7天销量！";
        }

        /// <summary>
        /// Cleared to "" at the end of each run1.
        /// </summary>
        private string cookies = "";
        private bool SC = false;
        /// <summary>
        /// Static and reset on every button click; getBBSale fills it lazily from an item detail
        /// page and reuses it for later sales requests in the same run.
        /// </summary>
        private static string userId = "";

        /// <summary>
        /// 设置网页浏览器设置
        /// </summary>
        /// <param name="wb"></param>
        public void SetWebBrowser(WebBrowser wb)
        {
            // Keeps page script errors from raising dialogs and hides the browser's right-click
            // menu.
            wb.ScriptErrorsSuppressed = true;
            wb.IsWebBrowserContextMenuEnabled = false;
        }

        #region 官方提供

        /// <summary>
        /// DocumentCompleted fires once per frame as well as per page, so the ReadyState check
        /// limits the work to loads that have fully finished.
        /// </summary>
        private void web_firstLogin_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                var doc = web_firstLogin.Document;
                if (web_firstLogin.ReadyState == WebBrowserReadyState.Complete)
                {
                    // Exact string comparison: a URL with a query string, a different scheme or
                    // any extra path does not match, and the cookies are not captured.
                    if (doc.Url.ToString() == "http://www.taobao.com/" || doc.Url.ToString() == "http://tw.taobao.com/" || doc.Url.ToString() == "http://mai.taobao.com/seller_admin.htm" || doc.Url.ToString() == "https://login.taobao.com/member/login.jhtml")
                    {
                        // Cookies are read for the browser's current URL through WinINet rather
                        // than from document.cookie, so cookies hidden from script are included
                        // too. The login browser is hidden once they are taken.
                        TaobaoCookies = getWbFullCookie(web_firstLogin.Url.ToString());
                        web_firstLogin.Visible = false;
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Returns the full cookie string for url, in "name=value; name=value" form. The first call
        /// uses a 256-character buffer; if it fails, WinINet writes the size it needs into c_size,
        /// and a second call uses a buffer of that size. Returns null if the second call also
        /// fails.
        /// </summary>
        public static string getWbFullCookie(string url)
        {
            uint c_size = 256;
            StringBuilder sb = new StringBuilder((int)c_size);
            if (!InternetGetCookieEx(url, null, sb, ref c_size, 0x00002000, IntPtr.Zero))
            {
                if (c_size < 0)
                {
                    return null;
                }
                sb = new StringBuilder((int)c_size);
                if (!InternetGetCookieEx(url, null, sb, ref c_size, 0x00002000, IntPtr.Zero))
                {
                    return null;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Index 0 of the combo box matches neither sort branch in
        /// radComboBox1_SelectedIndexChanged, so the key-items grid starts unsorted.
        /// </summary>
        private void setControls()
        {
            radComboBox1.SelectedIndex = 0;
            radtab.SelectedTab = radtab.Items[0];

            this.setLLQ();
        }
        /// <summary>
        /// Shows the default browser name in label2; DefaultWebBrowserName already turns registry
        /// failures into its fallback text.
        /// </summary>
        private void setLLQ()
        {
            string str = DefaultWebBrowserName();//获取默认浏览器

            try
            {
                this.label2.Text = str;
            }
            catch
            {
                this.label2.Text = "无法获取";
            }
        }
        /// <summary>
        /// Hides the row header, the new-row line, the context menus and the group panel; makes the
        /// grid read-only and stretches the columns to fill it. Any exception is ignored.
        /// </summary>
        private void setThemes(RadGridView rgv)
        {
            try
            {
                rgv.MasterGridViewTemplate.ShowRowHeaderColumn = false;//隐藏首列的行标头
                rgv.MasterGridViewTemplate.AllowAddNewRow = false;

                rgv.MasterGridViewTemplate.AllowCellContextMenu = false;//取消右击菜单
                rgv.MasterGridViewTemplate.AllowColumnHeaderContextMenu = false;

                rgv.MasterGridViewTemplate.AllowRowResize = true;//允许更改行高

                rgv.ShowGroupPanel = false;
                rgv.ReadOnly = true;
                rgv.MasterGridViewTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            }
            catch
            {

            }
        }
        /// <summary>
        /// 获取默认浏览器名称
        /// </summary>
        /// <returns></returns>
        private static string DefaultWebBrowserName()
        {
            // The machine-wide http open command is checked first. The per-user https UserChoice
            // key is used only when the first key does not exist.
            RegistryKey httpCommandKey = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command", false);
            RegistryKey userChoiceKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice", false);
            try
            {
                string str = "无法获取";

                if (httpCommandKey != null)
                {
                    // Takes the executable name from the command line. For example,
                    // "C:\Apps\Browser\browser.exe" "%1" becomes browser.exe" "%1" after the last
                    // backslash, and then browser after splitting on the first dot.
                    string a = httpCommandKey.GetValue("").ToString();
                    int x = a.LastIndexOf("\\");
                    str = a.Substring(x + 1).Split('.')[0];

                }
                else if (userChoiceKey != null)
                {
                    // The ProgId minus "URL", so a ProgId of "BrowserURL" becomes "Browser".
                    str = userChoiceKey.GetValue("Progid").ToString().Replace("URL", "");
                }
                return str;
            }
            catch
            {
                // A missing default value makes GetValue return null, and ToString then throws;
                // that case lands here.
                return "无法获取";
            }
            finally
            {
                // Both keys are closed here whichever branch returned.
                if (httpCommandKey != null)
                {
                    httpCommandKey.Close();
                }
                if (userChoiceKey != null)
                {
                    userChoiceKey.Close();
                }
            }
        }

        #endregion
        /// <summary>
        /// Resets userId so that each run reads the seller id again. The button stays disabled
        /// until run1 posts status 0 through setlabelstate.
        /// </summary>
        private void radbtnAcl_Click(object sender, EventArgs e)
        {

            setLLQ();
            userId = "";
            if (radtxt.Text.Trim() != "")
            {
                radbtnAcl.Enabled = false;
                dgvYXJQBB.DataSource = null;
                dgvAllBB.Rows.Clear();
                dgvYXJQBB.Rows.Clear();
                // Sort expressions are cleared so that the new data is shown in bound order.
                dgvAllBB.MasterGridViewTemplate.SortExpressions.Clear();
                dgvYXJQBB.MasterGridViewTemplate.SortExpressions.Clear();
                Thread mythread = new Thread(new ThreadStart(run1));
                // A background thread does not keep the process alive if the form closes during a
                // run.
                mythread.IsBackground = true;
                mythread.Start();
            }
            else
            {
                RadMessageBox.Show("请先输入掌柜的名称，再点击探测分析", "提醒", MessageBoxButtons.OK, RadMessageIcon.Info);
            }

        }
        /// <summary>
        /// 线程加载执行方法
        /// </summary>
        public void run1()
        {
            // Invoke blocks the worker until the UI thread has run setlabelstate. Code 1 with no
            // page shows the "finding shop" status.
            SetLabelState mylabel = new SetLabelState(setlabelstate);
            Invoke(mylabel, new object[] { 1, null });

            #region 根据掌柜获取店铺地址
            // A shop-type search for the typed name, URL-encoded; the q parameter appears twice in
            // the query.
            string url1 = "http://s.taobao.com/search?q=" + System.Web.HttpUtility.UrlEncode(radtxt.Text.Trim()) + "&commend=all&ssid=s5-e&search_type=shop&app=shopsearch&q=" + System.Web.HttpUtility.UrlEncode(radtxt.Text.Trim()) + "&commend=all&ssid=s5-e&search_type=shop";

            string hHtml = PDHtmlNull(url1);

            HtmlAgilityPack.HtmlDocument hDoc = new HtmlAgilityPack.HtmlDocument();
            hDoc.LoadHtml(hHtml);

            HtmlAgilityPack.HtmlNode hRootNodes = hDoc.DocumentNode;

            // The page-info text looks like "1/5"; with spaces removed, the part after "/" gives 5
            // result pages. Without the span, page stays 0 and no further search pages are
            // fetched.
            HtmlAgilityPack.HtmlNode spPage = hRootNodes.SelectSingleNode("//span[@class='page-info']");
            int page = 0;
            if (spPage != null)
            {
                string strTo = spPage.InnerText.Replace(" ", "");
                var n = strTo.IndexOf("/");
                page = ConvertHelper.GetInteger(strTo.Substring(n + 1));

            }
            HtmlAgilityPack.HtmlNodeCollection nrs = hRootNodes.SelectNodes("//span[@class='shop-info-list']");
            if (nrs != null)
            {


                // Returns the href of the first shop whose link text equals the typed name
                // exactly, or "" if none matches.
                string strUrl = getUrlDp(nrs);
                if (strUrl == "")
                {
                    // Tries the remaining search pages at offsets 20, 40 and so on, page − 1 of
                    // them, and stops at the first exact match.
                    for (int i = 1; i < page; i++)
                    {
                        string searchUrl = url1 + "&s=" + (20 * i);
                        hHtml = PDHtmlNull(searchUrl);
                        hDoc.LoadHtml(hHtml);
                        hRootNodes = hDoc.DocumentNode;
                        nrs = hRootNodes.SelectNodes("//span[@class='shop-info-list']");
                        strUrl = getUrlDp(nrs);
                        if (strUrl != "")
                        {
                            break;
                        }
                    }




                }
                if (strUrl != "")
                {

                    #endregion

                    // Codes 5 and then 2 are posted one after the other, so the second status
                    // replaces the first almost at once.
                    Invoke(mylabel, new object[] { 5, null });
                    Invoke(mylabel, new object[] { 2, null });

                    if (strUrl != "")
                    {

                        #region 获取店铺的宝贝列表

                        List<BbXx> slist = new List<BbXx>();

                        try
                        {
                            Invoke(mylabel, new object[] { 6, null });
                            string str1 = "";
                            string strName = "";

                            strName = radtxt.Text.Trim();
                            // Milliseconds since the Unix epoch, sent as _ksTS so that each
                            // listing request has a distinct URL.
                            long ll = ConvertDateTimeInt(DateTime.Now);


                            if (strName != "")
                            {
                                // The first listing page is queried by the typed nickname, 96
                                // items per page, sorted by coefp, as a JSONP response.
                                str1 = "http://list.taobao.com/itemlist/default.htm?_input_charset=utf-8&sort=coefp&json=on&atype=b&cat=0&nick=" + System.Web.HttpUtility.UrlEncode(strName) + "&style=list&as=0&viewIndex=1&same_info=1&isnew=2&filter=reserve_price%5B0%2C100000000%5D&commend=all&pSize=96&_ksTS=" + ll + "&callback=jsonp59";


                                string html = getHtmlWithCookie(str1);
                                int n = 0;
                                // Up to five retries, 20 ms apart, until the response contains
                                // totalNumber. If it never does, the Split below throws an index
                                // error, which the catch turns into the error message.
                                while ((string.IsNullOrEmpty(html) || html.IndexOf("totalNumber") == -1) && n < 5)
                                {
                                    Thread.Sleep(20);
                                    n++;
                                    html = getHtmlWithCookie(str1);
                                }
                                int page2 = 0;

                                // The text between "totalNumber":" and the next quote, i.e. the
                                // seller's total item count.
                                string totalNumber = html.Split(new string[] { "\"totalNumber\":\"" }, StringSplitOptions.None)[1].Split(new string[] { "\"" }, StringSplitOptions.None)[0];

                                // Page count by ceiling division with a minimum of 1. For 200
                                // items: 200 / 96 = 2 with remainder 8, so 3 pages. For 96: 1
                                // page. For 50 or 0: 0 becomes 1.
                                page2 = ConvertHelper.GetInteger(totalNumber) / 96;

                                int myNumber = ConvertHelper.GetInteger(totalNumber) % 96;
                                if (page2 != 0)
                                {
                                    if (myNumber > 0)
                                    {
                                        page2 += 1;
                                    }
                                }
                                else
                                {
                                    page2 += 1;
                                }
                                if (page2 != 0)
                                {
                                    Invoke(mylabel, new object[] { 1, page2.ToString() });
                                    // Each piece after the first starts at one item's image field.
                                    // Its other fields are cut out by splitting on their "key":"
                                    // markers and taking the text up to the next quote.
                                    string[] html2 = html.Split(new string[] { "image\":\"" }, StringSplitOptions.None);
                                    if (html2.Length != 1)
                                    {
                                        for (int i = 1; i < html2.Length; i++)
                                        {
                                            BbXx mybb = new BbXx();
                                            string sr = html2[i].Split(new string[] { "title\":\"" }, StringSplitOptions.None)[1];

                                            // On the first page slist starts empty, so tag =
                                            // slist.Count + 1 equals i: the item's 1-based listing
                                            // position. ComparerClass1 later reorders the list,
                                            // and initsdgv compares against this value.
                                            mybb.bbNum = i;
                                            // The title runs up to the first quote followed by a
                                            // comma, so a title containing that pair is cut short.
                                            mybb.bbName = sr.Substring(0, sr.IndexOf("\","));
                                            string bbid = html2[i].Split(new string[] { "itemId\":\"" }, StringSplitOptions.None)[1].Split(new string[] { "\"" }, StringSplitOptions.None)[0];
                                            mybb.bbID = ConvertHelper.GetLong(bbid.Trim());
                                            mybb.bbPrice = ConvertHelper.GetDouble(html2[i].Split(new string[] { "currentPrice\":\"" }, StringSplitOptions.None)[1].Split(new string[] { "\"" }, StringSplitOptions.None)[0].Trim());
                                            mybb.tag = slist.Count + 1;
                                            mybb.bbSale = ConvertHelper.GetInteger(html2[i].Split(new string[] { "tradeNum\":\"" }, StringSplitOptions.None)[1].Split(new string[] { "\"" }, StringSplitOptions.None)[0].Trim());
                                            mybb.url = html2[i].Split(new string[] { "href\":\"" }, StringSplitOptions.None)[1].Split(new string[] { "\"" }, StringSplitOptions.None)[0];
                                            slist.Add(mybb);
                                        }
                                    }
                                }
                                if (page2 != 1 && page2 != 0)
                                {

                                    // Later pages use offset s = n1 × 96 (96, 192, …), and the
                                    // status shows page n1 + 1 of page2.
                                    for (int n1 = 1; n1 < page2; n1++)
                                    {
                                        Invoke(mylabel, new object[] { n1 + 1, page2.ToString() });
                                        str1 = (n1 * 96).ToString();
                                        ll = ConvertDateTimeInt(DateTime.Now);
                                        string str2 = "http://list.taobao.com/itemlist/default.htm?_input_charset=utf-8&json=on&cat=0&viewIndex=1&as=0&commend=all&atype=b&s=" + str1 + "&nick=" + System.Web.HttpUtility.UrlEncode(strName) + "&style=list&same_info=1&tid=0&isnew=2&filter=reserve_price%5B0%2C100000000%5D&pSize=96&data-key=sort&data-value=coefp&data-action&module=sortList&_ksTS=" + ll + "_715&callback=jsonp716";


                                        string pageHtml = getHtmlWithCookie(str2);
                                        int retry = 0;
                                        // The retry checks for "image" rather than totalNumber; a
                                        // page that never contains it yields no items.
                                        while ((string.IsNullOrEmpty(pageHtml) || pageHtml.IndexOf("image") == -1) && retry < 5)
                                        {
                                            Thread.Sleep(20);
                                            retry++;
                                            pageHtml = getHtmlWithCookie(str2);
                                        }

                                        string[] html2 = pageHtml.Split(new string[] { "image\":\"" }, StringSplitOptions.None);

                                        for (int i = 1; i < html2.Length; i++)
                                        {
                                            BbXx mybb = new BbXx();


                                            // "title" plus the three characters ":" is 8
                                            // characters, so the title starts 8 past the key and
                                            // ends at the next quote-comma.
                                            int pointStart = html2[i].IndexOf("title");
                                            int pointEnd = html2[i].IndexOf("\",", pointStart);
                                            mybb.bbNum = 96 * n1 + i;
                                            mybb.bbName = html2[i].Substring(pointStart + 8, pointEnd - pointStart - 8);
                                            string bbid = html2[i].Split(new string[] { "itemId\":\"" }, StringSplitOptions.None)[1].Split(new string[] { "\"" }, StringSplitOptions.None)[0];
                                            mybb.bbID = ConvertHelper.GetLong(bbid.Trim());
                                            mybb.bbPrice = ConvertHelper.GetDouble(html2[i].Split(new string[] { "currentPrice\":\"" }, StringSplitOptions.None)[1].Split(new string[] { "\"" }, StringSplitOptions.None)[0].Trim());
                                            // Continues the listing position across pages: the
                                            // first item on the second page gets 96 × 1 + 1 = 97.
                                            mybb.tag = 96 * n1 + i;
                                            mybb.bbSale = ConvertHelper.GetInteger(html2[i].Split(new string[] { "tradeNum\":\"" }, StringSplitOptions.None)[1].Split(new string[] { "\"" }, StringSplitOptions.None)[0].Trim());
                                            mybb.url = html2[i].Split(new string[] { "href\":\"" }, StringSplitOptions.None)[1].Split(new string[] { "\"" }, StringSplitOptions.None)[0];
                                            slist.Add(mybb);
                                        }
                                    }
                                }

                                // The all-items grid is bound to a copy of slist. Sort then
                                // reorders slist in place, using ComparerClass1, and the sorted
                                // order feeds the key-items grid.
                                InitDgvAllBB mydelall = new InitDgvAllBB(initdgvallbb);
                                Invoke(mydelall, new object[] { new List<BbXx>(slist) });
                                slist.Sort(new TaobaoSEO.ComparerClass1());
                                myInitsdgvDele mydele = new myInitsdgvDele(initsdgv);
                                Invoke(mydele, new object[] { slist });
                            }
                        }
                        catch (Exception ee)
                        {
                            // Any parsing or network error ends the run here, from the worker
                            // thread, with the exception message appended.
                            MessageBox.Show("很抱歉，淘宝接口有变，我们正在处理中......" + ee.Message);
                            Invoke(mylabel, new object[] { 0, null });
                        }

                        // Code 0 is posted after the try in both outcomes; it re-enables the
                        // button and shows the ready status.
                        Invoke(mylabel, new object[] { 0, null });
                        #endregion
                    }
                    else
                    {
                        // Status 0 is posted before the message, so the button is enabled again
                        // while the message is shown.
                        Invoke(mylabel, new object[] { 0, null });
                        ShowMsgDele mydele = new ShowMsgDele(showmsg);
                        Invoke(mydele, new object[] { "抱歉！您输入的店铺的装修模板我们无法获取这个店铺的所有宝贝,请提交您输入的店铺名称，我们将继续完善" });

                    }
                }
                else
                {
                    // Reached when the first search page had shop entries but no page gave an
                    // exact name match.
                    Invoke(mylabel, new object[] { 0, null });
                    ShowMsgDele mydele = new ShowMsgDele(showmsg);
                    Invoke(mydele, new object[] { "抱歉！没有找到您输入的掌柜名称对应的店铺，请确认后重新探测分析" });
                }
            }
            else
            {
                // Reached when the first search page had no shop-info spans at all.
                Invoke(mylabel, new object[] { 0, null });
                ShowMsgDele mydele = new ShowMsgDele(showmsg);
                Invoke(mydele, new object[] { "抱歉！没有找到您输入的掌柜名称对应的店铺，请确认后重新探测分析" });
            }
            cookies = "";
        }
        /// <summary>
        /// 分析html获取正确的店铺地址
        /// </summary>
        private string getUrlDp(HtmlNodeCollection hncol)
        {
            // A row whose link lacks an href throws on Attributes["href"]; the stack trace is
            // shown and the scan moves to the next row.
            string strUrl = "";
            if (hncol == null)
            {
                return strUrl;
            }
            for (int i = 0; i < hncol.Count; i++)
            {
                try
                {
                    var aNode = hncol[i].SelectSingleNode("./a");
                    if (aNode != null && aNode.InnerText.Trim() == radtxt.Text.Trim())
                    {
                        strUrl = aNode.Attributes["href"].Value;
                        break;
                    }
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.StackTrace);
                }
            }
            return strUrl;
        }

        /// <summary>
        /// Makes at most six attempts, 20 ms apart, while the response is empty; it can still
        /// return "". getHtmlWithCookie shows its own message on each failed request.
        /// </summary>
        private string PDHtmlNull(string searchUrl)
        {
            string hs = getHtmlWithCookie(searchUrl);
            int n = 0;
            while (string.IsNullOrEmpty(hs) && n < 5)
            {
                Thread.Sleep(20);
                n++;
                hs = getHtmlWithCookie(searchUrl);
            }
            return hs;
        }
        //获取宝贝的月销量
        private int getBBSale(string strID, string BBID)
        {
            // The seller id is fetched only once per run. It is the text after "userid=" (7
            // characters) up to the next semicolon on the detail page at strID.
            if (userId == "")
            {
                string strdetail = getHtml(strID);
                int n = 0;
                // Retries while the page is empty or contains the throttling text, for at most
                // five more attempts.
                while ((string.IsNullOrEmpty(strdetail) || strdetail.IndexOf("过于频繁") > -1) && n < 5 && strdetail.IndexOf("userid=") == -1)
                {
                    Thread.Sleep(20);
                    n++;
                    strdetail = getHtml(strID);
                }
                int i = strdetail.IndexOf("userid=");

                int j = strdetail.IndexOf(";", i);
                try
                {
                    userId = strdetail.Substring(i + 7, j - i - 7);
                }
                catch
                {

                }

            }
            string html = "";
            try
            {
                // The sales request takes the item id and the cached seller id; the response is a
                // JavaScript callback.
                string urlTwo = "http://detailskip.taobao.com/json/ifq.htm?id=" + BBID + "&sid=" + userId + "&callback=TShop.mods.SKU.GetItemInfo.fire&shid=&at=b&arc=&ct=1&q=1&ex=0&exs=0";

                html = getHtml(urlTwo);
                int n = 0;

                while (string.IsNullOrEmpty(html) && n < 5)
                {
                    n++;
                    html = getHtml(urlTwo);
                }
                // Takes the third '{' piece, keeps the text before its first comma and returns the
                // value after the colon. For example, fire({"a":{"n":12,… gives "n":12 and then
                // 12. Any other shape throws, and the catch shows the response and returns 0.
                string myr = html.Split(new char[] { '{' })[2].Split(new char[] { ',' })[0].Split(new char[] { ':' })[1].Trim();
                return ConvertHelper.GetInteger(myr);
            }
            catch
            {
                MessageBox.Show("销量错误了\r\n" + html);
                return 0;
            }
        }
        /// <summary>
        /// 显示提示信息
        /// </summary>
        /// <param name="strMsg"></param>
        private void showmsg(string strMsg)
        {
            RadMessageBox.Show(strMsg, "提醒", MessageBoxButtons.OK, RadMessageIcon.Info);
        }
        /// <summary>
        /// 显示分析状态
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="page"></param>
        private void setlabelstate(int tag, string page)
        {
            if (page == null)
            {
                if (tag == 0)
                {
                    radbtnAcl.Enabled = true;
                    radtxt.Focus();
                    lblstate.Text = "就绪";
                }
                if (tag == 1)
                {
                    lblstate.Text = "正在查找对应店铺...";
                }
                if (tag == 2)
                {
                    lblstate.Text = "正在获取店铺所有宝贝...";
                }
                if (tag == 3)
                {
                    lblstate.Text = "正在获取店铺宝贝，第 1 页...";
                }
                if (tag == 4)
                {
                    lblstate.Text = "正在获取搜索页面所有宝贝(按人气)...";
                }
                if (tag == 5)
                {
                    lblstate.Text = "正在获取网页cookie...";
                }
                if (tag == 6)
                {
                    lblstate.Text = "正在获取搜索页面所有宝贝...";
                }
            }
            else
            {
                lblstate.Text = "正在获取宝贝，第 " + tag + " 页,共 " + page + " 页...";
            }
        }
        /// <summary>
        /// Each delegate matches one UI method that run1 calls through Invoke from its worker
        /// thread.
        /// </summary>
        private delegate void InitDgvAllBB(List<BbXx> bind);
        private delegate void ShowMsgDele(string strMsg);
        private delegate void SetLabelState(int tag, string page);
        private delegate void myInitsdgvDele(List<BbXx> list);
        /// <summary>
        /// 重要宝贝显示数据
        /// </summary>
        /// <param name="list"></param>
        private void initsdgv(List<BbXx> list)
        {
            try
            {

                BindingList<BbXx> myList = new BindingList<BbXx>();
                for (int i = 0; i < list.Count; i++)
                {
                    try
                    {
                        BbXx com1 = new BbXx();
                        int floatNum = ((i + 1) - list[i].tag);
                        com1.bbName = list[i].bbName;
                        com1.bbNum = i + 1;
                        com1.tag = i + 1;
                        // In this grid bbID carries the original listing position, not the item
                        // id.
                        com1.bbID = list[i].tag;
                        com1.bbSale = list[i].bbSale;
                        com1.bbPrice = list[i].bbPrice;
                        com1.url = list[i].url;
                        com1.CZ = floatNum;
                        // Only the first ten sorted rows get a verdict. A negative CZ marks hidden
                        // down-weighting, and zero sales overrides either verdict; rows after the
                        // tenth leave result empty.
                        if (i < 10)
                        {
                            if (floatNum >= 0)
                            {
                                com1.result = "重要宝贝权重正常";
                            }
                            else
                            {
                                com1.result = "重要宝贝被隐形降权";
                            }
                            if (com1.bbSale == 0)
                            {
                                com1.result = "0销量宝贝不计入降权考量";
                            }
                        }
                        myList.Add(com1);
                    }
                    catch
                    {

                    }
                }
                dgvYXJQBB.DataSource = myList;
            }
            catch
            {

            }
            // The rule is added only when the column has none, so repeated runs do not stack
            // duplicates. Matching cells and rows in column8 are coloured red.
            if (dgvYXJQBB.Columns["column8"].ConditionalFormattingObjectList.Count == 0)//加载条件
            {
                ConditionalFormattingObject obj = new ConditionalFormattingObject("Green, applied to cells only", ConditionTypes.Equal, "重要宝贝被隐形降权", "", true);
                obj.RowForeColor = Color.Red;
                obj.CellForeColor = Color.Red;
                dgvYXJQBB.Columns["column8"].ConditionalFormattingObjectList.Add(obj);//加载条件
            }
        }
        /// <summary>
        /// 填具体的数据
        /// </summary>
        /// <param name="bind"></param>
        private void initdgvallbb(List<BbXx> bind)
        {
            // Receives the unsorted copy made in run1, so later sorting of slist does not reorder
            // this grid.
            dgvAllBB.DataSource = bind;

        }
        #region 方法
        /// <summary>
        /// 获取网页Html
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string getHtml(string url)
        {
            string html = "";
            // Sets the process-wide connection limit on every call.
            ServicePointManager.DefaultConnectionLimit = 512;//设置最大连接数
            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(url);
                    myRequest.KeepAlive = false;
                    // Timeout is in milliseconds, so this is 500 seconds. No cookies are sent.
                    myRequest.Timeout = 500000;
                    myRequest.UserAgent = "Mozilla/5.0 (Windows NT 5.1) AppleWebKit/537.1 (KHTML, like Gecko) Chrome/21.0.1180.89 Safari/537.1";
                    myRequest.Method = "GET";
                    myRequest.Headers.Set("Pragma", "no-cache");
                    HttpWebResponse myResponse = (HttpWebResponse)myRequest.GetResponse();
                    Stream mystream = myResponse.GetResponseStream();
                    // Encoding.Default decodes with the system's ANSI code page, not UTF-8.
                    StreamReader myreader = new StreamReader(mystream, Encoding.Default);
                    html = myreader.ReadToEnd();
                    myreader.Close();
                    mystream.Close();
                    myResponse.Close();
                }
                catch
                {
                }
            }
            return html;
        }
        /// <summary>
        /// Used for listing and search pages. It sends the signed-in cookies and a fixed Referer,
        /// with a 90-second timeout; the Host header is the request URL's own. On error it shows
        /// the stack trace and returns "".
        /// </summary>
        public string getHtmlWithCookie(string url)
        {
            string html = "";
            ServicePointManager.DefaultConnectionLimit = 512;//设置最大连接数
            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(url);
                    myRequest.KeepAlive = false;
                    myRequest.Timeout = 90000;
                    myRequest.UserAgent = "Mozilla/5.0 (Windows NT 5.1) AppleWebKit/537.1 (KHTML, like Gecko) Chrome/21.0.1180.89 Safari/537.1";
                    myRequest.Method = "GET";
                    // Added as one raw header line.
                    myRequest.Headers.Add("cookie:" + TaobaoCookies);
                    myRequest.Headers.Set("Pragma", "no-cache");
                    myRequest.Referer = "http://list.taobao.com/itemlist/default.htm?cat=0&viewIndex=1&as=0&spm=a2106.ad1.1000572.d2&commend=all&atype=b&style=list&nick=demo_shop&same_info=1&isnew=2&tid=0&_input_charset=utf-8";
                    // This later assignment overrides the KeepAlive = false set above.
                    myRequest.KeepAlive = true;
                    HttpWebResponse myResponse = (HttpWebResponse)myRequest.GetResponse();
                    Stream mystream = myResponse.GetResponseStream();
                    StreamReader myreader = new StreamReader(mystream, Encoding.Default);
                    html = myreader.ReadToEnd();
                    myreader.Close();
                    mystream.Close();
                    myResponse.Close();
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.StackTrace);
                }
            }
            return html;
        }
        #endregion
        private void radComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            dgvYXJQBB.MasterGridViewTemplate.SortExpressions.Clear();
            // Index 2 sorts column7 ascending and index 1 descending. Index 0 only clears the
            // sort, which returns the grid to bound order. BeginUpdate and EndUpdate redraw the
            // grid once.
            if (radComboBox1.SelectedIndex == 2)
            {
                dgvYXJQBB.GridElement.BeginUpdate();
                dgvYXJQBB.Columns["column7"].SortOrder = RadSortOrder.Ascending;
                dgvYXJQBB.GridElement.EndUpdate();
            }
            if (radComboBox1.SelectedIndex == 1)
            {
                dgvYXJQBB.GridElement.BeginUpdate();
                dgvYXJQBB.Columns["column7"].SortOrder = RadSortOrder.Descending;
                dgvYXJQBB.GridElement.EndUpdate();
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel ee = (LinkLabel)sender;
            // Opens the link's Tag string through the shell; a null Tag throws here.
            System.Diagnostics.Process.Start(ee.Tag.ToString());
        }

        private void dgvAllBB_CellDoubleClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
        {
            // RowIndex −1 is the header row and is ignored. Cell 4 of this grid is expected to
            // hold the item URL.
            if (e.RowIndex != -1)
            {
                OpenWebUrl(dgvAllBB.Rows[e.RowIndex].Cells[4].Value.ToString());
            }
        }
        private void dgvYXJQBB_CellDoubleClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
        {
            if (e.RowIndex != -1)
            {
                // Cell 8 of the key-items grid is expected to hold the item URL.
                OpenWebUrl(dgvYXJQBB.Rows[e.RowIndex].Cells[8].Value.ToString());
            }
        }

        /// <summary>
        /// 仅用浏览器打开 http/https 网址
        /// </summary>
        /// <param name="url"></param>
        private static void OpenWebUrl(string url)
        {
            Uri uri;
            // A relative text or any scheme other than http or https, such as file:, is ignored
            // without a message.
            if (Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(url);
            }
        }

        private void dgvBB_CellFormatting(object sender, Telerik.WinControls.UI.CellFormattingEventArgs e)
        {
            // Applied on every cell format pass, so each visible cell gets the same 10-point font.
            e.CellElement.Font = new Font("宋体", 10);
        }

        #region 淘宝官方api
        private void webBrowser3_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }


        /// <summary>
        /// 获取cookie
        /// </summary>
        /// <param name="coo"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        private string getCookie(string coo, string p)
        {
            int a = coo.IndexOf(p);
            int x = a != -1 ? coo.IndexOf(";", a) : -1;
            if (a != -1 && x != -1)
            {
                return p + coo.Substring(a + p.Length, x - a - p.Length + 1) + " ";
            }
            else if (x == -1 && a != -1)
            {
                return p + coo.Substring(a + p.Length, coo.Length - a - p.Length) + "; ";
            }
            return "";
        }

        #endregion
        public static long ConvertDateTimeInt(System.DateTime time)
        {
            // The epoch is converted to local time so that subtracting it from the local
            // DateTime.Now gives real elapsed time.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
            // Ticks are 100 ns, so dividing by 10000 gives milliseconds, a 13-digit value for
            // current times.
            long t = (time.Ticks - startTime.Ticks) / 10000;   //除10000调整为13位     
            return t;
        }

        private void label4_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the help page through the shell; if that throws, the page is opened with
                // iexplore.exe instead.
                System.Diagnostics.Process.Start("http://www.shoptools.example/124.html");
            }
            catch
            {
                System.Diagnostics.Process.Start("iexplore.exe", "http://www.shoptools.example/124.html");
            }
        }

        private void webBrowser2_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container before the base form disposes its
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
