/*
 * Reduces a configuration to feature flags and counts. It does all the work once in the
 * constructor and exposes the results through read-only properties. The constructor scans active
 * channel groups and their channels, then active message groups, send groups, display groups, and
 * finally the used conditions, but the last scan runs only while no J1939 use has been found. The
 * scans OR their flags together, so a feature found anywhere stays set.
 */
using DE.Velmerix.UniConf.Base;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Model.Protocols.Autosar;
using DE.Velmerix.UniConf.Base.Model.Protocols.Diagnose;
using DE.Velmerix.UniConf.Base.Model.Protocols.Diagnose.Obd2;
using DE.Velmerix.UniConf.Base.Model.Protocols.J1939;
using DE.Velmerix.UniConf.Base.Model.Protocols.SystemSignals;
using DE.Velmerix.UniConf.Gui.Controller.ChnlGrp;
using DE.Velmerix.UniConf.Gui.Controller.Cond;
using DE.Velmerix.UniConf.Gui.Controller.Display;
using DE.Velmerix.UniConf.Gui.Controller.Intf;
using DE.Velmerix.UniConf.Gui.Controller.MsgGrp;
using DE.Velmerix.UniConf.Gui.Controller.SendGrp;
using DE.Velmerix.UniConf.Gui.Controller.SigSrc;
using System;
using System.Linq;

namespace DE.Velmerix.UniConf.Gui.Controller.Conf
{
	public class ConfigurationAnalyzer
	{
		/// <summary>
		/// All fields are readonly and set only in the constructor, so an analyzer does not follow
		/// later changes to the configuration.
		/// </summary>
		private readonly int                    activeChannelGroupCount;
		private readonly int                    activeMessageGroupCount;
		private readonly int                    activeChannelCount;
		private readonly eStorageClasses        storageClasses;
		private readonly bool                   usesCcp;
		private readonly bool                   usesXcp;
		private readonly bool                   usesXcpEth;
		private readonly bool                   usesArXml;
		private readonly bool                   usesSeedKey;
		private readonly bool                   usesBlockRead;
		private readonly bool                   usesCanSend;
		private readonly bool                   usesCanStim;
		private readonly bool                   usesJ1939_1;
		private readonly bool                   usesAutoWake;
		private readonly bool                   needsNetwork;
		private readonly bool                   usesOBD2;
		private readonly bool                   usesGPS;
		private readonly bool                   usesWakeOnCan;
		private readonly bool                   usesNoMessageLost;
		private readonly bool                   usesMqtt;

