namespace DE.Velmerix.UniConf.Gui.Controller.Constants
{
	public static class CANID
	{
#region canid_t CanFlag

		/// <summary>
		/// is the CAN-ID or the PGN of a remote transmission request (RTR)<para/>
		/// <para><see cref="CAN_ID_MASK" /> for CAN_ID<para/>
		/// <see cref="J1939_ID_PGN_MASK" /> for PGN<para/>
		/// 0 indicates a regular CAN data frame.</para>
		/// </summary>
		public static bool IsRemote(uint id)
		{
			// Bit 30 set with bit 29 clear; since bit 29 marks FD, an FD frame is never reported
			// as remote.
			return ((id & 0x60000000) == 0x40000000);
		}

		/// <summary>
		/// is the CAN-ID or the PGN of an extended. The invalid CAN-ID 
		/// <para/><see cref="CAN_NONEXTENDED" /> indicates a standard frame.
		/// <para/> The PGN is equivalent to the extended CAN-ID whereas the PF 
		/// <para/><see cref="J1939_ID_PF_SHIFT" /> is transmitted first.
		/// </summary>
		public static bool IsExtended(uint id)
		{
			// Bit 31 flags an extended identifier.
			return ((id & 0x80000000) == 0x80000000);
		}

		/// <summary>
		/// indicates CAN-FD 
		/// </summary>
		public static bool IsCanFd(uint id)
		{
			return ((id & 0x20000000) == 0x20000000);
		}

#endregion
	}
}
