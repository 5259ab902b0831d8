/*
 * Adds or removes a per-user Windows Run registry value that launches this executable at logon.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;
using System.Security.Policy;

namespace printtransfer.utils
{
    public class StartupUtils
    {
        public static void AddToStartup()
        {
            try
            {
                // The Run key under the current user needs no machine-wide rights. Opening it
                // writable (true) is required for SetValue and DeleteValue.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
                {
                    // Quoting the path keeps an executable path that contains spaces intact when
                    // Windows runs the command.
                    key.SetValue("DranoRoPrinttransfer", "\"" + Application.ExecutablePath + "\"");
                    Console.WriteLine("StartupUtils AddToStartup  添加开机启动成功！！！");
                }
            }
            // 捕获可能发生的异常
            catch (UnauthorizedAccessException)
            {
                // Only an access denial is caught; any other error reaches the caller.
                Console.WriteLine("StartupUtils AddToStartup  没有权限 ");
            }
        }

        public static void RemoveFromStartup()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
            {
                // Passing false makes removal do nothing when the value is absent, instead of
                // throwing.
                key.DeleteValue("DranoRoPrinttransfer", false);
                Console.WriteLine("StartupUtils AddToStartup 删除开机启动！！！！");
            }
        }

    }
}
