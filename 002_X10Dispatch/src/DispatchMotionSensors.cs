using System;
using System.IO;
using System.Xml.Serialization;

namespace X10Dispatch
{
	/// <summary>
	/// The X10 motion sensors known to the sensor dialogs (MotionSensors.xml).
	/// </summary>
	[Serializable()]
	public class DispatchMotionSensors
	{
		public string[] Addresses = new string[0];

		public int count
		{
			get { return Addresses.Length; }
		}

		/// <summary>
		/// The deserialized document is the sensor list itself.
		/// </summary>
		[XmlIgnore]
		public DispatchMotionSensors MotionSensors
		{
			get { return this; }
		}

		public static DispatchMotionSensors Deserialize(string sPath)
		{
			XmlSerializer deserializer = new XmlSerializer(typeof(DispatchMotionSensors));
			using (TextReader textReader = new StreamReader(sPath))
			{
				return (DispatchMotionSensors)deserializer.Deserialize(textReader);
			}
		}
	}
}
