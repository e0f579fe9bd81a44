namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// Kind of the recording buffer of a channel group.
    /// </summary>
    public enum BufferType
    {
        FIFO,
        RAM
    }
}
