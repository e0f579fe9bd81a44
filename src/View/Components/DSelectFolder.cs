/*
 * Thin wrapper over FolderBrowserDialog that keeps the chosen folder in SelectedPath between
 * calls.
 */
using System.Windows.Forms;

namespace DE.Velmerix.UniConf.Gui.View.Components
{
    /// <summary>
    /// Lets the user choose a folder, starting at <see cref="SelectedPath"/>.
    /// </summary>
    public class DSelectFolder
    {
        public string SelectedPath { get; set; }

        public DialogResult ShowDialog()
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog { SelectedPath = SelectedPath, ShowNewFolderButton = true })
            {
                // The dialog is owned by the application's active form. The path is copied back
                // only on OK, so Cancel keeps the previous SelectedPath.
                DialogResult result = dlg.ShowDialog(Form.ActiveForm);
                if (result == DialogResult.OK)
                    SelectedPath = dlg.SelectedPath;
                return result;
            }
        }
    }
}
