namespace DE.Velmerix.UniConf.Gui.Controller.Stp
{
    /// <summary>
    /// The service functions beyond identification.
    /// </summary>
    public class ExtendedSTP : UniCAN2Stp
    {
        /// <summary>
        /// Resets the logger to its delivery state: it no longer holds an AES key.
        /// </summary>
        public bool FactoryReset()
        {
            if (!Connected)
                return false;
            device.AesKey = null;
            device.AesIV = null;
            device.Save();
            return true;
        }
    }
}
