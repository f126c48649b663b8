/*
 * Wraps an array of DispatchMacro so that callers can use foreach on it and read or replace the
 * array through DispatchMacrosArray.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// Summary description for DispatchMacros.
	/// </summary>
	[Serializable()]
	public class DispatchMacros : IEnumerable
	{
		#region Private Member Variables
		DispatchMacro[] m_DispatchMacros;
		#endregion
		#region Implementation of IEnumerable
		public IEnumerator GetEnumerator()
		{
			// A null array, meaning nothing has been assigned yet, yields an empty enumerator, so
			// foreach runs zero times instead of throwing.
			if (m_DispatchMacros == null) return new DispatchMacro[0].GetEnumerator();
			return m_DispatchMacros.GetEnumerator();
		}
		#endregion
		#region Public Properties
		///<summary>
		///   The list of macros.
		///</summary>
		///<remarks></remarks>
		public DispatchMacro[] DispatchMacrosArray {
			get {
				// Returns the array itself, not a copy, so changes made through it show up in
				// enumeration.
				return this.m_DispatchMacros;
			}
			set {
				this.m_DispatchMacros = value;
			}
		}
		#endregion
	}
}
