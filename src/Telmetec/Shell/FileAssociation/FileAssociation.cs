/*
 * Links a file extension to a program for the current user under
 * HKEY_CURRENT_USER\Software\Classes. Register points the extension key at a class named after the
 * extension, then writes open and edit command lines both for that class and for the program's
 * entry under Applications. IsRegistered checks that all five keys exist, and Unregister deletes
 * the three key trees after the user confirms. The command strings are built once in the
 * constructor; the methods only write, test or delete keys.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows.Forms;

namespace Telmetec.Shell.FileAssociation
{
    public class FileAssociation
    {
        private const string sHKCU_Software_Classes = @"Software\Classes\";
        private string _sMenuName = "";
        private string _sExe = "";
        private string _sAutoFile = "";
        private string _sExtension = "";
        private string _sDescription = "";
        private string _sCommand = "";
        private string _sCommand_Open = "";
        private string _sCommand_Edit = "";

        /// <summary>
        /// Create object 
        /// </summary>
        /// <param name="this_MenuName">Name_of_App_MENU</param>
        /// <param name="this_MenuDescription">Description_of_Extension</param>
        /// <param name="this_Extension">_Extension</param>
        /// <param name="this_Command">_Command</param>
        /// <param name="this_ParamOpen">optional _ParamOpen</param>
        /// <param name="this_ParamEdit">optional _ParamEdit</param>
        public FileAssociation(string this_Extension, string this_MenuName, string this_MenuDescription, string this_Command, string this_ParamOpen = null, string this_ParamEdit = null)
        {
            _sExtension = this_Extension;
            // The class name is the extension with every dot removed plus _auto_file, so .pdoc
            // gives pdoc_auto_file.
            _sAutoFile = _sExtension.Replace(".", "") + "_auto_file";
            _sMenuName = this_MenuName;
            // Only the file name of the command is kept, for the key under Applications.
            _sExe = Path.GetFileName(this_Command);
            _sDescription = this_MenuDescription;
            _sCommand = this_Command;
            // Puts quotes around the command and, when given, the trimmed parameter: command a.exe
            // with parameter /o gives "a.exe" "/o". The quotes keep paths with spaces together as
            // one argument.
            _sCommand_Open = "\"" + this_Command + "\"";
            if (!string.IsNullOrWhiteSpace(this_ParamOpen))
            {
                _sCommand_Open += " \"" + this_ParamOpen.Trim() + "\"";
            }
            _sCommand_Edit = "\"" + this_Command + "\"";
            if (!string.IsNullOrWhiteSpace(this_ParamEdit))
            {
                _sCommand_Edit += " \"" + this_ParamEdit.Trim() + "\"";
            }
        }


        /// <summary>
        /// Register file association
        /// </summary>
        /// <param name="this_Open">Open</param>
        /// <param name="this_Edit">Edit</param>
        public void Register(bool this_Open = true, bool this_Edit = true)
        {
            string sSubKey = sHKCU_Software_Classes + _sExtension;
            using (RegistryKey rkFileExt = Registry.CurrentUser.CreateSubKey(sSubKey))
            {
                // The default value of the extension key names the class. It is written whether or
                // not the open and edit verbs are.
                rkFileExt.SetValue(null, _sAutoFile);
            }

            if (this_Open)
            {
                RegisterOpen();
            }
            if (this_Edit)
            {
                RegisterEdit();
            }
        }




        private void RegisterOpen()
        {
            RegistryKey rkDefaultShell;

            string sSubKeyShell = sHKCU_Software_Classes + _sAutoFile + @"\shell\open\command";
            rkDefaultShell = Registry.CurrentUser.CreateSubKey(sSubKeyShell);
            // Appends a quoted %1, which the shell replaces with the path of the file being
            // opened, giving "a.exe" "/o" "%1". The same line is written for the class and for the
            // Applications entry.
            rkDefaultShell.SetValue(null, _sCommand_Open + " \"" + "%1" + "\"");
            rkDefaultShell.Close();
            sSubKeyShell = @"Software\Classes\Applications\" + _sExe + @"\shell\open\command";
            rkDefaultShell = Registry.CurrentUser.CreateSubKey(sSubKeyShell);
            rkDefaultShell.SetValue(null, _sCommand_Open + " \"" + "%1" + "\"");
            rkDefaultShell.Close();
        }


        private void RegisterEdit()
        {
            RegistryKey rkDefaultShell;
            // Same layout as RegisterOpen, under the edit verb and with the edit parameter.
            string sSubKeyShell = sHKCU_Software_Classes + _sAutoFile + @"\shell\edit\command";
            rkDefaultShell = Registry.CurrentUser.CreateSubKey(sSubKeyShell);
            rkDefaultShell.SetValue(null, _sCommand_Edit + " \"" + "%1" + "\"");
            rkDefaultShell.Close();
            sSubKeyShell = @"Software\Classes\Applications\" + _sExe + @"\shell\edit\command";
            rkDefaultShell = Registry.CurrentUser.CreateSubKey(sSubKeyShell);
            rkDefaultShell.SetValue(null, _sCommand_Edit + " \"" + "%1" + "\"");
            rkDefaultShell.Close();
        }

        /// <summary>
        /// Unregister
        /// </summary>
        /// <param name="this_Files">For question</param>
        public void Unregister(string this_Files = "")
        {
            if (string.IsNullOrWhiteSpace(this_Files))
            {
                this_Files = "'" + _sExtension + "'";
            }
            // Takes the caption from Globals.My.App, which has to be assigned before this call.
            // Cancel is the default button, and choosing it leaves the registry untouched.
            DialogResult dr = MessageBox.Show("Voulez-vous annuler l'association des fichiers " + this_Files + " ?",
                                              Globals.My.App.Name,
                                              MessageBoxButtons.OKCancel,
                                              MessageBoxIcon.Exclamation,
                                              MessageBoxDefaultButton.Button2);
            if (dr == DialogResult.Cancel)
            {
                return;
            }
            // A key already missing is passed over, so a partial registration is removed too.
            string sSubKey = sHKCU_Software_Classes + _sExtension;
            Registry.CurrentUser.DeleteSubKeyTree(sSubKey, false);

            // The class tree and the Applications entry are deleted too, each with both of its
            // verb keys.
            sSubKey = sHKCU_Software_Classes + _sAutoFile;
            Registry.CurrentUser.DeleteSubKeyTree(sSubKey, false);

            sSubKey = @"Software\Classes\Applications\" + _sExe;
            Registry.CurrentUser.DeleteSubKeyTree(sSubKey, false);
        }


        /// <summary>
        /// Verify if each keys exists
        /// </summary>
        /// <returns>True, if all exist</returns>
        public bool IsRegistered()
        {
            RegistryKey rKey;
            string sKey;

            // All five keys must exist: the extension key, open and edit under the class, and open
            // and edit under Applications. So after Register with this_Edit false, this method
            // still returns false.
            sKey = sHKCU_Software_Classes + _sExtension;
            rKey = Registry.CurrentUser.OpenSubKey(sKey);
            if (rKey == null)
            {
                return false;
            }
            // Each key found is closed before the next one is opened, and the first key not found
            // returns false.
            rKey.Close();
            sKey = sHKCU_Software_Classes + _sAutoFile + @"\shell\open\command";
            rKey = Registry.CurrentUser.OpenSubKey(sKey);
            if (rKey == null)
            {
                return false;
            }
            rKey.Close();
            sKey = sHKCU_Software_Classes + _sAutoFile + @"\shell\edit\command";
            rKey = Registry.CurrentUser.OpenSubKey(sKey);
            if (rKey == null)
            {
                return false;
            }
            rKey.Close();
            sKey = @"Software\Classes\Applications\" + _sExe + @"\shell\open\command";
            rKey = Registry.CurrentUser.OpenSubKey(sKey);
            if (rKey == null)
            {
                return false;
            }
            rKey.Close();
            sKey = @"Software\Classes\Applications\" + _sExe + @"\shell\edit\command";
            rKey = Registry.CurrentUser.OpenSubKey(sKey);
            if (rKey == null)
            {
                return false;
            }
            rKey.Close();
            return true;
        }
    }
}
