/*
 * Loads one C# source file, turns all its line endings into CRLF, and walks the lines once to cut
 * the file into an ordered run of elements: a file header, type and member declarations each with
 * their documentation comment, and plain text between them. Each element becomes an info object
 * stored in a hashtable under consecutive integer keys, and later members read them back by key to
 * count changes, derive the file state, list the parts that need work or build new file content.
 * Declaration kinds are told apart by text rules on trimmed lines, with some state carried from
 * line to line: the class names seen so far, whether an interface body is open and whether an
 * attribute is still open. Writing first moves the file to a numbered backup beside it; later
 * calls can restore the newest backup or delete them all. The line array lives only during
 * construction, so all parsing happens there.
 */
namespace CSCDCodeFile
{
    using System;
    using System.Text;
    using System.IO;
    using System.Collections;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    using CSCDElement;
    using CSCDUserSettings;

    /// <summary>
    /// An instance stays tied to one path for its whole life; its public members read or act on the
    /// element table built at construction, and FileCreate, FileRecover and the backup helpers all
    /// work on that same path and its directory.
    /// </summary>
    internal class CCSCodeFile
    {
        // ############################
        // PUBLIC 
        public CCSCodeFile(string p_strFilePath,
                           string p_strFileType)
        {
            // Every field is reset before use; the element table must exist before Parse, since
            // each Parse*Info method adds to it by key.
            m_htParsedElementInfos = new Hashtable();
            m_iParsedElementOrder  = 0;
            m_astrCodeLines        = null;
            m_alClassNames         = null;
            m_strFileType          = null;
            m_strFilePath          = null;
            m_strFileDirectory     = null;
            m_strFilename          = null;
            m_bInterfaceScope      = false;
            m_bIsAttribute         = false;

            m_strFilePath          = System.IO.Path.GetFullPath(p_strFilePath);
            m_strFilename          = System.IO.Path.GetFileName(p_strFilePath);
            m_strFileDirectory     = System.IO.Path.GetDirectoryName(m_strFilePath);
            m_strFileType          = p_strFileType;

            // The write time is taken before the file is read, so FileIsModified later reports any
            // write made after this load, including the one FileCreate makes.
            FileGetLastWriteTime(m_strFilePath);

            // The configuration must be in place before Parse, which asks it which element types
            // are active, whether header or CVS handling applies, which exclude patterns exist and
            // which date window to use.
            this.m_oConfig = CCSCDConfig.GetInstance();

            ReadCodeFile();

            if (m_htParsedElementInfos == null)
            {
                m_htParsedElementInfos = new Hashtable();
            }

            // At this point m_aiChanges is still null, so State gives eError only when the write
            // time or the file could not be read, and eOK otherwise, in which case parsing runs.
            if (this.State.Equals(EState.eError) == false)
            {
                Parse();
            }

            // Every element keeps its own text, so the lines are no longer needed once parsing is
            // done; ReadCodeFile is private and only called above, so they are never reloaded.
            m_astrCodeLines = null;
            System.GC.Collect();
        }

        /// <summary>
        /// Returns the live table, not a copy; its keys are the ints 0 to Count - 1 in file order,
        /// and the index loops in GetChanges, GetNewFileContent and GetInvalidParts rely on those
        /// keys staying contiguous.
        /// </summary>
        public Hashtable ParsedObjectInfos
        {
            get
            {
                return this.m_htParsedElementInfos;
            }
        }

        public string FileType
        {
            get
            {
                return this.m_strFileType;
            }
        }

        /// <summary>
        /// The stored state is recomputed on each read unless it is eError, which stays once set.
        /// The counts come from m_aiChanges, which only GetChanges fills, so before GetChanges has
        /// been read the result is eOK. Example: relevant 3, XML 0 and modified 3 gives eModified;
        /// relevant 3 and modified 2 gives eIncomplete; relevant 2 with one XML error gives
        /// eXMLError.
        /// </summary>
        public EState State
        {
            get
            {
				if (this.m_eState.Equals(EState.eError) == false)
                {
                    if (this.m_aiChanges != null &&
                        this.m_aiChanges[(int)EChange.eRelevantChange] > 0)
                    {
                        if (this.m_aiChanges[(int)EChange.eXMLErrorChange] > 0)
                        {
                            this.m_eState = EState.eXMLError;
                        }
                        else if (this.m_aiChanges[(int)EChange.eRelevantChange] ==
                            this.m_aiChanges[(int)EChange.eModifiedChange])
                        {
                            this.m_eState = EState.eModified;
                        }
                        else
                        {
                            this.m_eState = EState.eIncomplete;
                        }
                    }
                    else
                    {
                        this.m_eState = EState.eOK;
                    }
                }

                return this.m_eState;
            }
            // Any value set here other than eError is replaced on the next read by the one
            // computed from the counts.
            set
            {
                this.m_eState = value;
            }
        }

        public string StateString
        {
            get
            {
                // Drops the leading e of the enum name: eOK gives OK and eXMLError gives XMLError.
                return this.State.ToString().Substring(1);
            }
        }

        public string FilePath
        {
            get
            {
                return this.m_strFilePath;
            }
        }

        public string Filename
        {
            get
            {
                return this.m_strFilename;
            }
        }

        public string Changer
        {
            get
            {
                // An empty string is returned when the header named neither a changer nor an
                // author, the only case in which m_strChanger stays null.
                if (m_strChanger == null)
                {
                    return "";
                }

                return this.m_strChanger;
            }
        }

        internal string Author
        {
            get
            {
                // m_strAuthor is null when no header info was built, or when the header had no
                // author and its changer was null.
                if (m_strAuthor == null)
                {
                    return "";
                }

                return this.m_strAuthor;
            }
        }

        public int ParsedData
        {
            get
            {
                // Only typed elements count; the text pieces between them are left out, so a file
                // parsed into text alone gives 0.
                int   iParsedData = 0;

                if (this.m_htParsedElementInfos.Count > 0)
                {
                    foreach (CCSBaseInfo info in this.m_htParsedElementInfos.Values)
                    {
                        if (info is CCSTextInfo == false)
                        {
                            iParsedData++;
                        }
                    }
                }

                return iParsedData;
            }
        }

        public int[] GetChanges
        {
            get
            {
                // The counts are built once, on the first read, and cached; nothing resets
                // m_aiChanges, so later changes to the elements do not show here or in State.
                if (this.m_aiChanges == null)
                {
                    this.m_aiChanges = new int[5];

                    int   iIndexCount;
                    object   objElement;
                    CCSBaseInfo baseInfo;

                    // A file with no elements at all still counts one relevant change unless
                    // reading failed, so State then gives eIncomplete: relevant 1, modified 0, XML
                    // 0.
                    if (this.m_htParsedElementInfos.Count == 0)
                    {
                        if (m_eState.Equals(EState.eError) == false)
                        {
                            this.m_aiChanges[(int)EChange.eRelevantChange]++;
                        }
                    }
                    else
                    {
                        // Reads by integer key 0 to Count - 1, which matches the order in which
                        // the Parse*Info methods insert, so the elements are visited in file
                        // order.
                        for (iIndexCount = 0; iIndexCount < this.m_htParsedElementInfos.Count; iIndexCount ++)
                        {
                            objElement = this.m_htParsedElementInfos[iIndexCount];

                            if  (objElement is CCSTextInfo == false)
                            {
                                baseInfo = (CCSBaseInfo)objElement;

                                // Each relevant element adds to at most one kind, tested in the
                                // order XML error, missing, wrong format, modified; a relevant
                                // element that fits none only raises the relevant count, which
                                // keeps State from reaching eModified.
                                if (baseInfo.IsRelevantChange())
                                {
                                    this.m_aiChanges[(int)EChange.eRelevantChange]++;

                                    if (baseInfo.IsXMLErrorChange())
                                    {
                                        this.m_aiChanges[(int)EChange.eXMLErrorChange]++;
                                    }
                                    else if (baseInfo.IsMissingChange())
                                    {
                                        this.m_aiChanges[(int)EChange.eMissingChange]++;
                                    }
                                    else if (baseInfo.IsWrongFormatChange())
                                    {
                                        this.m_aiChanges[(int)EChange.eFormatChange]++;
                                    }
                                    else if (baseInfo.IsModifiedChange())
                                    {
                                        this.m_aiChanges[(int)EChange.eModifiedChange]++;
                                    }
                                }
                            }
                        }
                    }
                }

                return this.m_aiChanges;
            }
        }

