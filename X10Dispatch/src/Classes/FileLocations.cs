/*
 * Holds the full paths of the program's XML data files. The constructor builds each default path
 * from Whiteboard._DispatchRegistry.InstallLocation plus a fixed name under the _resources folder.
 * LoadedObject instead reads a saved set of paths from FileLocations.xml in that same folder, so
 * the registry object must be ready before either is used. Other settings classes, such as the
 * email and window-position loaders, open their files through the paths held here.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// Summary description for FileLocations.
	/// </summary>

	[Serializable()]
	public class FileLocations
	{
		private string m_XMLSettingsFile;
		private string m_XMLLocationSettingsFile;
		private string m_XMLGUIUserSettingsFile;
		private string m_XMLStatisticsSettingsFile;
		private string m_XMLWindowPositionsFile;
		private string m_XMLNoticeSettingsFile;
		private string m_XMLEmailSettingsFile;
		private string m_XMLTimeTableFile;
		private string m_XMLMotionSensorsFile;
		/// <summary>
		/// The constructor sets no default for this path, so it stays null unless a loaded file or
		/// a caller supplies one.
		/// </summary>
		private string m_OldXMLTriggersFile;

		/// <summary>
		/// Each path is InstallLocation followed by \_resources\ and a file name. For example, an
		/// InstallLocation of C:\X10Dispatch gives C:\X10Dispatch\_resources\DispatchSettings.xml.
		/// XmlSerializer also runs this constructor before it fills properties, so any path missing
		/// from a loaded file keeps its default from here.
		/// </summary>
		public FileLocations()
		{
			


			this.XMLSettingsFile = Whiteboard._DispatchRegistry.InstallLocation + @"\_resources\DispatchSettings.xml";
			this.XMLLocationSettingsFile = Whiteboard._DispatchRegistry.InstallLocation + @"\_resources\FileLocations.xml";
			this.XMLGUIUserSettingsFile = Whiteboard._DispatchRegistry.InstallLocation + @"\_resources\GUIUserSettings.xml";
			this.XMLStatisticsSettingsFile = Whiteboard._DispatchRegistry.InstallLocation + @"\_resources\Statistics.xml";
			this.XMLWindowPositionsFile = Whiteboard._DispatchRegistry.InstallLocation + @"\_resources\WindowPositions.xml";
			this.XMLNoticeSettingsFile = Whiteboard._DispatchRegistry.InstallLocation + @"\_resources\NoticeSettings.xml";
			this.XMLEmailSettingsFile = Whiteboard._DispatchRegistry.InstallLocation + @"\_resources\EmailSettings.xml";
            this.XMLTimeTableFile = Whiteboard._DispatchRegistry.InstallLocation + @"\_resources\TimeTable.xml";
            this.XMLMotionSensorsFile = Whiteboard._DispatchRegistry.InstallLocation + @"\_resources\MotionSensors.xml";
            // XMLMacrosFile and XMLExtAppsFile are auto-properties, so unlike the others they have
            // no m_ backing fields.
            this.XMLMacrosFile = Whiteboard._DispatchRegistry.InstallLocation + @"\_resources\Macros.xml";
            this.XMLExtAppsFile = Whiteboard._DispatchRegistry.InstallLocation + @"\_resources\ExtApps.xml";
        }

		#region Other Stuff
		/// <summary>
		/// Builds the path straight from InstallLocation rather than from XMLLocationSettingsFile,
		/// because no FileLocations instance exists yet when the paths themselves are being loaded.
		/// The file is read afresh on every get, and a missing file or bad XML throws to the
		/// caller.
		/// </summary>
		internal static FileLocations LoadedObject {
			get {
				UriBuilder uri = new UriBuilder(Whiteboard._DispatchRegistry.InstallLocation + @"\_resources\FileLocations.xml");
				// UriBuilder escapes the Windows path into a file URI Path, for example a space
				// becomes %20; UnescapeDataString reverses that so StreamReader gets a usable
				// path.
				string path = Uri.UnescapeDataString(uri.Path);
				XmlSerializer deserializer = new XmlSerializer(typeof(FileLocations));
				using (TextReader textReader = new StreamReader(path))
				{
					return (FileLocations)deserializer.Deserialize(textReader);
				}
			}
		}

        #endregion

        #region properties

		///<summary>
		///   XML settings for DispatchSettings
		///</summary>
		///<remarks></remarks>
		public string XMLSettingsFile {
			get {
				return this.m_XMLSettingsFile;
			}
			set {
				this.m_XMLSettingsFile = value;
			}
		}

		///<summary>
		///   XML settings for FileLocations
		///</summary>
		///<remarks></remarks>
		public string XMLLocationSettingsFile {
			// By default this names the same file that LoadedObject reads, but LoadedObject never
			// consults this property, so changing it does not change where the paths are loaded
			// from.
			get {
				return this.m_XMLLocationSettingsFile;
			}
			set {
				this.m_XMLLocationSettingsFile = value;
			}
		}

		///<summary>
		///   XML settings for GUIUserSettings
		///</summary>
		///<remarks></remarks>
		public string XMLGUIUserSettingsFile {
			get {
				return this.m_XMLGUIUserSettingsFile;
			}
			set {
				this.m_XMLGUIUserSettingsFile = value;
			}
		}

		///<summary>
		///   XML settings for Statistics
		///</summary>
		///<remarks></remarks>
		public string XMLStatisticsSettingsFile {
			get {
				return this.m_XMLStatisticsSettingsFile;
			}
			set {
				this.m_XMLStatisticsSettingsFile = value;
			}
		}


		///<summary>
		///   XML settingsfile for Window Positions
		///</summary>
		///<remarks></remarks>
		public string XMLWindowPositionsFile {
			get {
				return this.m_XMLWindowPositionsFile;
			}
			set {
				this.m_XMLWindowPositionsFile = value;
			}
		}

		///<summary>
		///   Notice Settings for Statup
		///</summary>
		///<remarks></remarks>
		public string XMLNoticeSettingsFile {
			get {
				return this.m_XMLNoticeSettingsFile;
			}
			set {
				this.m_XMLNoticeSettingsFile = value;
			}
		}

		///<summary>
		///   XML Email Settings
		///</summary>
		///<remarks></remarks>
		public string XMLEmailSettingsFile {
			get {
				return this.m_XMLEmailSettingsFile;
			}
			set {
				this.m_XMLEmailSettingsFile = value;
			}
		}

		///<summary>
		///   XML File for Time Table
		///</summary>
		///<remarks></remarks>
		public string XMLTimeTableFile {
			get {
				return this.m_XMLTimeTableFile;
			}
			set {
				this.m_XMLTimeTableFile = value;
			}
		}

		///<summary>
		///   XML File for Motion Sensors
		///</summary>
		///<remarks></remarks>
		public string XMLMotionSensorsFile {
			get {
				return this.m_XMLMotionSensorsFile;
			}
			set {
				this.m_XMLMotionSensorsFile = value;
			}
		}

		///<summary>
		///   XML File for the macros and standalone actions
		///</summary>
		public string XMLMacrosFile { get; set; }

		///<summary>
		///   XML File for the external applications of App Control
		///</summary>
		public string XMLExtAppsFile { get; set; }

		///<summary>
		///   XML File for the old trigger format
		///</summary>
		///<remarks></remarks>
		public string OldXMLTriggersFile {
			get {
				return this.m_OldXMLTriggersFile;
			}
			set {
				this.m_OldXMLTriggersFile = value;
			}
		}
        #endregion

    }
}
