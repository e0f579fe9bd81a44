namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard that shows the licences of the logger on a port.
    /// </summary>
    public class ShowLicWz : DeviceWz
    {
        public ShowLicWz(string port)
            : base(new ShowLicPg1(port), null)
        {
        }
    }
}
