/*
 * Keeps DispatchMacro objects in a typed list built on CollectionBase, so callers can index, add,
 * insert and remove macros without casting. Each insert, set, remove and validation hook compares
 * the item's exact runtime type with DispatchMacro and throws ArgumentException on a mismatch, so
 * subclasses are refused as well. Find looks a macro up by its name.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace X10Dispatch.Classes
{
    /// <summary>
    /// Summary description for DispatchMacroCollection.
    /// </summary>
    [Serializable()]
    public class DispatchMacroCollection : System.Collections.CollectionBase
    {
        [XmlElement(ElementName = "Macros")]
        public DispatchMacro this[int index]
        {
            get { return (DispatchMacro)List[index]; }

            set { List[index] = value; }
        }

        /// <summary>
        /// Scans the list in order using case-sensitive string equality. When two macros share a
        /// name, the first one wins, and null is returned when nothing matches.
        /// </summary>
        public DispatchMacro Find(string MacroName)
        {
            foreach (DispatchMacro macro in this)
            {
                if (macro.MacroName == MacroName)
                {
                    return macro;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the new item's zero-based position, as reported by the inner list, once the
        /// validation and insert hooks have passed.
        /// </summary>
        public int Add(DispatchMacro value)
        {
            return (List.Add(value));
        }

        public int IndexOf(DispatchMacro value)
        {
            return (List.IndexOf(value));
        }

        public void Insert(int index, DispatchMacro value)
        {
            List.Insert(index, value);
        }

        public void Remove(DispatchMacro value)
        {
            List.Remove(value);
        }

        public bool Contains(DispatchMacro value)
        {
            return (List.Contains(value));
        }

        protected override void OnInsert(int index, Object value)
        {
            // Type.GetType resolves the name from this assembly, and the comparison is exact, so
            // an object of a class derived from DispatchMacro is rejected.
            if (value.GetType() != System.Type.GetType("X10Dispatch.Classes.DispatchMacro"))
                throw new ArgumentException("value must be of type DispatchMacro.", "value");
        }

        protected override void OnRemove(int index, Object value)
        {
            if (value.GetType() != System.Type.GetType("X10Dispatch.Classes.DispatchMacro"))
                throw new ArgumentException("value must be of type DispatchMacro.", "value");
        }

        protected override void OnSet(int index, Object oldValue, Object newValue)
        {
            if (newValue.GetType() != System.Type.GetType("X10Dispatch.Classes.DispatchMacro"))
                throw new ArgumentException("newValue must be of type DispatchMacro.", "newValue");
        }

        protected override void OnValidate(Object value)
        {
            if (value.GetType() != System.Type.GetType("X10Dispatch.Classes.DispatchMacro"))
                throw new ArgumentException("value must be of type DispatchMacro.");
        }

    }
}
