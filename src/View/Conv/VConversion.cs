using System;
using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Base.Storage.Implementation.DataStorage;
using DE.Velmerix.UniConf.Gui.Controller.Conv;
using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.View.Conv
{
    /// <summary>
    /// Tree node of one conversion, in bold when it is the project's default: name, conversion
    /// service (DNV host and port) and upload path in the property grid; Set as default.
    /// </summary>
    public class VConversion : TreeElement
    {
        #region Fields

        private readonly ConversionCtrl conv;

        private ToolStripMenuItem miDefConv;

        #endregion

        public VConversion(VConversions parent, ConversionCtrl conv) : base(parent)
        {
            this.conv = conv;

            Init();
            InitCMenu();
        }

        #region Tree

        private bool IsDefault => ((ConversionsCtrl)conv.Parent).DefaultConv == conv;

        private void Init()
        {
            tNode.NodeFont = IsDefault ? nodeFontBold : null;
            tNode.Text = conv.Name;
        }

        public override void Update()
        {
            base.Update();
            Init();
        }

        public override void Refresh()
        {
            base.Refresh();
            Update();
        }

        #endregion

        #region Context menu

        protected new void InitCMenu()
        {
            base.InitCMenu();

            miDefConv = new ToolStripMenuItem(res.GetString("miDefConv"));

            contextMenu.SuspendLayout();
            contextMenu.Items.AddRange(new ToolStripItem[] { miDefConv, miCopy, miSeparator, miProperties });
            contextMenu.ResumeLayout(false);

            miDefConv.Click += miDefConv_Click;
        }

        protected override void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            base.contextMenu_Opening(sender, e);
            miDefConv.Enabled = !IsDefault;
        }

        private void miDefConv_Click(object sender, EventArgs e)
        {
            conv.SetAsDefault();
            // the siblings lose the default mark
            parent.Update();
        }

        #endregion

        #region Properties

        [PropertyOrder(1), Category("Common"), DisplayName("Name")]
        public override string Name
        {
            get { return conv.Name; }
            set
            {
                conv.Name = value;
                Update();
            }
        }

        [PropertyOrder(10), Category("Dnv"), DisplayName("DnvHost")]
        public string DnvHost
        {
            get { return conv.Dnv?.Host; }
            set { conv.Dnv = new DnvAddress { Host = value, Port = DnvPort }; }
        }

        /// <summary>
        /// Read-only while there is no host: without one the conversion has no service.
        /// </summary>
        [PropertyOrder(11), Category("Dnv"), DisplayName("DnvPort")]
        [PropertyAttributesProvider("DnvPortAttributes")]
        public int DnvPort
        {
            get { return conv.Dnv?.Port ?? 0; }
            set { conv.Dnv = new DnvAddress { Host = DnvHost, Port = value }; }
        }

        [PropertyAttributesProvider("DnvPortAttributes")]
        public void DnvPortAttributes(PropertyAttributes attr)
        {
            attr.IsReadOnly = conv.Dnv == null;
        }

        /// <summary>
        /// Where the loggers' data are uploaded to: a folder path, or the URI of a folder
        /// (velmerix.file) or of a server (ftp://user:password@host/path/ …). Empty for none.
        /// </summary>
        [PropertyOrder(20), Category("Upload"), DisplayName("UploadPath")]
        public string UploadPath
        {
            get
            {
                IDataStorage storage = conv.UploadPath.DataStorage;
                if (storage is FolderStorage)
                    return FolderStorage.GetPath(storage.Location.OriginalString);
                return storage?.Location.ToString();
            }
            set
            {
                IDataStorage storage = null;
                if (!string.IsNullOrEmpty(value))
                {
                    // A path (or a file URI) is a folder; any other URI names its storage by the
                    // scheme.
                    Uri uri;
                    if (!Uri.TryCreate(value, UriKind.Absolute, out uri) || uri.IsFile)
                        storage = StorageFactory<IDataStorage>.GetStorage(FolderStorage.UriScheme + ":///" + (uri?.LocalPath ?? value));
                    else
                        storage = StorageFactory<IDataStorage>.GetStorage(value);
                }
                conv.UploadPath = new ConversionStorage { DataStorage = storage, UncPath = conv.UploadPath.UncPath };
            }
        }

        /// <summary>
        /// The network (UNC) path of the upload folder.
        /// </summary>
        [PropertyOrder(21), Category("Upload"), DisplayName("UncPath")]
        public string UncPath
        {
            get { return conv.UploadPath.UncPath; }
            set { conv.UploadPath = new ConversionStorage { DataStorage = conv.UploadPath.DataStorage, UncPath = value }; }
        }

        #endregion
    }
}
