using System;
using System.Collections.Generic;
using printtransfer.http;
using printtransfer.http.bean;
using printtransfer.utils;
using Xunit;

namespace printtransfer.Tests
{
    public class LoginTests
    {
        [Fact]
        public void Start_OpensLoginWithoutTokenAndFloatingWindowWithToken()
        {
            SystemConfig.logout();
            Ui.Run(() => FloatingBallForm.Instance.Hide());
            Ui.Run(() => new FirstForm().Show());
            Ui.WaitFor(() => LoginForm.Instance.Visible);
            Assert.False(Ui.Run(() => FloatingBallForm.Instance.Visible));

            Ui.LogIn();
            Ui.Run(() => FloatingBallForm.Instance.Hide());
            Ui.Run(() => new FirstForm().Show());
            Ui.WaitFor(() => FloatingBallForm.Instance.Visible && !LoginForm.Instance.Visible);
        }

        [Fact]
        public void Login_DrawsTheScanCodeReplacesAnExpiredOneAndStoresTheTokens()
        {
            SystemConfig.logout();
            LoginForm login = Ui.Run(() => { LoginForm.Instance.Show(); return LoginForm.Instance; });
            Ui.WaitFor(() => Ui.Field<ScanInfo>(login, "scanInfo") != null);
            ScanInfo first = Ui.Field<ScanInfo>(login, "scanInfo");
            Assert.NotNull(Ui.Run(() => Ui.Field<System.Windows.Forms.PictureBox>(login, "pictureBoxQRCode").Image));

            first.expired_time = DateTime.Now.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss");
            Ui.WaitFor(() => Ui.Field<ScanInfo>(login, "scanInfo")?.scan_uuid is string uuid && uuid != first.scan_uuid);

            new System.Net.WebClient().DownloadString(Ui.Field<ScanInfo>(login, "scanInfo").scan_code_url);
            Ui.WaitFor(() => !login.Visible && FloatingBallForm.Instance.Visible);
            Assert.False(TextUtils.isEmpty(SystemConfig.getAccessToken()));
            Assert.False(TextUtils.isEmpty(SystemConfig.getRefreshToken()));
        }

        [Fact]
        public void ExpiredToken_IsRefreshedAndTheCallRepeated_ElseTheUserLogsInAgain()
        {
            Ui.LogIn();
            SystemConfig.setAccessToken("expired");
            List<MyFileInfo> files = null;
            Ui.Run(() => HttpUtils.Instance.Get<List<MyFileInfo>>(API.get_my_target_files, null, data => files = data, null));
            Assert.NotNull(files);
            Assert.NotEqual("expired", SystemConfig.getAccessToken());

            SystemConfig.setAccessToken("expired");
            SystemConfig.setRefreshToken("forgotten");
            int status = 0;
            Ui.Run(() => HttpUtils.Instance.Get<List<MyFileInfo>>(API.get_my_target_files, null, null, (s, msg) => status = s));
            Assert.Equal(ResultCode.CODE_INVALID_REFRESH_TOKEN, status);
            Assert.True(TextUtils.isEmpty(SystemConfig.getAccessToken()));
            Assert.True(Ui.Run(() => LoginForm.Instance.Visible));
            Ui.Run(() => LoginForm.Instance.Hide());
        }
    }
}
