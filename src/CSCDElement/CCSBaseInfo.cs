namespace CSCDElement
{
	using System;
	using System.Collections;
	using System.Text.RegularExpressions;
	using System.Xml;
	using System.IO;

	#region CCSBaseInfo
	/// <summary>
	/// Base class of all element entities
	/// Contains all properties and methods which every element type should support
	/// </summary>
	internal abstract class CCSBaseInfo
	{		
		#region Attributes
		
		// Runs of opening tag, text and closing tag. A self-closing tag inside the text of a tag
		// pair belongs to the pair, e.g. <summary>a <see cref="x"/> b</summary>.
		protected const string mc_strTagPairs = @"([<]{1}[^/>]*[>]{1}([^<]|[<]{1}[^/>]*[/]{1}[>]{1})*)+([<]{1}[/]{1}[^>]*[>]{1}([^<]|[<]{1}[^/>]*[/]{1}[>]{1}(?=[^<]*[<]{1}[/]{1}))*)+";
		// This attribute defines which element type the particular element entity is.
		protected EElementType m_eParseAreaType;
		// Array of integers which represent changes done at the element
		protected int[] m_aiChanges;
		// Reference to the parser's configuration object
		protected CSCDUserSettings.CCSCDConfig	m_oConfig = null;
		// contents of the CVS header comment
		protected string m_strCVSExisting = null;
		// contents of the author date element in the comment
		protected string m_strAuthorDate = null;
		// The author entry wich is stored with "C#CD: <author>"
		protected string m_strAuthor = null;
		// The author entry wich is stored with "C#CD: <author>" as XML
		protected string m_strAuthorInnerXml = null;
		// container to store all method parameter found in the method signature
		protected ArrayList m_aMethodParams	= null;
		// the contents of the return value element (only method)
		protected string m_strReturnValueDesc = null;
		// the return value element as XML
		protected string m_strReturnValueInnerXml = null;
		// true, if the documentation xml (documentation comment) belongs to the element, but is stored in curly brackets
		protected bool m_bAddCurlyBracket = false;
		// true, if the element has curly brackets
		protected bool m_bCurlyBracket = false;
		// the entry in the <summary> tag
		protected string m_strSummary = null;
		// the entry in the <summary> tag as XML
		protected string m_strSummaryInnerXml = null;
		// contains the element's indention
		protected string m_strIndention = "";
		// contains the element's documentation comment and is used to compare if changes are required
		protected string m_strOriginalInput = null;
		// contains the actual element's declaration and is necessary to extract method parameters and to detect the element's indention
		protected string m_strElement = null;
		// contains the actual documentation comment
		protected string m_strDocComment = null;
		// contains the element specific declarations which are between documentation comment and the element's declaration
		protected string m_strBetween = null;
		// tags which belong to the documentation comment but are not supported by the C#CommentDog, all unrecognised tags
		protected string m_strAdditionalXmlNodes = null;
		#endregion

		#region Enumerations
		public enum EElementType
		{
			eText = 0,
			eInterface = 1,
			eEnum = 2,
			eStruct = 3,
			eClass = 4,
			eMethod = 5,
			eConstructor = 6,
			eDelegate = 7,
			eMember = 8,
			eProperty = 9,
			eIndexer = 10,
			eCodeFileHeader = 11
		}
		#endregion		
	
		#region Constructors
		/// <summary>
		/// CCSBaseInfo Constructor
		/// </summary>
		/// <param name="p_strParseArea"></param>
		public CCSBaseInfo(string p_strParseArea, string p_strDocComment, string p_strBetween, string p_strElement, EElementType p_eElementType)
		{
			m_eParseAreaType = p_eElementType;
			
			m_oConfig		= CSCDUserSettings.CCSCDConfig.GetInstance();
			m_strOriginalInput = p_strParseArea;

			// A comment that starts with an opening brace belongs to this element but sits inside
			// braces. The brace and the whitespace before the first tag are stripped, and
			// m_bAddCurlyBracket records that this happened.
			if (p_strDocComment.StartsWith("{")) 
			{
				m_strDocComment = p_strDocComment.TrimStart(new char[]{'{', ' ', '\t', '\r', '\n'});
				m_bAddCurlyBracket = true;
			}
			else
			{
				m_strDocComment = p_strDocComment;
			}
			m_strElement	= p_strElement;
			m_strBetween	= p_strBetween;	
			
			// The CVS header is extracted before AnalyzeDocComment so that the "$Id: ... $" block
			// is removed from m_strDocComment and is never parsed as XML.
			if (m_eParseAreaType == EElementType.eCodeFileHeader)
				ExtractCVSHeader();
			else
			if (m_eParseAreaType == EElementType.eMethod || m_eParseAreaType == EElementType.eConstructor || m_eParseAreaType == EElementType.eDelegate)
				DetectAndSetParameter();
			
			DetectAndSetIndention();
			AnalyzeDocComment();
		}

		/// <summary>
		/// Generates the correct output of the element's documentation comment.
		/// This method has to be implemented by derived classes.
		/// </summary>
		/// <returns></returns>
		public abstract string GenerateCorrectOutput();
		#endregion		

		#region Accessors

		public string Summary
		{
			get	{ return m_strSummary; }
		}

		public string SummaryInnerXml
		{
			get 
			{
				string result = null;
				if (m_strSummaryInnerXml != null)
				{
					result = m_strSummaryInnerXml.Replace("&amp;", "&").Replace("&gt;", ">");
				}
				return result; 
			}
		}

		public string Indention
		{
			get { return m_strIndention; }
		}

		public string OriginalInput
		{
			get		{ return m_strOriginalInput; }
			set		{ m_strOriginalInput = value; }
		}

		public string Author
		{
			get 
			{	
				// Author never returns null. A missing author reads as an empty string.
				if (m_strAuthor == null)
					return "";
				else
					return m_strAuthor;
			}
			set { m_strAuthor = value; }
		}


		public string AuthorInnerXml
		{
			get 
			{
				string result = null;
				if (m_strAuthorInnerXml != null)
				{
					result = m_strAuthorInnerXml.Replace("&amp;", "&").Replace("&gt;", ">");
				}
				return result; 
			}
		}
		
		public string Element
		{
			get		{ return m_strElement; }
			set		{ m_strElement = value; }
		}

		public string DocComment
		{
			get		{ return m_strDocComment; }
			set		{ m_strDocComment = value; }
		}

		public string Between
		{
			get		{ return m_strBetween; }
			set		{ m_strBetween = value; }
		}

		/////////////////
		/// Change Methods
		/////////////////
		public bool IsRelevantChange()
		{
			// This must be called before the other Is...Change methods, because DetectChanges
			// allocates and fills m_aiChanges. Calling the others first indexes a null array.
			// Flags are never cleared, so a second call can only add to them.
			DetectChanges();			
			if (m_aiChanges[(int)CSCDCodeFile.CCSCodeFile.EChange.eRelevantChange] == 1)
				return true;
			else
				return false;
		}

		public bool IsMissingChange()
		{
			if (m_aiChanges[(int)CSCDCodeFile.CCSCodeFile.EChange.eMissingChange] == 1)
				return true;
			else
				return false;
		}

		public bool IsModifiedChange()
		{
			if (m_aiChanges[(int)CSCDCodeFile.CCSCodeFile.EChange.eModifiedChange] == 1) 
				return true;
			else
				return false;
		}

		public bool IsXMLErrorChange()
		{
			if (m_aiChanges[(int)CSCDCodeFile.CCSCodeFile.EChange.eXMLErrorChange] == 1)
				return true;
			else
				return false;
		}

		public bool IsWrongFormatChange()
		{
			if (m_aiChanges[(int)CSCDCodeFile.CCSCodeFile.EChange.eFormatChange] == 1) 
				return true;
			else
				return false;
		}
		#endregion

		#region Methods
		#region Is & Set Methods
		
		/// <summary>
		/// Sets the is described.
		/// This method checks, if the element has been described. 
		/// This method has to be overwritten for each element type because 
		/// some element types does not need a summary describing them.
		/// (e.g. Get and Set Methods of Properties)
		/// </summary>
		protected virtual bool IsDescribed()
		{
			bool result = false;
			
			// A summary that holds only whitespace counts as not described.
			if (m_strSummary != null && m_strSummary.Trim(new char[]{' ', '\t', '\r', '\n'}).Length > 0)
				result = true;

			return result;
		}

		/// <summary>
		/// Checks if the format of the comment matches the desired output (the invoked comment's output could probably do).
		/// This is a default implementation and appropriate in most cases.
		/// </summary>
		/// <returns></returns>
		protected virtual bool IsWrongFormat()
		{
			bool result = false;

			if (m_oConfig.FormatStyle != CSCDUserSettings.CCSCDConfig.EFormatStyle.eNone)
			{
				string originalInput	= m_strOriginalInput;
				// The regenerated output is compared with entities unescaped, matching how the
				// original input is stored.
				string correctOutput	= GenerateCorrectOutput().Replace("&amp;", "&").Replace("&gt;", ">");
				
				if (originalInput != null && correctOutput != null && !originalInput.Equals(correctOutput))
					result = true;
			}
			return result;
		}


		/// <summary>
		/// Default implementation. But so far, most element types have specific implementations. 
		/// </summary>
		/// <returns></returns>
		protected virtual bool IsModified()
		{
			bool modified = false;
			// A to-do marker left in the summary or in other tags counts as modified.
			if (m_strSummary != null && m_strSummary.IndexOf("C#CD: ") > -1)
				modified = true;
			
			if (m_strAdditionalXmlNodes != null && m_strAdditionalXmlNodes.IndexOf("C#CD: ") > -1)
				modified = true;

			return modified;
		}
		
		/// <summary>
		/// Checks if the comment has a bad XML syntax
		/// Default implementation. only neccessary for the methods and constructors
		/// </summary>
		/// <returns></returns>
		protected virtual bool IsXMLError()
		{
			bool xmlError = false;
			
			if (m_strDocComment != null && m_strDocComment.IndexOf("<xmlsyntaxerror>") > -1) 
				xmlError = true;

			return xmlError;
		}	
		#endregion

		#region Factory & Layout Methods

		/// <summary>
		/// Analyzes the documentaion comment
		/// </summary>
		protected virtual void AnalyzeDocComment()
		{
			string tag		= null;
			string contents = null;
			string tagReader	= null;
			string tagWriter	= null;
			string innerXML		= null;
			string docComment	= null;
			TextReader xmlReader	= null;
			XmlTextReader tagTextReader	= null;

			if (m_strDocComment != null && m_strDocComment.Length > 0)
			{
				// Remove strings (keys) which match to xml tags but are existing inside the comment and contain other tags. 
				// They would confuse the comment
				// e.g. if a description is included with '<' or '>'.
				docComment = Regex.Replace(m_strDocComment, mc_strTagPairs, "", RegexOptions.Singleline).Trim(new char[]{' ', '\n', '\t', '\r'});

				// Remove single tags with xml syntax like <see href="xml/def"/>
				Regex singleTag = new Regex("[<]{1}[^/>]*[/]{1}[>]{1}");
				// docComment is only a test copy here. Paired tags and self-closing tags have
				// already been removed from it, so any text left over lies outside tags. For
				// example, "<summary>x</summary>" leaves "", but "note <b>" leaves text and falls
				// to the syntax-error branch. Self-closing tags found here are kept in
				// m_strAdditionalXmlNodes.
				Match match = singleTag.Match(docComment); 
				while (match != null && match.Success) 
				{
					m_strAdditionalXmlNodes += "\r\n" + match.Value;
					docComment = docComment.Remove(match.Index, match.Length).Trim(new char[]{' ', '\n', '\t', '\r'});
					match = singleTag.Match(docComment); 
				}

				// Test if the comment contains parantheses for xml tags
				if (docComment.Length == 0)
				{
					// Ampersands are escaped so plain "&" in descriptions still parses. The ROOT
					// wrapper turns several top-level tags into one document. The accessors and
					// IsWrongFormat undo "&amp;" and "&gt;" again.
					tagWriter = m_strDocComment.Replace("&", "&amp;");
					tagWriter = "<ROOT>" + tagWriter + "</ROOT>";
					xmlReader = new StringReader(tagWriter);
					tagTextReader = new XmlTextReader(xmlReader);
					// A null resolver means no external entities or DTDs are fetched while reading
					// the comment.
					tagTextReader.XmlResolver = null;
					try 
					{
						while (tagTextReader.Read()) 
						{
							if (tagTextReader.NodeType == XmlNodeType.Element) 
							{
								tag		= null;
								tagReader	= null;
								tagWriter	= null;
								contents	= null;
								innerXML	= null;
								docComment	= null;
							
								if (tagTextReader.LocalName != null && tagTextReader.LocalName.Length > 0) 
								{
									tag = tagTextReader.LocalName;
								
									switch (tag.ToUpper()) 
									{
										case "ROOT":	
											// The ROOT wrapper itself carries nothing, so reading
											// continues with its children.
											continue;

										case "SUMMARY":
											tagReader		= tagTextReader.ReadInnerXml();
											contents		= GetInnerXmlText(tagReader);
											if (tagReader != null && tagReader.Length > 0)
											{
												// Only the first summary is kept. Any further
												// summary is appended wrapped in xmlerror with a
												// to-do entry, so it stays visible in the output.
												if (m_strSummaryInnerXml == null)
													m_strSummaryInnerXml = tagReader;
												else
													m_strAdditionalXmlNodes += "\r\n" + "<xmlerror>" + GetTodoEntry() + "\r\n" + "<summary>" + tagReader + "</summary></xmlerror>";
											}
											// The summary text is taken from the first summary
											// with non-empty inner text.
											if (contents != null && contents.Length > 0 && m_strSummary == null)
											{
												m_strSummary = contents;		  
											}
											continue;

										case "AUTHOR":
											tagReader		= tagTextReader.ReadInnerXml();
											contents		= GetInnerXmlText(tagReader);
											if (tagReader != null && tagReader.Length > 0)
											{
												if (m_strAuthorInnerXml == null)
													m_strAuthorInnerXml = tagReader;
												else
													m_strAdditionalXmlNodes += "\r\n" + "<xmlerror>" + GetTodoEntry() + "\r\n" + "<author>" + tagReader + "</author></xmlerror>";
											}
											if (contents != null && contents.Length > 0)
											{
												string authorDate = null;
												string author = null;
												int indexCut = -1;
												if (m_strAuthor == null)
												{
													// This splits "C#CD: <author> <date>". For example,
													// "C#CD: Name 2004-05-06 12:30" gives the author
													// "Name" and the date "2004-05-06 12:30". The month,
													// day and time parts are optional.
													Match authorMatch = Regex.Match(contents, "C#CD: .*(?<year>\\d\\d\\d\\d)(-(?<month>\\d\\d)(-(?<day>\\d\\d)([ ]{1}(?<hour>\\d\\d):(?<min>\\d\\d)(:(?<sec>\\d\\d))?)?)?)?", RegexOptions.IgnoreCase);
													if (authorMatch.Success) 
													{
														author = contents.Substring(authorMatch.Index, authorMatch.Length);

														Match dateMatch = Regex.Match(author, "(?<year>\\d\\d\\d\\d)(-(?<month>\\d\\d)(-(?<day>\\d\\d)([ ]{1}(?<hour>\\d\\d):(?<min>\\d\\d)(:(?<sec>\\d\\d))?)?)?)?", RegexOptions.IgnoreCase);
														authorDate = author.Substring(dateMatch.Index, dateMatch.Length);

														m_strAuthorDate = authorDate;

														indexCut = author.IndexOf(authorDate);
														m_strAuthor = author.Remove(indexCut, author.Length - indexCut).Replace("C#CD: ", String.Empty).Trim(new char[]{' ', '\n', '\t', '\r'});
													}
													else
														m_strAuthor = contents.Replace("C#CD: ", String.Empty).Trim(); 
												}
											}
						
											continue;

										case "XMLERROR":
											// An xmlerror block is carried over whole, including
											// its tags, so it reappears unchanged in the
											// regenerated comment. A block that cannot be read
											// is a syntax error of the whole comment (outer catch).
											innerXML		= tagTextReader.ReadOuterXml();
											if (innerXML != null && innerXML.Length > 0)
											{
												m_strAdditionalXmlNodes += "\r\n" + innerXML.Replace("&amp;", "&").Replace("&gt;", ">");
											}
						
											continue;
									}
									// Unrecognised tags are rebuilt from their local name and
									// inner XML, with the "&" escaping undone, so they survive
									// regeneration. Empty ones are dropped, and a read error on a
									// single tag is a syntax error of the whole comment.
									innerXML		= tagTextReader.ReadInnerXml();
									if (innerXML != null && innerXML.Length > 0)
									{
										m_strAdditionalXmlNodes += "\r\n" 
											+ "<" +	tag + ">" + innerXML.Replace("&amp;", "&").Replace("&gt;", ">") + "</" + tag + ">";
									}
								}
							}
						}
					}
					// If no XML comment has been found, set everything in the <xmlsyntaxerror> element.
					catch (Exception) 
					{
						// On any parse failure, the complete original comment is kept inside
						// xmlsyntaxerror. IsXMLError looks for exactly that element.
						m_strAdditionalXmlNodes += "\r\n" 
							+ "<xmlsyntaxerror>"
							+ "\r\n" 
							+ GetTodoEntry()
							+ "\r\n" 
							+ "XML comment has bad syntax!" 
							+ "\r\n"
							+ "Please correct the wrong comment:"
							+ "\r\n"
							+ m_strDocComment
							+ "\r\n"
							+ "</xmlsyntaxerror>";

						return;
					} 
					finally
					{
						tag				= null;
						contents		= null;
						tagReader		= null;
						tagWriter		= null;
						innerXML		= null;
						docComment		= null;
						xmlReader		= null;
						tagTextReader	= null;
					}
				}
				else
				{
					// Text outside tags is treated the same as unparsable XML.
					m_strAdditionalXmlNodes += "\r\n" 
						+ "<xmlsyntaxerror>"
						+ "\r\n" 
						+ GetTodoEntry()
						+ "\r\n" 
						+ "XML comment has bad syntax!" 
						+ "\r\n"
						+ "Please correct the wrong comment:"
						+ "\r\n"
						+ m_strDocComment
						+ "\r\n"
						+ "</xmlsyntaxerror>";
				}
			}
		
			tag				= null;
			contents		= null;
			tagReader		= null;
			tagWriter		= null;
			innerXML		= null;
			docComment		= null;
			xmlReader		= null;
			tagTextReader	= null;
		}

		/// <summary>
		/// This is a helper method to analyze xml correctness.
		/// Retrieves the inner text of the given XML fragment.
		/// </summary>
		/// <param name="p_strInnerXml"></param>
		/// <returns></returns>
		protected string GetInnerXmlText(string p_strInnerXml)
		{
			string result					= null;
			TextReader xmlReader			= null;
			XmlTextReader tagTextReader		= null;
			XmlDocument xmlDoc				= null;

			if (p_strInnerXml != null  && p_strInnerXml.Length > 0)
			{
				// Malformed input makes Load throw. Inside AnalyzeDocComment that exception
				// reaches the outer catch and becomes an xmlsyntaxerror entry.
				xmlReader		= new StringReader("<ROOT>" + p_strInnerXml + "</ROOT>");
				tagTextReader	= new XmlTextReader(xmlReader);
				tagTextReader.XmlResolver = null;
				xmlDoc			= new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(tagTextReader);
				result = xmlDoc.InnerText;
			}
			return result;
		}

		/// <summary>
		/// Retrieves and adjusts the contents of an empty element, 
		/// so the element can contain contents like this <tag>text</tag>
		/// </summary>
		/// <param name="p_strInnerXml">The inner XML of the element</param>
		/// <param name="p_strInnerText">The inner text of the element</param>
		/// <returns>empty string or the contents of the element</returns>
		protected string GetEmptyTagText(string p_strInnerXml, string p_strInnerText)
		{
			string result	= "";
			string startTag	= null;
			string endTag	= null;
			int indexPos	= -1;
			if (p_strInnerXml != null && p_strInnerText != null)
			{
				// For "<see cref=\"x\"></see>" the split falls between ">" and "</", and the text
				// is inserted there. With no "></" present, IndexOf returns -1, plus 1 gives 0,
				// and only the text is returned.
				indexPos = p_strInnerXml.IndexOf("></") + 1;
				if (indexPos > 0)
				{
					startTag	= p_strInnerXml.Substring(0, indexPos);
					endTag		= p_strInnerXml.Substring(indexPos, p_strInnerXml.Length - indexPos);
					result		= startTag + GetDocCommentText(p_strInnerText) + endTag;
				}
				else
					result = GetDocCommentText(p_strInnerText);
			}
			return result;
		}



		/// <summary>
		/// Generats a valid comment including the summary and additional tags.
		/// This can be used by derived classes which call the method from GenerateCorrectOutput().
		/// </summary>
		/// <returns></returns>
		protected string GenerateValidCommentWithSummary()
		{
			string result = "";
			string summaryXml = null;
			string docComment = null;
			if (SummaryInnerXml != null)
			{
				// Do not use this if-clause if the element has not been described by the user
				// so the summary input is used.
				// no exact logic for handling this topic, because if (m_strSummary != null && m_strSummary.Length > 0)
				// will cause problems when the <summary> tag is not well set up
				if (m_strSummary == null || ( m_strSummary != null && m_strSummary.Length == 0) ) // this case should hardly happen, because no summary means no summaryXml
				{ 
					// wrap the output around the tags of the <summary></summary>
					// this could also force xml comments with wrong syantax to be changed
					int i = SummaryInnerXml.IndexOf("</");
					if (i > -1)
					{
						string start	= SummaryInnerXml.Substring(0, i);
						string end		= SummaryInnerXml.Substring(i, SummaryInnerXml.Length - i);

						int j = start.LastIndexOf(">") + 1;
						if (j > -1)
						{
							string tagStart = SummaryInnerXml.Substring(0, j);
							summaryXml = tagStart + GetDocCommentText(" ") + end;
						}
					}
					if (summaryXml == null)
					{
						summaryXml = GetDocCommentText(" ");
					}

				}
				else
				{
					// Normal case if a summary has been written
					// Replace the old contents of the summary xml with the new one.
					summaryXml = SummaryInnerXml.Replace(m_strSummary, GetDocCommentText(m_strSummary));
				}
			}
			else
				summaryXml = GetDocCommentText(" ");
			
			// always include left and write sided comment boarders
			docComment = "<summary>" + summaryXml + "</summary>";
			if (m_strAdditionalXmlNodes != null && m_strAdditionalXmlNodes.Length > 0)
				docComment = docComment + "\r\n" + m_strAdditionalXmlNodes;

			result += GetDocCommentShell(docComment);
			return result;	
		}

		/// <summary>
		/// Generates the left and right boarders of a documentation comment.
		/// </summary>
		/// <param name="p_strContent">The content of the XML comment</param>
		/// <returns>A documentation comment plus the left and right boarders</returns>
		protected string GetDocCommentShell(string p_strContent)
		{
			// Lines are split on "\n" and any trailing "\r" is trimmed per line. An empty line,
			// also one left with only "\r", produces a bare "///" or "*" without a trailing space.
			string[] docCommentLines = p_strContent.Split('\n');
			string result = "";
			string resultPart = "";
			if (m_oConfig.FormatStyle == CSCDUserSettings.CCSCDConfig.EFormatStyle.eJava)
			{
				result = result + m_strIndention 
					+ "/** " 
					+ GetHeaderStars() + "\r\n";

				if (docCommentLines != null && docCommentLines.Length > 0)
				{
					for (int i = 0; i < docCommentLines.Length; i++)
					{
						if (docCommentLines[i].TrimEnd('\r').Length == 0)
						{
							result = result + m_strIndention 
								+ "*" 
								+ "\r\n";
						}
						else
						{
							resultPart = docCommentLines[i].TrimEnd('\r', '\n');
							result = result + m_strIndention 
								+ "* " 
								+ resultPart + "\r\n";
						}
					}
				}
				result = result + m_strIndention 
					+ GetFooterStars()
					+ "*/" + "\r\n";
			}
			else
			{
				if (docCommentLines != null && docCommentLines.Length > 0)
				{
					for (int i = 0; i < docCommentLines.Length; i++)
					{
						if (docCommentLines[i].TrimEnd('\r').Length == 0)
						{
							result = result + m_strIndention 
								+ "///" 
								+ "\r\n";
						}
						else
						{
							resultPart = docCommentLines[i].TrimEnd('\r', '\n');
							result = result + m_strIndention 
								+ "/// " + resultPart + "\r\n";
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Retrieves the one line contents for a comment tag
		/// </summary>
		/// <param name="p_strCommentText"></param>
		/// <returns></returns>
		protected string GetDocCommentText(string p_strCommentText)
		{
			string result = null;
			if (p_strCommentText != null && p_strCommentText.Length > 0)
			{
				// Null, empty or blank input (spaces and tabs only) is replaced by a to-do entry.
				// Otherwise the original string is returned untrimmed, keeping its line breaks.
				result = p_strCommentText.Trim(new char[]{' ', '\t'});
				if (result.Length > 0)
				{
					// To take special characters like '\r' or '\n' into account,
					// de String must not be cut according to the length of the trimmed string length
					result = p_strCommentText;
					return result;
				}
			}

			return GetTodoEntry();
		}

		#endregion

		#region Misc Methods		
		protected string GetHeaderStars()
		{
			string result = "";
			int i = 0;
			for ( i = 0; i < 96; i++)
			{
				result += "*";
			}
			return result;
		}

		protected string GetFooterStars()
		{
			string result = "";
			int i = 0;
			for ( i = 0; i < 98; i++)
			{
				result += "*";
			}
			return result;
		}

		protected string GetTodoEntry()
		{
			string result = null;
			// With all options on, the result looks like "C#CD: <author> yyyy-MM-dd HH:mm:ss". The
			// author is added only once one is known.
			if (m_oConfig.ToDoTag)
				result = "C#CD: ";
			else
				result = "";
			if (m_oConfig.ToDoAuthor && m_strAuthor != null && m_strAuthor.Length > 0)
				result += m_strAuthor;
			
			if (m_oConfig.ToDoDate)
			{
				result += " " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			}

			return result;
		}
		#endregion

		#region Local Methods
		private void ExtractCVSHeader()
		{	
			
			if (m_strDocComment != null && m_strDocComment.Length > 0)
			{
				int posStart	= -1;
				int posEnd		= -1;
				// The block runs from the first "$Id:" to the last "$". It is stored trimmed and
				// removed from the comment. Without both markers, the comment is left as it is.
				posEnd = m_strDocComment.LastIndexOf("$", m_strDocComment.Length);
					
				if (posEnd > -1)
				{
					posEnd ++;
					posStart = m_strDocComment.IndexOf("$Id:", 0, m_strDocComment.Length);
					if (posStart > -1)
					{
						
						m_strCVSExisting = m_strDocComment.Substring(posStart, (posEnd - posStart)).Trim();						
						m_strDocComment = m_strDocComment.Remove(posStart, posEnd - posStart);
					}
				}
			}
		}

		private void DetectAndSetIndention()
		{
			string indention = "";

			if (m_strElement != null && m_strElement.Length > 0)
			{
				// Leading tabs and spaces are copied. Each brace counts as one space and line
				// breaks are skipped. The first other character ends the scan.
				foreach (char c in m_strElement)
				{
					if (c.Equals('\r') || c.Equals('\n'))
						continue;
					else
					if (c.Equals('{'))
						indention += " ";
					else
					if (c.Equals('\t'))
						indention += "\t";	
					else
					if (c.Equals(' '))
						indention += " ";
					else
						break;
				}
				m_strIndention = indention;
			}
		}

		private void DetectChanges()
		{
			bool changes = true;
			if (m_aiChanges == null) 
				m_aiChanges = new int[5];

			// Only the first matching category is flagged, in this order: XML error, then missing
			// description, then wrong format, then modified. An XML error therefore hides a
			// missing summary. eRelevantChange is set whenever any of the others is set.
			if (IsXMLError()) 
				m_aiChanges[(int)CSCDCodeFile.CCSCodeFile.EChange.eXMLErrorChange] = 1;
			else 
				if (!IsDescribed()) 
					m_aiChanges[(int)CSCDCodeFile.CCSCodeFile.EChange.eMissingChange] = 1;
				else 
					if (IsWrongFormat()) 
						m_aiChanges[(int)CSCDCodeFile.CCSCodeFile.EChange.eFormatChange] = 1;
					else 
						if (IsModified()) 
							m_aiChanges[(int)CSCDCodeFile.CCSCodeFile.EChange.eModifiedChange] = 1;
						else
							changes = false;

			if (changes)
				m_aiChanges[(int)CSCDCodeFile.CCSCodeFile.EChange.eRelevantChange] = 1;
		}

		private void DetectAndSetParameter()
		{
			int posBegin		= -1;
			int posEnd			= -1;
			int posSeperator	= -1;
			int posLastSpace	= -1;
			int posLastTab		= -1;
			string methodSignature	= null;
			string parameterList	= null;
			string prelastParamElem	= null;
			string[] parameterArray = null;

			if (m_strElement != null && m_strElement.Length > 0) 
			{				
				if (m_aMethodParams == null)
					m_aMethodParams = new ArrayList();

				// delete the constructor, if the method is a constructor
				if (m_strElement.IndexOf(":", 0, m_strElement.Length) > -1)
				{	
					// Cutting at the first colon drops a constructor's ": base(...)" or ":
					// this(...)" initializer, so its parentheses are not taken for the parameter
					// list.
					methodSignature = m_strElement.Substring(0, m_strElement.IndexOf(":", 0, m_strElement.Length));
				}
				else
					methodSignature = m_strElement;

				// The last parentheses before the cut are taken as the parameter list.
				posBegin = methodSignature.LastIndexOf("(", methodSignature.Length) + 1;
				posEnd = methodSignature.LastIndexOf(")", methodSignature.Length);

				// check if the parameter list is available
				// if it is there, put out the parameters
				if (posBegin > -1 && posEnd > -1)
				{	
					parameterList = methodSignature.Substring(posBegin, posEnd - posBegin).Trim(new char[]{' ', '\t'});
					if (parameterList != null && parameterList.Length > 0)
					{
						// now get the parameters
						// divide them by ","
						parameterArray = parameterList.Split(new char[]{','});
						// A comma inside brackets, as in "int[,] a", splits into "int[" and "] a".
						// The open bracket is held back and rejoined with the next piece.
						foreach(string param in parameterArray)
						{
							// An empty char array makes TrimEnd remove trailing whitespace.
							string parameter = param.TrimEnd(new char[]{});
							if (prelastParamElem != null && prelastParamElem.Length > 0)
							{
								parameter = prelastParamElem + "," + parameter;
								prelastParamElem = null;
							}
							if (parameter.IndexOf("[") > -1 && parameter.IndexOf("]") == -1)
							{
								prelastParamElem = parameter;
							}
							else
							{
								CCSMethodParamInfo methodParam = new CCSMethodParamInfo();
								posLastSpace = parameter.LastIndexOf(" ", parameter.Length);
								posLastTab	 = parameter.LastIndexOf("\t", parameter.Length);
								// The name follows the last space or tab. Everything before it,
								// such as the type and ref/out/params, becomes Prefixes. A piece
								// with no whitespace is not recorded.
								posSeperator = posLastSpace > posLastTab ? posLastSpace : posLastTab;
							
								if (posSeperator > -1)
								{
									methodParam.Prefixes = parameter.Substring(0, posSeperator).Trim();
									methodParam.Name = parameter.Substring(posSeperator, parameter.Length - posSeperator).Trim();
									m_aMethodParams.Add(methodParam);

								}
							}
						}
					}
				}
			}
		}
		#endregion
		#endregion
	}
	#endregion
}
