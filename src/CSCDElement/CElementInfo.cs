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
			strSource = m_strElement.Trim(new char[] {(char)CCSCDConfig.mc_chCarriageReturn, 
													   (char)CCSCDConfig.mc_chLineFeed, 
													   (char)CCSCDConfig.mc_chWhiteSpace, 
													   (char)CCSCDConfig.mc_chTabulator});
			if(strSource.StartsWith(CCSCDConfig.mc_strCurlyBracketOpen)==true)
			{
				// TrimStart removes every leading brace along with the whitespace, not just the
				// first one. For example, "{ {x" becomes "x" and only one brace is written back.
				strSource = strSource.TrimStart(new char[] {(char)CCSCDConfig.mc_chCarriageReturn, 
															(char)CCSCDConfig.mc_chLineFeed, 
															(char)CCSCDConfig.mc_chWhiteSpace, 
															(char)CCSCDConfig.mc_chTabulator,
															(char)CCSCDConfig.mc_strCurlyBracketOpen[0] });
				// put the curly bracket open to the start of the element
				strOutput = strOutput + CCSCDConfig.mc_strCurlyBracketOpen + (char)CCSCDConfig.mc_chCarriageReturn + 
					(char)CCSCDConfig.mc_chLineFeed + GenerateValidCommentWithSummary() + m_strBetween +
					m_strIndention + strSource + (char)CCSCDConfig.mc_chCarriageReturn + 
					(char)CCSCDConfig.mc_chLineFeed;
			}
			else
			{
				// No brace was taken from the element here, so one is only added when the flag is
				// set.
				if(m_bAddCurlyBracket==true)
				{
					strOutput = strOutput + CCSCDConfig.mc_strCurlyBracketOpen + 
						(char)CCSCDConfig.mc_chCarriageReturn + (char)CCSCDConfig.mc_chLineFeed;
				}
				strOutput = strOutput + GenerateValidCommentWithSummary() + m_strBetween + m_strIndention + 
					strSource + (char)CCSCDConfig.mc_chCarriageReturn + (char)CCSCDConfig.mc_chLineFeed;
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
}
