using System;
using System.IO;
using CSCDElement;
using CSCDUserSettings;
using Xunit;

// The options live in one CCSCDConfig instance, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Sample sources, a fresh folder per test and the default options the tests start from
/// </summary>
internal static class TestData
{
	/// <summary>A class, interface, enum, struct, delegate, constructor, field, method, property and indexer, undocumented</summary>
	public const string Undocumented =
		"using System;\r\n\r\nnamespace Sample\r\n{\r\n" +
		"\tpublic interface IShape\r\n\t{\r\n\t\tint Area();\r\n\t}\r\n\r\n" +
		"\tpublic enum EColor\r\n\t{\r\n\t\teRed,\r\n\t\teBlue\r\n\t}\r\n\r\n" +
		"\tpublic struct SPoint\r\n\t{\r\n\t\tpublic int m_iX;\r\n\t}\r\n\r\n" +
		"\tpublic delegate void ChangedHandler(object p_oSource, int p_iValue);\r\n\r\n" +
		"\tpublic class CShape\r\n\t{\r\n" +
		"\t\tprivate int m_iSize = 0;\r\n\r\n" +
		"\t\tpublic CShape(int p_iSize)\r\n\t\t{\r\n\t\t\tm_iSize = p_iSize;\r\n\t\t}\r\n\r\n" +
		"\t\tpublic int Grow(int p_iBy, string p_strWhy)\r\n\t\t{\r\n\t\t\treturn m_iSize + p_iBy;\r\n\t\t}\r\n\r\n" +
		"\t\tpublic int Size\r\n\t\t{\r\n\t\t\tget { return m_iSize; }\r\n\t\t}\r\n\r\n" +
		"\t\tpublic int this[int p_iIndex]\r\n\t\t{\r\n\t\t\tget { return p_iIndex; }\r\n\t\t}\r\n" +
		"\t}\r\n}\r\n";

	/// <summary>A header, a class, a constructor and a method, all fully documented in C# style</summary>
	public const string Documented =
		"/// <summary>Sample file</summary>\r\n/// <author>Jane</author>\r\nusing System;\r\n\r\nnamespace Sample\r\n{\r\n" +
		"\t/// <summary>A shape</summary>\r\n\tpublic class CShape\r\n\t{\r\n" +
		"\t\t/// <summary>Makes a shape</summary>\r\n\t\t/// <param name=\"p_iSize\">Its size</param>\r\n" +
		"\t\tpublic CShape(int p_iSize)\r\n\t\t{\r\n\t\t}\r\n\r\n" +
		"\t\t/// <summary>Grows the shape</summary>\r\n\t\t/// <param name=\"p_iBy\">How much</param>\r\n\t\t/// <returns>The new size</returns>\r\n" +
		"\t\tpublic int Grow(int p_iBy)\r\n\t\t{\r\n\t\t\treturn p_iBy;\r\n\t\t}\r\n" +
		"\t}\r\n}\r\n";

	/// <summary>Writes a file into a new empty folder and gives back its path</summary>
	public static string WriteFile(string p_strName, string p_strText)
	{
		string strDir = Path.Combine(Path.GetTempPath(), "cscd-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(strDir);
		string strPath = Path.Combine(strDir, p_strName);
		File.WriteAllText(strPath, p_strText);
		return strPath;
	}

	/// <summary>Sets the options the tests start from and gives back the one instance</summary>
	public static CCSCDConfig DefaultConfig()
	{
		CCSCDConfig oConfig = CCSCDConfig.GetInstance();
		foreach (CCSBaseInfo.EElementType eType in Enum.GetValues(typeof(CCSBaseInfo.EElementType)))
		{
			oConfig.EnableAreaType(eType, true);
		}
		oConfig.Excludes.Clear();
		oConfig.ParseDate = false;
		oConfig.ToDoTag = true;
		oConfig.ToDoAuthor = true;
		oConfig.ToDoDate = true;
		oConfig.CVSSupport = false;
		oConfig.AutoParse = false;
		oConfig.AutoGenerate = false;
		oConfig.AutoDeleteRecoveryFiles = false;
		oConfig.FormatStyle = CCSCDConfig.EFormatStyle.eCS;
		return oConfig;
	}
}
