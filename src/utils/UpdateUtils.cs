/*
 * Checks the server for a newer release, downloads its installer into the update directory and, if
 * the user agrees, starts it elevated and exits. getNewVersionInfo turns the callback-style HTTP
 * request into a Task that resolves to the version record or null. AutoCheckUpdateAsync chains
 * that lookup, downloadNewVersion and the prompt, and both the startup and settings entry points
 * lead into it.
 */
using printtransfer.http;
using printtransfer.http.bean;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace printtransfer.utils
{


    public class UpdateUtils
    {
        // 判断是否需要更新
        public static bool CheckUpdateRequired(Version current, Version latest)
        {
            return latest.Major != current.Major || // 主版本号不同
                   latest.Minor != current.Minor || // 次版本号不同
                   latest > current;                 // 版本号更高
        }

        // 获取当前版本
        public static Version GetCurrentVersion()
        {
            // Reads the version of the running assembly, so the version set at build time is what
            // gets compared.
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        }

        public static Task<MyVersionInfo>  getNewVersionInfo()
        {
            // The completion source lets either the success or the failure callback settle one
            // Task; TrySetResult leaves it unchanged once it is set.
            TaskCompletionSource<MyVersionInfo> tcs = new TaskCompletionSource<MyVersionInfo>();

            HttpUtils.Instance.Get<MyVersionInfo>(API.latest_version, null, async (data) =>
            {
                Console.WriteLine("发送请求成功：======" + JsonUtil.toJson(data));
                if(data != null)
                {
                    Version current = GetCurrentVersion();
                    // version_name must parse as a dotted version such as 1.2.3, or the Version
                    // constructor throws.
                    Version latest = new Version(data.version_name);
                    if (CheckUpdateRequired(current, latest))
                    {
                        //有新版本
                        tcs.TrySetResult(data);
                    }
                    else
                    {
                        //没有新版本
                        tcs.TrySetResult(null);
                    }
                } 
                else
                {
                    tcs.TrySetResult(null);
                }


            }, (int status, string msg) =>
            {
                // A request failure resolves to null just like "no update", so callers only learn
                // whether there is something to install.
                tcs.TrySetResult(null);


            });
            return tcs.Task;


        }

        /**
         * 每次启动检测是否有新版本（防止关闭窗口以后不检测）
         */
        public static async Task initCheckUpdateShow()
        {
            //在后台自动检测更新
            AutoCheckUpdateAsync();
        }

        /**
         * 用户在设置界面点击检测更新
         */
        public static async Task settingsCheckUpdateShow()
        {
            MyVersionInfo newVersion = await getNewVersionInfo();
            if (newVersion != null)
            {
                // AutoCheckUpdateAsync runs the lookup again, then downloads and prompts. It is
                // not awaited, so this method returns before that finishes.
                AutoCheckUpdateAsync();
            }
            else
            {
                MessageBox.Show("当前已经是最新版本！");

            }
        }


        public static void openUrlToBrowser(string url)
        {
            // UseShellExecute lets the shell hand a URL to its default handler; with it off,
            // Process.Start would treat the text as an executable path.
            try
            {
                // 打开指定URL
                Process.Start(new ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true // 必须设为true
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show($"无法打开链接：{ex.Message}");
            }
        }


        public static async Task AutoCheckUpdateAsync()
        {
            Console.WriteLine("执行一次自动更新检测，AutoCheckUpdateAsync ");
            //启动时静默检查
            MyVersionInfo newVersion = await getNewVersionInfo();
            if (newVersion != null)
            {
                Console.WriteLine("执行一次自动更新检测，有新版本");
                string installerPath = await downloadNewVersion(newVersion);
                // An empty path means the download produced no file, and then no prompt is shown.
                if (!TextUtils.isEmpty(installerPath))
                {
                    Console.WriteLine("新版本下载成功！！！ path = " + installerPath);
                    DialogResult result = MessageBox.Show("打印快传新版本已准备好更新：V" + newVersion.version_name + ",是否现在安装？", "打印快传发现新版本", MessageBoxButtons.OKCancel, MessageBoxIcon.None);
                    // Only OK starts the installer. After Cancel the downloaded file stays on
                    // disk, and the next run reuses it because downloadNewVersion returns an
                    // existing file without fetching.
                    if (result == DialogResult.OK)
                    {
                        RunInstaller(installerPath);
                    }
                }
            }
            else
            {
                Console.WriteLine("执行一次自动更新检测，没有新版本 ");
            }



        }


        public static void RunInstaller(string installerPath)
        {
            // The runas verb asks Windows for elevation, and Start throws if the user declines
            // that prompt.
            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = installerPath,
                    UseShellExecute = true,
                    Verb = "runas"
                }
            };
            // Once the installer has launched, the program ends with code 0 so it does not keep
            // running alongside the installer.
            process.Start();
            // 自动退出主程序
            Environment.Exit(0);
        }

        private static async Task<string> downloadNewVersion(MyVersionInfo newVersion)
        {
            // The file name includes the version, so version 1.2.4 gives DranoRo-install-1.2.4.exe
            // and each release is cached separately.
            string fileName = "DranoRo-install-" + newVersion.version_name + ".exe";
            string updateFilePath = Path.Combine(PathUtils.getUpdateDirectory(), fileName);
            //这个版本已经下载过了
            if (File.Exists(updateFilePath))
                return updateFilePath;

            //下载文件
            await FileUtils.DownloadFileAsync(newVersion.download_link, updateFilePath);
            if (File.Exists(updateFilePath))
            {
                Console.WriteLine("自动更新文件保存成功");
                return updateFilePath;

            }

            // Null here means the download left no file at the expected path.
            return null;
        }

    }
}
