using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DE.Velmerix.UniConf.Gui.Controller.Stp;

namespace DE.Velmerix.UniConf.Gui.Controller
{
    /// <summary>
    /// The connected loggers changed: the new list, the window that asks the user, and whether
    /// a handler has dealt with it.
    /// </summary>
    public class ConnectedDevicesChangedEventArgs : EventArgs
    {
        public ConnectedDevicesChangedEventArgs(IDictionary<string, ConnDeviceInfo> deviceList, IWin32Window owner)
        {
            DeviceList = deviceList;
            Owner = owner;
        }

        public IDictionary<string, ConnDeviceInfo> DeviceList { get; }

        public IWin32Window Owner { get; }

        public bool Handled { get; set; }
    }

    /// <summary>
    /// What the user may do with a logger that was connected.
    /// </summary>
    public enum eUsbActions
    {
        AddLogger,
        UpdateLogger,
        CreateProject,
        SetTime,
        CheckLicenses,
        SendLicenses
    }
}
