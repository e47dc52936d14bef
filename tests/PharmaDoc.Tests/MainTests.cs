/*
 * Drives the main window end to end through the UI helper. Each test resets the data folder and
 * ini, writes list files, then runs a script on a live frm_Main whose modal dialogs are answered
 * in queued order. Assertions read the window title, the row panels, the saved list files, the ini
 * keys, the mail files written to a temp folder and the registry keys under the current user.
 * Answers must be queued before the action that opens their dialog, because that action does not
 * return until the dialog closes. One test instead starts the built program as its own process and
 * watches the X window tree for its title.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Pharma;
using Xunit;

namespace PharmaDoc.Tests
{
    /// <summary>The jobs of the main window, through the program's own forms.</summary>
    public class MainTests
    {
        /// <summary>
        /// Row background expected for a medicine flagged as needing a prescription.
        /// </summary>
        static readonly Color cOrange = Color.FromArgb(255, 224, 192);
        /// <summary>
        /// Row background expected for an unflagged medicine.
        /// </summary>
        static readonly Color cGreen = Color.FromArgb(192, 255, 192);

        /// <summary>
        /// Clicks the button that opens a context menu, then picks the item whose text matches
        /// exactly. First throws when no item matches, which fails the test. Both the button and
        /// the menu are read from private fields, so the names must match the Designer's field
        /// names.
        /// </summary>
        static ToolStripMenuItem Open_Menu(frm_Main this_Form, string this_Button, string this_Menu, string this_Item)
        {
            UI.Field<Button>(this_Form, this_Button).PerformClick();
            return UI.Field<ContextMenuStrip>(this_Form, this_Menu).Items.OfType<ToolStripMenuItem>().First(mi => mi.Text == this_Item);
        }

        /// <summary>
        /// Rows are written out of order and must come back sorted by name. The flagged row gets
        /// the orange background, its info as image tooltip and an image, and the next row gets
        /// none.
        /// </summary>
        [Fact]
        public void Start_OpensTheIniList_SortedAndColoured()
        {
            UI.Reset("Jean");
            UI.Write_List("Jean", UI.Med("Zyrtec"), UI.Med("Aspirine", true, "1 le matin"), UI.Med("Doliprane"));
            UI.Run(frm =>
            {
                Assert.Equal("PharmaDoc  -  Liste [ Jean ]", frm.Text);
                Assert.Equal(new[] { "Aspirine", "Doliprane", "Zyrtec" }, UI.Rows.Select(r => r._Labels[0]._Text));
                // After sorting, the flagged medicine is row 0, so only the first colour is
                // orange.
                Assert.Equal(new[] { cOrange, cGreen, cGreen }, UI.Rows.Select(r => r._BackColor));
                Assert.Equal("1 le matin", UI.Rows[0]._ImageTooltip);
                Assert.NotNull(UI.Rows[0]._Image);
                Assert.Null(UI.Rows[1]._Image);
            });
        }

        /// <summary>
        /// With no file for the remembered name, startup asks for a list name. The answer becomes
        /// the title, gives an empty list and is written back to Settings/File.
        /// </summary>
        [Fact]
        public void Start_WithoutTheList_AsksItsName()
        {
            UI.Reset("Absent");
            // Queued before Run because the input box opens during startup. The helper's timer
            // answers dialogs before the script is started.
            UI.Input("Marie");
            UI.Run(frm =>
            {
                Assert.Equal("PharmaDoc  -  Liste [ Marie ]", frm.Text);
                Assert.Empty(UI.Rows);
                // An empty list has nothing to scroll.
                UI.Raise(frm, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
            });
            // Read after Run returns, so after the form has closed.
            Assert.Equal("Marie", new Telmetec.Ini.cls_INI(UI.Home, "PharmaDoc.ini").ReadKey("Settings", "File"));
        }

        /// <summary>
        /// The order file path is passed as an argument to the built program. The window must show
        /// a Commande title built from the file's base name, and the file must be copied into
        /// data/commande.
        /// </summary>
        [Fact]
        public void Order_OnTheCommandLine_OpensInCommandeMode()
        {
            string sExe = typeof(frm_Main).Assembly.Location;
            // The program started from its own file keeps its data beside it, lowercased.
            string sCommande = Path.Combine(Path.GetDirectoryName(sExe).ToLower(), "data", "commande");
            string sOrder = Path.Combine(Path.GetTempPath(), "pharmadoc-order", "Jean.pha");
            Directory.CreateDirectory(Path.GetDirectoryName(sOrder));
            // The target folder is removed first, so the byte comparison cannot pass on a copy
            // left by an earlier run.
            if (Directory.Exists(sCommande)) Directory.Delete(sCommande, true);
            // The order holds a single row with quantity 2.
            Assert.True(new Telmetec.Bin.cls_BIN(sOrder, "", false).Save(new[] { UI.Med("Aspirine", false, "", "2") }.ToList()));
            // This ini sits beside the exe under the same lowercased path as the data. A different
            // remembered name lets the last assert show that the order did not replace it.
            Telmetec.Ini.cls_INI ini = new Telmetec.Ini.cls_INI(Path.GetDirectoryName(sExe).ToLower(), "PharmaDoc.ini");
            ini.WriteKey("Settings", "File", "Marie");

            using (Process proc = Process.Start(new ProcessStartInfo("mono", "\"" + sExe + "\" \"" + sOrder + "\"") { UseShellExecute = false }))
            {
                string sWindows = "";
                // Polls at most 120 times at 250 ms, about 30 seconds, and stops as soon as the
                // quoted title appears in the window dump.
                for (int i = 0; i < 120 && !sWindows.Contains("\"PharmaDoc  -  Commande [ Jean ]\""); i++)
                {
                    Thread.Sleep(250);
                    // Standard output is read to the end before WaitForExit, so a full pipe cannot
                    // stall the dump.
                    using (Process x = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true }))
                    {
                        sWindows = x.StandardOutput.ReadToEnd();
                        x.WaitForExit();
                    }
                }
                // The program is killed before asserting, so a missing title does not leave it
                // running.
                proc.Kill();
                Assert.Contains("\"PharmaDoc  -  Commande [ Jean ]\"", sWindows);
            }
            Assert.Equal(File.ReadAllBytes(sOrder), File.ReadAllBytes(Path.Combine(sCommande, "Jean.pha")));
            // The order is not a list: the next start still opens the remembered one.
            Assert.Equal("Marie", ini.ReadKey("Settings", "File"));
        }

        /// <summary>
        /// A click on a row, or focus on its quantity box, moves the single red border of width 2
        /// and sets sCurrent_ID to that row's medicine. The wheel scrolls pan_Liste.
        /// </summary>
        [Fact]
        public void List_ClickOrFocusMarksOneRow_WheelScrolls()
        {
            UI.Reset("Jean");
            // Thirty rows overflow the panel so it can scroll. The names run from 10 to 39, all
            // two-digit, so the sorted order is the same as the numeric order.
            UI.Write_List("Jean", Enumerable.Range(10, 30).Select(i => UI.Med("Médicament " + i)).ToArray());
            UI.Run(frm =>
            {
                UI.Raise(UI.Rows[1], "OnClick", EventArgs.Empty);
                Assert.Equal(new[] { Color.Gray, Color.Red, Color.Gray }, UI.Rows.Take(3).Select(r => r._BorderColor));
                Assert.Equal(2, UI.Rows[1]._BorderWidth);
                // Each row's Tag holds its medicine object, whose sID must become the current ID.
                Assert.Equal(((Globals.My.cls_Médicaments)UI.Rows[1].Tag).sID, Globals.My.sCurrent_ID);

                UI.Raise(UI.Quantity(UI.Rows[2]), "OnGotFocus", EventArgs.Empty);
                Assert.Equal(new[] { Color.Gray, Color.Gray, Color.Red }, UI.Rows.Take(3).Select(r => r._BorderColor));

                Panel pan = UI.Field<Panel>(frm, "pan_Liste");
                // Starting from 0 makes the step size measurable.
                pan.VerticalScroll.Value = 0;
                // One notch down (delta -120) moves the scroll by 64. Two notches up from 64 must
                // stop at 0, not below.
                UI.Raise(frm, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                Assert.Equal(64, pan.VerticalScroll.Value);
                UI.Raise(frm, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                UI.Raise(frm, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal(0, pan.VerticalScroll.Value);
            });
        }

        /// <summary>
        /// Typing a quantity adds " *" to the title. Exit then writes the list, leaving a .dta.old
        /// copy beside it.
        /// </summary>
        [Fact]
        public void Quantities_MarkTheListChanged_AndExitSavesThem()
        {
            UI.Reset("Jean");
            UI.Write_List("Jean", UI.Med("Aspirine"), UI.Med("Doliprane"));
            UI.Run(frm =>
            {
                UI.Quantity(UI.Rows[1]).Text = "3";
                Assert.Equal("PharmaDoc  -  Liste [ Jean ] *", frm.Text);
                UI.Field<Button>(frm, "btn_Exit").PerformClick();
            });
            // The untouched row keeps its empty quantity.
            Assert.Equal(new[] { "", "3" }, UI.Read_List("Jean").Select(m => m.sQuantité));
            Assert.True(File.Exists(Path.Combine(UI.Data, "Jean.dta.old")));
        }

        /// <summary>
        /// Choosing another list from the menu first saves the current one. "Nouveau..." asks for a
        /// name, then shows a second dialog that is cancelled, and ends on an empty list.
        /// </summary>
        [Fact]
        public void OpenMenu_SavesAndSwitchesList_NewAsksANameAndAddsToIt()
        {
            UI.Reset("Jean");
            UI.Write_List("Jean", UI.Med("Aspirine"));
            UI.Write_List("Marie", UI.Med("Vogalène"), UI.Med("Biafine"));
            UI.Run(frm =>
            {
                UI.Quantity(UI.Rows[0]).Text = "2";
                ToolStripMenuItem mi = Open_Menu(frm, "xbtn_Open", "cmnu_Open", "Marie");
                ContextMenuStrip cmnu = UI.Field<ContextMenuStrip>(frm, "cmnu_Open");
                // Both sides are sorted, so only the set of items counts, not the order of the
                // menu.
                Assert.Equal(new[] { "Jean", "Marie", "Nouveau...", "Annuler" }.OrderBy(s => s), cmnu.Items.OfType<ToolStripMenuItem>().Select(i => i.Text).OrderBy(s => s));
                // Only the list on screen is checked.
                Assert.Equal(new[] { "Jean" }, cmnu.Items.OfType<ToolStripMenuItem>().Where(i => i.Checked).Select(i => i.Text));
                mi.PerformClick();
                cmnu.Close();
                Assert.Equal("PharmaDoc  -  Liste [ Marie ]", frm.Text);
                Assert.Equal(new[] { "Biafine", "Vogalène" }, UI.Rows.Select(r => r._Labels[0]._Text));
                // The unsaved quantity typed before the switch has reached the first list's file.
                Assert.Equal("2", UI.Read_List("Jean")[0].sQuantité);

                // These two answers are used in order: the name for the input box, then btn_Cancel
                // on the dialog that follows it.
                UI.Input("Paul");
                UI.Answer(f => UI.Click(f, "btn_Cancel"));
                Open_Menu(frm, "xbtn_Open", "cmnu_Open", "Nouveau...").PerformClick();
                cmnu.Close();
                Assert.Equal("PharmaDoc  -  Liste [ Paul ]", frm.Text);
                Assert.Empty(UI.Rows);
            });
        }

        /// <summary>
        /// Clear asks for confirmation. No leaves every quantity as it was, while Yes empties them
        /// on screen and in the file.
        /// </summary>
        [Fact]
        public void Clear_AfterYes_EmptiesEveryQuantityAndSaves()
        {
            UI.Reset("Jean");
            UI.Write_List("Jean", UI.Med("Aspirine", false, "", "2"), UI.Med("Doliprane", false, "", "1"));
            UI.Run(frm =>
            {
                // The reply is queued before the click, since the modal box keeps Click from
                // returning until it is answered.
                UI.Reply(DialogResult.No);
                UI.Click(frm, "btn_Clear");
                Assert.Equal(new[] { "2", "1" }, UI.Rows.Select(r => UI.Quantity(r).Text));

                Func<string> sQuestion = UI.Reply(DialogResult.Yes);
                UI.Click(frm, "btn_Clear");
                Assert.Equal("Voulez-vous effacer la commande en cours ?", sQuestion());
                Assert.All(UI.Rows, r => Assert.Equal("", UI.Quantity(r).Text));
                Assert.All(UI.Read_List("Jean"), m => Assert.Equal("", m.sQuantité));
            });
        }

        [Fact]
        public void Mail_ToDoctorOfficeAndPharmacy_CancelSendsNothing()
        {
            UI.Reset("Jean");
            // The first row has two-line info, the second is unflagged, and the third is flagged
            // but will get no quantity.
            UI.Write_List("Jean", UI.Med("Aspirine", true, "1 le matin\r\n1 le soir"), UI.Med("Doliprane"), UI.Med("Zyrtec", true));
            // Mails are written as .eml files here, and the folder is cleared so the count of
            // three is exact.
            string sOutlook = Path.Combine(Path.GetTempPath(), "Outlook");
            if (Directory.Exists(sOutlook)) Directory.Delete(sOutlook, true);
            UI.Run(frm =>
            {
                UI.Quantity(UI.Rows[0]).Text = "2";
                UI.Quantity(UI.Rows[1]).Text = "3";
                UI.Answer(f =>
                {
                    // The input boxes these clicks lead to are answered by the four queued inputs
                    // in order. The last input is cancelled, and exactly three mails must result.
                    foreach (string sButton in new[] { "btn_Ordonnance", "btn_Mail", "btn_Pharmacie", "btn_Pharmacie" }) UI.Click(f, sButton);
                    UI.Click(f, "btn_Cancel");
                });
                UI.Input("docteur@example.org");
                UI.Input("bureau@example.org");
                UI.Input("pharmacie@example.org");
                UI.Input("autre@example.org", false);
                UI.Click(frm, "btn_Mail");
            });

            // Sorting by file name gives the order the asserts expect: prescription, order,
            // pharmacy.
            string[] aryMails = Directory.GetFiles(sOutlook, "*.eml").OrderBy(f => f).Select(File.ReadAllText).ToArray();
            Assert.Equal(3, aryMails.Length);
            // The dotted filler placed between a medicine name and its quantity.
            string sLines = "&nbsp;&nbsp;&nbsp;.&nbsp;.&nbsp;.&nbsp;.&nbsp;.&nbsp;.&nbsp;&nbsp;&nbsp;";

            Assert.Contains("To: docteur@example.org\r\n", aryMails[0]);
            Assert.Contains("Subject: PharmaDoc - Ordonnance  [ Jean ]\r\n", aryMails[0]);
            // The prescription mail keeps only flagged rows with a quantity. The third row is
            // flagged but empty, so it is left out, and so is the unflagged row.
            Assert.Contains("Aspirine" + sLines + "2 x<br />", aryMails[0]);
            // A second info line is prefixed with a bar and three spaces.
            Assert.Contains("|&nbsp;&nbsp;&nbsp;1 le soir<br />", aryMails[0]);
            Assert.DoesNotContain("Doliprane", aryMails[0]);
            Assert.DoesNotContain("Zyrtec", aryMails[0]);

            string sPha = Path.Combine(UI.Commande, "Jean.pha");
            Assert.Contains("To: bureau@example.org\r\n", aryMails[1]);
            Assert.Contains("Subject: PharmaDoc - Commande  [ Jean ]\r\n", aryMails[1]);
            // Flagged rows carry " *" in the order mail, and a legend explains the mark.
            Assert.Contains("Aspirine&nbsp;*" + sLines + "2 x<br />", aryMails[1]);
            Assert.Contains("Doliprane" + sLines + "3 x<br />", aryMails[1]);
            Assert.Contains("<i>(*&nbsp;=&nbsp;Ordonnance)</i>", aryMails[1]);
            // The total is 2 + 3 = 5, and the row with no quantity adds nothing.
            Assert.Contains("<b>TOTAL ARTICLES&nbsp;&nbsp;:&nbsp;&nbsp;5</b>", aryMails[1]);
            Assert.Contains("filename=\"Jean.pha\"", aryMails[1]);
            // The attachment is the order file from the commande folder, encoded as base64 with
            // line breaks.
            Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(sPha), Base64FormattingOptions.InsertLineBreaks), aryMails[1]);
            // Sending leaves the quantities saved in the list.
            Assert.Equal(new[] { "2", "3", "" }, UI.Read_List("Jean").Select(m => m.sQuantité));

            Assert.Contains("To: pharmacie@example.org\r\n", aryMails[2]);
            Assert.Contains("Subject: Commande pour [ Jean ] - merci\r\n", aryMails[2]);
            Assert.Contains("Bonjour,", aryMails[2]);
            // Pharmacy mail rows start with a bold ">" and carry no attachment.
            Assert.Contains("<b>&gt;</b>&nbsp;&nbsp;Doliprane" + sLines + "3 x<br />", aryMails[2]);
            Assert.Contains("<b>TOTAL ARTICLES&nbsp;&nbsp;:&nbsp;&nbsp;5</b>", aryMails[2]);
            Assert.DoesNotContain("Content-Disposition: attachment", aryMails[2]);

            // Each address is remembered under the Mail section. The cancelled fourth input leaves
            // no key.
            Telmetec.Ini.cls_INI ini = new Telmetec.Ini.cls_INI(UI.Home, "PharmaDoc.ini");
            Assert.Equal("docteur@example.org", ini.ReadKey("Mail", "Ordonnance"));
            Assert.Equal("bureau@example.org", ini.ReadKey("Mail", "To"));
            Assert.Equal("pharmacie@example.org", ini.ReadKey("Mail", "Pharmacie"));
        }

        [Fact]
        public void Settings_FileAssociation_SwitchesOnAndOff()
        {
            UI.Reset("Jean");
            UI.Write_List("Jean");
            // The keys are removed so the menu item starts unchecked. The false argument keeps a
            // missing key from throwing.
            foreach (string sKey in new[] { @"Software\Classes\.pha", @"Software\Classes\pha_auto_file", @"Software\Classes\Applications\PharmaDoc.exe" })
            {
                Registry.CurrentUser.DeleteSubKeyTree(sKey, false);
            }
            UI.Run(frm =>
            {
                ToolStripMenuItem mi = Open_Menu(frm, "xbtn_Update", "cmnu_Settings", "&Enregistrer les fichiers PharmaDoc");
                Assert.False(mi.Checked);
                Func<string> sOn = UI.Reply(DialogResult.OK);
                mi.PerformClick();
                Assert.Contains("sont reconnus", sOn());
                // The open command is the quoted exe path followed by a quoted %1.
                Assert.Equal("\"" + Globals.My.App.Exe + "\" \"%1\"", Registry.CurrentUser.OpenSubKey(@"Software\Classes\pha_auto_file\shell\open\command").GetValue(null));

                mi = Open_Menu(frm, "xbtn_Update", "cmnu_Settings", "&Enregistrer les fichiers PharmaDoc");
                Assert.True(mi.Checked);
                // Unregistering shows two boxes. The first is answered OK without reading it, and
                // only the second's text is checked.
                UI.Reply(DialogResult.OK);
                Func<string> sOff = UI.Reply(DialogResult.OK);
                mi.PerformClick();
                UI.Field<ContextMenuStrip>(frm, "cmnu_Settings").Close();
                Assert.Contains("ne sont plus reconnus", sOff());
                Assert.False(Globals.My.FAshell.IsRegistered());

                // Unregistering again, with nothing left to remove, goes through.
                UI.Reply(DialogResult.OK);
                // Called directly rather than through the menu. The box it shows must consume the
                // queued reply, or Run fails on an unanswered count.
                Globals.My.FAshell.Unregister("PharmaDoc");
            });
        }

        /// <summary>
        /// Checking an update folder that holds a copy of the running exe reports no newer version.
        /// The exe is left untouched with no .old copy, and the folder is remembered under
        /// Update/Folder.
        /// </summary>
        [Fact]
        public void Update_WithNoNewerVersion_SaysSoAndKeepsTheExe()
        {
            UI.Reset("Jean");
            UI.Write_List("Jean");
            string sExe = typeof(frm_Main).Assembly.Location;
            string sFolder = Path.Combine(Path.GetTempPath(), "pharmadoc-update");
            Directory.CreateDirectory(sFolder);
            // The copy has the same bytes, and so the same version, as the running program.
            File.Copy(sExe, Path.Combine(sFolder, "PharmaDoc.exe"), true);
            byte[] aryExe = File.ReadAllBytes(sExe);
            UI.Run(frm =>
            {
                // Set inside the dialog answer, because the message box opens while the update
                // dialog is up. It is read after the menu click returns.
                Func<string> sMessage = null;
                UI.Answer(f =>
                {
                    Assert.Equal("Version " + Globals.My.App.Version, UI.Get<Label>(f, "lbl_Version").Text);
                    UI.Get<TextBox>(f, "txt_Folder").Text = sFolder;
                    sMessage = UI.Reply(DialogResult.OK);
                    UI.Click(f, "btn_Update");
                    UI.Click(f, "btn_Close");
                });
                UI.Field<ToolStripMenuItem>(frm, "cmnu_Settings_Updates").PerformClick();
                Assert.Equal("Aucune nouvelle version n'est disponible.", sMessage());
            });
            // With no .old backup and the same bytes, no replacement was made.
            Assert.False(File.Exists(sExe + ".old"));
            Assert.Equal(aryExe, File.ReadAllBytes(sExe));
            Assert.Equal(sFolder, new Telmetec.Ini.cls_INI(UI.Home, "PharmaDoc.ini").ReadKey("Update", "Folder"));
        }
    }
}
