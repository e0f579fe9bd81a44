/*
 * Lets a component announce, through DeviceChanged, that its device has changed.
 */
using System;
using DE.Velmerix.UniConf.Gui.View.Components;

namespace DE.Velmerix.UniConf.Gui.View.Components
{
    public interface IDeviceChanged
    {
        event EventHandler DeviceChanged;
    }
}
