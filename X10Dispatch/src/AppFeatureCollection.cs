using System;

namespace X10Dispatch
{
	/// <summary>
	/// The commands of one external application, in the order they were added.
	/// </summary>
	[Serializable()]
	public class AppFeatureCollection : System.Collections.CollectionBase
	{
		public AppFeature this[int index]
		{
			get { return (AppFeature)List[index]; }
			set { List[index] = value; }
		}

		public int Add(AppFeature value)
		{
			return (List.Add(value));
		}

		public void Remove(AppFeature value)
		{
			List.Remove(value);
		}
	}
}
