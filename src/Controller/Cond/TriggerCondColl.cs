/*
 * Enumerations for trigger conditions: condition kinds, range modes as bit flags, trigger types
 * and value-change condition types. Members without explicit numbers count up from the first
 * value, so eTriggerType runs from AlwaysOn = 0 to FlipFlop = 5.
 */
using System;
using System.Xml.Serialization;

namespace DE.Velmerix.UniConf.Gui.Controller.Cond
{
    /// <summary>
    /// The true argument turns any use of eConditionType into a compile error, not a warning.
    /// </summary>
    [Obsolete("Nicht für den Endanwender", true)]
    public enum eConditionType
    {
        SignalVal = 0,
        ChannelVal,
        MessageRcvd,
        MessageMiss,
        Status,
        Cycle
    }

    [Flags]
    public enum eRangeMode
    {
        None = 0,
        Single = 1,
        Range = 2,
        Any = 4,
        /// <summary>
        /// AllModes is Single | Range | Any, that is 1 | 2 | 4 = 7.
        /// </summary>
        AllModes = 7
    }

    public enum eTriggerType
    {
        AlwaysOn = 0,
        AlwaysOff,
        StartOnly,
        StopOnly,
        Gated,
        FlipFlop
    }

    public enum eValChangeCondType
    {
        DualSlopeSymmInside = 0,
        DualSlopeSymmOutside,
        DualSlopeAsymmInside,
        DualSlopeAsymmOutside,
        RisingInside,
        RisingOutside,
        FallingInside,
        FallingOutside
    }

}
