/*
 * Lets a property grid edit a string in a multi-line text box that drops down below the property.
 * The grid asks GetEditStyle for the drop-down style, then calls EditValue, which waits until the
 * box closes and returns the box's text.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DE.Velmerix.UniConf.GuiBase.Attributes
{
    /// <summary>
    /// Edits a text of several lines in a drop-down box; Ctrl+Enter or closing the box keeps it.
    /// </summary>
    public class MultiLineTextEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // Without the editor service, as outside a property grid, the value comes back
            // unchanged.
            if (service == null)
                return value;
            // A value that is not a string starts the box empty.
            using (TextBox box = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Height = 120, Text = value as string })
            {
                box.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Enter && e.Control)
                        service.CloseDropDown();
                };
                // DropDownControl blocks until the box closes, so the text read next is the new
                // value even when the user changed nothing.
                service.DropDownControl(box);
                return box.Text;
            }
        }
    }
}
