/*
 * Checks that CCSProject reads the compiled files of a project in both the MSBuild and the older
 * Visual Studio 2003 project formats, and that it detects changes and cleans up on close.
 * WriteProject puts the project file and two sources into a fresh folder. Each test resets the
 * shared options before it runs, and the cleanup test resets them again afterwards.
 */
using System;
using System.IO;
using CSCDCodeFile;
using CSCDProject;
using Xunit;

/// <summary>
/// Opening a .csproj through CCSProject, as FormMain does
/// </summary>
public class ProjectTests
{
	/// <summary>
	/// The resource item is not a Compile item, and its file is never written.
	/// </summary>
	private const string mc_strMsBuild =
		"<Project ToolsVersion=\"4.0\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">\r\n" +
		"  <ItemGroup>\r\n" +
		"    <Compile Include=\"A.CS\" />\r\n" +
		"    <Compile Include=\"Forms\\b.cs\">\r\n      <SubType>Form</SubType>\r\n    </Compile>\r\n" +
		"    <EmbeddedResource Include=\"Forms\\b.resx\" />\r\n" +
		"  </ItemGroup>\r\n</Project>\r\n";

	private const string mc_strVs2003 =
		"<VisualStudioProject>\r\n  <CSHARP>\r\n    <Files>\r\n      <Include>\r\n" +
		"        <File RelPath = \"A.CS\" SubType = \"Code\" BuildAction = \"Compile\" />\r\n" +
		"        <File RelPath = \"Forms\\b.cs\" SubType = \"Form\" BuildAction = \"Compile\" />\r\n" +
		"        <File RelPath = \"Forms\\b.resx\" DependentUpon = \"b.cs\" BuildAction = \"EmbeddedResource\" />\r\n" +
		"      </Include>\r\n    </Files>\r\n  </CSHARP>\r\n</VisualStudioProject>\r\n";

	/// <summary>
	/// Writes the project file and the two sources it compiles into the same new folder. A.CS is
	/// undocumented and Forms\b.cs is documented.
	/// </summary>
	private static string WriteProject(string p_strProject)
	{
		string strPath = TestData.WriteFile("Sample.csproj", p_strProject);
		string strDir = Path.GetDirectoryName(strPath);
		File.WriteAllText(Path.Combine(strDir, "A.CS"), TestData.Undocumented);
		Directory.CreateDirectory(Path.Combine(strDir, "Forms"));
		File.WriteAllText(Path.Combine(strDir, "Forms", "b.cs"), TestData.Documented);
		return strPath;
	}

	/// <summary>
	/// The first file's expected type differs because the MSBuild sample gives A.CS no SubType,
	/// while the 2003 sample marks it Code.
	/// </summary>
	[Theory]
	[InlineData(mc_strMsBuild, "")]
	[InlineData(mc_strVs2003, "Code")]
	public void ProjectListsItsCompiledFilesInOrder(string p_strProject, string p_strFirstType)
	{
		TestData.DefaultConfig();
		CCSProject oProject = new CCSProject(WriteProject(p_strProject));

		Assert.Equal("Sample", oProject.Name);
		// Only the two Compile items count, so the resource entry is not listed.
		Assert.Equal(2, oProject.ParsedCodeFiles.Count);
		CCSCodeFile oFirst = (CCSCodeFile)oProject.ParsedCodeFiles[0];
		CCSCodeFile oSecond = (CCSCodeFile)oProject.ParsedCodeFiles[1];
		// an extension in capitals is a C# file too
		Assert.Equal("A.CS", oFirst.Filename);
		Assert.Equal(p_strFirstType, oFirst.FileType);
		Assert.Equal(13, oFirst.ParsedData);
		Assert.Equal("b.cs", oSecond.Filename);
		Assert.Equal("Form", oSecond.FileType);
		Assert.Equal(4, oSecond.ParsedData);
	}

	[Fact]
	public void RewrittenProjectIsModifiedAndCloseRemovesBackups()
	{
		// With this option on, Close also deletes the backup files.
		TestData.DefaultConfig().AutoDeleteRecoveryFiles = true;
		string strPath = WriteProject(mc_strMsBuild);
		CCSProject oProject = new CCSProject(strPath);
		Assert.False(oProject.FileIsModified());
		((CCSCodeFile)oProject.ParsedCodeFiles[0]).FileCreate();
		Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(strPath), "~A.CS.1.tmp")));

		// Moving the project file's write time a minute ahead makes the project report itself
		// modified.
		File.SetLastWriteTime(strPath, DateTime.Now.AddMinutes(1));
		Assert.True(oProject.FileIsModified());

		// Close empties the file list and removes every ~ backup, but the source file itself
		// stays.
		oProject.Close(true);
		Assert.Empty(oProject.ParsedCodeFiles);
		Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(strPath), "~*"));
		Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(strPath), "A.CS")));
		TestData.DefaultConfig();
	}
}
