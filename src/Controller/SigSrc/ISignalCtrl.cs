/*
 * Mostly read-only view of one signal: names, source, unit, array shape and formatted limits; only
 * SourceDescriptor and Error can be set.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    public interface ISignalCtrl
    {
        string DeviceName { get; }
        bool IsMemoryVariable { get; }
        bool IsChannel { get; }
        object Model { get; }
        string Name { get; }
        string DisplayName { get; }
        bool NegFactor { get; }
        string Series { get; }
        string Source { get; }
        string SignalOrigin { get; }
        string SourceDescriptor { get; set; }
        string Unit { get; }
        string Error { get; set; }
        bool IsArray { get; }
        uint ArraySize { get; }

        string GetErrCycFormatted();

        string GetErrValFormatted();

        string GetIniValFormatted();

        string GetMaxFormatted();

        string GetMinFormatted();

        string GetRasterFormatted();

        /// <summary>
        /// GetRawFromValue and GetValueFromRaw convert between a double and a raw object; the raw
        /// type is left to each implementation.
        /// </summary>
        object GetRawFromValue(double val);

        double GetValueFromRaw(object raw);

    }
}
