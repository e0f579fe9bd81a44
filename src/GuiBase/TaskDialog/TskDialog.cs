using System;
using System.Drawing;
using System.Windows.Forms;
using DE.Velmerix.UniConf.GuiBase.Properties;

namespace DE.Velmerix.UniConf.GuiBase.TaskDialog
{
    /// <summary>
    /// The buttons of a task dialog (both spellings are in use).
    /// </summary>
    public enum eTaskDialogButtons
    {
        Ok,
        OK = Ok,
        OkCancel,
        OKCancel = OkCancel,
        YesNo,
        Cancel,
        RetryCancel
    }

    /// <summary>
    /// The button that Enter presses.
    /// </summary>
    public enum eTaskDialogDefButton
    {
        Button1,
        Button2,
        No,
        Cancel
    }

    public enum eSysIcons
    {
        Error,
        Warning,
        Question,
        Information,
        Shield
    }

    /// <summary>
    /// Message box in the task-dialog style: a title, a main instruction, a content text, an icon
    /// and buttons. Retry / Cancel answer <see cref="DialogResult.Yes"/> / <see cref="DialogResult.No"/>.
    /// </summary>
    public static class TskDialog
    {
        /// <summary>
        /// The dialog is always drawn by this class; the flag is kept for the callers.
        /// </summary>
        public static bool ForceEmulationMode { get; set; }

        /// <summary>
        /// Shows the dialog with a tool-window frame.
        /// </summary>
        public static bool UseToolWindowOnXP { get; set; }

        public static FormStartPosition StartPosition { get; set; } = FormStartPosition.CenterParent;

        public static DialogResult MessageBox(string title, string mainInstruction, string content, eTaskDialogButtons buttons, eSysIcons icon)
        {
            return MessageBox(null, title, mainInstruction, content, buttons, eTaskDialogDefButton.Button1, icon);
        }

        public static DialogResult MessageBox(IWin32Window owner, string title, string mainInstruction, string content, eTaskDialogButtons buttons, eSysIcons icon)
        {
            return MessageBox(owner, title, mainInstruction, content, buttons, eTaskDialogDefButton.Button1, icon);
        }

        public static DialogResult MessageBox(IWin32Window owner, string title, string mainInstruction, string content, eTaskDialogButtons buttons, eTaskDialogDefButton defaultButton, eSysIcons icon)
        {
            using (TaskDialogForm form = new TaskDialogForm(title, mainInstruction, content, icon))
            {
                switch (buttons)
                {
                    case eTaskDialogButtons.Ok:
                        form.AddButton(GuiBaseResources.Button("OK"), DialogResult.OK);
                        break;
                    case eTaskDialogButtons.OkCancel:
                        form.AddButton(GuiBaseResources.Button("OK"), DialogResult.OK);
                        form.AddButton(GuiBaseResources.Button("Cancel"), DialogResult.Cancel);
                        break;
                    case eTaskDialogButtons.YesNo:
                        form.AddButton(GuiBaseResources.Button("Yes"), DialogResult.Yes);
                        form.AddButton(GuiBaseResources.Button("No"), DialogResult.No);
                        break;
                    case eTaskDialogButtons.Cancel:
                        form.AddButton(GuiBaseResources.Button("Cancel"), DialogResult.Cancel);
                        break;
                    case eTaskDialogButtons.RetryCancel:
                        form.AddButton(GuiBaseResources.Button("Retry"), DialogResult.Yes);
                        form.AddButton(GuiBaseResources.Button("Cancel"), DialogResult.No);
                        break;
                }
                form.SetDefault(defaultButton == eTaskDialogDefButton.Button1 ? 0 : 1);
                return form.ShowDialog(owner);
            }
        }
    }

    /// <summary>
    /// The window of <see cref="TskDialog"/> and <see cref="DSelectCommand{T}"/>.
    /// </summary>
    internal class TaskDialogForm : Form
    {
        private readonly FlowLayoutPanel body = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false, Dock = DockStyle.Fill, Padding = new Padding(8) };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(8) };
        private int buttonCount;

        public TaskDialogForm(string title, string mainInstruction, string content, eSysIcons icon)
        {
            Text = title;
            FormBorderStyle = TskDialog.UseToolWindowOnXP ? FormBorderStyle.FixedToolWindow : FormBorderStyle.FixedDialog;
            StartPosition = TskDialog.StartPosition;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            PictureBox picture = new PictureBox { Image = IconOf(icon).ToBitmap(), Size = new Size(32, 32), Margin = new Padding(12) };
            Controls.Add(body);
            Controls.Add(buttons);
            Controls.Add(new Panel { Dock = DockStyle.Left, Width = 56, Controls = { picture } });
            AddLabel(mainInstruction, new Font(Font.FontFamily, Font.Size * 1.2f, FontStyle.Bold));
            AddLabel(content, Font);
        }

        private static Icon IconOf(eSysIcons icon)
        {
            switch (icon)
            {
                case eSysIcons.Error: return SystemIcons.Error;
                case eSysIcons.Warning: return SystemIcons.Warning;
                case eSysIcons.Question: return SystemIcons.Question;
                case eSysIcons.Shield: return SystemIcons.Shield;
                default: return SystemIcons.Information;
            }
        }

        public void AddLabel(string text, Font font)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // Sized to the wrapped text here: under Mono an AutoSize label with a MaximumSize
                // keeps only its first lines.
                Size size = TextRenderer.MeasureText(text, font, new Size(420, 0), TextFormatFlags.WordBreak);
                body.Controls.Add(new Label { Text = text, Font = font, Size = size, Margin = new Padding(3, 3, 3, 9) });
            }
        }

        /// <summary>
        /// A button in the row at the bottom; the first added stands left.
        /// </summary>
        public Button AddButton(string text, DialogResult result)
        {
            Button button = new Button { Text = text, DialogResult = result, AutoSize = true, MinimumSize = new Size(80, 0) };
            buttons.Controls.Add(button);
            buttons.Controls.SetChildIndex(button, 0);
            if (buttonCount++ == 0)
                AcceptButton = button;
            if (result == DialogResult.Cancel || result == DialogResult.No)
                CancelButton = button;
            return button;
        }

        /// <summary>
        /// A wide button in the body that closes the dialog; the caller reads <see cref="Form.Tag"/>.
        /// </summary>
        public void AddCommand(string text, object tag)
        {
            Button button = new Button { Text = text, AutoSize = true, MinimumSize = new Size(400, 0), TextAlign = ContentAlignment.MiddleLeft };
            button.Click += (s, e) =>
            {
                Tag = tag;
                DialogResult = DialogResult.OK;
            };
            body.Controls.Add(button);
        }

        /// <summary>
        /// Makes the button at this position (from the left) the one Enter presses.
        /// </summary>
        public void SetDefault(int index)
        {
            if (index < buttons.Controls.Count)
            {
                Button button = (Button)buttons.Controls[buttons.Controls.Count - 1 - index];
                AcceptButton = button;
                ActiveControl = button;
            }
        }
    }
}
