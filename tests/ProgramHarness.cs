using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using X10Dispatch;
using Xunit;

// The program keeps its hub in a static field, so tests that start it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts X10Dispatch as Main does (a new fMain run by Application.Run on an STA thread) in the
/// test folder, and reaches into the running window from the test thread.
/// </summary>
public sealed class ProgramHarness : IDisposable
{
	public static readonly string Dir = Util.GetProgramLocation();
	public static string ResourcesDir { get { return Path.Combine(Dir, "_resources"); } }
	public fMain Form;
	private Thread thread;
	private ApplicationContext context;

	static ProgramHarness()
	{
		// Mono's inotify watcher keeps an instance open for each watcher started on an empty
		// path, as the designer's four are, until the process ends: some 30 programs in one test
		// process reach the per-user limit (128). Its polling watcher has no such limit.
		Environment.SetEnvironmentVariable("MONO_MANAGED_WATCHER", "1");
		// Xvfb resets when its last client leaves, and the first window's probe of the display
		// leaves just before the real connection, which a busy machine then sees refused. A
		// connection held for the whole run keeps the server up.
		if (Environment.OSVersion.Platform == PlatformID.Unix) XOpenDisplay(IntPtr.Zero);
	}

	[System.Runtime.InteropServices.DllImport("libX11")]
	private static extern IntPtr XOpenDisplay(IntPtr display);

	/// <summary>
	/// A loopback port that nothing listens on.
	/// </summary>
	public static int FreePort()
	{
		System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start();
		int iPort = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return iPort;
	}

	/// <summary>
	/// Starts the program on the data files in place; prepare, when given, runs first (e.g. to
	/// write settings).
	/// </summary>
	public ProgramHarness(bool bCleanData = true, Action prepare = null)
	{
		if (bCleanData && Directory.Exists(ResourcesDir)) Directory.Delete(ResourcesDir, true);
		// A new process starts with a new hub.
		fMain.Whiteboard = new X10Dispatch.Classes.Whiteboard();
		if (prepare != null) prepare();
		ManualResetEvent loaded = new ManualResetEvent(false);
		Exception error = null;
		thread = new Thread(() =>
		{
			try
			{
				Application.ThreadException += (s, e) => { error = e.Exception; loaded.Set(); };
				Form = new fMain();
				Form.Shown += (s, e) => loaded.Set();
				// Application.Run(Form) runs this same context.
				context = new ApplicationContext(Form);
				Application.Run(context);
			}
			catch (Exception ex)
			{
				error = ex;
				loaded.Set();
			}
		});
		thread.SetApartmentState(ApartmentState.STA);
		thread.IsBackground = true;
		thread.Start();
		Assert.True(loaded.WaitOne(60000), "the main window did not open");
		Assert.True(error == null, "the program failed: " + error);
	}

	/// <summary>
	/// Runs f on the window's thread and returns its result.
	/// </summary>
	public T Ui<T>(Func<T> f)
	{
		return (T)Form.Invoke(f);
	}

	public void Ui(Action a)
	{
		Form.Invoke(a);
	}

	/// <summary>
	/// Calls a method of fMain by name on the window's thread.
	/// </summary>
	public object Call(string sMethod, params object[] args)
	{
		MethodInfo m = typeof(fMain).GetMethod(sMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		return Ui(() => m.Invoke(Form, args));
	}

	/// <summary>
	/// A field of fMain (a control, say) by name.
	/// </summary>
	public T Get<T>(string sField)
	{
		return (T)typeof(fMain).GetField(sField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(Form);
	}

	/// <summary>
	/// Waits up to 15 s for a condition that another thread makes true.
	/// </summary>
	public static void WaitFor(Func<bool> condition, string sWhat)
	{
		DateTime dtEnd = DateTime.Now.AddSeconds(15);
		while (!condition())
		{
			Assert.True(DateTime.Now < dtEnd, "timed out waiting for " + sWhat);
			Thread.Sleep(50);
		}
	}

	/// <summary>
	/// Closes the window as File > Exit does, and waits for the program to end.
	/// </summary>
	public void Dispose()
	{
		if (thread.IsAlive)
		{
			Form keeper = null;
			Ui(() =>
			{
				// The windows the program opened go with it, as they do when its process ends.
				foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
					if (f != Form && !f.InvokeRequired) f.Close();
				// Mono drops a quit message posted to a destroyed main window, and a nested
				// (modal) loop still unwinding may take it; a hidden window of the thread
				// carries it until the loop ends.
				keeper = new Form();
				context.MainForm = keeper.Handle != IntPtr.Zero ? keeper : null;
				Form.Close();
				context.ExitThread();
			});
			for (int i = 0; i < 100 && !thread.Join(300); i++)
				keeper.BeginInvoke(new Action(context.ExitThread));
		}
		// A process ends its file watchers when it exits; here they would go on watching for a
		// closed window.
		foreach (FieldInfo f in typeof(fMain).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			if (f.FieldType == typeof(FileSystemWatcher) && Form != null)
				((FileSystemWatcher)f.GetValue(Form)).Dispose();
	}
}
