using System;
using System.Collections;
using System.Xml.Serialization;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// The dispatcher's counters. "Current" counts belong to the armed session and are reset on
	/// arming; "Total" counts run until ResetAllStats.
	/// </summary>
	[Serializable()]
	public class DispatchStatistics
	{
		public int CurrentEmailsSent = 0;
		public int CurrentTwitterMessagesSent = 0;
		public int TotalEmailsSent = 0;
		public int TotalEventsHeard = 0;
		public int TotalSoundsPlayed = 0;
		public int TotalTriggersHeard = 0;
		public int TotalTwitterMessagesSent = 0;
		public DateTime SystemArmTime = DateTime.MinValue;
		public DateTime SystemStartTime = DateTime.Now;
		public EventStatisticCollection EventStatisticsTotal = new EventStatisticCollection();
		public EventStatisticCollection EventStatisticsCurrent = new EventStatisticCollection();
		/// <summary>
		/// Web clients by address; sessions are not kept across starts.
		/// </summary>
		[XmlIgnore]
		public AuthorizationCollection WebAuths = new AuthorizationCollection();

		public void ResetCurrentStats()
		{
			CurrentEmailsSent = 0;
			CurrentTwitterMessagesSent = 0;
			EventStatisticsCurrent = new EventStatisticCollection();
		}

		public void ResetAllStats()
		{
			ResetCurrentStats();
			TotalEmailsSent = 0;
			TotalEventsHeard = 0;
			TotalSoundsPlayed = 0;
			TotalTriggersHeard = 0;
			TotalTwitterMessagesSent = 0;
			EventStatisticsTotal = new EventStatisticCollection();
		}

		/// <summary>
		/// The totals saved by SaveStatistics, or new statistics when the file is missing or
		/// unreadable. The start time is always this start's.
		/// </summary>
		public static DispatchStatistics LoadStatistics(string sPath)
		{
			DispatchStatistics stats = null;
			try
			{
				stats = (DispatchStatistics)Util.LoadXml(sPath, typeof(DispatchStatistics));
			}
			catch (Exception)
			{
			}
			if (stats == null)
				stats = new DispatchStatistics();
			stats.SystemStartTime = DateTime.Now;
			return stats;
		}

		public void SaveStatistics(string sPath)
		{
			Util.SaveXml(sPath, this);
		}
	}

	/// <summary>
	/// The counts of one trigger (transport, device, command).
	/// </summary>
	[Serializable()]
	public class EventStatistic
	{
		public string TransportCode;
		public string DeviceCode;
		public string Command;
		public string AlertMessage;
		public int TotalTimesFired = 0;
		public int TotalTwitterMessages = 0;
		public int TotalEmailsSent = 0;
	}

	[Serializable()]
	public class EventStatisticCollection : System.Collections.CollectionBase
	{
		public EventStatistic this[int index]
		{
			get { return (EventStatistic)List[index]; }
			set { List[index] = value; }
		}

		public int Add(EventStatistic value)
		{
			return (List.Add(value));
		}

		/// <summary>
		/// Counts one firing of the trigger, adding its statistic the first time, and returns it.
		/// The three flags say what the firing counts as: fired, tweeted, e-mailed.
		/// </summary>
		public EventStatistic IncrementStat(string Transport, string DeviceCode, string Command, string AlertMessage, bool bFired, bool bTweeted, bool bEmailed)
		{
			EventStatistic stat = null;
			foreach (EventStatistic s in this)
			{
				if (s.TransportCode == Transport && s.DeviceCode == DeviceCode && s.Command == Command)
				{
					stat = s;
					break;
				}
			}
			if (stat == null)
			{
				stat = new EventStatistic();
				stat.TransportCode = Transport;
				stat.DeviceCode = DeviceCode;
				stat.Command = Command;
				Add(stat);
			}
			stat.AlertMessage = AlertMessage;
			if (bFired) stat.TotalTimesFired++;
			if (bTweeted) stat.TotalTwitterMessages++;
			if (bEmailed) stat.TotalEmailsSent++;
			return stat;
		}
	}

	/// <summary>
	/// A web client's login: the seed it was given and whether it has logged in.
	/// </summary>
	public class Authorization
	{
		public string RemoteIP;
		public DateTime SeedDateTime;
		public bool Authorized = false;

		public Authorization(string _RemoteIP, DateTime _SeedDateTime)
		{
			RemoteIP = _RemoteIP;
			SeedDateTime = _SeedDateTime;
		}
	}

	public class AuthorizationCollection : System.Collections.CollectionBase
	{
		public int Add(Authorization value)
		{
			return (List.Add(value));
		}

		public void Remove(Authorization value)
		{
			List.Remove(value);
		}

		public Authorization Find(string RemoteIP)
		{
			foreach (Authorization a in this)
			{
				if (a.RemoteIP == RemoteIP)
				{
					return a;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// What the statistics window shows besides the counters.
	/// </summary>
	public class PresentedStatistics
	{
		public bool bArmed;
		public TimeSpan tsElapsed;
		public bool bEavesdrop;

		public PresentedStatistics(bool _bArmed, TimeSpan _tsElapsed, bool _bEavesdrop)
		{
			bArmed = _bArmed;
			tsElapsed = _tsElapsed;
			bEavesdrop = _bEavesdrop;
		}
	}
}
