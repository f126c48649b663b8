using System;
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
			return (DispatchMotionSensors)Util.LoadXml(sPath, typeof(DispatchMotionSensors));
		}
	}
}
