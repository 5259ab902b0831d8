using System;
using System.Diagnostics;
using System.IO;
using printtransfer.utils;
using Xunit;

namespace printtransfer.Tests
{
    public class FileTests
    {
        static string NewName(string kind) => kind + "-" + Guid.NewGuid().ToString("N") + ".txt";

        [Fact]
        public void Refresh_DownloadsNewFilesIntoTheSaveFolder()
        {
            Ui.LogIn();
            string name = NewName("receive");
            Ui.SendFile(new string('文', 90) + NewName(""), "a name too long for the disk fails alone");
            Ui.SendFile(name, "打印这一页");
            Ui.Refresh(FloatingBallForm.Instance);
            Assert.Equal("打印这一页", File.ReadAllText(Ui.SavedFile(name)));
        }

        [Fact]
        public void Refresh_SkipsNamesOutsideTheFolder_AndFetchesDeletedFilesOnlyWhenAskedTo()
        {
            Ui.LogIn();
            FloatingBallForm form = FloatingBallForm.Instance;
            string outside = NewName("outside"), kept = NewName("kept");
            Ui.SendFile("../" + outside, "x");
            Ui.SendFile(kept, "y");
            Ui.Refresh(form);
            Assert.False(File.Exists(Path.Combine(SystemConfig.getFileSaveDirPath(), "..", outside)));
            Assert.True(File.Exists(Ui.SavedFile(kept)));

            File.Delete(Ui.SavedFile(kept));
            SystemConfig.setDownloadAgain(false);
            Ui.Refresh(form);
            Assert.False(File.Exists(Ui.SavedFile(kept)));
            SystemConfig.setDownloadAgain(true);
            Ui.Refresh(form);
            Assert.True(File.Exists(Ui.SavedFile(kept)));
        }

        [Fact]
        public void Push_BringsEachSentFileWithoutARefresh()
        {
            Ui.LogIn();
            FloatingBallForm form = FloatingBallForm.Instance;
            Ui.Run(() => Ui.Call(form, "FloatingBallForm_Activated", form, EventArgs.Empty));
            Ui.WaitFor(() => !Ui.Field<bool>(form, "refreshing"));
            string first = NewName("push"), second = NewName("push");
            Ui.SendFile(first, "1");
            Ui.SendFile(second, "2");
            Ui.WaitFor(() => File.Exists(Ui.SavedFile(first)) && File.Exists(Ui.SavedFile(second)) && !Ui.Field<bool>(form, "refreshing"));
        }

        [Fact]
        public void FolderButton_OpensTheSaveFolderInExplorer()
        {
            string bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            string opened = Path.Combine(bin, "opened");
            File.WriteAllText(Path.Combine(bin, "explorer.exe"), "#!/bin/sh\necho \"$@\" > '" + opened + "'\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "explorer.exe")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));

            Ui.Run(() => Ui.Call(FloatingBallForm.Instance, "buttonOpenFiles_Click", null, EventArgs.Empty));
            Ui.WaitFor(() => File.Exists(opened) && File.ReadAllText(opened).Trim() == SystemConfig.getFileSaveDirPath());
        }
    }
}
