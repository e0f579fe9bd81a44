using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Components
{
    /// <summary>
    /// The rows of an ordered list that a copy, drag or delete concerns.
    /// </summary>
    public class RowOrderListInfo
    {
    }

    /// <summary>
    /// The signals that a copy or paste between signal lists concerns.
    /// </summary>
    public class SignalCopyPasteInfo
    {
    }

    /// <summary>
    /// The table of signals of a signal list.
    /// </summary>
    public class SignalTable
    {
    }

    /// <summary>
    /// Raised when a signal list built its table anew.
    /// </summary>
    public class SignalTableRenewedEventArgs : EventArgs
    {
    }
}
