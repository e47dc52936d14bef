/*
 * Exercises library classes against files under the temp folder and against the current user's
 * registry. Each file test first takes an emptied folder of its own from Fresh_Folder. Each Fact
 * builds what it needs, acts, then checks the stored result by reading it back through the same
 * class or a second instance.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Telmetec.App;
using Telmetec.Bin;
using Telmetec.Ini;
using Telmetec.xControls;
using Xunit;

namespace PharmaDoc.Tests
{
    /// <summary>The rules of cls_INI, through the kernel32 stand-in, of cls_BIN, cls_APP and xPanel.</summary>
    public class LibraryTests
    {
        /// <summary>
        /// Deletes the folder recursively if it exists, so that files left by a previous run or a
        /// failed test cannot change the outcome.
        /// </summary>
        static string Fresh_Folder(string this_Name)
        {
            string sDir = Path.Combine(Path.GetTempPath(), "pharmadoc-tests", this_Name);
            if (Directory.Exists(sDir)) Directory.Delete(sDir, true);
            Directory.CreateDirectory(sDir);
            return sDir;
        }

        [Fact]
        public void Ini_WriteList_ReplacesTheSection_ReadListGivesItBack()
        {
            cls_INI ini = new cls_INI(Fresh_Folder("list"), "Test.ini");
            ini.WriteList("Liste", new List<string> { "un", "", " deux ", "trois" });
            Assert.Equal(new[] { "un", "", " deux ", "trois" }, ini.ReadList("Liste"));

            // A second write replaces the whole section rather than appending, leaving one entry.
            ini.WriteList("Liste", new List<string> { "quatre" });
            Assert.Equal(new[] { "quatre" }, ini.ReadList("Liste"));
            // A section that does not exist reads as an empty list, not null.
            Assert.Empty(ini.ReadList("Absente"));
        }

        [Fact]
        public void Ini_Keys_IgnoreCase_DeleteKeyAndDeleteSection()
        {
            cls_INI ini = new cls_INI(Fresh_Folder("keys"), "Test.ini");
            Assert.Empty(ini.ReadAllSections());
            Assert.Equal("défaut", ini.ReadKey("Mail", "To", "défaut"));
            ini.WriteKey("Mail", "To", "bureau@example.org");
            // Section and key names match without regard to case: this write lands in the same
            // section, and the write to mail/TO below overwrites the value of To.
            ini.WriteKey("MAIL", "Pharmacie", "pharmacie@example.org");
            ini.WriteKey("Settings", "File", "Jean");
            ini.WriteKey("mail", "TO", "autre@example.org");
            Assert.Equal("autre@example.org", ini.ReadKey("Mail", "to"));
            // A key keeps the spelling it was first written with, and keys and sections are listed
            // in the order they were first written.
            Assert.Equal(new[] { "To", "Pharmacie" }, ini.ReadAllKeysFromSection("Mail"));
            Assert.Equal(new[] { "Mail", "Settings" }, ini.ReadAllSections());

            ini.DeleteKey("Mail", "To");
            Assert.Equal("", ini.ReadKey("Mail", "To"));
            Assert.Equal("pharmacie@example.org", ini.ReadKey("Mail", "Pharmacie"));

            ini.DeleteSection("Mail");
            // Unlike ReadList, listing the keys of a missing section gives null.
            Assert.Null(ini.ReadAllKeysFromSection("Mail"));
            Assert.Equal("Jean", ini.ReadKey("Settings", "File"));
        }

        [Fact]
        public void Bin_SaveKeepsThePreviousFileAsOld_ReadOfAMissingFileFails()
        {
            string sDir = Fresh_Folder("bin");
            cls_BIN bin = new cls_BIN(sDir, "Liste", ".dta", true);
            Assert.True(bin.Save(new List<string> { "un" }));
            // The second Save must keep the first file's content under the .dta.old name, which a
            // second instance given that extension reads back here.
            Assert.True(bin.Save(new List<string> { "deux" }));
            object result;
            Assert.True(bin.Read(out result));
            Assert.Equal(new[] { "deux" }, (List<string>)result);
            Assert.True(new cls_BIN(sDir, "Liste", ".dta.old", false).Read(out result));
            Assert.Equal(new[] { "un" }, (List<string>)result);

            cls_BIN binMissing = new cls_BIN(sDir, "Absente", ".dta", true);
            Assert.False(binMissing.Read(out result));
            Assert.Null(result);
            Assert.False(string.IsNullOrEmpty(binMissing.Error));

            // A name with no extension takes the default one.
            Assert.Equal(Path.Combine(sDir, "Liste") + ".dta", new cls_BIN(Path.Combine(sDir, "Liste"), "", true).FileName.Replace('\\', '/'));
        }

        [Fact]
        public void Bin_ReadRefusesOtherTypes_AndReleasesAFileItCannotRead()
        {
            string sDir = Fresh_Folder("bin-refused");
            cls_BIN bin = new cls_BIN(sDir, "Liste", ".dta", false);
            Assert.True(bin.Save(new System.Collections.Specialized.StringCollection { "un" }));
            object result;
            // A file holding a StringCollection is refused even though this same instance wrote
            // it.
            Assert.False(bin.Read(out result));
            Assert.Null(result);

            File.WriteAllText(bin.FileName, "pas une liste");
            Assert.False(bin.Read(out result));
            // This Save succeeds only if the failed Read above released the file; bin.Error is
            // shown if it does not.
            Assert.True(bin.Save(new List<string> { "deux" }), bin.Error);
        }

        [Fact]
        public void App_StartAutomatically_WithAParameter_KeepsTheExe_StopTwiceGoesThrough()
        {
            // Makes sure the Run key exists, so the outcome does not depend on the state of the
            // user's registry.
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").Close();
            cls_APP app = new cls_APP("PharmaDoc-Tests");
            string sExe = app.Exe;
            Assert.True(app.StartAutomatically(true, "/wait=5"));
            // Adding the /wait=5 parameter to the start entry must not change Exe.
            Assert.Equal(sExe, app.Exe);
            Assert.True(app.IsAutomaticallyStarted());
            Assert.True(app.StartAutomatically(false));
            Assert.True(app.StartAutomatically(false));
            Assert.False(app.IsAutomaticallyStarted());
        }

        [Fact]
        public void Panel_LabelBottomLeft_RatioWithoutImage_ToolTipCleared_CornerRadiusSaved()
        {
            using (xPanel xpa = new xPanel { Width = 200, Height = 50 })
            using (Bitmap bmp = new Bitmap(200, 50))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                xpa.NewLabel();
                xpa._Labels[0]._Text = "Aspirine";
                xpa._Labels[0]._TextAlign = ContentAlignment.BottomLeft;
                xpa._Labels[0]._Left = 10;
                // The label is checked after a paint on a 200 by 50 bitmap: bottom-left alignment
                // must keep the set _Left of 10 as its X.
                UI.Raise(xpa, "OnPaint", new PaintEventArgs(g, xpa.ClientRectangle));
                Assert.Equal(10, xpa._Labels[0]._Rectangle.X);

                xpa._ImageSizeMode = xPanel.ENUM_SizeMode.Ratio;
                Assert.Equal(200, xpa.Width);

                xpa._ImageTooltip = "1 le matin";
                ToolTip tt = UI.Field<ToolTip>(xpa, "_ToolTip");
                xpa._ImageTooltip = "";
                // Clearing the text must leave no tooltip on the picture box; the ?? also treats a
                // null answer as empty.
                Assert.Equal("", tt.GetToolTip(UI.Field<PictureBox>(xpa, "_pictureBox")) ?? "");

                xpa._Labels[0]._CornerRadius = 0;
                // A radius of 0 still counts as a value to serialize, so the designer writes it
                // out.
                Assert.True(TypeDescriptor.GetProperties(xpa._Labels[0])["_CornerRadius"].ShouldSerializeValue(xpa._Labels[0]));
            }
        }
    }
}
