namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Size of bit mask within an ODT-entry (in byte).
    /// 
    /// Note: SIZE_OF_ODT_ENTRY may not be equal to DTO_CTR_PROPERTIES::ODT_ENTRY_GRANULARITY. 
    /// </summary>
    public enum eOdtEntryGranularity
    {
         /// <summary>
         /// Each value equals the size in bytes, from 1 to 8.
         /// </summary>
         BYTE = 1,
         WORD = 2,
         DWORD = 4,
         QWORD = 8
    }
}
