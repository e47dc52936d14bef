/*
 * Saves an object as an XML file through XmlSerializer and reads it back, at a path fixed when the
 * instance is made. Both constructors end in cls_XML_init, which joins folder, name and extension
 * into the full path. Save, Read and FileExist first clear a shared error text; on failure they
 * set it to the exception message and return false. ShowError then displays that text. Save can
 * first rename the current file to a '.old' copy.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;


namespace Telmetec.Xml
{
    public class cls_XML
    // ===================================================================
    //   #Private variables
    //
    {
        /// <summary>
        /// When true, Save keeps the previous file as the full name plus '.old' before writing;
        /// KeepOld can change it after construction.
        /// </summary>
        private bool _bSaveKeep_Old = false;
        private string _sDir = "";
        private string _sFile_Name = "";
        private string _sFile_Extension = "";
        private string _sFile_FullName = "";
        /// <summary>
        /// Message of the last failure in FileExist, Save or Read; it is empty after a success,
        /// since each of them resets it first.
        /// </summary>
        private string _sError = "";



        // ===================================================================
        //   #New instance
        //
        #region 

        public cls_XML(string this_FileName, string this_Extension, bool this_BackupOld)
        {
            try
            {
                // Splits a full path into folder, name and extension. With a blank extension,
                // 'C:\data\cfg.txt' gives 'C:\data', 'cfg' and '.txt', so the full name is
                // unchanged; with extension 'xml' it becomes 'C:\data\cfg.xml'.
                System.IO.FileInfo l_File = new System.IO.FileInfo(this_FileName);

                string l_Dir = l_File.DirectoryName;
                string l_Name = l_File.Name;

                if (string.IsNullOrWhiteSpace(this_Extension))
                {
                    this_Extension = l_File.Extension;
                }

                if (!string.IsNullOrEmpty(l_File.Extension))
                {
                    l_Name = l_Name.Replace(l_File.Extension, "");
                }

                cls_XML_init(l_Dir, l_Name, this_Extension, this_BackupOld);
            }
            catch(Exception)
            {
                // Any failure in this constructor, including the argument checks in cls_XML_init,
                // surfaces as this single ArgumentException, without the original as inner
                // exception.
                throw new System.ArgumentException("'this_FileName' is not a valid file name.", "cls_XML");
            }
        }

        public cls_XML(string this_Dir, string this_File, string this_Extension, bool this_BackupOld)
        {
            cls_XML_init(this_Dir, this_File, this_Extension, this_BackupOld);
        }

        private void cls_XML_init(string this_Dir, string this_File, string this_Extension, bool this_BackupOld)
        {
            String l_Filename = null;

            if (string.IsNullOrEmpty(this_Dir))
            {
                throw new System.ArgumentException("'this_Dir' is nothing or empty.", "this_Dir");
            }

            if (string.IsNullOrEmpty(this_File))
            {
                throw new System.ArgumentException("'this_File' is nothing or empty.", "this_File");
            }

            _sDir = this_Dir;
            _sFile_Name = this_File;
            _sFile_FullName = "";
            _sError = "";
            // A backslash is put between folder and name unless the folder already ends in one.
            l_Filename = _sDir + (_sDir.EndsWith("\\") ? "" : "\\") + _sFile_Name;

            // A blank extension defaults to '.xml'; any other gets a leading dot if it lacks one,
            // so name 'cfg' with 'json' gives 'cfg.json'.
            if (string.IsNullOrWhiteSpace(this_Extension))
            {
                _sFile_Extension = ".xml";
            }
            else
            {
                if (!this_Extension.StartsWith("."))
                {
                    this_Extension = "." + this_Extension;
                }
                _sFile_Extension = this_Extension;
            }

            _sFile_FullName = l_Filename + _sFile_Extension;
            _bSaveKeep_Old = this_BackupOld;
        }

        #endregion



        /// <summary>
        /// Shows the last error, if any, under this_Title. With this_ClearError the text is emptied
        /// even when nothing was shown.
        /// </summary>
        public void ShowError(string this_Title, bool this_ClearError)
        {
            if (!string.IsNullOrWhiteSpace(_sError))
            {
                System.Windows.Forms.MessageBox.Show(_sError, this_Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            if (this_ClearError)
            {
                _sError = "";
            }
        }



        /// <summary>
        ///   #Return true if file eXists
        /// </summary>
        /// <returns>true if file eXists</returns>
        public bool FileExist()
        {
            Boolean l_bOk = false;

            _sError = "";
            try
            {
                l_bOk = System.IO.File.Exists(_sFile_FullName);
            }
            catch (Exception ex)
            {
                l_bOk = false;
                _sError = ex.Message;
            }

            return l_bOk;
        }



        /// <summary>
        ///   #Save a file in XML format from any object
        /// </summary>
        /// <param name="this_Object">Object to be saved in XML format</param>
        /// <returns>True on success or False otherwise</returns>
        public bool Save(object this_Object)
        {
            Boolean l_bOk = false;

            _sError = "";

            // First, backup old .xml file if it already exist
            try
            {
                // File.Move fails when the target exists, so an earlier '.old' copy is deleted
                // first. Any failure here is ignored and the save goes on; by then the current
                // file may already be renamed to '.old'.
                if (_bSaveKeep_Old && System.IO.File.Exists(_sFile_FullName))
                {
                    if (System.IO.File.Exists(_sFile_FullName + ".old"))
                    {
                        System.IO.File.Delete(_sFile_FullName + ".old");
                    }
                    System.IO.File.Move(_sFile_FullName, (_sFile_FullName + ".old"));
                }
            }
            catch (Exception)
            {
            }

            // Save new file .xml
            try
            {
                // Serialize your Instance to create your XML FILE
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(this_Object.GetType());
                // StreamWriter creates the file or overwrites it. The serializer is built for the
                // object's runtime type, so Read must be given that same type.
                using (StreamWriter outFile = new StreamWriter(_sFile_FullName))
                {
                    serializer.Serialize(outFile, this_Object);
                    outFile.Close();
                }

                l_bOk = true;
            }
            catch (Exception ex)
            {
                l_bOk = false;
                _sError = ex.Message;
            }

            return l_bOk;
        }



        /// <summary>
        ///   #Read a XML file to any object
        /// </summary>
        /// <param name="this_Object">Any kind of object to be read from XML file</param>
        /// <param name="this_Type">The .NET type corresponding to object wich has to be filled</param>
        /// <returns>True on success, False otherwise</returns>
        public bool Read(out object this_Object, Type this_Type)
        {
            Boolean l_bOk = false;

            _sError = "";
            // this_Object stays null unless deserialization succeeds; on success the caller casts
            // it to this_Type.
            this_Object  = null;

            try
            {
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(this_Type);

                // Opened read-only with FileShare.Read, so other readers may hold the file at the
                // same time. A missing file fails here and sets the error text.
                using (System.IO.Stream reader = new System.IO.FileStream(_sFile_FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    // Object deserialization
                    this_Object = ser.Deserialize(reader);

                    // File stream closing
                    reader.Close();
                }

                l_bOk = true;
            }
            catch (Exception ex)
            {
                l_bOk = false;
                _sError = ex.Message;
            }

            return l_bOk;
        }






        // ===================================================================
        //   #Properties
        //
        #region 

        public bool KeepOld
        {
            get { return _bSaveKeep_Old; }
            set { _bSaveKeep_Old = value; }
        }

        /// <summary>
        /// Full path including the extension; File holds the bare name without it.
        /// </summary>
        public string FileName
        {
            get { return _sFile_FullName; }
        }


        public string File
        {
            get { return _sFile_Name; }
        }


        public string Folder
        {
            get { return _sDir; }
        }


        public string Extension
        {
            get { return _sFile_Extension; }
        }


        public string Error
        {
            get { return _sError; }
        }
        #endregion
    }


}
