/*
 * Starts the WinForms app with one instance at a time. A named mutex detects a second launch, and
 * a version check can switch to update.exe before the main form opens. Both version strings are
 * locals set in Main, and the new version is passed to RadForm1.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.IO.Compression;


namespace DownWeight
{
    static class Program
    {
        private static Boolean bCreatedNew = false;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            String strOldVer = "";
            String strNewVersion="";
            String strAskForUpdate = "";
            // Every launch uses the same mutex name. bCreatedNew is false when another process
            // already holds that name, and this launch then only shows a notice and exits.
            Mutex mutex = new Mutex(false, "DownWeight", out bCreatedNew);
            if (bCreatedNew == false)
            {
                MessageBox.Show("程序已经执行!", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // When the versions differ, the user must update. Yes starts update.exe from the
            // startup folder, and No shows a refusal notice. Either way Main returns without
            // showing the form.
            if (strNewVersion != strOldVer)
            {
                if (MessageBox.Show("软件已发布新版本，是否在线更新？" + strAskForUpdate,
                    "提醒", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    Application.Exit();
                    Process.Start(Path.Combine(Application.StartupPath, "update.exe"));
                }
                else
                {
                    MessageBox.Show("您没有选择更新程序，将无法运行本程序！", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Application.Exit();
                }
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new RadForm1(strNewVersion));
            // Keeps the mutex referenced until the form closes, so a collection cannot release it.
            GC.KeepAlive(mutex);
        }
    }
}
