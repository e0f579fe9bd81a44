using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DE.Velmerix.UniConf.Gui.Controller
{
    /// <summary>
    /// The incidents of a check, in the order they were found.
    /// </summary>
    public class NotificationCollection : INotificationCollection, IDisposable
    {
        private readonly List<Notification> items = new List<Notification>();
        private Notification.eSeverity minSeverity = Notification.eSeverity.None;

        public void Add(Notification item)
        {
            if (item != null && item.Severity >= minSeverity)
                items.Add(item);
        }

        public void AddRange(INotificationCollection range)
        {
            foreach (Notification item in range)
                Add(item);
        }

        /// <summary>
        /// The highest severity in the collection that reaches min; None when none does.
        /// </summary>
        public Notification.eSeverity GetMaxSeverity(Notification.eSeverity min)
        {
            return items.Where(n => n.Severity >= min).Select(n => n.Severity).DefaultIfEmpty(Notification.eSeverity.None).Max();
        }

        /// <summary>
        /// Drops the incidents below min, now and when they are added later.
        /// </summary>
        public void SetMinSeverity(Notification.eSeverity min)
        {
            minSeverity = min;
            items.RemoveAll(n => n.Severity < min);
        }

        public IEnumerator<Notification> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
            items.Clear();
        }
    }
}
