using System;
using System.Windows.Forms;
using Microsoft.Win32;
using printtransfer.utils;
using Xunit;

namespace printtransfer.Tests
{
    public class SettingsTests
    {
        static object RunValue()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
                return key.GetValue("DranoRoPrinttransfer");
        }

        [Fact]
        public void Settings_ShowTheFolderAndMyQRCode_AndKeepEachChoice()
        {
            Ui.LogIn();
            MainSettingForm form = Ui.Run(() => { MainSettingForm.Instance.Show(); return MainSettingForm.Instance; });
            Ui.WaitFor(() => Ui.Field<PictureBox>(form, "pictureBoxQRCode").Image != null);
            Assert.Equal(SystemConfig.getFileSaveDirPath(), Ui.Run(() => Ui.Field<TextBox>(form, "textBoxSaveDir").Text));

            Ui.Run(() => Ui.Field<CheckBox>(form, "checkBoxAutoStartup").Checked = true);
            Assert.True(SystemConfig.isAutoStartup());
            Assert.NotNull(RunValue());
            Ui.Run(() => Ui.Field<CheckBox>(form, "checkBoxAutoStartup").Checked = false);
            Assert.Null(RunValue());

            bool downloadAgain = SystemConfig.isDownloadAgain();
            Ui.Run(() => Ui.Field<CheckBox>(form, "checkBoxDownloadAgain").Checked = !downloadAgain);
            Assert.Equal(!downloadAgain, SystemConfig.isDownloadAgain());
            Ui.Run(() => form.Close());
        }

        [Fact]
        public async System.Threading.Tasks.Task UpdateCheck_FindsNoUpdateAtTheProgramsOwnVersion_AndOnlyANewerOneCounts()
        {
            Ui.LogIn();
            Assert.Null(await UpdateUtils.getNewVersionInfo());
            Assert.True(UpdateUtils.CheckUpdateRequired(new Version(1, 0, 0, 0), new Version(1, 0, 0, 1)));
            Assert.False(UpdateUtils.CheckUpdateRequired(new Version(1, 0, 0, 0), new Version(1, 0, 0, 0)));
        }
    }
}
