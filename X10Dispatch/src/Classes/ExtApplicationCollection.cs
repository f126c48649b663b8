using System;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// The external applications that App Control drives, in the order they were added.
	/// </summary>
	[Serializable()]
	public class ExtApplicationCollection : System.Collections.CollectionBase
	{
		public ExtApplication this[int index]
		{
			get { return (ExtApplication)List[index]; }
			set { List[index] = value; }
		}

		public int Add(ExtApplication value)
		{
			return (List.Add(value));
		}

		public void Remove(ExtApplication value)
		{
			List.Remove(value);
		}
	}
}
