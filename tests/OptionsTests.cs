/*
 * Drives the Tools > Options dialog of a live FormMain and checks that its changes reach the
 * shared CCSCDConfig, the registry and the open code file, and that the help file is deployed next
 * to the program assembly. The options test opens a code file, starts a timer and opens the
 * dialog; the timer handler edits the dialog's private controls and clicks Ok. The test copies the
 * registry values first and writes them back at the end, so the user's settings survive.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CSCDElement;
using CSCDGUI;
using CSCDUserSettings;
using Xunit;

/// <summary>
/// Tools > Options and Help: the options dialog saves to the registry; the help file ships beside the program
/// </summary>
public class OptionsTests
{
	/// <summary>
	/// Reads a private instance field of the dialog by reflection; a misspelt field name makes
	/// GetField return null, and the call then fails with a NullReferenceException.
	/// </summary>
	private static T Control<T>(FormToolsOptions p_frmOptions, string p_strField)
	{
		return (T)typeof(FormToolsOptions).GetField(p_strField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p_frmOptions);
	}

	[Fact]
	public void OkSavesTheChangedOptionsAndParsesAndGeneratesTheListAgain()
	{
		CCSCDConfig oConfig = TestData.DefaultConfig();
		// One known exclude, so the test can check how the dialog shows the existing list when it
		// opens.
		oConfig.Excludes = new System.Collections.ArrayList(new[] { "Old\\(" });
		// the user's own settings are put back at the end
		Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(CCSCDConfig.mc_strRegistryRoot);
		// Every value under the settings key is copied so the restore at the end can bring the
		// user's settings back.
		System.Collections.Generic.Dictionary<string, object> oSaved = new System.Collections.Generic.Dictionary<string, object>();
		foreach (string strName in oKey.GetValueNames())
		{
			oSaved[strName] = oKey.GetValue(strName);
		}
		oKey.Close();
		string strPath = TestData.WriteFile("a.cs", TestData.Undocumented);
		string strExcludesShown = null;
		bool bModified = false;
		using (FormMain frmMain = new FormMain())
		using (Timer oTimer = new Timer())
		{
			FormMainTests.Call(frmMain, "FileOpenCodeFile", strPath);
			// Tools > Options: the user changes options in the dialog and clicks Ok
			oTimer.Tick += delegate
			{
				// Stopped first so the handler runs only once.
				oTimer.Stop();
				FormToolsOptions frmOptions = FormMainTests.Field<FormToolsOptions>(frmMain, "m_frmToolsOptions");
				strExcludesShown = Control<TextBox>(frmOptions, "textBoxExcludeParse").Text;
				Control<CheckBox>(frmOptions, "checkBoxParseIndexer").Checked = false;
				Control<ComboBox>(frmOptions, "comboBoxFormatStyle").SelectedIndex = (int)CCSCDConfig.EFormatStyle.eJava;
				// The blank line and the trailing line break are dropped when the text becomes the
				// exclude list, which is why only two entries are expected.
				Control<TextBox>(frmOptions, "textBoxExcludeParse").Text = "Grow\\(\r\n\r\nobject sender\r\n";
				Control<CheckBox>(frmOptions, "checkBoxAutoGenerate").Checked = true;
				// Read before Ok, while the edits are still pending in the dialog.
				bModified = frmOptions.OptionsModified;
				Control<Button>(frmOptions, "buttonOk").PerformClick();
			};
			oTimer.Start();
			FormMainTests.Call(frmMain, "CmdToolsOptions");

			// the file is parsed with the new options and, as auto generate is on, generated
			ListViewItem oRow = FormMainTests.Field<ListView>(frmMain, "listViewProjectData").Items[0];
			Assert.Equal("Modified", oRow.SubItems[0].Text);
			// This is two fewer than the 13 the same source gives with the defaults, because
			// indexers are no longer parsed and the Grow( line is excluded.
			Assert.Equal("11", oRow.SubItems[3].Text);
			Assert.Contains("\t\t/** ****", File.ReadAllText(strPath));
		}

		// The existing list is shown one entry per line, each entry followed by a CRLF.
		Assert.Equal("Old\\(\r\n", strExcludesShown);
		Assert.True(bModified);
		Assert.False(oConfig.IsAreaTypeActivated(CCSBaseInfo.EElementType.eIndexer));
		Assert.Equal(new[] { "Grow\\(", "object sender" }, oConfig.Excludes.ToArray());
		// every one of the 12 element types but the indexer (2^10)
		Assert.Equal(4095 - 1024, oConfig.GetRegistryValue(CCSCDConfig.mc_strRegParseAreaType));
		// The stored number is the same value as the eJava cast that picked the combo entry.
		Assert.Equal(2, oConfig.GetRegistryValue(CCSCDConfig.mc_strRegFormatStyle));
		Assert.Equal(new[] { "Grow\\(", "object sender" }, (string[])oConfig.GetRegistryValue(CCSCDConfig.mc_strRegExcludeStrings));

		// All values are deleted before the saved ones are written back, so values the test added
		// do not remain.
		oKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(CCSCDConfig.mc_strRegistryRoot);
		foreach (string strName in oKey.GetValueNames())
		{
			oKey.DeleteValue(strName);
		}
		foreach (System.Collections.Generic.KeyValuePair<string, object> oValue in oSaved)
		{
			oKey.SetValue(oValue.Key, oValue.Value);
		}
		oKey.Close();
		// Resets the shared instance for the next test.
		TestData.DefaultConfig();
	}

	[Fact]
	public void HelpFileStandsBesideTheProgram()
	{
		// The CodeBase URI points to where the assembly was loaded from, and LocalPath turns it
		// into a folder path.
		string strHelp = Path.Combine(Path.GetDirectoryName(new Uri(typeof(FormMain).Assembly.CodeBase).LocalPath), "Help.chm");

		Assert.True(File.Exists(strHelp));
		string strContent = Encoding.ASCII.GetString(File.ReadAllBytes(strHelp));
		// Compiled HTML Help files begin with the ITSF signature.
		Assert.StartsWith("ITSF", strContent);
		Assert.Contains("/Help.html", strContent);
	}
}
