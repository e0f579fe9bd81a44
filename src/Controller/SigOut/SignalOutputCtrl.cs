using DE.Velmerix.UniConf.Base.Model;

namespace DE.Velmerix.UniConf.Gui.Controller.SigOut
{
    /// <summary>
    /// A digital output of a measurement configuration.
    /// </summary>
    public class SignalOutputCtrl
    {
        private readonly LoggerOutput output;

        public SignalOutputCtrl(LoggerOutput output)
        {
            this.output = output;
        }

        public bool Active => output.Active;
    }
}
