/*
 * Opens the configured save folder in Explorer, quoting the path so that spaces survive. The
 * getter creates the folder first.
 */
using System;
using System.Diagnostics;

namespace printtransfer.utils
{
    public class OpenFolderUtils
    {
        //用资源管理器打开文件保存目录
        public static void OpenFileSaveFolder()
        {
            string dir = SystemConfig.getFileSaveDirPath();
            Console.WriteLine("OpenFileSaveFolder " + dir);
            Process.Start(new ProcessStartInfo("explorer.exe", "\"" + dir + "\"") { UseShellExecute = false });
        }
    }
}
