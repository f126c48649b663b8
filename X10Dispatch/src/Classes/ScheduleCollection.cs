/*
 * Typed list of Schedule objects on top of CollectionBase, with an indexer and Add, IndexOf,
 * Insert, Remove and Contains methods that pass through to the inner list. Each change hook throws
 * ArgumentException unless the object's runtime type is exactly Schedule, so derived classes are
 * refused.
 */
using System;
namespace X10Dispatch.Classes
{
	/// <summary>
	/// Summary description for ScheduleCollection.
	/// </summary>
	public class ScheduleCollection : System.Collections.CollectionBase
    {
        public Schedule this[int index]
        {
            get { return (Schedule)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// Returns the zero-based index where the item was stored. OnValidate and OnInsert run
        /// before the item is stored.
        /// </summary>
        public int Add(Schedule value)
        {
            return (List.Add(value));
        }

        public int IndexOf(Schedule value)
        {
            return (List.IndexOf(value));
        }

        public void Insert(int index, Schedule value)
        {
            List.Insert(index, value);
        }

        public void Remove(Schedule value)
        {
            List.Remove(value);
        }

        public bool Contains(Schedule value)
        {
            return (List.Contains(value));
        }

        protected override void OnInsert(int index, Object value)
        {
            // Matches exactly against the type resolved by name from this assembly. The same test
            // guards removal, replacement and validation.
            if (value.GetType() != System.Type.GetType("X10Dispatch.Classes.Schedule"))
                throw new ArgumentException("value must be of type Schedule.", "value");
        }

        protected override void OnRemove(int index, Object value)
        {
            if (value.GetType() != System.Type.GetType("X10Dispatch.Classes.Schedule"))
                throw new ArgumentException("value must be of type Schedule.", "value");
        }

        protected override void OnSet(int index, Object oldValue, Object newValue)
        {
            if (newValue.GetType() != System.Type.GetType("X10Dispatch.Classes.Schedule"))
                throw new ArgumentException("newValue must be of type Schedule.", "newValue");
        }

        protected override void OnValidate(Object value)
        {
            if (value.GetType() != System.Type.GetType("X10Dispatch.Classes.Schedule"))
                throw new ArgumentException("value must be of type Schedule.");
        }
	}
}
