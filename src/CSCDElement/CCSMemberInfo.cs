using System;
using System.Windows.Forms;


namespace CSCDElement
{
	/// <summary>
	/// Resembles a property, class, delegate, enum, event, throws
	/// </summary>
    internal class CCSMemberInfo : CCSBaseInfo
	{
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="p_strParseArea">The parse area</param>
        /// <param name="p_strDocComment">The documentation comment</param>
        /// <param name="p_strBetween">The inner spaces</param>
        /// <param name="p_strElement">The member</param>
        /// <param name="p_eElementType">The area type</param>
        public CCSMemberInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, string p_strElement, EElementType p_eElementType) : base (p_strParseArea, p_strDocComment, p_strBetween, p_strElement, p_eElementType)
		{
		}
		
		
		/// <summary>
		/// Returns a member with documentation comment
		/// </summary>
		/// <returns>System.String</returns>
		public override string GenerateCorrectOutput()
		{
			string	strParseAreaMember;
            string  strElement;


            strParseAreaMember = "";
            strElement = this.m_strElement.Trim(new char[] {'\r', '\n', ' ', '\t'});

			// Element text that starts with "{" had its opening brace captured with it. The brace
			// is written first so the generated comment sits inside the block, above the member.
			if(strElement.StartsWith("{") == true)
			{
				strElement = strElement.TrimStart(new char[] {'\r', '\n', ' ', '\t', '{'});
                strParseAreaMember = strParseAreaMember + "{\r\n" + GenerateValidCommentWithSummary() + this.m_strBetween + this.m_strIndention + strElement + "\r\n";
			}
			else
			{
				// No brace was captured, but one must be re-emitted because the parse area
				// consumed it.
				if(this.m_bAddCurlyBracket == true)
				{
					strParseAreaMember = strParseAreaMember + "{\r\n";
				}
				strParseAreaMember = strParseAreaMember + GenerateValidCommentWithSummary() + this.m_strBetween + this.m_strIndention + strElement + "\r\n";
			}
			return strParseAreaMember;
		}
  	}
}
