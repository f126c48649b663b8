/*
 * Carries the POP mail-check settings (server, login, port, check interval, last check time and
 * idle rules) as a plain XML-serializable object. LoadedObject builds a new instance from the
 * email settings file named in Whiteboard._DispatchFileLocations, so that object must exist before
 * LoadedObject is read. The properties only store values and do no range or format checks.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// Summary description for DispatchEmailSettings.
	/// </summary>

	[Serializable()]
	public class DispatchEmailSettings
	{
		#region Other Stuff 
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create the object before it
		/// fills the properties from the file.
		/// </summary>
		public DispatchEmailSettings()
		{
		}
		/// <summary>
		/// Reads and deserializes the file on every get and caches nothing, so two reads return two
		/// separate objects, and edits to one are not seen through the other.
		/// </summary>
		internal static DispatchEmailSettings LoadedObject {
			get {
				// UriBuilder turns the stored Windows path into a file URI whose Path is escaped;
				// UnescapeDataString undoes that. For example, C:\Program Files\x.xml comes back
				// as C:/Program Files/x.xml, which StreamReader accepts.
				UriBuilder uri = new UriBuilder(Whiteboard._DispatchFileLocations.XMLEmailSettingsFile);
				string path = Uri.UnescapeDataString(uri.Path);
				XmlSerializer deserializer = new XmlSerializer(typeof(DispatchEmailSettings));
				// A missing file throws from the StreamReader constructor, and malformed XML
				// throws from Deserialize; neither exception is caught here, so both reach the
				// caller.
				using (TextReader textReader = new StreamReader(path))
				{
					return (DispatchEmailSettings)deserializer.Deserialize(textReader);
				}
			}
		}
		#endregion 
		#region Member Variables
		private string m_EmailPopAddress;
		private string m_EmailPopUsername;
		private string m_EmailPopPassword;
		private int m_EmailPopPort;
		/// <summary>
		/// Stored exactly as given; zero or negative values are not rejected here.
		/// </summary>
		private int m_EmailCheckIntervalSeconds;
		private DateTime m_LastPopCheck;
		private bool m_EmailCheckIfIdle;
		/// <summary>
		/// Minutes and hours are kept as two separate fields, with no normalising between them, so
		/// 90 minutes stays 90 minutes rather than becoming 1 hour 30.
		/// </summary>
		private int m_EmailMonitorIdleMinutes;
		private int m_EmailMonitorIdleHours;
		#endregion
		#region Properties



		///<summary>
		///   The EmailPop Address.
		///</summary>
		///<remarks></remarks>
		public string EmailPopAddress {
			get {
				return m_EmailPopAddress;
			}
			set {
				m_EmailPopAddress = value;
			}
		}

		///<summary>
		///   The EmailPop Username.
		///</summary>
		///<remarks></remarks>
		public string EmailPopUsername {
			get {
				return m_EmailPopUsername;
			}
			set {
				m_EmailPopUsername = value;
			}
		}

		///<summary>
		///   The EmailPop Password.
		///</summary>
		///<remarks></remarks>
		public string EmailPopPassword {
			get {
				return m_EmailPopPassword;
			}
			set {
				m_EmailPopPassword = value;
			}
		}

		///<summary>
		///   The EmailPop Port.
		///</summary>
		///<remarks></remarks>
		public int EmailPopPort {
			get {
				return m_EmailPopPort;
			}
			set {
				m_EmailPopPort = value;
			}
		}

		///<summary>
		///   The EmailCheckIntervalSeconds.
		///</summary>
		///<remarks></remarks>
		public int EmailCheckIntervalSeconds {
			get {
				return m_EmailCheckIntervalSeconds;
			}
			set {
				m_EmailCheckIntervalSeconds = value;
			}
		}

		///<summary>
		///   The LastPopCheck.
		///</summary>
		///<remarks></remarks>
		public DateTime LastPopCheck {
			get {
				return m_LastPopCheck;
			}
			set {
				m_LastPopCheck = value;
			}
		}

		///<summary>
		///   The EmailCheckIfIdle.
		///</summary>
		///<remarks></remarks>
		public bool EmailCheckIfIdle {
			get {
				return m_EmailCheckIfIdle;
			}
			set {
				m_EmailCheckIfIdle = value;
			}
		}

		///<summary>
		///   The EmailMonitorIdleMinutes.
		///</summary>
		///<remarks></remarks>
		public int EmailMonitorIdleMinutes {
			get {
				return m_EmailMonitorIdleMinutes;
			}
			set {
				m_EmailMonitorIdleMinutes = value;
			}
		}

		///<summary>
		///   The EmailMonitorIdleHours.
		///</summary>
		///<remarks></remarks>
		public int EmailMonitorIdleHours {
			get {
				return m_EmailMonitorIdleHours;
			}
			set {
				m_EmailMonitorIdleHours = value;
			}
		}

		#endregion
	}
}
