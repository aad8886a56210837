/*
 * Shows the standard Windows file and folder pickers and returns the chosen path as a string.
 */
using System.Windows.Forms;
using System.IO;
namespace CopyJoe
{
    class OpenDialog
    {
        public string OpenFileDialog()
        {
            OpenFileDialog file = new OpenFileDialog();
            file.ShowDialog();

            return file.FileName;
        }

        public string OpenFolderDialog(string selectedPath)
        {
            FolderBrowserDialog file = new FolderBrowserDialog();
            if (Directory.Exists(selectedPath))
            {
                file.SelectedPath = selectedPath;
            }
            var result = file.ShowDialog();
            // Any result other than OK, such as Cancel, returns null; a selectedPath that does not
            // exist is not preselected.
            if (result == DialogResult.OK)
            {
                return file.SelectedPath;
            }
            else
            {
                return null;
            }
        }

    }
}
