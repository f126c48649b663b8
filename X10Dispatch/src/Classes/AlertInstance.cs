/*
 * Holds one raised alert as a serializable record: its type and description, when it was raised
 * and acknowledged, whether it timed out, and whether mobile and email messages went out. The
 * two-argument constructor fills only the type and description, so every other value keeps its
 * default (false, or DateTime.MinValue for the dates) until a caller sets it through the
 * properties.
 */
using System;

namespace X10Dispatch.Classes
{
	[Serializable()]
	public class AlertInstance
	{
		public AlertInstance(x10dAlertType alertType, string strAlertDescription)
		{
			this.alertType = alertType;
			this.strAlertDescription = strAlertDescription;
		}

		/// <summary>
		/// Leaves every field at its default. A class that declares another constructor gets no
		/// implicit parameterless one, so this one keeps the type constructible without arguments.
		/// </summary>
		public AlertInstance()
		{
		}

		//  Private Member Variables
		private x10dAlertType m_AlertType;
		private string m_AlertDescription;
		/// <summary>
		/// Neither constructor records the raise time, so this stays DateTime.MinValue until a
		/// caller assigns it.
		/// </summary>
		private DateTime m_DateRaised;
		private bool m_IsAcknowledged;
		/// <summary>
		/// Stays DateTime.MinValue until a caller sets it, even when IsAcknowledged is true; the
		/// two values are never kept in step here.
		/// </summary>
		private DateTime m_DateAcknowledged;
		private bool m_HasTimedOut;
		private bool m_MobileMessageWasSent;
		private bool m_EmailMessageWasSent;

		///<summary>
		///   The alert Type.
		///</summary>
		///<remarks></remarks>
		public x10dAlertType alertType {
			get { return m_AlertType; }
			set { m_AlertType = value; }
		}

		///<summary>
		///   The alert Description.
		///</summary>
		///<remarks></remarks>
		public string strAlertDescription {
			get { return m_AlertDescription; }
			set { m_AlertDescription = value; }
		}

		///<summary>
		///   Date that the alert was raised.
		///</summary>
		///<remarks></remarks>
		public DateTime DateRaised {
			get { return m_DateRaised; }
			set { m_DateRaised = value; }
		}

		///<summary>
		///   Is this alert acknowledged.
		///</summary>
		///<remarks></remarks>
		public bool IsAcknowledged {
			get { return m_IsAcknowledged; }
			set { m_IsAcknowledged = value; }
		}

		///<summary>
		///   Date that the alert was acknowledged.
		///</summary>
		///<remarks></remarks>
		public DateTime DateAcknowledged {
			get { return m_DateAcknowledged; }
			set { m_DateAcknowledged = value; }
		}

		///<summary>
		///   Has this alert timed out.
		///</summary>
		///<remarks></remarks>
		public bool HasTimedOut {
			get { return m_HasTimedOut; }
			set { m_HasTimedOut = value; }
		}

		///<summary>
		///   Was a mobile message sent.
		///</summary>
		///<remarks></remarks>
		public bool MobileMessageWasSent {
			get { return m_MobileMessageWasSent; }
			set { m_MobileMessageWasSent = value; }
		}

		///<summary>
		///   Was an email message sent.
		///</summary>
		///<remarks></remarks>
		public bool EmailMessageWasSent {
			get { return m_EmailMessageWasSent; }
			set { m_EmailMessageWasSent = value; }
		}
	}
}
