namespace obralio
{
    partial class OptionForm
    {
        private System.Windows.Forms.CheckBox ChkBoxRepeat;
        private System.Windows.Forms.Button BtnClose;

        private void InitializeComponent()
        {
            this.ChkBoxRepeat = new System.Windows.Forms.CheckBox();
            this.BtnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ChkBoxRepeat
            // 
            this.ChkBoxRepeat.AutoSize = true;
            this.ChkBoxRepeat.Location = new System.Drawing.Point(12, 12);
            this.ChkBoxRepeat.Name = "ChkBoxRepeat";
            this.ChkBoxRepeat.Size = new System.Drawing.Size(120, 16);
            this.ChkBoxRepeat.TabIndex = 0;
            this.ChkBoxRepeat.Text = "Repeat playback";
            this.ChkBoxRepeat.UseVisualStyleBackColor = true;
            // 
            // BtnClose
            // 
            this.BtnClose.Location = new System.Drawing.Point(117, 40);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 23);
            this.BtnClose.TabIndex = 1;
            this.BtnClose.Text = "Close";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // OptionForm
            // 
            this.AcceptButton = this.BtnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(204, 75);
            this.Controls.Add(this.ChkBoxRepeat);
            this.Controls.Add(this.BtnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionForm";
            this.Text = "Option";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
