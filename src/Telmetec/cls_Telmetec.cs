/*
 * Records the running application under the current user's registry key
 * Software\Telmetec\<application> and checks that record. Register writes its name, executable
 * path and version. Unregister removes the key with its subkeys. IsRegistered needs the key and an
 * existing file at its stored Path.
 */
using Microsoft.Win32;
using System;

namespace Telmetec
{
    public class cls_Telmetec
    {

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
            // CreateSubKey opens the key if it already exists, so registering again overwrites the
            // three values.
            RegistryKey l_Key = Registry.CurrentUser.CreateSubKey(_sKeyApplication);
            l_Key.SetValue("Name", Globals.My.App.Name);
            l_Key.SetValue("Path", Globals.My.App.Exe);
            l_Key.SetValue("Version", Globals.My.App.Version);
            l_Key.Close();
        }



        public void Unregister()
        {
            // A key that does not exist is passed over.
            Registry.CurrentUser.DeleteSubKeyTree(_sKeyApplication, false);
        }




        public bool IsRegistered()
        {
            RegistryKey l_Parent = Registry.CurrentUser.OpenSubKey(_sReg_HCUSER_Telmetec);

            if (l_Parent is null) return false;

            RegistryKey l_Key = l_Parent.OpenSubKey(_sApplication);
            l_Parent.Close();
            if (l_Key is null) return false;

            // A missing Path value yields null here, which the blank check below turns into false.
            String l_sPath = (string)l_Key.GetValue("Path");
            l_Key.Close();

            if (string.IsNullOrWhiteSpace(l_sPath)) return false;
            if (!System.IO.File.Exists(l_sPath)) return false;

            return true;
        }
    }
}
