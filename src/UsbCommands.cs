namespace depthMonitorPC
{
	/// <summary>
	/// Names of the commands whose replies lecturaUSB decodes by cmdEnviado; each is the command
	/// the program sends for that purpose.
	/// </summary>
	internal static class UsbCommands
	{
		public const byte USB_CMD_SEND_FILENUMBER = ProtocoloGartato.CMD_GET_FILENUMBER;
		public const byte USB_CMD_SEND_LOGGING = ProtocoloGartato.CMD_START_LOGGING;
		public const byte USB_CMD_SEND_NAME = ProtocoloGartato.CMD_SET_NAME;
		public const byte USB_CMD_SEND_ID = ProtocoloGartato.CMD_SET_DTR_NUMBER;
		public const byte USB_CMD_SET_RTC = ProtocoloGartato.CMD_SET_RTC_TIME;
		// The time-set command: FormSyncGist sends it to the GIST, Send Current Time to the DTR.
		public const byte USB_CMD_SYNC_GIST = 0x37;
		// Nothing sends it; its value is one that no other command uses.
		public const byte USB_CMD_SEND_BLUETOOTH_CONFIG = 0x60;
		public const byte USB_CMD_SEND_FIRMW = ProtocoloGartato.CMD_GET_FIRMWARE;
		public const byte USB_CMD_GET_MULTIPLIER = ProtocoloGartato.CMD_GET_MULTIPLIER;
		public const byte USB_CMD_GET_DIVIDER = ProtocoloGartato.CMD_GET_DIVIDER;
		public const byte USB_CMD_GET_GAIN_TENSION = ProtocoloGartato.CMD_GET_GAIN_TENSION;
		public const byte USB_CMD_GET_OFFSET = ProtocoloGartato.CMD_GET_OFFSET;
		public const byte USB_CMD_GET_NAME = ProtocoloGartato.CMD_GET_NAME;
		public const byte USB_CMD_GET_RTC_DATE = ProtocoloGartato.CMD_GET_RTC_TIME;
		public const byte USB_CMD_SEND_LTA = ProtocoloGartato.CMD_GET_LTA;
		public const byte USB_CMD_SEND_HTA = ProtocoloGartato.CMD_GET_HTA;
		public const byte USB_CMD_SEND_TDA = ProtocoloGartato.CMD_GET_TDA;
		public const byte USB_CMD_SEND_BDA = ProtocoloGartato.CMD_GET_BDA;
		public const byte USB_CMD_SEND_HDA = ProtocoloGartato.CMD_GET_HDA;
		public const byte USB_CMD_SEND_LTW = ProtocoloGartato.CMD_GET_LTW;
		public const byte USB_CMD_SEND_HTW = ProtocoloGartato.CMD_GET_HTW;
		public const byte USB_CMD_SEND_TDW = ProtocoloGartato.CMD_GET_TDW;
		public const byte USB_CMD_SEND_BDW = ProtocoloGartato.CMD_GET_BDW;
		public const byte USB_CMD_SEND_HDW = ProtocoloGartato.CMD_GET_HDW;
		public const byte USB_CMD_SEND_TDBDA = ProtocoloGartato.CMD_GET_ALARM_VALUES;
		public const byte USB_CMD_SEND_4424E = ProtocoloGartato.CMD_START_SIMULACION;
		public const byte USB_CMD_SEND_4424E_2 = ProtocoloGartato.CMD_STOP_SIMULACION;
	}

	/// <summary>
	/// Names of the reads (RN_) and writes (WB_) that FormMenu sends.
	/// </summary>
	internal static class ProtocoloArriba
	{
		public const byte RN_SECURITYINFO = ProtocoloGartato.CMD_GET_NAME;
		public const byte RN_VERSION = ProtocoloGartato.CMD_GET_FIRMWARE;
		public const byte RN_DIVIDERMULTIPLIER = ProtocoloGartato.CMD_GET_MULTIPLIER;
		public const byte RN_GENERALINFO = ProtocoloGartato.CMD_GET_DIVIDER;
		public const byte RN_OFFSETINFO = ProtocoloGartato.CMD_GET_OFFSET;
		public const byte RN_CALIBRATEINFO = ProtocoloGartato.CMD_GET_GAIN_TENSION;
		public const byte WB_SECURITYINFO = ProtocoloGartato.CMD_SET_NAME;
		public const byte WB_COMPARTMENTINFO = ProtocoloGartato.CMD_SET_DTR_NUMBER;
		public const byte WB_DIVIDERMULTIPLIER = ProtocoloGartato.CMD_SET_MULTIPLIER;
		public const byte WB_GENERALINFO = ProtocoloGartato.CMD_SET_DIVIDER;
		public const byte WB_ENCODERORWHEELFACTOR = ProtocoloGartato.CMD_SET_WHEEL_FACTOR;
		public const byte WB_CALIBRATEINFO = ProtocoloGartato.CMD_SET_GAIN_TENSION;
		public const byte WB_OFFSETINFO = ProtocoloGartato.CMD_SET_OFFSET;
	}
}
