/*
 * Splits an existing method documentation comment into summary, per-parameter and return parts,
 * then rebuilds a complete comment from them. AnalyzeDocComment parses the text as XML and fills
 * the summary fields, each parameter's InnerXml and Description, the return fields, and
 * m_strAdditionalXmlNodes for anything else or anything faulty. GenerateCorrectOutput calls
 * GenerateValidMethodCommentWithParams, which reads those same fields, so the analysis has to run
 * first for existing text to be kept. AreAllParamsDescribed, IsReturnValueDescribed and IsModified
 * inspect the parsed descriptions; IsModified looks for the "C#CD: " marker.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;


namespace CSCDElement
{
	/// <summary>
	/// Resembles a method
	/// </summary>
    internal class CCSMethodInfo : CCSMemberInfo
	{
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="p_strParseArea">The parse area</param>
        /// <param name="p_strDocComment">The documentation comment</param>
        /// <param name="p_strBetween">The inner spaces</param>
        /// <param name="p_strElement">The member</param>
        /// <param name="p_eElementType">The area type</param>
		public CCSMethodInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, string p_strElement, EElementType p_eElementType) : base(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, p_eElementType)
		{
		}


		/// <summary>
		/// Returns the text of the xml tag returns
		/// </summary>
		public string ReturnDescription
		{
			get
			{
				return m_strReturnValueDesc;
			}
		}

		/// <summary>
		/// Returns the text of the xml node of the returns tag
		/// </summary>
		public string ReturnInnerXml
		{
			get
			{
				// Reverses the "&" and ">" escaping that XML reading leaves in the stored returns
				// markup. A text "a &amp; b" comes back as "a & b".
				string	strRetInner = null;

				if(m_strReturnValueInnerXml != null)
				{
					strRetInner = m_strReturnValueInnerXml.Replace("&amp;", "&").Replace("&gt;", ">");
				}
				return strRetInner;
			}
		}


		/// <summary>
		/// Returns the list of method parameters
		/// </summary>
		public ArrayList Parameters
		{
			get
			{
				// The list object itself is returned, so changes through this property reach the
				// same parameters the generator reads.
				return m_aMethodParams;
			}
		}


		/// <summary>
		/// Returns a method with documentation comment
		/// </summary>
		/// <returns>System.String</returns>
		public override string GenerateCorrectOutput()
		{
			string	strParseAreaMethod;
            string  strElement;


            strParseAreaMethod = "";
            // Line breaks, blanks and tabs are trimmed so the brace test and the rebuilt line do
            // not depend on the original layout.
            strElement = this.m_strElement.Trim(new char[] {'\r', '\n', ' ', '\t'});

			// When the element text begins with the opening brace, that brace is emitted first.
			// The comment then goes between the brace and the member.
			if(strElement.StartsWith("{") == true)
			{
				strElement = strElement.TrimStart(new char[] {'\r', '\n', ' ', '\t', '{'});
				strParseAreaMethod = strParseAreaMethod + "{" + "\r\n" + GenerateValidMethodCommentWithParams() + this.m_strBetween + m_strIndention + strElement + "\r\n";
			}
			else
			{
				// The base flag asks for a brace even when the element text has none.
				if(this.m_bAddCurlyBracket == true)
				{
                    strParseAreaMethod = strParseAreaMethod + "{" + "\r\n";
				}
                strParseAreaMethod = strParseAreaMethod + GenerateValidMethodCommentWithParams() + this.m_strBetween + this.m_strIndention + strElement + "\r\n";
			}
			return strParseAreaMethod;
		}


        /// <summary>
        /// Returns if all parameters are described
        /// </summary>
        /// <returns>System.Boolean</returns>
        public bool AreAllParamsDescribed()
		{
			bool	bIsDescribed = false;

			// A method with no parameters counts as fully described.
			if(m_aMethodParams != null && m_aMethodParams.Count > 0)
			{
				foreach(CCSMethodParamInfo oMethodParam in m_aMethodParams)
				{
					// Whitespace-only text counts as missing. For three parameters where the
					// second is blank, the result is false and the third is not checked.
					if(oMethodParam.Description != null && oMethodParam.Description.Trim(new char[] {'\t', ' ', '\r', '\n'}).Length > 0)
					{
						bIsDescribed = true;
					}
					else
					{
						bIsDescribed = false;
						break;
					}
				}
			}
			else
			{
				bIsDescribed = true;
			}
			return bIsDescribed;
		}

        /// <summary>
        /// Returns if the return value is described
        /// </summary>
        /// <returns>System.Boolean</returns>
        public bool IsReturnValueDescribed()
		{
			bool	bIsDescribed = false;

			if(m_strElement != null && m_strElement.Length > 0)
			{
				// The word "void" in the element text means no return value, and so does a
				// constructor. An empty element also counts as described.
				if(Regex.IsMatch(m_strElement, @"\bvoid\b") || m_eParseAreaType == EElementType.eConstructor)
				{
					bIsDescribed = true;
				}
				else if(m_strReturnValueDesc != null && m_strReturnValueDesc.Trim(new char[] {'\t', ' ', '\r', '\n'}).Length > 0)
				{
					bIsDescribed = true;
				}
				else
				{
					bIsDescribed = false;
				}
			}
			else
			{
				bIsDescribed = true;
			}
			return bIsDescribed;
		}

        /// <summary>
        /// Checks if the method element is fully described with documentation comment
        /// </summary>
        /// <returns>System.Boolean</returns>
        protected override bool IsDescribed()
		{
			// All three checks must pass, and they short-circuit from left to right.
			return this.AreAllParamsDescribed() && this.IsReturnValueDescribed() && base.IsDescribed();
		}

        /// <summary>
        /// Analyze the documentation comment and sets the components of the xml tags
        /// </summary>
		protected override void AnalyzeDocComment()
        {
			string			strXMLElement		= null;
			string			strXMLDescription	= null;
			string			strXMLTag			= null;
			string			strXmlError			= null;
			string			strDocComment		= null;
			string			strRegEx			= null;
			TextReader		tr					= null;
			XmlTextReader	tRead				= null;


			if(m_strDocComment != null && m_strDocComment.Length > 0)
			{
				// Everything matching mc_strTagPairs is removed, and then every self-closing tag.
				// Any text left over means the comment has content outside recognised tags.
				strRegEx = System.Text.RegularExpressions.Regex.Replace(m_strDocComment, mc_strTagPairs, "", RegexOptions.Singleline);
				strRegEx = strRegEx.Trim(new char[] {' ', '\n', '\t', '\r'});

				// This matches self-closing tags such as <seealso cref="X"/>. These are moved into
				// the additional nodes here because their inner XML is empty, so the default case
				// below would drop them.
				Regex r = new Regex(@"[<]{1}[^/>]*[/]{1}[>]{1}");
				Match m;

				// Each match is removed from the string, and matching restarts from the start of
				// the shortened text until none is left.
				for(m = r.Match(strRegEx); m != null && m.Success; m = r.Match(strRegEx))
				{
					this.m_strAdditionalXmlNodes = this.m_strAdditionalXmlNodes + "\r\n" + m.Value;
					strRegEx = strRegEx.Remove(m.Index, m.Length).Trim(new char[] {' ', '\n', '\t', '\r'});
				}


				if(strRegEx.Length == 0)
				{
					// Bare "&" would make XmlTextReader throw. An existing "&amp;" becomes
					// "&amp;amp;", which ReturnInnerXml reverses.
					strDocComment = m_strDocComment.Replace("&", "&amp;");

					// The wrapper gives the reader a single root element, since a comment holds
					// several top-level tags.
					strDocComment = "<ROOT>" + strDocComment + "</ROOT>";
					tr = new StringReader(strDocComment);
					tRead = new XmlTextReader(tr);

					try
					{
						#region read xml syntax
						while(tRead.Read())
						{
							// Only element nodes are handled. Text and whitespace between tags are
							// passed over.
							if(tRead.NodeType == XmlNodeType.Element)
							{
								strXMLElement = null;
								strXMLDescription = null;
								strXMLTag = null;
								strXmlError = null;
								strDocComment = null;
								strRegEx = null;

								if(tRead.LocalName != null && tRead.LocalName.Length > 0)
								{
									strXMLElement = tRead.LocalName;

									// Tag names are compared case-insensitively through ToUpper.
									switch(strXMLElement.ToUpper())
									{
										case "ROOT":
											#region special case: don`t check root element
											// ignore artificially root element
											break;
											#endregion
										case "SUMMARY":
											#region read inner xml of summary element
											// ReadInnerXml consumes the whole element, including
											// nested markup, and moves the reader past it.
											strXMLTag = tRead.ReadInnerXml();
											strXMLDescription = GetInnerXmlText(strXMLTag);

											if(strXMLTag != null && strXMLTag.Length > 0)
											{
												// Only the first non-empty summary is kept. A second
												// one is preserved inside an xmlerror block with a
												// to-do entry, so its text is not lost.
												if(m_strSummaryInnerXml == null)
												{
													m_strSummaryInnerXml = strXMLTag;
												}
												else
												{
													this.m_strAdditionalXmlNodes = this.m_strAdditionalXmlNodes +
														"\r\n<xmlerror>" + GetTodoEntry() + "\r\n<summary>" + strXMLTag + "</summary></xmlerror>";
												}
											}

											// The plain summary text is taken only once, from the
											// first summary that has any.
											if(strXMLDescription != null && strXMLDescription.Length > 0 && m_strSummary == null)
											{
												m_strSummary = strXMLDescription;
											}
											break;
											#endregion
										case "PARAM":
											#region read inner xml of param element
											bool	bIsXmlNameAvailable = false;
											
											// Only parameters that still lack a description are
											// matched. A second tag for an already described
											// parameter therefore falls through to the xmlerror
											// path below.
											if(m_aMethodParams != null && m_aMethodParams.Count > 0 && tRead.HasAttributes == true)
											{
												foreach(CCSMethodParamInfo oMethodParamInfo in m_aMethodParams)
												{
													if(oMethodParamInfo.Description == null)
													{
														// Every attribute value is compared with the
														// parameter name, not just "name". The first equal
														// value selects this parameter.
														for(int i = 0; i < tRead.AttributeCount; i++)
														{
															tRead.MoveToAttribute(i);
															if(oMethodParamInfo.Name != null && tRead.Value != null && oMethodParamInfo.Name.Equals(tRead.Value))
															{
																bIsXmlNameAvailable = true;
																break;
															}
														}
													}

													if(bIsXmlNameAvailable == true)
													{
														// The reader must return from the attribute to the
														// element before ReadInnerXml can read the element's
														// content.
														tRead.MoveToElement();
														strXMLTag = tRead.ReadInnerXml();
														strXMLDescription = GetInnerXmlText(strXMLTag);

														if(strXMLTag != null && strXMLTag.Length > 0 && oMethodParamInfo.InnerXml == null)
														{
															oMethodParamInfo.InnerXml = strXMLTag;
														}

														if(strXMLDescription != null && strXMLDescription.Length > 0 && oMethodParamInfo.Description == null)
														{
															oMethodParamInfo.Description = strXMLDescription;
														}
														break;
													}
												}
											}

											// keep unused or wrong name in param element as xml error
											if(bIsXmlNameAvailable == false)
											{
												// A param tag whose name matches no undescribed
												// parameter is kept as an xmlerror. One with no name
												// attribute is dropped.
												string	strParamName = tRead.GetAttribute("name");
												tRead.MoveToElement();
												strXMLTag = tRead.ReadInnerXml();

												if(strParamName != null && strXMLTag != null)
												{
													this.m_strAdditionalXmlNodes = this.m_strAdditionalXmlNodes +
														"\r\n<xmlerror>" + GetTodoEntry() + "\r\n<param name=\"" + strParamName + "\">" + strXMLTag + "</param></xmlerror>";
												}
											}
											break;
											#endregion
										case "RETURNS":
											#region read inner xml of returns element
											strXMLTag = tRead.ReadInnerXml();
											strXMLDescription = GetInnerXmlText(strXMLTag);

											if(strXMLTag != null && strXMLTag.Length > 0)
											{
												// Handled like the summary: the first returns markup
												// is kept, and any later one becomes an xmlerror
												// block.
												if(m_strReturnValueInnerXml == null)
												{
													m_strReturnValueInnerXml = strXMLTag;
												}
												else
												{
													this.m_strAdditionalXmlNodes = this.m_strAdditionalXmlNodes +
														"\r\n<xmlerror>" + GetTodoEntry() + "\r\n<returns>" + strXMLTag + "</returns></xmlerror>";
												}
											}

											if(strXMLDescription != null && strXMLDescription.Length > 0 && m_strReturnValueDesc == null)
											{
												m_strReturnValueDesc = strXMLDescription;
											}
											break;
											#endregion
										case "XMLERROR":
											#region read outer xml of xmlerror element
											// this is a special case, while rescan parsing unchanged documentation comment from C#CD derived code
											// Tags written by an earlier run are carried over
											// unchanged, so rescanning does not drop them. A block
											// that cannot be read is an xml syntax error (outer catch).
											strXmlError = tRead.ReadOuterXml();
											if(strXmlError != null && strXmlError.Length > 0)
											{
												this.m_strAdditionalXmlNodes = this.m_strAdditionalXmlNodes + "\r\n" + strXmlError.Replace("&amp;", "&").Replace("&gt;", ">");
											}
											break;
											#endregion
										default:
											#region save additional xml nodes
											// read and save additional valid xml nodes
											// Unknown elements are rebuilt from their inner XML,
											// so their attributes are not kept. The "&" escaping
											// is undone, as in ReturnInnerXml. A node that cannot
											// be read is an xml syntax error (outer catch).
											strXMLTag = tRead.ReadInnerXml();
											if(strXMLTag != null && strXMLTag.Length > 0)
											{
												this.m_strAdditionalXmlNodes = this.m_strAdditionalXmlNodes + "\r\n<" + strXMLElement + ">" +strXMLTag.Replace("&amp;", "&").Replace("&gt;", ">") + "</" + strXMLElement + ">";
											}
											break; 
											#endregion
									}
								}
							}
						}
						#endregion
					}
					catch(Exception)
					{
						#region xml syntax error
						// Any exception while reading ends the loop. The whole original comment is
						// appended as an xmlsyntaxerror with a to-do entry, and parts stored
						// before the failure remain set.
						this.m_strAdditionalXmlNodes = this.m_strAdditionalXmlNodes + "\r\n<xmlsyntaxerror>\r\n" + GetTodoEntry() + "\r\nXML comment has bad syntax!" +
							"\r\nPlease correct the wrong comment:\r\n" + this.m_strDocComment + "\r\n</xmlsyntaxerror>";
						#endregion
					}
					finally
					{
						strXMLElement		= null;
						strXMLDescription	= null;
						strXMLTag			= null;
						strXmlError			= null;
						strDocComment		= null;
						strRegEx			= null;
						tr					= null;
						tRead				= null;
					}
				}
				else
				{
					#region xml syntax error because of right hand assignment
					// The same syntax-error block is used when stray text remained after tag
					// removal; in that case no XML is read at all.
					this.m_strAdditionalXmlNodes = this.m_strAdditionalXmlNodes + "\r\n<xmlsyntaxerror>\r\n" + GetTodoEntry() + "\r\nXML comment has bad syntax!" +
						"\r\nPlease correct the wrong comment:\r\n" + this.m_strDocComment + "\r\n</xmlsyntaxerror>";
					#endregion
				}
			}

			strXMLElement		= null;
			strXMLDescription	= null;
			strXMLTag			= null;
			strXmlError			= null;
			strDocComment		= null;
			strRegEx			= null;
			tr					= null;
			tRead				= null;
		}


		/// <summary>
        /// Check if method element is modified by C#CD tool
		/// </summary>
        /// <returns>System.Boolean</returns>
        protected override bool IsModified()
		{
			bool	bIsModified	= false;

			if(m_aMethodParams != null && m_aMethodParams.Count > 0)
			{
				// Parameters are checked in order. The first one without a description ends the
				// check with false, before any later marker or the base check is seen.
				foreach(CCSMethodParamInfo oMethodParamInfo in m_aMethodParams)
				{
					if(oMethodParamInfo.Description != null && oMethodParamInfo.Description.Trim(new char[] {'\t', ' ', '\r', '\n'}).Length > 0)
					{
						// The "C#CD: " marker in a description means the text was produced by this
						// tool, so the method counts as modified.
						if(oMethodParamInfo.Description.IndexOf("C#CD: ") > -1)
						{
							return true;
						}
					}
					else
					{
						return false;
					}
				}
			}

			// Constructors have no return value, so only other methods have their returns text
			// checked for the marker.
			if(m_eParseAreaType != EElementType.eConstructor)
			{
				if(m_strReturnValueDesc != null && m_strReturnValueDesc.Trim(new char[] {'\t', ' ', '\r', '\n'}).Length > 0)
				{
					if(m_strReturnValueDesc.IndexOf("C#CD: ") > -1)
					{
						return true;
					}
				}
			}

			bIsModified = base.IsModified();
			return bIsModified;
		}



		/// <summary>
		/// Generates a valid documentation comment
		/// </summary>
		/// <returns>System.String</returns>
		private string GenerateValidMethodCommentWithParams()
		{
			string		strXMLSummaryInnerXML	= null;
			string		strXMLParamInnerXML		= null;
			string		strXMLReturnsInnerXML	= null;
			string		strValidDocComment		= "";

			// summary
			if(this.SummaryInnerXml != null)
			{
				// Same rebuild as for the header summary: with inner XML but no text, the leading
				// markup is kept around a placeholder; with no inner XML, only the placeholder is
				// used.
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

					if(strXMLSummaryInnerXML == null)
					{
						strXMLSummaryInnerXML = this.GetDocCommentText(" ");
					}
				}
				else
				{
					// The described text is swapped inside its markup, so inline tags around it
					// survive.
					strXMLSummaryInnerXML = this.SummaryInnerXml.Replace(m_strSummary, GetDocCommentText(m_strSummary));
				}
			}
			else
			{
				strXMLSummaryInnerXML = this.GetDocCommentText(" ");
			}
			strValidDocComment = "<summary>" + strXMLSummaryInnerXML + "</summary>";



			// other params
			if(m_aMethodParams != null && m_aMethodParams.Count > 0)
			{
				// Param tags follow the order of the parsed parameter list, not the order in the
				// old comment. Each parameter gets a tag, with a placeholder when nothing was
				// found for it.
				foreach(CCSMethodParamInfo oMethodParamInfo in m_aMethodParams)
				{
					// Reset per parameter, so no text of an earlier parameter is carried over
					strXMLParamInnerXML = null;
					if(oMethodParamInfo.InnerXml != null)
					{
						if(oMethodParamInfo.Description == null || (oMethodParamInfo.Description != null && oMethodParamInfo.Description.Length == 0))
						{
							int intXmlEndTagIndex	= oMethodParamInfo.InnerXml.IndexOf("</");

                            if(intXmlEndTagIndex > -1)
							{
								string strStart = oMethodParamInfo.InnerXml.Substring(0, intXmlEndTagIndex);
								string strEnd	= oMethodParamInfo.InnerXml.Substring(intXmlEndTagIndex, oMethodParamInfo.InnerXml.Length - intXmlEndTagIndex);
								int intClosingParamTagIndex = strStart.LastIndexOf(">") + 1;
								
								if(intClosingParamTagIndex > -1)
								{
									string strParamStartTag = oMethodParamInfo.InnerXml.Substring(0, intClosingParamTagIndex);
									strXMLParamInnerXML = strParamStartTag + this.GetDocCommentText(" ") + strEnd;
								}
							}

							if(strXMLParamInnerXML == null)
							{
								strXMLParamInnerXML = this.GetDocCommentText(" ");
							}
						}
						else
						{
							strXMLParamInnerXML = oMethodParamInfo.InnerXml.Replace(oMethodParamInfo.Description, GetDocCommentText(oMethodParamInfo.Description));
						}
					}
					else
					{
						strXMLParamInnerXML = this.GetDocCommentText(" ");
					}
					// The name comes from the parameter list, so a renamed parameter gets a tag
					// under its current name.
					strValidDocComment = strValidDocComment + "\r\n<param name=\"" + oMethodParamInfo.Name + "\">" + strXMLParamInnerXML + "</param>";
				}
			}



			// returns, but not for a constructor
			if(m_strElement != null && m_strElement.Length > 0 && Regex.IsMatch(m_strElement, @"\bvoid\b") == false && m_eParseAreaType != EElementType.eConstructor)
			{
				// ReturnInnerXml returns the unescaped markup, so the search for the description
				// text works on the same form as m_strReturnValueDesc.
				if(ReturnInnerXml != null)
				{
					if(m_strReturnValueDesc == null || (m_strReturnValueDesc != null && m_strReturnValueDesc.Length == 0))
					{
						int intXmlEndTagIndex	= ReturnInnerXml.IndexOf("</");

						if(intXmlEndTagIndex > -1)
						{
							string strStart = ReturnInnerXml.Substring(0, intXmlEndTagIndex);
							string strEnd	= ReturnInnerXml.Substring(intXmlEndTagIndex, ReturnInnerXml.Length - intXmlEndTagIndex);
							int intClosingReturnsTagIndex = strStart.LastIndexOf(">") + 1;
							
							if(intClosingReturnsTagIndex > -1)
							{
								string strReturnsStartTag = ReturnInnerXml.Substring(0, intClosingReturnsTagIndex);
								strXMLReturnsInnerXML = strReturnsStartTag + this.GetDocCommentText(" ") + strEnd;
							}
						}

						if(strXMLReturnsInnerXML == null)
						{
							strXMLReturnsInnerXML = this.GetDocCommentText(" ");
						}
					}
					else
					{
						strXMLReturnsInnerXML = ReturnInnerXml.Replace(m_strReturnValueDesc, GetDocCommentText(m_strReturnValueDesc));
					}
				}
				else
				{
					strXMLReturnsInnerXML = this.GetDocCommentText(" ");
				}
                strValidDocComment = strValidDocComment + "\r\n<returns>" + strXMLReturnsInnerXML + "</returns>";
			}


			// Extra nodes come last, after summary, params and returns. They include the xmlerror
			// and xmlsyntaxerror blocks, so faulty parts stay visible for correction.
			if(m_strAdditionalXmlNodes != null && m_strAdditionalXmlNodes.Length > 0)
			{
                strValidDocComment = strValidDocComment + "\r\n" + m_strAdditionalXmlNodes;
			}


			return GetDocCommentShell(strValidDocComment);
		}
	}
}
