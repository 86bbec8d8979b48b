namespace obralio
{
    partial class MasterForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox GrpBoxDeviceSetting;
        private System.Windows.Forms.RichTextBox RTxtBoxMessage;
        private System.Windows.Forms.Label LblSetting;
        private System.Windows.Forms.Label LblVideoSource;
        private System.Windows.Forms.Label LblDeviceInfo;
        private System.Windows.Forms.Button BtnMessageClear;

        private System.Windows.Forms.Label LblOperation;
        private System.Windows.Forms.Panel PnlDeviceSetting;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MasterForm));
            this.GrpBoxDeviceSetting = new System.Windows.Forms.GroupBox();

            this.PnlDeviceSetting = new System.Windows.Forms.Panel();

            this.LblOperation = new System.Windows.Forms.Label();
            this.LblSetting = new System.Windows.Forms.Label();
            this.LblVideoSource = new System.Windows.Forms.Label();
            this.LblDeviceInfo = new System.Windows.Forms.Label();
            this.RTxtBoxMessage = new System.Windows.Forms.RichTextBox();
            this.BtnMessageClear = new System.Windows.Forms.Button();
            this.GrpBoxDeviceSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // GrpBoxDeviceSetting
            // 
            this.GrpBoxDeviceSetting.Controls.Add(this.PnlDeviceSetting);
            this.GrpBoxDeviceSetting.Controls.Add(this.LblOperation);
            this.GrpBoxDeviceSetting.Controls.Add(this.LblSetting);
            this.GrpBoxDeviceSetting.Controls.Add(this.LblVideoSource);
            this.GrpBoxDeviceSetting.Controls.Add(this.LblDeviceInfo);
            this.GrpBoxDeviceSetting.Location = new System.Drawing.Point(12, 12);
            this.GrpBoxDeviceSetting.Name = "GrpBoxDeviceSetting";
            this.GrpBoxDeviceSetting.Size = new System.Drawing.Size(663, 450);
            this.GrpBoxDeviceSetting.TabIndex = 1;
            this.GrpBoxDeviceSetting.TabStop = false;
            this.GrpBoxDeviceSetting.Text = "Device Setting";
            // 
            // PnlDeviceSetting
            // 
            this.PnlDeviceSetting.AutoScroll = true;
            this.PnlDeviceSetting.Location = new System.Drawing.Point(8, 33);
            this.PnlDeviceSetting.Name = "PnlDeviceSetting";
            this.PnlDeviceSetting.Size = new System.Drawing.Size(649, 411);
            this.PnlDeviceSetting.TabIndex = 6;
            // 
            // LblOperation
            // 
            this.LblOperation.AutoSize = true;
            this.LblOperation.Location = new System.Drawing.Point(383, 18);
            this.LblOperation.Name = "LblOperation";
            this.LblOperation.Size = new System.Drawing.Size(51, 12);
            this.LblOperation.TabIndex = 5;
            this.LblOperation.Text = "Operation";
            // 
            // LblSetting
            // 
            this.LblSetting.AutoSize = true;
            this.LblSetting.Location = new System.Drawing.Point(311, 18);
            this.LblSetting.Name = "LblSetting";
            this.LblSetting.Size = new System.Drawing.Size(37, 12);
            this.LblSetting.TabIndex = 4;
            this.LblSetting.Text = "Setting";
            // 
            // LblVideoSource
            //
            this.LblVideoSource.AutoSize = true;
            this.LblVideoSource.Location = new System.Drawing.Point(153, 18);
            this.LblVideoSource.Name = "LblVideoSource";
            this.LblVideoSource.Size = new System.Drawing.Size(68, 12);
            this.LblVideoSource.TabIndex = 1;
            this.LblVideoSource.Text = "Video Source";
            // 
            // LblDeviceInfo
            //
            this.LblDeviceInfo.AutoSize = true;
            this.LblDeviceInfo.Location = new System.Drawing.Point(6, 18);
            this.LblDeviceInfo.Name = "LblDeviceInfo";
            this.LblDeviceInfo.Size = new System.Drawing.Size(63, 12);
            this.LblDeviceInfo.TabIndex = 0;
            this.LblDeviceInfo.Text = "Device Info.";
            //
            // RTxtBoxMessage
            //
            this.RTxtBoxMessage.BackColor = System.Drawing.SystemColors.Control;
            this.RTxtBoxMessage.ForeColor = System.Drawing.Color.Black;
            this.RTxtBoxMessage.Location = new System.Drawing.Point(12, 468);
            this.RTxtBoxMessage.Name = "RTxtBoxMessage";
            this.RTxtBoxMessage.ReadOnly = true;
            this.RTxtBoxMessage.Size = new System.Drawing.Size(663, 100);
            this.RTxtBoxMessage.TabIndex = 2;
            this.RTxtBoxMessage.Text = "";
            // 
            // BtnMessageClear
            //
            this.BtnMessageClear.Location = new System.Drawing.Point(600, 572);
            this.BtnMessageClear.Name = "BtnMessageClear";
            this.BtnMessageClear.Size = new System.Drawing.Size(75, 23);
            this.BtnMessageClear.TabIndex = 3;
            this.BtnMessageClear.Text = "Clear";
            this.BtnMessageClear.UseVisualStyleBackColor = true;
            this.BtnMessageClear.Click += new System.EventHandler(this.BtnMessageClear_Click);
            // 
            // MasterForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(687, 607);
            this.Controls.Add(this.BtnMessageClear);
            this.Controls.Add(this.RTxtBoxMessage);
            this.Controls.Add(this.GrpBoxDeviceSetting);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MasterForm";
            this.Text = "HDCapture SDK";
            this.Load += new System.EventHandler(this.MasterForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MasterForm_FormClosing);
            this.GrpBoxDeviceSetting.ResumeLayout(false);
            this.GrpBoxDeviceSetting.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
