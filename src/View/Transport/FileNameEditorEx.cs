using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DE.Velmerix.UniConf.Gui.View.Transport
{
    // shows empty edit box, but in fact, there
    //   there is a value already stored. For this
    //   we must overwrite the value after the base method
    //   did show the dialog
    public class FileNameEditorEx: FileNameEditor
    {
        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // The picker starts blank; the stored path is kept until a new file is chosen, so a
            // cancelled dialog, which gives the blank value back, keeps it.
            object stored = value;
            value = string.Empty;
            value = base.EditValue(context, provider, value);
            return string.Empty.Equals(value) ? stored : value;
        }

        
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return base.GetEditStyle(context);
        }

        protected override void InitializeDialog(OpenFileDialog openFileDialog)
        {
            base.InitializeDialog(openFileDialog);
            // Certificates with the .crt extension are listed first, with all files as the second
            // choice.
            openFileDialog.Filter = "Certificates (*.crt)|*.crt|All files (*.*)|*.*";
            openFileDialog.Title = "Open the root certificate for the server certificate";
        }
    }
}
