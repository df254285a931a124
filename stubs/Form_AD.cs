// 替身：厂商的广告面板，这里只是一个空控件，放在 panel4 里。
using System.Windows.Forms;

namespace YingLuo.Common
{
    public class Form_AD : UserControl
    {
    }
}