        public void FileCreate()
        {
            string       strCodelines      = null;
            FileStream   oFileStream       = null;
            StreamWriter oStreamWriter     = null;

            // The original file is moved to a backup before writing. If the backup fails, nothing
            // is written and the state becomes eError. If writing fails, the file has already been
            // moved away and the state becomes eError.
            if (this.m_strFilePath              != null &&
                this.m_htParsedElementInfos     != null &&
                this.m_htParsedElementInfos.Count > 0  &&
                this.FileBackup())
            {
                try
                {
                    // FileMode.Create makes a new file at the path, which FileBackup has just
                    // emptied by moving the file away.
                    oFileStream   = new FileStream(this.m_strFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
    				// The encoding FileRead found (from the byte order mark, else Encoding.Default)
    				// is written again, so the file keeps its encoding and its mark.
    				oStreamWriter = new StreamWriter(oFileStream, this.m_oEncoding);
                    // The content is built only after the file is opened, so an exception from any
                    // element's output generation also lands in the catch and sets eError, while
                    // the backup keeps the text as read.
                    strCodelines  = this.GetNewFileContent();
                    oStreamWriter.Write(strCodelines);
                }
                catch (System.Exception)
                {
                    this.State = EState.eError;
                }
                finally
                {
                    // Closing the writer flushes its buffered text; it is closed before the stream
                    // it wraps.
                    if (oStreamWriter != null)
                    {
                        oStreamWriter.Close();
                    }
                    if (oFileStream != null)
                    {
                        oFileStream.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Joins every element's text in key order; since the elements cover the lines in sequence,
        /// this rebuilds the whole file. Text elements always use their generated output; a typed
        /// element whose Element value matches an exclude pattern falls back to its OriginalInput,
        /// so excluded declarations keep their text as read. An empty table gives null.
        /// </summary>
        public string GetNewFileContent()
        {
            string        strCodeLines   = null;
            string        strNewCodeLine = null;
            CCSBaseInfo   baseInfo;

            for (int indexCount = 0; indexCount < this.m_htParsedElementInfos.Count; indexCount ++)
            {
                baseInfo = (CCSBaseInfo)this.m_htParsedElementInfos[indexCount];
                strNewCodeLine = baseInfo.GenerateCorrectOutput();
                if (baseInfo is CCSTextInfo == false)
                {
                    if (this.ContainsExcludes(baseInfo.Element))
                    {
                        strNewCodeLine = baseInfo.OriginalInput;
                    }
                }

                strCodeLines += strNewCodeLine;
            }

            return strCodeLines;
        }

        /// <summary>
        /// Replaces the file at this path with the given backup by delete then move, so the backup
        /// name no longer exists afterwards. Any exception gives false with its message in
        /// p_strError, which is left as it was on success.
        /// </summary>
        public bool FileRecover(string p_strPath,
                              ref string p_strError)
        {
            try
            {
                System.IO.File.Delete(m_strFilePath);
                System.IO.File.Move(p_strPath, m_strFilePath);
                return true;
            }
            catch (System.Exception exception)
            {
                p_strError = exception.Message;
                return false;
            }
        }

        public void FileDeleteAllRecoveries()
        {
            // FileBackupName with * gives the backup pattern; keeping only its file name yields a
            // mask such as ~Foo.cs.*.tmp for Directory.GetFiles in this file's directory.
            string mask      = System.IO.Path.GetFileName(this.FileBackupName("*"));
            string[] astrFileToDelete = System.IO.Directory.GetFiles(this.m_strFileDirectory, mask);

            foreach (string element in astrFileToDelete)
            {
                try
                {
                    System.IO.File.Delete(element);
                }
				catch (System.Exception exception)
				{
					// A backup that cannot be deleted is reported to the user and skipped, and the
					// loop goes on with the rest.
					MessageBox.Show("File " + element + 
						            " can not be deleted!\n" +
						            exception.Message, 
									"Warning",
						 			MessageBoxButtons.OK, 
							        MessageBoxIcon.Warning); 
				}
            }
        }

        /// <summary>
        /// Compares the current write time with the one taken at construction; any difference,
        /// earlier or later, counts as modified. An exception while reading the time gives false.
        /// </summary>
        public bool FileIsModified()
        {
            try
            {
                if (this.m_dtFileChange != File.GetLastWriteTime(this.m_strFilePath))
                {
                    return true;
                }
            }
            catch(System.Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Builds a report of the text as read of every relevant non-text element, each preceded by
        /// a separator line and followed by CRLF, with one last separator at the end. Example: two
        /// relevant elements give separator, first input, separator, second input, separator.
        /// Leading indentation is then stripped from every line of the report. Reads by key 0 to
        /// Count - 1 like GetChanges.
        /// </summary>
        public string GetInvalidParts()
        {
            string seperator     = "__________________________________________________________________________________________________" + 
                "\r" + "\n";
            string strInvalidParts = "";
            CCSBaseInfo baseInfo;

            for (int indexCount = 0; indexCount < this.m_htParsedElementInfos.Count; indexCount ++)
            {
                object objElem = this.m_htParsedElementInfos[indexCount];
                if (objElem is CCSTextInfo == false)
                {
                    baseInfo = (CCSBaseInfo)objElem;
                    if (baseInfo.IsRelevantChange())
                    {
                        strInvalidParts = strInvalidParts + seperator + baseInfo.OriginalInput + "\r" + "\n";
                    }
                }
            }
            strInvalidParts = strInvalidParts + seperator;

            return this.RemoveLeadingSpaces(strInvalidParts);
        }

        public string RemoveLeadingSpaces(string p_strInput)
        {
            // Example: "  a\r\n\tb" splits into "  a\r" and "\tb" and becomes "a\r\nb\r\n";
            // indentation inside a line is kept, only its start is trimmed.
            string strTemp = "";
            string [] astrLines = p_strInput.Split('\n');

            foreach (string line in astrLines)
            {
                // Each line loses its own trailing CR and gets a CRLF, including the last piece
                // after the final "\n", so the result ends in an extra CRLF.
                strTemp = strTemp + line.TrimStart('\t', ' ').TrimEnd('\r') + "\r" + "\n";
            }

            return strTemp;
        }

        /// <summary>
        /// Returns the backup with the newest write time, not the highest number, or null when none
        /// exists. The comparison is strict, so of two backups with the same time the one listed
        /// first by GetFiles wins.
        /// </summary>
        public string GetLatestRecoveryfilepath()
        {
            string                strRecoveryFile = null;
            string                mask            = System.IO.Path.GetFileName(this.FileBackupName("*"));
            string [] astrRecoveryFiles           = System.IO.Directory.GetFiles(this.m_strFileDirectory, mask);
            System.DateTime dtLatest        = System.DateTime.MinValue;
            System.DateTime dtLastWrite     = System.DateTime.MinValue;

            foreach (string element in astrRecoveryFiles)
            {
                dtLastWrite = System.IO.File.GetLastWriteTime(element);

                if (dtLatest < dtLastWrite)
                {
                    strRecoveryFile = element;
                    dtLatest        = dtLastWrite;
                }
            }

            return strRecoveryFile;
        }
        //#############################
        //PRIVATE
        private void FileGetLastWriteTime(string p_strFullPath)
        {
            if (p_strFullPath != null &&
                p_strFullPath.Length > 0)
            {
                try
                {
                    this.m_dtFileChange = System.IO.File.GetLastWriteTime(p_strFullPath);
                }
                catch (System.Exception)
                {
                    this.State = EState.eError;
                    this.m_dtFileChange = System.DateTime.MinValue;
                }
            }
        }

        private string FileRead()
        {
            string       strCodeLines  = null;
            FileStream   oFileStream   = null;
            StreamReader oStreamReader = null;

            try
            {
                // Files not ending in ".cs" (in any case) give null, and ReadCodeFile then fails
                // on Replace. The exception escapes the constructor.
                if (this.m_strFilePath != null &&
                    this.m_strFilePath.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
                {
                    oFileStream    = new FileStream(this.m_strFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    // This StreamReader overload looks for a byte order mark and uses the encoding
                    // it names; Encoding.Default applies only when there is no mark.
                    oStreamReader  = new StreamReader(oFileStream, System.Text.Encoding.Default);

                    strCodeLines = oStreamReader.ReadToEnd();
                    // CurrentEncoding is read after ReadToEnd because the reader settles the
                    // encoding only on its first read; read earlier it would still report
                    // Encoding.Default.
                    this.m_oEncoding = oStreamReader.CurrentEncoding;
                }
            }
            catch (System.Exception exception)
            {
                // On any read failure the user is warned, the state is set to eError and an empty
                // string is returned, so ReadCodeFile still splits it and the constructor then
                // skips Parse; m_oEncoding stays null.
                MessageBox.Show(exception.Message, 
                     "Warning",
                     MessageBoxButtons.OK, 
                     MessageBoxIcon.Warning); 
                this.State = EState.eError;
                strCodeLines = "";
            }
            finally
            {
                if (oStreamReader != null)
                {
                    oStreamReader.Close();
                }
                if (oFileStream != null)
                {
                    oFileStream.Close();
                }
            }

            return strCodeLines;
        }

        /// <summary>
        /// Splits the text so that each line keeps its CRLF, which lets any run of lines be joined
        /// back into exact file text. Example: a\r\nb\rc becomes a\nb\nc, then a\r\nb\r\nc, splits
        /// into a\r, b\r and c, and the loop turns those into a\r\n, b\r\n and c. The last entry
        /// has no line end, and is empty when the file ends with a line break.
        /// </summary>
        private void ReadCodeFile()
        {
            if (m_astrCodeLines == null)
            {
                string strCodeLines = this.FileRead();
                // The three replacements must run in this order: first CRLF to LF so the CR of a
                // pair is not taken for a lone CR, then lone CR to LF, then every LF to CRLF.
                strCodeLines = strCodeLines.Replace("" +'\r'+'\n', "" + '\n');
                strCodeLines = strCodeLines.Replace('\r', '\n');
                strCodeLines = strCodeLines.Replace("" + '\n', "" +'\r'+'\n');
                m_astrCodeLines = strCodeLines.Split('\n');

                // Splitting on LF leaves a CR at the end of every line but the last; putting LF
                // back after it restores CRLF on each line.
                for(int index = 0; index < m_astrCodeLines.Length; index++)
                {
                    m_astrCodeLines[index] = m_astrCodeLines[index].Replace(""+'\r', ""+'\r'+'\n');
                }
            }
        }

        /// <summary>
        /// Moves the file to the first free backup name, counting up from 1: with ~Foo.cs.1.tmp and
        /// ~Foo.cs.2.tmp present the new backup is ~Foo.cs.3.tmp. After success the file's own path
        /// is empty until FileCreate writes it. Paths not ending in .cs give false without touching
        /// anything, and any exception sets eError.
        /// </summary>
        private bool FileBackup()
        {
            bool   bFileBackupStatus = false;
            int    recoveryCount     = 1;
            string strBackupName     = null;

            if (this.m_strFilePath != null &&
                this.m_strFilePath.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    strBackupName = this.FileBackupName(recoveryCount.ToString());

                    while (File.Exists(strBackupName))
                    {
                        recoveryCount = recoveryCount + 1;
                        strBackupName = this.FileBackupName(recoveryCount.ToString());
                    }
                    File.Move(this.m_strFilePath, strBackupName);
                    bFileBackupStatus = true;
                }
                catch (System.Exception)
                {
                    this.State = EState.eError;
                    bFileBackupStatus = false;
                }
            }

            return bFileBackupStatus;
        }

        /// <summary>
        /// Builds the directory, a forward slash, a tilde, the file name, a dot, the given number
        /// and .tmp; Windows accepts the forward slash as a separator. Passing * yields the search
        /// pattern used by the recovery methods.
        /// </summary>
        private string FileBackupName(string p_strNumber)
        {
            return this.m_strFileDirectory + System.IO.Path.AltDirectorySeparatorChar + "~" + this.m_strFilename + "." + p_strNumber + ".tmp";
        }

        /// <summary>
        /// Walks the lines once; each parse helper moves the index by ref to the last line its
        /// element uses, and the for step then moves to the next line, so each line ends up in one
        /// element. A file of a single line is not parsed and yields no elements. Any exception
        /// stops the walk with a message, and elements already added stay in the table.
        /// </summary>
        private void Parse()
        {
            int iLineIndex;

            try
            {
                if (this.m_astrCodeLines != null &&
                    this.m_astrCodeLines.Length > 1)
                {
                    for (iLineIndex = 0; iLineIndex < m_astrCodeLines.Length; iLineIndex ++)
                    {
                        if (iLineIndex == 0 &&
                            (m_oConfig.IsAreaTypeActivated(CCSBaseInfo.EElementType.eCodeFileHeader) ||
                            m_oConfig.CVSSupport))
                        {
                            this.ParseCodeFileHeader(ref iLineIndex);
                        }
                        else
                        {
                            this.ParseCode(ref iLineIndex);
                        }
                    }
                }
            }
            catch (System.Exception exception)
            {
                MessageBox.Show("Error while parsing file " + m_strFilename + ": " + exception.Message + exception.StackTrace, "Warning");
            }
        }

        private void ParseCodeFileHeader(ref int p_iLineIndex)
        {
            int           iParseIndexStart   = p_iLineIndex;
            int           iParseIndexEnd     = -1;
            int           iDocCommentIndexEnd= -1;
            int           iBetweenIndexEnd   = -1;
            CCSBaseInfo.EElementType eElementType = CCSBaseInfo.EElementType.eText;
            ECommentType  eCommentType       = this.DetectCommentType(p_iLineIndex);

            if (eCommentType == ECommentType.eDocCommMulti || eCommentType == ECommentType.eDocCommSingle)
            {
                this.IterateToCommentEnd(ref p_iLineIndex, eCommentType);
                eElementType = CCSBaseInfo.EElementType.eCodeFileHeader;
            }
            iBetweenIndexEnd = p_iLineIndex;
            switch(eElementType) 
            {
                case CCSBaseInfo.EElementType.eText:
                    this.ParseElement(CCSBaseInfo.EElementType.eCodeFileHeader, -1, -1, -1, -1);
                    break;

                case CCSBaseInfo.EElementType.eCodeFileHeader:
                    p_iLineIndex = p_iLineIndex - 1;
                    iBetweenIndexEnd = p_iLineIndex;
                    break;
            }
            // The local iBetweenIndexEnd fills the parameter for the last line of the area, and
            // iParseIndexEnd, still -1, fills the one for the end of the between part.
            this.ParseElement(eElementType, iParseIndexStart, iBetweenIndexEnd, iDocCommentIndexEnd, iParseIndexEnd);
        }

        /// <summary>
        /// Takes one element starting at the given line, either a blank line, a comment run or a
        /// declaration with its documentation comment, and leaves the index on the element's last
        /// line.
        /// </summary>
        private void ParseCode(ref int p_iLineIndex)
        {
            string        strCodeLine              = "";
            int           iParseIndexStart         = p_iLineIndex;
            int           iParseIndexEnd           = -1;
            int           iDocCommentIndexEnd      = -1;
            int           iBetweenIndexEnd         = -1;
            CCSBaseInfo.EElementType eElementType = CCSBaseInfo.EElementType.eText;

            // Leading and trailing { are trimmed with the whitespace, so a line holding only {
            // counts as empty and becomes a one-line text element, while a lone } goes on to the
            // code checks and ends up as text.
            strCodeLine = m_astrCodeLines[p_iLineIndex].Trim(' ', '\t', '\r', '\n', '{');
            if (strCodeLine.Length > 0)
            {
                ECommentType eCommentType = this.DetectCommentType(p_iLineIndex);

                if (eCommentType != ECommentType.eNoComm)
                {
                    // After a documentation comment the next line decides the outcome: code means
                    // the comment belongs to a declaration and its last line is kept in
                    // iDocCommentIndexEnd; a following plain comment is taken along and the whole
                    // run becomes text; another documentation comment ends the run just before it.
                    if (eCommentType == ECommentType.eDocCommMulti || eCommentType == ECommentType.eDocCommSingle)
                    {
                        this.IterateToCommentEnd(ref p_iLineIndex, eCommentType);
                        eCommentType = this.DetectCommentType(p_iLineIndex);
                        switch(eCommentType) 
                        {
                            case ECommentType.eNoComm:
                                iDocCommentIndexEnd = p_iLineIndex - 1;
                                break;
                            case ECommentType.eCommMulti:
                                this.IterateToCommentEnd(ref p_iLineIndex, eCommentType);
                                p_iLineIndex = p_iLineIndex - 1;
                                iBetweenIndexEnd    = p_iLineIndex;
                                break;
                            case ECommentType.eCommSingle:
                                this.IterateToCommentEnd(ref p_iLineIndex, eCommentType);
                                p_iLineIndex = p_iLineIndex - 1;
                                iBetweenIndexEnd    = p_iLineIndex;
                                break;
                            default:
                                p_iLineIndex = p_iLineIndex - 1;
                                iBetweenIndexEnd    = p_iLineIndex;
                                break;
                        }
                    }
                    else
                    {
                        // A plain comment run becomes a text element; the index is stepped back
                        // from the first line after the run to its last line.
                        this.IterateToCommentEnd(ref p_iLineIndex, eCommentType);
                        p_iLineIndex = p_iLineIndex - 1;
                        iBetweenIndexEnd       = p_iLineIndex;
                    }

                    // Only a documentation comment followed by code goes on from here; every other
                    // comment case has just been emitted as text.
                    if (iDocCommentIndexEnd == -1)
                    {
                        this.ParseElement(eElementType, iParseIndexStart, iBetweenIndexEnd, iDocCommentIndexEnd, iParseIndexEnd);
                        return;
                    }
                }

                if (p_iLineIndex < m_astrCodeLines.Length)
                {
                    strCodeLine = m_astrCodeLines[p_iLineIndex].Trim(' ', '\t', '\r', '\n', '{');
                    // Comment removal, then blank lines, then attributes: each step may move the
                    // index forward, so the line that reaches DetectElementType is the first one
                    // holding declaration text. Example: doc comment on indexes 10 to 12,
                    // [Serializable] on 13 and public class Foo on 14 ends with the index on 14.
                    this.RemoveComments(ref strCodeLine);
                    this.IgnoreEmptyLines(ref strCodeLine, ref p_iLineIndex);
                    this.IgnoreAttributes(ref strCodeLine, ref p_iLineIndex);

                    if (iDocCommentIndexEnd > -1 &&
                        iDocCommentIndexEnd < p_iLineIndex - 1)
                    {
                        iParseIndexEnd = p_iLineIndex - 1;
                    }

                    // A line matching an exclude pattern is not classified and stays text.
                    if (ContainsExcludes(strCodeLine) == false)
                    {
                        this.DetectElementType(ref strCodeLine, ref p_iLineIndex, ref eElementType);
                    }
                }
            }

            iBetweenIndexEnd = p_iLineIndex;
            this.ParseElement(eElementType, iParseIndexStart, iBetweenIndexEnd, iDocCommentIndexEnd, iParseIndexEnd);
        }

        /// <summary>
        /// Tests the cleaned line in a fixed order and the first test that passes wins, so private
        /// int x = F(); is a member before IsMethod sees its parentheses. The string is passed by
        /// value to the Is tests, so continuation lines they read only move the index.
        /// </summary>
        private void DetectElementType(ref string p_strCodeline,
                                       ref int    p_iLineIndex,
                                       ref CCSBaseInfo.EElementType p_eElementType)
        {
            this.RemoveKeyWords(ref p_strCodeline);

            // The && binds tighter than ||: a modifier is enough on its own, and the interface
            // scope with its event exclusion only matters for lines without a modifier; all other
            // lines stay text.
            if (this.HasAccessModifier(p_strCodeline) || 
                this.m_bInterfaceScope == true &&
                p_strCodeline.StartsWith("event ") == false)
            {
                this.RemoveAccesModifier(ref p_strCodeline);

                if (this.IsInterface(p_strCodeline))
                {
                    // The flag lets members without access modifiers be classified on the
                    // following lines; enum, struct, class, delegate, constructor and member
                    // matches clear it, while method, indexer and property matches keep it.
                    this.m_bInterfaceScope = true;
                    p_eElementType   = CCSBaseInfo.EElementType.eInterface;
                }
                else if (this.IsEnum(p_strCodeline))
                {
                    if (this.m_bInterfaceScope)
                    {
                        this.m_bInterfaceScope = false;
                    }
                    p_eElementType   = CCSBaseInfo.EElementType.eEnum;
                }
                else if (this.IsStruct(p_strCodeline))
                {
                    if (this.m_bInterfaceScope)
                    {
                        this.m_bInterfaceScope = false;
                    }
                    p_eElementType   = CCSBaseInfo.EElementType.eStruct;
                }
                else if (this.IsClass(p_strCodeline))
                {
                    if (this.m_bInterfaceScope)
                    {
                        this.m_bInterfaceScope = false;
                    }
                    p_eElementType   = CCSBaseInfo.EElementType.eClass;
                    // Class names are collected so that IsConstructor can recognise constructors
                    // on later lines.
                    this.StoreClassName(p_strCodeline);
                }
                else if (this.IsDelegate(p_strCodeline, ref p_iLineIndex))
                {
                    if (this.m_bInterfaceScope)
                    {
                        this.m_bInterfaceScope = false;
                    }
                    p_eElementType = CCSBaseInfo.EElementType.eDelegate;
                }
                else if (this.IsConstructor(p_strCodeline, ref p_iLineIndex))
                {
                    if (this.m_bInterfaceScope)
                    {
                        this.m_bInterfaceScope = false;
                    }
                    p_eElementType = CCSBaseInfo.EElementType.eConstructor;
                }
                else if (this.IsMember(p_strCodeline, ref p_iLineIndex))
                {
                    if (this.m_bInterfaceScope)
                    {
                        this.m_bInterfaceScope = false;
                    }
                    p_eElementType = CCSBaseInfo.EElementType.eMember;
                }
                else if (this.IsMethod(p_strCodeline, ref p_iLineIndex))
                {
                    p_eElementType = CCSBaseInfo.EElementType.eMethod;
                }
                else if (this.IsIndexer(p_strCodeline, ref p_iLineIndex))
                {
                    p_eElementType = CCSBaseInfo.EElementType.eIndexer;
                }
                else if (this.IsProperty(p_strCodeline, ref p_iLineIndex))
                {
                    p_eElementType = CCSBaseInfo.EElementType.eProperty;
                }
                else
                {
                    p_eElementType = CCSBaseInfo.EElementType.eText;
                }
            }
        }

        private ECommentType DetectCommentType(int p_iLineIndex)
        {
            string strLineToCheck = null;

            if (p_iLineIndex < this.m_astrCodeLines.Length)
            {
                strLineToCheck = this.m_astrCodeLines[p_iLineIndex];
                strLineToCheck = strLineToCheck.Trim(' ', '\t', '\r', '\n', '{');

                if (strLineToCheck.Length > 0)
                {
                    if      (strLineToCheck.StartsWith("///"))
                    {
                        return ECommentType.eDocCommSingle;         /// documentation comment line
                    }
                    else if (strLineToCheck.StartsWith("/**"))
                    {
                        return ECommentType.eDocCommMulti;          /** documentation comment block */
                    }
                    else if (strLineToCheck.StartsWith("/*") &&
                        strLineToCheck.IndexOf("*/", 0, strLineToCheck.Length) == -1)
                    {
                        return ECommentType.eCommMulti;             /* multi comment block */
                    }
                    else if (strLineToCheck.StartsWith("//"))
                    {
                        return ECommentType.eCommSingle;            // single comment line
                    }
                }
            }

            return ECommentType.eNoComm;
        }

        private void IterateToCommentEnd(ref int p_iLineIndex,
                                         ECommentType p_eCommentType)
        {
            string strLineToCheck = null;

            if (p_eCommentType != ECommentType.eNoComm)
            {
                p_iLineIndex = p_iLineIndex + 1;
                while (p_iLineIndex < this.m_astrCodeLines.Length)
                {
                    strLineToCheck = this.m_astrCodeLines[p_iLineIndex];
                    strLineToCheck = strLineToCheck.Trim(' ', '\t', '\r', '\n', '{');

                    if (p_eCommentType == ECommentType.eDocCommSingle &&
                        strLineToCheck.StartsWith("///") == false)
                    {
                        break;
                    }
                    if (p_eCommentType == ECommentType.eDocCommMulti &&
                        strLineToCheck.StartsWith("*")  == false &&
                        strLineToCheck.EndsWith("*/") == false)
                    {
                        break;
                    }
                    // if end of multi comment reached, increment iLineIndex for code
                    if (p_eCommentType == ECommentType.eCommMulti &&
                        strLineToCheck.IndexOf("*/", 0, strLineToCheck.Length) > -1)
                    {
                        p_iLineIndex = p_iLineIndex + 1;
                        break;
                    }
                    // A /// line ends a run of // lines, so a documentation comment after plain
                    // comments starts its own element.
                    if (p_eCommentType == ECommentType.eCommSingle &&
                        strLineToCheck.StartsWith("///"))
                    {
                        break;
                    }
                    else if (p_eCommentType == ECommentType.eCommSingle &&
                        strLineToCheck.StartsWith("//") == false)
                    {
                        break;
                    }

                    p_iLineIndex = p_iLineIndex + 1;
                }
            }
        }

        /// <summary>
        /// Tries each configured pattern as a regular expression, with Singleline so that . also
        /// matches line breaks, and stops at the first match. A pattern that throws, such as an
        /// invalid expression, is skipped. No patterns configured means nothing is excluded.
        /// </summary>
        private bool ContainsExcludes(string p_strCodeLine)
        {
            bool        bcontainsExclude = false;

            if (this.m_oConfig.Excludes != null &&
                this.m_oConfig.Excludes.Count > 0)
            {
                foreach (string element in this.m_oConfig.Excludes)
                {
                    try
                    {
                        if (System.Text.RegularExpressions.Regex.Match(p_strCodeLine, element, System.Text.RegularExpressions.RegexOptions.Singleline).Success)
                        {
                            bcontainsExclude = true;
                            break;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            return bcontainsExclude;
        }

        /// <summary>
        /// Finds C#CD: markers followed by a date and reports whether any date lies in the
        /// configured window with both ends included: a date equal to FromDate or ToDate counts, as
        /// does any date strictly between them. The first marker in range ends the search; any
        /// exception ends it with false.
        /// </summary>
        private bool ContainsTodoWithValidDate(string p_strInputText)
        {
            bool                bContainsTodoWithValidDate = false;
            System.DateTime           dtTodoDate       = new DateTime();
            string                strTodoText              = null;
            string                strTodoDate              = null;
            System.Text.RegularExpressions.Match todoMatches = null;
            System.Text.RegularExpressions.Match dateMatches = null;

            try
            {
                // Year is required, and month, day, time and seconds are optional, so "2020" and
                // "2020-01-02 03:04" both match. Because ".*" is greedy, the match takes the last
                // date on the marker's line, and the date is read from the right to take it too.
                todoMatches = System.Text.RegularExpressions.Regex.Match(p_strInputText, @"C#CD:.*(?<year>\d\d\d\d)(-(?<month>\d\d)(-(?<day>\d\d)([ ]{1}(?<hour>\d\d):(?<min>\d\d)(:(?<sec>\d\d))?)?)?)?", System.Text.RegularExpressions.RegexOptions.Multiline);

                while (todoMatches.Success)
                {
                    strTodoText =  p_strInputText.Substring(todoMatches.Index, todoMatches.Length);
                    dateMatches = System.Text.RegularExpressions.Regex.Match(strTodoText, @"(?<year>\d\d\d\d)(-(?<month>\d\d)(-(?<day>\d\d)([ ]{1}(?<hour>\d\d):(?<min>\d\d)(:(?<sec>\d\d))?)?)?)?", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.RightToLeft);
                    strTodoDate = strTodoText.Substring(dateMatches.Index, dateMatches.Length);

                    if (System.DateTime.TryParse(strTodoDate, out dtTodoDate) &&
                        ((m_oConfig.FromDate.CompareTo(dtTodoDate) < 0 &&
                        m_oConfig.ToDate.CompareTo(dtTodoDate) > 0) ||
                        m_oConfig.FromDate.CompareTo(dtTodoDate) == 0 ||
                        m_oConfig.ToDate.CompareTo(dtTodoDate) == 0))
                    {
                        bContainsTodoWithValidDate = true;
                        break;
                    }
                    // Removes the matched text so that the next search finds the following marker.
                    // A marker whose date does not parse, such as a year alone, is skipped.
                    p_strInputText = p_strInputText.Replace(strTodoText, "");
                    todoMatches = System.Text.RegularExpressions.Regex.Match(p_strInputText, @"C#CD:.*(?<year>\d\d\d\d)(-(?<month>\d\d)(-(?<day>\d\d)([ ]{1}(?<hour>\d\d):(?<min>\d\d)(:(?<sec>\d\d))?)?)?)?", System.Text.RegularExpressions.RegexOptions.Multiline);

                }
            }
            catch (System.Exception)
            {
            }
            return bContainsTodoWithValidDate;
        }

        /// <summary>
        /// Each kind test only checks the start of the line: modifiers have already been removed by
        /// RemoveKeyWords and RemoveAccesModifier, so public static class Foo reaches here as class
        /// Foo. The trailing space keeps a name such as classic from matching.
        /// </summary>
        private bool IsInterface(string p_strInputText)
        {
            bool bIsInterface = false;

            if (p_strInputText.StartsWith("interface "))
            {
                bIsInterface = true;
            }

            return bIsInterface;
        }

        private bool IsEnum(string p_strInputText)
        {
            bool bIsEnum = false;

            if (p_strInputText.StartsWith("enum "))
            {
                bIsEnum = true;
            }

            return bIsEnum;
        }

        private bool IsStruct(string p_strInputText)
        {
            bool bIsStruct = false;

            if (p_strInputText.StartsWith("struct "))
            {
                bIsStruct = true;
            }

            return bIsStruct;
        }

        private bool IsClass(string p_strInputText)
        {
            bool bIsClass = false;

            if (p_strInputText.StartsWith("class "))
            {
                bIsClass = true;
            }

            return bIsClass;
        }

        /// <summary>
        /// A delegate whose parameter list opens but does not close on this line pulls in following
        /// lines until one holds ), and the index is left there so the element spans them all.
        /// Reaching the end of the file first gives false, with the index on the last line.
        /// </summary>
        private bool IsDelegate(string p_strInputText,
                                ref int p_iLineIndex)
        {
            bool bIsDelegate = false;

            if (p_strInputText.StartsWith("delegate "))
            {
                bIsDelegate = true;

                if (p_strInputText.IndexOf("(") > -1 &&
                    p_strInputText.IndexOf(")") <= -1)
                {
                    do 
                    {
                        if ((p_iLineIndex + 1) < m_astrCodeLines.Length)
                        {
                            p_iLineIndex = p_iLineIndex + 1;
                            p_strInputText = m_astrCodeLines[p_iLineIndex].Trim(' ', '\t', '\r', '\n', '{');
                        }
                        else
                        {
                            bIsDelegate = false;
                            break;
                        }
                    }
                    while (p_strInputText.IndexOf(")") == -1);
                }
            }

            return bIsDelegate;
        }

        private bool IsConstructor(string p_strInputText, ref int p_iLineIndex)
        {
            bool bIsConstructor = false;
            int iFound          = -1;
            int iEqualSign      = -1;
            int iNew            = -1;

            // Before any class line has been seen nothing counts as a constructor.
            if (this.m_alClassNames != null &&
                this.m_alClassNames.Count > 0)
            {
                foreach (string strClassName in this.m_alClassNames)
                {
                    // The names of all classes seen so far in the file are used, not just the
                    // enclosing one. The name must stand as a whole word right before "(". A line
                    // containing "new" anywhere, also within a word, is never taken as a
                    // constructor.
                    iFound         = System.Text.RegularExpressions.Regex.Match(p_strInputText, @"\b" + System.Text.RegularExpressions.Regex.Escape(strClassName) + @"\s*\(").Success ? 0 : -1;
                    iEqualSign     = p_strInputText.IndexOf("=");
                    iNew           = p_strInputText.IndexOf("new");

                    if (iFound > -1 && iEqualSign == -1 && iNew == -1 && 
                        p_strInputText.IndexOf("(") > -1)
                    {
                        // A name followed by ( with the closing ) on the same line matches at
                        // once; otherwise following lines, stripped of comments, are read until
                        // one holds ). Example: with Foo stored, Foo(int a, on one line and int b)
                        // on the next gives true and leaves the index on the second line.
                        if (p_strInputText.IndexOf(")") > -1)
                        {
                            bIsConstructor = true;
                            break;
                        }
                        do 
                        {
                            if ((p_iLineIndex + 1) < m_astrCodeLines.Length)
                            {
                                p_iLineIndex = p_iLineIndex + 1;
                                p_strInputText = m_astrCodeLines[p_iLineIndex].Trim(' ', '\t', '\r', '\n', '{');
                                this.RemoveComments(ref p_strInputText);
                                bIsConstructor = true;
                            }
                            else
                            {
                                bIsConstructor = false;
                                break;
                            }
                        }
                        while (p_strInputText.IndexOf(")") == -1);
                        break;
                    }
                }
            }

            return bIsConstructor;
        }

        /// <summary>
        /// With =, the member ends on the first line ending in ;, so an initializer over several
        /// lines is taken whole: private int[] a = {, then 1, 2, then 3 }; spans three lines.
        /// Without =, a line ending in ; with no ( counts, such as private int count;. Running out
        /// of lines gives false with the index moved.
        /// </summary>
        private bool IsMember(string p_strInputText, ref int p_iLineIndex)
        {
            bool bIsMember   = false;
            int  iEqualSign  = p_strInputText.IndexOf("=");
            int  iBraceOpen  = p_strInputText.IndexOf("(");

            if (iEqualSign > -1)
            {
                if (p_strInputText.EndsWith(";"))
                {
                    bIsMember = true;
                }
                else
                {
                    do 
                    {
                        if ((p_iLineIndex + 1) < m_astrCodeLines.Length)
                        {
                            p_iLineIndex = p_iLineIndex + 1;
                            p_strInputText = m_astrCodeLines[p_iLineIndex].Trim(' ', '\t', '\r', '\n', '{');
                            this.RemoveComments(ref p_strInputText);
                            bIsMember = true;
                        }
                        else
                        {
                            bIsMember = false;
                            break;
                        }
                    }
                    while (p_strInputText.EndsWith(";") == false);
                }
            }
            else if (iBraceOpen == -1 &&
                p_strInputText.EndsWith(";"))
            {
                bIsMember = true;
            }

            return bIsMember;
        }

        /// <summary>
        /// Inside an interface body only a single line ending in ); counts. Elsewhere a line with (
        /// and no = counts, reading on until a line holds ) when the parameters run over several
        /// lines.
        /// </summary>
        private bool IsMethod(string p_strInputText, ref int p_iLineIndex)
        {
            bool bIsMethod  = false;

            if (this.m_bInterfaceScope)
            {
                if (p_strInputText.EndsWith(");"))
                {
                    bIsMethod = true;
                }
            }
            else
            {
                int iEqualSign  = p_strInputText.IndexOf("=");

                if (p_strInputText.IndexOf("(") > -1 && iEqualSign == -1)
                {
                    if (p_strInputText.IndexOf(")") > -1)
                    {
                        bIsMethod = true;
                    }
                    else
                    {
                        do 
                        {
                            if ((p_iLineIndex + 1) < m_astrCodeLines.Length)
                            {
                                p_iLineIndex = p_iLineIndex + 1;
                                p_strInputText = m_astrCodeLines[p_iLineIndex].Trim(' ', '\t', '\r', '\n', '{');
                                bIsMethod = true;
                            }
                            else
                            {
                                bIsMethod = false;
                                break;
                            }
                        }
                        while (p_strInputText.IndexOf(")") == -1);
                    }
                }
            }

            return bIsMethod;
        }

        /// <summary>
        /// Outside an interface, a line with [ and no = counts, reading on until ] when the
        /// parameter list spans lines; public int this[int i] is an indexer here because it has no
        /// ( for IsMethod to find. Inside an interface the parameter list is read to a line ending
        /// in ], then the following lines are read until one holds }, so the element ends on the
        /// closing brace.
        /// </summary>
        private bool IsIndexer(string p_strInputText, ref int p_iLineIndex)
        {
            bool  bIsIndexer   = false;

            if (this.m_bInterfaceScope)
            {
                if (p_strInputText.IndexOf("[") > -1)
                {
                    if (p_strInputText.EndsWith("]") == false)
                    {
                        do 
                        {
                            if ((p_iLineIndex + 1) < m_astrCodeLines.Length)
                            {
                                p_iLineIndex = p_iLineIndex + 1;
                                p_strInputText = m_astrCodeLines[p_iLineIndex].Trim(' ', '\t', '\r', '\n', '{');
                                this.RemoveComments(ref p_strInputText);
                            }
                            else
                            {
                                bIsIndexer = false;
                                return bIsIndexer;
                            }
                        }
                        while (p_strInputText.EndsWith("]") == false);
                    }

                    do 
                    {
                        if ((p_iLineIndex + 1) < m_astrCodeLines.Length)
                        {
                            p_iLineIndex = p_iLineIndex + 1;
                            p_strInputText = m_astrCodeLines[p_iLineIndex].Trim(' ', '\t', '\r', '\n');
                            this.RemoveComments(ref p_strInputText);
                            bIsIndexer = true;
                        }
                        else
                        {
                            bIsIndexer = false;
                            break;
                        }
                    }
                    while (p_strInputText.IndexOf("}") == -1);
                }
            }
            else
            {
                int iEqualSign  = p_strInputText.IndexOf("=");

                if (p_strInputText.IndexOf("[") > -1 && iEqualSign == -1)
                {
                    if (p_strInputText.IndexOf("]") > -1)
                    {
                        bIsIndexer = true;
                    }
                    else
                    {
                        do 
                        {
                            if ((p_iLineIndex + 1) < m_astrCodeLines.Length)
                            {
                                p_iLineIndex = p_iLineIndex + 1;
                                p_strInputText = m_astrCodeLines[p_iLineIndex].Trim(' ', '\t', '\r', '\n', '{');
                                this.RemoveComments(ref p_strInputText);
                                bIsIndexer = true;
                            }
                            else
                            {
                                bIsIndexer = false;
                                break;
                            }
                        }
                        while (p_strInputText.IndexOf("]") == -1);
                    }
                }
            }

            return bIsIndexer;
        }

        /// <summary>
        /// Outside an interface, a declaration line with none of = ; ( [ is taken as a property,
        /// such as public int Count whose accessors follow, and the declaration part is that one
        /// line. Inside an interface the following lines are read until one holds }, so the
        /// accessor block joins the element.
        /// </summary>
        private bool IsProperty(string p_strInputText, ref int p_iLineIndex)
        {
            bool bIsProperty   = false;

            if (this.m_bInterfaceScope)
            {
                if (p_strInputText.Length > 1 &&
                    p_strInputText.EndsWith(");") == false &&
                    p_strInputText.EndsWith("]") == false &&
                    p_strInputText.IndexOf("}") == -1)
                {
                    do 
                    {
                        if ((p_iLineIndex + 1) < m_astrCodeLines.Length)
                        {
                            p_iLineIndex = p_iLineIndex + 1;
                            p_strInputText = m_astrCodeLines[p_iLineIndex].Trim(' ', '\t', '\r', '\n');
                            this.RemoveComments(ref p_strInputText);
                            bIsProperty = true;
                        }
                        else
                        {
                            bIsProperty = false;
                            break;
                        }
                    }
                    while (p_strInputText.IndexOf("}") == -1);
                }
            }
            else
            {
                int iEqualSign  = p_strInputText.IndexOf("=");
                int iSemicolon  = p_strInputText.IndexOf(";");
                int iBraceOpen  = p_strInputText.IndexOf("(");
                int iSquareOpen = p_strInputText.IndexOf("[");

                if (iEqualSign == -1 &&
                    iSemicolon == -1 &&
                    iBraceOpen == -1 &&
                    iSquareOpen == -1)
                {
                    bIsProperty = true;
                }
            }
            return bIsProperty;
        }

        /// <summary>
        /// Skips attribute text in front of a declaration. A line starting with [ is cut after its
        /// first ], and any leftover is the declaration, so [Obsolete] public void F() yields
        /// public void F(). An attribute filling its line moves on to the next line and tests
        /// again, so stacked attribute lines are all skipped. m_bIsAttribute stays true while an
        /// attribute spans lines, until a line holds ].
        /// </summary>
        private void IgnoreAttributes(ref string p_strInputText, ref int p_iLineIndex)
        {
            int iPos = -1;

            if (this.m_bIsAttribute == false)
            {
                if (p_strInputText.StartsWith("["))
                {
                    this.m_bIsAttribute = true;
                    iPos = p_strInputText.IndexOf("]");
                    if (iPos > -1)
                    {
                        this.m_bIsAttribute = false;
                        // The remainder is trimmed so the declaration starts directly with its
                        // modifier, which HasAccessModifier needs.
                        p_strInputText = p_strInputText.Substring(iPos + 1, 
                                                   p_strInputText.Length - iPos - 1).Trim();
                        if (p_strInputText.Length > 0)
                        {
                            return;
                        }
                    }
                    if ((p_iLineIndex + 1) < m_astrCodeLines.Length)
                    {
                        p_iLineIndex   = p_iLineIndex + 1;
                        p_strInputText = m_astrCodeLines[p_iLineIndex].Trim(' ', '\t', '\r', '\n', '{');
                        this.RemoveComments(ref p_strInputText);
                        this.IgnoreAttributes(ref p_strInputText, ref p_iLineIndex);
                    }
                }
            }
            else
            {
                iPos = p_strInputText.IndexOf("]");
                if (iPos > -1)
                {
                    this.m_bIsAttribute = false;
                    p_strInputText = p_strInputText.Substring(iPos + 1, 
                                               p_strInputText.Length - iPos - 1);
                    if (p_strInputText.Length > 0)
                    {
                        return;
                    }
                }
                if ((p_iLineIndex + 1) < m_astrCodeLines.Length)
                {
                    p_iLineIndex   = p_iLineIndex + 1;
                    p_strInputText = m_astrCodeLines[p_iLineIndex].Trim(' ', '\t', '\r', '\n', '{');
                    this.RemoveComments(ref p_strInputText);
                    this.IgnoreAttributes(ref p_strInputText, ref p_iLineIndex);
                }
            }
        }

        /// <summary>
        /// Moves past lines that are empty or hold only a comment, so a doc comment followed by
        /// blank lines still reaches its declaration; it stops at the last line even if that one is
        /// empty.
        /// </summary>
        private void IgnoreEmptyLines(ref string p_strInputText, ref int p_iLineIndex)
        {
            if (p_strInputText.Length == 0 &&
                (p_iLineIndex + 1) < m_astrCodeLines.Length)
            {
                p_iLineIndex   = p_iLineIndex + 1;
                p_strInputText = m_astrCodeLines[p_iLineIndex].Trim(' ', '\t', '\r', '\n', '{');
                this.RemoveComments(ref p_strInputText);
                this.IgnoreEmptyLines(ref p_strInputText, ref p_iLineIndex);
            }
        }

        /// <summary>
        /// Cuts the lines from p_iParseIndexStart to p_iParseIndexEnd into up to three parts and
        /// hands them to the matching Parse*Info method. strParseArea always gets the full text of
        /// the range as read. A start of -1 leaves every part empty.
        /// </summary>
        private void ParseElement(CCSBaseInfo.EElementType p_eElementType,
                                  int p_iParseIndexStart,
                                  int p_iParseIndexEnd,
                                  int p_iDocCommentIndexEnd,
                                  int p_iBetweenIndexEnd)
        {
            string strTempCodeLine  = "";
            string strParseArea     = "";
            string strDocComment    = "";
            string strBetween       = "";
            string strElement       = "";
            string strTemp          = "";
            
            if (p_iParseIndexStart > -1)
            {
                // A header range is all comment: each line loses its comment markers, such as ///
                // or a leading *, and gets CRLF, so /// <summary> gives <summary>.
                if (p_eElementType == CCSBaseInfo.EElementType.eCodeFileHeader)
                {
                    for (int iParse = p_iParseIndexStart; iParse <= p_iParseIndexEnd; iParse ++)
                    {
                        strTempCodeLine = m_astrCodeLines[iParse];
                        strParseArea    = strParseArea + strTempCodeLine;
                        strTemp         = strTempCodeLine.Trim(' ', '\t', '\r', '\n');
                        strTemp         = System.Text.RegularExpressions.Regex.Replace(strTemp,
                                          @"([ \t]*([/]{3}[ ]{1}|[/]{3}|[/]{1}[*]+[ ]*[*]*|[*]*[ ]*[*]*[ ]*[*]*[ ]*[*]*[ ]*[*]*[ ]*[*]{1}[/]{1}|[*]{1}[ ]{1}|^[ \t]*[*]))", "", RegexOptions.Singleline);
                        strTemp         = strTemp + "\r" + "\n";
                        strDocComment   = strDocComment + strTemp;
                    }
                    strDocComment  = strDocComment.Trim('\r', '\n');
                }
                else if (p_eElementType != CCSBaseInfo.EElementType.eText)
                {
                    for (int iParse = p_iParseIndexStart; iParse <= p_iParseIndexEnd; iParse ++)
                    {
                        strTempCodeLine = m_astrCodeLines[iParse];
                        strParseArea    = strParseArea + strTempCodeLine;

                        // Lines up to the doc end are doc comment, lines after it up to the
                        // between end are the between part, and the rest are the declaration; with
                        // -1 for both, every line is declaration.
                        if (p_iDocCommentIndexEnd > -1 && iParse <= p_iDocCommentIndexEnd)
                        {
                            strTemp       = strTempCodeLine.Trim(' ', '\t', '\r', '\n');
                            strTemp       = System.Text.RegularExpressions.Regex.Replace(strTemp,
                                                                                         @"([ \t]*([/]{3}[ ]{1}|[/]{3}|[/]{1}[*]+[ ]*[*]*|[*]*[ ]*[*]*[ ]*[*]*[ ]*[*]*[ ]*[*]*[ ]*[*]{1}[/]{1}|[*]{1}[ ]{1}|^[ \t]*[*]))", "", RegexOptions.Singleline);
                            strTemp       = strTemp + "\r" + "\n";
                            strDocComment = strDocComment + strTemp;
                        }
                        else if (p_iBetweenIndexEnd > -1 && iParse <= p_iBetweenIndexEnd)
                        {
                            strBetween    = strBetween + strTempCodeLine;
                        }
                        else
                        {
                            strElement     = strElement + strTempCodeLine;
                        }
                    }
                    // Trimming removes the CRLF added after the last doc line and any at the
                    // start.
                    strDocComment  = strDocComment.Trim('\r', '\n');
                }
                else
                {
                    // A text range keeps only the full text; doc comment, between and element
                    // parts stay empty.
                    for (int iParse = p_iParseIndexStart; iParse <= p_iParseIndexEnd; iParse ++)
                    {
                        strParseArea = strParseArea + m_astrCodeLines[iParse];
                    }
                }
            }
                
            if (p_eElementType != CCSBaseInfo.EElementType.eText &&
                this.m_oConfig.IsAreaTypeActivated(p_eElementType))
            {
                // With date parsing on, a documented element with no C#CD: marker dated inside the
                // window is stored as plain text, so only elements carrying such a marker become
                // typed; an element with an empty doc comment becomes typed regardless.
                if (this.m_oConfig.ParseDate && 
                    strDocComment != null    && 
                    strDocComment.Length > 0 &&
                    this.ContainsTodoWithValidDate(strDocComment) == false)
                {
                    this.ParseTextInfo(strParseArea, strDocComment, strBetween, strElement);
                }
                else
                {
                    switch(p_eElementType)
                    {
                        case CCSBaseInfo.EElementType.eClass:
                            this.ParseClassInfo(strParseArea, strDocComment, strBetween, strElement);
                            break;
                        case CCSBaseInfo.EElementType.eCodeFileHeader:
                            this.ParseCodeFileHeaderInfo(strParseArea, strDocComment, strBetween, strElement);
                            break;
                        case CCSBaseInfo.EElementType.eConstructor:
                            this.ParseConstructorInfo(strParseArea, strDocComment, strBetween, strElement);
                            break;
                        case CCSBaseInfo.EElementType.eDelegate:
                            this.ParseDelegateInfo(strParseArea, strDocComment, strBetween, strElement);
                            break;
                        case CCSBaseInfo.EElementType.eEnum:
                            this.ParseEnumInfo(strParseArea, strDocComment, strBetween, strElement);
                            break;
                        case CCSBaseInfo.EElementType.eIndexer:
                            this.ParseIndexerInfo(strParseArea, strDocComment, strBetween, strElement);
                            break;
                        case CCSBaseInfo.EElementType.eInterface:
                            this.ParseInterfaceInfo(strParseArea, strDocComment, strBetween, strElement);
                            break;
                        case CCSBaseInfo.EElementType.eMember:
                            this.ParseMemberInfo(strParseArea, strDocComment, strBetween, strElement);
                            break;
                        case CCSBaseInfo.EElementType.eMethod:
                            this.ParseMethodInfo(strParseArea, strDocComment, strBetween, strElement);
                            break;
                        case CCSBaseInfo.EElementType.eProperty:
                            this.ParsePropertyInfo(strParseArea, strDocComment, strBetween, strElement);
                            break;
                        case CCSBaseInfo.EElementType.eStruct:
                            this.ParseStructInfo(strParseArea, strDocComment, strBetween, strElement);
                            break;
                    }
                }                
            }
            else
            {
                // Text, and any type the configuration does not activate, is stored as a text
                // element holding the same parts.
                this.ParseTextInfo(strParseArea, strDocComment, strBetween, strElement);
            }
            strTempCodeLine = null;
            strParseArea    = null;
            strDocComment   = null;
            strBetween      = null;
            strElement      = null;
            strTemp         = null;
        }

        /// <summary>
        /// When an = comes before the last ;, the initializer between them is kept as written and
        /// only the text before and after is cleaned, so // inside a string literal there survives.
        /// Example: string s = "a//b"; // note splits into string s , = "a//b" and ; // note, which
        /// clean to string s and ;, giving string s= "a//b";.
        /// </summary>
        private void RemoveComments(ref string p_strData)
        {
            int    iEqualSign  = -1;
            int    iSemicolon  = -1;
            string strDataPos1 = null;
            string strDataPos2 = null;
            string strDataPos3 = null;

            if (p_strData != null &&
                p_strData.Length > 0)
            {
                iEqualSign = p_strData.LastIndexOf("=");
                iSemicolon = p_strData.LastIndexOf(";");


                if (iEqualSign > -1 &&
                    iSemicolon > -1 &&
                    iEqualSign < iSemicolon)
                {
                    strDataPos1 = p_strData.Substring(0, iEqualSign);
                    strDataPos2 = p_strData.Substring(iEqualSign, (iSemicolon - iEqualSign));
                    strDataPos3 = p_strData.Substring(iSemicolon, (p_strData.Length - iSemicolon));

                    this.RemoveAllComments(ref strDataPos1);
                    this.RemoveAllComments(ref strDataPos3);

                    p_strData = strDataPos1 + strDataPos2 + strDataPos3;
                }
                else
                {
                    this.RemoveAllComments(ref p_strData);
                }
            }
        }

        /// <summary>
        /// Deletes these words anywhere in the line, not only at its start, then trims, so = new
        /// List() becomes = List(); with them gone, HasAccessModifier sees static public void F()
        /// as public void F(). Each word needs its following space, so one at the very end of the
        /// line is kept.
        /// </summary>
        private void RemoveKeyWords(ref string p_strData)
        {
            p_strData = p_strData.Replace("new ", "");
            p_strData = p_strData.Replace("abstract ", "");
            p_strData = p_strData.Replace("sealed ", "");
            p_strData = p_strData.Replace("extern ", "");
            p_strData = p_strData.Replace("override ", "");
            p_strData = p_strData.Replace("virtual ", "");
            p_strData = p_strData.Replace("static ", "");
            p_strData = p_strData.Replace("const ", "");
            p_strData = p_strData.Replace("readonly ", "");
            p_strData = p_strData.Replace("operator ", "");
            p_strData = p_strData.Replace("volatile ", "");
            p_strData = p_strData.Replace("global ", "");
            p_strData = p_strData.Replace("partial ", ""); // C#2.0
            p_strData = p_strData.Trim('\r', '\n', '\t', ' ');
        }

        /// <summary>
        /// Works like RemoveKeyWords for access modifiers and leaves the kind keyword at the start:
        /// public class Foo becomes class Foo.
        /// </summary>
        private void RemoveAccesModifier(ref string p_strData)
        {
            p_strData = p_strData.Replace("private ", "");
            p_strData = p_strData.Replace("protected ", "");
            p_strData = p_strData.Replace("public ", "");
            p_strData = p_strData.Replace("internal ", "");
            p_strData = p_strData.Trim('\r', '\n', '\t', ' ');
        }

        private void RemoveAllComments(ref string p_strData)
        {
            if (System.Text.RegularExpressions.Regex.Match(p_strData, @"(?<=[/][*])[\D\S]*(?=[*][/])").Success)
            {
                p_strData = System.Text.RegularExpressions.Regex.Replace(p_strData, @"(?<=[/][*])[^*/]*(?=[*][/])", "", System.Text.RegularExpressions.RegexOptions.Multiline);
                p_strData = System.Text.RegularExpressions.Regex.Replace(p_strData, @"([/][*])*([*][/])*", "", System.Text.RegularExpressions.RegexOptions.Multiline);
                if (p_strData.StartsWith("*") && p_strData.EndsWith("*"))
                {
                    p_strData = "";
                }
            }
            if (System.Text.RegularExpressions.Regex.Match(p_strData, @"[^ \t]*[*][/]").Success)
            {
                p_strData = System.Text.RegularExpressions.Regex.Replace(p_strData, @"[^ \t]*[*][/]", "", System.Text.RegularExpressions.RegexOptions.Multiline);
            }
            if (System.Text.RegularExpressions.Regex.Match(p_strData, @"[/]{2}[^\n]*").Success)
            {
                p_strData = System.Text.RegularExpressions.Regex.Replace(p_strData, @"[/]{2}[^\n]*", "", System.Text.RegularExpressions.RegexOptions.Multiline);
            }
            p_strData = p_strData.Trim();
        }

        /// <summary>
        /// Only the start of the line is checked, which is why RemoveKeyWords runs before it. Null
        /// or empty input gives false.
        /// </summary>
        private bool HasAccessModifier(string p_strData)
        {
            bool bHasAccessModifier = false;

            if (p_strData != null && 
                p_strData.Length > 0)
            {
                if (p_strData.StartsWith("public ")    ||
                    p_strData.StartsWith("private ")   ||
                    p_strData.StartsWith("internal ")  ||
                    p_strData.StartsWith("protected "))
                {
                    bHasAccessModifier = true;
                }
            }
            return bHasAccessModifier;
        }

        private void StoreClassName(string p_strClassDeclaration)
        {
            string strClassName = "";
            int iClass          = -1;

            if (p_strClassDeclaration != null &&
                p_strClassDeclaration.Length > 0)
            {
                // The declaration starts with "class " (see IsClass), and the + 5 skips that word.
                // The name ends before a base list, type parameters or a where clause.
                iClass = p_strClassDeclaration.IndexOf("class") + 5;
                if (iClass > -1)
                {
                    strClassName = p_strClassDeclaration.Substring(iClass, 
                        p_strClassDeclaration.Length - iClass);
                    strClassName = strClassName.Trim(' ', '\t');
                    // Example: class Foo<T> : Bar gives Foo<T> : Bar after the skip and trim, and
                    // the cut at < leaves Foo.
                    if (strClassName.IndexOfAny(new char[]{':', '<', ' ', '\t'}) > -1)
                    {
                        strClassName = strClassName.Substring(0, 
                            strClassName.IndexOfAny(new char[]{':', '<', ' ', '\t'}));
                        strClassName = strClassName.Trim(' ', '\t');
                    }
                }
            }

            if (this.m_alClassNames == null)
            {
                this.m_alClassNames = new ArrayList();
            }
            // Added even when empty. IsConstructor then matches any word before "(", so any line
            // with "(" and no "=" or "new" counts as a constructor once an empty name is stored.
            this.m_alClassNames.Add(strClassName);
        }

        private void ParseCodeFileHeaderInfo(string p_strParseArea,
                                                   string p_strDocComment,
                                                   string p_strBetween,
                                                   string p_strElement)
        {
            CCSCodeFileHeaderInfo codeFileHeaderInfo = null;

            codeFileHeaderInfo = new CCSCodeFileHeaderInfo(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, CCSBaseInfo.EElementType.eCodeFileHeader);

            if (codeFileHeaderInfo.Author != null &&
                codeFileHeaderInfo.Author.Length > 0)
            {
                m_strAuthor = codeFileHeaderInfo.Author;
            }
            else
            {
                m_strAuthor = codeFileHeaderInfo.Changer;
            }

            if (codeFileHeaderInfo.Changer != null &&
                codeFileHeaderInfo.Changer.Length > 0)
            {
                m_strChanger = codeFileHeaderInfo.Changer;
            }
            else if (codeFileHeaderInfo.Author != null &&
                codeFileHeaderInfo.Author.Length > 0)
            {
                m_strChanger = codeFileHeaderInfo.Author;
            }

            // Keys come from m_iParsedElementOrder, which every Parse*Info method uses and then
            // increments, so keys run 0, 1, 2 and so on in file order with no gaps, as the index
            // loops elsewhere require.
            this.m_htParsedElementInfos.Add(this.m_iParsedElementOrder, 
                                            codeFileHeaderInfo);
            this.m_iParsedElementOrder++;
        }

        /// <summary>
        /// Text elements get no author, unlike the typed ones below.
        /// </summary>
        private void ParseTextInfo(string p_strParseArea,
                                         string p_strDocComment,
                                         string p_strBetween,
                                         string p_strElement)
        {
            CCSTextInfo textInfo = new CCSTextInfo(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, CCSBaseInfo.EElementType.eText);

            this.m_htParsedElementInfos.Add(this.m_iParsedElementOrder, 
                                            textInfo);
            this.m_iParsedElementOrder++;
        }

        private void ParseInterfaceInfo(string p_strParseArea,
                                              string p_strDocComment,
                                              string p_strBetween,
                                              string p_strElement)
        {
            CCSInterfaceInfo interfaceInfo = new CCSInterfaceInfo(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, CCSBaseInfo.EElementType.eInterface);

            // Each typed element gets the file author taken from the header, or null when no
            // header info was built.
            interfaceInfo.Author = this.m_strAuthor;
            this.m_htParsedElementInfos.Add(this.m_iParsedElementOrder, 
                                            interfaceInfo);
            this.m_iParsedElementOrder++;
        }

        private void ParseEnumInfo(string p_strParseArea,
                                         string p_strDocComment,
                                         string p_strBetween,
                                         string p_strElement)
        {
            CCSEnumInfo enumInfo = new CCSEnumInfo(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, CCSBaseInfo.EElementType.eEnum);

            enumInfo.Author = this.m_strAuthor;
            this.m_htParsedElementInfos.Add(this.m_iParsedElementOrder, 
                                            enumInfo);
            this.m_iParsedElementOrder++;
        }

        private void ParseClassInfo(string p_strParseArea,
                                          string p_strDocComment,
                                          string p_strBetween,
                                          string p_strElement)
        {
            CCSClassInfo classInfo = new CCSClassInfo(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, CCSBaseInfo.EElementType.eClass);

            classInfo.Author = this.m_strAuthor;
            this.m_htParsedElementInfos.Add(this.m_iParsedElementOrder, 
                                            classInfo);
            this.m_iParsedElementOrder++;
        }

        private void ParseStructInfo(string p_strParseArea,
                                           string p_strDocComment,
                                           string p_strBetween,
                                           string p_strElement)
        {
            CCSStructInfo structInfo = new CCSStructInfo(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, CCSBaseInfo.EElementType.eStruct);

            structInfo.Author = this.m_strAuthor;
            this.m_htParsedElementInfos.Add(this.m_iParsedElementOrder, 
                                            structInfo);
            this.m_iParsedElementOrder++;
        }

        private void ParseMethodInfo(string p_strParseArea,
                                           string p_strDocComment,
                                           string p_strBetween,
                                           string p_strElement)
        {
            CCSMethodInfo methodInfo = new CCSMethodInfo(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, CCSBaseInfo.EElementType.eMethod);

            methodInfo.Author = this.m_strAuthor;
            this.m_htParsedElementInfos.Add(this.m_iParsedElementOrder, 
                                            methodInfo);
            this.m_iParsedElementOrder++;
        }

        private void ParseConstructorInfo(string p_strParseArea,
                                                string p_strDocComment,
                                                string p_strBetween,
                                                string p_strElement)
        {
            CCSConstructorInfo constructorInfo = new CCSConstructorInfo(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, CCSBaseInfo.EElementType.eConstructor);

            constructorInfo.Author = this.m_strAuthor;
            this.m_htParsedElementInfos.Add(this.m_iParsedElementOrder, 
                                            constructorInfo);
            this.m_iParsedElementOrder++;
        }

        private void ParseDelegateInfo(string p_strParseArea,
                                             string p_strDocComment,
                                             string p_strBetween,
                                             string p_strElement)
        {
            CCSDelegateInfo delegateInfo = new CCSDelegateInfo(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, CCSBaseInfo.EElementType.eDelegate);

            delegateInfo.Author = this.m_strAuthor;
            this.m_htParsedElementInfos.Add(this.m_iParsedElementOrder, 
                                            delegateInfo);
            this.m_iParsedElementOrder++;
        }

        private void ParseMemberInfo(string p_strParseArea,
                                           string p_strDocComment,
                                           string p_strBetween,
                                           string p_strElement)
        {
            CCSMemberInfo memberInfo = new CCSMemberInfo(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, CCSBaseInfo.EElementType.eMember);

            memberInfo.Author = this.m_strAuthor;
            this.m_htParsedElementInfos.Add(this.m_iParsedElementOrder, 
                                            memberInfo);
            this.m_iParsedElementOrder++;
        }

        private void ParsePropertyInfo(string p_strParseArea,
                                             string p_strDocComment,
                                             string p_strBetween,
                                             string p_strElement)
        {
            CCSPropertyInfo propertyInfo = new CCSPropertyInfo(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, CCSBaseInfo.EElementType.eProperty);

            propertyInfo.Author = this.m_strAuthor;
            this.m_htParsedElementInfos.Add(this.m_iParsedElementOrder, 
                                            propertyInfo);
            this.m_iParsedElementOrder++;
        }

        private void ParseIndexerInfo(string p_strParseArea,
                                            string p_strDocComment,
                                            string p_strBetween,
                                            string p_strElement)
        {
            CCSIndexerInfo indexerInfo = new CCSIndexerInfo(p_strParseArea, p_strDocComment, p_strBetween, p_strElement, CCSBaseInfo.EElementType.eIndexer);

            indexerInfo.Author = this.m_strAuthor;
            this.m_htParsedElementInfos.Add(this.m_iParsedElementOrder, 
                                            indexerInfo);
            this.m_iParsedElementOrder++;
        }

        // ############################
        // CLEAR 
        internal void Clear(bool p_bRemoveRecoveryIfRequested)
        {
            // Recovery files are deleted only when the configuration allows it and the caller asks
            // for it. The element table is set to null afterwards, so ParsedData,
            // GetNewFileContent, GetInvalidParts and a first read of GetChanges must come before
            // Clear.
            if (this.m_oConfig.AutoDeleteRecoveryFiles)
            {
                if (p_bRemoveRecoveryIfRequested)
                {
                    this.FileDeleteAllRecoveries();
                }
            }

            this.m_astrCodeLines = null;
            this.m_htParsedElementInfos.Clear();
            this.m_htParsedElementInfos = null;
        }

        // ############################
        // ENUMS ...
        internal enum EChange
        {
            /// <summary>
            /// Slot 0 counts every relevant change and slots 1 to 4 split them by kind; new int[5]
            /// in GetChanges matches these five values.
            /// </summary>
            eRelevantChange = 0,
            eMissingChange  = 1,
            eModifiedChange = 2,
            eFormatChange   = 3,
            eXMLErrorChange   = 4
        }

        private enum ECommentType
        {
            eDocCommSingle  = 0,
            eDocCommMulti   = 1,
            eCommSingle     = 2,
            eCommMulti      = 3,
            eNoComm         = 4
        }

        internal enum EState
        {
            /// <summary>
            /// eOK, eModified, eIncomplete and eXMLError are derived by State from the change
            /// counts, while eError is only set directly and then stays.
            /// </summary>
            eOK         = 0,
            eModified   = 1,
            eIncomplete = 2,
            eError      = 3,
            eXMLError   = 11
        }

        // ############################
        // VARIABLES ...
        private   int[]            m_aiChanges;
        /// <summary>
        /// Shared configuration from GetInstance, read while parsing, when building output and by
        /// Clear.
        /// </summary>
        private   CCSCDConfig      m_oConfig;
        /// <summary>
        /// Parsed elements keyed 0 to Count - 1 in file order; null after Clear.
        /// </summary>
        private   Hashtable        m_htParsedElementInfos;
        /// <summary>
        /// Write time at load, compared by FileIsModified.
        /// </summary>
        private   DateTime         m_dtFileChange;
        private   int              m_iParsedElementOrder;
        /// <summary>
        /// File lines, each ending in CRLF except the last; filled and used only during
        /// construction.
        /// </summary>
        private   string[]         m_astrCodeLines;
        /// <summary>
        /// Names of every class seen so far in the file, null until the first one.
        /// </summary>
        private   ArrayList        m_alClassNames;
        private   string           m_strFileType;
        private   EState           m_eState;
        private   string           m_strFilePath;
        private   string           m_strFileDirectory;
        private   string           m_strFilename;
        private   string           m_strChanger;
        private   string           m_strAuthor;
        /// <summary>
        /// True from an interface line until a later enum, struct, class, delegate, constructor or
        /// member line.
        /// </summary>
        private   bool             m_bInterfaceScope;
        /// <summary>
        /// True while an attribute opened with [ has not yet been closed by ].
        /// </summary>
        private   bool             m_bIsAttribute;
        /// <summary>
        /// Encoding found while reading, used again for writing; null if reading failed.
        /// </summary>
        private   Encoding         m_oEncoding;
    }
}
