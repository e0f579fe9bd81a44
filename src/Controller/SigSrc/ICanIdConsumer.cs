/*
 * Implemented by parts that use CAN IDs, giving a name and a CanIdOverview.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    public interface ICanIdConsumer
    {
        string CanIdConsumerName { get; }

        CanIdOverview CanIdOverview { get; }
    }
}
