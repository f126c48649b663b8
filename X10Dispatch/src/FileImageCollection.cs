/*
 * Wraps the list inside CollectionBase so callers add, find, insert and remove FileImage items
 * through typed methods instead of object casts.
 */
using System;
using System.Collections;

namespace X10Dispatch
{
	public class FileImageCollection : CollectionBase
	{
		public FileImage this[int index]
		{
			get { return ((FileImage) List[index]); }
			set { List[index] = value; }
		}

		public int Add(FileImage value)
		{
			// Returns the zero-based position at which the item was appended.
			return (List.Add(value));
		}

		public int IndexOf(FileImage value)
		{
			return (List.IndexOf(value));
		}

		public void Insert(int index, FileImage value)
		{
			List.Insert(index, value);
		}

		public void Remove(FileImage value)
		{
			List.Remove(value);
		}

		public bool Contains(FileImage value)
		{
			return (List.Contains(value));
		}
	}
}
