using System;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// One raised alert, and whether e-mail or Twitter has delivered it.
	/// </summary>
	public class QueuedAlert
	{
		public string sAlertMessage;
		public string sAlertSource;
		public DateTime dtAlertTime;
		public bool bConsumedByEmail = false;
		public bool bConsumedByTwitter = false;

		public QueuedAlert(string _sAlertMessage, string _sAlertSource, DateTime _dtAlertTime)
		{
			sAlertMessage = _sAlertMessage;
			sAlertSource = _sAlertSource;
			dtAlertTime = _dtAlertTime;
		}
	}

	/// <summary>
	/// The alerts not yet delivered.
	/// </summary>
	public class QueuedAlertCollection : System.Collections.CollectionBase
	{
		public QueuedAlert this[int index]
		{
			get { return (QueuedAlert)List[index]; }
		}

		public int Add(QueuedAlert value)
		{
			return (List.Add(value));
		}

		public void Remove(QueuedAlert value)
		{
			List.Remove(value);
		}

		public bool Contains(QueuedAlert value)
		{
			return (List.Contains(value));
		}
	}
}
