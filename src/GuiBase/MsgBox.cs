using System.Windows.Forms;

namespace DE.Velmerix.UniConf.GuiBase
{
    /// <summary>
    /// A message box over the program's active window.
    /// </summary>
    public static class MsgBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(Form.ActiveForm, text, caption, buttons, icon);
        }
    }
}
