/*
 * Contract for an object that owns filters. It lists the current filters and CAN interfaces,
 * offers one factory method per filter kind, each taking a name, and can remove a filter.
 * AdjustFilterName takes a name and a filter controller and returns a string name.
 */
using System.Collections.Generic;

using DE.Velmerix.UniConf.Gui.Controller.Conf;

namespace DE.Velmerix.UniConf.Gui.Controller.Cond
{
    public interface IFilterHost
   {
        IEnumerable<FilterCtrl> Filters { get; }
        object[] CanInterfacesArray { get; }
        
        RangeFilterCtrl CreateRangeFilter (string name);
        MaskValueFilterCtrl CreateMaskValueFilter (string name);
        StatusFilterCtrl CreateStatusFilter (string name);
        J1939RangeFilterCtrl CreateJ1939RangeFilter (string name);
        SysMsgFilterCtrl CreateSysMsgFilter (string name);
        void RemoveFilter(FilterCtrl filterCtrl);
        string AdjustFilterName(string name, FilterCtrl fltc);
        ConfigurationCtrl Config { get; }
    }
}
