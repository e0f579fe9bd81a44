namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard to send a licence file to a connected logger: page one picks the file and shows what
    /// it licenses, Next sends it and the last page shows whether the logger accepted it.
    /// </summary>
    public class SendLicenseWz : DeviceWz
    {
        public SendLicenseWz(string port)
            : this(new SendLicensePg1(port))
        {
        }

        private SendLicenseWz(SendLicensePg1 page1)
            : base(page1, page1.SendLicense)
        {
        }
    }
}
