using System.Collections.Generic;

namespace DE.Velmerix.UniConf.Gui.Controller.Cond
{
    /// <summary>
    /// A filter of CAN messages.
    /// </summary>
    public class FilterCtrl
    {
    }

    public class RangeFilterCtrl : FilterCtrl
    {
    }

    public class MaskValueFilterCtrl : FilterCtrl
    {
    }

    public class StatusFilterCtrl : FilterCtrl
    {
    }

    public class J1939RangeFilterCtrl : FilterCtrl
    {
    }

    public class SysMsgFilterCtrl : FilterCtrl
    {
    }

    /// <summary>
    /// A condition a trigger tests.
    /// </summary>
    public class ConditionCtrl
    {
    }

    public class J1939DiagConditionCtrl : ConditionCtrl
    {
    }

    /// <summary>
    /// A condition met by the messages its filters pass.
    /// </summary>
    public class FilterConditionCtrl : ConditionCtrl
    {
        public IEnumerable<FilterCtrl> Filters { get; } = new List<FilterCtrl>();
    }

    /// <summary>
    /// When a group records or sends.
    /// </summary>
    public class TriggerCtrl
    {
        public eTriggerType TriggerType { get; }
    }
}
