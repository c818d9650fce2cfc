namespace ReaderXBMC
{
    partial class Option
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxUseExtraFanArt = new System.Windows.Forms.CheckBox();
            this.labelTraceLevel = new System.Windows.Forms.Label();
            this.comboBoxTraceLevel = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBoxUseExtraFanArt
            // 
            this.checkBoxUseExtraFanArt.AutoSize = true;
            this.checkBoxUseExtraFanArt.Location = new System.Drawing.Point(12, 12);
            this.checkBoxUseExtraFanArt.Name = "checkBoxUseExtraFanArt";
            this.checkBoxUseExtraFanArt.Size = new System.Drawing.Size(200, 17);
            this.checkBoxUseExtraFanArt.TabIndex = 0;
            this.checkBoxUseExtraFanArt.Text = "Utiliser les fonds d\'écran extrafanart";
            this.checkBoxUseExtraFanArt.UseVisualStyleBackColor = true;
            // 
            // labelTraceLevel
            // 
            this.labelTraceLevel.AutoSize = true;
            this.labelTraceLevel.Location = new System.Drawing.Point(12, 44);
            this.labelTraceLevel.Name = "labelTraceLevel";
            this.labelTraceLevel.Size = new System.Drawing.Size(90, 13);
            this.labelTraceLevel.TabIndex = 1;
            this.labelTraceLevel.Text = "Niveau de trace :";
            // 
            // comboBoxTraceLevel
            // 
            this.comboBoxTraceLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTraceLevel.Location = new System.Drawing.Point(120, 41);
            this.comboBoxTraceLevel.Name = "comboBoxTraceLevel";
            this.comboBoxTraceLevel.Size = new System.Drawing.Size(150, 21);
            this.comboBoxTraceLevel.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(114, 80);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(195, 80);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Annuler";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // Option
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 115);
            this.Controls.Add(this.checkBoxUseExtraFanArt);
            this.Controls.Add(this.labelTraceLevel);
            this.Controls.Add(this.comboBoxTraceLevel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Option";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "XBMC Reader - Options";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxUseExtraFanArt;
        private System.Windows.Forms.Label labelTraceLevel;
        private System.Windows.Forms.ComboBox comboBoxTraceLevel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
