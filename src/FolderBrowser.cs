using System.Windows.Forms;

namespace Convert2_5Library
{
    /// <summary>
    /// The folder picker of path mode. DirectoryPath is the first folder shown and then the chosen
    /// one.
    /// </summary>
    public class FolderBrowser
    {
        public string DirectoryPath { get; set; }

        public DialogResult ShowDialog(IWin32Window owner, string title)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = title;
                dialog.SelectedPath = DirectoryPath;
                var result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    DirectoryPath = dialog.SelectedPath;
                }
                return result;
            }
        }
    }
}