		public ConfigurationAnalyzer(ConfigurationCtrl cfg)
		{
			activeChannelGroupCount = 0;
			activeChannelCount      = 0;

			// Inactive channel groups are skipped entirely, so their channels add to neither
			// ActiveChannelCount nor any flag.
			foreach (ChannelGrpComCtrl chGrp in cfg.ChannelGrps.ChannelGrps)
			{
				if (!chGrp.IsActive)
					continue;

				activeChannelGroupCount++;
				// Every channel of an active group is counted, not only protocol channels; for
				// example, active groups with 3 and 4 channels give 7.
				activeChannelCount  += chGrp.Channels.Count();

				foreach (SignalCtrl ch in chGrp.Channels)
				{
					if (ch is IProtocolChannelCtrl protCh)
					{
						ProtocolDeviceCtrl dev = protCh.DeviceCtrl;
						usesCcp   |= dev is CcpDeviceCtrl;
						// XCP counts only for devices with a separate interface, and the interface
						// type decides the flag. CAN sets usesXcp, Ethernet sets usesXcpEth, and
						// any other interface type sets neither.
						if (dev is XcpDeviceCtrl xcpDev && xcpDev.UsesSeparateInterface)
						{
							usesXcp       |= xcpDev.Interface is CanInterfaceCtrl;
							usesXcpEth	  |= xcpDev.Interface is EthInterfaceCtrl;
						}
						// dev may be null; the null-conditional leaves seed-key and block-read
						// detection false for that channel instead of throwing.
						usesSeedKey |= !string.IsNullOrEmpty(dev?.SeedKeyDll);
						usesBlockRead |= dev?.BlockRead?.Active ?? false;
					}

					// A model that is not a Channel yields a null signal, which the J1939, ARXML
					// and GPS type tests all reject.
					ISignal signal = (ch.Model as Channel)?.Signal;
					if (!usesJ1939_1 && (signal is Parameter))
						usesJ1939_1 = true;

					if (!usesArXml) 
					{
						CanSignal canSig = signal as CanSignal;
						if (canSig != null)
						{
							if (canSig.MeasureDevice is PduDevice)
								usesArXml = true;
						}
					}

					if (!usesOBD2)
					{
						DiagnoseChannel diagCh = ch.Model as DiagnoseChannel;

						if (diagCh != null)
						{
							usesOBD2 |= diagCh.MeasureDevice is Obd2DiagDevice;
						}
					}

					if (!usesGPS)
					{
						SystemSignal
							gpsSig = signal as SystemSignal;
						if (gpsSig != null)
						{
							// Only the first Series entry is used. An empty series, or a first
							// entry that is not a SystemMessage, gives 0, which lies outside the
							// range tested below.
							uint sysId =
								(gpsSig.Series?.Count > 0 && gpsSig.Series[0] is SystemMessage sysMsg)
								? sysMsg.SystemId
								: 0;

							// The range is inclusive; for example, 0x60000005 sets the flag and
							// 0x6000000A does not.
							usesGPS |= sysId >= 0x60000003 && sysId <= 0x60000009;
						}
					}
				}
			}

			activeMessageGroupCount = 0;

			foreach (MessageGrpCtrl msgGrp in cfg.MessageGrps.MsgGrps)
			{
				if (!msgGrp.IsActive)
					continue;

				activeMessageGroupCount++;
				// Filters are scanned only while no J1939 use is known. The first
				// J1939RangeFilterCtrl ends the scan.
				if (!usesJ1939_1)
				{
					foreach (FilterCtrl filter in msgGrp.Filters)
					{
						if (filter is J1939RangeFilterCtrl)
						{
							usesJ1939_1 = true;
							break;
						}
					}
				}
			}

			foreach (SendGrpCtrl sendGrp in cfg.SendGrps.SendGrps)
			{
				// A send group counts unless its trigger is AlwaysOff. A group with no trigger
				// counts as in use.
				if (sendGrp.Trigger != null && sendGrp.Trigger.TriggerType == eTriggerType.AlwaysOff)
					continue;
				usesCanStim |= sendGrp is StimulationGrpCtrl;
				usesCanSend |= sendGrp is SignalSendGrpCtrl;
			}

			// Display groups have no activity check. The first MQTT display group sets both MQTT
			// and network use and ends the loop.
			foreach (DisplayGrpCtrl displayGrp in cfg.DisplayGrps.DisplayGroups)
			{
				if (displayGrp is MqttChannelDisplayGrpCtrl)
				{
					usesMqtt = true;
					needsNetwork = true;
					break;
				}
			}

			// storage classes
			if (activeChannelGroupCount > 0)
				storageClasses |= eStorageClasses.ChannelGroup;
			if (activeMessageGroupCount > 0)
				storageClasses |= eStorageClasses.MessageGroup;
			// storageClasses starts at the enum's zero value, so with no active groups and no
			// block read none of these flags is set.
			if (usesBlockRead)
				storageClasses |= eStorageClasses.BlockRead;

			if (!usesJ1939_1) // look for J1939 conditions
			{
				foreach (ConditionCtrl condition in cfg.Conditions.ConditionCtrls)
				{
					// Only conditions that the configuration reports as used are examined. A
					// J1939DiagConditionCtrl sets the flag at once.
					if (!cfg.IsUsedCondition(condition))
						continue;

					if (condition is J1939DiagConditionCtrl)
					{
						usesJ1939_1 = true;
						break;
					}
					else if (condition is FilterConditionCtrl)
					{
						foreach (FilterCtrl filter in ((FilterConditionCtrl)condition).Filters)
						{
							if (filter is J1939RangeFilterCtrl)
							{
								usesJ1939_1 = true;
								break;
							}
						}
						// Scanning stops at the first filter condition that holds a J1939 filter.
						if (usesJ1939_1)
							break;
					}
				}
			}

			// Uses |= so that network use already set by an MQTT display group is kept. RTC update
			// adds network use only when it is active and its source is NTP.
			needsNetwork |= cfg.RtcUpdate.Active && cfg.RtcUpdate.Source == eRtcUpdateSource.NTP;
			// These three flags are copied straight from the configuration rather than derived
			// from any scan.
			usesAutoWake      = cfg.AutoWakeEnable;
			usesWakeOnCan     = cfg.WocConfig.Enabled;
			usesNoMessageLost = cfg.WocConfig.NoMessageLost;
		}

		public bool     UsesCcp =>           usesCcp;
		public bool     UsesXcp =>           usesXcp;
		public bool     UsesXcpEth =>        usesXcpEth;
		public bool     UsesArXml =>         usesArXml;
		public bool     UsesSeedKey =>       usesSeedKey;
		public bool     UsesJ1939_1 =>       usesJ1939_1;
		public bool     UsesJ1939_2 =>       false;
		public bool     UsesGps =>           usesGPS;
		public bool     UsesBlockRead =>     usesBlockRead;
		public bool     UsesOBD2 =>          usesOBD2;
		public bool     UsesCanSend =>       usesCanSend;
		public bool     UsesCanStim =>       usesCanStim;
		public bool     UsesAutoWake => 	 usesAutoWake;
		public bool     UsesWakeOnCan => 	 usesWakeOnCan;
		public bool     UsesNoMessageLost => usesNoMessageLost;
		
		public int      ActiveChannelGroupCount => activeChannelGroupCount;
		public int      ActiveMessageGroupCount => activeMessageGroupCount;
		public int      ActiveChannelCount =>      activeChannelCount;
		public eStorageClasses StorageClasses =>   storageClasses;
		public bool     NeedsNetwork => needsNetwork;
		public bool UsesMqtt => usesMqtt;
	}
}
