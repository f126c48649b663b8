using System;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// Where an alert came from.
	/// </summary>
	public enum x10dAlertType
	{
		X10,
		WebAlert,
		Power
	}

	/// <summary>
	/// The corner of the screen where tray messages show.
	/// </summary>
	public enum TrayPosition
	{
		BottomRight,
		BottomLeft,
		TopRight,
		TopLeft
	}

	/// <summary>
	/// A saved window's state.
	/// </summary>
	public enum Pos
	{
		Normal,
		Minimized,
		Maximized
	}

	/// <summary>
	/// A saved window's top left corner.
	/// </summary>
	[Serializable()]
	public struct Location
	{
		public int X;
		public int Y;
	}

	/// <summary>
	/// What the user picked in the sensor address dialogs.
	/// </summary>
	public class DispatchUserConfig
	{
		public bool NewAddress = false;
		public string SelectedAddress = "";
	}

	/// <summary>
	/// The start-up notices' settings (NoticeSettings.xml).
	/// </summary>
	[Serializable()]
	public class DispatchNoticeSettings
	{
	}

	/// <summary>
	/// The schedules under their older name (TimeTable.xml); ScheduleCollection holds them.
	/// </summary>
	[Serializable()]
	public class DispatchTimeTable
	{
	}
}
