/*
 * Maps data-logger classes to fixed capability records and back again. The static constructor
 * builds a 70-entry LoggerSpecEntry table once. Each entry pairs a logger class with counts, type
 * codes and a CAN interface list. Constructing DataLoggerCapabilities from a logger copies the
 * first entry whose class equals the logger's runtime type into public properties.
 * GetBasicInstrumentation and GetBasicLicensing then pack those properties into
 * InstrumentationInfo and LicenseInfo byte blocks. LookupDataLoggerTyp works the other way: it
 * turns a connected device's reported data into a probe entry and returns the class and flavor of
 * the last table entry that EqualCapa accepts.
 */
using System;
using System.Collections.Generic;
using DE.Velmerix.UniConf.Gui.Controller.Conf;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Model.DataLogger;
using DE.Velmerix.UniConf.Gui.Controller.Stp;

namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    /// <summary>
    /// Holds one logger class's capability values taken from the static table and serializes them.
    /// The only constructor either copies a complete entry or throws, so a live instance always
    /// carries a full set of values. The static LookupDataLoggerTyp needs no instance. It maps
    /// device-reported data back to a table entry.
    /// </summary>
    class DataLoggerCapabilities
    {
        /// <summary>
        /// Kept only for runtime type tests. GetBasicInstrumentation checks it against
        /// UniCan3Logger to pick the Ethernet value. GetBasicLicensing checks it against
        /// UniCan3Logger and UC3L1270404 to set the internal GPS flag.
        /// </summary>
        private DE.Velmerix.UniConf.Base.Model.IDataLogger datalogger;
        /// <summary>
        /// The capability table, filled with entries at indexes 0 to 69. The constructor scans it
        /// from the front and stops at the first type match. LookupDataLoggerTyp scans all of it
        /// and keeps the last match, so entry order decides the result in both directions. Several
        /// classes appear more than once, for example UC2P1130201 at indexes 1 and 29.
        /// </summary>
        private static readonly LoggerSpecEntry[] LoggerSpec;

        /// <summary>
        /// Copied from the matched entry; it is not written into either byte block.
        /// </summary>
        public string ART { get; protected set; }
        /// <summary>
        /// Flavor of the matched entry; the same entry field is what LookupDataLoggerTyp hands back
        /// through its flavor out parameter.
        /// </summary>
        public eLoggerType FL { get; protected set; }
        /// <summary>
        /// Copied from the entry. On the lookup side the probe takes TP from the device's
        /// DeviceType, and EqualCapa requires an exact match.
        /// </summary>
        public int TP { get; protected set; }
        /// <summary>
        /// Written as LogType into the instrumentation block. A value of 0 also sets HasUSBBasic
        /// and HasVirtualSig in the licensing block, and any other value clears both.
        /// </summary>
        public int LT { get; protected set; }
        /// <summary>
        /// Written as NumChannelGrps in the licensing block. During lookup, EqualCapa lets CG
        /// differ under its USBCAN2_SSL exception.
        /// </summary>
        public int CG { get; protected set; }
        /// <summary>
        /// Written as NumMessageGrps in the licensing block. During lookup, EqualCapa lets MG
        /// differ under the same exception as CG.
        /// </summary>
        public int MG { get; protected set; }
        /// <summary>
        /// Written to DigitalIn in both the instrumentation and the licensing block.
        /// </summary>
        public int DI { get; protected set; }
        /// <summary>
        /// Written to DigitalOut in both the instrumentation and the licensing block.
        /// </summary>
        public int DO { get; protected set; }
        /// <summary>
        /// Cast to eModemType for the instrumentation block. Matching compares it exactly, and it
        /// is often the only field separating entries. For example, index 1 has MD 1 and index 29
        /// has MD 4.
        /// </summary>
        public int MD { get; protected set; }
        /// <summary>
        /// Written as GpsType. Any nonzero value also sets HasInternalGPS in the licensing block,
        /// unless the logger is a UniCan3Logger other than UC3L1270404.
        /// </summary>
        public int GP { get; protected set; }
        /// <summary>
        /// Copied from the entry and not written into either byte block. In table matching only its
        /// first three characters take part.
        /// </summary>
        public string HW { get; protected set; }
        /// <summary>
        /// Bit field read by GetBasicInstrumentation: bit 0x01 set gives HasRtcAlarm, and bit 0x02
        /// clear gives HasRtcBattery. For example, RTC 1 gives alarm true and battery true, while
        /// RTC 3 gives alarm true and battery false.
        /// </summary>
        public int RTC { get; protected set; }
        /// <summary>
        /// Written as SpecialUsbConf in the instrumentation block.
        /// </summary>
        public int SUC { get; protected set; }
        /// <summary>
        /// Written as DigitalOutIdleValue in the instrumentation block.
        /// </summary>
        public int DOI { get; protected set; }
        /// <summary>
        /// True when the entry's integer DCH is above zero, which only index 36 has; written as
        /// IsDch.
        /// </summary>
        public bool DCH { get; protected set; }
        /// <summary>
        /// True when the entry's integer UPL is above zero, which holds for indexes 4, 9, 32 and
        /// 34; written as ReqUplLic.
        /// </summary>
        public bool UPL { get; protected set; }
        /// <summary>
        /// Maps interface ID to type code and is built fresh for each instance, so the table's own
        /// array is never handed out. IDs missing from the map become type 0 in
        /// GetBasicInstrumentation and unlicensed in GetBasicLicensing.
        /// </summary>
        public Dictionary<uint, uint> CAN { get; protected set; }
        /// <summary>
        /// 1 when the entry's METH flag is set, otherwise 0. For a UniCan3Logger it makes
        /// GetBasicInstrumentation write Ethernet 3 instead of 2. Only indexes 60, 61 and 68 set
        /// METH.
        /// </summary>
        public int ME { get; protected set; }

        /// <summary>
        /// Copied from the entry. Entries that never assign it keep the enum's default value, as
        /// all TP 0 and TP 1 entries do.
        /// </summary>
        public eWocCan WocCAN { get; protected set; }
        /// <summary>
        /// Copied from the entry. Like WocCAN, it keeps the enum's default on entries that do not
        /// assign it.
        /// </summary>
        public eFdCan FdCAN { get; protected set; }

        /// <summary>
        /// Copies the first table entry whose class equals the logger's runtime type into the
        /// properties, or throws ArgumentException if there is none. A null dataLogger fails at
        /// GetType with a NullReferenceException before the search starts.
        /// </summary>
        public DataLoggerCapabilities(DE.Velmerix.UniConf.Base.Model.IDataLogger dataLogger)
        {
            // Records whether the loop matched, because the properties alone cannot show whether
            // an entry was copied.
            bool found = false;
            datalogger = dataLogger;
            // GetType returns the exact runtime class, and the comparison below uses type
            // equality. A subclass of a listed class therefore finds no entry.
            Type t = dataLogger.GetType();

            // Front-to-back scan that stops at the first match, so a class listed twice always
            // gets its earlier entry. For example, a UC2P1130201 instance takes index 1 (MD 1, RTC
            // 0, HW null) and never index 29 (MD 4, RTC 1, HW C100).
            foreach (LoggerSpecEntry spec in LoggerSpec)
            {
                if (spec.DT == t)
                {
                    ART = spec.ART;
                    FL = spec.FL;
                    TP = spec.TP;
                    LT = spec.LT;
                    CG = spec.CG;
                    MG = spec.MG;
                    DI = spec.DI;
                    DO = spec.DO;
                    MD = spec.MD;
                    GP = spec.GP;
                    HW = spec.HW;
                    RTC = spec.RTC;
                    SUC = spec.SUC;
                    DOI = spec.DOI;
                    DCH = (spec.DCH > 0);
                    // A new dictionary per instance. Dictionary.Add throws ArgumentException on a
                    // repeated key, so IDs inside one entry's CAN array must be unique. The uint
                    // casts only change the integer type, and all table IDs and types are
                    // positive.
                    CAN = new Dictionary<uint, uint>();
                    foreach (CanIntf itf in spec.CAN)
                        CAN.Add((uint)itf.ID, (uint)itf.TYP);
                    // METH is stored as 1 or 0; GetBasicInstrumentation only tests ME against 0.
                    ME = spec.METH ? 1 : 0;
                    UPL = spec.UPL > 0;
                    WocCAN = spec.WocCAN;
                    FdCAN = spec.FdCAN;
                    found = true;
                    break;
                }
            }

            // Reached only when no entry's DT equals the runtime type. The warning logs the type,
            // and the thrown ArgumentException means the caller never receives a partly filled
            // instance.
            if (!found)
            {
                LLog.Warn(String.Format("DataLoggerCapabilities: Logger type not found: {0}", t));
                throw new ArgumentException("Logger Type not found");
            }
        }

        /// <summary>
        /// Packs the copied values into an InstrumentationInfo and returns its Bindata. Some fields
        /// are derived rather than copied: the RTC bits become two flags, MD is cast to eModemType,
        /// and Ethernet depends on the logger class and ME.
        /// </summary>
        public byte[] GetBasicInstrumentation()
        {
            // Ethernet example: for a UniCan3Logger with ME 1 it is 3, with ME 0 it is 2, and for
            // any other logger it is 0. RTC example: RTC 0 gives HasRtcAlarm false and
            // HasRtcBattery true, and RTC 3 (index 45) gives true and false. DCH and UPL are
            // already bools here.
            InstrumentationInfo instrumentation = new InstrumentationInfo()
            {
                DigitalIn = DI,
                DigitalOut = DO,
                GpsType = GP,
                HasRtcAlarm = ((RTC & 0x01) != 0),
                LogType = LT,
                ModemType = (eModemType)MD,
                SpecialUsbConf = SUC,
                IsDch = DCH,
                HasRtcBattery = ((RTC & 0x02) == 0),
                DigitalOutIdleValue = DOI,
                ReqUplLic = UPL,
                Ethernet = (datalogger is UniCan3Logger) ? ((ME != 0) ? 3 : 2) : 0
            };

            // Slot i holds interface ID i+1. For example, an entry with IDs 1 and 3 gives
            // canTypes[0] the type of ID 1, canTypes[1] the value 0, and canTypes[2] the type of ID 3.
            // IDs above 16 are not written.
            byte[] canTypes = new byte[16];
            // Covers IDs 1 to 16 only. The byte cast keeps the low eight bits of the stored type,
            // so table codes up to 255, such as 129 or 131, pass through unchanged.
            for (int i = 0; i < 16; i++)
                canTypes[i] = (byte)(CAN.ContainsKey((uint)(i + 1)) ? CAN[(uint)(i + 1)] : 0);
            // Assigned as a whole array after the loop. Its 16 slots line up with the 16 entries
            // LookupDataLoggerTyp reads from a device's CanInterfaces.
            instrumentation.CanInterfaces = canTypes;

            // Bindata is read only after every property, including CanInterfaces, has been set.
            return instrumentation.Bindata;
        }

        /// <summary>
        /// Builds the licensing block. The digital counts come from DI and DO, the group counts
        /// from CG and MG, the USB flags from LT, internal GPS from GP and the logger class, and
        /// one enable flag per CAN ID. HasUSBDevice is always true and HasUSBNetwork always false
        /// here.
        /// </summary>
        public byte[] GetBasicLicensing()
        {
            // HasInternalGPS worked through: GP 0 gives false for any class. GP 1 on a logger that
            // is not a UniCan3Logger gives true. GP 3 on a UniCan3Logger gives false unless the
            // instance is a UC3L1270404, in which case it gives true.
            LicenseInfo licensing = new LicenseInfo()
            {
                DigitalIn = DI,
                DigitalOut = DO,
                HasUSBBasic = (LT == 0),
                HasUSBDevice = true,
                HasUSBNetwork = false,
                HasVirtualSig = (LT == 0),
                NumChannelGrps = CG,
                NumMessageGrps = MG,
                HasInternalGPS = (GP != 0 && (!(datalogger is UniCan3Logger) || (datalogger is UC3L1270404)))
            };

            // Flags each ID 1 to 16 that the CAN map holds, whatever its type code, in the
            // CanIntfs array LicenseInfo provides. The loop needs that array to have at least 16
            // slots.
            for (int i = 0; i < 16; i++)
                licensing.CanIntfs[i] = CAN.ContainsKey((uint)(i + 1));

            // Bindata is read after the CanIntfs flags are written, so they are part of the
            // returned bytes.
            return licensing.Bindata;
        }

        /// <summary>
        /// Identifies which table entry a connected device corresponds to. It copies the device's
        /// reported fields into a probe entry and compares the probe with every table entry through
        /// EqualCapa. It reports the DT and FL of the last entry that matches. It returns false,
        /// with type null and flavor None, when nothing matches.
        /// </summary>
        public static bool LookupDataLoggerTyp(ConnDeviceInfo devInfo, out Type type, out eLoggerType flavor)
        {
            // Both out values are set before any work, so every return path leaves them defined.
            type = null;
            flavor = eLoggerType.None;

            // The probe leaves DT, ART and FL unset, because only table entries carry them and
            // EqualCapa ignores them. CG, MG, DI and DO come from the licensing block. The rest
            // come from the instrumentation block, HwRevision and DeviceType. DCH and UPL are
            // turned back from bool into 1 or 0 to match the integer table fields.
            LoggerSpecEntry specCapa = new LoggerSpecEntry()
            {
                CG = devInfo.Licensing.NumChannelGrps,
                MG = devInfo.Licensing.NumMessageGrps,
                DI = devInfo.Licensing.DigitalIn,
                DO = devInfo.Licensing.DigitalOut,
                MD = (int)devInfo.Instrumentation.ModemType,
                GP = devInfo.Instrumentation.GpsType,
                HW = devInfo.HwRevision,
                RTC = devInfo.Instrumentation.RtcFeatures,
                SUC = devInfo.Instrumentation.SpecialUsbConf,
                DOI = devInfo.Instrumentation.DigitalOutIdleValue,
                DCH = (devInfo.Instrumentation.IsDch ? 1 : 0),
                TP = (int)devInfo.DeviceType,
                LT = devInfo.Instrumentation.LogType,
                UPL = (devInfo.Instrumentation.ReqUplLic ? 1 : 0),
                ETH = devInfo.Instrumentation.Ethernet
            };

            // Collects the device's usable interfaces before they are frozen into the probe's
            // array.
            List<CanIntf> lst = new List<CanIntf>();

            // Rebuilds the CAN list in ascending ID order and keeps an interface only if it is
            // licensed and its type byte is nonzero. EqualCapa compares position by position, so
            // table arrays must use the same order. For example, IDs 1 and 3 with types 129 and
            // 130, and ID 2 at type 0, give the list of indexes 21 and 39.
            for (int i = 0; i < 16; i++)
            {
                byte typ = devInfo.Instrumentation.CanInterfaces[i];
                if (devInfo.Licensing.CanIntfs[i] && typ != 0)
                    lst.Add(new CanIntf() { ID = i + 1, TYP = typ });
            }
            // ToArray copies the list into a new array, so the Clear that follows leaves the
            // probe's CAN intact.
            specCapa.CAN = lst.ToArray();
            lst.Clear();

            // METH is true only when the device reports HasMEthernet and also holds the EthIntf
            // license; either one alone gives false.
            specCapa.METH = (devInfo.Instrumentation.HasMEthernet && devInfo.Licensing.EthIntf);
            
            // The loop has no break. When several entries accept the probe, the one with the
            // highest index wins. For example, a probe matching both index 53 and index 69 yields
            // index 69's UC3L1270404.
            LoggerSpecEntry specResult = null;
            foreach (LoggerSpecEntry spec in LoggerSpec)
            {
                // The probe is the receiver, which matters because EqualCapa is asymmetric. The CG
                // and MG exception reads LT, CG and MG from the probe. The HW and RTC wildcards
                // read the table entry.
                if (specCapa.EqualCapa(spec))
                {
                    specResult = spec;
                }
            }

            // With no match, type and flavor keep the null and None set at the start.
            if (specResult != null)
            {
                type = specResult.DT;
                flavor = specResult.FL;
            }

            return specResult != null;
        }


        /// <summary>
        /// Fills all 70 slots, indexes 0 to 69, and only then publishes the array. The instance
        /// constructor reads spec.DT without a null check, so every slot must be assigned. Growing
        /// the table means raising the array size together with adding the new indexes.
        /// </summary>
        static DataLoggerCapabilities()
        {
            LoggerSpecEntry[] lspec = new LoggerSpecEntry[70];

            // Indexes 0 to 15 share TP 0, LT 0, CG 8, MG 8, HW null and RTC 0. They differ in the
            // DI and DO split, MD, GP, UPL and CAN types. Because HW null and RTC 0 act as
            // wildcards in EqualCapa, these entries accept a device whatever its hardware string
            // or RTC value.
            lspec[0] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130101),
                ART = "ART1130101",
                FL = eLoggerType.Art1130101,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 0,
                MD = 0,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Same as index 0 apart from MD 1. Its class returns at index 29 with MD 4, HW C100
            // and RTC 1, but the constructor always copies this earlier entry.
            lspec[1] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130201),
                ART = "ART1130201",
                FL = eLoggerType.Art1130201,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 0,
                MD = 1,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Index 1 plus GP 1; its class is repeated at index 30 with MD 4.
            lspec[2] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130301),
                ART = "ART1130301",
                FL = eLoggerType.Art1130301,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 0,
                MD = 1,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // First entry with DI 3 and DO 1; otherwise equal to index 0.
            lspec[3] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130401),
                ART = "ART1130401",
                FL = eLoggerType.Art1130401,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 0,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Identical to index 3 except UPL 1, so during lookup the device's ReqUplLic alone
            // decides between the two classes.
            lspec[4] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130402),
                ART = "ART1130402",
                FL = eLoggerType.Art1130402,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 0,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                UPL = 1,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Index 3 with MD 1; its class is repeated at index 31 with MD 4.
            lspec[5] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130501),
                ART = "ART1130501",
                FL = eLoggerType.Art1130501,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 1,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Index 5 plus GP 1; its class is repeated at index 33.
            lspec[6] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130601),
                ART = "ART1130601",
                FL = eLoggerType.Art1130601,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 1,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // DI 4, DO 0 and MD 0 with GP 1, the GPS counterpart of index 0.
            lspec[7] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130701),
                ART = "ART1130701",
                FL = eLoggerType.Art1130701,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 0,
                MD = 0,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Index 3 with GP 1.
            lspec[8] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130801),
                ART = "ART1130801",
                FL = eLoggerType.Art1130801,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 0,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Index 8 plus UPL 1, the same pairing that indexes 3 and 4 show without GPS.
            lspec[9] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130802),
                ART = "ART1130802",
                FL = eLoggerType.Art1130802,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 0,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                UPL = 1,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // First entry with DI 2 and DO 2, combined here with MD 1 and GP 1; its class is
            // repeated at index 35.
            lspec[10] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130901),
                ART = "ART1130901",
                FL = eLoggerType.Art1130901,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 2,
                DO = 2,
                MD = 1,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Equals index 6 in every scalar field, but all four interfaces have type 129. The CAN
            // comparison alone separates the two. Its class is repeated at index 37.
            lspec[11] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1131401),
                ART = "ART1131401",
                FL = eLoggerType.Art1131401,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 1,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 129 },
                    new CanIntf() { ID = 2, TYP = 129 },
                    new CanIntf() { ID = 3, TYP = 129 },
                    new CanIntf() { ID = 4, TYP = 129 },
                }
            };
            // Index 8's scalar values with type 129 on all four interfaces.
            lspec[12] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1131601),
                ART = "ART1131601",
                FL = eLoggerType.Art1131601,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 0,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 129 },
                    new CanIntf() { ID = 2, TYP = 129 },
                    new CanIntf() { ID = 3, TYP = 129 },
                    new CanIntf() { ID = 4, TYP = 129 },
                }
            };
            // Same as index 12 except interface 4 has type 130. One differing type code is enough
            // for EqualCapa to reject the other entry.
            lspec[13] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1131701),
                ART = "ART1131701",
                FL = eLoggerType.Art1131701,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 0,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 129 },
                    new CanIntf() { ID = 2, TYP = 129 },
                    new CanIntf() { ID = 3, TYP = 129 },
                    new CanIntf() { ID = 4, TYP = 130 },
                }
            };
            // Index 3's scalar values with interfaces 3 and 4 at type 2 instead of 1.
            lspec[14] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1131801),
                ART = "ART1131801",
                FL = eLoggerType.Art1131801,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 0,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 2 },
                    new CanIntf() { ID = 4, TYP = 2 },
                }
            };
            // DI 2 and DO 2 with MD 0 and GP 0, the plain variant of index 10.
            lspec[15] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1131901),
                ART = "ART1131901",
                FL = eLoggerType.Art1131901,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 2,
                DO = 2,
                MD = 0,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Indexes 16 to 24 use LT 1 and list two or three interfaces. With LT not 0, the
            // licensing block gets HasUSBBasic and HasVirtualSig false. This entry's class is
            // repeated at index 38.
            lspec[16] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1210101),
                ART = "ART1210101",
                FL = eLoggerType.Art1210101,
                TP = 0,
                LT = 1,
                CG = 2,
                MG = 2,
                DI = 0,
                DO = 0,
                MD = 1,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                }
            };
            // CG 0 with MG 4. A probe with CG 8 cannot match this entry through the USBCAN2_SSL
            // exception, because the exception needs the table side to be nonzero.
            lspec[17] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1210201),
                ART = "ART1210201",
                FL = eLoggerType.Art1210201,
                TP = 0,
                LT = 1,
                CG = 0,
                MG = 4,
                DI = 0,
                DO = 0,
                MD = 0,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                }
            };
            // CG 2 with MG 0, the mirror of index 17. The MG exception likewise never covers a
            // table MG of 0.
            lspec[18] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1210301),
                ART = "ART1210301",
                FL = eLoggerType.Art1210301,
                TP = 0,
                LT = 1,
                CG = 2,
                MG = 0,
                DI = 0,
                DO = 0,
                MD = 0,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                }
            };
            // Three interfaces with types 129, 129 and 130, plus CG 1 and MG 1.
            lspec[19] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1210401),
                ART = "ART1210401",
                FL = eLoggerType.Art1210401,
                TP = 0,
                LT = 1,
                CG = 1,
                MG = 1,
                DI = 0,
                DO = 0,
                MD = 0,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 129 },
                    new CanIntf() { ID = 2, TYP = 129 },
                    new CanIntf() { ID = 3, TYP = 130 },
                }
            };
            // Index 18's counts with GP 1.
            lspec[20] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1210701),
                ART = "ART1210701",
                FL = eLoggerType.Art1210701,
                TP = 0,
                LT = 1,
                CG = 2,
                MG = 0,
                DI = 0,
                DO = 0,
                MD = 0,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                }
            };
            // Lists IDs 1 and 3 with no ID 2. A matching device must report interface 2 as
            // unlicensed or of type 0, or its probe list gets an extra element. Its class is
            // repeated at index 39.
            lspec[21] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1210800),
                ART = "ART1210800",
                FL = eLoggerType.Art1210800,
                TP = 0,
                LT = 1,
                CG = 2,
                MG = 0,
                DI = 0,
                DO = 0,
                MD = 1,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 129 },
                    new CanIntf() { ID = 3, TYP = 130 },
                }
            };
            // Same counts as index 16 (CG 2, MG 2) but MD 0 and GP 0.
            lspec[22] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1210901),
                ART = "ART1210901",
                FL = eLoggerType.Art1210901,
                TP = 0,
                LT = 1,
                CG = 2,
                MG = 2,
                DI = 0,
                DO = 0,
                MD = 0,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                }
            };
            // Index 19's CAN list with CG 2, MG 0 and MD 1; its class is repeated at index 40.
            lspec[23] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1211101),
                ART = "ART1211101",
                FL = eLoggerType.Art1211101,
                TP = 0,
                LT = 1,
                CG = 2,
                MG = 0,
                DI = 0,
                DO = 0,
                MD = 1,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 129 },
                    new CanIntf() { ID = 2, TYP = 129 },
                    new CanIntf() { ID = 3, TYP = 130 },
                }
            };
            // Index 23 with interface 3 at type 129 instead of 130; its class is repeated at index
            // 41.
            lspec[24] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1211201),
                ART = "ART1211201",
                FL = eLoggerType.Art1211201,
                TP = 0,
                LT = 1,
                CG = 2,
                MG = 0,
                DI = 0,
                DO = 0,
                MD = 1,
                GP = 0,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 129 },
                    new CanIntf() { ID = 2, TYP = 129 },
                    new CanIntf() { ID = 3, TYP = 129 },
                }
            };
            // First entry with TP 1. TP is compared exactly, so only a device whose DeviceType
            // converts to 1 can match. Its class is repeated at indexes 28 and 42, and the
            // constructor uses this entry with MD 1.
            lspec[25] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1260601),
                ART = "ART1260601",
                FL = eLoggerType.Art1260601,
                TP = 1,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 1,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // TP 1 counterpart of index 11, with four type-129 interfaces; its class is repeated
            // at index 43.
            lspec[26] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1261401),
                ART = "ART1261401",
                FL = eLoggerType.Art1261401,
                TP = 1,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 1,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 129 },
                    new CanIntf() { ID = 2, TYP = 129 },
                    new CanIntf() { ID = 3, TYP = 129 },
                    new CanIntf() { ID = 4, TYP = 129 },
                }
            };
            // MD 2 with TP 0. Index 44 equals it in every compared field except MD, so the modem
            // type alone picks between the two classes.
            lspec[27] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1250601),
                ART = "ART1250601",
                FL = eLoggerType.Art1250601,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 2,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Second entry for UC2P1260601, differing from index 25 only by MD 3. Lookup returns
            // this class for either value, while an instance of the class always gets index 25's
            // values.
            lspec[28] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1260601),
                ART = "ART1260601",
                FL = eLoggerType.Art1260601,
                TP = 1,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 3,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Indexes 29 to 43 use MD 4 with RTC 1. All but index 36 carry HW C100. Because RTC
            // and HW are set on the table side, lookup needs device RTC exactly 1 and a hardware
            // string starting with C10. For example, C105 and C100 both give C10 from Substring(0,
            // 3).
            lspec[29] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130201),
                ART = "ART1130201",
                FL = eLoggerType.Art1130201,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 0,
                MD = 4,
                GP = 0,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Twin of index 2 with MD 4, HW C100 and RTC 1. The constructor copies index 2 for
            // this class.
            lspec[30] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130301),
                ART = "ART1130301",
                FL = eLoggerType.Art1130301,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 0,
                MD = 4,
                GP = 1,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Twin of index 5 with MD 4, HW C100 and RTC 1.
            lspec[31] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130501),
                ART = "ART1130501",
                FL = eLoggerType.Art1130501,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 4,
                GP = 0,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Class not listed earlier, so the constructor copies this entry. It equals index 31
            // plus UPL 1.
            lspec[32] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130502),
                ART = "ART1130502",
                FL = eLoggerType.Art1130502,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 4,
                GP = 0,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                UPL = 1,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Twin of index 6 with MD 4, HW C100 and RTC 1.
            lspec[33] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130601),
                ART = "ART1130601",
                FL = eLoggerType.Art1130601,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 4,
                GP = 1,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Class not listed earlier. It equals index 33 plus UPL 1, the same pairing that
            // indexes 8 and 9 show without HW or RTC.
            lspec[34] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130602),
                ART = "ART1130602",
                FL = eLoggerType.Art1130602,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 4,
                GP = 1,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                UPL = 1,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Twin of index 10 with MD 4, HW C100 and RTC 1.
            lspec[35] = new LoggerSpecEntry()
            {

                DT = typeof(UC2P1130901),
                ART = "ART1130901",
                FL = eLoggerType.Art1130901,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 2,
                DO = 2,
                MD = 4,
                GP = 1,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // The only entry with HW D000, SUC 2 and DCH 1. A probe needs IsDch set,
            // SpecialUsbConf 2 and a hardware string starting with D00 to match it. Apart from
            // those fields it matches index 35.
            lspec[36] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1130911),
                ART = "ART1130911",
                FL = eLoggerType.Art1130911,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 2,
                DO = 2,
                MD = 4,
                GP = 1,
                HW = "D000",
                RTC = 1,
                SUC = 2,
                DOI = 0,
                DCH = 1,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Twin of index 11 with MD 4, HW C100 and RTC 1.
            lspec[37] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1131401),
                ART = "ART1131401",
                FL = eLoggerType.Art1131401,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 4,
                GP = 1,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 129 },
                    new CanIntf() { ID = 2, TYP = 129 },
                    new CanIntf() { ID = 3, TYP = 129 },
                    new CanIntf() { ID = 4, TYP = 129 },
                }
            };
            // Twin of index 16 with MD 4, HW C100 and RTC 1.
            lspec[38] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1210101),
                ART = "ART1210101",
                FL = eLoggerType.Art1210101,
                TP = 0,
                LT = 1,
                CG = 2,
                MG = 2,
                DI = 0,
                DO = 0,
                MD = 4,
                GP = 1,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                }
            };
            // Twin of index 21, keeping the gap at ID 2, with MD 4, HW C100 and RTC 1.
            lspec[39] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1210800),
                ART = "ART1210800",
                FL = eLoggerType.Art1210800,
                TP = 0,
                LT = 1,
                CG = 2,
                MG = 0,
                DI = 0,
                DO = 0,
                MD = 4,
                GP = 0,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 129 },
                    new CanIntf() { ID = 3, TYP = 130 },
                }
            };
            // Twin of index 23 with MD 4, HW C100 and RTC 1.
            lspec[40] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1211101),
                ART = "ART1211101",
                FL = eLoggerType.Art1211101,
                TP = 0,
                LT = 1,
                CG = 2,
                MG = 0,
                DI = 0,
                DO = 0,
                MD = 4,
                GP = 0,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 129 },
                    new CanIntf() { ID = 2, TYP = 129 },
                    new CanIntf() { ID = 3, TYP = 130 },
                }
            };
            // Twin of index 24 with MD 4, HW C100 and RTC 1.
            lspec[41] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1211201),
                ART = "ART1211201",
                FL = eLoggerType.Art1211201,
                TP = 0,
                LT = 1,
                CG = 2,
                MG = 0,
                DI = 0,
                DO = 0,
                MD = 4,
                GP = 0,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 129 },
                    new CanIntf() { ID = 2, TYP = 129 },
                    new CanIntf() { ID = 3, TYP = 129 },
                }
            };
            // Third entry for UC2P1260601, now with MD 4, HW C100 and RTC 1. A TP 1 device with MD
            // 1, 3 or 4 maps to this one class.
            lspec[42] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1260601),
                ART = "ART1260601",
                FL = eLoggerType.Art1260601,
                TP = 1,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 4,
                GP = 1,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // Twin of index 26 with MD 4, HW C100 and RTC 1.
            lspec[43] = new LoggerSpecEntry()
            {
                DT = typeof(UC2P1261401),
                ART = "ART1261401",
                FL = eLoggerType.Art1261401,
                TP = 1,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 4,
                GP = 1,
                HW = "C100",
                RTC = 1,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 129 },
                    new CanIntf() { ID = 2, TYP = 129 },
                    new CanIntf() { ID = 3, TYP = 129 },
                    new CanIntf() { ID = 4, TYP = 129 },
                }
            };
            // MD 5 with HW null and RTC 0. Its other compared fields equal index 27's, so MD alone
            // decides between their classes.
            lspec[44] = new LoggerSpecEntry()
            {

                DT = typeof(UC2P1250602),
                ART = "ART1250602",
                FL = eLoggerType.Art1250602,
                TP = 0,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 3,
                DO = 1,
                MD = 5,
                GP = 1,
                HW = null,
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // The only entry with LT 2 and RTC 3. It gives HasRtcAlarm true and HasRtcBattery
            // false. Since its RTC is nonzero, lookup needs the device to report RtcFeatures 3
            // exactly. Its HW compares on the prefix C00.
            lspec[45] = new LoggerSpecEntry()
            {
                DT = typeof(ART1330101),
                ART = "ART1330101",
                FL = eLoggerType.Art1330101,
                TP = 0,
                LT = 2,
                CG = 8,
                MG = 8,
                DI = 2,
                DO = 2,
                MD = 0,
                GP = 0,
                HW = "C000",
                RTC = 3,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                    new CanIntf() { ID = 3, TYP = 1 },
                    new CanIntf() { ID = 4, TYP = 1 },
                }
            };
            // TP 1 with LT 1 but CG 8 and MG 8. Its RTC 0 accepts any device value, while its HW
            // C100 still requires a C10 prefix.
            lspec[46] = new LoggerSpecEntry()
            {
                DT = typeof(UC2S1351501),
                ART = "ART1351501",
                FL = eLoggerType.Art1351501,
                TP = 1,
                LT = 1,
                CG = 8,
                MG = 8,
                DI = 0,
                DO = 0,
                MD = 3,
                GP = 0,
                HW = "C100",
                RTC = 0,
                SUC = 0,
                DOI = 0,
                DCH = 0,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 1 },
                    new CanIntf() { ID = 2, TYP = 1 },
                }
            };
            // Indexes 47 to 69 share TP 3, DI 4, DO 4, GP 3, RTC 1 and SUC 1. Each sets ETH, which
            // lookup compares exactly against the device's Ethernet value, plus WocCAN and FdCAN
            // ranges that follow the interface count of 4, 8, 9 or 12. This entry has twelve
            // type-131 interfaces.
            lspec[47] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271001),
                ART = "ART1271001",
                FL = eLoggerType.Art1271001,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 0,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 131 },
                    new CanIntf() { ID = 2, TYP = 131 },
                    new CanIntf() { ID = 3, TYP = 131 },
                    new CanIntf() { ID = 4, TYP = 131 },
                    new CanIntf() { ID = 5, TYP = 131 },
                    new CanIntf() { ID = 6, TYP = 131 },
                    new CanIntf() { ID = 7, TYP = 131 },
                    new CanIntf() { ID = 8, TYP = 131 },
                    new CanIntf() { ID = 9, TYP = 131 },
                    new CanIntf() { ID = 10, TYP = 131 },
                    new CanIntf() { ID = 11, TYP = 131 },
                    new CanIntf() { ID = 12, TYP = 131 }
                },
                WocCAN = eWocCan.CAN1to12,
                FdCAN = eFdCan.CAN1to12
            };
            // Differs from index 47 only in type 3 instead of 131 on all twelve interfaces.
            lspec[48] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271002),
                ART = "ART1271002",
                FL = eLoggerType.Art1271002,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 0,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                    new CanIntf() { ID = 5, TYP = 3 },
                    new CanIntf() { ID = 6, TYP = 3 },
                    new CanIntf() { ID = 7, TYP = 3 },
                    new CanIntf() { ID = 8, TYP = 3 },
                    new CanIntf() { ID = 9, TYP = 3 },
                    new CanIntf() { ID = 10, TYP = 3 },
                    new CanIntf() { ID = 11, TYP = 3 },
                    new CanIntf() { ID = 12, TYP = 3 }
                },
                WocCAN = eWocCan.CAN1to12,
                FdCAN = eFdCan.CAN1to12
            };
            // Eight type-131 interfaces, with WocCAN and FdCAN narrowed to 1 to 8 to follow the
            // list length.
            lspec[49] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271003),
                ART = "ART1271003",
                FL = eLoggerType.Art1271003,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 0,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 131 },
                    new CanIntf() { ID = 2, TYP = 131 },
                    new CanIntf() { ID = 3, TYP = 131 },
                    new CanIntf() { ID = 4, TYP = 131 },
                    new CanIntf() { ID = 5, TYP = 131 },
                    new CanIntf() { ID = 6, TYP = 131 },
                    new CanIntf() { ID = 7, TYP = 131 },
                    new CanIntf() { ID = 8, TYP = 131 }
                },
                WocCAN = eWocCan.CAN1to8,
                FdCAN = eFdCan.CAN1to8
            };
            // Type-3 version of index 49.
            lspec[50] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271004),
                ART = "ART1271004",
                FL = eLoggerType.Art1271004,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 0,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                    new CanIntf() { ID = 5, TYP = 3 },
                    new CanIntf() { ID = 6, TYP = 3 },
                    new CanIntf() { ID = 7, TYP = 3 },
                    new CanIntf() { ID = 8, TYP = 3 }
                },
                WocCAN = eWocCan.CAN1to8,
                FdCAN = eFdCan.CAN1to8
            };
            // Four type-131 interfaces with ranges 1 to 4.
            lspec[51] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271005),
                ART = "ART1271005",
                FL = eLoggerType.Art1271005,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 0,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 131 },
                    new CanIntf() { ID = 2, TYP = 131 },
                    new CanIntf() { ID = 3, TYP = 131 },
                    new CanIntf() { ID = 4, TYP = 131 },
                },
                WocCAN = eWocCan.CAN1to4,
                FdCAN = eFdCan.CAN1to4
            };
            // Type-3 version of index 51.
            lspec[52] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271006),
                ART = "ART1271006",
                FL = eLoggerType.Art1271006,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 0,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                },
                WocCAN = eWocCan.CAN1to4,
                FdCAN = eFdCan.CAN1to4
            };
            // Eight type-3 interfaces with MD 4. It equals index 50 except for MD, and index 69 in
            // every compared field.
            lspec[53] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271104),
                ART = "ART1271104",
                FL = eLoggerType.Art1271104,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 4,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                    new CanIntf() { ID = 5, TYP = 3 },
                    new CanIntf() { ID = 6, TYP = 3 },
                    new CanIntf() { ID = 7, TYP = 3 },
                    new CanIntf() { ID = 8, TYP = 3 }
                },
                WocCAN = eWocCan.CAN1to8,
                FdCAN = eFdCan.CAN1to8
            };
            // Start of the MD 6 group, indexes 54 to 59. It repeats the pattern of indexes 47 to
            // 52: 12, 8 and 4 interfaces, each as type 131 and then type 3.
            lspec[54] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271201),
                ART = "ART1271201",
                FL = eLoggerType.Art1271201,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 6,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 131 },
                    new CanIntf() { ID = 2, TYP = 131 },
                    new CanIntf() { ID = 3, TYP = 131 },
                    new CanIntf() { ID = 4, TYP = 131 },
                    new CanIntf() { ID = 5, TYP = 131 },
                    new CanIntf() { ID = 6, TYP = 131 },
                    new CanIntf() { ID = 7, TYP = 131 },
                    new CanIntf() { ID = 8, TYP = 131 },
                    new CanIntf() { ID = 9, TYP = 131 },
                    new CanIntf() { ID = 10, TYP = 131 },
                    new CanIntf() { ID = 11, TYP = 131 },
                    new CanIntf() { ID = 12, TYP = 131 }
                },
                WocCAN = eWocCan.CAN1to12,
                FdCAN = eFdCan.CAN1to12
            };
            // MD 6 version of index 48: twelve type-3 interfaces.
            lspec[55] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271202),
                ART = "ART1271202",
                FL = eLoggerType.Art1271202,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 6,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                    new CanIntf() { ID = 5, TYP = 3 },
                    new CanIntf() { ID = 6, TYP = 3 },
                    new CanIntf() { ID = 7, TYP = 3 },
                    new CanIntf() { ID = 8, TYP = 3 },
                    new CanIntf() { ID = 9, TYP = 3 },
                    new CanIntf() { ID = 10, TYP = 3 },
                    new CanIntf() { ID = 11, TYP = 3 },
                    new CanIntf() { ID = 12, TYP = 3 }
                },
                WocCAN = eWocCan.CAN1to12,
                FdCAN = eFdCan.CAN1to12
            };
            // MD 6 version of index 49: eight type-131 interfaces.
            lspec[56] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271203),
                ART = "ART1271203",
                FL = eLoggerType.Art1271203,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 6,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 131 },
                    new CanIntf() { ID = 2, TYP = 131 },
                    new CanIntf() { ID = 3, TYP = 131 },
                    new CanIntf() { ID = 4, TYP = 131 },
                    new CanIntf() { ID = 5, TYP = 131 },
                    new CanIntf() { ID = 6, TYP = 131 },
                    new CanIntf() { ID = 7, TYP = 131 },
                    new CanIntf() { ID = 8, TYP = 131 }
                },
                WocCAN = eWocCan.CAN1to8,
                FdCAN = eFdCan.CAN1to8
            };
            // MD 6 version of index 50: eight type-3 interfaces.
            lspec[57] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271204),
                ART = "ART1271204",
                FL = eLoggerType.Art1271204,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 6,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                    new CanIntf() { ID = 5, TYP = 3 },
                    new CanIntf() { ID = 6, TYP = 3 },
                    new CanIntf() { ID = 7, TYP = 3 },
                    new CanIntf() { ID = 8, TYP = 3 }
                },
                WocCAN = eWocCan.CAN1to8,
                FdCAN = eFdCan.CAN1to8
            };
            // MD 6 version of index 51: four type-131 interfaces.
            lspec[58] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271205),
                ART = "ART1271205",
                FL = eLoggerType.Art1271205,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 6,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 131 },
                    new CanIntf() { ID = 2, TYP = 131 },
                    new CanIntf() { ID = 3, TYP = 131 },
                    new CanIntf() { ID = 4, TYP = 131 },
                },
                WocCAN = eWocCan.CAN1to4,
                FdCAN = eFdCan.CAN1to4
            };
            // MD 6 version of index 52: four type-3 interfaces.
            lspec[59] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271206),
                ART = "ART1271206",
                FL = eLoggerType.Art1271206,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 6,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                },
                WocCAN = eWocCan.CAN1to4,
                FdCAN = eFdCan.CAN1to4
            };
            // ETH 3 with METH true. Lookup needs the device to report Ethernet 3 and to have both
            // HasMEthernet and the EthIntf license. Interfaces 1 to 8 are type 3 and interface 9
            // is type 131. For a UniCan3Logger instance, ME becomes 1 and GetBasicInstrumentation
            // writes the same Ethernet 3 back.
            lspec[60] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1273004),
                ART = "ART1273004",
                FL = eLoggerType.Art1273004,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 0,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 3,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                    new CanIntf() { ID = 5, TYP = 3 },
                    new CanIntf() { ID = 6, TYP = 3 },
                    new CanIntf() { ID = 7, TYP = 3 },
                    new CanIntf() { ID = 8, TYP = 3 },
                    new CanIntf() { ID = 9, TYP = 131 },
                },
                WocCAN = eWocCan.CAN1to9,
                FdCAN = eFdCan.CAN1to9,
                METH = true
            };
            // Index 60 with MD 6 instead of 0.
            lspec[61] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1273204),
                ART = "ART1273204",
                FL = eLoggerType.Art1273204,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 6,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 3,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                    new CanIntf() { ID = 5, TYP = 3 },
                    new CanIntf() { ID = 6, TYP = 3 },
                    new CanIntf() { ID = 7, TYP = 3 },
                    new CanIntf() { ID = 8, TYP = 3 },
                    new CanIntf() { ID = 9, TYP = 131 },
                },
                WocCAN = eWocCan.CAN1to9,
                FdCAN = eFdCan.CAN1to9,
                METH = true
            };
            // Start of the MD 7 group, indexes 62 to 68. Indexes 62 to 67 repeat the
            // 12/8/4-interface, type 131 then type 3 pattern with ETH 2.
            lspec[62] = new LoggerSpecEntry()
            {

                DT = typeof(UC3L1271301),
                ART = "ART1271301",
                FL = eLoggerType.Art1271301,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 7,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 131 },
                    new CanIntf() { ID = 2, TYP = 131 },
                    new CanIntf() { ID = 3, TYP = 131 },
                    new CanIntf() { ID = 4, TYP = 131 },
                    new CanIntf() { ID = 5, TYP = 131 },
                    new CanIntf() { ID = 6, TYP = 131 },
                    new CanIntf() { ID = 7, TYP = 131 },
                    new CanIntf() { ID = 8, TYP = 131 },
                    new CanIntf() { ID = 9, TYP = 131 },
                    new CanIntf() { ID = 10, TYP = 131 },
                    new CanIntf() { ID = 11, TYP = 131 },
                    new CanIntf() { ID = 12, TYP = 131 }
                },
                WocCAN = eWocCan.CAN1to12,
                FdCAN = eFdCan.CAN1to12
            };
            // MD 7 version of index 48: twelve type-3 interfaces.
            lspec[63] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271302),
                ART = "ART1271302",
                FL = eLoggerType.Art1271302,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 7,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                    new CanIntf() { ID = 5, TYP = 3 },
                    new CanIntf() { ID = 6, TYP = 3 },
                    new CanIntf() { ID = 7, TYP = 3 },
                    new CanIntf() { ID = 8, TYP = 3 },
                    new CanIntf() { ID = 9, TYP = 3 },
                    new CanIntf() { ID = 10, TYP = 3 },
                    new CanIntf() { ID = 11, TYP = 3 },
                    new CanIntf() { ID = 12, TYP = 3 }
                },
                WocCAN = eWocCan.CAN1to12,
                FdCAN = eFdCan.CAN1to12
            };
            // MD 7 version of index 49: eight type-131 interfaces.
            lspec[64] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271303),
                ART = "ART1271303",
                FL = eLoggerType.Art1271303,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 7,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 131 },
                    new CanIntf() { ID = 2, TYP = 131 },
                    new CanIntf() { ID = 3, TYP = 131 },
                    new CanIntf() { ID = 4, TYP = 131 },
                    new CanIntf() { ID = 5, TYP = 131 },
                    new CanIntf() { ID = 6, TYP = 131 },
                    new CanIntf() { ID = 7, TYP = 131 },
                    new CanIntf() { ID = 8, TYP = 131 }
                },
                WocCAN = eWocCan.CAN1to8,
                FdCAN = eFdCan.CAN1to8
            };
            // MD 7 version of index 50: eight type-3 interfaces.
            lspec[65] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271304),
                ART = "ART1271304",
                FL = eLoggerType.Art1271304,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 7,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                    new CanIntf() { ID = 5, TYP = 3 },
                    new CanIntf() { ID = 6, TYP = 3 },
                    new CanIntf() { ID = 7, TYP = 3 },
                    new CanIntf() { ID = 8, TYP = 3 }
                },
                WocCAN = eWocCan.CAN1to8,
                FdCAN = eFdCan.CAN1to8
            };
            // MD 7 version of index 51: four type-131 interfaces.
            lspec[66] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271305),
                ART = "ART1271305",
                FL = eLoggerType.Art1271305,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 7,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 131 },
                    new CanIntf() { ID = 2, TYP = 131 },
                    new CanIntf() { ID = 3, TYP = 131 },
                    new CanIntf() { ID = 4, TYP = 131 },
                },
                WocCAN = eWocCan.CAN1to4,
                FdCAN = eFdCan.CAN1to4
            };
            // MD 7 version of index 52: four type-3 interfaces.
            lspec[67] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1271306),
                ART = "ART1271306",
                FL = eLoggerType.Art1271306,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 7,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                },
                WocCAN = eWocCan.CAN1to4,
                FdCAN = eFdCan.CAN1to4
            };
            // MD 7 counterpart of indexes 60 and 61, with nine interfaces, ETH 3 and METH true.
            lspec[68] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1273300),
                ART = "ART1273300",
                FL = eLoggerType.Art1273300,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 7,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 3,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                    new CanIntf() { ID = 5, TYP = 3 },
                    new CanIntf() { ID = 6, TYP = 3 },
                    new CanIntf() { ID = 7, TYP = 3 },
                    new CanIntf() { ID = 8, TYP = 3 },
                    new CanIntf() { ID = 9, TYP = 131 },
                },
                WocCAN = eWocCan.CAN1to9,
                FdCAN = eFdCan.CAN1to9,
                METH = true
            };
            // Eight type-3 interfaces with MD 4, equal to index 53 in every field EqualCapa
            // compares. Because lookup keeps the last match, a device fitting both resolves to
            // UC3L1270404. This is also the class that GetBasicLicensing exempts when it clears
            // internal GPS for UniCan3Logger.
            lspec[69] = new LoggerSpecEntry()
            {
                DT = typeof(UC3L1270404),
                ART = "ART1270404",
                FL = eLoggerType.Art1270404,
                TP = 3,
                LT = 0,
                CG = 8,
                MG = 8,
                DI = 4,
                DO = 4,
                MD = 4,
                GP = 3,
                HW = null,
                RTC = 1,
                SUC = 1,
                DOI = 0,
                DCH = 0,
                ETH = 2,
                CAN = new CanIntf[]
                {
                    new CanIntf() { ID = 1, TYP = 3 },
                    new CanIntf() { ID = 2, TYP = 3 },
                    new CanIntf() { ID = 3, TYP = 3 },
                    new CanIntf() { ID = 4, TYP = 3 },
                    new CanIntf() { ID = 5, TYP = 3 },
                    new CanIntf() { ID = 6, TYP = 3 },
                    new CanIntf() { ID = 7, TYP = 3 },
                    new CanIntf() { ID = 8, TYP = 3 },
                },
                WocCAN = eWocCan.CAN1to8,
                FdCAN = eFdCan.CAN1to8
            };
            // Assigned after all 70 slots are filled, so readers never see a partly built table.
            LoggerSpec = lspec;
        }

        /// <summary>
        /// One table row, also used as the lookup probe. Fields not set in an initializer keep
        /// their defaults of 0, null or false. That is how most entries leave UPL, ETH, METH,
        /// WocCAN and FdCAN off.
        /// </summary>
        private class LoggerSpecEntry
        {
            /// <summary>
            /// The exact class matched by the constructor and returned by the lookup. EqualCapa
            /// ignores it, as it does ART and FL.
            /// </summary>
            public Type DT;
            public string ART;
            /// <summary>
            /// Returned through the flavor out parameter when this row is the last match.
            /// </summary>
            public eLoggerType FL;
            /// <summary>
            /// Compared exactly; the probe fills it from the device's DeviceType cast to int.
            /// </summary>
            public int TP;
            /// <summary>
            /// Compared exactly. On the probe side it also decides whether the CG and MG exception
            /// in EqualCapa applies.
            /// </summary>
            public int LT;
            public int CG;
            public int MG;
            public int DI;
            public int DO;
            public int MD;
            public int GP;
            /// <summary>
            /// A null in a table row matches any device string. Otherwise only the first three
            /// characters of both strings are compared.
            /// </summary>
            public string HW;
            /// <summary>
            /// Holds the raw value that GetBasicInstrumentation splits into two flags. A table
            /// value of 0 accepts any device value.
            /// </summary>
            public int RTC;
            public int SUC;
            public int DOI;
            /// <summary>
            /// Kept as 0 or 1 here. The constructor turns it into a bool with a greater-than-zero
            /// test, and the lookup turns the device's bool back into 1 or 0.
            /// </summary>
            public int DCH;
            /// <summary>
            /// Same 0-or-1 convention as DCH, and compared exactly, so it separates otherwise
            /// identical rows such as indexes 3 and 4.
            /// </summary>
            public int UPL;
            /// <summary>
            /// Set only on TP 3 rows, to 2 or 3. The constructor does not copy it;
            /// GetBasicInstrumentation recomputes Ethernet from ME and the logger class.
            /// </summary>
            public int ETH;

            /// <summary>
            /// Ordered list compared position by position. Table rows list IDs in ascending order
            /// to line up with the probe built in LookupDataLoggerTyp.
            /// </summary>
            public CanIntf[] CAN;
            /// <summary>
            /// Compared exactly. The probe sets it only when the device has both HasMEthernet and
            /// the EthIntf license.
            /// </summary>
            public bool METH;

            /// <summary>
            /// WocCAN and FdCAN are not compared in EqualCapa.
            /// </summary>
            public eWocCan WocCAN;
            public eFdCan FdCAN;

            /// <summary>
            /// Decides whether the probe (this) and a table row (ob) describe the same device. It
            /// returns false for a null row, for a differing field outside the allowed tolerances,
            /// or for CAN lists that differ in length or in any pair at the same position.
            /// Otherwise it returns true.
            /// </summary>
            public bool EqualCapa(LoggerSpecEntry ob)
            {
                if (ob == null)
                    return false;

                // CG and MG may differ when this.LT equals USBCAN2_SSL, this side holds 8 and the
                // table side is nonzero. For example, probe CG 8 against table CG 2 passes, but
                // against table CG 0 it fails. A null table HW skips the hardware test, and a
                // table RTC of 0 skips the RTC test.
                if ((TP != ob.TP) ||
                    (LT != ob.LT) ||
                    ((CG != ob.CG) && (!((LT == (int)eInstrumentation.USBCAN2_SSL) && (CG == 8) && (ob.CG != 0)))) ||
                    ((MG != ob.MG) && (!((LT == (int)eInstrumentation.USBCAN2_SSL) && (MG == 8) && (ob.MG != 0)))) ||
                    (DI != ob.DI) ||
                    (DO != ob.DO) ||
                    (MD != ob.MD) ||
                    (GP != ob.GP) ||
                    ((ob.HW != null) && (HW.Substring(0, 3) != ob.HW.Substring(0, 3))) ||
                    (SUC != ob.SUC) ||
                    (DOI != ob.DOI) ||
                    (DCH != ob.DCH) ||
                    ((RTC != ob.RTC) && (ob.RTC != 0)) ||
                    (UPL != ob.UPL) ||
                    (ETH != ob.ETH) ||
                    (METH != ob.METH))
                    return false;

                // Null on either side never matches, even when both are null. The lookup probe
                // always has an array, possibly empty. An empty probe matches no row, since every
                // table row lists at least two interfaces.
                if ((CAN == null) || (ob.CAN == null) || (CAN.Length != ob.CAN.Length))
                    return false;
                // Order-sensitive: a list holding ID 1 then ID 3 does not equal one holding ID 3
                // then ID 1, even with the same types.
                for (int i = 0; i < CAN.Length; i++)
                {
                    if (!CAN[i].Equals(ob.CAN[i]))
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// One interface as an ID and type pair. Equals compares both values, and EqualCapa's
        /// element check relies on that.
        /// </summary>
        private class CanIntf
        {
            public int ID;
            public int TYP;

            /// <summary>
            /// A null or non-CanIntf argument yields null from the as cast and therefore false.
            /// </summary>
            public override bool Equals(object obj)
            {
                CanIntf ob = obj as CanIntf;

                if (ob == null)
                    return false;

                return (ID == ob.ID) && (TYP == ob.TYP);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
    }
}
