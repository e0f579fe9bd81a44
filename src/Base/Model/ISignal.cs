namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// A signal that a channel records (CAN signal, J1939 parameter, system signal, …).
    /// </summary>
    public interface ISignal
    {
    }
}
