/*
 * Holds one trigger's settings: a file name, an action string, a display name, an integer value,
 * and flags for enabled and raising alerts. Equality depends only on Name, ActionString and
 * Filename. For example, two triggers that match on those three but have Value 1 and 2, or
 * different Enabled flags, still compare equal.
 */
namespace X10Dispatch.Classes
{
	/// <summary>
	/// Summary description for DispatchTrigger.
	/// </summary>
	public class DispatchTrigger
	{
		#region Private Member Variables
		private string m_sFileName;
		private string m_sActionString;
		private string m_sName;
		private int m_iValue;
		private bool m_bEnabled;
		private bool m_bRaisesAlert;
		#endregion


		/// <summary>
		/// Each string is compared with ==, which is ordinal and case-sensitive; two nulls match,
		/// but null never matches an empty string.
		/// </summary>
		public override bool Equals(object obj)
		{
			// A null argument also fails the is test, so Equals(null) returns false.
			if (! (obj is DispatchTrigger)) {
				return false;
			}

			DispatchTrigger o = (DispatchTrigger)obj;

			return this.Name == o.Name
				&& this.ActionString == o.ActionString
				&& this.Filename == o.Filename;
		}
		#region Properties
		///<summary>
		///   Filename.
		///</summary>
		///<remarks></remarks>
		public string Filename {
			get { return this.m_sFileName; }
			set { this.m_sFileName = value; }
		}

		///<summary>
		///   ActionString.
		///</summary>
		///<remarks></remarks>
		public string ActionString {
			get { return this.m_sActionString; }
			set { this.m_sActionString = value; }
		}

		///<summary>
		///   Name.
		///</summary>
		///<remarks></remarks>
		public string Name {
			get { return this.m_sName; }
			set { this.m_sName = value; }
		}

		///<summary>
		///   Active state.
		///</summary>
		///<remarks></remarks>
		public bool Enabled {
			get { return this.m_bEnabled; }
			set { this.m_bEnabled = value; }
		}

		///<summary>
		///   Value.
		///</summary>
		///<remarks></remarks>
		public int Value {
			get { return this.m_iValue; }
			set { this.m_iValue = value; }
		}

		///<summary>
		///   Raises alert.
		///</summary>
		///<remarks></remarks>
		public bool RaisesAlert {
			get { return m_bRaisesAlert; }
			set { m_bRaisesAlert = value; }
		}
		#endregion
	}
}
