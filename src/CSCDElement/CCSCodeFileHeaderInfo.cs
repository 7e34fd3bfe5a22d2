/*
 * Builds the documentation comment for a code file header from its summary, author, CVS tag and
 * any extra XML nodes. The constructor reads the CVS tag text that is present once base
 * construction has finished and pulls a changer name from it. GenerateCorrectOutput chooses what
 * to emit from two facts: whether a CVS tag and a summary exist, and whether the configuration
 * activates header comments and CVS support. Most cases go through
 * GenerateValidCodeFileHeaderDocComment, which falls back to the changer when no author is given.
 * IsModified adds header-specific checks before deferring to the base check.
 */
using System;

namespace CSCDElement
{
	/// <summary>
	/// Resembles a code file header
	/// </summary>
    internal class CCSCodeFileHeaderInfo : CCSBaseInfo
	{
		/// <summary>
		/// Name taken from the CVS tag text by DetectAndSetChangerName. It stays null when no name
		/// is found, and the author part uses it as a fallback.
		/// </summary>
		string	m_strChanger			= null;

		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="p_strParseArea">The parse area</param>
		/// <param name="p_strDocComment">The documentation comment</param>
		/// <param name="p_strBetween">The inner spaces</param>
		/// <param name="p_strElement">The member</param>
		/// <param name="p_eElementType">The area type</param>
        public CCSCodeFileHeaderInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, string p_strElement, EElementType p_eElementType) : base(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, p_eElementType)
		{
			// The changer can only be detected from CVS text that already exists, so this is
			// skipped for files without a tag.
			if(m_strCVSExisting != null)
			{
				DetectAndSetChangerName();
			}
		}

		internal string Changer
		{
			get
			{
				return m_strChanger;
			}
			set
			{
				m_strChanger = value;
			}
		}

		/// <summary>
		/// Returns the text for the cvs tag
		/// </summary>
		public string CVSExisting
		{
			get
			{
				return m_strCVSExisting;
			}
		}


		/// <summary>
		/// Returns a header with documentation comment
		/// </summary>
		/// <returns>System.String</returns>
		public override string GenerateCorrectOutput()
		{
			string strComment = null;


			// When both a CVS tag and a summary exist, the full comment is always produced,
			// whatever the configuration says.
			if(m_strCVSExisting != null && m_strSummary != null)
			{
				strComment = GenerateValidCodeFileHeaderDocComment();
			}
			else if(m_strCVSExisting == null && m_strSummary != null)
			{
				if(this.m_oConfig.IsAreaTypeActivated(EElementType.eCodeFileHeader) == true && this.m_oConfig.CVSSupport == true)
				{
					// The empty "$Id:$" tag is stored in the field, not just emitted. The
					// generated comment therefore includes it, and later calls see an existing
					// tag.
					m_strCVSExisting = "$Id:$";
					strComment = GenerateValidCodeFileHeaderDocComment();
				}
                else if(this.m_oConfig.IsAreaTypeActivated(EElementType.eCodeFileHeader) == true && this.m_oConfig.CVSSupport == false)
				{
					strComment = GenerateValidCodeFileHeaderDocComment();
				}
				else if(this.m_oConfig.IsAreaTypeActivated(EElementType.eCodeFileHeader) == false && this.m_oConfig.CVSSupport == true)
				{
					m_strCVSExisting = "$Id:$";
					strComment = GenerateValidCodeFileHeaderDocComment();
				}
			}
			else if(m_strCVSExisting != null && m_strSummary == null)
			{
				if(this.m_oConfig.IsAreaTypeActivated(EElementType.eCodeFileHeader) == true && this.m_oConfig.CVSSupport == true)
				{
					strComment = GenerateValidCodeFileHeaderDocComment();
				}
				else if(this.m_oConfig.IsAreaTypeActivated(EElementType.eCodeFileHeader) == true && this.m_oConfig.CVSSupport == false)
				{
					strComment = GenerateValidCodeFileHeaderDocComment();
				}
				else if(this.m_oConfig.IsAreaTypeActivated(EElementType.eCodeFileHeader) == false && this.m_oConfig.CVSSupport == true)
				{
					if(this.m_oConfig.FormatStyle == CSCDUserSettings.CCSCDConfig.EFormatStyle.eJava)
					{
						strComment = "/*" + m_strCVSExisting + "*/";
					}
					else
					{
						strComment = "/// " + m_strCVSExisting;
					}
				}
			}
			else if(m_strCVSExisting == null && m_strSummary == null)
			{
				// With no tag and no summary, the outcome depends only on the configuration.
				// Outside the first branch, strComment stays null when header comments are off and
				// CVS support is off.
				if(this.m_oConfig.IsAreaTypeActivated(EElementType.eCodeFileHeader) == true && this.m_oConfig.CVSSupport == true)
				{
					m_strCVSExisting = "$Id:$";
					strComment = GenerateValidCodeFileHeaderDocComment();
				}
				else if(this.m_oConfig.IsAreaTypeActivated(EElementType.eCodeFileHeader) == true && this.m_oConfig.CVSSupport == false)
				{
					strComment = GenerateValidCodeFileHeaderDocComment();
				}
				else if(this.m_oConfig.IsAreaTypeActivated(EElementType.eCodeFileHeader) == false && this.m_oConfig.CVSSupport == true)
				{
					if(this.m_oConfig.FormatStyle == CSCDUserSettings.CCSCDConfig.EFormatStyle.eJava)
					{
						strComment = "/* $Id:$ */";
					}
					else
					{
						strComment = "/// $Id:$";
					}
				}
			}

			return strComment;
		}


