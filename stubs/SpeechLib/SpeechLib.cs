// Stand-in for SAPI's SpeechLib (COM), which does not exist here. SpVoice hands each text on to Debian's
// espeak-ng with the chosen voice and rate; where there is no sound card (no /dev/snd) espeak-ng writes
// the speech to a .wav file instead (speech.wav beside the program, or the file named by X10D_SPEECH_WAV).
// GetVoices lists the English voices that espeak-ng has.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace SpeechLib
{
	[Flags]
	public enum SpeechVoiceSpeakFlags
	{
		SVSFDefault = 0,
		SVSFlagsAsync = 1,
		SVSFPurgeBeforeSpeak = 2,
		SVSFIsFilename = 4,
		SVSFIsXML = 8,
		SVSFIsNotXML = 16
	}

	public class SpObjectToken
	{
		public string Id;
		public string Description;

		public string GetDescription(int Locale)
		{
			return Description;
		}
	}

	public class ISpeechObjectTokens
	{
		public List<SpObjectToken> Tokens = new List<SpObjectToken>();

		public int Count
		{
			get { return Tokens.Count; }
		}

		public SpObjectToken Item(int Index)
		{
			return Tokens[Index];
		}
	}

	public class SpVoice
	{
		public SpObjectToken Voice;
		/// <summary>
		/// SAPI's rate, -10 (slowest) to 10 (fastest); 0 is espeak-ng's normal 175 words a minute.
		/// </summary>
		public int Rate;
		public string WavFile = Environment.GetEnvironmentVariable("X10D_SPEECH_WAV") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "speech.wav");

		public ISpeechObjectTokens GetVoices(string RequiredAttributes, string OptionalAttributes)
		{
			ISpeechObjectTokens voices = new ISpeechObjectTokens();
			Process p = Start("--voices=en");
			p.StandardInput.Close();
			string sLine = p.StandardOutput.ReadLine();
			while ((sLine = p.StandardOutput.ReadLine()) != null)
			{
				// "Pty Language Age/Gender VoiceName File ...": the file names the voice for -v. The
				// mbrola voices (mb/) need the separate mbrola program, so they are left out.
				string[] sCols = sLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (sCols.Length < 5 || sCols[4].StartsWith("mb/"))
				{
					continue;
				}
				SpObjectToken token = new SpObjectToken();
				token.Id = sCols[4];
				token.Description = sCols[3].Replace('_', ' ');
				voices.Tokens.Add(token);
			}
			p.WaitForExit();
			return voices;
		}

		public int Speak(string Text, SpeechVoiceSpeakFlags Flags)
		{
			string sArgs = "-s " + (175 + Rate * 15).ToString();
			if (Voice != null)
			{
				sArgs += " -v " + Voice.Id;
			}
			if (!Directory.Exists("/dev/snd"))
			{
				sArgs += " -w \"" + WavFile + "\"";
			}
			Process p = Start(sArgs + " --stdin");
			p.StandardInput.Write(Text);
			p.StandardInput.Close();
			if ((Flags & SpeechVoiceSpeakFlags.SVSFlagsAsync) == 0)
			{
				p.WaitForExit();
			}
			return 0;
		}

		private static Process Start(string sArgs)
		{
			ProcessStartInfo psi = new ProcessStartInfo("espeak-ng", sArgs);
			psi.UseShellExecute = false;
			psi.RedirectStandardInput = true;
			psi.RedirectStandardOutput = true;
			return Process.Start(psi);
		}
	}

	public class SpVoiceClass : SpVoice
	{
	}
}
