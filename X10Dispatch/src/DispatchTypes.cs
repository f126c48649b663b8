using System;
using System.Runtime.InteropServices;

namespace X10Dispatch
{
	/// <summary>
	/// The LEDs of the main window that Indicate sets.
	/// </summary>
	public enum Indicator
	{
		ArmStatus,
		AlertsRaised,
		AlertsDispatched,
		TwitterConfigured,
		TwitterPingConfigured,
		EmailConfigured
	}

	public enum IndicatorStatus
	{
		Red,
		FlashingRed,
		Grey,
		Green
	}

	/// <summary>
	/// Where a command given to ProcessCommand came from.
	/// </summary>
	public enum CommandSource
	{
		Console,
		Script
	}

	public enum LogType
	{
		LOG_TYPE_INFO,
		LOG_TYPE_ERROR
	}

	/// <summary>
	/// winmm PlaySound flags (SND_*).
	/// </summary>
	[Flags]
	public enum SoundFlags
	{
		SND_SYNC = 0x0000,
		SND_ASYNC = 0x0001,
		SND_NODEFAULT = 0x0002,
		SND_MEMORY = 0x0004,
		SND_LOOP = 0x0008,
		SND_NOSTOP = 0x0010,
		SND_NOWAIT = 0x00002000,
		SND_ALIAS = 0x00010000,
		SND_ALIAS_ID = 0x00110000,
		SND_FILENAME = 0x00020000,
		SND_RESOURCE = 0x00040004
	}

	/// <summary>
	/// kernel32 SYSTEM_POWER_STATUS, field for field.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SystemPowerStatus
	{
		public _ACLineStatus ACLineStatus;
		public byte BatteryFlag;
		public byte BatteryLifePercent;
		public byte Reserved1;
		public int BatteryLifeTime;
		public int BatteryFullLifeTime;
	}

	public enum _ACLineStatus : byte
	{
		Offline = 0,
		Online = 1,
		Unknown = 255
	}

	/// <summary>
	/// The kinds of command a ParsedCommand holds.
	/// </summary>
	public class Parser
	{
		public enum CommandType
		{
			Unknown,
			Console,
			Script
		}
	}
}
