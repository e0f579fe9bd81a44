using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard to write certificates and the private key of a certificate class into the
    /// certificate store of a connected logger: page one picks the files (PEM or DER), Next
    /// writes them and the last page shows the result.
    /// </summary>
    public class SetTlsKeysWz : DeviceWz
    {
        public SetTlsKeysWz(DataLoggerCtrl logger, string port, eCertificateClass certClass)
            : this(new SetKeysPg1(port, certClass, logger.SerialNum, true))
        {
        }

        private SetTlsKeysWz(SetKeysPg1 page1)
            : base(page1, page1.WriteKeys)
        {
        }
    }
}
