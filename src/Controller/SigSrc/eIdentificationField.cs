namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// The identification field is a byte at the beginning of each DAQ packet on an ECU and 
    /// identifies the data contained in the packet. It is used on CAN-reception to identify the packets.
    /// 
    /// <para>
    /// The packet identifier is the OT (ODT-type) portion of the identification field which needs 
    /// 8 bit per packet on CAN (There is no need for an extra index. See "CanOdtType"). The packet 
    /// identifier defines the ODT itself. Therefore each ODT must "know" the packet identifier into 
    /// which the DAQ should be written into.
    /// </para>
    /// <para>
    /// FIELD_TYPE : Possible values are (see also enum ODT_ENTRY_LOCATION_TYPE)
    /// </para>
    /// <para>
    /// AbsoluteODT_Identification_Field = 0
    /// </para>
    /// <para>
    /// RelativeODT_Identification_Byte = 1
    /// </para>
    /// <para>
    /// RelativeODT_Identification_8_Word = 2
    /// </para>
    /// <para>
    /// RelativeODT_Identification_16_Word = 3
    /// </para>
    /// </summary>
    public enum eIdentificationField
    {
        /// <summary>
        /// Absolute ODT identification field (autonomous PID).<para/>
        /// Downloaded by GET_PID_CAN_FIELD; set individually for every ODT of the list.
        /// </summary>
        ABS = 0,

        /// <summary>
        /// DAQ-list identification field relative to byte field (byte value = relative PID).<para/>
        /// Downloaded by GET_DAQ_RESOLUTION_INFO; valid for all DAQ-lists of the module.
        /// </summary>
        REL_BYTE = 1,

        /// <summary>
        /// DAQ-list identification field relative to word fiel (word value = relative PID).<para/>
        /// Downloaded by GET_DAQ_RESOLUTION_INFO; valid for all DAQ-lists of the module.
        /// </summary>
        REL_WORD = 2,

        /// <summary>
        /// DAQ-list identification field relative to word field aligned (PID2 = 0x00).<para/>
        /// Downloaded by GET_DAQ_RESOLUTION_INFO; valid for all DAQ-lists of the module.
        /// </summary>
        REL_WORD_ALIGNED = 3
    }
}
