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

	/// <summary>
	/// Starts the program on the data files in place; prepare, when given, runs first (e.g. to
	/// write settings).
	/// </summary>
	public ProgramHarness(bool bCleanData = true, Action prepare = null)
	{
		if (bCleanData && Directory.Exists(ResourcesDir)) Directory.Delete(ResourcesDir, true);
		if (prepare != null) prepare();
		ManualResetEvent loaded = new ManualResetEvent(false);
		thread = new Thread(() =>
		{
			Form = new fMain();
			Form.Shown += (s, e) => loaded.Set();
			Application.Run(Form);
		});
		thread.SetApartmentState(ApartmentState.STA);
		thread.IsBackground = true;
		thread.Start();
		Assert.True(loaded.WaitOne(60000), "the main window did not open");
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
			Ui(() => Form.Close());
			thread.Join(30000);
		}
	}
}
