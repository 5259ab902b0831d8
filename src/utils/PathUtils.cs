/*
 * Builds named folders under the roaming AppData printtransfer directory and creates each one on
 * every call, so the returned path exists.
 */
using System;
using System.IO;

namespace printtransfer.utils
{
    public class PathUtils
    {
        //数据库目录
        public static string getDBDirectory()
        {
            return getAppDirectory("db");
        }

        //更新安装包下载目录
        public static string getUpdateDirectory()
        {
            return getAppDirectory("update");
        }

        private static string getAppDirectory(string name)
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "printtransfer", name);
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
