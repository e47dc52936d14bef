namespace Pharma
{
	partial class frm_Main
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur Windows Form

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Main));
			this.pan_Liste = new System.Windows.Forms.Panel();
			this.btn_Exit = new System.Windows.Forms.Button();
			this.cmnu_Open = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.zzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.btn_Add = new System.Windows.Forms.Button();
			this.btn_Mail = new System.Windows.Forms.Button();
			this.tip_Main = new System.Windows.Forms.ToolTip(this.components);
			this.btn_Clear = new System.Windows.Forms.Button();
			this.xbtn_Update = new Telmetec.xControls.xSplitButton();
			this.cmnu_Settings = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cmnu_Settings_Updates = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.cmnu_Settings_Folder_Commandes = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.cmnu_Settings_FileAssociation = new System.Windows.Forms.ToolStripMenuItem();
			this.xbtn_Open = new Telmetec.xControls.xSplitButton();
			this.cmnu_Open.SuspendLayout();
			this.cmnu_Settings.SuspendLayout();
			this.SuspendLayout();
			// 
			// pan_Liste
			// 
			this.pan_Liste.AutoScroll = true;
			this.pan_Liste.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.pan_Liste.Location = new System.Drawing.Point(12, 42);
			this.pan_Liste.Name = "pan_Liste";
			this.pan_Liste.Size = new System.Drawing.Size(670, 196);
			this.pan_Liste.TabIndex = 0;
			// 
			// btn_Exit
			// 
			this.btn_Exit.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btn_Exit.Image = ((System.Drawing.Image)(resources.GetObject("btn_Exit.Image")));
			this.btn_Exit.Location = new System.Drawing.Point(783, 342);
			this.btn_Exit.Name = "btn_Exit";
			this.btn_Exit.Size = new System.Drawing.Size(80, 60);
			this.btn_Exit.TabIndex = 6;
			this.tip_Main.SetToolTip(this.btn_Exit, " Quitter ");
			this.btn_Exit.UseVisualStyleBackColor = true;
			this.btn_Exit.Click += new System.EventHandler(this.btn_Exit_Click);
			// 
			// cmnu_Open
			// 
			this.cmnu_Open.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zzToolStripMenuItem});
			this.cmnu_Open.Name = "cmnu_Open";
			this.cmnu_Open.ShowCheckMargin = true;
			this.cmnu_Open.ShowImageMargin = false;
			this.cmnu_Open.Size = new System.Drawing.Size(93, 28);
			this.cmnu_Open.Opening += new System.ComponentModel.CancelEventHandler(this.cmnu_Open_Opening);
			// 
			// zzToolStripMenuItem
			// 
			this.zzToolStripMenuItem.Name = "zzToolStripMenuItem";
			this.zzToolStripMenuItem.Size = new System.Drawing.Size(92, 24);
			this.zzToolStripMenuItem.Text = "zz";
			// 
			// btn_Add
			// 
			this.btn_Add.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btn_Add.Image = ((System.Drawing.Image)(resources.GetObject("btn_Add.Image")));
			this.btn_Add.Location = new System.Drawing.Point(783, 78);
			this.btn_Add.Name = "btn_Add";
			this.btn_Add.Size = new System.Drawing.Size(80, 60);
			this.btn_Add.TabIndex = 2;
			this.tip_Main.SetToolTip(this.btn_Add, " Ajouter un médicament ");
			this.btn_Add.UseVisualStyleBackColor = true;
			this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
			// 
			// btn_Mail
			// 
			this.btn_Mail.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btn_Mail.Image = ((System.Drawing.Image)(resources.GetObject("btn_Mail.Image")));
			this.btn_Mail.Location = new System.Drawing.Point(783, 144);
			this.btn_Mail.Name = "btn_Mail";
			this.btn_Mail.Size = new System.Drawing.Size(80, 60);
			this.btn_Mail.TabIndex = 3;
			this.tip_Main.SetToolTip(this.btn_Mail, " Envoyer par mail ");
			this.btn_Mail.UseVisualStyleBackColor = true;
			this.btn_Mail.Click += new System.EventHandler(this.btn_Mail_Click);
			// 
			// btn_Clear
			// 
			this.btn_Clear.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btn_Clear.Image = ((System.Drawing.Image)(resources.GetObject("btn_Clear.Image")));
			this.btn_Clear.Location = new System.Drawing.Point(783, 210);
			this.btn_Clear.Name = "btn_Clear";
			this.btn_Clear.Size = new System.Drawing.Size(80, 60);
			this.btn_Clear.TabIndex = 4;
			this.tip_Main.SetToolTip(this.btn_Clear, " Effacer la commande ");
			this.btn_Clear.UseVisualStyleBackColor = true;
			this.btn_Clear.Click += new System.EventHandler(this.btn_Clear_Click);
			// 
			// xbtn_Update
			// 
			this.xbtn_Update._ArrowAlign = System.Drawing.ContentAlignment.BottomRight;
			this.xbtn_Update._ArrowButtonWidth = 20;
			this.xbtn_Update._DropDowOpenForm = null;
			this.xbtn_Update._DropDowOpenMenu = this.cmnu_Settings;
			this.xbtn_Update._SplitButton = false;
			this.xbtn_Update._TextColor = System.Drawing.Color.Empty;
			this.xbtn_Update._TextFont = null;
			this.xbtn_Update.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.xbtn_Update.Image = ((System.Drawing.Image)(resources.GetObject("xbtn_Update.Image")));
			this.xbtn_Update.Location = new System.Drawing.Point(783, 276);
			this.xbtn_Update.Name = "xbtn_Update";
			this.xbtn_Update.Size = new System.Drawing.Size(80, 60);
			this.xbtn_Update.TabIndex = 5;
			this.tip_Main.SetToolTip(this.xbtn_Update, " Mise à jour et paramètres ");
			this.xbtn_Update.UseVisualStyleBackColor = true;
			// 
			// cmnu_Settings
			// 
			this.cmnu_Settings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmnu_Settings_Updates,
            this.toolStripSeparator1,
            this.cmnu_Settings_Folder_Commandes,
            this.toolStripSeparator2,
            this.cmnu_Settings_FileAssociation});
			this.cmnu_Settings.Name = "cmnu_Settings";
			this.cmnu_Settings.ShowCheckMargin = true;
			this.cmnu_Settings.ShowImageMargin = false;
			this.cmnu_Settings.Size = new System.Drawing.Size(310, 110);
			this.cmnu_Settings.Opening += new System.ComponentModel.CancelEventHandler(this.cmnu_Settings_Opening);
			// 
			// cmnu_Settings_Updates
			// 
			this.cmnu_Settings_Updates.Name = "cmnu_Settings_Updates";
			this.cmnu_Settings_Updates.Size = new System.Drawing.Size(309, 24);
			this.cmnu_Settings_Updates.Text = "&Mise à jour...";
			this.cmnu_Settings_Updates.Click += new System.EventHandler(this.cmnu_Settings_Updates_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(306, 6);
			// 
			// cmnu_Settings_Folder_Commandes
			// 
			this.cmnu_Settings_Folder_Commandes.Name = "cmnu_Settings_Folder_Commandes";
			this.cmnu_Settings_Folder_Commandes.Size = new System.Drawing.Size(309, 24);
			this.cmnu_Settings_Folder_Commandes.Text = "&Afficher le dossier des commandes";
			this.cmnu_Settings_Folder_Commandes.Click += new System.EventHandler(this.cmnu_Settings_Folder_Commandes_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(306, 6);
			// 
			// cmnu_Settings_FileAssociation
			// 
			this.cmnu_Settings_FileAssociation.Name = "cmnu_Settings_FileAssociation";
			this.cmnu_Settings_FileAssociation.Size = new System.Drawing.Size(309, 24);
			this.cmnu_Settings_FileAssociation.Text = "&Enregistrer les fichiers PharmaDoc";
			this.cmnu_Settings_FileAssociation.Click += new System.EventHandler(this.cmnu_Settings_FileAssociation_Click);
			// 
			// xbtn_Open
			// 
			this.xbtn_Open._ArrowAlign = System.Drawing.ContentAlignment.BottomRight;
			this.xbtn_Open._ArrowButtonWidth = 20;
			this.xbtn_Open._DropDowOpenForm = null;
			this.xbtn_Open._DropDowOpenMenu = this.cmnu_Open;
			this.xbtn_Open._OpenAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.xbtn_Open._SplitButton = false;
			this.xbtn_Open._TextColor = System.Drawing.Color.Empty;
			this.xbtn_Open._TextFont = null;
			this.xbtn_Open.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.xbtn_Open.Image = ((System.Drawing.Image)(resources.GetObject("xbtn_Open.Image")));
			this.xbtn_Open.Location = new System.Drawing.Point(783, 12);
			this.xbtn_Open.Name = "xbtn_Open";
			this.xbtn_Open.Size = new System.Drawing.Size(80, 60);
			this.xbtn_Open.TabIndex = 1;
			this.tip_Main.SetToolTip(this.xbtn_Open, " Sélectionner la liste d\'une autre personne ");
			this.xbtn_Open.UseVisualStyleBackColor = true;
			// 
			// frm_Main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(875, 453);
			this.Controls.Add(this.xbtn_Update);
			this.Controls.Add(this.btn_Clear);
			this.Controls.Add(this.btn_Mail);
			this.Controls.Add(this.btn_Add);
			this.Controls.Add(this.xbtn_Open);
			this.Controls.Add(this.btn_Exit);
			this.Controls.Add(this.pan_Liste);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "frm_Main";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Pharmacie";
			this.Load += new System.EventHandler(this.frm_Main_Load);
			this.cmnu_Open.ResumeLayout(false);
			this.cmnu_Settings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Panel pan_Liste;
		private System.Windows.Forms.Button btn_Exit;
		private Telmetec.xControls.xSplitButton xbtn_Open;
		private System.Windows.Forms.ContextMenuStrip cmnu_Open;
		private System.Windows.Forms.Button btn_Add;
		private System.Windows.Forms.ToolStripMenuItem zzToolStripMenuItem;
		private System.Windows.Forms.Button btn_Mail;
		private System.Windows.Forms.ToolTip tip_Main;
		private System.Windows.Forms.Button btn_Clear;
		private Telmetec.xControls.xSplitButton xbtn_Update;
		private System.Windows.Forms.ContextMenuStrip cmnu_Settings;
		private System.Windows.Forms.ToolStripMenuItem cmnu_Settings_FileAssociation;
		private System.Windows.Forms.ToolStripMenuItem cmnu_Settings_Updates;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem cmnu_Settings_Folder_Commandes;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
	}
}
