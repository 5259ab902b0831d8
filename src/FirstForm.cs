/*
 * Startup router: once shown, it hides itself and opens the scan-code login when no access token
 * is stored, and otherwise opens the floating ball window.
 */
using System;
using System.Windows.Forms;
using printtransfer.utils;

namespace printtransfer
{
    /// <summary>
    /// 启动窗体，不显示：有Token进入悬浮窗，否则进入扫码登录
    /// </summary>
    public partial class FirstForm : Form
    {
        public FirstForm()
        {
            InitializeComponent();
        }

        private void FirstForm_Shown(object sender, EventArgs e)
        {
            Hide();
            // Only whether a token is stored is checked here, not whether it has expired.
            if (TextUtils.isEmpty(SystemConfig.getAccessToken()))
            {
                LoginForm.Instance.Show();
            }
            else
            {
                FloatingBallForm.Instance.Show();
            }
        }
    }
}
