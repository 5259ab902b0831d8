/*
 * Holds a temporary credential set: session token, secret id and key, and start and expiry times,
 * which default to empty and zero.
 */
using printtransfer.utils;

namespace printtransfer.http.bean
{
    public class QcloudConfig
    {
        public string sessionToken { get; set; } = "";
        public string tmpSecretId { get; set; } = "";
        public string tmpSecretKey { get; set; } = "";
        public long startTime { get; set; } = 0;
        public long expiredTime { get; set; } = 0;
    }
}
