/*
 * Typed getters and setters over string entries of PathCacheStore: the tokens, the device ID, two
 * switches and the save folder. The device facts come straight from Environment. Booleans are
 * stored as the strings "true" and "false", and any other or missing value reads as false. The
 * device ID and the save folder fall back to a generated or a default value, but only the device
 * ID is written back.
 */
using System;
using System.IO;

namespace printtransfer.utils
{
    /// <summary>
    /// 系统配置，保存在 PathCacheStore 中
    /// </summary>
    public class SystemConfig
    {
        private const string KEY_ACCESS_TOKEN = "access_token";
        private const string KEY_REFRESH_TOKEN = "refresh_token";
        private const string KEY_DEVICE_ID = "device_id";
        private const string KEY_DOWNLOAD_AGAIN = "download_again";
        private const string KEY_AUTO_STARTUP = "auto_startup";
        private const string KEY_FILE_SAVE_DIR = "file_save_dir";

        public static string getAccessToken()
        {
            return PathCacheStore.Instance.Get(KEY_ACCESS_TOKEN);
        }

        public static void setAccessToken(string accessToken)
        {
            PathCacheStore.Instance.Set(KEY_ACCESS_TOKEN, accessToken);
        }

        public static string getRefreshToken()
        {
            return PathCacheStore.Instance.Get(KEY_REFRESH_TOKEN);
        }

        public static void setRefreshToken(string refreshToken)
        {
            PathCacheStore.Instance.Set(KEY_REFRESH_TOKEN, refreshToken);
        }

        //退出登录，清除Token
        public static void logout()
        {
            // Only the tokens are removed; the device ID and the settings stay.
            PathCacheStore.Instance.Delete(KEY_ACCESS_TOKEN);
            PathCacheStore.Instance.Delete(KEY_REFRESH_TOKEN);
        }

        //设备ID，第一次生成后保存
        public static string getDeviceId()
        {
            string deviceId = PathCacheStore.Instance.Get(KEY_DEVICE_ID);
            if (TextUtils.isEmpty(deviceId))
            {
                // Format N gives 32 hex digits without hyphens. The ID is saved so that it, which
                // is also the MQTT client ID and topic, stays the same across restarts.
                deviceId = Guid.NewGuid().ToString("N");
                PathCacheStore.Instance.Set(KEY_DEVICE_ID, deviceId);
            }
            return deviceId;
        }

        public static string getDeviceBrand()
        {
            return Environment.MachineName;
        }

        public static string getDeviceModel()
        {
            // Reports the bitness of the operating system, not of this process.
            return Environment.Is64BitOperatingSystem ? "x64" : "x86";
        }

        public static string getDeviceSystem()
        {
            return Environment.OSVersion.VersionString;
        }

        public static string getDevicePlatform()
        {
            // On Windows this gives the enum name, such as Win32NT.
            return Environment.OSVersion.Platform.ToString();
        }

        //文件删除后是否重新下载
        public static bool isDownloadAgain()
        {
            return PathCacheStore.Instance.Get(KEY_DOWNLOAD_AGAIN) == "true";
        }

        public static void setDownloadAgain(bool downloadAgain)
        {
            PathCacheStore.Instance.Set(KEY_DOWNLOAD_AGAIN, downloadAgain ? "true" : "false");
        }

        //是否开机启动
        public static bool isAutoStartup()
        {
            return PathCacheStore.Instance.Get(KEY_AUTO_STARTUP) == "true";
        }

        public static void setAutoStartup(bool autoStartup)
        {
            PathCacheStore.Instance.Set(KEY_AUTO_STARTUP, autoStartup ? "true" : "false");
        }

        //文件保存目录，默认在我的文档下
        public static string getFileSaveDirPath()
        {
            string dir = PathCacheStore.Instance.Get(KEY_FILE_SAVE_DIR);
            if (TextUtils.isEmpty(dir))
            {
                // The default is not stored, so it follows the current user's Documents folder
                // until a folder is chosen.
                dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "打印快传");
            }
            // Created on every read, so the folder opener and the settings dialog get an existing
            // folder.
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void setFileSaveDirPath(string dir)
        {
            PathCacheStore.Instance.Set(KEY_FILE_SAVE_DIR, dir);
        }
    }
}