        /// <summary>
        /// Detects the name of the code changer or sets to null
        /// </summary>
		private void DetectAndSetChangerName()
		{
			int		intIndexExp		= -1;
			int		intIndexSpace	= -1;
			string	strTemp			= null;

			if(m_strCVSExisting != null)
			{
				// For "$Id: a.cs,v 1.2 x y editor Exp $", the text before "Exp" is trimmed to end
				// at "editor". The last space is found just before that word, and the changer
				// becomes "editor". If "Exp" or a space is missing, the changer stays null.
				intIndexExp = m_strCVSExisting.IndexOf("Exp", 0, m_strCVSExisting.Length);
				if(intIndexExp > -1)
				{
					strTemp = m_strCVSExisting.Substring(0, intIndexExp);
					strTemp = strTemp.TrimEnd(new char[] {' ', '\t'});
					intIndexSpace = strTemp.LastIndexOf(" ", strTemp.Length);
					if(intIndexSpace > -1)
					{
						// The substring starts at the space itself, so Trim removes the leading
						// blank.
						this.m_strChanger = strTemp.Substring(intIndexSpace, strTemp.Length-intIndexSpace).Trim();
					}
				}
			}
		}


        /// <summary>
        /// Generates a valid documentation comment
        /// </summary>
        /// <returns>System.String</returns>
		private string GenerateValidCodeFileHeaderDocComment()
		{
			string		strValidDocComment		= null;
			string		strAuthorData			= null;
			string		strAuthor				= null;
			string		strXMLSummaryInnerXML	= null;


			if(this.SummaryInnerXml != null)
			{
				// With inner XML but no plain summary text, the markup up to the last ">" before
				// the first "</" is kept and a placeholder goes inside it. For "<para></para>",
				// "</" is found at 6, and the result is "<para>" + placeholder + "</para>".
				if(m_strSummary == null || (m_strSummary != null && m_strSummary.Length == 0))
				{
					int intXmlEndTagIndex	= this.SummaryInnerXml.IndexOf("</");

                    if(intXmlEndTagIndex > -1)
					{
						string strStart = this.SummaryInnerXml.Substring(0, intXmlEndTagIndex);
						string strEnd	= this.SummaryInnerXml.Substring(intXmlEndTagIndex, this.SummaryInnerXml.Length - intXmlEndTagIndex);
						int intClosingSummaryTagIndex = strStart.LastIndexOf(">") + 1;
						
						if(intClosingSummaryTagIndex > -1)
						{
							string strSummaryStartTag = this.SummaryInnerXml.Substring(0, intClosingSummaryTagIndex);
							strXMLSummaryInnerXML = strSummaryStartTag + this.GetDocCommentText(" ") + strEnd;
						}
					}

					// Inner XML with no closing tag falls back to the bare placeholder.
					if(strXMLSummaryInnerXML == null)
					{
						strXMLSummaryInnerXML = this.GetDocCommentText(" ");
					}
				}
				else
				{
					// The existing text is swapped for its GetDocCommentText form inside the inner
					// XML, so surrounding markup is kept.
					strXMLSummaryInnerXML = this.SummaryInnerXml.Replace(m_strSummary, GetDocCommentText(m_strSummary));
				}
			}
			else
			{
				strXMLSummaryInnerXML = this.GetDocCommentText(" ");
			}
            // The trailing line break puts the author tag on its own line.
            strValidDocComment = "<summary>" + strXMLSummaryInnerXML + "</summary>\r\n";
			
			
			// A non-empty Author wins over the changer found in the CVS tag.
			strAuthor = this.Author.Length > 0 ? this.Author : this.Changer;
			if(strAuthor == null)
			{
				if(m_strAuthorDate != null && m_strAuthorDate.Length > 0)
				{
					// strAuthor is null here, so the result is just "C#CD:  " followed by the
					// author date.
					strAuthor = strAuthor + "C#CD: " + " " + m_strAuthorDate;
				}
				else
				{
					strAuthor = this.GetTodoEntry();
				}
			}

			// Existing author inner XML is rebuilt the same way as the summary: its leading markup
			// is kept around the chosen author text.
			if(AuthorInnerXml != null)
			{
				if(m_strAuthor == null || (m_strAuthor != null && m_strAuthor.Length == 0))
				{
					int intXmlEndTagIndex	= AuthorInnerXml.IndexOf("</");

                    if(intXmlEndTagIndex > -1)
					{
						string strStart = AuthorInnerXml.Substring(0, intXmlEndTagIndex);
						string strEnd	= AuthorInnerXml.Substring(intXmlEndTagIndex, AuthorInnerXml.Length - intXmlEndTagIndex);
						int intClosingAuthorTagIndex = strStart.LastIndexOf(">") + 1;
						
						if(intClosingAuthorTagIndex > -1)
						{
							string strAuthorStartTag = AuthorInnerXml.Substring(0, intClosingAuthorTagIndex);
							strAuthorData = strAuthorStartTag + strAuthor + strEnd;
						}
					}
				}

				if(strAuthorData == null)
				{
					strAuthorData = strAuthor;
				}
			}
			else
			{
				strAuthorData = strAuthor;
			}
            
            
            strValidDocComment = strValidDocComment + "<author>" + strAuthorData + "</author>";

            // The CVS tag follows the author tag on its own line.
            if(m_strCVSExisting != null && m_strCVSExisting.Length > 0)
			{
				strValidDocComment = strValidDocComment + "\r\n" + m_strCVSExisting;
			}

			if(this.m_strAdditionalXmlNodes != null && this.m_strAdditionalXmlNodes.Length > 0)
			{
				strValidDocComment = strValidDocComment + "\r\n" + GetDocCommentText(this.m_strAdditionalXmlNodes);
			}

			return GetDocCommentShell(strValidDocComment);
		}


        /// <summary>
        /// Check if code file header is modified by C#CD tool
        /// </summary>
        /// <returns>System.Boolean</returns>
		protected override bool IsModified()
		{
			bool	bIsModified	= false;

			// With CVS support on and no CVS tag, the header is reported as not modified, and the
			// base check is not reached.
			if(m_oConfig.CVSSupport == true && m_strCVSExisting == null)
			{
				return false;
			}
			else
			{
				if(m_oConfig.ToDoAuthor == true)
				{
					// When authors are flagged as to-do, an empty author with a known author date
					// counts as modified.
					if(m_strAuthor == null || (m_strAuthor != null && m_strAuthor.Length == 0))
					{
						if(m_strAuthorDate != null)
						{
							return true;
						}
					}
				}
				bIsModified = base.IsModified();
			}

			return bIsModified;
		}
	}
}
