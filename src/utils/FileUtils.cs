/*
 * Downloads a URL to a file, creating the file's folder first. Any failure is logged, the partial
 * file is deleted and the exception is swallowed, so the caller's await completes either way.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace printtransfer.utils
{
    public class FileUtils
    {
        /// <summary>
        /// 下载文件到指定路径，下载失败不留下文件
        /// </summary>
        public static async Task DownloadFileAsync(string url, string filePath)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                using (WebClient client = new WebClient())
                {
                    await client.DownloadFileTaskAsync(new Uri(url), filePath);
                }
                Console.WriteLine("下载完成：" + filePath);
            }
            catch (Exception e)
            {
                Console.WriteLine("下载失败：" + e.Message);
                // File.Delete does nothing when the file was never created.
                File.Delete(filePath);
            }
        }
    }
}
