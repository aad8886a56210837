/*
 * Starts the Windows Forms application on a single-threaded apartment thread and runs MainForm
 * until its window closes.
 */
using System;
using System.Windows.Forms;

namespace CopyJoe
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
