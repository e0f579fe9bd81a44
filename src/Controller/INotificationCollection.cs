using System.Collections.Generic;

namespace DE.Velmerix.UniConf.Gui.Controller
{
    /// <summary>
    /// Enumerable collection of Notification items that supports adding single items or whole
    /// collections and querying or setting severity thresholds.
    /// </summary>
    public interface INotificationCollection
         : IEnumerable<Notification>
    {
        void Add(Notification item);
        void AddRange(INotificationCollection range);
        Notification.eSeverity GetMaxSeverity(Notification.eSeverity min);
        void SetMinSeverity(Notification.eSeverity min);
    }
}
