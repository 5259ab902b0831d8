/*
 * Scan-code login window, kept as one instance that is rebuilt after disposal. Becoming visible
 * requests a login QR code and starts the poll timer, and hiding stops the timer. The scanInfo
 * field links the request callback with each tick: the tick polls the scan status with its
 * scan_uuid, or asks for a new code when none is held or the held one has expired. A successful
 * poll stores both tokens, opens the floating ball and hides this form.
 */
using System;
using System.Windows.Forms;
using printtransfer.http;
using printtransfer.http.bean;
using printtransfer.utils;
using QRCoder;

namespace printtransfer
{
    public partial class LoginForm : Form
    {
        static LoginForm _instance;
        private ScanInfo scanInfo;

        private LoginForm()
        {
            InitializeComponent();
        }

        public static LoginForm Instance
        {
            get
            {
                // A closed form is disposed, so the next use of Instance builds a fresh one
                // instead of returning the dead object.
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new LoginForm();
                }
                return _instance;
            }
        }

        private void LoginForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                RequestScanLogin();
                timerCheck.Start();
            }
            else
            {
                timerCheck.Stop();
            }
        }

        /// <summary>
        /// 请求扫码登录，显示二维码
        /// </summary>
        private void RequestScanLogin()
        {
            // Cleared first, so ticks that come before the answer see no code and request again
            // instead of polling an old scan_uuid.
            scanInfo = null;
            HttpUtils.Instance.Get<ScanInfo>(API.request_scan_login, null, (data) =>
            {
                Console.WriteLine("请求扫码登录 成功：" + data.scan_code_url);
                scanInfo = data;
                using (QRCodeGenerator generator = new QRCodeGenerator())
                using (QRCodeData codeData = generator.CreateQrCode(data.scan_code_url, QRCodeGenerator.ECCLevel.M))
                {
                    pictureBoxQRCode.Image = new QRCode(codeData).GetGraphic(6);
                }
                labelTips.Text = "请使用微信扫描二维码登录";
            }, (status, msg) =>
            {
                labelTips.Text = msg;
            });
        }

        /// <summary>
        /// 轮询扫码状态，二维码过期则重新请求
        /// </summary>
        private void timerCheck_Tick(object sender, EventArgs e)
        {
            // expired_time is parsed as a local time and compared with the local clock. A tick
            // that requests a new code skips polling until the next tick.
            if (scanInfo == null || DateTime.Parse(scanInfo.expired_time) < DateTime.Now)
            {
                RequestScanLogin();
                return;
            }
            HttpUtils.Instance.Get<LoginResultData>(API.check_scan_login_status, new ParamsBuilder().add("scan_uuid", scanInfo.scan_uuid).build(), (data) =>
            {
                Console.WriteLine("扫码登录成功：" + JsonUtil.toJson(data.user_info));
                SystemConfig.setAccessToken(data.access_token);
                SystemConfig.setRefreshToken(data.refresh_token);
                FloatingBallForm.Instance.Show();
                // Hiding fires VisibleChanged, which stops the timer, so polling ends after login.
                Hide();
            }, (status, msg) =>
            {
                labelTips.Text = msg;
            });
        }

        private void LoginForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //未登录关闭窗口则退出程序
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Application.Exit();
            }
        }
    }
}
