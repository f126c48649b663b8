using System;
using System.ComponentModel;

namespace X10Dispatch.Classes
{
	[Serializable]
	public class TTSMailSummaryAction : DispatchAction
	{	}

	[Serializable]
	public class TTSMailCheckAction : DispatchAction
	{	}

	[Serializable]
	public class DisarmAction : DispatchAction
	{	}

	[Serializable]
	public class TweetAction : DispatchAction
	{	}

	[Serializable]
	public class EmailImageAction : DispatchAction
	{	}

	[Serializable]
	public class ResetWebalertsAction : DispatchAction
	{	}

	[Serializable]
	public class RunProgramAction : DispatchAction
	{	}

	[Serializable]
	public class EmailTextAction : DispatchAction
	{	}

	[Serializable]
	public class AppControlAction : DispatchAction
	{
		/// <summary>
		/// Readies the action for the property grid.
		/// </summary>
		public void PrepareEdit()
		{
		}
	}

	[Serializable]
	public class CountdownAction : DispatchAction
	{	}

	[Serializable]
	public class SendPLCAction : DispatchAction
	{	}

	[Serializable]
	public class TTSDateTimeAction : DispatchAction
	{	}

	[Serializable]
	public class RunDispatcherScriptAction : DispatchAction
	{	}

	[Serializable]
	public class ArmAction : DispatchAction
	{	}

	[Serializable]
	public class DelayAction : DispatchAction
	{	}

	[Serializable]
	public class TTSSpeakAction : DispatchAction
	{	}

	[Serializable]
	public class TTSCountdownAction : DispatchAction
	{	}
}
