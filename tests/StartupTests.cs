/*
 * Checks the main window at startup and the settings file across runs. One test opens the program,
 * looks at its window, menu and tabs, and after disposal expects the settings and statistics files
 * in the resources folder. The other edits the saved file between two runs and expects the new arm
 * delay in both the settings and the form's control.
 */
using System.IO;
using System.Windows.Forms;
using X10Dispatch;
using Xunit;

public class StartupTests
{
	[Fact]
	public void MainWindowOpensWithItsMenusAndClosingWritesTheSettings()
	{
		using (ProgramHarness app = new ProgramHarness())
		{
			Assert.True(app.Ui(() => app.Form.Visible));
			Assert.Equal("&File", app.Ui(() => app.Form.Menu.MenuItems[0].Text));
			Assert.Equal(5, app.Ui(() => app.Get<TabControl>("tabControl1").TabPages.Count));
		}
		Assert.True(File.Exists(Path.Combine(ProgramHarness.ResourcesDir, "DispatchSettings.xml")));
		Assert.True(File.Exists(Path.Combine(ProgramHarness.ResourcesDir, "Statistics.xml")), ProgramHarness.Dir);
	}

	[Fact]
	public void AValueChangedInTheSettingsFileIsAppliedAtTheNextStart()
	{
		using (new ProgramHarness()) { }
		string sFile = Path.Combine(ProgramHarness.ResourcesDir, "DispatchSettings.xml");
		File.WriteAllText(sFile, File.ReadAllText(sFile).Replace("<DefaultArmDelay>30</DefaultArmDelay>", "<DefaultArmDelay>45</DefaultArmDelay>"));
		using (ProgramHarness app = new ProgramHarness(false))
		{
			Assert.Equal(45, fMain.Whiteboard._DispatchSettings.DefaultArmDelay);
			Assert.Equal(45m, app.Ui(() => app.Form.numArmDelay.Value));
		}
	}
}
