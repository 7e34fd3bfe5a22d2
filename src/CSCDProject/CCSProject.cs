/*
 * Loads a C# project file and builds one CCSCodeFile for each compile item whose path ends in
 * ".cs", in the order the items appear in the file. Both the MSBuild layout (Compile elements) and
 * the older layout (File elements with BuildAction="Compile") are read. The constructor fixes the
 * full path, name and write time and then parses at once; a file that fails to load is reported in
 * a message box and leaves the list empty. The list of code files is the state the other methods
 * share: FileDeleteAllRecoveries and Close pass through to every code file, and Close also empties
 * the list.
 */
namespace CSCDProject
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Collections;
    using System.Windows.Forms;

    using CSCDCodeFile;

    /// <summary>
    /// A C# project file (.csproj) and the parsed C# code files it compiles
    /// </summary>
    internal class CCSProject
    {
        // ############################
        // PUBLIC 
        public CCSProject(string p_strProjectPath)
        {
            // The list is created before ReadProjectFile runs, so even a project that fails to
            // load leaves an empty list, not null, for ParsedCodeFiles, Close and
            // FileDeleteAllRecoveries to walk.
            m_alParsedCodeFiles = new ArrayList();
            // Made absolute so that GetDirectoryName in ReadProjectFile gives a real folder to
            // combine the relative include paths with, even when a bare name such as
            // "Sample.csproj" is passed.
            m_strProjectPath    = System.IO.Path.GetFullPath(p_strProjectPath);
            m_strName           = System.IO.Path.GetFileNameWithoutExtension(m_strProjectPath);
            // Taken before parsing; FileIsModified compares the current write time with this
            // value.
            m_dtFileChange      = System.IO.File.GetLastWriteTime(m_strProjectPath);

            // Parsing happens in the constructor; load errors are shown to the user, not thrown,
            // so the object is always built.
            ReadProjectFile();
        }

        public ArrayList ParsedCodeFiles
        {
            get
            {
                return this.m_alParsedCodeFiles;
            }
        }

        public string Name
        {
            get
            {
                return this.m_strName;
            }
        }

        public bool FileIsModified()
        {
            // Any exception while reading the write time is reported as "not modified".
            try
            {
                // Compares with the write time taken when the project was loaded, as
                // CCSCodeFile.FileIsModified does for a code file.
                if (this.m_dtFileChange != File.GetLastWriteTime(this.m_strProjectPath))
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

        public void FileDeleteAllRecoveries()
        {
            foreach (CCSCodeFile codeFile in this.m_alParsedCodeFiles)
            {
                codeFile.FileDeleteAllRecoveries();
            }
        }

        /// <summary>
        /// The flag is handed to each code file's Clear; the list is emptied only afterwards, so
        /// every file is cleared before the project drops it.
        /// </summary>
        public void Close(bool p_bRemoveRecoveryIfRequested)
        {
            foreach (CCSCodeFile codeFile in this.m_alParsedCodeFiles)
            {
                codeFile.Clear(p_bRemoveRecoveryIfRequested);
            }
            this.m_alParsedCodeFiles.Clear();
        }

        //#############################
        //PRIVATE
        private void ReadProjectFile()
        {
            XmlDocument oProject       = new XmlDocument();
            string      strProjectDir  = System.IO.Path.GetDirectoryName(this.m_strProjectPath);
            string      strPath        = null;
            string      strType        = null;

            try
            {
                // With no resolver, Load fetches no external DTD or entity the project file refers
                // to.
                oProject.XmlResolver = null;
                oProject.Load(this.m_strProjectPath);
            }
            catch (System.Exception exception)
            {
                // The exception text is the only report of a failed load; the method then returns
                // with nothing added.
                MessageBox.Show(exception.Message, 
                     "Warning",
                     MessageBoxButtons.OK, 
                     MessageBoxIcon.Warning); 
                return;
            }

            // Every element in document order, so the files keep the project's order.
            foreach (XmlElement element in oProject.GetElementsByTagName("*"))
            {
                // Reset for every element, so an element of neither kind leaves an empty path and
                // fails the ".cs" test below.
                strPath = "";
                strType = "";

                // MSBuild: <Compile Include="a.cs"><SubType>Code</SubType></Compile>
                if (element.LocalName == "Compile")
                {
                    // GetAttribute gives an empty string when the attribute is absent, so a
                    // Compile element without Include is skipped by the ".cs" test.
                    strPath = element.GetAttribute("Include");
                    foreach (XmlNode child in element.ChildNodes)
                    {
                        // LocalName ignores any namespace prefix, so project files that declare
                        // the MSBuild namespace match too; if several SubType children exist, the
                        // last one wins.
                        if (child.LocalName == "SubType")
                        {
                            strType = child.InnerText;
                        }
                    }
                }
                // Visual Studio .NET 2003: <File RelPath="a.cs" SubType="Code" BuildAction="Compile" />
                else if (element.LocalName == "File" &&
                    element.GetAttribute("BuildAction") == "Compile")
                {
                    strPath = element.GetAttribute("RelPath");
                    strType = element.GetAttribute("SubType");
                }

                // Case is ignored, so "Form.CS" counts; compile items of other types are skipped.
                if (strPath.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
                {
                    // Project files store backslashes; on a system whose separator is '/',
                    // "Sub\a.cs" becomes "Sub/a.cs", while on Windows the text is unchanged.
                    strPath = strPath.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                    // The SubType is passed on as read, an empty string when the item names none.
                    this.m_alParsedCodeFiles.Add(new CCSCodeFile(System.IO.Path.Combine(strProjectDir, strPath), strType));
                }
            }
        }

        // ############################
        // VARIABLES ...
        private   ArrayList        m_alParsedCodeFiles;
        /// <summary>
        /// Write time of the project file when it was loaded.
        /// </summary>
        private   DateTime         m_dtFileChange;
        private   string           m_strProjectPath;
        private   string           m_strName;
    }
}
