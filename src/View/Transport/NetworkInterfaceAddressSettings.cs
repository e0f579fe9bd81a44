/*
 * Presents one network interface of a TransportConfigCtrl as property-grid rows and keeps no
 * values of its own: every getter reads the controller and every setter writes to it. The name,
 * comment and DHCP-server flag pass straight through. Each client or DHCP-server address value is
 * changed on a fresh copy of the controller's settings object, and that copy is then assigned back
 * whole. IsClient, IsStatic and IsServer are bound by name through PropertyAttributesProvider and
 * decide which rows are browsable: the DHCP-server flag switches between the client and server
 * groups, and the client DHCP flag hides the static address rows.
 */
using System.ComponentModel;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller.Transport;
using DE.Velmerix.UniConf.GuiBase.Attributes;

namespace DE.Velmerix.UniConf.Gui.View.Transport
{
    /// <summary>
    /// Wraps the name and the IPv4 settings of the network interface (WLAN, LAN, RNDIS) and
    /// provides UI styling: the client settings, or the DHCP server settings when the interface
    /// is a DHCP server.
    /// </summary>
    [TypeConverter(typeof(DynamicPropertyConverter))]
    [GlobalizedType(typeof(VTransportConfig))]
    public class NetworkInterfaceAddressSettings
    {
        /// <summary>
        /// This is the only state, and nothing is cached from it, so the grid always shows the
        /// controller's current values.
        /// </summary>
        readonly TransportConfigCtrl trCfg;
        public NetworkInterfaceAddressSettings(TransportConfigCtrl trConfig)
        {
            trCfg = trConfig;
        }

        /// <summary>
        /// The order values sort the rows: the 100s for the interface itself, the 200s for the
        /// client group and the 300s for the DHCP-server group.
        /// </summary>
        [PropertyOrder(100)]
        [DisplayName("NetIFName")]
        public string Name
        {
            get { return trCfg.NetIFName; }
            set { trCfg.NetIFName = value; }
        }

        [PropertyOrder(110)]
        [DisplayName("NetIFComment")]
        public string Comment
        {
            get { return trCfg.NetIFComment; }
            set { trCfg.NetIFComment = value; }
        }

