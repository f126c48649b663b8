// Stand-in for the X10 ActiveHome scripting controller (a COM device driver), which does not exist here.
// SendAction writes what would go out on the powerline to a text log (ActiveHome.log beside the program,
// or the file named by X10D_ACTIVEHOME_LOG); RecvAction is raised by Receive, as the device raises it for
// each X10 event it hears.
using System;
using System.IO;

namespace ActiveHomeScriptLib
{
	public delegate void _DIActiveHomeEvents_RecvActionEventHandler(object bszRecv, object vParm1, object vParm2, object vParm3, object vParm4, object vParm5, object vReserved);

	public class ActiveHome
	{
		public event _DIActiveHomeEvents_RecvActionEventHandler RecvAction;

		public string LogFile = Environment.GetEnvironmentVariable("X10D_ACTIVEHOME_LOG") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveHome.log");

		/// <summary>
		/// Records the action and its parameter, e.g. "sendplc b1 on", as one line of the log.
		/// </summary>
		public object SendAction(object bszAction, object bstrParam, object vReserved1, object vReserved2)
		{
			File.AppendAllText(LogFile, DateTime.Now.ToString("s") + " " + bszAction + " " + bstrParam + "\n");
			return 0;
		}

		/// <summary>
		/// Raises RecvAction as the device does when it hears an event, e.g. ("recvplc", "a1", "on").
		/// </summary>
		public void Receive(string sTransport, string sDevice, string sCommand)
		{
			if (RecvAction != null)
			{
				RecvAction(sTransport, sDevice, sCommand, null, null, null, null);
			}
		}
	}
}
