namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard to set the clock of a connected logger to the computer's time: page one shows both
    /// clocks, Next sets the logger's clock and the last page shows the result.
    /// </summary>
    public class SetRtcWz : DeviceWz
    {
        public SetRtcWz(string port)
            : this(new SetRtcPg1(port))
        {
        }

        private SetRtcWz(SetRtcPg1 page1)
            : base(page1, page1.SetClock)
        {
        }
    }
}
