namespace DE.Velmerix.UniConf.Gui.Controller
{
    /// <summary>
    /// Level of a text written to the controller log; 0 carries failure texts.
    /// </summary>
    public enum CtrlLogLevel
    {
        Error = 0,
        Warning,
        Info
    }
}
