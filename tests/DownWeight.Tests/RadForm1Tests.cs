/*
 * Runs the main form end to end: a static constructor writes a catalogue, starts a TaobaoServer on
 * a free loopback port and sends WebRequest traffic to it through the default proxy, and each test
 * builds and shows a fresh RadForm1. Tests type an owner name, click the analysis button and pump
 * the message loop until the work ends, while a timer closes each message box and records its
 * text. Assertions then check both grids and the recorded messages. Protected event methods are
 * invoked by reflection to check browser launches, and ConvertHelper's parsing is checked on its
 * own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DownWeight;
using Microsoft.Win32;
using Telerik.WinControls.UI;
using Xunit;
using YingLuo.Common;

namespace DownWeight.Tests
{
    /// <summary>
    /// 主窗口按 Program.Main 的方式建立并显示（需要 Xvfb），店铺数据来自淘宝替身服务器。
    /// 目录：21 家名称含“好店”的店铺各 1 件宝贝，其后是“好店”本店 97 件宝贝（第二页搜索结果，第二页宝贝列表）。
    /// </summary>
    public class RadForm1Tests : IDisposable
    {
        /// <summary>
        /// The 21 shops 好店1 to 好店21 come first, so the exact shop 好店 is the 22nd name containing 好店
        /// and appears only on the second 20-shop search page. Its 97 items exceed the server's
        /// default page size of 96, so item 97 comes from a second list page. Sales are 100, 80, 50
        /// and 30 for items 5, 97, 1 and 3, and 0 for every other item.
        /// </summary>
        static RadForm1Tests()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i <= 21; i++)
            {
                sb.AppendLine("好店" + i + "\t" + (100 + i) + "\t宝贝" + i + "\t9.90\t5");
            }
            for (int p = 1; p <= 97; p++)
            {
                int sale = p == 5 ? 100 : p == 97 ? 80 : p == 1 ? 50 : p == 3 ? 30 : 0;
                sb.AppendLine("好店\t" + (9000 + p) + "\t宝贝" + p + "\t1.50\t" + sale);
            }
            string file = Path.GetTempFileName();
            File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
            // Binding port 0 lets the system pick a free port; the listener is stopped so the
            // server can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            new TaobaoServer.TaobaoServer(file, port).Start();
            // Requests made through WebRequest now reach the local server, which chooses the site
            // from the Host header.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        RadForm1 form = new RadForm1("");
        List<string> messages = new List<string>();
        /// <summary>
        /// A message box is modal, so a click that shows one would block the test; this timer keeps
        /// ticking inside the box's own loop and closes it.
        /// </summary>
        System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();

        public RadForm1Tests()
        {
            // 关掉弹出的消息框并记下其文字
            closer.Interval = 50;
            closer.Tick += delegate
            {
                // The open forms are copied into a list first because closing a box changes
                // Application.OpenForms during the loop.
                foreach (Form f in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        // The text is read from the private msgbox_text field by reflection before
                        // closing, so each test can compare the full list of messages.
                        messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.Close();
                    }
                }
            };
            closer.Start();
            form.Show();
            // DoEvents lets the form finish showing before any test touches its controls.
            Application.DoEvents();
        }

        public void Dispose()
        {
            closer.Dispose();
            form.Dispose();
        }

        T Find<T>(string name) where T : Control
        {
            // Controls.Find searches every nested control; a missing name throws on [0] rather
            // than giving null.
            return (T)form.Controls.Find(name, true)[0];
        }

        void Analyse(string name, Func<bool> done)
        {
            Find<RadTextBox>("radtxt").Text = name;
            Find<RadButton>("radbtnAcl").PerformClick();
            Stopwatch sw = Stopwatch.StartNew();
            // Waits until the button is enabled again and the caller's condition holds. Pumping
            // messages lets the form's work and the box-closing timer run, and after 60 seconds
            // the assertion fails the test.
            while (!(Find<RadButton>("radbtnAcl").Enabled && done()))
            {
                Assert.True(sw.Elapsed.TotalSeconds < 60, "分析超时");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        static Exception Raise(object target, Type type, string method, object e)
        {
            try
            {
                // Invoke wraps whatever the handler throws in TargetInvocationException, so the
                // inner exception is returned; null means the handler threw nothing.
                type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });
                return null;
            }
            catch (TargetInvocationException ex)
            {
                return ex.InnerException;
            }
        }

        [Fact]
        public void StartShowsMainWindowWithItsParts()
        {
            Assert.NotNull(Find<RadTextBox>("radtxt"));
            Assert.Equal("探测分析", Find<RadButton>("radbtnAcl").Text);
            Assert.NotNull(Find<RadGridView>("dgvAllBB"));
            RadGridView key = Find<RadGridView>("dgvYXJQBB");
            Assert.Equal("CZ", key.Columns["column7"].FieldName);
            Assert.Equal("result", key.Columns["column8"].FieldName);
            Assert.Equal(0, Find<RadTabStrip>("radtab").SelectedIndex);
            Assert.IsType<Form_AD>(Find<Panel>("panel4").Controls[0]);
            Assert.Equal("就绪", Find<Label>("lblstate").Text);
        }

        [Fact]
        public void AnalyseWithoutNameAsksForIt()
        {
            Find<RadButton>("radbtnAcl").PerformClick();
            // With an empty name, the prompt is the only message shown.
            Assert.Equal(new[] { "请先输入掌柜的名称，再点击探测分析" }, messages);
        }

        [Fact]
        public void AnalyseFillsBothGridsAndComboSortsKeyItems()
        {
            Analyse("好店", delegate { return true; });
            Assert.Empty(messages);
            RadGridView all = Find<RadGridView>("dgvAllBB");
            // 97 rows means both list pages were merged; rows keep default order, with rank i+1
            // and IDs from 9001 held as long.
            Assert.Equal(97, all.Rows.Count);
            for (int i = 0; i < 97; i++)
            {
                Assert.Equal(i + 1, all.Rows[i].Cells[0].Value);
                Assert.Equal((long)(9001 + i), all.Rows[i].Cells[2].Value);
            }
            Assert.Equal("宝贝97", all.Rows[96].Cells[1].Value);
            Assert.Equal(1.5, all.Rows[96].Cells[5].Value);

            // 按销量排序：默认排名、销量、浮动、结论
            RadGridView key = Find<RadGridView>("dgvYXJQBB");
            Assert.Equal(97, key.Rows.Count);
            // Rows are in sales order, and each expected float equals sales rank minus default
            // rank. For example, item 9005 is first by sales and fifth by default, giving 1 − 5 =
            // −4, and item 9097 gives 2 − 97 = −95; the negative floats are the ones expected to
            // carry the 降权 verdict.
            object[][] top = {
                new object[] { 5L, 100, -4, "重要宝贝被隐形降权" },
                new object[] { 97L, 80, -95, "重要宝贝被隐形降权" },
                new object[] { 1L, 50, 2, "重要宝贝权重正常" },
                new object[] { 3L, 30, 1, "重要宝贝权重正常" } };
            for (int i = 0; i < 4; i++)
            {
                DataGridViewCellCollection c = key.Rows[i].Cells;
                Assert.Equal(top[i], new object[] { c[2].Value, c[3].Value, c[6].Value, c[7].Value });
            }
            Assert.Equal("http://item.taobao.com/item.htm?id=9005", key.Rows[0].Cells[8].Value);
            // Only the first ten sales rows get a verdict: rows 5 to 10 have zero sales and get
            // the zero-sales note, and all later rows get none.
            for (int i = 4; i < 97; i++)
            {
                Assert.Equal(i < 10 ? "0销量宝贝不计入降权考量" : null, key.Rows[i].Cells[7].Value);
            }

            RadComboBox combo = Find<RadComboBox>("radComboBox1");
            // Index 1 must leave the floats falling and index 2 rising, and index 0 must bring
            // back the sales-rank order checked through column 0.
            combo.SelectedIndex = 1;
            for (int i = 1; i < 97; i++)
            {
                Assert.True((int)key.Rows[i - 1].Cells[6].Value >= (int)key.Rows[i].Cells[6].Value);
            }
            combo.SelectedIndex = 2;
            for (int i = 1; i < 97; i++)
            {
                Assert.True((int)key.Rows[i - 1].Cells[6].Value <= (int)key.Rows[i].Cells[6].Value);
            }
            combo.SelectedIndex = 0;
            for (int i = 0; i < 97; i++)
            {
                Assert.Equal(i + 1, key.Rows[i].Cells[0].Value);
            }
        }

        [Fact]
        public void AnalyseOfUnknownOwnerSaysNotFoundAfterAllPagesOrNoShop()
        {
            // 店 occurs in every shop name, so all search pages are read without finding an exact
            // match, while 无此店 matches no shop; each done() waits for one more message.
            Analyse("店", delegate { return messages.Count > 0; });
            Analyse("无此店", delegate { return messages.Count > 1; });
            string notFound = "抱歉！没有找到您输入的掌柜名称对应的店铺，请确认后重新探测分析";
            Assert.Equal(new[] { notFound, notFound }, messages);
            Assert.Equal(0, Find<RadGridView>("dgvAllBB").Rows.Count);
        }

        [Fact]
        public void DoubleClickOnRowHandsItsUrlToTheBrowser()
        {
            Analyse("好店1", delegate { return true; });
            // 本机没有 Mono 能调用的默认浏览器：Process.Start 收到网址时抛出 Win32Exception
            foreach (string name in new[] { "dgvAllBB", "dgvYXJQBB" })
            {
                // The grid's first child is its inner DataGridView; column 1 of row 0 is a cell of
                // the only item.
                Control grid = Find<RadGridView>(name).Controls[0];
                Assert.IsType<Win32Exception>(Raise(grid, typeof(DataGridView), "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0)));
            }
        }

        [Fact]
        public void HelpLinksOpenTheirPages()
        {
            LinkLabel link = Find<LinkLabel>("linkLabel1");
            // Links[0] is the link label's default link over its text; both clicks are expected to
            // try to open a page and fail with the same exception.
            Assert.IsType<Win32Exception>(Raise(link, typeof(LinkLabel), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0])));
            Assert.IsType<Win32Exception>(Raise(Find<Label>("label4"), typeof(Control), "OnClick", EventArgs.Empty));
        }

        [Fact]
        public void DefaultBrowserNameIsReadBeforeEachAnalysis()
        {
            // This key holds the command line of the default http handler; the test writes one and
            // then clicks with an empty name.
            RegistryKey command = Registry.ClassesRoot.CreateSubKey(@"http\shell\open\command");
            try
            {
                command.SetValue("", "\"C:\\Program Files\\Mozilla Firefox\\firefox.exe\" -osint -url \"%1\"");
                Find<RadButton>("radbtnAcl").PerformClick();
                // label2 shows the executable's name without folder or extension, and it is set
                // even though the empty name stops the analysis.
                Assert.Equal("firefox", Find<Label>("label2").Text);
            }
            finally
            {
                // The whole http key is removed afterwards so other tests do not see this browser.
                Registry.ClassesRoot.DeleteSubKeyTree("http");
            }
        }
    }

    public class ConvertHelperTests
    {
        [Fact]
        public void NumbersAreReadAndOtherTextGivesZero()
        {
            // Text that is not a whole number, including null, reads as 0, while 3010000001
            // exceeds int but fits in long.
            Assert.Equal(12, ConvertHelper.GetInteger("12"));
            Assert.Equal(0, ConvertHelper.GetInteger("1/"));
            Assert.Equal(0, ConvertHelper.GetInteger(null));
            Assert.Equal(3010000001L, ConvertHelper.GetLong("3010000001"));
            Assert.Equal(19.9, ConvertHelper.GetDouble("19.90"));
            Assert.Equal(0, ConvertHelper.GetDouble("价格"));
        }
    }
}
