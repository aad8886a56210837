using System.Windows.Forms;

namespace CopyJoe
{
    /// <summary>
    /// Message box shown over its owner window.
    /// </summary>
    static class MessageBoxEx
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon = MessageBoxIcon.None)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
