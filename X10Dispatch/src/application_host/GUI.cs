using System;
using System.Windows.Forms;

namespace application_host.GUI
{
	/// <summary>
	/// The older settings window's service restart times.
	/// </summary>
	public class GUI_Settings
	{
		public TimeSpan restartTime;
		public TimeSpan firstAction;
		public TimeSpan restartWhenLessThen;
		public TimeSpan restartScriptAbortRestart;
	}

	/// <summary>
	/// The older settings window's per-user settings.
	/// </summary>
	public class GUI_UserSettings
	{
		public string ProjectRoot = "";
	}

	public class GUIEventArgs : EventArgs
	{
	}

	/// <summary>
	/// A group of the older settings window's controls, shown or hidden together.
	/// </summary>
	public class GUI_Panel : Panel
	{
		public void Send_Visible_Update(bool bVisible)
		{
			Visible = bVisible;
		}
	}
}
