using System;
using System.IO;
using CSCDCodeFile;
using CSCDElement;
using CSCDUserSettings;
using Xunit;

/// <summary>
/// Parsing and generating through CCSCodeFile, as FormMain uses it
/// </summary>
public class CodeFileTests
{
	[Fact]
	public void ParseCountsEveryElementTypeAndListsTheMissing()
	{
		TestData.DefaultConfig();
		CCSCodeFile oFile = new CCSCodeFile(TestData.WriteFile("a.cs", TestData.Undocumented), null);

		// header, interface, interface method, enum, struct, field, delegate, class, field,
		// constructor, method, property, indexer
		Assert.Equal(13, oFile.ParsedData);
		Assert.Equal(13, oFile.GetChanges[(int)CCSCodeFile.EChange.eRelevantChange]);
		Assert.Equal(13, oFile.GetChanges[(int)CCSCodeFile.EChange.eMissingChange]);
		Assert.Equal(CCSCodeFile.EState.eIncomplete, oFile.State);
		Assert.Contains("public int Grow(int p_iBy, string p_strWhy)", oFile.GetInvalidParts());
		Assert.DoesNotContain("\r\r\n", oFile.GetInvalidParts());
	}

	[Fact]
	public void GenerateWritesTheMissingCommentsAndKeepsTheOriginal()
	{
		TestData.DefaultConfig();
		string strPath = TestData.WriteFile("a.cs", TestData.Undocumented);
		CCSCodeFile oFile = new CCSCodeFile(strPath, null);
		Assert.NotNull(oFile.GetChanges);
		Assert.Equal(CCSCodeFile.EState.eIncomplete, oFile.State);

		oFile.FileCreate();

		string strNew = File.ReadAllText(strPath);
		Assert.Contains("\t\t/// <summary>C#CD: ", strNew);
		Assert.Contains("/// <param name=\"p_iBy\">C#CD: ", strNew);
		Assert.Contains("/// <param name=\"p_strWhy\">C#CD: ", strNew);
		Assert.Contains("/// <param name=\"p_oSource\">C#CD: ", strNew);
		Assert.Contains("/// <returns>C#CD: ", strNew);
		// every line of the original stands, in its order, once the comment lines are taken out
		string strWithoutComments = System.Text.RegularExpressions.Regex.Replace(strNew, @"[ \t]*///[^\n]*\n", "");
		Assert.Equal(TestData.Undocumented, strWithoutComments);
		// a constructor and a void method get no returns
		Assert.DoesNotMatch(@"<returns>[^\n]*\n\t\tpublic CShape", strNew);
		Assert.Equal(TestData.Undocumented, File.ReadAllText(Path.Combine(Path.GetDirectoryName(strPath), "~a.cs.1.tmp")));

		CCSCodeFile oParsedAgain = new CCSCodeFile(strPath, null);
		Assert.NotNull(oParsedAgain.GetChanges);
		Assert.Equal(CCSCodeFile.EState.eModified, oParsedAgain.State);
	}

	[Fact]
	public void DocumentedFileIsOkAndWrittenBackUnchanged()
	{
		TestData.DefaultConfig();
		CCSCodeFile oFile = new CCSCodeFile(TestData.WriteFile("a.cs", TestData.Documented), null);

		Assert.Equal(4, oFile.ParsedData);
		Assert.Equal(0, oFile.GetChanges[(int)CCSCodeFile.EChange.eRelevantChange]);
		Assert.Equal(CCSCodeFile.EState.eOK, oFile.State);
		Assert.Equal("Jane", oFile.Author);
		Assert.Equal(TestData.Documented, oFile.GetNewFileContent());
	}

	[Fact]
	public void ParamWithoutTextGetsAToDoEntryAndNotTheTextOfAnother()
	{
		TestData.DefaultConfig();
		string strText = TestData.Documented
			.Replace("<param name=\"p_iBy\">How much</param>", "<param name=\"p_iBy\">How much</param>\r\n\t\t/// <param name=\"p_iTo\"> </param>")
			.Replace("Grow(int p_iBy)", "Grow(int p_iBy, int p_iTo)");
		CCSCodeFile oFile = new CCSCodeFile(TestData.WriteFile("a.cs", strText), null);

		Assert.Equal(1, oFile.GetChanges[(int)CCSCodeFile.EChange.eMissingChange]);
		Assert.Contains("/// <param name=\"p_iBy\">How much</param>\r\n\t\t/// <param name=\"p_iTo\">C#CD: ", oFile.GetNewFileContent());
	}

	[Fact]
	public void JavaStyleWritesStarComments()
	{
		TestData.DefaultConfig().FormatStyle = CCSCDConfig.EFormatStyle.eJava;
		string strPath = TestData.WriteFile("a.cs", TestData.Undocumented);
		CCSCodeFile oFile = new CCSCodeFile(strPath, null);
		Assert.NotNull(oFile.GetChanges);

		oFile.FileCreate();

		string strNew = File.ReadAllText(strPath);
		Assert.Contains("\t\t/** ****", strNew);
		Assert.Contains("\t\t* <param name=\"p_iBy\">", strNew);
		Assert.Contains("\t\t******", strNew);
		Assert.DoesNotContain("///", strNew);
		TestData.DefaultConfig();
	}

