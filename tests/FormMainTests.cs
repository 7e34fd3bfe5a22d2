/*
 * Drives FormMain in the test process: its private commands are called by name through reflection
 * and its private controls are read the same way. Each test resets the shared configuration,
 * builds the form inside a using block so it is disposed, and checks the window title, list rows,
 * menu states and files on disk. A display is needed because the form creates real windows.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CSCDGUI;
using Xunit;

/// <summary>
/// The jobs of the main window, through FormMain's own commands (needs a display: xvfb-run)
/// </summary>
public class FormMainTests
{
	internal static object Call(FormMain p_frmMain, string p_strMethod, params object[] p_aoArgs)
	{
		// Finds non-public instance methods only; a name that matches nothing gives null and so a
		// NullReferenceException, and exceptions thrown by the command arrive wrapped in a
		// TargetInvocationException.
		return typeof(FormMain).GetMethod(p_strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p_frmMain, p_aoArgs);
	}

	internal static T Field<T>(FormMain p_frmMain, string p_strField)
	{
		// The cast throws if the field holds another type; a wrong name fails like a wrong method
		// name in Call.
		return (T)typeof(FormMain).GetField(p_strField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p_frmMain);
	}

	private static ListView List(FormMain p_frmMain)
	{
		// Reading Handle below creates the list's window if it does not exist yet.
		ListView oList = Field<ListView>(p_frmMain, "listViewProjectData");
		// Mono lists the selected items of a list whose window is made only
		Assert.NotEqual(IntPtr.Zero, oList.Handle);
		return oList;
	}

	[Fact]
	public void StartBuildsTheMainWindow()
	{
		TestData.DefaultConfig();
		using (FormMain frmMain = new FormMain())
		{
			// Without an open file the title is just the program name and the trial mark.
			Assert.Equal("CSCD - TRIAL VERSION", frmMain.Text);
			Assert.Equal(new[] { "&File", "&Edit", "&Tools", "&Help" }, new[] { frmMain.Menu.MenuItems[0].Text, frmMain.Menu.MenuItems[1].Text, frmMain.Menu.MenuItems[2].Text, frmMain.Menu.MenuItems[3].Text });
			Assert.Equal(13, Field<ImageList>(frmMain, "imageListMain").Images.Count);
			Assert.NotNull(frmMain.Icon);
			Assert.Equal("Ready", Field<StatusBar>(frmMain, "statusBarCCSAnalyzer").Text);
			Assert.Equal(7, List(frmMain).Columns.Count);
			Assert.False(Field<MenuItem>(frmMain, "menuItemEditParse").Enabled);
			// each shortcut reaches one command only (Ctrl+O is File > Open)
			Shortcut[] aeShortcuts = frmMain.Menu.MenuItems.Cast<MenuItem>().SelectMany(m => m.MenuItems.Cast<MenuItem>())
				.Select(m => m.Shortcut).Where(e => e != Shortcut.None).ToArray();
			// Equal counts mean no shortcut repeats among the items directly below the four top
			// menus.
			Assert.Equal(aeShortcuts.Length, aeShortcuts.Distinct().Count());
		}
	}

	[Fact]
	public void OpenedCodeFileIsListedParsedAndGenerated()
	{
		TestData.DefaultConfig();
		string strPath = TestData.WriteFile("a.cs", TestData.Undocumented);
		using (FormMain frmMain = new FormMain())
		{
			Call(frmMain, "FileOpenCodeFile", strPath);
			Assert.Equal("CSCD - TRIAL VERSION - a.cs", frmMain.Text);
			ListViewItem oRow = Assert.Single(List(frmMain).Items.Cast<ListViewItem>());
			// The row has eleven sub-items though the list has seven columns; both counts of 13
			// match the parse of the undocumented sample.
			Assert.Equal(new[] { "Incomplete", "a.cs", "", "13", "13", "", strPath, "13", "0", "0", "0" },
				oRow.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
			// Image 3 of the list's images marks this row.
			Assert.Equal(3, oRow.ImageIndex);

			// Select All, then Parse: the row gets a new parse of the file
			object oFirstParse = oRow.Tag;
			Call(frmMain, "CmdEditSelectall");
			Assert.True(oRow.Selected);
			Call(frmMain, "CmdEditParse");
			// Parse puts a new object in the row's Tag instead of updating the old one.
			Assert.NotSame(oFirstParse, oRow.Tag);

			// Generate: comments written into the text now on disk, the backup kept, the row parsed again
			File.WriteAllText(strPath, TestData.Undocumented.Replace("Grow(", "Shrink("));
			// The write time is pushed ahead so the change on disk is seen; the method name
			// changes so the result can only come from the new text.
			File.SetLastWriteTime(strPath, DateTime.Now.AddMinutes(1));
			Call(frmMain, "CmdEditGenerateDocComments");
			Assert.Contains("/// <returns>C#CD: ", File.ReadAllText(strPath));
			Assert.Contains("public int Shrink(", File.ReadAllText(strPath));
			Assert.Equal("Modified", oRow.SubItems[0].Text);
			// After generation sub-item 7 drops from 13 to 0 and sub-item 9 rises to 13.
			Assert.Equal("0", oRow.SubItems[7].Text);
			Assert.Equal("13", oRow.SubItems[9].Text);
			Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(strPath), "~a.cs.1.tmp")));
			Assert.Equal("Ready", Field<StatusBar>(frmMain, "statusBarCCSAnalyzer").Text);
		}
	}

	[Fact]
	public void OpenedProjectIsListedAndClosed()
	{
		CSCDUserSettings.CCSCDConfig oConfig = TestData.DefaultConfig();
		oConfig.AutoDeleteRecoveryFiles = true;
		// A project without the MSBuild namespace and with two compile items.
		string strPath = TestData.WriteFile("Sample.csproj", "<Project><ItemGroup><Compile Include=\"a.cs\" /><Compile Include=\"b.cs\" /></ItemGroup></Project>");
		File.WriteAllText(Path.Combine(Path.GetDirectoryName(strPath), "a.cs"), TestData.Undocumented);
		File.WriteAllText(Path.Combine(Path.GetDirectoryName(strPath), "b.cs"), TestData.Documented);
		using (FormMain frmMain = new FormMain())
		{
			Call(frmMain, "FileOpenProject", strPath);
			// Called directly so the menu states reflect the opened project before they are
			// checked.
			Call(frmMain, "EnableSensitivity");
			Assert.Equal("CSCD - TRIAL VERSION - Sample", frmMain.Text);
			Assert.Equal(new[] { "a.cs", "b.cs" }, List(frmMain).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray());
			Assert.Equal("OK", List(frmMain).Items[1].SubItems[0].Text);
			Assert.Equal("Jane", List(frmMain).Items[1].SubItems[5].Text);
			Assert.True(Field<MenuItem>(frmMain, "menuItemToolsOpenprojectfile").Enabled);

			Call(frmMain, "CmdEditSelectall");
			Call(frmMain, "CmdEditGenerateDocComments");
			Assert.Equal("Modified", List(frmMain).Items[0].SubItems[0].Text);

			// Close: the list is cleared and, as the option says, the backups are removed
			Call(frmMain, "CmdFileClose");
			Assert.Empty(List(frmMain).Items);
			// With AutoDeleteRecoveryFiles on, Close removes every backup, so no file starting
			// with "~" remains.
			Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(strPath), "~*"));
			Assert.False(Field<MenuItem>(frmMain, "menuItemToolsOpenprojectfile").Enabled);
			// Only the first 20 characters are compared.
			Assert.Equal("CSCD - TRIAL VERSION", frmMain.Text.Substring(0, 20));
		}
		TestData.DefaultConfig();
	}

	[Fact]
	public void AutoParseReparsesAFileChangedOnDisk()
	{
		TestData.DefaultConfig();
		string strPath = TestData.WriteFile("a.cs", TestData.Undocumented);
		using (FormMain frmMain = new FormMain())
		{
			Call(frmMain, "FileOpenCodeFile", strPath);
			File.WriteAllText(strPath, TestData.Documented);
			// The later write time lets the automatic pass see the file as changed.
			File.SetLastWriteTime(strPath, DateTime.Now.AddMinutes(1));

			Call(frmMain, "CmdAutoParseOrGenerate");

			Assert.Equal("OK", List(frmMain).Items[0].SubItems[0].Text);
			// Sub-item 3 now holds 4, the element count of the documented sample.
			Assert.Equal("4", List(frmMain).Items[0].SubItems[3].Text);
		}
	}

	[Fact]
	public void ColumnClickSortsNumbersAndSecondClickReverses()
	{
		TestData.DefaultConfig();
		using (FormMain frmMain = new FormMain())
		{
			ListViewItem oTen = new ListViewItem(new[] { "OK", "b.cs", "", "10", "0" });
			ListViewItem oNine = new ListViewItem(new[] { "OK", "a.cs", "", "9", "0" });

			// the mark shows the order the list is sorted in: ">" decreasing, "<" increasing
			frmMain.ColumnToSort = 3;
			Assert.Equal("Parsed    >", List(frmMain).Columns[3].Text);
			Assert.Equal(-1, frmMain.Compare(oTen, oNine));
			// Selecting the same column again turns the order to increasing.
			frmMain.ColumnToSort = 3;
			Assert.Equal("Parsed    <", List(frmMain).Columns[3].Text);
			// as numbers 10 comes after 9, though as text "10" comes before "9"
			Assert.Equal(1, frmMain.Compare(oTen, oNine));

			// another column takes the mark; its text compares as text
			frmMain.ColumnToSort = 1;
			Assert.Equal("Parsed", List(frmMain).Columns[3].Text);
			// Compare gives opposite signs when the rows are swapped, and not 0, since "a.cs" and
			// "b.cs" differ.
			Assert.Equal(-frmMain.Compare(oNine, oTen), frmMain.Compare(oTen, oNine));
			Assert.NotEqual(0, frmMain.Compare(oTen, oNine));
		}
	}
}
