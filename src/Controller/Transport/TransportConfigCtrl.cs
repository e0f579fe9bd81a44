/*
 * Wraps one TransportConfiguration for the editor. Its public properties read and write the
 * schedule, retry and file-size settings, the hardware interface (modem, WLAN, LAN or RNDIS), the
 * upload target (FTP, FTPS, SFTP, Medap or Azure blob storage) and an optional MQTT broker,
 * clamping or checking input on the way. Most setters end in OnTConfigChanged, which marks the
 * controller modified, gives the configuration a fresh Uuid and raises TConfigChanged. The modem,
 * PPP, SIM and network-interface fields cache views of config.HardwareInterface and are refreshed
 * whenever it is replaced. Target edits that alter the URI go through SetNewTarget, and
 * CheckErrors reports invalid combinations as numbered notifications.
 */
using DE.Velmerix.UniConf.Base.Interfaces;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Model.Encryption;
using DE.Velmerix.UniConf.Base.Model.Transport;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Base.Storage.Implementation;
using DE.Velmerix.UniConf.Base.Storage.Implementation.DataStorage;
using DE.Velmerix.UniConf.Gui.Controller.Components.Encryption;
using DE.Velmerix.UniConf.Gui.Controller.Constants;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.GuiBase.Utils;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

using MC = System.Reflection.MethodBase;

namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
    /// <summary>
    /// The parent is a TransportConfigsCtrl whose Model is the Project holding this configuration,
    /// as the casts in IsDefault and SetAsDefault require; any other parent makes those members
    /// throw InvalidCastException.
    /// </summary>
    public class TransportConfigCtrl: Ctrl
    {
        /// <summary>
        /// The configuration being edited. The constructor also assigns it to Model, so both names
        /// refer to the same object for the controller's whole lifetime.
        /// </summary>
        private readonly TransportConfiguration config;
        /// <summary>
        /// modem, ppp, simCard and networkDataInterface are views of config.HardwareInterface. All
        /// four must be reassigned together whenever that interface is replaced, as the constructor
        /// and the ConnectionType setter do. ppp and simCard stay null when there is no modem.
        /// </summary>
        private Modem modem;
        private Ppp ppp;
        private SimCard simCard;
        private NetworkDataInterface networkDataInterface;
        /// <summary>
        /// Cached result of the ConnectionType getter; null means it has not been derived yet.
        /// </summary>
        private eConnectionType? connectionType;
        /// <summary>
        /// Found by walking four Parent levels up; null when any level is missing or the top one is
        /// not a ProjectSummaryCtrl.
        /// </summary>
        private readonly ProjectSummaryCtrl psc;

        #region Constructor

        /// <summary>
        /// Normalises a loaded configuration before any property is used. A null Comment becomes
        /// empty, and a missing target becomes a default FTP server on the loopback host, port 21,
        /// unencrypted, with empty credentials and the name Ftp.
        /// </summary>
        public TransportConfigCtrl(TransportConfigsCtrl parent, TransportConfiguration transportConfiguration): base(parent)
        {
            Model = config = transportConfiguration;
            // Either cast may yield null. Which one succeeds decides UseModem and UseNetwork and
            // the ConnectionType derived later.
            modem = config.HardwareInterface as Modem;
            if (modem != null)
            {
                ppp = modem.PppConnection;
                simCard = modem.SimCardGprs;
            }
            networkDataInterface = config.HardwareInterface as NetworkDataInterface;
            if (config.Comment == null)
                config.Comment = string.Empty;
            if (config.Target == null)
            {
                // The factory result is cast directly, so an ftp URI must produce an FtpServer
                // here or the constructor throws.
                FtpServer storage = (FtpServer)StorageFactory<IStorageServer>.GetStorage(@"ftp://127.0.0.1/");
                storage.Comment = string.Empty;
                storage.IsEncrypted = false;
                storage.Password = string.Empty;
                storage.Port = 21;
                storage.UserName = string.Empty;
                storage.Name = "Ftp";
                config.Target = storage;
            }
            else if (!string.IsNullOrEmpty(config.Target.Location.UserInfo))
            {
                switch (config.Target)
                {
                case FtpServer _:
                    SetNewTarget(null, null, ServerType.ServerFtp, false);
                    break;

                case SftpStorage _:
                    SetNewTarget(null, null, ServerType.ServerSftp, false);
                    break;
                }
            }
            psc = parent?.Parent?.Parent?.Parent as ProjectSummaryCtrl;
        }

        #endregion Constructor

        #region Public things to edit TransportConfiguration Settings

        /// <summary>
        /// A rename goes straight into the configuration and counts as a local change, so it also
        /// gives the configuration a new Uuid.
        /// </summary>
        public override string Name
        {
            get
            {
                return config.Name;
            }
            set
            {
                config.Name = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        /// <summary>
        /// Compares the owning project's active configuration with this one using ==. SetAsDefault
        /// is the member here that makes it true.
        /// </summary>
        public bool IsDefault
        {
            get { return ((Project)((TransportConfigsCtrl)Parent).Model).ActiveTransportConfiguration == config; }
        }

        public string Description
        {
            get
            {
                return config.Comment;
            }
            set
            {
                config.Comment = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }
        public eConnectionType ConnectionType
        {
            get
            {
                // Derived once from the cached interface fields, with the modem checked first, and
                // then cached. A network interface of any subclass other than Wlan, Lan or
                // RndisUsb throws InvalidEnumArgumentException.
                if (connectionType == null)
                {
                    if (modem != null)
                        connectionType = eConnectionType.MODEM;
                    else if (networkDataInterface == null)
                        connectionType = eConnectionType.NONE;
                    else if (networkDataInterface is Wlan)
                        connectionType = eConnectionType.WLAN;
                    else if (networkDataInterface is Lan)
                        connectionType = eConnectionType.LAN;
                    else if (networkDataInterface is RndisUsb)
                        connectionType = eConnectionType.RNDIS;
                    else
                        throw new InvalidEnumArgumentException();
                }
                return (eConnectionType)connectionType;
            }
            // A new type gets a new hardware interface: a basic modem, or a WLAN, LAN or RNDIS
            // interface with default settings; NONE removes it.
            set
            {
                // Choosing the current type does nothing, so an existing interface keeps all its
                // settings.
                if (value == ConnectionType)
                    return;
                switch (value)
                {
                    case eConnectionType.MODEM:
                        config.HardwareInterface = CreateBasicModem();
                        break;
                    case eConnectionType.WLAN:
                        // A new WLAN starts as WPA2_PSK, one of the two modes the WlanSec setter
                        // ever stores.
                        config.HardwareInterface = new Wlan { WlanSecurity = eWlanSecurity.WPA2_PSK };
                        break;
                    case eConnectionType.LAN:
                        config.HardwareInterface = new Lan();
                        break;
                    case eConnectionType.RNDIS:
                        config.HardwareInterface = new RndisUsb();
                        break;
                    default:
                        config.HardwareInterface = null;
                        break;
                }
                // Refresh every cached view of the new interface before caching the type, so
                // UseModem, UseNetwork and the modem and WLAN properties all see the replacement.
                // For NONE all four become null.
                modem = config.HardwareInterface as Modem;
                ppp = modem?.PppConnection;
                simCard = modem?.SimCardGprs;
                networkDataInterface = config.HardwareInterface as NetworkDataInterface;
                connectionType = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public bool IsNetAvailable
        {
            get
            {
                return config.NetAvailable;
            }
            set
            {
                config.NetAvailable = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public int ApiLevel
        {
            get
            {
                // Returns the first matching level in this order: any network interface gives 99,
                // a modem whose target resolves dynamically gives 8, an SFTP target gives 7,
                // anything else gives 1. Example: a modem with DynamicIP off and an SFTP target
                // yields 7.
                if (UseNetwork)
                    return 99;
                if (UseModem && DynamicIP)
                    return 8;
                if (ServerType == ServerType.ServerSftp)
                    return 7;
                return 1;
            }
        }

        public int ApiLevel3
        {
            get
            {
                // The EAP flag is tested before the general non-zero test, so an EAP setting
                // yields 5 even though it is also non-zero; any other set bit yields 2.
                if ((WlanSec & eWlanSec.__USES_EAP) != 0)
                    return 5;
                if (WlanSec != 0)
                    return 2;
                return 1;
            }
        }

        public bool TrStartUp
        {
            get
            {
                // The start-up trigger counts as on exactly when StartUpTime is non-zero.
                return config.StartUpTime != 0;
            }
            set
            {
                // Turning the trigger on fills defaults only when it was off. The duration is
                // taken from the period trigger if that one is active, so both triggers share one
                // duration. Turning it off clears only the time and leaves DurationStartUp in
                // place. Setting true while already on changes nothing but still raises a change.
                if (value && config.StartUpTime == 0)
                {
                    config.StartUpTime = TC.StartUpTimeDef;
                    config.DurationStartUp = TrPeriod ? config.DurationPeriod : TC.DurationStartUpDef;
                }
                else if (!value)
                {
                    config.StartUpTime = 0;
                }
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public bool TrPeriod
        {
            get
            {
                return config.Period != 0;
            }
            set
            {
                // Mirror of TrStartUp: enabling copies the start-up duration when that trigger is
                // active, otherwise it uses the default; disabling clears only Period.
                if (value && config.Period == 0)
                {
                    config.Period = TC.PeriodDef;
                    config.DurationPeriod = TrStartUp ? config.DurationStartUp : TC.DurationPeriodDef;
                }
                else if (!value)
                {
                    config.Period = 0;
                }
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public bool TrEnd
        {
            get
            {
                return config.Klemme15End != 0;
            }
            set
            {
                // The end trigger is on while Klemme15End is non-zero. Unlike the other two
                // triggers, its duration is not coupled to any other trigger.
                if (value && config.Klemme15End == 0)
                {
                    config.Klemme15End = TC.Klemme15EndDef;
                    config.DurationEnd = TC.DurationEndDef;
                }
                else if (!value)
                {
                    config.Klemme15End = 0;
                }
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public uint DurationEnd
        {
            get
            {
                return config.DurationEnd;
            }
            set
            {
                // ConstrainUInt pulls the value into the TC minimum and maximum before it is
                // stored, so out-of-range input is corrected rather than rejected.
                value = ConstrainUInt(value, TC.DurationEndMin, TC.DurationEndMax);
                config.DurationEnd = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public uint DurationPeriod
        {
            get
            {
                return config.DurationPeriod;
            }
            set
            {
                // Period and start-up durations are kept equal while both triggers are active.
                // Setting this one also copies it to DurationStartUp if the start-up trigger is
                // on.
                value = ConstrainUInt(value, TC.DurationPeriodMin, TC.DurationPeriodMax);
                config.DurationPeriod = value;
                if (TrStartUp)
                    config.DurationStartUp = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public uint DurationStartUp
        {
            get
            {
                return config.DurationStartUp;
            }
            set
            {
                // Counterpart of DurationPeriod: the clamped value is copied to DurationPeriod
                // while the period trigger is on.
                value = ConstrainUInt(value, TC.DurationStartUpMin, TC.DurationStartUpMax);
                config.DurationStartUp = value;
                if (TrPeriod)
                    config.DurationPeriod = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public uint K15End
        {
            get
            {
                return config.Klemme15End;
            }
            set
            {
                // Only clamps and stores. Switching the end trigger on or off is done through
                // TrEnd.
                value = ConstrainUInt(value, TC.Klemme15EndMin, TC.Klemme15EndMax);
                config.Klemme15End = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public bool ContinueEnd
        {
            get
            {
                return config.ContinueEnd;
            }
            set
            {
                config.ContinueEnd = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public uint StartUpTime
        {
            get
            {
                return config.StartUpTime;
            }
            set
            {
                value = ConstrainUInt(value, TC.StartUpTimeMin, TC.StartUpTimeMax);
                config.StartUpTime = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public uint Period
        {
            get
            {
                return config.Period;
            }
            set
            {
                value = ConstrainUInt(value, TC.PeriodMin, TC.PeriodMax);
                config.Period = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public uint FastRetryCount
        {
            get
            {
                return config.FastRetryCount;
            }
            set
            {
                // Retry counts and times follow the same pattern: clamp to the TC range, store,
                // then raise a local change.
                value = ConstrainUInt(value, TC.FastRetryCountMin, TC.FastRetryCountMax);
                config.FastRetryCount = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public uint FastRetryTime
        {
            get
            {
                return config.FastRetryTime;
            }
            set
            {
                value = ConstrainUInt(value, TC.FastRetryTimeMin, TC.FastRetryTimeMax);
                config.FastRetryTime = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public uint SlowRetryCount
        {
            get
            {
                return config.SlowRetryCount;
            }
            set
            {
                value = ConstrainUInt(value, TC.SlowRetryCountMin, TC.SlowRetryCountMax);
                config.SlowRetryCount = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public uint SlowRetryTime
        {
            get
            {
                return config.SlowRetryTime;
            }
            set
            {
                value = ConstrainUInt(value, TC.SlowRetryTimeMin, TC.SlowRetryTimeMax);
                config.SlowRetryTime = value;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public eTransFileSizes FileSize
        {
            get
            {
                const uint startVal = 31; // all necessary because 32-x does not work if x = 32
                uint n = startVal;
                // Finds the index n of the highest set bit by halving the search width (16, 8, 4,
                // 2, 1 bits), clamps n to 4..12 and returns n - 4, so sizes that are not powers of
                // two round down. Example: 1024 gives n = 31-16-4-1 = 10, enum value 6. Example:
                // 1500 also gives 10. Example: 1 gives 0, clamped to 4, enum value 0.
                uint val = config.FileSize;
                // A stored size of zero is reported as Fs256k instead of going through the bit
                // search.
                if (val == 0)
                    return eTransFileSizes.Fs256k;
                if ((val & 0xffff0000) == 0)    //  ge.32bit
                { n -= 16; val <<= 16; }        //  sub.16bit
                if ((val & 0xff000000) == 0)    //  ge.16bit
                { n -= 8; val <<= 8; }          //  sub.8bit
                if ((val & 0xf0000000) == 0)    //  ge.8bit
                { n -= 4; val <<= 4; }          //  sub.4bit
                if ((val & 0xc0000000) == 0)    //  ge.4bit
                { n -= 2; val <<= 2; }          //  sub.2bit
                if ((val & 0x80000000) == 0)    //  ge.2bit
                { --n; }                        //  sub.1bit
                // The clamp keeps the result within what the setter can produce; any stored value
                // of 2^12 or more maps to enum value 8.
                if (n < 4)
                    n = 4;
                if (n > 12)
                    n = 12;
                return (eTransFileSizes)(n - 4);
            }
            set
            {
                // Inverse of the getter: enum value v stores 2^(v+4), so value 6 stores 1024 and
                // reads back as 6.
                config.FileSize = 1u << ((int)value + 4);
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        public uint CompressionMode
        {
            get
            {
                // Reading always gives 0, and any written value stores CompressionType.None.
                // SetNewTarget writes it for Medap and Azure targets.
                return 0;
            }
            set
            {
                config.CompressionType = CompressionType.None;
                OnTConfigChanged(EventKind.LocalChange);
            }
        }
        #endregion Public things to edit TransportConfiguration Settings

        /// <summary>
        /// Regenerated by every OnTConfigChanged call, so it changes on each edit made through this
        /// controller.
        /// </summary>
        public Guid Uuid => config.Uuid;

        #region Network Interface Settings

        /// <summary>
        /// These read the cached fields, not config, so they are correct only while the cache
        /// matches config.HardwareInterface. Standard and Medap upload are mutually exclusive,
        /// chosen by config.IsMedap, and both require some interface.
        /// </summary>
        public bool UseModem => modem != null;
        public bool UseNetwork => networkDataInterface != null;
        public bool UseAnyNetwork => modem != null || networkDataInterface != null;
        public bool UseStandardDataUpload => UseAnyNetwork && !config.IsMedap;
        public bool UseMedapDataUpload => UseAnyNetwork && config.IsMedap;

        public string MdmComment
        {
            get
            {
                // The modem, PPP and SIM properties up to ModemRasType's setter dereference their
                // cached objects without checks, so they may only be used while UseModem is true.
                return modem.Comment;
            }
            set
            {
                modem.Comment = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string MdmName
        {
            get => modem.Name;
            set
            {
                modem.Name = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string PppUsername
        {
            get => ppp.User;
            set
            {
                ppp.User = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string PppPassword
        {
            get => ppp.Password;
            set
            {
                ppp.Password = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string SimAccessPointName
        {
            get => simCard.AccessPointName;
            set
            {
                simCard.AccessPointName = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }
        public string SimPin
        {
            get => simCard.Pin;
            set
            {
                simCard.Pin = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }
        public string SimSmsCenter
        {
            get => simCard.SmsCenter;
            set
            {
                simCard.SmsCenter = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }
        public string SimTargetNumber
        {
            get => simCard.TargetNumber;
            set
            {
                simCard.TargetNumber = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public eModemPort ModemPort
        {
            get
            {
                // A null port reads as UsbIntern, which is what CreateBasicModem leaves in place.
                if (modem.Port is SerialPort)
                    return eModemPort.Serial;
                if (modem.Port is UsbPort)
                    return eModemPort.UsbExtern;
                if (modem.Port is ExternalAccess)
                    return eModemPort.ExternalAccess;
                return eModemPort.UsbIntern;
            }
            set
            {
                // Each choice replaces the port object, so earlier serial parameters are lost. A
                // value outside the four cases leaves the port untouched but still raises a
                // change.
                switch (value)
                {
                case eModemPort.UsbIntern:
                    modem.Port = null;
                    break;
                case eModemPort.UsbExtern:
                    modem.Port = new UsbPort();
                    break;
                case eModemPort.Serial:
                    SerialPort serial = new SerialPort
                    {
                        Baudrate = 115200,
                        DataBits = 8,
                        Handshake = SerialHandshaking.NONE,
                        Parity = Parity.NONE,
                        StopBits = 1
                    };
                    modem.Port = serial;
                    break;
                case eModemPort.ExternalAccess:
                    modem.Port = new ExternalAccess();
                    break;
                default:
                    break;
                }
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }
        public eRasType ModemRasType
        {
            get
            {
                // Any exception, such as a missing modem or PPP connection, falls through to UMTS,
                // as does a PPP type outside the four listed. NORMAL and AUTO_DETECTION both read
                // as MSRAS.
                try
                {
                    switch (modem.PppConnection.ConnectionType)
                    {
                    case PppType.NORMAL:
                    case PppType.AUTO_DETECTION:
                        return eRasType.MSRAS;
                    case PppType.UMTS:
                        return eRasType.UMTS;
                    case PppType.UNSUPPORTED:
                        return eRasType.CDMA;
                    }
                }
                catch { }
                return eRasType.UMTS;
            }
            set
            {
                switch (value)
                {
                case eRasType.UMTS:
                    modem.PppConnection.ConnectionType = PppType.UMTS;
                    break;
                case eRasType.CDMA:
                    modem.PppConnection.ConnectionType = PppType.UNSUPPORTED;
                    break;
                // MSRAS is written back as NORMAL, so a loaded AUTO_DETECTION value is replaced
                // once MSRAS is chosen.
                case eRasType.MSRAS:
                    modem.PppConnection.ConnectionType = PppType.NORMAL;
                    break;
                default:
                    break;
                }
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public bool ForceModemChange
        {
            get
            {
                // Unlike the other modem properties this one checks for a modem. Without one it
                // reads false and a write is dropped, though the write still raises a change.
                return modem != null && modem.ForceRemoteChange;
            }
            set
            {
                if (modem != null)
                    modem.ForceRemoteChange = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string NetIFName
        {
            // Name and comment read as empty without a network interface, but writing them then
            // throws ArgumentException. Null input is stored as empty.
            get => networkDataInterface?.Name ?? string.Empty;
            set
            {
                if (networkDataInterface != null)
                    networkDataInterface.Name = value ?? string.Empty;
                else
                    throw new ArgumentException("No network interface defined");
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string NetIFComment
        {
            get => networkDataInterface?.Comment ?? string.Empty;
            set
            {
                if (networkDataInterface != null)
                    networkDataInterface.Comment = value ?? string.Empty;
                else
                    throw new ArgumentException("No network interface defined");
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }


        public bool NetIFDhcpSrv
        {
            get => networkDataInterface?.DhcpSrv ?? false;
            set
            {
                // Only a real change raises an event, and with no network interface writes are
                // ignored. This flag decides which of the two IPv4 settings properties below is
                // available.
                if (networkDataInterface == null || value == networkDataInterface.DhcpSrv)
                    return;
                networkDataInterface.DhcpSrv = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public IPv4Settings NetIFIPv4Settings
        {
            // Client settings exist only while the DHCP server is off, and server settings only
            // while it is on. In the other state the getter returns null and the setter throws.
            // The setter copies into the existing object via Set instead of replacing it.
            get => networkDataInterface == null || networkDataInterface.DhcpSrv ? null : networkDataInterface.Ipv4;
            set
            {
                if (networkDataInterface == null || networkDataInterface.DhcpSrv)
                    throw new ArgumentException("IPv4Settings are not available to change.");
                networkDataInterface.Ipv4.Set(value);
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public IPv4SrvSettings NetIFIPv4SrvSettings
        {
            get => networkDataInterface == null || !networkDataInterface.DhcpSrv ? null : networkDataInterface.Ipv4Srv;
            set
            {
                if (networkDataInterface == null || !networkDataInterface.DhcpSrv)
                    throw new ArgumentException("IPv4SrvSettings are not available to change.");
                networkDataInterface.Ipv4Srv.Set(value);
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public eWlanSec WlanSec
        {
            // With no WLAN the conversion is applied to 0.
            get => eWlanSecConv.ToWlanSec((networkDataInterface as Wlan)?.WlanSecurity ?? 0);
            set
            {
                Wlan wlanConf = networkDataInterface as Wlan;
                if (wlanConf == null)
                    throw new ArgumentException("No WLAN configured.");
                // Choosing the current value is ignored, so the key and EAP fields survive.
                if (value == WlanSec)
                    return;
                // Every accepted choice collapses to one of two stored modes. WEP, WPA and open
                // choices store WPA2_PSK with no network authentication; EAP choices store
                // WPA2_EAP with TTLS_MSCHAPV2. Both clear the key and every EAP field, so a later
                // read returns the conversion of the stored mode, not necessarily the value
                // written.
                switch (value)
                {
                case eWlanSec.NOTHING:
                case eWlanSec.NONE:
                case eWlanSec.WEP_OPEN:
                case eWlanSec.WEP_SHARED:
                case eWlanSec.WPA_PSK:
                case eWlanSec.WPA2_PSK:
                    wlanConf.WlanSecurity = eWlanSecurity.WPA2_PSK;
                    wlanConf.NetAuthent = eNetAuthent.NONE;
                    wlanConf.Key = string.Empty;
                    wlanConf.EapServerCert = string.Empty;
                    wlanConf.EapUser = string.Empty;
                    wlanConf.EapAnonUser = string.Empty;
                    wlanConf.EapPassword = string.Empty;
                    break;
                case eWlanSec.WPA_EAP:
                case eWlanSec.WPA2_EAP:
                    wlanConf.WlanSecurity = eWlanSecurity.WPA2_EAP;
                    wlanConf.NetAuthent = eNetAuthent.TTLS_MSCHAPV2;
                    wlanConf.EapServerCert = string.Empty;
                    wlanConf.EapUser = string.Empty;
                    wlanConf.EapAnonUser = string.Empty;
                    wlanConf.EapPassword = string.Empty;
                    wlanConf.Key = string.Empty;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Unsupported WLAN security.");
                }
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string WlanKey
        {
            // The WLAN properties from here to EapPassword read a neutral default when no WLAN is
            // configured and throw ArgumentException on write. Null strings are stored as empty.
            get => (networkDataInterface as Wlan)?.Key ?? string.Empty;
            set
            {
                Wlan wlanConf = networkDataInterface as Wlan;
                if (wlanConf == null)
                    throw new ArgumentException("No WLAN configured.");
                wlanConf.Key = value ?? string.Empty;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public bool WlanActiveProbing
        {
            get => (networkDataInterface as Wlan)?.ActiveProbe ?? false;
            set
            {
                Wlan wlanConf = networkDataInterface as Wlan;
                if (wlanConf == null)
                    throw new ArgumentException("No WLAN configured.");
                wlanConf.ActiveProbe = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string WlanSsid
        {
            get => (networkDataInterface as Wlan)?.Ssid ?? string.Empty;
            set
            {
                Wlan wlanConf = networkDataInterface as Wlan;
                if (wlanConf == null)
                    throw new ArgumentException("No WLAN configured.");
                wlanConf.Ssid = value ?? string.Empty;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public eNetAuthent NetAuthent
        {
            get => (networkDataInterface as Wlan)?.NetAuthent ?? eNetAuthent.NONE;
            set
            {
                Wlan wlanConf = networkDataInterface as Wlan;
                if (wlanConf == null)
                    throw new ArgumentException("No WLAN configured.");
                wlanConf.NetAuthent = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string EapServerCert
        {
            get => (networkDataInterface as Wlan)?.EapServerCert ?? string.Empty;
            set
            {
                Wlan wlanConf = networkDataInterface as Wlan;
                if (wlanConf == null)
                    throw new ArgumentException("No WLAN configured.");
                wlanConf.EapServerCert = value ?? string.Empty;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string EapUser
        {
            get => (networkDataInterface as Wlan)?.EapUser ?? string.Empty;
            set
            {
                Wlan wlanConf = networkDataInterface as Wlan;
                if (wlanConf == null)
                    throw new ArgumentException("No WLAN configured.");
                wlanConf.EapUser = value ?? string.Empty;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string EapAnonUser
        {
            get => (networkDataInterface as Wlan)?.EapAnonUser ?? string.Empty;
            set
            {
                Wlan wlanConf = networkDataInterface as Wlan;
                if (wlanConf == null)
                    throw new ArgumentException("No WLAN configured.");
                wlanConf.EapAnonUser = value ?? string.Empty;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string EapPassword
        {
            get => (networkDataInterface as Wlan)?.EapPassword ?? string.Empty;
            set
            {
                Wlan wlanConf = networkDataInterface as Wlan;
                if (wlanConf == null)
                    throw new ArgumentException("No WLAN configured.");
                wlanConf.EapPassword = value ?? string.Empty;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public eConnTestSett ConnTestSett
        {
            get
            {
                // The connection test belongs to the modem if there is one, else to the network
                // interface. NOT_SET and having no interface both read as NotSet, DISABLED reads
                // as Disabled, and any other check type reads as Enabled.
                AbstractNetworkInterface nic = ((AbstractNetworkInterface)modem) ?? networkDataInterface;
                if (nic == null || nic.netConnCheckType == eNetConnCheckType.NOT_SET)
                    return eConnTestSett.NotSet;
                else if (nic.netConnCheckType == eNetConnCheckType.DISABLED)
                    return eConnTestSett.Disabled;
                return eConnTestSett.Enabled;
            }
            set
            {
                AbstractNetworkInterface nic = ((AbstractNetworkInterface)modem) ?? networkDataInterface;
                if (nic == null)
                    return;
                // Only a real change rewrites the settings. Enabled installs an HTTP check with a
                // fixed probe URI; the other values clear the URI and store DISABLED or NOT_SET.
                // Without an interface the write is dropped.
                if (ConnTestSett != value)
                {
                    nic.nettConnCheckUri = value == eConnTestSett.Enabled ? "http://www.msftncsi.com/ncsi.txt" : string.Empty;
                    nic.netConnCheckType = value == eConnTestSett.Enabled ? eNetConnCheckType.HTTP : value == eConnTestSett.Disabled ? eNetConnCheckType.DISABLED : eNetConnCheckType.NOT_SET;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        public string ConnTestUri
        {
            get => ((AbstractNetworkInterface)modem ?? networkDataInterface)?.nettConnCheckUri ?? string.Empty;
            set
            {
                AbstractNetworkInterface nic = ((AbstractNetworkInterface)modem) ?? networkDataInterface;
                if (nic == null)
                    return;
                // Only absolute URIs whose scheme begins with http, which covers http and https,
                // are stored, in the form Uri.ToString produces. Any other text is ignored.
                if (Uri.TryCreate(value, UriKind.Absolute, out Uri u) && u.Scheme.StartsWith("http"))
                    nic.nettConnCheckUri = u.ToString();
            }
        }

        #endregion Network Interface Settings

        #region FtpHost Settings

        public string FtpHost
        {
            get => config.Target.Location.Host;
            set
            {
                // A host rejected by CheckHostName is dropped without error, yet a change is still
                // raised. An accepted host rebuilds the target URI through SetNewTarget, keeping
                // the current type, path and port.
                if (CheckHostName(value) == null)
                {
                    SetNewTarget(value, null, ServerType, false);
                }
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public bool DynamicIP
        {
            // Stored on the target object, so SetNewTarget carries it over or resets it by that
            // method's per-type rules.
            get => config.Target.DynamicResolve;
            set
            {
                config.Target.DynamicResolve = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string HostIP
        {
            get => config.Target?.Address?.ToString() ?? "0.0.0.0";
            set
            {
                if (IPAddress.TryParse(value, out IPAddress address))
                    config.Target.Address = address;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string FtpBasePath
        {
            get => config.Target.Location.AbsolutePath;
            set
            {
                // CheckBaseDir both validates and normalises. Only an accepted path, for example
                // data/in becoming /data/in, is written into the rebuilt URI.
                if (CheckBaseDir(value, out string base_dir) == null)
                {
                    SetNewTarget(null, base_dir, ServerType, false);
                }
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public uint FtpPort
        {
            get
            {
                return config.Target.Port;
            }
            set
            {
                // Clamped to the TCP port range and stored on the current target first.
                // SetNewTarget then reads that port to build the new URI, so the URI and the Port
                // field agree.
                if (value < 1)
                    value = 1;
                if (value > 65535)
                    value = 65535;
                config.Target.Port = value;
                SetNewTarget(null, null, ServerType, false);
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string FtpUsername
        {
            get
            {
                return config.Target.UserName;
            }
            set
            {
                // Validated together with the current password. A name over 200 characters throws
                // ArgumentException with the localised text and nothing is stored. An accepted
                // name triggers a rebuild, which copies UserName and Password from the old target.
                string check_result = CheckUserPass(value, FtpPassword);
                if (check_result == null)
                {
                    config.Target.UserName = value;
                    SetNewTarget(null, null, ServerType, false);
                }
                else
                {
                    throw new ArgumentException(check_result);
                }
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string FtpPassword
        {
            get
            {
                return config.Target.Password;
            }
            set
            {
                // Same check as FtpUsername, with the roles of the stored and new value swapped.
                string check_result = CheckUserPass(FtpUsername, value);
                if (check_result == null)
                {
                    config.Target.Password = value;
                    SetNewTarget(null, null, ServerType, false);
                }
                else
                {
                    throw new ArgumentException(check_result);
                }
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string FtpComment
        {
            get
            {
                return config.Target.Comment;
            }
            set
            {
                config.Target.Comment = value;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string MdpHost
        {
            // The Medap properties read defaults (empty text, port 1, false) when the target is
            // not a MedapServer and drop writes silently. They raise a change only when the stored
            // value differs.
            get => (config.Target as MedapServer)?.Host ?? string.Empty;
            set
            {
                MedapServer stor = config.Target as MedapServer;
                if (stor != null && stor.Host != value)
                {
                    stor.Host = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }
        public string MdpAuxHost
        {
            get => (config.Target as MedapServer)?.AuxHost ?? string.Empty;
            set
            {
                MedapServer stor = config.Target as MedapServer;
                if (stor != null && stor.AuxHost != value)
                {
                    stor.AuxHost = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }
        public string MdpBasePath
        {
            get => (config.Target as MedapServer)?.BasePath ?? string.Empty;
            set
            {
                MedapServer stor = config.Target as MedapServer;
                if (stor != null && stor.BasePath != value)
                {
                    // The comparison above uses the raw input, while the stored form is
                    // normalised: trimmed, outer slashes removed and one leading slash added.
                    // Example: " data/in/ " stores "/data/in"; null or empty stores "/".
                    value = value?.Trim().Trim('/') ?? string.Empty;
                    stor.BasePath = @"/" + value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }
        public string MdpAuxBasePath
        {
            get => (config.Target as MedapServer)?.AuxBasePath ?? string.Empty;
            set
            {
                MedapServer stor = config.Target as MedapServer;
                if (stor != null && stor.AuxBasePath != value)
                {
                    value = value?.Trim().Trim('/') ?? string.Empty;
                    stor.AuxBasePath = @"/" + value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }
        public uint MdpPort
        {
            get => (config.Target as MedapServer)?.Port ?? 1U;
            set
            {
                MedapServer stor = config.Target as MedapServer;
                if (stor != null && stor.Port != value)
                {
                    // Clamping happens after the inequality test, so writing 0 over a stored port
                    // 1 counts as a change and stores 1 again.
                    if (value < 1)
                        value = 1;
                    if (value > 65535)
                        value = 65535;
                    stor.Port = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }
        public uint MdpAuxPort
        {
            get => (config.Target as MedapServer)?.AuxPort ?? 1U;
            set
            {
                MedapServer stor = config.Target as MedapServer;
                if (stor != null && stor.AuxPort != value)
                {
                    if (value < 1)
                        value = 1;
                    if (value > 65535)
                        value = 65535;
                    stor.AuxPort = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }
        public bool MdpHasAuxServer
        {
            get => (config.Target as MedapServer)?.HasAuxServer ?? false;
            set
            {
                MedapServer stor = config.Target as MedapServer;
                if (stor != null && stor.HasAuxServer != value)
                {
                    stor.HasAuxServer = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        public string AzureContainer
        {
            // Same pattern as the Medap properties, for AzureBlobServer targets. The account name
            // is kept in UserName and the SAS token in Password.
            get => (config.Target as AzureBlobServer)?.Container ?? string.Empty;
            set
            {
                AzureBlobServer server = config.Target as AzureBlobServer;
                if (server != null && server.Container != value)
                {
                    server.Container = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }
        public string AzureBasePath
        {
            get => (config.Target as AzureBlobServer)?.BasePath ?? string.Empty;
            set
            {
                AzureBlobServer server = config.Target as AzureBlobServer;
                if (server != null && server.BasePath != value)
                {
                    value = value?.Trim().Trim('/') ?? string.Empty;
                    server.BasePath = @"/" + value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }
        public string AzureAccount
        {
            get => (config.Target as AzureBlobServer)?.UserName ?? string.Empty;
            set
            {
                AzureBlobServer server = config.Target as AzureBlobServer;
                // The raw value is compared but the trimmed value is stored.
                if (server != null && server.UserName != value)
                {
                    server.UserName = value?.Trim() ?? string.Empty;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }
        public string AzureSASToken
        {
            get => (config.Target as AzureBlobServer)?.Password ?? string.Empty;
            set
            {
                AzureBlobServer server = config.Target as AzureBlobServer;
                // Unlike its neighbours, the token is stored and a change raised even when it
                // equals the current value.
                if (server != null)
                {
                    server.Password = value?.Trim() ?? string.Empty;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        public ServerType ServerType
        {
            get
            {
                // FtpsServer is tested before FtpServer. A null configuration, a null target or
                // any other storage type reads as ServerFtp.
                switch (config?.Target)
                {
                case FtpsServer _:
                    return ServerType.ServerFtps;
                case FtpServer _:
                    return ServerType.ServerFtp;
                case SftpStorage _:
                    return ServerType.ServerSftp;
                case MedapServer _:
                    return ServerType.ServerMedap;
                case AzureBlobServer _:
                    return ServerType.ServerAzure;
                default:
                    return ServerType.ServerFtp;
                }
            }
            set
            {
                // A real change rebuilds the target with defaults (defs true), so the port returns
                // to the scheme's standard value and type-specific settings are reset.
                if (value == ServerType)
                    return;
                SetNewTarget(null, null, value, true);
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public bool ExplicitTLS
        {
            get => (config?.Target as FtpsServer)?.ExplicitTLS ?? false;
            set
            {
                FtpsServer server = config?.Target as FtpsServer;
                if (server != null)
                {
                    server.ExplicitTLS = value;
                    // Switching mode also moves the port to the usual one for that mode, 21 for
                    // explicit and 990 for implicit TLS, overwriting a custom port.
                    server.Port = value ? 21U : 990U;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        public bool HasLongNames => config?.IsLongNames ?? false;

        public bool UseDeviceCert
        {
            get => (config?.Target as FtpsServer)?.CredType == eCredTypes.secure;
            set
            {
                FtpsServer ftps = config?.Target as FtpsServer;
                if (ftps != null)
                {
                    var n = value ? eCredTypes.secure : eCredTypes.standard;
                    // Only a real change is stored. Switching to secure credentials clears the
                    // root certificate and its label; switching back does not restore them.
                    if (ftps.CredType != n)
                    {
                        ftps.CredType = n;
                        if (value)
                        {
                            ftps.RootCertificateInfo = string.Empty;
                            ftps.RootCertificate = null;
                        }
                        OnTConfigChanged(EventKind.ChildrenChange);
                    }
                }
            }
        }
        public bool VerifyServerCert
        {
            get => (config?.Target as FtpsServer)?.VerifyServerCert ?? false;
            set
            {
                FtpsServer ftps = config?.Target as FtpsServer;
                // Any change, on or off, resets host-name verification and removes the root
                // certificate. VerifyServerUri and RootCertificate must therefore be set after
                // this property.
                if (ftps != null && ftps.VerifyServerCert != value)
                {
                    ftps.VerifyServerUri = false;
                    ftps.RootCertificateInfo = string.Empty;
                    ftps.RootCertificate = null;
                    ftps.VerifyServerCert = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }
        public bool VerifyServerUri
        {
            get => (config?.Target as FtpsServer)?.VerifyServerUri ?? false;
            set
            {
                FtpsServer ftps = config?.Target as FtpsServer;
                if (ftps != null)
                {
                    ftps.VerifyServerUri = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }
        public string RootCertificate
        {
            get
            {
                // The getter returns display text, not data: empty for a target that is not FTPS,
                // "--" when no certificate is loaded, otherwise the stored file name in
                // parentheses.
                string n = string.Empty;
                FtpsServer ftps = config?.Target as FtpsServer;
                if (ftps != null)
                {
                    n = "--";
                    if (ftps.RootCertificate != null && ftps.RootCertificate.Length > 0)
                        n = "(" + ftps.RootCertificateInfo + ")";
                }
                return n;
            }
            set
            {
                // The setter takes a file path. Blank input is ignored without an event.
                if (string.IsNullOrWhiteSpace(value))
                    return;
                FtpsServer ftps = config?.Target as FtpsServer;
                if (ftps != null)
                {
                    try
                    {
                        byte[] p = File.ReadAllBytes(value);
                        // File contents of 11 to 19999 bytes are stored with the file name as
                        // label. A smaller or larger file, or a read failure, clears the
                        // certificate instead; either way a change is raised.
                        if (p != null && p.Length > 10 && p.Length < 20000)
                        {
                            ftps.RootCertificate = p;
                            ftps.RootCertificateInfo = Path.GetFileName(value);
                        }
                        else
                        {
                            ftps.RootCertificate = null;
                            ftps.RootCertificateInfo = string.Empty;
                        }
                    }
                    catch
                    {
                        ftps.RootCertificate = null;
                        ftps.RootCertificateInfo = string.Empty;
                    }
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        [Obsolete("Nur für Multi-Projekte!")]
        protected internal virtual Uri Target
        {
            get
            {
                return config.Target.Location;
            }
            set
            {
                // Accepts only URIs the storage factory turns into an FtpServer; anything else
                // throws ArgumentException before config is touched. The old target's comment is
                // carried over.
                FtpServer v = StorageFactory<IStorageServer>.GetStorage(value.ToString()) as FtpServer;
                if (v == null)
                    throw new ArgumentException("FTP Server incorrect");
                if (config.Target == null)
                    config.Target = v;
                else
                {
                    v.Comment = config.Target.Comment;
                    config.Target = v;
                }
                v.IsEncrypted = false; //ftp
                string userinfo = v.Location.UserInfo;
                if (string.IsNullOrEmpty(userinfo))
                {
                    v.UserName = string.Empty;
                    v.Password = string.Empty;
                }
                else
                {
                    // User info is split at the first colon only: "user:pa:ss" gives user name
                    // "user" and password "pa:ss", and no colon gives an empty password. The parts
                    // are stored as taken from UserInfo, with no unescaping in this code.
                    string[] t = userinfo.Split(new char[] { ':' }, 2);
                    v.UserName = t.Length > 0 ? t[0] : string.Empty;
                    v.Password = t.Length > 1 ? t[1] : string.Empty;
                }
                OnTConfigChanged(EventKind.LocalChange);
            }
        }

        protected internal virtual Uri TargetCred
        {
            get
            {
                // Puts the stored credentials, escaped, back into the user info of the target
                // location, the reverse of what the Target setter splits apart. UserName and
                // Password must be non-null for EscapeDataString.
                UriBuilder b = new UriBuilder(config.Target.Location)
                {
                    UserName = Uri.EscapeDataString(config.Target.UserName),
                    Password = Uri.EscapeDataString(config.Target.Password)
                };
                return b.Uri;
            }
        }

        #endregion FtpHost Settings

        #region MQTT Settings

        public bool UseMqtt
        {
            get => config.MqttBrokerInfo != null;
            set
            {
                // Writing the current state is ignored. Turning it off discards all broker
                // settings, and turning it on again starts from the defaults below.
                if (value == (config.MqttBrokerInfo != null))
                    return;
                if (value)
                {
                    // create default data
                    config.MqttBrokerInfo = new MqttBroker();
                    config.MqttBrokerInfo.Host = @"example.com";
                    config.MqttBrokerInfo.Port = 8883;
                    config.MqttBrokerInfo.PermanentConn = true; //(settings token disconnect off -d)
                    config.MqttBrokerInfo.Protocol = (int)eMqttProtocol.SECURE_MQTT; //(settings token disconnect off -protocol SECURE_MQTT)
                    config.MqttBrokerInfo.HBeat = 120; //(settings token disconnect off -hbeat SECONDS)
                    config.MqttBrokerInfo.StatusTopic = @"stat/%s";
                    config.MqttBrokerInfo.StatusPeriod = 60;
                }
                else
                    config.MqttBrokerInfo = null;
                OnTConfigChanged(EventKind.ChildrenChange);
            }
        }

        public string MqttHost
        {
            // The MQTT properties below read null, 0 or a default without a broker and drop writes
            // silently.
            get => config.MqttBrokerInfo?.Host;
            set
            {
                var m = config.MqttBrokerInfo;
                if (m != null)
                {
                    m.Host = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        public int MqttPort
        {
            get => config.MqttBrokerInfo?.Port ?? 0;
            set
            {
                var m = config.MqttBrokerInfo;
                if (m != null)
                {
                    // Clamped to 1..65535, the same range CheckErrors tests.
                    if (value < 1)
                        value = 1;
                    if (value > 65535)
                        value = 65535;
                    m.Port = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        public bool MqttPermanentConn
        {
            get => config.MqttBrokerInfo?.PermanentConn ?? false;
            set
            {
                var m = config.MqttBrokerInfo;
                if (m != null)
                {
                    m.PermanentConn = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        public eMqttProtocol MqttProtocol
        {
            // The stored int is cast back to the enum. Without a broker this reads SECURE_MQTT,
            // the only protocol CheckErrors accepts.
            get => (eMqttProtocol?)config.MqttBrokerInfo?.Protocol ?? eMqttProtocol.SECURE_MQTT;
            set
            {
                var m = config.MqttBrokerInfo;
                if (m != null)
                {
                    m.Protocol = (int)value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        public uint MqttHBeat
        {
            get => config.MqttBrokerInfo?.HBeat ?? 0U;
            set
            {
                var m = config.MqttBrokerInfo;
                if (m != null)
                {
                    // Clamped to 30..300, matching the range CheckErrors tests.
                    if (value < 30)
                        value = 30;
                    if (value > 300)
                        value = 300;
                    m.HBeat = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }


        public string MqttStatusTopic
        {
            get => config.MqttBrokerInfo?.StatusTopic;
            set
            {
                var m = config.MqttBrokerInfo;
                if (m != null)
                {
                    // Normalisation trims, strips outer slashes and removes every whitespace
                    // character inside. An empty result falls back to the default topic. Example:
                    // " /stat/ my dev/ " becomes "stat/mydev". Semicolons and commas are kept here
                    // and reported by CheckErrors.
                    value = (value ?? string.Empty).Trim();
                    value = value.Trim('/');
                    value = new string(value.Where(c => !Char.IsWhiteSpace(c)).ToArray());
                    if (value.Length == 0)
                        value = @"stat/%s";
                    m.StatusTopic = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        public uint MqttStatusPeriod
        {
            get => config.MqttBrokerInfo?.StatusPeriod ?? 0U;
            set
            {
                var m = config.MqttBrokerInfo;
                if (m != null)
                {
                    // Clamped to 60..1200, the range CheckErrors tests.
                    if (value < 60)
                        value = 60;
                    if (value > 1200)
                        value = 1200;
                    m.StatusPeriod = value;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        public string MqttUser
        {
            get => config.MqttBrokerInfo?.Username;
            set
            {
                var m = config.MqttBrokerInfo;
                if (m != null)
                {
                    // Null is stored as empty, though the getter still returns null while no
                    // broker exists.
                    m.Username = value ?? string.Empty;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        public string MqttPass
        {
            get => config.MqttBrokerInfo?.Password;
            set
            {
                var m = config.MqttBrokerInfo;
                if (m != null)
                {
                    m.Password = value ?? string.Empty;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        public bool MqttUseDeviceCerts
        {
            get => config.MqttBrokerInfo?.CredType == eCredTypes.secure;
            set
            {
                var m = config.MqttBrokerInfo;
                if (m != null)
                {
                    // Unlike UseDeviceCert for FTPS, switching credential type here clears no
                    // certificate data.
                    m.CredType = value ? eCredTypes.secure : eCredTypes.standard;
                    OnTConfigChanged(EventKind.ChildrenChange);
                }
            }
        }

        #endregion MQTT Settings

        #region Static Check Methods

        public static string CheckHostName(string name)
        {
            //use valid dummy to get correct result
            if (!Uri.TryCreate(string.Format("ftp://a:b@{0}/x/", name), UriKind.Absolute, out Uri uri))
                return TransportConfigsCtrl.Res.GetString("ErrHostName");
            else
            {
                // Returns null when the name is acceptable, otherwise a localised error text. The
                // name is embedded in a complete FTP URI so that Uri parsing judges it as a host.
                // Only DNS names and IPv4 addresses pass, so a bracketed IPv6 literal yields
                // ErrHostType.
                if (uri.HostNameType != UriHostNameType.Dns && uri.HostNameType != UriHostNameType.IPv4)
                    return TransportConfigsCtrl.Res.GetString("ErrHostType");
            }
            return null;
        }

        public static string CheckBaseDir(string baseDir, out string corrBaseDir)
        {
            // On failure corrBaseDir stays the input. baseDir must not be null, because its length
            // is read first.
            corrBaseDir = baseDir;
            if (baseDir.Length > 250)
                return TransportConfigsCtrl.Res.GetString("ErrBaseDirLen");
            if (!Uri.TryCreate(string.Format("ftp://a:b@host/{0}/", baseDir), UriKind.Absolute, out Uri uri))
                return TransportConfigsCtrl.Res.GetString("ErrBaseDir");
            else
            {
                string base_dir = uri.AbsolutePath;
                // A character that Uri had to percent-escape, such as a space, makes the path
                // differ from its unescaped form and is rejected. Example: "my dir" becomes
                // "/my%20dir/" and fails. Example: "data/in" gives "/data/in/", returned as
                // "/data/in".
                if (string.Compare(base_dir, Uri.UnescapeDataString(base_dir)) != 0)
                    return TransportConfigsCtrl.Res.GetString("ErrBaseDir");
                corrBaseDir = "/" + base_dir.Trim('/');
            }
            return null;
        }

        public static string CheckUserPass(string username, string password)
        {
            // Both arguments must be non-null. Either one longer than 200 characters yields the
            // localised ErrCredentials text; otherwise the result is null.
            if (username.Length > 200 || password.Length > 200)
                return TransportConfigsCtrl.Res.GetString("ErrCredentials");
            return null;
        }

        #endregion Static Check Methods

        #region Exports

        public bool ExportTConfigXml(string filename, string extTpl, bool encrypted)
        {
            bool r = false;
            try
            {
                // Returns true only when the project writer reports success. The file name and
                // extension template decide compression and encryption. An encrypted export asks
                // for a password, and a failed prompt throws, which the catch turns into false
                // like every other failure.
                if (LoadSaveHelper.GetCompressEnc(filename, extTpl, out bool cp, out bool en))
                {
                    string pwd = null;
                    if (en && !Control.AskForPasswort(true, out pwd))
                        throw new InvalidOperationException("Password entry failed for export.");
                    using (SaveToProtectedStream s = new SaveToProtectedStream(Control.ProjEncrStrength, filename, pwd, cp))
                    {
                        string fileuri = new Uri(filename).ToString();
                        // The exported project is a fresh one holding just this configuration,
                        // with its file name set to the file URI.
                        Project p = new Project { FileName = fileuri };
                        p.AddTransportConfiguration((TransportConfiguration)Model);
                        var pstor = StorageFactory<IProjectStorage>.GetStorage(s, fileuri);
                        r = pstor.Write(p);
                    }
                }
            }
            catch { r = false; }
            return r;
        }

        #endregion Exports

        public void SetAsDefault()
        {
            ((Project)((TransportConfigsCtrl)Parent).Model).ActiveTransportConfiguration = config;
            // SiblingsChange, because the IsDefault value of the other configurations changes as
            // well.
            OnTConfigChanged(EventKind.SiblingsChange);
        }

        public event EventHandler<TransportConfigEventArgs> TConfigChanged;

        internal virtual void OnTConfigChanged(EventKind e)
        {
            // The order is: mark modified, assign a new Uuid, then notify, so handlers already see
            // the new Uuid.
            SetModified();
            config.Uuid = Guid.NewGuid();
            TConfigChanged?.Invoke(this, new TransportConfigEventArgs(this, e));
        }

        #region Data Collecting

        private void SetNewTarget(string host, string basePath, ServerType type, bool defs)
        {
            try
            {
                IStorageServer oldTarget = config.Target;
                if (host == null) host = oldTarget.Location.Host;
                if (basePath == null) basePath = oldTarget.Location.AbsolutePath;
                // Spaces and slashes are trimmed because the format string supplies the slashes
                // around the path itself.
                basePath = basePath.Trim('/', ' ');

                string schema;
                switch (type)
                {
                case ServerType.ServerFtps: schema = @"ftps"; break;
                case ServerType.ServerFtp: schema = @"ftp"; break;
                case ServerType.ServerSftp: schema = @"sftp"; break;
                case ServerType.ServerMedap: schema = MedapServer.UriScheme; break;
                case ServerType.ServerAzure: schema = AzureBlobServer.UriScheme; break;
                // An unknown type throws here, and the catch below then leaves the old target in
                // place.
                default: throw new Exception("Unknown target schema.");
                }
                IStorageServer newTarget = StorageFactory<IStorageServer>.GetStorage(string.Format(@"{0}://{1}:{2}/{3}/", schema, host, oldTarget.Port, basePath));
                switch (newTarget)
                {
                // Plain FTP keeps credentials, name and comment. Dynamic resolution survives only
                // a rebuild without defaults.
                case FtpServer f:
                    f.Comment = oldTarget.Comment;
                    f.IsEncrypted = false;
                    f.Password = oldTarget.Password;
                    f.Port = defs ? 21U : oldTarget.Port;
                    f.UserName = oldTarget.UserName;
                    f.Name = oldTarget.Name;
                    f.DynamicResolve = !defs && oldTarget.DynamicResolve;
                    break;
                // FTPS keeps its TLS and certificate settings only when rebuilt from an FTPS
                // target without defaults. Otherwise explicit TLS is on, verification is off and
                // there is no root certificate. The certificate bytes are cloned, so the two
                // objects do not share one array.
                case FtpsServer f:
                    f.Comment = oldTarget.Comment;
                    f.IsEncrypted = false;
                    f.Password = oldTarget.Password;
                    f.Port = defs ? 21U : oldTarget.Port;
                    f.UserName = oldTarget.UserName;
                    f.Name = oldTarget.Name;
                    f.DynamicResolve = defs || oldTarget.DynamicResolve;
                    if (!defs && oldTarget is FtpsServer f2)
                    {
                        f.ExplicitTLS = f2.ExplicitTLS;
                        f.RootCertificateInfo = f2.RootCertificateInfo;
                        f.RootCertificate = f2.RootCertificate?.Clone() as byte[];
                        f.VerifyServerCert = f2.VerifyServerCert;
                        f.VerifyServerUri = f2.VerifyServerUri;
                    }
                    else
                    {
                        f.ExplicitTLS = true;
                        f.RootCertificateInfo = string.Empty;
                        f.RootCertificate = null;
                        f.VerifyServerCert = false;
                        f.VerifyServerUri = false;
                    }
                    break;
                // SFTP and HTTPS targets are marked encrypted, and with defaults their ports
                // become 22 and 443. Dynamic resolution is on after a default rebuild.
                case SftpStorage f:
                    f.Comment = oldTarget.Comment;
                    f.IsEncrypted = true;
                    f.Password = oldTarget.Password;
                    f.Port = defs ? 22U : oldTarget.Port;
                    f.UserName = oldTarget.UserName;
                    f.Name = oldTarget.Name;
                    f.DynamicResolve = defs || oldTarget.DynamicResolve;
                    break;
                case HttpsServer f:
                    f.Comment = oldTarget.Comment;
                    f.IsEncrypted = true;
                    f.Password = oldTarget.Password;
                    f.Port = defs ? 443U : oldTarget.Port;
                    f.UserName = oldTarget.UserName;
                    f.Name = oldTarget.Name;
                    f.DynamicResolve = defs || oldTarget.DynamicResolve;
                    break;
                // Medap and Azure targets drop the credentials, always resolve dynamically and set
                // a base path or API string of their own. They also set FileSize and
                // CompressionMode through the properties, each of which raises its own change
                // event before the new target is assigned.
                case MedapServer f:
                    f.Comment = oldTarget.Comment;
                    f.IsEncrypted = true;
                    f.Password = string.Empty;
                    f.Port = defs ? 443U : oldTarget.Port;
                    f.UserName = string.Empty;
                    f.Name = oldTarget.Name;
                    f.DynamicResolve = true;
                    f.BasePath = @"/logger";
                    f.CheckCert = true;
                    f.CheckLogin = false;
                    f.CheckRootCA = true;
                    f.HasAuxServer = false;
                    FileSize = eTransFileSizes.Fs2048k;
                    CompressionMode = 0;
                    break;
                case AzureBlobServer f:
                    f.Comment = oldTarget.Comment;
                    f.IsEncrypted = true;
                    f.Password = string.Empty;
                    f.Port = defs ? 443U : oldTarget.Port;
                    f.UserName = string.Empty;
                    f.Name = oldTarget.Name;
                    f.DynamicResolve = true;
                    f.Api = @"2023-08-23";
                    FileSize = eTransFileSizes.Fs2048k;
                    CompressionMode = 0;
                    break;
                }
                // The resolved address is reused only when the host name is unchanged, so a new
                // host starts without one.
                if (newTarget.Location.Host == oldTarget.Location.Host)
                    newTarget.Address = oldTarget.Address;
                config.Target = newTarget;
            }
            catch
            {; } //dont replace and follow with old wrong data
        }

        #endregion Data Collecting

        #region Some other methodes

        public static Modem CreateBasicModem()
        {
            // Builds a modem with empty texts, a UMTS PPP connection using CHAP, and placeholder
            // SIM values. The null Port reads as UsbIntern through ModemPort.
            Modem newModem = new Modem();
            newModem.Comment = string.Empty;
            newModem.Name = @"Modem";
            newModem.Port = null;
            newModem.PppConnection = new Ppp();
            newModem.SimCardGprs = new SimCard();
            newModem.PppConnection.Authentication = PppAuthentication.CHAP;
            newModem.PppConnection.ConnectionTimeout = 0;
            newModem.PppConnection.ConnectionType = PppType.UMTS;
            newModem.PppConnection.Password = string.Empty;
            newModem.PppConnection.PhoneNumber = string.Empty;
            newModem.PppConnection.User = string.Empty;
            newModem.SimCardGprs.AccessPointName = @"apn";
            newModem.SimCardGprs.NetworkSelectionStrategy = NetworkSelection.Auto;
            newModem.SimCardGprs.Pin = @"0000";
            newModem.SimCardGprs.RequiredQuality = 0;
            newModem.SimCardGprs.SmsCenter = string.Empty;
            newModem.SimCardGprs.TargetNumber = string.Empty;
            return newModem;
        }

        #endregion Some other methodes

        public override void CheckErrors(INotificationCollection incidents)
        {
            // Adds numbered notifications to incidents. Every check needs some interface, and the
            // host-name length check also needs DynamicIP. Host names must be 3 to 253 characters
            // after trimming.
            if (UseAnyNetwork && DynamicIP)
            {
                int n = (FtpHost ?? string.Empty).Trim().Length;
                if (n < 3 || n > 253)
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9500, Parent.Name, Name));
            }
            if (UseAnyNetwork)
            {
                // 9501, 9502, 9503
                bool isIp = IPAddress.TryParse(HostIP, out IPAddress ip);
                bool isNotAny = false;
                bool isIPv4 = false;
                if (isIp)
                {
                    isIPv4 = ip.AddressFamily == AddressFamily.InterNetwork;
                    if (isIPv4)
                        isNotAny = !IPAddress.Any.Equals(ip);
                }
                int err = 0;
                if (!isIp)
                    err = 9501;
                else if (!isIPv4)
                    err = 9502;
                else if (!isNotAny && ModemRasType != eRasType.MSRAS)
                    err = 9503;
                if (err > 0)
                    incidents.Add(new Notification(DynamicIP ? Notification.eSeverity.Warning : Notification.eSeverity.Error, err, string.Empty, Name));

                // 9510 no start defined
                if (!TrStartUp && !TrPeriod && !TrEnd)
                    incidents.Add(new Notification(Notification.eSeverity.Error, 9510, string.Empty, Name));
                //  9520  if has modem and forcechange is set
                if (ForceModemChange)
                    incidents.Add(new Notification(Notification.eSeverity.Warning, 9520, string.Empty, Name));
                if (UseNetwork)
                {
                    if (networkDataInterface is Wlan wlan)
                    {
                        // Pre-shared keys need a binary length of 1 to 64 and a text length of 8
                        // to 63. A WLAN without a pre-shared key gets 9532, which is only a
                        // warning when the target is SFTP.
                        if ((WlanSec & eWlanSec.__USES_PRESHARED_KEY) != 0)
                        {
                            int n = wlan.Key.GetBinaryLength();
                            if (n <= 0 || n > 64)
                                incidents.Add(new Notification(Notification.eSeverity.Error, 9530, string.Empty, Name));
                            string wkey = WlanKey;
                            if (wkey == null || wkey.Length < 8 || wkey.Length > 63)
                                incidents.Add(new Notification(Notification.eSeverity.Error, 9533, string.Empty, Name));
                        }
                        else if (ServerType == ServerType.ServerSftp)
                            incidents.Add(new Notification(Notification.eSeverity.Warning, 9532, string.Empty, Name));
                        else
                            incidents.Add(new Notification(Notification.eSeverity.Error, 9532, string.Empty, Name));
                        // The SSID must be 1 to 32 characters.
                        if (wlan.Ssid.IsNullOrEmpty() || wlan.Ssid.Length > 32)
                            incidents.Add(new Notification(Notification.eSeverity.Error, 9531, string.Empty, Name));
                    }
                }
                if (UseMqtt)
                {
                    if (!UseAnyNetwork)
                        incidents.Add(new Notification(Notification.eSeverity.Error, 7520, string.Empty, Name));
                    else
                    {
                        // The broker checks use the ranges the setters clamp to. The protocol must
                        // be SECURE_MQTT, the status topic must be non-blank and free of
                        // semicolons and commas, and user name and password may be at most 200
                        // characters.
                        if (string.IsNullOrWhiteSpace(MqttHost) || MqttHost.Length < 2 || MqttHost.Length > 200)
                            incidents.Add(new Notification(Notification.eSeverity.Error, 7521, string.Empty, Name));
                        if (MqttPort < 1 || MqttPort > 65535)
                            incidents.Add(new Notification(Notification.eSeverity.Error, 7522, string.Empty, Name));
                        if (MqttProtocol != eMqttProtocol.SECURE_MQTT)
                            incidents.Add(new Notification(Notification.eSeverity.Error, 7523, string.Empty, Name));
                        if (MqttStatusPeriod < 60 || MqttStatusPeriod > 1200)
                            incidents.Add(new Notification(Notification.eSeverity.Error, 7502, string.Empty, Name));
                        if (string.IsNullOrWhiteSpace(MqttStatusTopic))
                            incidents.Add(new Notification(Notification.eSeverity.Error, 7503, string.Empty, Name));
                        else if (MqttStatusTopic.IndexOfAny(new char[] { ';', ',' }) != -1)
                            incidents.Add(new Notification(Notification.eSeverity.Error, 7506, Name));
                        if (!string.IsNullOrWhiteSpace(MqttUser) && MqttUser.Length > 200)
                            incidents.Add(new Notification(Notification.eSeverity.Error, 7524, string.Empty, Name));
                        if (!string.IsNullOrWhiteSpace(MqttPass) && MqttPass.Length > 200)
                            incidents.Add(new Notification(Notification.eSeverity.Error, 7525, string.Empty, Name));
                        if (MqttHBeat < 30 || MqttHBeat > 300)
                            incidents.Add(new Notification(Notification.eSeverity.Error, 7526, string.Empty, Name));
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // nothing to do
        }
    }
}
