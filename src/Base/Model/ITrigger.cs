namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// A trigger of a measurement configuration; the kinds live in namespace
    /// DE.Velmerix.UniConf.Base.Model.Trigger.
    /// </summary>
    public interface ITrigger
    {
    }
}
