namespace DE.Velmerix.UniConf.Base.Model.Encryption
{
    /// <summary>
    /// Kind of credentials a data logger uses to log in to a server.
    /// </summary>
    public enum eCredTypes
    {
        /// <summary>
        /// User name and password (and the certificates configured with the server).
        /// </summary>
        standard,

        /// <summary>
        /// The certificates stored in the data logger itself.
        /// </summary>
        secure,
    }
}
