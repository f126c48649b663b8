/*
 * Keeps saved window layout data: one position record for the Settings window and a tray position
 * for the message popup. LoadedObject rebuilds the whole set from the window positions file named
 * in Whiteboard._DispatchFileLocations. Window positions are looked up by name, but only the name
 * "Settings" maps to a stored record.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// Summary description for DispatchWindowPositions.
	/// </summary>

	[Serializable()]
	public class DispatchWindowPositions
	{
		#region Other Stuff 
		public DispatchWindowPositions()
		{
		}
		/// <summary>
		/// Deserializes a new object on every get. The path handling matches the other settings
		/// loaders: the URI path is unescaped back into a plain file path, for example %20 becomes
		/// a space. A missing file or bad XML throws to the caller.
		/// </summary>
		internal static DispatchWindowPositions LoadedObject {
			get {
				UriBuilder uri = new UriBuilder(Whiteboard._DispatchFileLocations.XMLWindowPositionsFile);
				string path = Uri.UnescapeDataString(uri.Path);
				XmlSerializer deserializer = new XmlSerializer(typeof(DispatchWindowPositions));
				using (TextReader textReader = new StreamReader(path))
				{
					return (DispatchWindowPositions)deserializer.Deserialize(textReader);
				}
			}
		}
		#endregion 
		#region Member Variables
        private TrayPosition m_TrayMessageLocation;

        private DispatchWindowPosition m_SettingsWindowPosition;

        /// <summary>
        /// Only the exact name "Settings" is recognised; any other name, including a different
        /// letter case, returns null. Unlike the SettingsWindowPosition getter, this returns the
        /// field as it is, so it can be null if nothing has been set or read yet.
        /// </summary>
        public DispatchWindowPosition GetWindowPosition(string Name) {
            switch(Name) {
                case "Settings":
                    return m_SettingsWindowPosition;
            }
            return null;
        }

        /// <summary>
        /// For "Settings", replaces any existing record with a new empty one and returns it; any
        /// other name changes nothing and returns null.
        /// </summary>
        public DispatchWindowPosition AddWindowPosition(string Name)
        {
            switch (Name)
            {
                case "Settings":
                    return m_SettingsWindowPosition = new DispatchWindowPosition();
            }
            return null;
        }


		///<summary>
		///   Settings screen position.
		///</summary>
		///<remarks></remarks>
        public DispatchWindowPosition SettingsWindowPosition
        {
			get {
				// Creates an empty record on first read, so this getter never returns null.
				// Serializing the object reads it too, so a record is always written.
				if (m_SettingsWindowPosition == null) {
					m_SettingsWindowPosition = new DispatchWindowPosition();
				}
				return this.m_SettingsWindowPosition;
            } set {
				m_SettingsWindowPosition = value;
			}
		}



		///<summary>
		///   The location of the messages popup.
		///</summary>
		///<remarks></remarks>
		public TrayPosition TrayMessagePosition {
			get {
				return m_TrayMessageLocation;
			}
			set {
				m_TrayMessageLocation = value;
			}
		}
		#endregion
	}
    /// <summary>
    /// Groups a Pos, a Size and a Location for one window; a new instance leaves all three at their
    /// type defaults.
    /// </summary>
    [Serializable()]
    public class DispatchWindowPosition
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public DispatchWindowPosition() { }
        private Pos position;
        private Size size;
        private Location location;

        public Pos Position
        {
            get { return position; }
            set { position = value; }
        }

        public Size Size
        {
            get { return size; }
            set { size = value; }
        }
        public Location Location
        {
            get { return location; }
            set { location = value; }
        }

    }
}
