using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace X10Dispatch
{
	/// <summary>
	/// The program's entries in the registry.
	/// </summary>
	public class RegistryAccess
	{
		/// <summary>
		/// The install folder written by the installer (HKLM\SOFTWARE\X10Dispatch, InstallLocation),
		/// or the program's own folder when the registry has none.
		/// </summary>
		public string InstallLocation
		{
			get
			{
				try
				{
					RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\X10Dispatch");
					if (key != null && key.GetValue("InstallLocation") != null)
					{
						return key.GetValue("InstallLocation").ToString();
					}
				}
				catch (Exception)
				{
				}
				return Util.GetProgramLocation();
			}
		}
	}
}
