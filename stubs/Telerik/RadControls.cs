// 替身：Telerik WinForms 控件的替身（RadForm、RadButton、RadTextBox、RadLabel、RadTabStrip、RadComboBox、RadMessageBox），
// 建在 System.Windows.Forms 之上，只含 DownWeight 用到的成员。
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum RadMessageIcon
    {
        Info
    }

    public static class RadMessageBox
    {
        /// <summary>
        /// 显示消息框
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
        {
            // Shows the standard WinForms MessageBox instead of Telerik's themed box, and does not
            // read the icon argument, always using Information.
            return MessageBox.Show(text, caption, buttons, MessageBoxIcon.Information);
        }
    }
}

namespace Telerik.WinControls.UI
{
    public class RadForm : Form
    {
    }

    public class RadButton : Button
    {
    }

    public class RadTextBox : TextBox
    {
    }

    public class RadLabel : Label
    {
    }

    public class RadTabStrip : TabControl
    {
        /// <summary>
        /// 所有标签页
        /// </summary>
        public TabPageCollection Items
        {
            get { return TabPages; }
        }
    }

    public class TabItem : TabPage
    {
    }

    public class RadComboBox : ComboBox
    {
        public RadComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }
    }

    public class RadComboBoxItem
    {
        string text;
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        public override string ToString()
        {
            return text;
        }
    }
}
