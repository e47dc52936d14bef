using System;
using System.Windows.Forms;

namespace Pharma
{
    /// <summary>
    /// Adds ("ADD") or changes ("MODIFY") one medicine, as Globals.My.sCurrent_Action says on entry.
    /// On OK it leaves "OK" there, on Supprimer "DELETE", and frm_Main saves accordingly.
    /// </summary>
    public partial class frm_Médicament : Form
    {
        public frm_Médicament()
        {
            InitializeComponent();
        }

        private void frm_Médicament_Load(object sender, EventArgs e)
        {
            // Only a medicine already in the list can be deleted.
            btn_Delete.Visible = (Globals.My.sCurrent_Action == "MODIFY");
            if (Globals.My.sCurrent_Action == "MODIFY")
            {
                this.Text = "Modifier le médicament";
                txt_Nom.Text = Globals.My.Médicament_Edit.sNom;
                txt_Quantité.Text = Globals.My.Médicament_Edit.sQuantité;
                chk_Ordonnance.Checked = Globals.My.Médicament_Edit.bOrdonnance;
                txt_Info.Text = Globals.My.Médicament_Edit.sInfo;
            }
            else
            {
                this.Text = "Ajouter un médicament";
            }
        }

        #region ButtonClick

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // A medicine needs a name: with a blank one the dialog stays open.
            if (string.IsNullOrWhiteSpace(txt_Nom.Text))
            {
                txt_Nom.Focus();
                return;
            }

            // In MODIFY the row's own object is changed in place: Save_Médicaments gives it its new
            // key, and Load_Médicaments(Médicament.sID) marks the row again.
            if (Globals.My.sCurrent_Action == "ADD")
            {
                Globals.My.Médicament_Edit = new Globals.My.cls_Médicaments();
            }
            Globals.My.Médicament_Edit.sNom = txt_Nom.Text.Trim();
            Globals.My.Médicament_Edit.sQuantité = txt_Quantité.Text.Trim();
            Globals.My.Médicament_Edit.bOrdonnance = chk_Ordonnance.Checked;
            // The mail bodies split the notes on CRLF, whatever line ends the text box gives.
            Globals.My.Médicament_Edit.sInfo = txt_Info.Text.Replace("\r\n", "\n").Replace("\n", "\r\n");

            Globals.My.sCurrent_Action = "OK";
            // Save_Médicaments saves nothing without it.
            Globals.My.bSaveData.Value = true;
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Delete_Click(object sender, EventArgs e)
        {
            DialogResult dlgAnswer = MessageBox.Show("Voulez-vous supprimer ce médicament ?",
                                            Globals.My.App.Name, MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (dlgAnswer == DialogResult.No) return;

            Globals.My.sCurrent_Action = "DELETE";
            Globals.My.bSaveData.Value = true;
            this.DialogResult = DialogResult.OK;
        }

        #endregion ButtonClick
    } //x class frm_Médicament
} //x namespace Pharma
