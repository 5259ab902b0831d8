namespace printtransfer
{
    partial class MainSettingForm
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
            this.labelSaveDir = new System.Windows.Forms.Label();
            this.textBoxSaveDir = new System.Windows.Forms.TextBox();
            this.buttonChangeDir = new System.Windows.Forms.Button();
            this.checkBoxDownloadAgain = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoStartup = new System.Windows.Forms.CheckBox();
            this.buttonCheckUpdate = new System.Windows.Forms.Button();
            this.labelQRCode = new System.Windows.Forms.Label();
            this.pictureBoxQRCode = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCode)).BeginInit();
            this.SuspendLayout();
            // 
            // labelSaveDir
            // 
            this.labelSaveDir.AutoSize = true;
            this.labelSaveDir.Location = new System.Drawing.Point(20, 20);
            this.labelSaveDir.Name = "labelSaveDir";
            this.labelSaveDir.Size = new System.Drawing.Size(77, 12);
            this.labelSaveDir.TabIndex = 0;
            this.labelSaveDir.Text = "文件保存目录";
            // 
            // textBoxSaveDir
            // 
            this.textBoxSaveDir.Location = new System.Drawing.Point(20, 40);
            this.textBoxSaveDir.Name = "textBoxSaveDir";
            this.textBoxSaveDir.ReadOnly = true;
            this.textBoxSaveDir.Size = new System.Drawing.Size(280, 21);
            this.textBoxSaveDir.TabIndex = 1;
            // 
            // buttonChangeDir
            // 
            this.buttonChangeDir.Location = new System.Drawing.Point(310, 38);
            this.buttonChangeDir.Name = "buttonChangeDir";
            this.buttonChangeDir.Size = new System.Drawing.Size(70, 25);
            this.buttonChangeDir.TabIndex = 2;
            this.buttonChangeDir.Text = "更改";
            this.buttonChangeDir.UseVisualStyleBackColor = true;
            this.buttonChangeDir.Click += new System.EventHandler(this.buttonChangeDir_Click);
            // 
            // checkBoxDownloadAgain
            // 
            this.checkBoxDownloadAgain.AutoSize = true;
            this.checkBoxDownloadAgain.Location = new System.Drawing.Point(20, 80);
            this.checkBoxDownloadAgain.Name = "checkBoxDownloadAgain";
            this.checkBoxDownloadAgain.Size = new System.Drawing.Size(144, 16);
            this.checkBoxDownloadAgain.TabIndex = 3;
            this.checkBoxDownloadAgain.Text = "文件删除后重新下载";
            this.checkBoxDownloadAgain.UseVisualStyleBackColor = true;
            this.checkBoxDownloadAgain.CheckedChanged += new System.EventHandler(this.checkBoxDownloadAgain_CheckedChanged);
            // 
            // checkBoxAutoStartup
            // 
            this.checkBoxAutoStartup.AutoSize = true;
            this.checkBoxAutoStartup.Location = new System.Drawing.Point(20, 110);
            this.checkBoxAutoStartup.Name = "checkBoxAutoStartup";
            this.checkBoxAutoStartup.Size = new System.Drawing.Size(72, 16);
            this.checkBoxAutoStartup.TabIndex = 4;
            this.checkBoxAutoStartup.Text = "开机启动";
            this.checkBoxAutoStartup.UseVisualStyleBackColor = true;
            this.checkBoxAutoStartup.CheckedChanged += new System.EventHandler(this.checkBoxAutoStartup_CheckedChanged);
            // 
            // buttonCheckUpdate
            // 
            this.buttonCheckUpdate.Location = new System.Drawing.Point(20, 140);
            this.buttonCheckUpdate.Name = "buttonCheckUpdate";
            this.buttonCheckUpdate.Size = new System.Drawing.Size(100, 28);
            this.buttonCheckUpdate.TabIndex = 5;
            this.buttonCheckUpdate.Text = "检查更新";
            this.buttonCheckUpdate.UseVisualStyleBackColor = true;
            this.buttonCheckUpdate.Click += new System.EventHandler(this.buttonCheckUpdate_Click);
            // 
            // labelQRCode
            // 
            this.labelQRCode.AutoSize = true;
            this.labelQRCode.Location = new System.Drawing.Point(20, 185);
            this.labelQRCode.Name = "labelQRCode";
            this.labelQRCode.Size = new System.Drawing.Size(149, 12);
            this.labelQRCode.TabIndex = 6;
            this.labelQRCode.Text = "我的二维码（点击查看大图）";
            // 
            // pictureBoxQRCode
            // 
            this.pictureBoxQRCode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxQRCode.Location = new System.Drawing.Point(20, 205);
            this.pictureBoxQRCode.Name = "pictureBoxQRCode";
            this.pictureBoxQRCode.Size = new System.Drawing.Size(150, 150);
            this.pictureBoxQRCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxQRCode.TabIndex = 7;
            this.pictureBoxQRCode.TabStop = false;
            this.pictureBoxQRCode.Click += new System.EventHandler(this.pictureBoxQRCode_Click);
            // 
            // MainSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 375);
            this.Controls.Add(this.pictureBoxQRCode);
            this.Controls.Add(this.labelQRCode);
            this.Controls.Add(this.buttonCheckUpdate);
            this.Controls.Add(this.checkBoxAutoStartup);
            this.Controls.Add(this.checkBoxDownloadAgain);
            this.Controls.Add(this.buttonChangeDir);
            this.Controls.Add(this.textBoxSaveDir);
            this.Controls.Add(this.labelSaveDir);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::printtransfer.Properties.Resources.myicon;
            this.MaximizeBox = false;
            this.Name = "MainSettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打印快传 - 设置";
            this.Load += new System.EventHandler(this.MainSettingForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCode)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelSaveDir;
        private System.Windows.Forms.TextBox textBoxSaveDir;
        private System.Windows.Forms.Button buttonChangeDir;
        private System.Windows.Forms.CheckBox checkBoxDownloadAgain;
        private System.Windows.Forms.CheckBox checkBoxAutoStartup;
        private System.Windows.Forms.Button buttonCheckUpdate;
        private System.Windows.Forms.Label labelQRCode;
        private System.Windows.Forms.PictureBox pictureBoxQRCode;
    }
}
