/*
 * Settings window, kept as one instance that is rebuilt after disposal. On load it fills its
 * controls from SystemConfig and fetches the shop's QR code. Each control writes its change
 * straight back to SystemConfig, and the auto-start box also adds or removes the startup entry.
 * Clicking the QR picture opens the large code in the browser once the fetch has succeeded.
 */
using System;
using System.Windows.Forms;
using printtransfer.http;
using printtransfer.http.bean;
using printtransfer.utils;

namespace printtransfer
{
    public partial class MainSettingForm : Form
    {
        static MainSettingForm _instance;
        private QRCodeInfo qrCodeInfo;

        private MainSettingForm()
        {
            InitializeComponent();
        }

        public static MainSettingForm Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new MainSettingForm();
                }
                return _instance;
            }
        }

        private void MainSettingForm_Load(object sender, EventArgs e)
        {
            textBoxSaveDir.Text = SystemConfig.getFileSaveDirPath();
            checkBoxDownloadAgain.Checked = SystemConfig.isDownloadAgain();
            checkBoxAutoStartup.Checked = SystemConfig.isAutoStartup();

            //我的二维码
            HttpUtils.Instance.Get<QRCodeInfo>(API.get_my_qr_code, null, (data) =>
            {
                qrCodeInfo = data;
                // PictureBox.Load downloads the image synchronously, so the form waits for this
                // fetch inside the success callback.
                pictureBoxQRCode.Load(data.small_qr_code_url);
            }, (status, msg) =>
            {
                Console.WriteLine("获取我的二维码 失败：" + msg);
            });
        }

        private void buttonChangeDir_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = SystemConfig.getFileSaveDirPath();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    SystemConfig.setFileSaveDirPath(dialog.SelectedPath);
                    // Read back through the getter, which falls back to the default folder and
                    // creates it, so the box shows the folder that will actually be used.
                    textBoxSaveDir.Text = SystemConfig.getFileSaveDirPath();
                }
            }
        }

        private void checkBoxDownloadAgain_CheckedChanged(object sender, EventArgs e)
        {
            SystemConfig.setDownloadAgain(checkBoxDownloadAgain.Checked);
        }

        private void checkBoxAutoStartup_CheckedChanged(object sender, EventArgs e)
        {
            SystemConfig.setAutoStartup(checkBoxAutoStartup.Checked);
            if (checkBoxAutoStartup.Checked)
            {
                StartupUtils.AddToStartup();
            }
            else
            {
                StartupUtils.RemoveFromStartup();
            }
        }

        private async void buttonCheckUpdate_Click(object sender, EventArgs e)
        {
            await UpdateUtils.settingsCheckUpdateShow();
        }

        private void pictureBoxQRCode_Click(object sender, EventArgs e)
        {
            // qrCodeInfo stays null until the fetch succeeds, so clicks before then, or after a
            // failed fetch, do nothing.
            if (qrCodeInfo != null)
            {
                UpdateUtils.openUrlToBrowser(qrCodeInfo.big_qr_code_url);
            }
        }
    }
}
