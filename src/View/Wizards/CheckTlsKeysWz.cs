using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard that shows what the certificate store of a connected logger holds for a certificate
    /// class: the certificates' subject, issuer and validity and whether a private key is stored.
    /// </summary>
    public class CheckTlsKeysWz : DeviceWz
    {
        public CheckTlsKeysWz(DataLoggerCtrl logger, string port, eCertificateClass certClass)
            : base(new CheckTlsKeysPg1(port, certClass, logger.SerialNum), null)
        {
        }
    }
}
