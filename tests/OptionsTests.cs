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
	private static T Control<T>(FormToolsOptions p_frmOptions, string p_strField)
	{
		return (T)typeof(FormToolsOptions).GetField(p_strField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p_frmOptions);
	}

	[Fact]
	public void OkSavesTheChangedOptionsToTheRegistry()
	{
		CCSCDConfig oConfig = TestData.DefaultConfig();
		// the user's own settings are put back at the end
		Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(CCSCDConfig.mc_strRegistryRoot);
		System.Collections.Generic.Dictionary<string, object> oSaved = new System.Collections.Generic.Dictionary<string, object>();
		foreach (string strName in oKey.GetValueNames())
		{
			oSaved[strName] = oKey.GetValue(strName);
		}
		using (FormToolsOptions frmOptions = new FormToolsOptions())
		{
			Assert.False(frmOptions.OptionsModified);
			Control<CheckBox>(frmOptions, "checkBoxParseIndexer").Checked = false;
			Control<ComboBox>(frmOptions, "comboBoxFormatStyle").SelectedIndex = (int)CCSCDConfig.EFormatStyle.eJava;
			Control<TextBox>(frmOptions, "textBoxExcludeParse").Text = "Grow\\(\r\n\r\nobject sender\r\n";
			Assert.True(frmOptions.OptionsModified);

			typeof(FormToolsOptions).GetMethod("buttonOk_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmOptions, new object[] { null, EventArgs.Empty });
		}

		Assert.False(oConfig.IsAreaTypeActivated(CCSBaseInfo.EElementType.eIndexer));
		Assert.Equal(new[] { "Grow\\(", "object sender" }, oConfig.Excludes.ToArray());
		// every one of the 12 element types but the indexer (2^10)
		Assert.Equal(4095 - 1024, oConfig.GetRegistryValue(CCSCDConfig.mc_strRegParseAreaType));
		Assert.Equal(2, oConfig.GetRegistryValue(CCSCDConfig.mc_strRegFormatStyle));
		Assert.Equal(new[] { "Grow\\(", "object sender" }, (string[])oConfig.GetRegistryValue(CCSCDConfig.mc_strRegExcludeStrings));

		foreach (string strName in oKey.GetValueNames())
		{
			oKey.DeleteValue(strName);
		}
		foreach (System.Collections.Generic.KeyValuePair<string, object> oValue in oSaved)
		{
			oKey.SetValue(oValue.Key, oValue.Value);
		}
		oKey.Close();
	}

	[Fact]
	public void HelpFileStandsBesideTheProgram()
	{
		string strHelp = Path.Combine(Path.GetDirectoryName(new Uri(typeof(FormMain).Assembly.CodeBase).LocalPath), "Help.chm");

		Assert.True(File.Exists(strHelp));
		string strContent = Encoding.ASCII.GetString(File.ReadAllBytes(strHelp));
		Assert.StartsWith("ITSF", strContent);
		Assert.Contains("/Help.html", strContent);
	}
}
