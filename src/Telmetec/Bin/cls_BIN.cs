/*
 * Binds one data file path, built from a folder, a name and an extension, to binary save and load
 * of an object graph with BinaryFormatter. Save can first rename the current file to a .old copy
 * before overwriting it. Read rebuilds an object only from types the nested binder accepts. Both
 * return a bool and keep the failure message in Error rather than throwing, so callers test the
 * result and can display the message with ShowError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Telmetec.Bin
{
    public class cls_BIN
    {
        private string _sDir = "";
        private string _sFile_Name = "";
        private string _sFile_Extension = "";
        private string _sFile_FullName = "";
        private string _sError = "";
        /// <summary>
        /// When true, Save moves the existing file to name.ext.old before writing.
        /// </summary>
        private bool _bSaveKeep_Old;


        // -------------------------------------------------------------
        // CONSTRUCTOR

        public cls_BIN(string this_FileName, string this_Extension, bool this_BackupOld)
        {

            try
            {
                // Splits a full file name into folder and bare name. An empty extension argument
                // takes the file's own extension, and a file without one ends up with .dta in
                // cls_BIN_init.
                FileInfo fi = new FileInfo(this_FileName);
                string sDir = fi.DirectoryName;
                string sFile = fi.Name;
                if (string.IsNullOrWhiteSpace(this_Extension))
                {
                    this_Extension = fi.Extension;
                }
                sFile = Path.GetFileNameWithoutExtension(sFile);

                cls_BIN_init(sDir, sFile, this_Extension, this_BackupOld);
            }
            catch (Exception)
            {
                // Every failure here, including the argument checks in cls_BIN_init, is rethrown
                // as this single ArgumentException.
                throw new ArgumentException("'this_FileName' is not a valid file name.", "cls_BIN");
            }
        }

        public cls_BIN(string this_Dir, string this_File, string this_Extension, bool this_BackupOld)
        {
            cls_BIN_init(this_Dir, this_File, this_Extension, this_BackupOld);
        }

        private void cls_BIN_init(string this_Dir, string this_File, string this_Extension = "", bool this_BackupOld = false)
        {
            string sPath;

            if (string.IsNullOrEmpty(this_Dir))
            {
                throw new ArgumentException("'this_Dir' is nothing or empty.", "this_Dir");
            }

            if (string.IsNullOrEmpty(this_File))
            {
                throw new ArgumentException("'this_File' is nothing or empty.", "this_File");
            }

            _sDir = this_Dir;
            _sFile_Name = this_File;
            _sFile_FullName = "";
            _sError = "";

            // A backslash is added only when the folder lacks one, and a dot is put before an
            // extension that has none. So folder d, file stock and extension xml give d\stock.xml,
            // and an empty extension gives d\stock.dta.
            sPath = _sDir + (_sDir.EndsWith(@"\") ? "" : @"\") + _sFile_Name;

            if (string.IsNullOrWhiteSpace(this_Extension))
            {
                _sFile_Extension = ".dta";
            }
            else
            {
                if (!this_Extension.StartsWith("."))
                {
                    this_Extension = "." + this_Extension;
                }
                _sFile_Extension = this_Extension;
            }

            _sFile_FullName = sPath + _sFile_Extension;
            _bSaveKeep_Old = this_BackupOld;

        }

        /// <summary>
        /// Show error and clear error
        /// </summary>
        /// <param name="this_Title"></param>
        /// <param name="this_ClearError"></param>
        public void ShowError(string this_Title, bool this_ClearError)
        {
            // Nothing is shown when no error is stored, and clearing happens whether or not a
            // message was shown.
            if (!string.IsNullOrWhiteSpace(_sError))
            {
                MessageBox.Show(_sError, this_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (this_ClearError)
            {
                _sError = "";
            }
        }

        /// <summary>
        /// Check if file exists
        /// </summary>
        /// <returns></returns>
        public bool FileExist()
        {
            bool bFileExists = false;

            _sError = "";
            try
            {
                bFileExists = System.IO.File.Exists(_sFile_FullName);
            }
            catch (Exception Projet_Error)
            {
                bFileExists = false;
                _sError = Projet_Error.Message;
            }
            return bFileExists;
        }

        public bool Save(object this_Object)
        {
            bool bReturn = false;

            _sError = "";

            try
            {
                // An older .old file is deleted first because File.Move does not overwrite an
                // existing target. Any failure in this backup step is ignored, and the save still
                // goes ahead.
                if (_bSaveKeep_Old && System.IO.File.Exists(_sFile_FullName))
                {
                    if (System.IO.File.Exists(_sFile_FullName + ".old"))
                    {
                        System.IO.File.Delete(_sFile_FullName + ".old");
                    }
                    System.IO.File.Move(_sFile_FullName, _sFile_FullName + ".old");
                }
            }
            catch (Exception)
            {
                // ignore
            }

            try
            {
                IFormatter formatter = new BinaryFormatter();
                // FileMode.Create creates the file or truncates an existing one, and
                // FileShare.None refuses other opens while writing. On failure the message is
                // stored in Error.
                using (Stream stream = new FileStream(_sFile_FullName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    formatter.Serialize(stream, this_Object);
                }

                bReturn = true;
            }
            catch (Exception exProjet_Error)
            {
                bReturn = false;
                _sError = exProjet_Error.Message;
            }

            return bReturn;
        }

        public bool Read(out object this_Object)
        {
            bool bReturn = false;

            _sError = "";
            // this_Object is null whenever the method returns false.
            this_Object = null;

            try
            {
                // The binder lets only the types that this program saves out of the file.
                IFormatter formatter = new BinaryFormatter();
                formatter.Binder = new cls_BIN_Binder();
                using (Stream stream = new FileStream(_sFile_FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    this_Object = formatter.Deserialize(stream);
                }

                bReturn = true;
            }
            catch (Exception exProjet_Error)
            {
                bReturn = false;
                _sError = exProjet_Error.Message;
            }

            return bReturn;
        }

        #region Properties

        public bool KeepOld
        {
            get { return _bSaveKeep_Old; }
            set { _bSaveKeep_Old = value; }
        }

        public string FileName
        {
            get
            {
                return _sFile_FullName;
            }
        }

        public string File
        {
            get {
                return _sFile_Name;
            }
        }

        public string Folder
        {
            get
            {
                return _sDir;
            }
        }

        public string Extension
        {
            get
            {
                return _sFile_Extension;
            }
        }

        public string Error
        {
            get
            {
                return _sError;
            }
        }

        #endregion

        /// <summary>
        /// Types that Read may rebuild: the classes of this program, strings and numbers, and
        /// lists and arrays of them. Any other type stops the read with an error.
        /// </summary>
        private sealed class cls_BIN_Binder : SerializationBinder
        {
            public override Type BindToType(string this_AssemblyName, string this_TypeName)
            {
                // Resolves the type from its name and assembly without throwing. An unresolved or
                // refused type ends the read with a SerializationException, which Read stores in
                // Error.
                Type l_Type = Type.GetType(this_TypeName + ", " + this_AssemblyName, false);
                if (l_Type == null || !IsAllowed(l_Type))
                {
                    throw new SerializationException("Type '" + this_TypeName + "' is not allowed in a data file.");
                }
                return l_Type;
            }

            private static bool IsAllowed(Type this_Type)
            {
                // Arrays are judged by their element type, and generic types pass only as List<T>
                // with allowed arguments, so List<string[]> passes and a Dictionary never does.
                // Otherwise only primitives, string and types from this assembly pass, which
                // leaves out DateTime and decimal.
                if (this_Type.IsArray)
                {
                    return IsAllowed(this_Type.GetElementType());
                }
                if (this_Type.IsGenericType)
                {
                    return (this_Type.GetGenericTypeDefinition() == typeof(List<>)) && this_Type.GetGenericArguments().All(IsAllowed);
                }
                return this_Type.IsPrimitive || (this_Type == typeof(string)) || (this_Type.Assembly == typeof(cls_BIN).Assembly);
            }
        }
    }
}
