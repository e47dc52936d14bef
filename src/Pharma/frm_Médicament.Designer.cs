namespace Pharma
{
    partial class frm_Médicament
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lbl_Nom = new System.Windows.Forms.Label();
            this.txt_Nom = new System.Windows.Forms.TextBox();
            this.lbl_Quantité = new System.Windows.Forms.Label();
            this.txt_Quantité = new System.Windows.Forms.TextBox();
            this.chk_Ordonnance = new System.Windows.Forms.CheckBox();
            this.lbl_Info = new System.Windows.Forms.Label();
            this.txt_Info = new System.Windows.Forms.TextBox();
            this.btn_Delete = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_Nom
            // 
            this.lbl_Nom.AutoSize = true;
            this.lbl_Nom.Location = new System.Drawing.Point(10, 10);
            this.lbl_Nom.Name = "lbl_Nom";
            this.lbl_Nom.TabIndex = 0;
            this.lbl_Nom.Text = "Nom :";
            // 
            // txt_Nom
            // 
            this.txt_Nom.Location = new System.Drawing.Point(10, 32);
            this.txt_Nom.Name = "txt_Nom";
            this.txt_Nom.Size = new System.Drawing.Size(380, 26);
            this.txt_Nom.TabIndex = 1;
            // 
            // lbl_Quantité
            // 
            this.lbl_Quantité.AutoSize = true;
            this.lbl_Quantité.Location = new System.Drawing.Point(10, 68);
            this.lbl_Quantité.Name = "lbl_Quantité";
            this.lbl_Quantité.TabIndex = 2;
            this.lbl_Quantité.Text = "Quantité :";
            // 
            // txt_Quantité
            // 
            this.txt_Quantité.Location = new System.Drawing.Point(10, 90);
            this.txt_Quantité.Name = "txt_Quantité";
            this.txt_Quantité.Size = new System.Drawing.Size(75, 26);
            this.txt_Quantité.TabIndex = 3;
            // 
            // chk_Ordonnance
            // 
            this.chk_Ordonnance.AutoSize = true;
            this.chk_Ordonnance.Location = new System.Drawing.Point(110, 92);
            this.chk_Ordonnance.Name = "chk_Ordonnance";
            this.chk_Ordonnance.TabIndex = 4;
            this.chk_Ordonnance.Text = "Sur ordonnance";
            this.chk_Ordonnance.UseVisualStyleBackColor = true;
            // 
            // lbl_Info
            // 
            this.lbl_Info.AutoSize = true;
            this.lbl_Info.Location = new System.Drawing.Point(10, 126);
            this.lbl_Info.Name = "lbl_Info";
            this.lbl_Info.TabIndex = 5;
            this.lbl_Info.Text = "Informations :";
            // 
            // txt_Info
            // 
            this.txt_Info.AcceptsReturn = true;
            this.txt_Info.Location = new System.Drawing.Point(10, 148);
            this.txt_Info.Multiline = true;
            this.txt_Info.Name = "txt_Info";
            this.txt_Info.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_Info.Size = new System.Drawing.Size(380, 100);
            this.txt_Info.TabIndex = 6;
            // 
            // btn_Delete
            // 
            this.btn_Delete.Location = new System.Drawing.Point(10, 260);
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Size = new System.Drawing.Size(110, 36);
            this.btn_Delete.TabIndex = 9;
            this.btn_Delete.Text = "Supprimer";
            this.btn_Delete.UseVisualStyleBackColor = true;
            this.btn_Delete.Click += new System.EventHandler(this.btn_Delete_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(170, 260);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(105, 36);
            this.btn_OK.TabIndex = 7;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(285, 260);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(105, 36);
            this.btn_Cancel.TabIndex = 8;
            this.btn_Cancel.Text = "Annuler";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // frm_Médicament
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(400, 306);
            this.Controls.Add(this.lbl_Nom);
            this.Controls.Add(this.txt_Nom);
            this.Controls.Add(this.lbl_Quantité);
            this.Controls.Add(this.txt_Quantité);
            this.Controls.Add(this.chk_Ordonnance);
            this.Controls.Add(this.lbl_Info);
            this.Controls.Add(this.txt_Info);
            this.Controls.Add(this.btn_Delete);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_Médicament";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Médicament";
            this.Load += new System.EventHandler(this.frm_Médicament_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_Nom;
        private System.Windows.Forms.TextBox txt_Nom;
        private System.Windows.Forms.Label lbl_Quantité;
        private System.Windows.Forms.TextBox txt_Quantité;
        private System.Windows.Forms.CheckBox chk_Ordonnance;
        private System.Windows.Forms.Label lbl_Info;
        private System.Windows.Forms.TextBox txt_Info;
        private System.Windows.Forms.Button btn_Delete;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
