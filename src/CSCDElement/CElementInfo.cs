using System;
using CSCDUserSettings;

namespace CSCDElement
{
	#region CCSTypeInfo
	/// <summary>
	/// Summary for CCSTypeInfo.
	/// </summary>
    internal class CCSTypeInfo : CCSBaseInfo
	{
		///<summary>Constructor</summary>
		public CCSTypeInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, 
			string p_strElement, CCSBaseInfo.EElementType p_eElementType) : 
			base(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, p_eElementType)
		{
		}

		/// <summary>Generates a valid output</summary>
		public override string GenerateCorrectOutput()
		{
			// Output is assembled as CRLF-terminated text. When the element starts with an opening
			// brace, that brace is moved in front of the generated comment, so the comment ends up
			// just inside the block.
			string strOutput = "";
			string strSource = null;

			// Surrounding CR, LF, space and tab are removed so the brace test below sees the first
			// real character. An element that is only whitespace becomes empty and takes the else
			// branch.
			strSource = m_strElement.Trim(new char[] {CCSCDConfig.mc_chCarriageReturn, 
													   CCSCDConfig.mc_chLineFeed, 
													   CCSCDConfig.mc_chWhiteSpace, 
													   CCSCDConfig.mc_chTabulator});
			if(strSource.StartsWith(CCSCDConfig.mc_strCurlyBracketOpen)==true)
			{
				// TrimStart removes every leading brace along with the whitespace, not just the
				// first one. For example, "{ {x" becomes "x" and only one brace is written back.
				strSource = strSource.TrimStart(new char[] {CCSCDConfig.mc_chCarriageReturn, 
															CCSCDConfig.mc_chLineFeed, 
															CCSCDConfig.mc_chWhiteSpace, 
															CCSCDConfig.mc_chTabulator,
															CCSCDConfig.mc_strCurlyBracketOpen[0] });
				// put the curly bracket open to the start of the element
				strOutput = strOutput + CCSCDConfig.mc_strCurlyBracketOpen + CCSCDConfig.mc_chCarriageReturn + 
					CCSCDConfig.mc_chLineFeed + GenerateValidCommentWithSummary() + m_strBetween +
					m_strIndention + strSource + CCSCDConfig.mc_chCarriageReturn + 
					CCSCDConfig.mc_chLineFeed;
			}
			else
			{
				// No brace was taken from the element here, so one is only added when the flag is
				// set.
				if(m_bAddCurlyBracket==true)
				{
					strOutput = strOutput + CCSCDConfig.mc_strCurlyBracketOpen + 
						CCSCDConfig.mc_chCarriageReturn + CCSCDConfig.mc_chLineFeed;
				}
				strOutput = strOutput + GenerateValidCommentWithSummary() + m_strBetween + m_strIndention + 
					strSource + CCSCDConfig.mc_chCarriageReturn + CCSCDConfig.mc_chLineFeed;
			}

			return strOutput;
		}
	}
	#endregion

	#region CCSClassInfo
	/// <summary>
	/// Summary for CCSClassInfo.
	/// </summary>
	internal class CCSClassInfo : CCSTypeInfo
	{
		#region constructor/destructor
		public CCSClassInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, 
			string p_strElement, CCSBaseInfo.EElementType p_eElementType) : 
			base(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, p_eElementType)
		{
		}		
		#endregion 
	}
	#endregion CCSClassInfo

	#region CCSInterfaceInfo
	/// <summary>
	/// Resembles an interface
	/// </summary>
	internal class CCSInterfaceInfo : CCSMemberInfo
	{
		#region constructor/destructor
		public CCSInterfaceInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, 
			string p_strElement, CCSBaseInfo.EElementType p_eElementType) : 
			base(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, p_eElementType)
		{
		}
		#endregion 
	}
	#endregion CCSInterfaceInfo

	#region CCSEnumInfo
	/// <summary>
	/// Resembles an enum
	/// </summary>
	internal class CCSEnumInfo : CCSMemberInfo
	{
		#region constructor/destructor
		public CCSEnumInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, 
			string p_strElement, CCSBaseInfo.EElementType p_eElementType) : 
			base(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, p_eElementType)
		{
		}
		#endregion 
	}
	#endregion CCSEnumInfo

	#region CCSStructInfo
	/// <summary>
	/// Resembles a struct
	/// </summary>
	internal class CCSStructInfo : CCSMemberInfo
	{
		#region constructor/destructor
		public CCSStructInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, 
			string p_strElement, CCSBaseInfo.EElementType p_eElementType) : 
			base(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, p_eElementType)
		{
		}
		#endregion 
	}
	#endregion CCSStructInfo

	#region CCSConstructorInfo
	/// <summary>
	/// Resembles a constructor; its parameters are read like a method's
	/// </summary>
	internal class CCSConstructorInfo : CCSMethodInfo
	{
		#region constructor/destructor
		public CCSConstructorInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, 
			string p_strElement, CCSBaseInfo.EElementType p_eElementType) : 
			base(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, p_eElementType)
		{
		}
		#endregion 
	}
	#endregion CCSConstructorInfo

	#region CCSDelegateInfo
	/// <summary>
	/// Resembles a delegate; its parameters are read like a method's
	/// </summary>
	internal class CCSDelegateInfo : CCSMethodInfo
	{
		#region constructor/destructor
		public CCSDelegateInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, 
			string p_strElement, CCSBaseInfo.EElementType p_eElementType) : 
			base(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, p_eElementType)
		{
		}
		#endregion 
	}
	#endregion CCSDelegateInfo

	#region CCSPropertyInfo
	/// <summary>
	/// Resembles a property
	/// </summary>
	internal class CCSPropertyInfo : CCSMemberInfo
	{
		#region constructor/destructor
		public CCSPropertyInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, 
			string p_strElement, CCSBaseInfo.EElementType p_eElementType) : 
			base(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, p_eElementType)
		{
		}
		#endregion 
	}
	#endregion CCSPropertyInfo

	#region CCSIndexerInfo
	/// <summary>
	/// Resembles an indexer
	/// </summary>
	internal class CCSIndexerInfo : CCSMemberInfo
	{
		#region constructor/destructor
		public CCSIndexerInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, 
			string p_strElement, CCSBaseInfo.EElementType p_eElementType) : 
			base(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, p_eElementType)
		{
		}
		#endregion 
	}
	#endregion CCSIndexerInfo

	#region CCSTextInfo
	/// <summary>
	/// Every block that is not a documented element: code, blank lines, plain comments and
	/// elements that are switched off or outside the date range.
	/// </summary>
	internal class CCSTextInfo : CCSBaseInfo
	{
		#region constructor/destructor
		public CCSTextInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, 
			string p_strElement, CCSBaseInfo.EElementType p_eElementType) : 
			base(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, p_eElementType)
		{
		}
		#endregion 

		/// <summary>Gives back the parse area unchanged, so the text is written back as read</summary>
		public override string GenerateCorrectOutput()
		{
			return m_strOriginalInput;
		}
	}
	#endregion CCSTextInfo

	#region CCSMethodParamInfo
	/// <summary>
	/// One parameter of a method, constructor or delegate
	/// </summary>
	internal class CCSMethodParamInfo
	{
		private string m_strName = null;
		private string m_strPrefixes = null;
		private string m_strDescription = null;
		private string m_strInnerXml = null;

		/// <summary>The parameter's name</summary>
		public string Name
		{
			get  {  return m_strName;  }
			set  {  m_strName = value;  }
		}
		/// <summary>Everything in front of the name: type and ref, out or params</summary>
		public string Prefixes
		{
			get  {  return m_strPrefixes;  }
			set  {  m_strPrefixes = value;  }
		}
		/// <summary>The inner text of the parameter's param tag</summary>
		public string Description
		{
			get  {  return m_strDescription;  }
			set  {  m_strDescription = value;  }
		}
		/// <summary>The inner XML of the parameter's param tag</summary>
		public string InnerXml
		{
			get  {  return m_strInnerXml;  }
			set  {  m_strInnerXml = value;  }
		}
	}
	#endregion CCSMethodParamInfo
}
