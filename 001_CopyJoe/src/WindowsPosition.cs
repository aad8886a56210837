using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CopyJoe
{
    /// <summary>
    /// Keeps a window's position under HKCU\keyPath, in values whose names start with name.
    /// </summary>
    static class WindowsPosition
    {
        public static void LoadPosition(string keyPath, string name, Form form)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                // Nothing stored yet: the form stays where it is.
                if (key == null || key.GetValue(name + "Left") == null || key.GetValue(name + "Top") == null)
                {
                    return;
                }
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point((int)key.GetValue(name + "Left"), (int)key.GetValue(name + "Top"));
            }
        }

        public static void SavePosition(string keyPath, string name, Form form)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                key.SetValue(name + "Left", form.Location.X);
                key.SetValue(name + "Top", form.Location.Y);
            }
        }
    }
}
