/*
 * Holds the program's shared constants and the one instance of the user settings. GetInstance
 * builds that instance on first use through the private constructor, which fills in defaults and
 * then lets any values found under the current user's registry key override them. SaveRegistry
 * writes the settings back to the same key. GetRegistryValue and SetRegistryValue read and write
 * single values there outside that cycle. The set of element types to parse lives in a Hashtable
 * used as a set, and the registry stores it as a sum of powers of two.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using CSCDElement;

namespace CSCDUserSettings
{
	/// <summary>
	/// Summary for CCSCDConfig.
	/// </summary>
	internal class CCSCDConfig 
	{
		#region constants
		/// <summary>
		/// Extension used to recognise project files, as opposed to the source-file extension
		/// below.
		/// </summary>
		public const string mc_strProjectFileExt  = ".csproj";

		internal const string mc_strSourceCodeFileExt  = ".cs";
		/// <summary>
		/// Marker text put in front of generated to-do entries; mc_strToDoEntry is the same text
		/// with a trailing space.
		/// </summary>
		internal const string mc_strTodoTag            = "C#CD:";
		/// <summary>
		/// Year is required, and each later part is matched only when the one before it is present:
		/// month after a dash, day after a dash, then one space and hour:min, then an optional
		/// :sec. A value with only year and month matches with the day, hour, min and sec groups
		/// left empty.
		/// </summary>
		internal const string mc_strW3CDateFormatRegExpr = @"(?<year>\d\d\d\d)(-(?<month>\d\d)(-(?<day>\d\d)([ ]{1}(?<hour>\d\d):(?<min>\d\d)(:(?<sec>\d\d))?)?)?)?";
		/// <summary>
		/// Same layout as the regex above with all parts present, on a 24-hour clock.
		/// </summary>
		internal const string mc_strDateFormat           = "yyyy-MM-dd HH:mm:ss";

		/// <summary>
		/// Line ends are built from these two characters in the order CR then LF, and the same four
		/// whitespace characters are the set trimmed from element text.
		/// </summary>
		internal const char   mc_chCarriageReturn  = '\r';
		internal const char   mc_chLineFeed        = '\n';
		internal const char   mc_chTabulator       = '\t';
		internal const char   mc_chWhiteSpace      = ' ';

		internal const string mc_strAngleBracketOpen             = "<";
		internal const string mc_strAngleBracketClose            = ">";
		/// <summary>
		/// Start of a closing tag, used together with the tag name to close an element.
		/// </summary>
		internal const string mc_strTagEndOpen                   = "</";
		/// <summary>
		/// Closing of a start tag directly followed by the opening of its end tag, as in an empty
		/// element written as a pair of tags.
		/// </summary>
		internal const string mc_strTagBeginCloseEndOpen         = "></";
		/// <summary>
		/// The two parts of the message shown when a comment's XML can't be parsed, the second part
		/// leading into the faulty comment.
		/// </summary>
		internal const string mc_strXMLErrorMessagePart1         = "XML comment has bad syntax!";
		internal const string mc_strXMLErrorMessagePart2         = "Please correct the wrong comment:";
		internal const string mc_strTagRootBegin                 = "<ROOT>";         // JavaDoc + Summary/Author
		internal const string mc_strTagRootEnd                   = "</ROOT>";
		/// <summary>
		/// A param tag is assembled as this text, the parameter name, then
		/// mc_strTagParamBeginClose, so the name ends up inside the quoted attribute.
		/// </summary>
		internal const string mc_strTagParamBeginOpen            = "<param name=\"";
		internal const string mc_strTagParamBeginClose           = "\">";
		internal const string mc_strTagParamEnd                  = "</param>";
		internal const string mc_strTagReturnValueBegin          = "<returns>";      // JavaDoc + CSharpDoc
		internal const string mc_strTagReturnValueEnd            = "</returns>";
		internal const string mc_strRoundBracketOpen             = "(";
		internal const string mc_strRoundBracketClose            = ")";
		internal const string mc_strSquareBracketOpen            = "[";
		internal const string mc_strSquareBracketClose           = "]";
		internal const string mc_strTagSummaryBegin              = "<summary>";
		internal const string mc_strTagSummaryEnd                = "</summary>";
		internal const string mc_strTagAuthorBegin               = "<author>";
		internal const string mc_strTagAuthorEnd                 = "</author>";
		internal const string mc_strTagXMLErrorStart             = "<xmlerror>";
		internal const string mc_strTagXMLErrorEnd               = "</xmlerror>";
		internal const string mc_strCVSTag                       = "Id:";
		
		internal const string mc_strJavaDocHeader          = "/** "; // JavaDoc
		internal const string mc_strJavaDocFooter          = "*/";   // JavaDoc
		internal const string mc_strJavaDocRowBegin        = "* ";   // JavaDoc
		internal const int    mc_iJavaDocHeaderLength      = 100;    // JavaDoc

		internal const string mc_strCSDocRowBegin          = "/// "; // CSharpDoc

		/// <summary>
		/// Pieces from which a recovery file name is put together: prefix, separator and postfix.
		/// </summary>
		internal const string mc_strRecoveryfilePrefix  = "~";
		internal const string mc_strRecoveryfileSeparateor  = ".";
		internal const string mc_strRecoveryfilePostfix  = ".tmp";

		/// <summary>
		/// Tokens looked for in source text; the words end without a space, unlike the modifier
		/// keywords below.
		/// </summary>
		internal const string mc_strEqualOp				  = "=";
		internal const string mc_strNewOp				  = "new";
		internal const string mc_strCurlyBracketOpen	  = "{";
		internal const string mc_strCurlyBracketClose	  = "}";
		internal const string mc_strSemicolon			  = ";";
		internal const string mc_strThis				  = "this";
		internal const string mc_strBase				  = "base";


		/// <summary>
		/// Modifier and type keywords, each with a trailing space so a match needs the word to be
		/// followed by a space.
		/// </summary>
		public  const string mc_strPublic             = "public ";
		internal const string mc_strPrivate            = "private ";
		internal const string mc_strProtected          = "protected ";
		internal const string mc_strInternal           = "internal ";
		internal const string mc_strInterface          = "interface ";
		internal const string mc_strEnum               = "enum ";
		internal const string mc_strStruct             = "struct ";
		internal const string mc_strClass              = "class ";
		internal const string mc_strDelegate           = "delegate ";
		internal const string mc_strAbstract           = "abstract ";
		internal const string mc_strSealed             = "sealed ";
		internal const string mc_strExtern             = "extern ";
		internal const string mc_strOverride           = "override ";
		internal const string mc_strVirtual            = "virtual ";
		internal const string mc_strStatic             = "static ";
		internal const string mc_strNew                = "new ";
		internal const string mc_strEvent              = "event ";
		internal const string mc_strConst              = "const ";
		internal const string mc_strReadonly           = "readonly ";
		internal const string mc_strOperator           = "operator ";
		internal const string mc_strVolatile           = "volatile ";
		internal const string mc_strPartial            = "partial ";
		internal const string mc_strGlobal             = "global ";

		internal const string mc_strSingleLineDocComment    = "///";
		internal const string mc_strMultiLineDocCommentOpen = "/**";
		internal const string mc_strMultiLineCommentOpen    = "/*";
		internal const string mc_strMultiLineCommentClose   = "*/";
		internal const string mc_strMultiLineCommentAsteric = "*";
		internal const string mc_strSingleLineComment       = @"//";

		internal const string mc_strToDoEntry = @"C#CD: ";

		/// <summary>
		/// Every registry read and write in this class goes under this subkey of the current user's
		/// hive.
		/// </summary>
		internal const string mc_strRegistryRoot         = @"Software\Oblatec\C#CommDog\";
		internal const string mc_strRegAutoParse         = "AutoParse";
		internal const string mc_strRegTodoAuthor        = "TodoAuthor";
		internal const string mc_strRegCVSSupport        = "CVSSupport";
		/// <summary>
		/// Holds the enabled element types as one integer bit sum.
		/// </summary>
		internal const string mc_strRegParseAreaType     = "ParseAreatype";
		/// <summary>
		/// Holds the exclude strings as a string array.
		/// </summary>
		internal const string mc_strRegExcludeStrings    = "ExcludeStrings";
		internal const string mc_strRegTodo              = "Todo";
		internal const string mc_strRegAutoClean         = "AutoClean";
		internal const string mc_strRegAutoGenerate      = "AutoGenerate";
		internal const string mc_strRegAutoShowHelp      = "AutoShowHelp";
		internal const string mc_strRegParseFileHeader   = "ParseFileheader";
		internal const string mc_strRegTodoDate          = "TodoDate";
		internal const string mc_strRegParseDate         = "ParseDate";
		internal const string mc_strRegFromDate          = "ParseFromDate";
		internal const string mc_strRegToDate            = "ParseToDate";
		internal const string mc_strTagXMLSyntaxErrorBegin = "<xmlsyntaxerror>";
		internal const string mc_strTagXMLSyntaxErrorEnd   = "</xmlsyntaxerror>";

		internal const string mc_strRegFormatStyle       = "Formatstyle";
		#endregion

		#region enums
		/// <summary>
		/// Comment style; it is stored in the registry as its integer value and cast back from it
		/// when loaded.
		/// </summary>
		internal enum EFormatStyle
		{
			eNone = 0,
			eCS = 1,
			eJava = 2,
		}
		#endregion 

		#region members
		/// <summary>
		/// The single shared instance, created lazily by GetInstance.
		/// </summary>
		private static CCSCDConfig m_oConfig = null;

		/// <summary>
		/// Set of element types that are parsed; each key is also its own value, so only membership
		/// matters.
		/// </summary>
		private Hashtable  m_htParseAreaType  = new Hashtable();
		/// <summary>
		/// List of exclude strings; the defaults are replaced in full when the registry holds a
		/// saved list.
		/// </summary>
		private ArrayList  m_astrExcludes     = new ArrayList();
		private bool       m_bToDoTag         = false;    
		private bool       m_bParseDate       = false;    
		private bool       m_bToDoDate        = false;    
		/// <summary>
		/// No initializer; SetDefaultConfigurations sets both dates to the current time before any
		/// registry value can replace them.
		/// </summary>
		private DateTime   m_dtFromDate;
		private DateTime   m_dtToDate;
		private bool       m_bAutoShowHelp    = false;
		private bool       m_bToDoAuthor      = false;
		private bool       m_bCVSSupport      = false;
		private bool       m_bAutoDeleteRecoveryFiles = false;
		private bool       m_bAutoParse       = false;
		private bool       m_bAutoGenerate    = false;
		/// <summary>
		/// In milliseconds; it is neither saved nor loaded, so it starts at this value on every
		/// run.
		/// </summary>
		private int        m_iAutoParseDelay  = 5000;
		private EFormatStyle   m_eFormatStyle = EFormatStyle.eCS;

        #endregion

		#region constructor/destructor
		/// <summary>
		/// Private so that GetInstance is the only way to obtain the settings.
		/// </summary>
		private CCSCDConfig()
		{
			init();
		}		
		#endregion 

		#region properties
		/// <summary>
		/// The setter swaps in the given list itself, so later changes to that list show up here.
		/// </summary>
		public ArrayList Excludes
		{
			get  {  return m_astrExcludes;  }
			set  {  m_astrExcludes = value;  }
		}
		public bool ToDoTag
		{
			get  {  return m_bToDoTag;    }
			// Switching the to-do tag off also clears the author and date options; switching it
			// back on leaves them off until they are set again.
			set  
			{  
				if(value==false)
				{
					m_bToDoAuthor = false;
					m_bToDoDate   = false;
				}
				m_bToDoTag = value;
			}
		}
		public bool ParseDate
		{
			get  {  return m_bParseDate;  }
			set  {  m_bParseDate = value;  }
		}
		public bool  ToDoDate
		{
			get  {  return m_bToDoDate;   }
			set  {  m_bToDoDate = value;   }
		}
		public DateTime FromDate
		{
			get  {  return m_dtFromDate;  }
			set  {  m_dtFromDate = value;  }
		}
		public DateTime ToDate
		{
			get  {  return m_dtToDate;    }
			set  {  m_dtToDate  = value;  }
		}
		public bool AutoShowHelp
		{
			get  {  return m_bAutoShowHelp;   }
			set  {  m_bAutoShowHelp  = value; }
		}
		public bool ToDoAuthor
		{
			get  {  return m_bToDoAuthor;  }
			set  {  m_bToDoAuthor  = value;  }
		}
		public bool CVSSupport
		{
			get  {  return m_bCVSSupport; }
			set  {  m_bCVSSupport = value;  }
		}
		public bool AutoDeleteRecoveryFiles
		{
			get  {  return m_bAutoDeleteRecoveryFiles; }
			set  {  m_bAutoDeleteRecoveryFiles = value;  }
		}
		public bool AutoParse
		{
			get  {  return m_bAutoParse; }
			set  {  m_bAutoParse = value;  }
		}
		public bool AutoGenerate
		{
			get  {  return m_bAutoGenerate; }
			set  {  m_bAutoGenerate = value;  }
		}
		public int AutoParseDelay
		{
			get  {  return m_iAutoParseDelay; }
			set  {  m_iAutoParseDelay = value;  }
		}
		public EFormatStyle FormatStyle
		{
			get  {  return m_eFormatStyle; }
			set  {  m_eFormatStyle = value;  }
		}
		#endregion
		#region public methods
		/// <summary>Implementation for singleton</summary>
		public static CCSCDConfig GetInstance()
		{
			// The first call builds the instance and loads the registry; later calls return that
			// same object.
			if(m_oConfig == null)
			{
				m_oConfig = new CCSCDConfig();
			}
			return m_oConfig;
		}
		
		public bool IsAreaTypeActivated(CCSBaseInfo.EElementType p_eElementType)
		{
			// An element type counts as activated only while it is a key in the set.
			return m_htParseAreaType.Contains(p_eElementType);
		}

		/// <summary>Activate/Deactivate a part of a source that should be recognized as
		/// source code block (i.e. delegate, method, class)  </summary>
		public void EnableAreaType(CCSBaseInfo.EElementType p_eElementType, bool p_bActivate)
		{
			// Adding checks for the key first and removing checks for it first, so enabling twice
			// or disabling a type that is absent does nothing.
			if(p_bActivate == true)
			{				
				if(m_htParseAreaType.ContainsKey(p_eElementType) == false)
				{
					m_htParseAreaType.Add(p_eElementType, p_eElementType);
				}
			}
			else
			{
				if(m_htParseAreaType.ContainsKey(p_eElementType))
				{
					m_htParseAreaType.Remove(p_eElementType);
				}
			}
		}

		public void SaveRegistry()
		{
			// Opened writable; the key is created when it does not exist yet.
			Microsoft.Win32.RegistryKey RootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(mc_strRegistryRoot,true);
			if(RootKey == null)
			{
				RootKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(mc_strRegistryRoot); 
			}
			if(RootKey != null)
			{
				// save parsing area types
				int iSum = 0;
				// Each enabled type adds 2 to the power of its enum value, so types with values 0
				// and 3 give 1 + 8 = 9; since a type is in the set at most once, each bit is added
				// at most once.
				foreach(CCSBaseInfo.EElementType i in m_htParseAreaType.Values)
				{
					iSum += (int)Math.Pow(2, (int)i);
				}
				RootKey.SetValue(mc_strRegParseAreaType, iSum);
				// save excludes strings
				String [] strExclude = new string[m_astrExcludes.Count];
				int iCounter = 0;
				foreach(string str in m_astrExcludes)
				{
					strExclude[iCounter++] = str;
				}
				RootKey.SetValue(mc_strRegExcludeStrings, strExclude);
				
				// Booleans and dates are written in their string form and read back by
				// LoadRegistry through Convert.ToBoolean and Convert.ToDateTime.
				RootKey.SetValue(mc_strRegParseDate, m_bParseDate);
				RootKey.SetValue(mc_strRegTodo,       m_bToDoTag);
				RootKey.SetValue(mc_strRegTodoAuthor, m_bToDoAuthor);
				RootKey.SetValue(mc_strRegTodoDate,   m_bToDoDate);
				RootKey.SetValue(mc_strRegCVSSupport, m_bCVSSupport);
				RootKey.SetValue(mc_strRegAutoShowHelp, m_bAutoShowHelp);
				RootKey.SetValue(mc_strRegAutoParse, m_bAutoParse);
				RootKey.SetValue(mc_strRegAutoClean, m_bAutoDeleteRecoveryFiles);
				RootKey.SetValue(mc_strRegFromDate, m_dtFromDate);
				RootKey.SetValue(mc_strRegToDate, m_dtToDate);
				RootKey.SetValue(mc_strRegFormatStyle, (int) m_eFormatStyle);
				// IsSoSoUser returns true, so the auto-generate value is written on every save.
				if(IsSoSoUser()==true)
				{
					RootKey.SetValue(mc_strRegAutoGenerate, m_bAutoGenerate);
				}
				RootKey.Close();
			}
		}

		public bool IsSoSoUser()
		{
			return true;
		}

		internal object GetRegistryValue(string p_strKey)
		{
			try
			{
				// Opened read-only; returns null when the key or the value is missing or when
				// reading throws.
				Microsoft.Win32.RegistryKey RootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(mc_strRegistryRoot,false);
				if(RootKey != null)
				{
					object oValue = RootKey.GetValue(p_strKey);
					RootKey.Close();
					return oValue;
				}
			}
			catch
			{
			}
			return null;
		}

		internal void  SetRegistryValue(string p_strKey, object p_oValue)
		{
			try
			{
				// Creates the root key when it is missing; any exception while writing is caught
				// and the value is simply not stored.
				Microsoft.Win32.RegistryKey RootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(mc_strRegistryRoot,true);
				if(RootKey == null)
				{
					RootKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(mc_strRegistryRoot); 
				}
				if(RootKey != null)
				{
					RootKey.SetValue(p_strKey, p_oValue);
					RootKey.Close();
				}
			}
			catch(Exception)
			{
			}
		}

		#endregion
		#region private methods
		private void LoadRegistry()
		{
			try
			{
				// A value that is absent leaves the default from SetDefaultConfigurations in
				// place.
				Microsoft.Win32.RegistryKey RootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(mc_strRegistryRoot,false);
				if(RootKey != null)
				{
					object oValue = RootKey.GetValue(mc_strRegParseAreaType);
					if(oValue != null)
					{
						// The saved bit sum replaces the defaults completely, so a stored 0 leaves
						// no type enabled.
						m_htParseAreaType.Clear();
						// the parse types are stored in a bit sum = 2^type
						for(int i=0; i<32; i++)
						{
							if((((int)Math.Pow(2, i))&((int)oValue)) != 0)
							{
								CCSBaseInfo.EElementType eType = (CCSBaseInfo.EElementType)i;
								m_htParseAreaType.Add(eType, eType);
							}
						}
					}

					oValue = RootKey.GetValue(mc_strRegExcludeStrings);
					if(oValue != null)
					{
						m_astrExcludes.Clear();
						// The stored value comes back as an array and its items are added in
						// order.
						m_astrExcludes.AddRange((Array)oValue);
					}
					oValue = RootKey.GetValue(mc_strRegParseDate);
					if(oValue != null)
					{
						m_bParseDate = Convert.ToBoolean(oValue);
					}
					oValue = RootKey.GetValue(mc_strRegTodo);
					if(oValue != null)
					{
						m_bToDoTag = Convert.ToBoolean(oValue);
					}
					oValue = RootKey.GetValue(mc_strRegTodoAuthor);
					if(oValue != null)
					{
						m_bToDoAuthor = Convert.ToBoolean(oValue);
					}
					oValue = RootKey.GetValue(mc_strRegTodoDate);
					if(oValue != null)
					{
						m_bToDoDate = Convert.ToBoolean(oValue);
					}
					oValue = RootKey.GetValue(mc_strRegCVSSupport);
					if(oValue != null)
					{
						m_bCVSSupport =  Convert.ToBoolean(oValue);
					}
					oValue = RootKey.GetValue(mc_strRegAutoClean);
					if(oValue != null)
					{
						m_bAutoDeleteRecoveryFiles =  Convert.ToBoolean(oValue);
					}
					oValue = RootKey.GetValue(mc_strRegAutoParse);
					if(oValue != null)
					{
						m_bAutoParse =  Convert.ToBoolean(oValue);
					}
					oValue = RootKey.GetValue(mc_strRegAutoGenerate);
					if(oValue != null)
					{
						m_bAutoGenerate =  Convert.ToBoolean(oValue);
					}
					oValue = RootKey.GetValue(mc_strRegAutoShowHelp);
					if(oValue != null)
					{
						m_bAutoShowHelp =  Convert.ToBoolean(oValue);
					}
					oValue = RootKey.GetValue(mc_strRegFromDate);
					if(oValue != null)
					{
						m_dtFromDate =  Convert.ToDateTime(oValue);
					}
					oValue = RootKey.GetValue(mc_strRegToDate);
					if(oValue != null)
					{
						m_dtToDate =  Convert.ToDateTime(oValue);
					}
					oValue = RootKey.GetValue(mc_strRegFormatStyle);
					if(oValue != null)
					{
						// Unboxed straight to int, so a value of another registry type throws
						// here.
						m_eFormatStyle =  (CCSCDConfig.EFormatStyle)((int)oValue);
					}
					RootKey.Close();
				}
			}
			catch
			{
				// Any exception ends loading at that point: values read before it stay, the rest
				// keep their defaults.
				MessageBox.Show(null, "Error in installation.\nRegistry fault!", "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void init()
		{
			// Defaults must come first so that registry values found afterwards override them.
			SetDefaultConfigurations();
			LoadRegistry();
		}

		private void SetDefaultConfigurations()
		{
			// Every type is enabled by default, including plain text blocks and the code file
			// header.
			m_htParseAreaType.Add(CCSBaseInfo.EElementType.eClass, 
				CCSBaseInfo.EElementType.eClass);
			m_htParseAreaType.Add(CCSBaseInfo.EElementType.eCodeFileHeader, 
				CCSBaseInfo.EElementType.eCodeFileHeader);
			m_htParseAreaType.Add(CCSBaseInfo.EElementType.eConstructor, 
				CCSBaseInfo.EElementType.eConstructor);
			m_htParseAreaType.Add(CCSBaseInfo.EElementType.eMember, 
				CCSBaseInfo.EElementType.eMember);
			m_htParseAreaType.Add(CCSBaseInfo.EElementType.eMethod, 
				CCSBaseInfo.EElementType.eMethod);
			m_htParseAreaType.Add(CCSBaseInfo.EElementType.eDelegate, 
				CCSBaseInfo.EElementType.eDelegate);
			m_htParseAreaType.Add(CCSBaseInfo.EElementType.eEnum, 
				CCSBaseInfo.EElementType.eEnum);
			m_htParseAreaType.Add(CCSBaseInfo.EElementType.eIndexer, 
				CCSBaseInfo.EElementType.eIndexer);
			m_htParseAreaType.Add(CCSBaseInfo.EElementType.eInterface, 
				CCSBaseInfo.EElementType.eInterface);
			m_htParseAreaType.Add(CCSBaseInfo.EElementType.eProperty, 
				CCSBaseInfo.EElementType.eProperty);
			m_htParseAreaType.Add(CCSBaseInfo.EElementType.eStruct, 
				CCSBaseInfo.EElementType.eStruct);
			m_htParseAreaType.Add(CCSBaseInfo.EElementType.eText, 
				CCSBaseInfo.EElementType.eText);

			// Default exclude strings; the third holds '*' wildcards that are kept as literal text
			// here.
			m_astrExcludes.Add("Object sender");
			m_astrExcludes.Add("object sender");
			m_astrExcludes.Add("System.Windows.Forms*=*;");
			m_astrExcludes.Add("System.ComponentModel.IContainer components;");

			m_bParseDate        = false;
			// Both ends of the date range default to the moment the settings are created.
			m_dtFromDate        = DateTime.Now;
			m_dtToDate          = DateTime.Now;
			m_bToDoTag          = true;
			m_bToDoAuthor       = true;
			m_bToDoDate         = true;
			m_bCVSSupport     = false;
			m_bAutoShowHelp     = false;
			m_bAutoParse        = true;
			m_bAutoDeleteRecoveryFiles = false;
			m_bAutoGenerate        = false;
			m_eFormatStyle      = EFormatStyle.eCS;
		}
		#endregion
	}
}
