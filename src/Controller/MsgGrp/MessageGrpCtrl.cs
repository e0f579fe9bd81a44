using System.Collections.Generic;
using DE.Velmerix.UniConf.Gui.Controller.Cond;

namespace DE.Velmerix.UniConf.Gui.Controller.MsgGrp
{
    /// <summary>
    /// A message group: the filters of the messages it records.
    /// </summary>
    public class MessageGrpCtrl
    {
        public bool IsActive { get; }
        public IEnumerable<FilterCtrl> Filters { get; } = new List<FilterCtrl>();
    }
}
