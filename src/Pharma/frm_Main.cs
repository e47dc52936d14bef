/*
 * Shows the medication list of one data file as stacked rows, each with a quantity box, and writes
 * the typed quantities back to that file. All state is shared through Globals.My. Load creates the
 * app, ini, lists and dirty flag; the first Paint sizes the layout, chooses the file and calls
 * Load_Médicaments. Load_Médicaments rebuilds one panel per medication sorted by name, and
 * Save_Médicaments reads each row's box back into the list and writes it, but only while bSaveData
 * is true. Typing, clearing, adding, modifying, switching lists and closing each set or consume
 * that flag, so pending quantities are saved before the rows are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using System.IO;

namespace Pharma
{
	public partial class frm_Main : Form
	{
		/// <summary>
		/// Margin in pixels: the gap between rows, the row indent, the buttons' distance from the
		/// right edge and the info image padding.
		/// </summary>
		const int cDecal = 14;
		/// <summary>
		/// Makes the Paint handler's layout and file loading run only once, on the first paint.
		/// </summary>
		bool bFormPainted = false;
		/// <summary>
		/// Wheel step in pixels. It stays -1 until the first row is built, then becomes the row
		/// height plus the gap: 50 + 14 = 64.
		/// </summary>
		int iScrollV = -1;

		public frm_Main()
		{
			InitializeComponent();
			// binData stays null until the first paint has chosen a file.
			Globals.My.sIni_FileOpen	= null;
			Globals.My.binData			= null;
		}


		void frm_Main_Load(object sender, EventArgs e)
		{
			// The app object must exist first, because the folders, the ini and the file
			// association below are all derived from it.
			Globals.My.App	= new Telmetec.App.cls_APP("PharmaDoc", null, "", false);
			Globals.My.App.StartWait();
			Globals.My.App.AddPath("data", "data", true);
			// Registers the folder names that Path("data") and Path("commande") resolve later.
			Globals.My.App.AddPath("commande", "data\\commande", true);

			// Associates .pha files with this executable; the settings menu registers or
			// unregisters it.
			Globals.My.FAshell = new Telmetec.Shell.FileAssociation.FileAssociation(".pha", "PharmaDoc",
				"(PharmaDoc)", Globals.My.App.Exe, "", "/edit,");

			Paint += frm_Main_Paint;
			FormClosing += frm_Main_FormClosing;
			pan_Liste.Resize += pan_Liste_Resize;
			// The wheel is taken on the form itself, and its handler scrolls pan_Liste.
			this.MouseWheel += pan_Liste_MouseWheel;

			// The ini sits in the application folder and remembers the last opened list under
			// Settings/File.
			Globals.My.Ini	= new Telmetec.Ini.cls_INI(Globals.My.App.Path(""), "PharmaDoc.ini", 1024, true);

			Globals.My.liste_Médicaments	= new List<Globals.My.cls_Médicaments>();
			Globals.My.liste_xPanel			= new List<Telmetec.xControls.xPanel>();
			// Dirty flag. Its change event refreshes the window title.
			Globals.My.bSaveData			= new Telmetec.Notify.cls_Notify_Bool(false);
			Globals.My.bSaveData.PropertyChanged += bSaveData_PropertyChanged;
		}


		/// <summary>
		/// Rebuilds the title from the mode (order or list) and the data file name, adding " *"
		/// while changes are unsaved. Every place that sets the flag does so after binData is
		/// assigned.
		/// </summary>
		void bSaveData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (Globals.My.bDataIsCommande)
			{
				this.Text	= Globals.My.App.Name + "  -  Commande [ " + Globals.My.binData.File + " ]";
			}
			else
			{
				this.Text	= Globals.My.App.Name + "  -  Liste [ " + Globals.My.binData.File + " ]";
			}
			if (Globals.My.bSaveData.Value) this.Text	+= " *";
		}


		/// <summary>
		/// Writes pending quantities on close; Save_Médicaments returns at once when nothing has
		/// changed.
		/// </summary>
		void frm_Main_FormClosing(object sender, FormClosingEventArgs e)
		{
			Save_Médicaments();
		}


		void frm_Main_Paint(object sender, PaintEventArgs e)
		{
			if (!bFormPainted)
			{
				bFormPainted	= true;
				// Example: with a client width of 875 and an 80-px button, every button's left
				// edge becomes 875 - 80 - 14 = 781. Anchoring them to the right afterwards keeps
				// them at that edge on resize.
				btn_Exit.Left	= this.ClientRectangle.Width - btn_Exit.Width - cDecal;
				xbtn_Open.Left	= btn_Exit.Left;
				btn_Add.Left	= btn_Exit.Left;
				xbtn_Update.Left	= btn_Exit.Left;
				btn_Mail.Left	= btn_Exit.Left;
				btn_Clear.Left	= btn_Exit.Left;
				btn_Exit.Anchor	= AnchorStyles.Top | AnchorStyles.Right;
				xbtn_Open.Anchor	= btn_Exit.Anchor;
				btn_Add.Anchor	= btn_Exit.Anchor;
				xbtn_Update.Anchor= btn_Exit.Anchor;
				btn_Mail.Anchor	= btn_Exit.Anchor;
				btn_Clear.Anchor	= btn_Exit.Anchor;
				// The list fills the left side and stops 14 px before the buttons, for example a
				// width of 781 - 14 = 767.
				pan_Liste.Top	= 0;
				pan_Liste.Left	= 0;
				pan_Liste.Width	= btn_Exit.Left - cDecal;
				pan_Liste.Height= this.ClientRectangle.Height;
				pan_Liste.Anchor= AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

				// The form is resized only after the anchors are set, so the panel and buttons
				// follow. It takes 90% of the primary screen's working-area height and two thirds
				// of its width.
				this.Height		= System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height * 9 / 10;
				this.Width		= System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width * 2/3;
				Globals.My.App.UseScreen(this, 0, false);
				// A parameter naming an existing file with a .pha extension (compared after
				// upper-casing) opens that file as an order; anything else falls back to list
				// mode.
				string sFile	= Globals.My.App.ParamsLine;
				Globals.My.bDataIsCommande	= File.Exists(sFile);
				FileInfo fiFile = null;
				if (Globals.My.bDataIsCommande)
				{
					try
					{
						fiFile	= new FileInfo(sFile);
						Globals.My.bDataIsCommande	= (fiFile.Extension.ToUpper() == ".PHA");
					}
					catch (Exception) 
					{
						Globals.My.bDataIsCommande	= false;
						fiFile	= null;
					}
					
				}
				if (Globals.My.bDataIsCommande)
				{
					// The order is copied into the commande folder unless it is already there; the
					// path comparison ignores case. If the copy fails, the form falls back to list
					// mode.
					string sNewPath	= Path.Combine(Globals.My.App.Path("commande"), fiFile.Name );
					if (string.Compare(sFile, sNewPath, true) != 0)
					{
						try
						{
							File.Copy(sFile, sNewPath, true);
							sFile	= sNewPath;
						}
						catch (Exception) 
						{
							Globals.My.bDataIsCommande	= false;
						}
					}
				}
				if (!Globals.My.bDataIsCommande)
				{
					// In list mode the name comes from the ini, defaulting to "PharmaDoc", and the
					// file is data\<name>.dta.
					Globals.My.sIni_FileOpen	= Globals.My.Ini.ReadKey("Settings", "File", "PharmaDoc");
					sFile	= Path.Combine(Globals.My.App.Path("data"), Globals.My.sIni_FileOpen + ".dta");
				}

				// An order cannot switch lists, add rows or be cleared; quantities can still be
				// edited and mailed.
				xbtn_Open.Enabled	= !Globals.My.bDataIsCommande;
				btn_Add.Enabled		= !Globals.My.bDataIsCommande;
				btn_Clear.Enabled	= !Globals.My.bDataIsCommande;


				if (!File.Exists(sFile))
				{
					// The dialog writes the typed name into sIni_FileOpen through the ref
					// argument, and the path is rebuilt from that name.
					Telmetec.InputBox.cls_InputBox.InputBox(new Font(this.Font.Name, 10, FontStyle.Regular),
											"Nouveau fichier de données", "Nom :",
											ref Globals.My.sIni_FileOpen, false, null, "OK", "Cancel"
											);
					sFile	= Path.Combine(Globals.My.App.Path("data"), Globals.My.sIni_FileOpen + ".dta");
				}

				Globals.My.binData	= new Telmetec.Bin.cls_BIN(sFile, "", true);
				Globals.My.xmlData	= new Telmetec.Xml.cls_XML(sFile, ".xml", true);

				Load_Médicaments();
			}
		}


		/// <summary>
		/// Rows are anchored left and right, so they change width with the panel and need a redraw.
		/// </summary>
		void pan_Liste_Resize(object sender, EventArgs e)
		{
			if (Globals.My.liste_xPanel != null)
			{
				foreach (Telmetec.xControls.xPanel xpa_Current in Globals.My.liste_xPanel)
				{
					xpa_Current.Invalidate();
				}
			}
		}



		/// <summary>
		/// Scrolls one row per wheel notch in either direction. The value is clamped to 0 and to
		/// Maximum so the scroll bar is never given an out-of-range value. Before the first row is
		/// built the step is not known, and there is nothing to scroll.
		/// </summary>
		void pan_Liste_MouseWheel(object sender, MouseEventArgs e)
		{
			if (iScrollV == -1) return;
			// A negative Delta scrolls down. Example: Value 100, step 64, Maximum 150 gives 164,
			// which is past the maximum, so Value becomes 150.
			if (e.Delta < 0)
			{
				if (pan_Liste.VerticalScroll.Value + iScrollV <= pan_Liste.VerticalScroll.Maximum)
				{
					pan_Liste.VerticalScroll.Value += iScrollV;
				}
				else
				{
					pan_Liste.VerticalScroll.Value	= pan_Liste.VerticalScroll.Maximum;
				}
			}
			else
			{
				if (pan_Liste.VerticalScroll.Value - iScrollV >= 0)
				{
					pan_Liste.VerticalScroll.Value -= iScrollV;
				}
				else
				{
					pan_Liste.VerticalScroll.Value	= 0;
				}
			}
		}


		/// <summary>
		/// Finds the row whose medication has this_ID (ordinal compare), makes it current and
		/// scrolls it into view. With no match, sCurrent_ID stays empty and the list scrolls to the
		/// top. A row whose Tag cannot be cast is skipped.
		/// </summary>
		void Select_Médicaments(string this_ID)
		{
			Globals.My.sCurrent_ID 	= "";
			if (Globals.My.liste_xPanel != null)
			{
				Globals.My.cls_Médicaments or_Current;
				foreach (Telmetec.xControls.xPanel xpa_Current in Globals.My.liste_xPanel)
				{
					try
					{
						or_Current 	= (Globals.My.cls_Médicaments)xpa_Current.Tag;
						if (string.Compare(or_Current.sID, this_ID) == 0)
						{
							Globals.My.sCurrent_ID 	= or_Current.sID;
							pan_Liste.ScrollControlIntoView(xpa_Current);
							break;
						}
					}
					catch (Exception) { }
				}
				if (string.IsNullOrWhiteSpace(Globals.My.sCurrent_ID))
				{
					pan_Liste.VerticalScroll.Value	= 0;
				}
			}
		}


		/// <summary>
		/// Discards every row, rereads the file, rebuilds the rows sorted by name, marks the
		/// this_ID row as selected and clears the dirty flag. Unsaved box text is lost here, so
		/// callers save first.
		/// </summary>
		void Load_Médicaments(string this_ID = "")
		{
			if (Globals.My.liste_xPanel != null)
			{
				foreach (Telmetec.xControls.xPanel xpa_Current in Globals.My.liste_xPanel)
				{
					xpa_Current.Dispose();
					// The row's font, shared by its label and its quantity box.
					xpa_Current._Labels[0]._Font.Dispose();
				}
				Globals.My.liste_xPanel.Clear();
				Globals.My.liste_Médicaments.Clear();
			}
			Globals.My.sCurrent_ID 	= "";
			// Remembers the current list so that the next start reopens it. A received order is
			// not a list, and leaves the remembered one as it is.
			if (!Globals.My.bDataIsCommande) Globals.My.Ini.WriteKey("Settings", "File", Globals.My.binData.File);
			if (Globals.My.bDataIsCommande)
			{
				this.Text	= Globals.My.App.Name + "  -  Commande [ " + Globals.My.binData.File + " ]";
			}
			else
			{
				this.Text	= Globals.My.App.Name + "  -  Liste [ " + Globals.My.binData.File + " ]";
			}

			object	result;
			if (!Globals.My.binData.Read(out result))
			{
				// A read failure is shown only when the file exists; a missing file simply yields
				// an empty list.
				if (Globals.My.binData.FileExist()) Globals.My.binData.ShowError(Globals.My.App.Name, true);
			}
			if (result != null)
			{
				Globals.My.liste_Médicaments	= (List<Globals.My.cls_Médicaments>)result;
			}
			
			
			if (Globals.My.liste_Médicaments != null)
			{
				int		iTop	= cDecal;

				// After sorting, the index i ties each panel to its box (xpa_Médoc_3 to
				// txt_Médoc_3). Save, Click and Clear recover the box by swapping that prefix.
				Globals.My.liste_Médicaments	= Globals.My.liste_Médicaments.OrderBy(f => f.sNom).ToList();

				for (int i=0; i < Globals.My.liste_Médicaments.Count; i++)
				{
					Globals.My.Médicament	= Globals.My.liste_Médicaments[i];
					Telmetec.xControls.xPanel 		xpa_New	= new Telmetec.xControls.xPanel();
					xpa_New.Name 					= "xpa_Médoc_" + i.ToString();
					xpa_New.Tag	 					= Globals.My.Médicament;
					xpa_New._BorderWidth			= 1;
					xpa_New.Anchor					= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
					// Rows with bOrdonnance get a peach background; all others get light green.
					if (Globals.My.Médicament.bOrdonnance)
					{
						xpa_New._BackColor			= Color.FromArgb(255, 224, 192);
					}
					else
					{
						xpa_New._BackColor			= Color.FromArgb(192, 255, 192);
					}

					// The matching row is drawn selected (red border, width 2) and becomes
					// current.
					if (string.Compare(Globals.My.Médicament.sID, this_ID) == 0)
					{
						xpa_New._BorderColor		= Color.Red;
						xpa_New._BorderWidth		= 2;
						Globals.My.sCurrent_ID	= this_ID;
					}
					else
					{
						xpa_New._BorderColor		= Color.Gray;
						xpa_New._BorderWidth		= 1;
					}

					xpa_New.NewLabel(false);
					xpa_New._Labels[0]._Text		= Globals.My.Médicament.sNom;
					xpa_New._Labels[0]._TextAlign	= ContentAlignment.MiddleLeft;
					xpa_New._Labels[0]._Font		= new System.Drawing.Font(this.Font.Name, 11, FontStyle.Regular);
					// The info image and its tooltip appear only when sInfo is not blank.
					if (!string.IsNullOrWhiteSpace(Globals.My.Médicament.sInfo))
					{
						xpa_New._Image				= Pharma.Properties.Resources.Text;
						xpa_New._ImageAlign			= ContentAlignment.MiddleRight;
						xpa_New._ImagePadding		= cDecal;
						xpa_New._ImageSizeMode		= Telmetec.xControls.xPanel.ENUM_SizeMode.Fit;
						xpa_New._ImageTooltip		= Globals.My.Médicament.sInfo;
					}

					xpa_New.Left 					= cDecal;
					// Each row is indented 14 px on both sides and stacked every 64 px: row i has
					// Top = 14 + i * 64.
					xpa_New.Width					= pan_Liste.ClientRectangle.Width - 2*xpa_New.Left;
					xpa_New.Height					= 50;
					xpa_New.Top						= iTop;

					if (iScrollV == -1) iScrollV	= xpa_New.Height + cDecal;

					TextBox txt_New					= new TextBox();
					txt_New.Name					= "txt_Médoc_" + i.ToString();
					txt_New.TextChanged				+= tb_TextChanged;
					txt_New.Tag						= xpa_New.Name;
					txt_New.Font					= xpa_New._Labels[0]._Font;
					txt_New.Width					= 75;
					// Centres the box vertically in the 50-px row.
					txt_New.Top						= (xpa_New.Height - txt_New.Height)/2;
					txt_New.Left					= cDecal;
					txt_New.Text					= Globals.My.Médicament.sQuantité;
					xpa_New.Controls.Add(txt_New);

					xpa_New._Labels[0]._Padding		= cDecal;
					// The label starts 7 px to the right of the 75-px box, at 82.
					xpa_New._Labels[0]._Left		= txt_New.Width + 7;

					txt_New.GotFocus				+= tb_GotFocus;
					xpa_New.Click					+= xP_Click;
					xpa_New.DoubleClick				+= xP_DoubleClick;
					pan_Liste.Controls.Add(xpa_New);
					Globals.My.liste_xPanel.Add(xpa_New);
					iTop							+= xpa_New.Height + cDecal;
				}

				if (!string.IsNullOrWhiteSpace(this_ID))
				{
					Select_Médicaments(this_ID);
				}
			}
			Globals.My.bSaveData.Value	= false;
		}


		void tb_TextChanged(object sender, EventArgs e)
		{
			Globals.My.bSaveData.Value	= true;
		}


		/// <summary>
		/// Does nothing unless the flag is set. Otherwise it rebuilds the list from the rows:
		/// this_New gets a fresh key and is added, the row whose sID matches this_Delete (ignoring
		/// case) is left out, and every other row takes its box text as sQuantité. The list is then
		/// sorted, written and the flag cleared. A row whose Tag or box cannot be read is left out.
		/// </summary>
		public void Save_Médicaments(Globals.My.cls_Médicaments this_New=null, Globals.My.cls_Médicaments this_Delete=null)
		{
			if (!Globals.My.bSaveData.Value) return;

			Globals.My.liste_Médicaments.Clear();
			if (this_New != null)
			{
				// The new key lets a modified entry be stored as a new object while its old entry
				// is removed through this_Delete.
				this_New.sID	= Telmetec.OLEDB.cls_SystemKey.NewKey();
				Globals.My.liste_Médicaments.Add(this_New);
			}

			if (Globals.My.liste_xPanel != null)
			{
				string sName;
				Globals.My.cls_Médicaments or_Current;
				TextBox txt_Current;
				bool	bWrite;

				foreach (Telmetec.xControls.xPanel xpa_Current in Globals.My.liste_xPanel)
				{
					try
					{
						or_Current 	= (Globals.My.cls_Médicaments)xpa_Current.Tag;
						bWrite		= true;
						if (this_Delete != null)
						{
							bWrite	= (string.Compare(or_Current.sID, this_Delete.sID, true) != 0);
						}

						if (bWrite)
						{
							sName			= xpa_Current.Name.Replace("xpa_Médoc_", "");
							sName			= "txt_Médoc_" + sName;
							txt_Current 	= (TextBox)xpa_Current.Controls[sName];
							or_Current.sQuantité = txt_Current.Text;

							Globals.My.liste_Médicaments.Add(or_Current);
						}
					}
					catch (Exception) { }
				}

				if (Globals.My.liste_Médicaments != null)
				{
					Globals.My.liste_Médicaments	= Globals.My.liste_Médicaments.OrderBy(f => f.sNom).ToList();
				}
				
				// If writing fails, the file's error text is shown in a message box.
				if (!Globals.My.binData.Save(Globals.My.liste_Médicaments))
				{
					MessageBox.Show(Globals.My.binData.Error, Globals.My.App.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				Globals.My.bSaveData.Value	= false;
			}
		}


		void tb_GotFocus(object sender, EventArgs e)
		{
			try
			{
				// Focusing a quantity box selects its row; the box's parent is that row's panel.
				TextBox txt_Current		= sender as TextBox;
				Telmetec.xControls.xPanel	xpa_Current	= (Telmetec.xControls.xPanel)txt_Current.Parent;
				xP_Click(xpa_Current, e);
			}
			catch (Exception) { }

		}


		void xP_DoubleClick(object sender, EventArgs e)
		{
			Liste_Modifier();
		}


		/// <summary>
		/// Resets every border to gray, highlights the clicked row, makes its medication current
		/// and moves focus to its box.
		/// </summary>
		void xP_Click(object sender, EventArgs e)
		{
			Telmetec.xControls.xPanel xpa_Current	= sender as Telmetec.xControls.xPanel;
			if (xpa_Current == null) return;

			if (Globals.My.liste_xPanel != null)
			{
				foreach (Telmetec.xControls.xPanel xpa_Current2 in Globals.My.liste_xPanel)
				{
					xpa_Current2._BorderColor	= Color.Gray;
					xpa_Current2._BorderWidth	= 1;
				}
			}

			xpa_Current._BorderColor		= Color.Red;
			xpa_Current._BorderWidth		= 2;
			Globals.My.Médicament			= (Globals.My.cls_Médicaments)xpa_Current.Tag;
			Globals.My.sCurrent_ID			= Globals.My.Médicament.sID;

			string sName					= xpa_Current.Name.Replace("xpa_Médoc_", "");
			sName							= "txt_Médoc_" + sName;
			TextBox txt_Current 			= (TextBox)xpa_Current.Controls[sName];
			txt_Current.Select();

		}


		/// <summary>
		/// Clears Médicament_Edit and sets the action to "ADD" before the dialog opens. Afterwards,
		/// the entry returned in Médicament_Edit is saved as a new row, and when the dialog returns
		/// OK the list is reloaded with that entry selected.
		/// </summary>
		void Liste_Ajouter()
		{
			Globals.My.sCurrent_Action		= "ADD";
			Globals.My.Médicament_Edit		= null;
			DialogResult	dlgAction;
			using (Form frm_Current = new frm_Médicament())
			{
				dlgAction					= frm_Current.ShowDialog();
			}

			Save_Médicaments(Globals.My.Médicament_Edit);
			if ((dlgAction == DialogResult.OK) && (Globals.My.Médicament_Edit != null))
			{
				Load_Médicaments(Globals.My.Médicament_Edit.sID);

			}
		}


		/// <summary>
		/// Needs a selected row. After an OK, the action decides the save: "OK" stores the edited
		/// entry under a new key and drops the current one; "DELETE" drops the edited entry's ID.
		/// The list is then reloaded around the current ID.
		/// </summary>
		void Liste_Modifier()
		{
			if (string.IsNullOrWhiteSpace(Globals.My.sCurrent_ID)) return;
			Globals.My.sCurrent_Action		= "MODIFY";
			Globals.My.Médicament_Edit		= Globals.My.Médicament;
			DialogResult	dlgAction;

			using (Form frm_Current = new frm_Médicament())
			{
				dlgAction					= frm_Current.ShowDialog();
			}
			if ((dlgAction == DialogResult.OK) && (Globals.My.Médicament_Edit != null))
			{
				switch (Globals.My.sCurrent_Action)
				{
					case "OK":
						Save_Médicaments(Globals.My.Médicament_Edit, Globals.My.Médicament);
						break;
					case "DELETE":
						Save_Médicaments(null, Globals.My.Médicament_Edit);
						break;
				}
				Load_Médicaments(Globals.My.Médicament.sID);
			}
		}


		#region Evenements

		void btn_Exit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		void btn_Add_Click(object sender, EventArgs e)
		{
			Liste_Ajouter();
		}

		/// <summary>
		/// The menu is rebuilt each time it opens. Old click handlers are removed, then one item is
		/// added for each file in the data folder with binData's extension, and the open list is
		/// checked (name compared ignoring case). "Annuler" has no handler and only closes the
		/// menu.
		/// </summary>
		void cmnu_Open_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int	i;
				for (i=0; i < cmnu_Open.Items.Count; i++)
				{
					try { cmnu_Open.Items[i].Click -= cmnu_Open_item_Click; } catch(Exception) { }
				}
				cmnu_Open.Items.Clear();

				string[]	aryFiles	= Directory.GetFiles(Globals.My.App.Path("data"), "*" + Globals.My.binData.Extension);
				ToolStripMenuItem mi;
				FileInfo	fi;

				foreach (string f in aryFiles)
				{
					 mi		= new ToolStripMenuItem();
					 fi		= new FileInfo(f);
					 mi.Text	= Path.GetFileNameWithoutExtension(fi.Name);
					 mi.Click	+= cmnu_Open_item_Click;
					 mi.Tag	= null;
					 mi.Checked	= (string.Compare(mi.Text, Globals.My.sIni_FileOpen, true) == 0);
					 cmnu_Open.Items.Add(mi);
				}
				cmnu_Open.Items.Add(new ToolStripSeparator());

				mi		= new ToolStripMenuItem();
				mi.Text	= "Nouveau...";
				mi.Click	+= cmnu_Open_item_Click;
				cmnu_Open.Items.Add(mi);
				cmnu_Open.Items.Add(new ToolStripSeparator());
				mi		= new ToolStripMenuItem();
				mi.Text	= "Annuler";
				cmnu_Open.Items.Add(mi);

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Globals.My.App.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Saves the current list first. "Nouveau..." asks for a name, and Cancel keeps the current
		/// list; any other item opens the file it names. Either way data\&lt;name&gt;.dta is
		/// loaded, and a new file goes straight to the add dialog.
		/// </summary>
		void cmnu_Open_item_Click(object sender, EventArgs e)
		{
			Save_Médicaments();

			ToolStripMenuItem mi	= sender as ToolStripMenuItem;
			if (mi != null)
			{
				if (mi.Text == "Nouveau...")
				{
					string 	sPath	= Globals.My.sIni_FileOpen;
					DialogResult dlgAction	= Telmetec.InputBox.cls_InputBox.InputBox(new Font(this.Font.Name, 10, FontStyle.Regular),
											"Nouveau fichier de données", "Nom :",
											ref sPath, false, null, "OK", "Cancel"
											);
					if (dlgAction == DialogResult.Cancel) return;

					Globals.My.sIni_FileOpen 	= sPath;
				}
				else
				{
					Globals.My.sIni_FileOpen	= mi.Text;
				}

				Globals.My.binData	= new Telmetec.Bin.cls_BIN(Globals.My.App.Path("data"), Globals.My.sIni_FileOpen, ".dta", true);
				Load_Médicaments();
				
				if (mi.Text == "Nouveau...") btn_Add_Click(sender, e);
			}
		}


		void btn_Clear_Click(object sender, EventArgs e)
		{
			// The default answer is No, so pressing Enter keeps the order.
			DialogResult dlgAnswer	= MessageBox.Show("Voulez-vous effacer la commande en cours ?", 
											Globals.My.App.Name, MessageBoxButtons.YesNo,
											MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if (dlgAnswer == DialogResult.No) return;


			if (Globals.My.liste_xPanel != null)
			{
				Globals.My.cls_Médicaments	or_Current;
				string			sName;
				TextBox			txt_Current;

				foreach (Telmetec.xControls.xPanel xpa_Current in Globals.My.liste_xPanel)
				{
					try
					{
						or_Current		= (Globals.My.cls_Médicaments)xpa_Current.Tag;
						sName				= xpa_Current.Name.Replace("xpa_Médoc_", "");
						sName				= "txt_Médoc_" + sName;
						txt_Current 		= (TextBox)xpa_Current.Controls[sName];
						// Only non-blank boxes are emptied, and only they mark the data as
						// changed. With nothing to clear, nothing is saved or reloaded.
						if (!string.IsNullOrWhiteSpace(txt_Current.Text))
						{
							txt_Current.Text	=  "";
							Globals.My.bSaveData.Value	= true;
						}
					}
					catch (Exception) { }
				}

				if (Globals.My.bSaveData.Value)
				{
					Save_Médicaments();
					// Reloads with the current medication selected again.
					Load_Médicaments(Globals.My.Médicament.sID);
				}
			}
		}


		void btn_Mail_Click(object sender, EventArgs e)
		{
			using (Form frm_Current = new frm_Mail())
			{
				frm_Current.ShowDialog();
			}
		}		
		
		#endregion


		/// <summary>
		/// The Checked state, set when the menu opens, tells whether to unregister or register.
		/// Registration is then queried again and the result reported.
		/// </summary>
		void cmnu_Settings_FileAssociation_Click(object sender, EventArgs e)
		{
			if (cmnu_Settings_FileAssociation.Checked)
			{
				Globals.My.FAshell.Unregister("PharmaDoc");
			}
			else
			{
				Globals.My.FAshell.Register(true, true);
			}
			if (Globals.My.FAshell.IsRegistered())
			{
				MessageBox.Show("Les fichiers PhamaDoc sont reconnus par Windows.", Globals.My.App.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show("Les fichiers PhamaDoc ne sont plus reconnus par Windows.", Globals.My.App.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}


		void cmnu_Settings_Updates_Click(object sender, EventArgs e)
		{
			using (Form frm_Current	= new Telmetec.Updates.frm_Update())
			{
				frm_Current.ShowDialog();
			}
		}


		void cmnu_Settings_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Reflects the current registration each time the menu opens.
			cmnu_Settings_FileAssociation.Checked	= Globals.My.FAshell.IsRegistered();
		}

		private void cmnu_Settings_Folder_Commandes_Click(object sender, EventArgs e)
		{
			// Opens the folder that received orders are copied into.
			Globals.My.App.RunCommand(Globals.My.App.Path("commande"), "", "", System.Diagnostics.ProcessWindowStyle.Normal, true, true);
		}
	}
}
