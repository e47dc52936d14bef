using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PharmaDoc.Tests
{
    /// <summary>The jobs of the main window, through the program's own forms.</summary>
    public class MainTests
    {
        static readonly Color cOrange = Color.FromArgb(255, 224, 192);
        static readonly Color cGreen = Color.FromArgb(192, 255, 192);

        [Fact]
        public void Start_OpensTheIniList_SortedAndColoured()
        {
            UI.Reset("Jean");
            UI.Write_List("Jean", UI.Med("Zyrtec"), UI.Med("Aspirine", true, "1 le matin"), UI.Med("Doliprane"));
            UI.Run(frm =>
            {
                Assert.Equal("PharmaDoc  -  Liste [ Jean ]", frm.Text);
                Assert.Equal(new[] { "Aspirine", "Doliprane", "Zyrtec" }, UI.Rows.Select(r => r._Labels[0]._Text));
                Assert.Equal(new[] { cOrange, cGreen, cGreen }, UI.Rows.Select(r => r._BackColor));
                Assert.Equal("1 le matin", UI.Rows[0]._ImageTooltip);
                Assert.NotNull(UI.Rows[0]._Image);
                Assert.Null(UI.Rows[1]._Image);
            });
        }
    }
}