	[Fact]
	public void CommentWithBrokenXmlIsMarkedAndThenAnXmlError()
	{
		TestData.DefaultConfig();
		string strPath = TestData.WriteFile("a.cs", TestData.Documented.Replace("<summary>Grows the shape</summary>", "<summary>Grows the shape"));
		CCSCodeFile oFile = new CCSCodeFile(strPath, null);
		Assert.Equal(1, oFile.GetChanges[(int)CCSCodeFile.EChange.eMissingChange]);
		Assert.Equal(CCSCodeFile.EState.eIncomplete, oFile.State);

		oFile.FileCreate();

		Assert.Contains("/// <xmlsyntaxerror>", File.ReadAllText(strPath));
		oFile = new CCSCodeFile(strPath, null);
		Assert.Equal(1, oFile.GetChanges[(int)CCSCodeFile.EChange.eXMLErrorChange]);
		Assert.Equal(CCSCodeFile.EState.eXMLError, oFile.State);
	}

	[Fact]
	public void ExcludedLineAndSwitchedOffTypeAreNotParsed()
	{
		CCSCDConfig oConfig = TestData.DefaultConfig();
		oConfig.Excludes.Add("Grow\\(");
		oConfig.EnableAreaType(CCSBaseInfo.EElementType.eIndexer, false);
		CCSCodeFile oFile = new CCSCodeFile(TestData.WriteFile("a.cs", TestData.Undocumented), null);

		Assert.Equal(11, oFile.ParsedData);
		Assert.DoesNotContain("Grow(", oFile.GetInvalidParts());
		Assert.Contains("\r\n\r\n\t\tpublic int Grow(", oFile.GetNewFileContent());
		Assert.Contains("\r\n\r\n\t\tpublic int this[", oFile.GetNewFileContent());
		TestData.DefaultConfig();
	}

	[Fact]
	public void DateRangeKeepsOnlyToDoEntriesWithin()
	{
		CCSCDConfig oConfig = TestData.DefaultConfig();
		oConfig.EnableAreaType(CCSBaseInfo.EElementType.eCodeFileHeader, false);
		oConfig.ParseDate = true;
		oConfig.FromDate = new DateTime(2020, 1, 1);
		oConfig.ToDate = new DateTime(2020, 12, 31);
		string strText = "namespace Sample\r\n{\r\n" +
			"\t/// <summary>C#CD: Jane 2020-06-15</summary>\r\n\tpublic class CInside\r\n\t{\r\n\t}\r\n\r\n" +
			"\t/// <summary>C#CD: Jane 2020-12-31</summary>\r\n\tpublic class CLastDay\r\n\t{\r\n\t}\r\n\r\n" +
			"\t/// <summary>C#CD: Jane 2021-01-02</summary>\r\n\tpublic class COutside\r\n\t{\r\n\t}\r\n}\r\n";
		CCSCodeFile oFile = new CCSCodeFile(TestData.WriteFile("a.cs", strText), null);

		Assert.Equal(2, oFile.ParsedData);
		Assert.DoesNotContain("COutside", oFile.GetInvalidParts());
		TestData.DefaultConfig();
	}

	[Fact]
	public void CvsHeaderGivesTheChangerAsAuthor()
	{
		TestData.DefaultConfig().CVSSupport = true;
		string strText = "/// <summary>Sample file</summary>\r\n/// $Id: a.cs,v 1.2 2004/05/06 12:00:00 jdoe Exp $\r\nusing System;\r\n";
		CCSCodeFile oFile = new CCSCodeFile(TestData.WriteFile("a.cs", strText), null);

		Assert.Equal("jdoe", oFile.Author);
		Assert.Equal("jdoe", oFile.Changer);
		TestData.DefaultConfig();
	}

	[Fact]
	public void RecoverBringsBackTheBackupAndAllBackupsCanBeDeleted()
	{
		TestData.DefaultConfig();
		string strPath = TestData.WriteFile("a.cs", TestData.Undocumented);
		CCSCodeFile oFile = new CCSCodeFile(strPath, null);
		oFile.FileCreate();
		File.WriteAllText(strPath, TestData.Documented);
		oFile = new CCSCodeFile(strPath, null);
		oFile.FileCreate();
		Assert.Equal(2, Directory.GetFiles(Path.GetDirectoryName(strPath), "~a.cs.*.tmp").Length);

		string strError = "";
		File.SetLastWriteTime(oFile.GetLatestRecoveryfilepath(), DateTime.Now.AddMinutes(1));
		Assert.True(oFile.FileRecover(oFile.GetLatestRecoveryfilepath(), ref strError));
		Assert.Equal(TestData.Documented, File.ReadAllText(strPath));

		oFile.FileDeleteAllRecoveries();
		Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(strPath), "~a.cs.*.tmp"));
		Assert.Null(oFile.GetLatestRecoveryfilepath());
	}
}
