/*
 * A borderless form with four stacked buttons, three of which build an order as HTML and open it
 * as a new high-importance Outlook message for the user to review and send. Each send handler
 * first asks for the recipient address, prefilled from the "Mail" section of Globals.My.Ini and
 * written back there, and returns at once on Cancel. The bodies are built by walking
 * Globals.My.liste_xPanel: each panel carries its medicine object in Tag and a quantity text box
 * found by name. The office message also attaches the order file, first saving it into the
 * "commande" folder when the loaded data is not already an order.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Outlook = Microsoft.Office.Interop.Outlook;
using Telmetec.xControls;

namespace Pharma
{
    public partial class frm_Mail : Form
    {
        public frm_Mail() 
        {
            InitializeComponent();
        }

        private void frm_Mail_Load(object sender, EventArgs e)
        {
            // The designer puts the first button at Top 10, so the left margin becomes 10 to match
            // the top margin, and every other button is aligned on it.
            btn_Ordonnance.Left = btn_Ordonnance.Top;
            btn_Mail.Left = btn_Ordonnance.Left;
            btn_Pharmacie.Left = btn_Ordonnance.Left;
            btn_Cancel.Left = btn_Ordonnance.Left;
            // With Left 10 and Width 351 the client area is 10 + 351 + 10 = 371 wide. The last
            // term adds whatever the window frame takes, so the client area itself gets that
            // width.
            this.Width = btn_Cancel.Left + btn_Cancel.Width + btn_Cancel.Left + (this.Width - this.ClientRectangle.Width);
            // The last button sits at Top 208 with Height 60, and the first button's top (10) is
            // reused as the bottom margin, giving a client height of 278 plus the frame.
            this.Height = btn_Cancel.Top + btn_Cancel.Height + btn_Ordonnance.Top + (this.Height - this.ClientRectangle.Height);
        }

        #region ButtonClick

        /// <summary>
        /// Asks for the prescription recipient and opens a message listing only items flagged as
        /// needing a prescription. There is no attachment.
        /// </summary>
        private void btn_Ordonnance_Click(object sender, EventArgs e)
        {
            Globals.My.sIni_SendOrdonnance = Globals.My.Ini.ReadKey("Mail", "Ordonnance");
            // The global field is passed by ref, so the address edited in the box is what gets
            // saved to the ini file and used as To.
            DialogResult dlgResult = Telmetec.InputBox.cls_InputBox.InputBox(new Font(Font.Name, 10, FontStyle.Regular), "Ordonnance", "Adresse email :", ref Globals.My.sIni_SendOrdonnance, false);
            if (dlgResult == DialogResult.Cancel) { return; }
            Globals.My.Ini.WriteKey("Mail", "Ordonnance", Globals.My.sIni_SendOrdonnance);

            // Both COM references start as null so the release after the try can run even when
            // creating Outlook fails; any exception from that release is swallowed.
            Outlook.Application appOutlook = null;
            Outlook.MailItem mailItem = null;
            try
            {
                Globals.My.App.MouseBuzy();
                appOutlook = new Outlook.Application();
                mailItem = appOutlook.CreateItem(Outlook.OlItemType.olMailItem);
                mailItem.To = Globals.My.sIni_SendOrdonnance;
                mailItem.Subject = "PharmaDoc - Ordonnance  [ " + Globals.My.binData.File + " ]";
                mailItem.HTMLBody = Get_Commande_Ordonnance();
                mailItem.Importance = Outlook.OlImportance.olImportanceHigh;
                // Display opens the message window without sending it; sending is left to the
                // user.
                mailItem.Display(Type.Missing);
            }
            catch (Exception ex)
            {
                // The cursor is restored before the error box so it does not stay busy while the
                // box is shown.
                Globals.My.App.MouseNormal();
                MessageBox.Show("Erreur :\n\n" + ex.Message, Globals.My.App.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            mailItem = null;
            try { System.Runtime.InteropServices.Marshal.ReleaseComObject(appOutlook); }
            catch (Exception) { }
            Globals.My.App.MouseNormal();
        }

        /// <summary>
        /// Asks for the office address, makes sure an order file exists, and opens a message with
        /// the order summary and that file attached.
        /// </summary>
        private void btn_Mail_Click(object sender, EventArgs e)
        {
            Globals.My.sIni_SendTo = Globals.My.Ini.ReadKey("Mail", "To");
            DialogResult dlgResult = Telmetec.InputBox.cls_InputBox.InputBox(new Font(Font.Name, 10, FontStyle.Regular), "Bureau", "Adresse email :", ref Globals.My.sIni_SendTo, false);
            if (dlgResult == DialogResult.Cancel) { return; }
            Globals.My.Ini.WriteKey("Mail", "To", Globals.My.sIni_SendTo);

            //
            //  Save commande if not...
            //
            string sFile = Globals.My.binData.FileName;
            // When the loaded data is not an order yet, the medicines are saved through the main
            // form first. Save_Commande then copies the file into the order folder, and sFile
            // becomes the returned path, which may be the copy, the original or null.
            if (!Globals.My.bDataIsCommande)
            {
                Globals.My.frmMain.Save_Médicaments(null, null);
                sFile = Save_Commande(sFile);
            }

            //
            //  Send'em to the Office Boss
            //
            Outlook.Application appOutlook = null;
            Outlook.MailItem mailItem = null;
            try
            {
                Globals.My.App.MouseBuzy();
                appOutlook = new Outlook.Application();
                mailItem = appOutlook.CreateItem(Outlook.OlItemType.olMailItem);
                mailItem.To = Globals.My.sIni_SendTo;
                mailItem.Subject = "PharmaDoc - Commande  [ " + Globals.My.binData.File + " ]";
                mailItem.HTMLBody = Get_Commande_Bureau();
                mailItem.Importance = Outlook.OlImportance.olImportanceHigh;
                // Attaches whatever path the save step produced; an exception here is reported by
                // the catch below like any other.
                mailItem.Attachments.Add(sFile, Type.Missing, Type.Missing, Type.Missing);
                mailItem.Display(Type.Missing);
            }
            catch (Exception ex)
            {
                Globals.My.App.MouseNormal();
                MessageBox.Show("Erreur :\n\n" + ex.Message, Globals.My.App.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            mailItem = null;
            try { System.Runtime.InteropServices.Marshal.ReleaseComObject(appOutlook); }
            catch (Exception) { }
            Globals.My.App.MouseNormal();
        }

        /// <summary>
        /// Same flow as the office handler but addressed to the pharmacy, with a polite body and no
        /// attachment.
        /// </summary>
        private void btn_Pharmacie_Click(object sender, EventArgs e)
        {
            Globals.My.sIni_SendPharmacie = Globals.My.Ini.ReadKey("Mail", "Pharmacie");
            DialogResult dlgResult = Telmetec.InputBox.cls_InputBox.InputBox(new Font(Font.Name, 10, FontStyle.Regular), "Pharmacie", "Adresse email :", ref Globals.My.sIni_SendPharmacie, false);
            if (dlgResult == DialogResult.Cancel) { return; }
            Globals.My.Ini.WriteKey("Mail", "Pharmacie", Globals.My.sIni_SendPharmacie);

            //
            //  Send'em to the Pharmacie
            //
            Outlook.Application appOutlook = null;
            Outlook.MailItem mailItem = null;
            try
            {
                Globals.My.App.MouseBuzy();
                appOutlook = new Outlook.Application();
                mailItem = appOutlook.CreateItem(Outlook.OlItemType.olMailItem);
                mailItem.To = Globals.My.sIni_SendPharmacie;
                mailItem.Subject = "Commande pour [ " + Globals.My.binData.File + " ] - merci";
                mailItem.HTMLBody = Get_Commande_Pharmacie();
                mailItem.Importance = Outlook.OlImportance.olImportanceHigh;
                mailItem.Display(Type.Missing);
            }
            catch (Exception ex)
            {
                Globals.My.App.MouseNormal();
                MessageBox.Show("Erreur :\n\n" + ex.Message, Globals.My.App.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            mailItem = null;
            try { System.Runtime.InteropServices.Marshal.ReleaseComObject(appOutlook); }
            catch (Exception) { }
            Globals.My.App.MouseNormal();
        }

        #endregion ButtonClick

        #region HTML Body

        /// <summary>
        /// Builds the office summary: one line per panel whose quantity box is not blank, with the
        /// label text, a star for prescription items, a dotted leader and the quantity. Extra info
        /// lines follow, then a total and a timestamp.
        /// </summary>
        private string Get_Commande_Bureau()
        {
            string sName, sOrdonnance = "";
            int iTotalMed = 0;
            Globals.My.cls_Médicaments clsMed;
            TextBox txt;

            string sCommande = "<HTML><BODY>";
            sCommande += "<font face='Century Gothic' color='blue'>";
            sCommande += "<span style='font-size:12px'>";

            sCommande += "<br />";
            if (Globals.My.liste_xPanel != null)
            {
                // A panel named "xpa_Médoc_12" is matched to its child text box "txt_Médoc_12".
                // Any exception inside the body, such as a wrong Tag type, a missing text box or
                // no label, skips that panel silently.
                foreach (xPanel xpa in Globals.My.liste_xPanel)
                {
                    try
                    {
                        clsMed = (Globals.My.cls_Médicaments)xpa.Tag;

                        sName = xpa.Name.Replace("xpa_Médoc_", "");
                        sName = "txt_Médoc_" + sName;
                        txt = (TextBox)xpa.Controls[sName];

                        if (!string.IsNullOrWhiteSpace(txt.Text))
                        {
                            // Only numeric quantities add to the total. With quantities "2" and
                            // "abc", both lines are listed but the total is 2.
                            try { iTotalMed += int.Parse(txt.Text); }
                            catch (Exception) { }
                            sCommande += xpa._Labels[0]._Text;
                            if (clsMed.bOrdonnance)
                            {
                                // Once any prescription item is seen the marker stays "*", so the
                                // footnote below is written once however many items are flagged.
                                sOrdonnance = "*";
                                sCommande += "&nbsp;" + sOrdonnance;
                            }
                            sCommande += "&nbsp;&nbsp;&nbsp;.&nbsp;.&nbsp;.&nbsp;.&nbsp;.&nbsp;.&nbsp;&nbsp;&nbsp;" + txt.Text + " x<br />";
                            //
                            //  ADD EXTRA INFO
                            //
                            if (!string.IsNullOrEmpty(clsMed.sInfo))
                            {
                                // Info text is split on CRLF only, keeping empty lines, so a blank
                                // line in the info still produces a "|" row.
                                string[] sEach = clsMed.sInfo.Split(new[] { "\r\n" }, StringSplitOptions.None);
                                for (int i = 0; i < sEach.Length; i++)
                                {
                                    sCommande += "|&nbsp;&nbsp;&nbsp;" + sEach[i] + "<br />";
                                }
                            }
                            sCommande += "<br />";
                        }
                    }
                    catch (Exception) { }
                }
            }
            if (!string.IsNullOrWhiteSpace(sOrdonnance))
            {
                sCommande += "<br />";
                sCommande += "<i>(" + sOrdonnance + "&nbsp;=&nbsp;Ordonnance)</i>";
            }

            sCommande += "<br />";
            sCommande += "<br />";
            sCommande += "<hr />";
            sCommande += "<br />";
            // The total line appears only when at least one numeric quantity was counted; a total
            // of 1 reads "TOTAL ARTICLE", and 3 reads "TOTAL ARTICLES".
            if (iTotalMed > 0)
            {
                sCommande += "<b>TOTAL ARTICLE";
                if (iTotalMed > 1) { sCommande += "S"; }
                sCommande += "&nbsp;&nbsp;:&nbsp;&nbsp;" + iTotalMed.ToString();
                sCommande += "</b>";
            }
            sCommande += "<br />";
            sCommande += "<br />";
            sCommande += "<hr />";
            sCommande += "<br />";

            // Date and time use the current culture's short formats.
            sCommande += DateTime.Now.ToShortDateString() + "&nbsp;" + DateTime.Now.ToShortTimeString();
            
            sCommande += "</span></font>";
            sCommande += "</BODY></HTML>";
            return sCommande;
        }

        /// <summary>
        /// Same walk and rules as Get_Commande_Bureau, with a greeting, a bold "&gt;" bullet before
        /// each item, info lines indented under it and a closing thank-you before the total.
        /// </summary>
        private string Get_Commande_Pharmacie()
        {
            string sName, sOrdonnance = "";
            int iTotalMed = 0;
            Globals.My.cls_Médicaments clsMed;
            TextBox txt;

            string sCommande = "<HTML><BODY>";
            sCommande += "<font face='Century Gothic' color='blue'>";
            sCommande += "<span style='font-size:12px'>";

            sCommande += "<br />";
            sCommande += "<b>Bonjour,<br /><br />Pourriez-vous préparer la commande suivante :</b><br /><br />";
            if (Globals.My.liste_xPanel != null)
            {
                foreach (xPanel xpa in Globals.My.liste_xPanel)
                {
                    try
                    {
                        clsMed = (Globals.My.cls_Médicaments)xpa.Tag;

                        sName = xpa.Name.Replace("xpa_Médoc_", "");
                        sName = "txt_Médoc_" + sName;
                        txt = (TextBox)xpa.Controls[sName];

                        if (!string.IsNullOrWhiteSpace(txt.Text))
                        {
                            try { iTotalMed += int.Parse(txt.Text); }
                            catch (Exception) { }
                            sCommande += "&nbsp;&nbsp;&nbsp;<b>&gt;</b>&nbsp;&nbsp;" + xpa._Labels[0]._Text;
                            if (clsMed.bOrdonnance)
                            {
                                sOrdonnance = "*";
                                sCommande += "&nbsp;" + sOrdonnance;
                            }
                            sCommande += "&nbsp;&nbsp;&nbsp;.&nbsp;.&nbsp;.&nbsp;.&nbsp;.&nbsp;.&nbsp;&nbsp;&nbsp;" + txt.Text + " x<br />";
                            //
                            //  ADD EXTRA INFO
                            //
                            if (!string.IsNullOrEmpty(clsMed.sInfo))
                            {
                                string[] sEach = clsMed.sInfo.Split(new[] { "\r\n" }, StringSplitOptions.None);
                                for (int i = 0; i < sEach.Length; i++)
                                {
                                    sCommande += "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;|&nbsp;&nbsp;&nbsp;" + sEach[i] + "<br />";
                                }
                            }
                            sCommande += "<br />";
                        }
                    }
                    catch (Exception) { }
                }
            }
            if (!string.IsNullOrWhiteSpace(sOrdonnance))
            {
                sCommande += "<br />";
                sCommande += "<i>(" + sOrdonnance + "&nbsp;=&nbsp;Ordonnance)</i>";
            }

            sCommande += "<br />";
            sCommande += "<br />";
            sCommande += "<b>D'avance merci</b>";

            sCommande += "<br />";
            sCommande += "<br />";
            sCommande += "<hr />";
            sCommande += "<br />";
            if (iTotalMed > 0)
            {
                sCommande += "<b>TOTAL ARTICLE";
                if (iTotalMed > 1) { sCommande += "S"; }
                sCommande += "&nbsp;&nbsp;:&nbsp;&nbsp;" + iTotalMed.ToString();
                sCommande += "</b>";
            }
            sCommande += "<br />";
            sCommande += "<br />";
            sCommande += "<hr />";
            sCommande += "<br />";

            sCommande += DateTime.Now.ToShortDateString() + "&nbsp;" + DateTime.Now.ToShortTimeString();
            
            sCommande += "</span></font>";
            sCommande += "</BODY></HTML>";
            return sCommande;
        }

        /// <summary>
        /// Lists only prescription items with a non-blank quantity. No total is counted and no star
        /// or footnote is written, since every listed item needs a prescription.
        /// </summary>
        private string Get_Commande_Ordonnance()
        {
            string sName;
            Globals.My.cls_Médicaments clsMed;
            TextBox txt;

            string sCommande = "<HTML><BODY>";
            sCommande += "<font face='Century Gothic' color='blue'>";
            sCommande += "<span style='font-size:12px'>";

            sCommande += "<br />";
            sCommande += "<b>Demande d'ordonnance pour</b><br /><br />";
            if (Globals.My.liste_xPanel != null)
            {
                foreach (xPanel xpa in Globals.My.liste_xPanel)
                {
                    try
                    {
                        clsMed = (Globals.My.cls_Médicaments)xpa.Tag;
                        // The flag is checked before the text box lookup, so panels without a
                        // prescription are never touched beyond their Tag cast.
                        if (clsMed.bOrdonnance)
                        {
                            sName = xpa.Name.Replace("xpa_Médoc_", "");
                            sName = "txt_Médoc_" + sName;
                            txt = (TextBox)xpa.Controls[sName];

                            if (!string.IsNullOrWhiteSpace(txt.Text))
                            {
                                sCommande += "&nbsp;&nbsp;&nbsp;&gt;&nbsp;&nbsp;" + xpa._Labels[0]._Text;
                                sCommande += "&nbsp;&nbsp;&nbsp;.&nbsp;.&nbsp;.&nbsp;.&nbsp;.&nbsp;.&nbsp;&nbsp;&nbsp;" + txt.Text + " x<br />";
                                //
                                //  ADD EXTRA INFO
                                //
                                if (!string.IsNullOrEmpty(clsMed.sInfo))
                                {
                                    string[] sEach = clsMed.sInfo.Split(new[] { "\r\n" }, StringSplitOptions.None);
                                    for (int i = 0; i < sEach.Length; i++)
                                    {
                                        sCommande += "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;|&nbsp;&nbsp;&nbsp;" + sEach[i] + "<br />";
                                    }
                                }
                                sCommande += "<br />";
                            }

                        }
                    }
                    catch (Exception) { }
                }
            }
            sCommande += "<b>Merci</b>";

            sCommande += "<br />";
            sCommande += "<br />";
            sCommande += DateTime.Now.ToShortDateString() + "&nbsp;" + DateTime.Now.ToShortTimeString();
            
            sCommande += "</span></font>";
            sCommande += "</BODY></HTML>";
            return sCommande;
        }

        #endregion HTML Body

        /// <summary>
        /// Closes the form without sending anything.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Copies the given file into App.Path("commande") with a ".pha" extension and returns the
        /// new path. For example, "stock.dat" becomes "stock.pha" in that folder. A blank input is
        /// returned as is, and null is returned if anything fails.
        /// </summary>
        private string Save_Commande(string this_File)
        {
            if (string.IsNullOrWhiteSpace(this_File)) { return this_File; }
            try
            {
                FileInfo fi = new FileInfo(this_File);
                string sTmp = fi.Name;
                // Only the final extension is changed; a name without one gets ".pha" added.
                sTmp = System.IO.Path.ChangeExtension(sTmp, ".pha");
                sTmp = System.IO.Path.Combine(Globals.My.App.Path("commande"), sTmp);
                // The comparison ignores case. When the file already is the target, nothing is
                // copied and the path comes back unchanged; otherwise an existing copy is
                // overwritten.
                if (string.Compare(this_File, sTmp, true) != 0)
                {
                    try { System.IO.File.Copy(this_File, sTmp, true); this_File = sTmp; }
                    catch (Exception) { this_File = null; }
                }
            }
            catch (Exception) { this_File = null; }

            return this_File;
        }
    } //x class frmMail
} //x namespace Pharma
