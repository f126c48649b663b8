using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// The X10 triggers that the dispatcher matches events against (DispatchSettings.TriggerList),
	/// and the holder of the older trigger records (Array) that CreateTriggers converts.
	/// </summary>
	[Serializable()]
	public class DispatchTriggers : System.Collections.CollectionBase
	{
		/// <summary>
		/// The older single-trigger records, read from an old triggers file; not part of the list.
		/// </summary>
		[XmlIgnore]
		public TriggerSufficient[] Array;

		/// <summary>
		/// The file the older records were read from.
		/// </summary>
		[XmlIgnore]
		public string FilePath;

		public X10Dispatch.DispatchTrigger this[int index]
		{
			get { return (X10Dispatch.DispatchTrigger)List[index]; }
			set { List[index] = value; }
		}

		public int Add(X10Dispatch.DispatchTrigger value)
		{
			return (List.Add(value));
		}

		/// <summary>
		/// An older record joins the list as the trigger it stands for: its Name is the device
		/// code, its ActionString the command and its Filename the chime.
		/// </summary>
		public int Add(DispatchTrigger value)
		{
			X10Dispatch.DispatchTrigger t = new X10Dispatch.DispatchTrigger("recvplc", value.Name, value.ActionString, value.Filename,
				!value.RaisesAlert, false, value.Name, "", 0, false, "", "", 0, "", "");
			return (List.Add(t));
		}

		public void Remove(X10Dispatch.DispatchTrigger value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Returns the first trigger whose transport, device and command equal the event's,
		/// ignoring case, or null when none does.
		/// </summary>
		public X10Dispatch.DispatchTrigger Find(string Transport, string DeviceCode, string Command)
		{
			foreach (X10Dispatch.DispatchTrigger t in this)
			{
				if (String.Compare(t.Transport, Transport, true) == 0 && String.Compare(t.DeviceCode, DeviceCode, true) == 0
					&& String.Compare(t.Command, Command, true) == 0)
				{
					return t;
				}
			}
			return null;
		}

		public static DispatchTriggersDocument Deserialize(string sPath)
		{
			XmlSerializer deserializer = new XmlSerializer(typeof(DispatchTriggersDocument));
			TextReader textReader = new StreamReader(sPath);
			DispatchTriggersDocument document = (DispatchTriggersDocument)deserializer.Deserialize(textReader);
			textReader.Close();
			document.DispatchTriggers.FilePath = sPath;
			return document;
		}

		/// <summary>
		/// The older records, one TriggerSufficient per element of the old triggers file.
		/// </summary>
		internal static DispatchTriggers LoadedObject
		{
			get
			{
				string sPath = Whiteboard._DispatchFileLocations.OldXMLTriggersFile;
				XmlSerializer deserializer = new XmlSerializer(typeof(TriggerSufficient[]));
				TextReader textReader = new StreamReader(sPath);
				DispatchTriggers triggers = new DispatchTriggers();
				triggers.Array = (TriggerSufficient[])deserializer.Deserialize(textReader);
				textReader.Close();
				triggers.FilePath = sPath;
				return triggers;
			}
		}
	}

	/// <summary>
	/// The root element of a triggers file.
	/// </summary>
	[Serializable()]
	public class DispatchTriggersDocument
	{
		public DispatchTriggers DispatchTriggers = new DispatchTriggers();
	}

	/// <summary>
	/// An older trigger record: one name and action with the values it fires on.
	/// </summary>
	[Serializable()]
	public class TriggerSufficient
	{
		public string Name;
		public string Filename;
		public string ActionString;
		public bool Enabled;
		public int[] Values = new int[0];

		/// <summary>
		/// The trigger the record stands for, as DispatchTriggers.Add converts it.
		/// </summary>
		public X10Dispatch.DispatchTrigger ToDispatchTrigger()
		{
			return new X10Dispatch.DispatchTrigger("recvplc", Name, ActionString, Filename, false, false, Name, "", 0, false, "", "", 0, "", "");
		}
	}
}
