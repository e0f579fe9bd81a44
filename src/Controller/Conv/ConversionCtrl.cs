using System;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller.Conf;

namespace DE.Velmerix.UniConf.Gui.Controller.Conv
{
    /// <summary>
    /// A conversion: the conversion service, where the loggers' data are uploaded to and where
    /// the service reads them.
    /// </summary>
    [Serializable]
    public class ConversionCtrl : Ctrl
    {
        private readonly Conversion conv;

        public ConversionCtrl(ConversionsCtrl parent, Conversion conv)
            : base(parent)
        {
            Model = this.conv = conv;
        }

        public override string Name
        {
            get => conv.Name;
            set
            {
                conv.Name = value;
                SetModified();
            }
        }

        /// <summary>
        /// The conversion service; null when the conversion has none.
        /// </summary>
        public DnvAddress Dnv
        {
            get => string.IsNullOrEmpty(conv.Dnv?.Host) ? null : conv.Dnv;
            set
            {
                conv.Dnv = value;
                SetModified();
            }
        }

        public ConversionStorage UploadPath
        {
            get => conv.UploadPath;
            set
            {
                conv.UploadPath = value;
                SetModified();
            }
        }

        public ConversionStorage Source => conv.Source;

        /// <summary>
        /// The kinds of recorded data the conversion takes.
        /// </summary>
        public eStorageClasses StorageClasses => (eStorageClasses)conv.StorageClasses;

        public void SetAsDefault()
        {
            ((ConversionsCtrl)Parent).SetDefault(this);
        }
    }
}
