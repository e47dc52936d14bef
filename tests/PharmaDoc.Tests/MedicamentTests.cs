/*
 * Tests the medicine dialog as frm_Main opens it: empty from btn_Add, or filled from a
 * double-click on the marked row. Each test queues the dialog's answer, and any confirmation
 * replies after it, before the action that opens the dialog. It then reads the list back from disk
 * and checks the row borders and the current ID.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PharmaDoc.Tests
{
    /// <summary>frm_Médicament, as frm_Main opens it from btn_Add and from a double-click on a row.</summary>
    public class MedicamentTests
    {
        /// <summary>
        /// Reads the file again on every call. Single fails the test when the name is missing or
        /// appears twice.
        /// </summary>
        static Globals.My.cls_Médicaments Saved(string this_Nom) => UI.Read_List("Jean").Single(m => m.sNom == this_Nom);

        /// <summary>
        /// A new medicine is saved at once with a non-blank ID, which becomes the current one. Its
        /// row gets the red border, and the title has no " *".
        /// </summary>
        [Fact]
        public void Add_SavesTheNewMedicineWithAKey_AndMarksItsRow()
        {
            UI.Reset("Jean");
            UI.Write_List("Jean", UI.Med("Doliprane"));
            UI.Run(frm =>
            {
                UI.Answer(f =>
                {
                    Assert.Equal("Ajouter un médicament", f.Text);
                    Assert.False(UI.Get<Button>(f, "btn_Delete").Visible);
                    UI.Get<TextBox>(f, "txt_Nom").Text = "Aspirine";
                    UI.Get<TextBox>(f, "txt_Quantité").Text = "2";
                    UI.Get<CheckBox>(f, "chk_Ordonnance").Checked = true;
                    UI.Get<TextBox>(f, "txt_Info").Text = "1 le matin\r\n1 le soir";
                    UI.Click(f, "btn_OK");
                });
                UI.Click(frm, "btn_Add");

                Globals.My.cls_Médicaments med = Saved("Aspirine");
                Assert.True(med.bOrdonnance);
                Assert.Equal("2", med.sQuantité);
                Assert.Equal("1 le matin\r\n1 le soir", med.sInfo);
                Assert.False(string.IsNullOrWhiteSpace(med.sID));
                Assert.Equal(med.sID, Globals.My.sCurrent_ID);
                // The new name sorts before the existing one, so its row is first.
                Assert.Equal(new[] { Color.Red, Color.Gray }, UI.Rows.Select(r => r._BorderColor));
                Assert.Equal("PharmaDoc  -  Liste [ Jean ]", frm.Text);
            });
        }

        /// <summary>
        /// A whitespace-only name leaves the dialog open on OK. Cancel then adds nothing, and since
        /// the file is not rewritten, no .dta.old appears.
        /// </summary>
        [Fact]
        public void Add_WithABlankName_StaysOpen_AndCancelChangesNothing()
        {
            UI.Reset("Jean");
            UI.Write_List("Jean", UI.Med("Doliprane"));
            UI.Run(frm =>
            {
                UI.Answer(f =>
                {
                    UI.Get<TextBox>(f, "txt_Nom").Text = "  ";
                    UI.Click(f, "btn_OK");
                    Assert.True(f.Visible);
                    UI.Click(f, "btn_Cancel");
                });
                UI.Click(frm, "btn_Add");
                Assert.Single(UI.Rows);
            });
            Assert.Single(UI.Read_List("Jean"));
            Assert.False(File.Exists(Path.Combine(UI.Data, "Jean.dta.old")));
        }

        /// <summary>
        /// The row is marked by a click before the double-click opens it for editing. After
        /// renaming it sorts second and stays marked, and its quantity is kept.
        /// </summary>
        [Fact]
        public void Modify_ChangesTheMarkedRow_WhichStaysMarked()
        {
            UI.Reset("Jean");
            UI.Write_List("Jean", UI.Med("Aspirine", false, "", "1"), UI.Med("Doliprane"));
            UI.Run(frm =>
            {
                UI.Raise(UI.Rows[0], "OnClick", EventArgs.Empty);
                UI.Answer(f =>
                {
                    Assert.Equal("Modifier le médicament", f.Text);
                    Assert.Equal("1", UI.Get<TextBox>(f, "txt_Quantité").Text);
                    UI.Get<TextBox>(f, "txt_Nom").Text = "Zyrtec";
                    UI.Get<CheckBox>(f, "chk_Ordonnance").Checked = true;
                    UI.Get<TextBox>(f, "txt_Info").Text = "Le soir";
                    UI.Click(f, "btn_OK");
                });
                UI.Raise(UI.Rows[0], "OnDoubleClick", EventArgs.Empty);

                // The renamed entry is saved after the other, so the file stays sorted by name.
                Assert.Equal(new[] { "Doliprane", "Zyrtec" }, UI.Read_List("Jean").Select(m => m.sNom));
                Globals.My.cls_Médicaments med = Saved("Zyrtec");
                Assert.True(med.bOrdonnance);
                Assert.Equal("Le soir", med.sInfo);
                Assert.Equal("1", med.sQuantité);
                Assert.Equal(med.sID, Globals.My.sCurrent_ID);
                Assert.Equal(new[] { Color.Gray, Color.Red }, UI.Rows.Select(r => r._BorderColor));
            });
        }

        /// <summary>
        /// Queue order matters: the dialog script, then No for the first Delete's confirmation,
        /// then Yes for the second.
        /// </summary>
        [Fact]
        public void Delete_OnlyAfterYes()
        {
            UI.Reset("Jean");
            UI.Write_List("Jean", UI.Med("Aspirine"), UI.Med("Doliprane"));
            UI.Run(frm =>
            {
                UI.Raise(UI.Rows[1], "OnClick", EventArgs.Empty);
                UI.Answer(f =>
                {
                    UI.Click(f, "btn_Delete");
                    // After No the dialog stays open and the file still holds both rows.
                    Assert.True(f.Visible);
                    Assert.Equal(2, UI.Read_List("Jean").Count);
                    UI.Click(f, "btn_Delete");
                });
                UI.Reply(DialogResult.No);
                UI.Reply(DialogResult.Yes);
                UI.Raise(UI.Rows[1], "OnDoubleClick", EventArgs.Empty);

                Assert.Equal(new[] { "Aspirine" }, UI.Read_List("Jean").Select(m => m.sNom));
                Assert.Single(UI.Rows);
            });
        }
    }
}
