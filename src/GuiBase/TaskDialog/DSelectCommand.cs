/*
 * Collects commands of value type T with their button texts. Show then lists them in a
 * TaskDialogForm as wide buttons in the order they were added. A click stores the command in the
 * form's Tag and closes the form with OK, and Show reads the command back from there.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DE.Velmerix.UniConf.GuiBase.Properties;

namespace DE.Velmerix.UniConf.GuiBase.TaskDialog
{
    /// <summary>
    /// Lets the user pick one of several commands, each shown as a button.
    /// </summary>
    public class DSelectCommand<T> where T : struct
    {
        private readonly List<KeyValuePair<T, string>> commands = new List<KeyValuePair<T, string>>();

        public int Count => commands.Count;

        public void AddCommand(T command, string text)
        {
            commands.Add(new KeyValuePair<T, string>(command, text));
        }

        /// <summary>
        /// The chosen command, or null when the dialog was dismissed.
        /// </summary>
        public T? Show(IWin32Window owner, string title, string mainInstruction, string content, string expandedInfo,
            string footer, string verificationText, bool cancelable, eSysIcons mainIcon, eSysIcons footerIcon)
        {
            using (TaskDialogForm form = new TaskDialogForm(title, mainInstruction, content, mainIcon))
            {
                // A null or empty text adds no label, so expandedInfo and footer may be null.
                form.AddLabel(expandedInfo, form.Font);
                foreach (KeyValuePair<T, string> command in commands)
                    form.AddCommand(command.Value, command.Key);
                form.AddLabel(footer, form.Font);
                if (cancelable)
                    form.AddButton(GuiBaseResources.Button("Cancel"), DialogResult.Cancel);
                // Cancel, closing the window, or any result other than OK yields null.
                if (form.ShowDialog(owner) != DialogResult.OK)
                    return null;
                // Tag holds the boxed T that AddCommand stored, so this cast unboxes it.
                return (T)form.Tag;
            }
        }
    }
}
