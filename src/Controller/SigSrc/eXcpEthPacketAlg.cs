namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Padding an XCP packet at the end with 0s.
    /// 
    /// <para>Valid for
    /// - UDP-TL_DTO_IF_DATA.PACKET_ALIGNMENT
    /// - UDP-TL_DTO_IF_DATA.PACKET_ALIGNMENT
    /// - IF_DATA_CAN.</para>
    /// </summary>
    public enum eXcpEthPacketAlg
    {
        /// <summary>
        /// Encoding of packet alignments of 8 bytes.
        /// </summary>
        PacketAlignment8 = 0,

        /// <summary>
        /// Encoding of packet alignments of 16 bytes.
        /// </summary>
        PacketAlignment16 = 1,

        /// <summary>
        /// Encoding of packet alignments of 32 bytes.
        /// </summary>
        PacketAlignment32 = 2
    }
}
