using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telmetec.Bin;
using Telmetec.Ini;
using Xunit;

namespace PharmaDoc.Tests
{
    /// <summary>The rules of cls_INI, through the kernel32 stand-in, and of cls_BIN.</summary>
    public class LibraryTests
    {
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

            ini.WriteList("Liste", new List<string> { "quatre" });
            Assert.Equal(new[] { "quatre" }, ini.ReadList("Liste"));
            Assert.Empty(ini.ReadList("Absente"));
        }

        [Fact]
        public void Ini_Keys_IgnoreCase_DeleteKeyAndDeleteSection()
        {
            cls_INI ini = new cls_INI(Fresh_Folder("keys"), "Test.ini");
            Assert.Equal("défaut", ini.ReadKey("Mail", "To", "défaut"));
            ini.WriteKey("Mail", "To", "bureau@example.org");
            ini.WriteKey("MAIL", "Pharmacie", "pharmacie@example.org");
            ini.WriteKey("Settings", "File", "Jean");
            ini.WriteKey("mail", "TO", "autre@example.org");
            Assert.Equal("autre@example.org", ini.ReadKey("Mail", "to"));
            // The list is read into a buffer of spaces: the last name keeps the rest of them.
            Assert.Equal(new[] { "To", "Pharmacie" }, ini.ReadAllKeysFromSection("Mail").Select(k => k.TrimEnd()));

            ini.DeleteKey("Mail", "To");
            Assert.Equal("", ini.ReadKey("Mail", "To"));
            Assert.Equal("pharmacie@example.org", ini.ReadKey("Mail", "Pharmacie"));

            ini.DeleteSection("Mail");
            Assert.Null(ini.ReadAllKeysFromSection("Mail"));
            Assert.Equal("Jean", ini.ReadKey("Settings", "File"));
        }

        [Fact]
        public void Bin_SaveKeepsThePreviousFileAsOld_ReadOfAMissingFileFails()
        {
            string sDir = Fresh_Folder("bin");
            cls_BIN bin = new cls_BIN(sDir, "Liste", ".dta", true);
            Assert.True(bin.Save(new List<string> { "un" }));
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
        }
    }
}
