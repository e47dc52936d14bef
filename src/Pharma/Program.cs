using System;
using System.Windows.Forms;

namespace Pharma
{
	static class Program
	{
		/// <summary>
		/// Runs the one main form, Globals.My.frmMain, that frm_Mail calls back through
		/// Globals.My.frmMain.Save_Médicaments.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(Globals.My.frmMain);
		}
	}
}
