using Microsoft.Win32;
using System;

namespace Telmetec
{
    public class cls_Telmetec
    {

        /// <summary>
        /// Relative to HKEY_CURRENT_USER, with one subkey per application name.
        /// </summary>
        private string _sReg_HCUSER_Telmetec = "Software\\Telmetec";
        private string _sApplication = "";
        private string _sKeyApplication = "";

        public cls_Telmetec(string this_Application)
        {
            _sApplication = this_Application;
            _sKeyApplication = _sReg_HCUSER_Telmetec + "\\" + _sApplication;
        }

        public void Register()
        {
            // CreateSubKey opens the key if it exists, so registering again overwrites the three
            // values.
            RegistryKey l_Key = Registry.CurrentUser.CreateSubKey(_sKeyApplication);
            l_Key.SetValue("Name", Globals.My.App.Name);
            l_Key.SetValue("Path", Globals.My.App.Exe);
            l_Key.SetValue("Version", Globals.My.App.Version);
        }



        public void Unregister()
        {
            // DeleteSubKeyTree throws if the key does not exist.
            Registry.CurrentUser.DeleteSubKeyTree(_sKeyApplication);
        }




        /// <summary>
        /// Counts as registered only when the stored Path names a file that exists now.
        /// </summary>
        public bool IsRegistered()
        {
            RegistryKey l_Key = Registry.CurrentUser.OpenSubKey(_sReg_HCUSER_Telmetec);

            if (l_Key is null) return false;

            l_Key = l_Key.OpenSubKey(_sApplication);
            if (l_Key is null) return false;

            String l_sPath = (string)l_Key.GetValue("Path");

            if (string.IsNullOrWhiteSpace(l_sPath)) return false;
            if (!System.IO.File.Exists(l_sPath)) return false;

            return true;
        }
    }
}
