/*
 * Tests parsing and generation through CCSCodeFile on sample sources from TestData: element
 * counts, the file state, the comments written, the backup files and the effect of configuration
 * options. The configuration is shared between tests, so each test first calls
 * TestData.DefaultConfig(), and tests that change an option call it again at the end so later
 * tests start from the defaults. Each source is written to disk through TestData.WriteFile and a
 * CCSCodeFile is built on that path with a null second argument.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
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
		// Resets the shared configuration so options set by another test do not change the counts.
		TestData.DefaultConfig();
		CCSCodeFile oFile = new CCSCodeFile(TestData.WriteFile("a.cs", TestData.Undocumented), null);

		// header, interface, interface method, enum, struct, field, delegate, class, field,
		// constructor, method, property, indexer
		Assert.Equal(13, oFile.ParsedData);
		// With nothing documented, every parsed element is both relevant and missing, which makes
		// the state eIncomplete.
		Assert.Equal(13, oFile.GetChanges[(int)CCSCodeFile.EChange.eRelevantChange]);
		Assert.Equal(13, oFile.GetChanges[(int)CCSCodeFile.EChange.eMissingChange]);
		Assert.Equal(CCSCodeFile.EState.eIncomplete, oFile.State);
		Assert.Contains("public int Grow(int p_iBy, string p_strWhy)", oFile.GetInvalidParts());
		// The listing of missing parts contains no doubled carriage return, so its line ends are
		// not converted twice.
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

		// Generates the comments and writes the file back to the same path.
		oFile.FileCreate();

		string strNew = File.ReadAllText(strPath);
		Assert.Contains("\t\t/// <summary>C#CD: ", strNew);
		Assert.Contains("/// <param name=\"p_iBy\">C#CD: ", strNew);
		Assert.Contains("/// <param name=\"p_strWhy\">C#CD: ", strNew);
		Assert.Contains("/// <param name=\"p_oSource\">C#CD: ", strNew);
		Assert.Contains("/// <returns>C#CD: ", strNew);
		// every line of the original stands, in its order, once the comment lines are taken out
		string strWithoutComments = Regex.Replace(strNew, @"[ \t]*///[^\n]*\n", "");
		Assert.Equal(TestData.Undocumented, strWithoutComments);
		// a constructor and a void method get no returns
		Assert.DoesNotMatch(@"<returns>[^\n]*\n\t\tpublic CShape", strNew);
		// The text before generation is kept beside the file as "~a.cs.1.tmp".
		Assert.Equal(TestData.Undocumented, File.ReadAllText(Path.Combine(Path.GetDirectoryName(strPath), "~a.cs.1.tmp")));

		CCSCodeFile oParsedAgain = new CCSCodeFile(strPath, null);
		Assert.NotNull(oParsedAgain.GetChanges);
		// A fresh parse of the generated file reports eModified, no longer eIncomplete.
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
		// A file with nothing missing comes back from GetNewFileContent byte for byte.
		Assert.Equal(TestData.Documented, oFile.GetNewFileContent());
	}

	[Fact]
	public void ParamWithoutTextGetsAToDoEntryAndNotTheTextOfAnother()
	{
		TestData.DefaultConfig();
		// Adds a second parameter whose param tag holds only a space.
		string strText = TestData.Documented
			.Replace("<param name=\"p_iBy\">How much</param>", "<param name=\"p_iBy\">How much</param>\r\n\t\t/// <param name=\"p_iTo\"> </param>")
			.Replace("Grow(int p_iBy)", "Grow(int p_iBy, int p_iTo)");
		CCSCodeFile oFile = new CCSCodeFile(TestData.WriteFile("a.cs", strText), null);

		// Only the blank param counts as missing; p_iBy's text stays as written and is not copied
		// into p_iTo.
		Assert.Equal(1, oFile.GetChanges[(int)CCSCodeFile.EChange.eMissingChange]);
		Assert.Contains("/// <param name=\"p_iBy\">How much</param>\r\n\t\t/// <param name=\"p_iTo\">C#CD: ", oFile.GetNewFileContent());
	}

	[Fact]
	public void JavaStyleWritesStarComments()
	{
		// Switches the comment style; the reset at the end keeps other tests on the default style.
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
		// Dropping the closing summary tag makes the comment ill-formed XML.
		string strPath = TestData.WriteFile("a.cs", TestData.Documented.Replace("<summary>Grows the shape</summary>", "<summary>Grows the shape"));
		CCSCodeFile oFile = new CCSCodeFile(strPath, null);
		// On first parse the broken comment counts as missing, not as an XML error.
		Assert.Equal(1, oFile.GetChanges[(int)CCSCodeFile.EChange.eMissingChange]);
		Assert.Equal(CCSCodeFile.EState.eIncomplete, oFile.State);

		oFile.FileCreate();

		// After generation the comment carries an xmlsyntaxerror tag, and the next parse counts it
		// as an XML error.
		Assert.Contains("/// <xmlsyntaxerror>", File.ReadAllText(strPath));
		oFile = new CCSCodeFile(strPath, null);
		Assert.Equal(1, oFile.GetChanges[(int)CCSCodeFile.EChange.eXMLErrorChange]);
		Assert.Equal(CCSCodeFile.EState.eXMLError, oFile.State);
	}

	[Fact]
	public void SelfClosingTagInTextIsNoErrorButABrokenInnerTagIs()
	{
		TestData.DefaultConfig();
		// in a class (CCSClassInfo) and in a method (CCSMethodInfo) comment
		string strText = TestData.Documented
			.Replace("<summary>A shape</summary>", "<summary>A <see cref=\"CShape\"/> shape</summary>\r\n\t/// <remarks>Black & white</remarks>")
			.Replace("<summary>Grows the shape</summary>", "<summary>Grows the <see cref=\"CShape\"/> shape</summary>\r\n\t\t/// <remarks>Black & white</remarks>");
		CCSCodeFile oFile = new CCSCodeFile(TestData.WriteFile("a.cs", strText), null);

		string strNew = oFile.GetNewFileContent();
		Assert.DoesNotContain("xmlsyntaxerror", strNew);
		Assert.Contains("/// <summary>Grows the <see cref=\"CShape\"", strNew);
		// the ampersand is written back as it was read
		Assert.Equal(2, Regex.Matches(strNew, "<remarks>Black & white</remarks>").Count);

		// An unclosed b tag in each remarks gives one xmlsyntaxerror per comment, two in all.
		oFile = new CCSCodeFile(TestData.WriteFile("a.cs", strText.Replace("<remarks>Black & white", "<remarks>Black <b>white")), null);
		Assert.Equal(2, Regex.Matches(oFile.GetNewFileContent(), "<xmlsyntaxerror>").Count);
	}

	[Fact]
	public void ConstructorIsTheClassNameBeforeItsParameters()
	{
		TestData.DefaultConfig();
		string strText = "namespace Sample\r\n{\r\n" +
			"\tpublic class CSubclass\r\n\t{\r\n\t\tpublic CSubclass(int p_iSize)\r\n\t\t{\r\n\t\t}\r\n\r\n" +
			"\t\tpublic int Grow(int p_iBy)\r\n\t\t{\r\n\t\t\treturn p_iBy;\r\n\t\t}\r\n\t}\r\n\r\n" +
			"\tpublic class CList<T> where T : class\r\n\t{\r\n\t\tpublic CList()\r\n\t\t{\r\n\t\t}\r\n\r\n" +
			"\t\tpublic CList<T> Copy(CList<T> p_oList)\r\n\t\t{\r\n\t\t\treturn p_oList;\r\n\t\t}\r\n\t}\r\n}\r\n";
		// Constructors are told from methods by the class name, even when the class is generic, as
		// in CList<T>.
		CCSCodeFile oFile = new CCSCodeFile(TestData.WriteFile("a.cs", strText), null);

		// the two methods get a returns tag, the two constructors none
		string strNew = oFile.GetNewFileContent();
		Assert.Equal(2, Regex.Matches(strNew, "<returns>").Count);
		Assert.Matches(@"<returns>[^\n]*\n\t\tpublic int Grow", strNew);
		Assert.Matches(@"<returns>[^\n]*\n\t\tpublic CList<T> Copy", strNew);
	}

	[Fact]
	public void GenerateKeepsTheEncodingOfTheFile()
	{
		TestData.DefaultConfig();
		string strPath = TestData.WriteFile("a.cs", "");
		// The file is saved as UTF-16 little-endian with a byte order mark, and the method name
		// has non-ASCII letters.
		File.WriteAllText(strPath, TestData.Undocumented.Replace("Grow(", "Gr\u00f6\u00dfe("), System.Text.Encoding.Unicode);
		CCSCodeFile oFile = new CCSCodeFile(strPath, null);
		Assert.NotNull(oFile.GetChanges);

		oFile.FileCreate();

		byte[] abyNew = File.ReadAllBytes(strPath);
		// The bytes FF FE at the start show the written file kept the same encoding and mark.
		Assert.Equal(new byte[] { 0xFF, 0xFE }, new[] { abyNew[0], abyNew[1] });
		Assert.Contains("public int Gr\u00f6\u00dfe(", System.Text.Encoding.Unicode.GetString(abyNew));
	}

	[Fact]
	public void ExcludedLineAndSwitchedOffTypeAreNotParsed()
	{
		CCSCDConfig oConfig = TestData.DefaultConfig();
		// Exclude patterns are regular expressions, so the parenthesis is escaped.
		oConfig.Excludes.Add("Grow\\(");
		oConfig.EnableAreaType(CCSBaseInfo.EElementType.eIndexer, false);
		CCSCodeFile oFile = new CCSCodeFile(TestData.WriteFile("a.cs", TestData.Undocumented), null);

		// Thirteen elements minus the excluded method and the indexer leaves 11.
		Assert.Equal(11, oFile.ParsedData);
		Assert.DoesNotContain("Grow(", oFile.GetInvalidParts());
		// The blank line directly before each declaration shows neither element received a
		// comment.
		Assert.Contains("\r\n\r\n\t\tpublic int Grow(", oFile.GetNewFileContent());
		Assert.Contains("\r\n\r\n\t\tpublic int this[", oFile.GetNewFileContent());
		TestData.DefaultConfig();
	}

	[Fact]
	public void DateRangeKeepsOnlyToDoEntriesWithin()
	{
		CCSCDConfig oConfig = TestData.DefaultConfig();
		// The file header is switched off so only the three classes are candidates.
		oConfig.EnableAreaType(CCSBaseInfo.EElementType.eCodeFileHeader, false);
		oConfig.ParseDate = true;
		oConfig.FromDate = new DateTime(2020, 1, 1);
		oConfig.ToDate = new DateTime(2020, 12, 31);
		string strText = "namespace Sample\r\n{\r\n" +
			"\t/// <summary>C#CD: Jane 2020-06-15</summary>\r\n\tpublic class CInside\r\n\t{\r\n\t}\r\n\r\n" +
			"\t/// <summary>C#CD: Jane 2020-12-31</summary>\r\n\tpublic class CLastDay\r\n\t{\r\n\t}\r\n\r\n" +
			"\t/// <summary>C#CD: Jane 2021-01-02</summary>\r\n\tpublic class COutside\r\n\t{\r\n\t}\r\n}\r\n";
		CCSCodeFile oFile = new CCSCodeFile(TestData.WriteFile("a.cs", strText), null);

		// Only two of the three placeholder entries fall inside the range, and the one on the
		// range's last day is among them, so the upper bound counts.
		Assert.Equal(2, oFile.ParsedData);
		Assert.DoesNotContain("COutside", oFile.GetInvalidParts());
		TestData.DefaultConfig();
	}

	[Fact]
	public void CvsHeaderGivesTheChangerAsAuthor()
	{
		// With this option on, author and changer come from the user field of the $Id keyword
		// line.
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
		// Two generations leave two backups of the file.
		Assert.Equal(2, Directory.GetFiles(Path.GetDirectoryName(strPath), "~a.cs.*.tmp").Length);

		string strError = "";
		// Gives the latest backup a write time a minute ahead before restoring it.
		File.SetLastWriteTime(oFile.GetLatestRecoveryfilepath(), DateTime.Now.AddMinutes(1));
		Assert.True(oFile.FileRecover(oFile.GetLatestRecoveryfilepath(), ref strError));
		// The latest backup holds the text that the second generation started from.
		Assert.Equal(TestData.Documented, File.ReadAllText(strPath));

		oFile.FileDeleteAllRecoveries();
		Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(strPath), "~a.cs.*.tmp"));
		// Once all backups are deleted there is no latest backup and null is returned.
		Assert.Null(oFile.GetLatestRecoveryfilepath());
	}
}
