using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Telmetec.Updates
{
    /// <summary>
    /// Puts a newer build of the running exe, found in the update folder, in place of it and
    /// restarts it: cls_APP.Restart starts it with /wait=5 and StartWait makes it wait that long.
    /// </summary>
    public partial class frm_Update : Form
    {
        public frm_Update()
        {
            InitializeComponent();
        }

        private void frm_Update_Load(object sender, EventArgs e)
        {
            lbl_Name.Text = Globals.My.App.Name;
            lbl_Version.Text = "Version " + Globals.My.App.Version;
            txt_Folder.Text = Globals.My.Ini.ReadKey("Update", "Folder");
        }

        /// <summary>
        /// The file of the update folder named like the running exe is taken only when its
        /// FileVersion is higher than the running one's. The running exe is kept as .old.
        /// </summary>
        private void btn_Update_Click(object sender, EventArgs e)
        {
            Globals.My.Ini.WriteKey("Update", "Folder", txt_Folder.Text);

            string sExe = Globals.My.App.Exe;
            string sNew = null;
            bool bNewer = false;
            try
            {
                sNew = Path.Combine(txt_Folder.Text.Trim(), Path.GetFileName(sExe));
                if (File.Exists(sNew))
                {
                    bNewer = (new Version(FileVersionInfo.GetVersionInfo(sNew).FileVersion) > new Version(Globals.My.App.AssemblyFile));
                }
            }
            catch (Exception)
            {
                bNewer = false;
            }
            if (!bNewer)
            {
                MessageBox.Show("Aucune nouvelle version n'est disponible.", Globals.My.App.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                Globals.My.App.MouseBuzy();
                if (File.Exists(sExe + ".old"))
                {
                    File.Delete(sExe + ".old");
                }
                File.Move(sExe, sExe + ".old");
                File.Copy(sNew, sExe);
            }
            catch (Exception ex)
            {
                Globals.My.App.MouseNormal();
                MessageBox.Show("Erreur :\n\n" + ex.Message, Globals.My.App.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Globals.My.App.MouseNormal();
            this.Close();
            Globals.My.App.Restart();
        }
    }
}
