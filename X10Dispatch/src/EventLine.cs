using System;

namespace X10Dispatch
{
	/// <summary>
	/// One line between the program and the event server: "transport;device command;;", e.g.
	/// "recvplc;a1 on;;" for an event heard or "sendplc;b1 on;;" for a command to send. The
	/// event-server stand-in compiles this same file.
	/// </summary>
	public class EventLine
	{
		public string sTransport;
		public string sDevice;
		public string sCommand;

		public static string Format(string sTransport, string sDeviceCommand)
		{
			return sTransport + ";" + sDeviceCommand + ";;";
		}

		/// <summary>
		/// The line's parts, or null when it names no transport and device.
		/// </summary>
		public static EventLine Parse(string sLine)
		{
			string[] sParts = sLine.Split(';');
			if (sParts.Length < 2 || sParts[0].Trim().Length == 0 || sParts[1].Trim().Length == 0)
				return null;
			string[] sDevCmd = sParts[1].Trim().Split(new char[] { ' ' }, 2);
			EventLine ev = new EventLine();
			ev.sTransport = sParts[0].Trim();
			ev.sDevice = sDevCmd[0];
			ev.sCommand = sDevCmd.Length > 1 ? sDevCmd[1].Trim() : "";
			return ev;
		}
	}
}
