namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// This enum specifies the types of type Skb classes.
    /// </summary>
    public enum eSKlibType
    {
        /// <summary>
        /// VELMERIX_NATIVE is the VELMERIX internal SKlib native format
        /// </summary>
        VELMERIX_NATIVE,

        /// <summary>
        /// VECTOR_SKB is the VECTOR CANdb64 SKB format
        /// </summary>
        VECTOR_SKB
    }
}
