namespace DE.Velmerix.UniConf.Gui.Controller.Components
{
    /// <summary>
    /// Lets a control say whether its view is shown.
    /// </summary>
    public interface IHasActive
    {
        /// <summary>
        /// This will indicate should a view be displayed or not
        /// </summary>
        bool Active { get; set; }
    }
}
