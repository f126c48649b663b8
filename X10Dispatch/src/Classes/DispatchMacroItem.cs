/*
 * Holds the ordered DispatchAction objects that make up one macro, and PerformMacro runs them in
 * sequence. The CollectionBase hooks admit an object only when its immediate base class is
 * DispatchAction. Find returns an action by name, and the typed Add, Insert, Remove, IndexOf and
 * Contains methods wrap the inner list.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace X10Dispatch.Classes
{
    /// <summary>
    /// Summary description for DispatchMacroItem.
    /// </summary>
    [Serializable()]
    public class DispatchMacroItem : System.Collections.CollectionBase
    {
        [XmlElement(ElementName = "Actions")]
        public DispatchAction this[int index]
        {
            get { return (DispatchAction)List[index]; }

            set { List[index] = value; }
        }

        /// <summary>
        /// Runs every action in list order with an empty caller string and always returns 0. An
        /// exception from any action ends the run, so the actions after it do not run.
        /// </summary>
        public int PerformMacro()
        {
            foreach (DispatchAction action in this)
            {
                action.PerformAction("");
            }

            return 0;
        }

        /// <summary>
        /// Works like the parameterless form but passes CallerInfo to each action, so every action
        /// in the macro sees the same caller details.
        /// </summary>
        public int PerformMacro(string CallerInfo)
        {
            foreach (DispatchAction action in this)
            {
                action.PerformAction(CallerInfo);
            }

            return 0;
        }

        /// <summary>
        /// Returns the first action whose ActionName equals the argument exactly (case-sensitive),
        /// or null when none matches.
        /// </summary>
        public DispatchAction Find(string ActionName)
        {
            foreach (DispatchAction action in this)
            {
                if (action.ActionName == ActionName)
                {
                    return action;
                }
            }

            return null;
        }

        public int Add(DispatchAction value)
        {
            return (List.Add(value));
        }

        public int IndexOf(DispatchAction value)
        {
            return (List.IndexOf(value));
        }

        public void Insert(int index, DispatchAction value)
        {
            List.Insert(index, value);
        }

        public void Remove(DispatchAction value)
        {
            List.Remove(value);
        }

        public bool Contains(DispatchAction value)
        {
            return (List.Contains(value));
        }

        protected override void OnInsert(int index, Object value)
        {
            // The check uses BaseType, not the type itself. A direct subclass of DispatchAction
            // passes, while a plain DispatchAction or a class two levels below it fails.
            if (value.GetType().BaseType != System.Type.GetType("X10Dispatch.Classes.DispatchAction"))
                throw new ArgumentException("value must be of type DispatchAction.", "value");
        }

        protected override void OnRemove(int index, Object value)
        {
            if (value.GetType().BaseType != System.Type.GetType("X10Dispatch.Classes.DispatchAction"))
                throw new ArgumentException("value must be of type DispatchAction.", "value");
        }

        protected override void OnSet(int index, Object oldValue, Object newValue)
        {
            if (newValue.GetType().BaseType != System.Type.GetType("X10Dispatch.Classes.DispatchAction"))
                throw new ArgumentException("newValue must be of type DispatchAction.", "newValue");
        }

        protected override void OnValidate(Object value)
        {
            if (value.GetType().BaseType != System.Type.GetType("X10Dispatch.Classes.DispatchAction"))
                throw new ArgumentException("value must be of type DispatchAction.");
        }

    }
}
