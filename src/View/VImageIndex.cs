namespace DE.Velmerix.UniConf.Gui.View
{
    /// <summary>
    /// Named indexes of the explorer's image list.
    /// </summary>
    public enum VImageIndex
    {
        Transport = 32
    }
}