        [PropertyOrder(120)]
        [DisplayName("NetIFDhcpSrv")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        public bool DhcpSrv
        {
            get { return trCfg.NetIFDhcpSrv; }
            // Changing this flag flips what IsClient and IsServer return, so a different group
            // becomes visible when the grid next asks for the attributes.
            set { trCfg.NetIFDhcpSrv = value; }
        }

        #region Client

        // Each value is set on a copy that the controller takes over, so the change is reported.

        [PropertyOrder(200)]
        [DisplayName("NetIFDhcp")]
        [TypeConverter(typeof(BoolYesNoConverter))]
        [PropertyAttributesProvider("IsClient")]
        public bool Dhcp
        {
            get { return trCfg.NetIFIPv4Settings.Dhcp; }
            set
            {
                // ClientCopy carries over every value through Set, so only Dhcp differs; the
                // static address values stay in the settings while hidden and are not cleared.
                IPv4Settings s = ClientCopy();
                s.Dhcp = value;
                trCfg.NetIFIPv4Settings = s;
            }
        }

        [PropertyOrder(210)]
        [DisplayName("NetIFAddress")]
        [PropertyAttributesProvider("IsStatic")]
        public string Address
        {
            // Reads come directly from the controller's current object; only writes go through a
            // copy.
            get { return trCfg.NetIFIPv4Settings.Address; }
            set
            {
                IPv4Settings s = ClientCopy();
                s.Address = value;
                trCfg.NetIFIPv4Settings = s;
            }
        }

        [PropertyOrder(220)]
        [DisplayName("NetIFNetmask")]
        [PropertyAttributesProvider("IsStatic")]
        public string Netmask
        {
            get { return trCfg.NetIFIPv4Settings.Netmask; }
            set
            {
                IPv4Settings s = ClientCopy();
                s.Netmask = value;
                trCfg.NetIFIPv4Settings = s;
            }
        }

        [PropertyOrder(230)]
        [DisplayName("NetIFGateway")]
        [PropertyAttributesProvider("IsStatic")]
        public string Gateway
        {
            get { return trCfg.NetIFIPv4Settings.Gateway; }
            set
            {
                IPv4Settings s = ClientCopy();
                s.Gateway = value;
                trCfg.NetIFIPv4Settings = s;
            }
        }

        [PropertyOrder(240)]
        [DisplayName("NetIFDns")]
        [PropertyAttributesProvider("IsStatic")]
        public string Dns
        {
            get { return trCfg.NetIFIPv4Settings.Dns; }
            set
            {
                IPv4Settings s = ClientCopy();
                s.Dns = value;
                trCfg.NetIFIPv4Settings = s;
            }
        }

        #endregion

        #region DHCP server

        [PropertyOrder(300)]
        [DisplayName("NetIFSrvAddress")]
        [PropertyAttributesProvider("IsServer")]
        public string SrvAddress
        {
            get { return trCfg.NetIFIPv4SrvSettings.Address; }
            set
            {
                // The server rows follow the same copy-and-assign pattern as the client rows,
                // applied to the DHCP-server settings object.
                IPv4SrvSettings s = ServerCopy();
                s.Address = value;
                trCfg.NetIFIPv4SrvSettings = s;
            }
        }

        [PropertyOrder(310)]
        [DisplayName("NetIFSrvNetmask")]
        [PropertyAttributesProvider("IsServer")]
        public string SrvNetmask
        {
            get { return trCfg.NetIFIPv4SrvSettings.Netmask; }
            set
            {
                IPv4SrvSettings s = ServerCopy();
                s.Netmask = value;
                trCfg.NetIFIPv4SrvSettings = s;
            }
        }

        [PropertyOrder(320)]
        [DisplayName("NetIFRangeStart")]
        [PropertyAttributesProvider("IsServer")]
        public string RangeStart
        {
            get { return trCfg.NetIFIPv4SrvSettings.RangeStart; }
            set
            {
                IPv4SrvSettings s = ServerCopy();
                // The range bounds are plain strings written one at a time, so start and end are
                // stored independently of each other.
                s.RangeStart = value;
                trCfg.NetIFIPv4SrvSettings = s;
            }
        }

        [PropertyOrder(330)]
        [DisplayName("NetIFRangeEnd")]
        [PropertyAttributesProvider("IsServer")]
        public string RangeEnd
        {
            get { return trCfg.NetIFIPv4SrvSettings.RangeEnd; }
            set
            {
                IPv4SrvSettings s = ServerCopy();
                s.RangeEnd = value;
                trCfg.NetIFIPv4SrvSettings = s;
            }
        }

        #endregion

        public override string ToString()
        {
            // Returns empty text, so the object has no summary of its own, only its rows.
            return string.Empty;
        }

        [PropertyAttributesProvider("IsClient")]
        public void IsClient(PropertyAttributes a)
        {
            // Only the Dhcp row uses this provider, and it is shown exactly when the interface is
            // not a DHCP server.
            a.IsBrowsable = !trCfg.NetIFDhcpSrv;
        }

        [PropertyAttributesProvider("IsStatic")]
        public void IsStatic(PropertyAttributes a)
        {
            // The static address values are used only by a client without DHCP.
            a.IsBrowsable = !trCfg.NetIFDhcpSrv && !trCfg.NetIFIPv4Settings.Dhcp;
        }

        [PropertyAttributesProvider("IsServer")]
        public void IsServer(PropertyAttributes a)
        {
            // This is the exact inverse of IsClient, so the client group and the server group are
            // never shown together. Example: with DhcpSrv false and Dhcp true, the grid shows
            // Name, Comment, DhcpSrv and Dhcp, and hides Address through Dns and every server row.
            a.IsBrowsable = trCfg.NetIFDhcpSrv;
        }

        IPv4Settings ClientCopy()
        {
            // A new object is filled through Set, so the setters never change the controller's
            // instance in place; assigning the copy back goes through the controller's setter.
            IPv4Settings s = new IPv4Settings();
            s.Set(trCfg.NetIFIPv4Settings);
            return s;
        }

        IPv4SrvSettings ServerCopy()
        {
            IPv4SrvSettings s = new IPv4SrvSettings();
            s.Set(trCfg.NetIFIPv4SrvSettings);
            return s;
        }
    }
}
