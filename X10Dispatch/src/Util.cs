using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace X10Dispatch
{
	/// <summary>
	/// Small helpers shared by the forms and the dispatcher.
	/// </summary>
	public static class Util
	{
		static Random rnd = new Random();

		/// <summary>
		/// A number of hours as a time span; 1.5 gives 1:30:00.
		/// </summary>
		public static TimeSpan DecodeTime(decimal dHours)
		{
			return TimeSpan.FromHours((double)dHours);
		}

		/// <summary>
		/// Expands %NAME% environment variables in a path or address.
		/// </summary>
		public static string Expander(string sText)
		{
			return Environment.ExpandEnvironmentVariables(sText);
		}

		/// <summary>
		/// A random number from iMin to iMax, both included.
		/// </summary>
		public static int GenRandomNum(int iMin, int iMax)
		{
			return rnd.Next(iMin, iMax + 1);
		}

		/// <summary>
		/// The folder that holds the program, without a trailing separator.
		/// </summary>
		public static string GetProgramLocation()
		{
			return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
		}

		public static bool IsNum(string sText)
		{
			int iValue;
			return Int32.TryParse(sText, out iValue);
		}

		/// <summary>
		/// Starts a command line: a program, quoted when it has spaces, then its arguments.
		/// </summary>
		public static void LaunchCommandLine(string sCommandLine)
		{
			string sFile = sCommandLine.Trim();
			string sArgs = "";
			int iSplit;
			if (sFile.StartsWith("\""))
			{
				iSplit = sFile.IndexOf('"', 1);
				if (iSplit > 0)
				{
					sArgs = sFile.Substring(iSplit + 1).Trim();
					sFile = sFile.Substring(1, iSplit - 1);
				}
			}
			else
			{
				iSplit = sFile.IndexOf(' ');
				if (iSplit > 0)
				{
					sArgs = sFile.Substring(iSplit + 1).Trim();
					sFile = sFile.Substring(0, iSplit);
				}
			}
			Process.Start(sFile, sArgs);
		}

		/// <summary>
		/// Keeps the form's size and place in the given settings.
		/// </summary>
		public static void PositionToSettings(Form f, ref Size size, ref Point point)
		{
			size = f.Size;
			point = f.Location;
		}

		/// <summary>
		/// The index of the first item whose text starts with sText, or -1.
		/// </summary>
		public static int SearchX10(ComboBox cb, string sText)
		{
			for (int i = 0; i < cb.Items.Count; i++)
			{
				if (cb.Items[i].ToString().StartsWith(sText, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Replaces each %Name% of a dispatcher variable with its value, e.g. "%x10d_AlertSource%".
		/// </summary>
		public static string SubstituteParams(string sText)
		{
			if (sText == null)
			{
				return sText;
			}
			foreach (DictionaryEntry de in fMain.Whiteboard.Variables)
			{
				sText = sText.Replace("%" + de.Key + "%", de.Value == null ? "" : de.Value.ToString());
			}
			return sText;
		}

		/// <summary>
		/// At most iMaxLength characters of the text, cut back to the last whole line.
		/// </summary>
		public static string TruncateOnLineBoundary(string sText, int iMaxLength)
		{
			if (sText.Length <= iMaxLength)
			{
				return sText;
			}
			sText = sText.Substring(0, iMaxLength);
			int iLineEnd = sText.LastIndexOf("\r\n");
			if (iLineEnd > -1)
			{
				sText = sText.Substring(0, iLineEnd + 2);
			}
			return sText;
		}

		/// <summary>
		/// Shows a trigger in a row of the triggers list, in the list's column order.
		/// </summary>
		public static void UpdateTriggerItem(ListViewItem item, DispatchTrigger t)
		{
			item.SubItems.Clear();
			item.Text = t.Transport;
			item.SubItems.Add(t.DeviceCode);
			item.SubItems.Add(t.Command);
			item.SubItems.Add(t.ChimeSound);
			item.SubItems.Add(t.ChimeOnly ? "True" : "False");
			item.SubItems.Add(t.AlertMessage);
			item.SubItems.Add(t.RunCommand);
			if (t.iImageIndex == 0) item.SubItems.Add(""); else item.SubItems.Add(t.iImageIndex.ToString());
			if (t.bEmailImage) item.SubItems.Add("Yes"); else item.SubItems.Add("");
			item.Tag = t;
		}

		/// <summary>
		/// Writes a generated file, creating its folder.
		/// </summary>
		public static void WriteAutoGenFile(string sPath, string sText)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(sPath));
			File.WriteAllText(sPath, sText);
		}

		/// <summary>
		/// The X10 key name of a key index: 0 is "1", 15 is "16".
		/// </summary>
		public static string X10(int iKey)
		{
			return (iKey + 1).ToString();
		}

		/// <summary>
		/// Reads an XML data file, or returns null when it is missing.
		/// </summary>
		public static object LoadXml(string sPath, Type type)
		{
			if (!File.Exists(sPath))
			{
				return null;
			}
			XmlSerializer deserializer = new XmlSerializer(type);
			using (TextReader textReader = new StreamReader(sPath))
			{
				return deserializer.Deserialize(textReader);
			}
		}

		public static void SaveXml(string sPath, object obj)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(sPath));
			XmlSerializer serializer = new XmlSerializer(obj.GetType());
			using (TextWriter textWriter = new StreamWriter(sPath))
			{
				serializer.Serialize(textWriter, obj);
			}
		}
	}
}
