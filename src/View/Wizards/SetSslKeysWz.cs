using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard to write the data upload certificates and private key into a connected logger that
    /// reports no certificate store (capability 88): like <see cref="SetTlsKeysWz"/> for
    /// <see cref="eCertificateClass.DataUpload"/>, the slots by <see cref="Controller.Stp.KeyType"/>.
    /// A UniCAN 3 (uc3) is offered PEM and DER files, the other loggers DER files only.
    /// </summary>
    public class SetSslKeysWz : DeviceWz
    {
        public SetSslKeysWz(string port, bool uc3)
            : this(new SetKeysPg1(port, eCertificateClass.DataUpload, null, uc3))
        {
        }

        private SetSslKeysWz(SetKeysPg1 page1)
            : base(page1, page1.WriteKeys)
        {
        }
    }
}
