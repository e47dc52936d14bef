using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Telmetec.Ini
{
    /// <summary>
    /// Wraps the kernel32 profile-string functions for one .ini file, whose full path is fixed by
    /// the constructor and never changes afterwards.
    /// </summary>
    public class cls_INI
    // ===================================================================
    //   #Private variables
    //
    {
        private string _sDir = "";
        private string _sFile = "";
        private string _sFileName = "";
        private int _iBuffer;



        // ===================================================================
        //   #Kernel32.dll functions for .ini files management
        //
        #region 

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringA")]
        private static extern int WritePrivateProfileString(
            string sSection,            // : <Section> to delete,      or if lpKeyName = Nothing : <Section> to write in files
            string sKey,                // : <Key>     to delete,      or if value     = Nothing : <Key>     to write in files
            string sValue,              // : <Value>   to             write in files
            string sFileName            // : ".ini" file
        );

        /// <summary>
        /// ANSI entry point, so section names, keys and values pass through the system code page
        /// rather than as Unicode.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileStringA")]
        private static extern int GetPrivateProfileString(
                                                                    // int : return count of chars copied to lpReturnedString (if sResult nothing : 0) 
            string sSection,            // : <Section> to parse in file,   if 'Nothing', sResult returns all following 'Sections' in file
            string sKey,                // : <Key>     to parse in section if "not nothing" and sSection not nothing, 'sResult' returns all 'Keys' of 'Section'
            string sDefault,            // : default value when "<Section>/<Key>" doesn't exist
            StringBuilder sReturn,      // : returned string (length : iLength)
            int iSize,                  // : max length for 'sResult'
            string sFileName            // : ".INI" filename
        );

        /// <summary>
        /// Unicode variant used only with a null key or section. In that case the API fills the
        /// buffer with a list of names, each ended by a null char and the list ended by a second
        /// null char.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW")]
        private static extern int GetPrivateProfileStringW(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string lpAppName,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string lpKeyName,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string lpDefault,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string lpReturnString,
            int nSize,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string lpFilename
        );

        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetPrivateProfileSection")]
        private static extern int GetPrivateProfileSection(
            string section, IntPtr lpReturnedString, int nSize, string lpFileName
        );
        #endregion

        /// <summary>
        ///   #Create a new Ini class
        /// </summary>
        /// <param name="this_Dir">Directory for .ini file</param>
        /// <param name="this_File">File name</param>
        /// <param name="this_Buffer">Buffer size used when reading</param>
        /// <param name="this_Create">Create the folder if missing when true, otherwise the file must already exist</param>
        public cls_INI(string this_Dir, string this_File, int this_Buffer = 1024, bool this_Create = true)
        {
            string l_Filename = null;

            if (string.IsNullOrEmpty(this_Dir))
            {
                throw new ArgumentException("'this_Dir' is nothing or empty.", "this_Dir");
            }

            if (string.IsNullOrEmpty(this_File))
            {
                throw new ArgumentException("'this_File' is nothing or empty.", "this_File");
            }

            _sDir = this_Dir;
            _sFile = this_File;
            _sFileName = "";
            // A backslash is added only when the folder lacks one. For example "C:\cfg" +
            // "app.ini" gives "C:\cfg\app.ini", and "C:\cfg\" gives the same result.
            l_Filename = _sDir + (_sDir.EndsWith("\\") ? "" : "\\") + _sFile;
            _iBuffer = this_Buffer;

            // With this_Create false the file itself must already exist. The fields are cleared
            // before throwing, so no half-built path survives.
            if (!this_Create)
            {
                if (!System.IO.File.Exists(l_Filename))
                {
                    _sDir = "";
                    _sFile = "";
                    throw new Exception("INI Filename does not exist !\n<" + l_Filename + ">");
                }
            }
            else if (!System.IO.Directory.Exists(_sDir))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(_sDir);
                }
                catch (Exception ex)
                {
                    string l_sFolder = _sDir;
                    _sDir = "";
                    _sFile = "";
                    throw new Exception("Cannot create INI folder <" + l_sFolder + "> !\n" + ex.Message);
                }
            }
            // FileName is set only after every check has passed, so an instance that exists always
            // has a full path.
            _sFileName = l_Filename;
        }




        // ===================================================================
        //   #Properties
        //
        #region 



        public string FileName
        {
            get { return _sFileName; }
        }


        public string File
        {
            get { return _sFile; }
        }


        public string Folder
        {
            get { return _sDir; }
        }


        public Int32 Buffer
        {
            get { return _iBuffer; }
            set { _iBuffer = value; }
        }
        #endregion



        // ===================================================================
        //   #Public methods
        //
        #region 


        /// <summary>
        ///   #Read a key in a .ini file
        /// </summary>
        /// <param name="this_Section">".ini" file section name</param>
        /// <param name="this_Key">".ini" file key name to read</param>
        /// <param name="this_DefaultValue">Value returned if <Key> does not exist</param>
        /// <returns>return parsed key value</returns>
        public string ReadKey(string this_Section, string this_Key, string this_DefaultValue = "")
        {
            int l_iCount = 0;
            // The capacity matches the size passed to the API. A value longer than _iBuffer - 1
            // chars comes back truncated.
            StringBuilder l_sBuilder = new StringBuilder(_iBuffer);

            try
            {
                l_iCount = GetPrivateProfileString(this_Section, this_Key, this_DefaultValue, l_sBuilder, _iBuffer, _sFileName);
                // A count of 0 covers both a missing key and an empty value. Either way the
                // default is returned.
                if (l_iCount > 0)
                {
                    return l_sBuilder.ToString();
                }
                else
                {
                    return this_DefaultValue;
                }
            }
            catch (Exception)
            {
                return this_DefaultValue;
            }
        }



        /// <summary>
        ///   #Read all keys of a .ini file section
        /// </summary>
        /// <param name="this_Section">".ini" file section name</param>
        /// <returns>return a list of all keys in your section</returns>
        public List<string> ReadAllKeysFromSection(string this_Section)
        {
            int l_iCount = 0;
            string l_sFiller = Convert.ToChar(0).ToString();

            string l_sBuffer = new string(' ', _iBuffer);

            // A null key asks for every key name in the section, returned null-separated in the
            // buffer.
            l_iCount = GetPrivateProfileStringW(this_Section, null, null, l_sBuffer, _iBuffer, _sFileName);
            if (l_iCount > 0)
            {
                // Keeps the l_iCount chars the API wrote, without the null that ends the last name,
                // so neither a trailing empty entry nor the buffer's padding spaces are split. For
                // example "a\0b\0\0   " becomes "a\0b", which splits into ["a","b"].
                l_sBuffer = l_sBuffer.Substring(0, l_iCount).TrimEnd(l_sFiller.ToCharArray());
                return new List<string>(l_sBuffer.Split(Convert.ToChar(0)));
            }

            // null, not an empty list, when the section is missing or has no keys.
            return null;
        }


        /// <summary>
        ///   #Read all .ini file sections
        /// </summary>
        /// <returns>return all .ini file existing sections</returns>
        public List<string> ReadAllSections()
        {
            int l_iCount = 0;
            string l_sFiller = Convert.ToChar(0).ToString();
            List<string> l_lReturn;

            string l_sBuffer = new string(' ', _iBuffer);

            // A null section asks for every section name. Only the l_iCount chars the API wrote
            // are split, so a file with no section gives an empty list.
            l_iCount = GetPrivateProfileStringW(null, null, null, l_sBuffer, _iBuffer, _sFileName);
            try
            {
                l_lReturn = new List<string>(l_sBuffer.Substring(0, l_iCount).Split(l_sFiller.ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
            }
            catch
            {
                l_lReturn = null;
            }
            return l_lReturn;
        }


        /// <summary>
        ///   #Write a key in a .ini file
        /// </summary>
        /// <param name="this_Section">".ini" file section name </param>
        /// <param name="this_Key">".ini" file key name to write</param>
        /// <param name="this_Value">Value to write</param>
        public void WriteKey(string this_Section, string this_Key, string this_Value)
        {
            WritePrivateProfileString(this_Section, this_Key, this_Value, _sFileName);
        }



        /// <summary>
        ///   #Erase a key in a .ini file
        /// </summary>
        /// <param name="this_Section">".ini" file section name </param>
        /// <param name="this_Key">".ini" file key name to delete</param>
        public void DeleteKey(string this_Section, string this_Key)
        {
            // A null value makes the API remove the key.
            WritePrivateProfileString(this_Section, this_Key, null, _sFileName);
        }



        /// <summary>
        ///   #Erase a section in a .ini file
        /// </summary>
        /// <param name="this_Section">".ini" file section name </param>
        public void DeleteSection(string this_Section)
        {
            // A null key makes the API remove the whole section with all its keys.
            WritePrivateProfileString(this_Section, null, null, _sFileName);
        }



        /// <summary>
        ///   #Delete .INI file
        /// </summary>
        public void DeleteFile()
        {
            if (System.IO.File.Exists(_sFileName))
            {
                System.IO.File.Delete(_sFileName);
            }
        }






        // ===================================================================
        //   #Big data in .INI file over 1024 char
        //
        #region 

        /// <summary>
        ///   #Write text string over more than 1024 char
        /// </summary>
        /// <param name="this_Section"> ".ini" file section where string will be inserted</param>
        /// <param name="this_Value">Text string to be inserted</param>
        /// <param name="this_Separ">Separator for text inserted</param>
        public void WriteText(string this_Section, string this_Value, string this_Separ)
        {
            // StringSplitOptions.None keeps empty pieces, so the number of separators survives a
            // round trip through ReadText.
            WriteList(this_Section, this_Value.Split(new string[]{this_Separ}, System.StringSplitOptions.None).ToList());
        }



        /// <summary>
        ///   #Read text string via separator over more than 1024 char
        /// </summary>
        /// <param name="this_Section"> ".ini" file section where string was inserted</param>
        /// <param name="this_Separ">Separator used for text string</param>
        /// <returns>the text string</returns>
        public string ReadText(string this_Section, string this_Separ)
        {
            IList<string> l_List = ReadList(this_Section);
            string l_sResult = "";

            for (int i = 0; i < l_List.Count; i++)
            {
                // Each item is prefixed with the separator, and the first one is cut off below.
                // For example ["a","b"] with "," gives ",a,b" and then "a,b".
                l_sResult += this_Separ;
                l_sResult += l_List[i];
            }

            l_List.Clear();

            // An all-whitespace result is returned as built, without cutting the leading
            // separator.
            if (!string.IsNullOrWhiteSpace(l_sResult))
            {
                l_sResult = l_sResult.Substring(this_Separ.Length);
            }

            return l_sResult;
        }




        /// <summary>
        ///   #Write list of text separated strings over more than 1024 char
        /// </summary>
        /// <param name="this_Section"> ".ini" file section</param>
        /// <param name="this_List">Strings to be inserted</param>
        public void WriteList(string this_Section, IList<string> this_List)
        // ------------------------------------------------------------------
        //   String delimitation : '¤' (string to be separated by CR/LF)
        //   Key name            : index of string in this_List
        { 
            // The section is cleared first. Otherwise keys left over from a longer earlier list
            // would be read back after the new items.
            DeleteSection(this_Section);

            for (int i = 0; i < this_List.Count; i++)
            {
                // Each item is wrapped in '¤' so that an empty or blank item still gives a
                // non-blank value. A blank value would end ReadList early.
                WriteKey(this_Section, i.ToString(), "¤" + this_List[i] + "¤");
            }
        }

        /// <summary>
        ///   #Read list of strings separated over more than 1024 char
        /// </summary>
        /// <param name="this_Section">".ini" file section where string was inserted</param>
        /// <returns>the list of strings</returns>
        public IList<string> ReadList(string this_Section)
        {
            IList<string> l_List = new List<string>();

            bool l_bOk = false;
            string l_sValue = "";
            int i = 0;

            // Keys are read in order "0", "1", "2"... and reading stops at the first missing or
            // blank one. A gap in the numbering truncates the list.
            do
            {
                l_sValue = ReadKey(this_Section, i.ToString());
                l_bOk = !string.IsNullOrWhiteSpace(l_sValue);
                if (l_bOk)
                {
                    // Strips the leading and trailing '¤' added by WriteList.
                    l_sValue = l_sValue.Substring(1, l_sValue.Length - 2);
                    l_List.Add(l_sValue);
                    i++;
                }
            }
            while (l_bOk);

            return l_List;
        }
        #endregion
        #endregion

    }


}
