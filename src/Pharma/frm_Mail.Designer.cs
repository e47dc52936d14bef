namespace Pharma
{
    partial class frm_Mail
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Mail));
            this.btn_Ordonnance = new System.Windows.Forms.Button();
            this.btn_Mail = new System.Windows.Forms.Button();
            this.btn_Pharmacie = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_Ordonnance
            // 
            this.btn_Ordonnance.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Ordonnance.Image = ((System.Drawing.Image)(resources.GetObject("btn_Ordonnance.Image")));
            this.btn_Ordonnance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_Ordonnance.Location = new System.Drawing.Point(10, 10);
            this.btn_Ordonnance.Name = "btn_Ordonnance";
            this.btn_Ordonnance.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.btn_Ordonnance.Size = new System.Drawing.Size(351, 60);
            this.btn_Ordonnance.TabIndex = 5;
            this.btn_Ordonnance.Text = "Demander une ordonnance";
            this.btn_Ordonnance.UseVisualStyleBackColor = true;
            this.btn_Ordonnance.Click += new System.EventHandler(this.btn_Ordonnance_Click);
            // 
            // btn_Mail
            // 
            this.btn_Mail.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Mail.Image = ((System.Drawing.Image)(resources.GetObject("btn_Mail.Image")));
            this.btn_Mail.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_Mail.Location = new System.Drawing.Point(10, 76);
            this.btn_Mail.Name = "btn_Mail";
            this.btn_Mail.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.btn_Mail.Size = new System.Drawing.Size(351, 60);
            this.btn_Mail.TabIndex = 6;
            this.btn_Mail.Text = "Envoyer au bureau";
            this.btn_Mail.UseVisualStyleBackColor = true;
            this.btn_Mail.Click += new System.EventHandler(this.btn_Mail_Click);
            // 
            // btn_Pharmacie
            // 
            this.btn_Pharmacie.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Pharmacie.Image = ((System.Drawing.Image)(resources.GetObject("btn_Pharmacie.Image")));
            this.btn_Pharmacie.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_Pharmacie.Location = new System.Drawing.Point(10, 142);
            this.btn_Pharmacie.Name = "btn_Pharmacie";
            this.btn_Pharmacie.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.btn_Pharmacie.Size = new System.Drawing.Size(351, 60);
            this.btn_Pharmacie.TabIndex = 7;
            this.btn_Pharmacie.Text = "Envoyer à la pharmacie";
            this.btn_Pharmacie.UseVisualStyleBackColor = true;
            this.btn_Pharmacie.Click += new System.EventHandler(this.btn_Pharmacie_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.Image")));
            this.btn_Cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_Cancel.Location = new System.Drawing.Point(10, 208);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.btn_Cancel.Size = new System.Drawing.Size(351, 60);
            this.btn_Cancel.TabIndex = 8;
            this.btn_Cancel.Text = "Annuler";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // frm_Mail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(384, 283);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Pharmacie);
            this.Controls.Add(this.btn_Ordonnance);
            this.Controls.Add(this.btn_Mail);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frm_Mail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mail";
            this.Load += new System.EventHandler(this.frm_Mail_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_Ordonnance;
        private System.Windows.Forms.Button btn_Mail;
        private System.Windows.Forms.Button btn_Pharmacie;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
