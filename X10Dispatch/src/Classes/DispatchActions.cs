/*
 * Holds the dispatcher's action types, each a serializable DispatchAction whose PerformAction does
 * one job through the main window reached via fMain.Whiteboard: speaking text, sending e-mail or
 * tweets, switching the arm indicator, running programs or script files, waiting, or sending
 * commands to other windows. Editable settings are public properties with Description attributes
 * backed by private fields with defaults, so a property grid can show them and XML serialization
 * can store them. Text settings with %Name% go through Util.SubstituteParams only when the action
 * runs, so the stored text keeps its placeholders. Several actions catch their own failures and
 * write them to the status log instead of throwing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace X10Dispatch.Classes
{
	/// <summary>
	/// Speaks how many messages wait in the POP3 inbox of the e-mail settings, then who sent each
	/// and its subject.
	/// </summary>
	[Serializable]
	public class TTSMailSummaryAction : DispatchAction
	{
		public override void PerformAction(string CallerInfo)
		{
			// Passing true makes SpeakMailbox add each message's sender and subject after the
			// count.
			TTSMailCheckAction.SpeakMailbox(true);
		}
	}

	/// <summary>
	/// Speaks how many messages wait in the POP3 inbox of the e-mail settings.
	/// </summary>
	[Serializable]
	public class TTSMailCheckAction : DispatchAction
	{
		public override void PerformAction(string CallerInfo)
		{
			SpeakMailbox(false);
		}

		/// <summary>
		/// Shared by both mail actions: reads the POP3 account from the dispatcher settings, builds
		/// one sentence and speaks it only after the connection is closed; any failure is logged
		/// and nothing is spoken.
		/// </summary>
		public static void SpeakMailbox(bool bSummary)
		{
			X10Dispatch.DispatchSettings s = fMain.Whiteboard._DispatchSettings;
			Pop3.Pop3Client pop = new Pop3.Pop3Client(s.EmailPopUsername, s.EmailPopPassword, s.EmailPopAddress);
			try
			{
				pop.OpenInbox();
				string sText = "You have " + pop.MessageCount.ToString() + " e-mail messages.";
				// The && short-circuits, so with bSummary false NextEmail is never called and only
				// the count is spoken; with true, each call that returns true adds one sentence,
				// e.g. two messages give the count plus two 'Message from' parts.
				while (bSummary && pop.NextEmail())
					sText += " Message from " + pop.From + ", subject " + pop.Subject + ".";
				// The connection is closed before SpeakEasy, so a failure while closing is caught
				// below and nothing is spoken.
				pop.CloseConnection();
				fMain.Whiteboard.fMainInstance.SpeakEasy(sText);
			}
			catch (Exception ex)
			{
				fMain.Whiteboard.fMainInstance.LogStatus("TTS Mail Check could not read the inbox : " + ex.Message);
				// An inbox that opened is closed here too; one that did not is closed already.
				try { pop.CloseConnection(); } catch { }
			}
		}
	}

	[Serializable]
	public class DisarmAction : DispatchAction
	{
		public override void PerformAction(string CallerInfo)
		{
			// ArmAction sets this same indicator to red; this action sets it back to grey.
			fMain.Whiteboard.fMainInstance.Indicate(Indicator.ArmStatus, IndicatorStatus.Grey);
		}
	}

	[Serializable]
	public class TweetAction : DispatchAction
	{
		[Description("The text to tweet; %Name% is replaced by the dispatcher variable Name.")]
		public string Message { get { return sMessage; } set { sMessage = value; } }
		private string sMessage = "";

		public override void PerformAction(string CallerInfo)
		{
			// Only the tweet text is substituted, at the moment the action runs, so variables take
			// their current values.
			fMain.Whiteboard.fMainInstance.TweetMessage(Util.SubstituteParams(sMessage));
		}
	}

	[Serializable]
	public class EmailImageAction : DispatchAction
	{
		[Description("The image slot to send (1-4, 5 is the weather image).")]
		public int ImageIndex { get { return iImageIndex; } set { iImageIndex = value; } }
		[Description("Subject of the e-mail.")]
		public string Subject { get { return sSubject; } set { sSubject = value; } }
		[Description("Text of the e-mail; %Name% is replaced by the dispatcher variable Name.")]
		public string Message { get { return sMessage; } set { sMessage = value; } }
		private int iImageIndex = 1;
		private string sSubject = "";
		private string sMessage = "";

		public override void PerformAction(string CallerInfo)
		{
			// The subject is sent as typed; only the message body goes through variable
			// substitution.
			fMain.Whiteboard.fMainInstance.SendPictureAlert(iImageIndex, sSubject, Util.SubstituteParams(sMessage));
		}
	}

	[Serializable]
	public class ResetWebalertsAction : DispatchAction
	{
		public override void PerformAction(string CallerInfo)
		{
			fMain.Whiteboard.fMainInstance.ResetWebAlerts();
		}
	}

	[Serializable]
	public class RunProgramAction : DispatchAction
	{
		[Description("The program to start and its arguments (quote a path with spaces); %Name% is replaced by the dispatcher variable Name.")]
		public string CommandLine { get { return sCommandLine; } set { sCommandLine = value; } }
		private string sCommandLine = "";

		public override void PerformAction(string CallerInfo)
		{
			try
			{
				// Substitution happens before launch, so %Name% may appear in the program path as
				// well as in its arguments.
				Util.LaunchCommandLine(Util.SubstituteParams(sCommandLine));
			}
			catch (Exception ex)
			{
				// The log shows the stored command line with its placeholders, not the substituted
				// one.
				fMain.Whiteboard.fMainInstance.LogStatus("Run Program could not start " + sCommandLine + " : " + ex.Message);
			}
		}
	}

	[Serializable]
	public class EmailTextAction : DispatchAction
	{
		[Description("Subject of the e-mail.")]
		public string Subject { get { return sSubject; } set { sSubject = value; } }
		[Description("Text of the e-mail; %Name% is replaced by the dispatcher variable Name.")]
		public string Message { get { return sMessage; } set { sMessage = value; } }
		private string sSubject = "";
		private string sMessage = "";

		public override void PerformAction(string CallerInfo)
		{
			fMain.Whiteboard.fMainInstance.SendEmailAlert(sSubject, Util.SubstituteParams(sMessage), false);
		}
	}

	/// <summary>
	/// Sends a command (WM_COMMAND) to another program's window, as a trigger's App Control does.
	/// </summary>
	[Serializable]
	public class AppControlAction : DispatchAction
	{
		[Description("Title of the program's window (or leave empty and give its class).")]
		public string WindowTitle { get { return sWindowTitle; } set { sWindowTitle = value; } }
		[Description("Window class of the program (used instead of the title when set).")]
		public string WindowClass { get { return sWindowClass; } set { sWindowClass = value; } }
		[Description("The command ID sent to the window.")]
		public int FeatureID { get { return iFeatureID; } set { iFeatureID = value; } }
		[Description("Pick a feature of the App Control applications to fill in the window and command ID."), XmlIgnore, TypeConverter(typeof(FeatureConverter))]
		public string Feature
		{
			get { return sFeature; }
			set
			{
				// The chosen text is kept even when no feature matches; title, class and ID then
				// stay as they were.
				sFeature = value;
				// Every configured feature is compared, so if two share the same text the last
				// match wins. Because Feature is XmlIgnore, only the title, class and ID it fills
				// in are saved.
				foreach (ExtApplication ea in fMain.Whiteboard._ExtAppCollection)
					if (ea.AppFeatures != null)
						foreach (AppFeature af in ea.AppFeatures)
							if (FeatureText(ea, af) == value)
							{
								sWindowTitle = ea.AppName;
								sWindowClass = ea.AppClass;
								iFeatureID = af.CommandID;
							}
			}
		}
		private string sWindowTitle = "";
		private string sWindowClass = "";
		private int iFeatureID = 0;
		private string sFeature = "";
		/// <summary>
		/// Choices for the Feature drop-down; empty until PrepareEdit runs, so the grid offers none
		/// before then.
		/// </summary>
		private string[] sFeatures = new string[0];

		/// <summary>
		/// Builds the text shown in the drop-down and matched by the Feature setter, so both depend
		/// on this one format.
		/// </summary>
		static string FeatureText(ExtApplication ea, AppFeature af)
		{
			return ea.ToString() + " - " + af.ToString();
		}

		/// <summary>
		/// Readies the action for the property grid: lists the features of the configured
		/// applications for Feature's drop-down.
		/// </summary>
		public void PrepareEdit()
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			foreach (ExtApplication ea in fMain.Whiteboard._ExtAppCollection)
				if (ea.AppFeatures != null)
					foreach (AppFeature af in ea.AppFeatures)
						list.Add(FeatureText(ea, af));
			sFeatures = (string[])list.ToArray(typeof(string));
		}

		class FeatureConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// context.Instance is the AppControlAction being edited, so the list comes from
				// that object's last PrepareEdit.
				return new StandardValuesCollection(((AppControlAction)context.Instance).sFeatures);
			}
		}

		public override void PerformAction(string CallerInfo)
		{
			fMain f = fMain.Whiteboard.fMainInstance;
			int iFoundWindow = 0;
			try
			{
				// Both searches can run; when a class is set its search runs last and decides, so
				// the title is used only when the class is empty.
				if (sWindowTitle.Length > 0) iFoundWindow = ExtAppControl.FindWindow(null, sWindowTitle);
				if (sWindowClass.Length > 0) iFoundWindow = ExtAppControl.FindWindow(sWindowClass, null);
			}
			catch (Exception)
			{
				// Without user32 (Mono) no window can be found.
			}
			// Zero means no handle: the search found no window or both settings are empty; the
			// message names the class when one is set.
			if (iFoundWindow == 0)
			{
				f.LogStatus("AppControl could not find a window with the " + (sWindowClass.Length > 0 ? "class " + sWindowClass : "title " + sWindowTitle));
				return;
			}
			// The command ID travels in wParam with lParam zero, as WM_COMMAND carries a menu
			// command.
			ExtAppControl.SendMessage(iFoundWindow, ExtAppControl.WM_COMMAND, iFeatureID, 0);
		}
	}

	[Serializable]
	public class CountdownAction : DispatchAction
	{
		[Description("Seconds to count down.")]
		public int Seconds { get { return iSeconds; } set { iSeconds = value; } }
		[Description("Sound (.wav) played each second of the countdown.")]
		public string WavFile { get { return sWavFile; } set { sWavFile = value; } }
		private int iSeconds = 10;
		private string sWavFile = "";

		public override void PerformAction(string CallerInfo)
		{
			// The sound file and false go to the shared StartCountdown, which TTSCountdownAction
			// calls with no file and true.
			fMain.Whiteboard.fMainInstance.StartCountdown(iSeconds, sWavFile, false);
		}
	}

	[Serializable]
	public class SendPLCAction : DispatchAction
	{
		[Description("The X10 command to send, e.g. 'b1 on'.")]
		public string X10Command { get { return sX10Command; } set { sX10Command = value; } }
		private string sX10Command = "";

		/// <summary>
		/// Sends as a script's sendplc command does: through the event server when connected to
		/// one, else through ActiveHome.
		/// </summary>
		public override void PerformAction(string CallerInfo)
		{
			// Prefixing 'sendplc ' turns the setting into a script command, e.g. 'b1 on' becomes
			// 'sendplc b1 on'.
			fMain.Whiteboard.fMainInstance.ProcessCommand("sendplc " + sX10Command, CommandSource.Script);
		}
	}

	[Serializable]
	public class TTSDateTimeAction : DispatchAction
	{
		public override void PerformAction(string CallerInfo)
		{
			// Both parts follow the current culture's short time and long date formats.
			fMain.Whiteboard.fMainInstance.SpeakEasy("It is " + DateTime.Now.ToShortTimeString() + " on " + DateTime.Now.ToLongDateString() + ".");
		}
	}

	/// <summary>
	/// Runs each line of a text file as a remote command, as if typed at the console.
	/// </summary>
	[Serializable]
	public class RunDispatcherScriptAction : DispatchAction
	{
		[Description("The script file: one dispatcher command per line (e.g. 'sendplc b1 on', 'setvariable Name=Value').")]
		public string ScriptFile { get { return sScriptFile; } set { sScriptFile = value; } }
		private string sScriptFile = "";

		public override void PerformAction(string CallerInfo)
		{
			fMain f = fMain.Whiteboard.fMainInstance;
			try
			{
				// The whole file is read before any command runs; lines are trimmed and blank ones
				// skipped. An exception from a missing file or from any command ends the run there
				// and is logged, so later lines do not run.
				foreach (string sLine in File.ReadAllLines(sScriptFile))
					if (sLine.Trim().Length > 0) f.ProcessCommand(sLine.Trim(), CommandSource.Script);
			}
			catch (Exception ex)
			{
				f.LogStatus("Dispatcher Script error (" + sScriptFile + ") : " + ex.Message);
			}
		}
	}

	[Serializable]
	public class ArmAction : DispatchAction
	{
		public override void PerformAction(string CallerInfo)
		{
			fMain.Whiteboard.fMainInstance.Indicate(Indicator.ArmStatus, IndicatorStatus.Red);
		}
	}

	[Serializable]
	public class DelayAction : DispatchAction
	{
		[Description("Seconds to wait before the next action.")]
		public int Seconds { get { return iSeconds; } set { iSeconds = value; } }
		private int iSeconds = 5;

		/// <summary>
		/// On the window's thread the window keeps answering while it waits; off it, it just sleeps.
		/// </summary>
		public override void PerformAction(string CallerInfo)
		{
			// The end time is fixed up front, so Seconds of zero or less skips the loop, and e.g.
			// 5 seconds gives about 100 naps of 50 ms.
			DateTime dtEnd = DateTime.Now.AddSeconds(iSeconds);
			while (DateTime.Now < dtEnd)
			{
				// InvokeRequired false means this runs on the window's thread, where DoEvents lets
				// it handle input and painting between naps.
				if (!fMain.Whiteboard.fMainInstance.InvokeRequired) Application.DoEvents();
				Thread.Sleep(50);
			}
		}
	}

	[Serializable]
	public class TTSSpeakAction : DispatchAction
	{
		[Description("The text to speak; %Name% is replaced by the dispatcher variable Name.")]
		public string Text { get { return sText; } set { sText = value; } }
		private string sText = "";

		public override void PerformAction(string CallerInfo)
		{
			fMain.Whiteboard.fMainInstance.SpeakEasy(Util.SubstituteParams(sText));
		}
	}

	[Serializable]
	public class TTSCountdownAction : DispatchAction
	{
		[Description("Seconds to count down, each one spoken.")]
		public int Seconds { get { return iSeconds; } set { iSeconds = value; } }
		private int iSeconds = 10;

		public override void PerformAction(string CallerInfo)
		{
			// Seconds goes straight to StartCountdown; no range check happens here.
			fMain.Whiteboard.fMainInstance.StartCountdown(iSeconds, "", true);
		}
	}
}
