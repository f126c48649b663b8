/*
 * Shows tips from Tutor.xml in the tutor window. Cast finds the element named by the topic, gives
 * its first child's text to fTutor.Tip, and turns the tab crimson for a Pep tip. When
 * Whiteboard.MakeTutorThread is set, Cast also stops any previous background thread and starts a
 * new one. That thread runs pickTip, which has the UI thread run PepTabFlipBack (a random
 * Whiteboard.PepTip entry with the tab turned blue), then refreshes the pep tip.
 */
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace X10Dispatch
{
	/// <summary>
	/// Summary description for Tutor.
	/// </summary>
	public class Tutor
	{
		/// <summary>
		/// Shared by all Cast calls; each call replaces it, and only the latest thread is ever
		/// started.
		/// </summary>
		static Thread TutorThread;
		public static void Cast(string TutorTopic)
		{
			// With tips suppressed, Cast returns before touching the file or any thread.
			if (Whiteboard._DispatchSettings.SuppressTips) return;

			XmlDocument xmlDoc = new XmlDocument(); 
			Thread oldThread = TutorThread;
			TutorThread = new Thread(new ThreadStart(Tutor.pickTip));
			TutorThread.IsBackground = true;
			TutorThread.Name = "x10dTutor";


			xmlDoc.Load(Whiteboard._DispatchRegistry.InstallLocation + "\\_resources\\Tutor.xml");

			// The topic is used as an element name after "//", so it must be a valid XML name, and
			// the first matching element anywhere in the document is used.
			XmlNode root = xmlDoc.SelectSingleNode("//" + TutorTopic);


			// On an unknown topic, the new thread is left unstarted and any old thread keeps
			// running.
			if (root == null) return;
			
			fTutor.Tip = root.FirstChild.Value;
			bool IsPepTip = false;
			// A tip counts as a Pep tip only when its last child is a Pep element whose text is
			// exactly "0".
			if (root.LastChild.Name == "Pep")
			{
				if (root.LastChild.InnerText == "0")
				{
					IsPepTip = true;
				}
			}

			if (Whiteboard.MakeTutorThread)
			{
				if (IsPepTip) Whiteboard.TutorWindow.pepTipTab.BackColor = System.Drawing.Color.Crimson;

				try
				{
					if (oldThread != null && oldThread.IsAlive) 
					{
						// Interrupt wakes the old thread out of Thread.Sleep with
						// ThreadInterruptedException, which pickTip's catch swallows, so Join
						// returns without waiting out the full sleeps.
						oldThread.Interrupt();
						oldThread.Join();
					}
				}
				catch 
				{
				}

				Thread.Sleep(300);
				TutorThread.Start();
			}
		}
		public static void PepEntry ()
		{
			new fPepSpeech().Show();
		}
		private static void pickTip()
		{
			try
			{
				if (Whiteboard.TutorWindow.WindowState != System.Windows.Forms.FormWindowState.Minimized)
				{
					// Invoke runs PepTabFlipBack on the window's UI thread and blocks until it
					// finishes, since the window's controls belong to that thread.
					Whiteboard.TutorWindow.Invoke(new System.Windows.Forms.MethodInvoker(PepTabFlipBack));
					Thread.Sleep(5000);
				}
				
				Whiteboard.TutorWindow.RefreshPepTip();
				Thread.Sleep(30000);
			}
			catch
			{
			}
		}
		public static void PepTabFlipBack()
		{
			// With an empty tip list, the tab's text and colour are left unchanged.
			if (Whiteboard.PepTip.Count != 0)
			{
				int iSeedTipNum = 0;
				// When _DispatchSettings is null, index 0 is used instead of a random one.
				if (Whiteboard._DispatchSettings != null)
				{
					iSeedTipNum = Util.GenRandomNum(0,Whiteboard.PepTip.Count - 1);
				}
				try
				{
					fMain.TutorTopicNum = iSeedTipNum;
					Whiteboard.TutorWindow.pepTip.Text = Whiteboard.PepTip[iSeedTipNum].ToString();
					Whiteboard.TutorWindow.pepTipTab.BackColor = System.Drawing.Color.CornflowerBlue;
				}
				catch{}
			}
		}
	}
}
