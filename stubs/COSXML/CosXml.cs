// Stand-in for Tencent Cloud's COS SDK (COSXML), which is not served for this build.
// Only what src/cos/COSUtil.cs calls: a client that signs object URLs with the COS
// request-signing scheme (HMAC-SHA1 over key time, method, path and host).
// The setting COSXML_ENDPOINT (environment) replaces the scheme and host of the URL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using COSXML.Auth;
using COSXML.Model.Tag;

namespace COSXML
{
    public class CosXmlConfig
    {
        internal bool isHttps;
        internal string region;
        internal bool debugLog;
        internal string endpointSuffix = "myqcloud.com";

        public class Builder
        {
            private readonly CosXmlConfig config = new CosXmlConfig();

            public Builder IsHttps(bool isHttps) { config.isHttps = isHttps; return this; }
            public Builder SetRegion(string region) { config.region = region; return this; }
            public Builder SetDebugLog(bool debugLog) { config.debugLog = debugLog; return this; }
            public Builder SetEndpointSuffix(string suffix) { config.endpointSuffix = suffix; return this; }
            public CosXmlConfig Build() { return config; }
        }
    }

    public interface CosXml
    {
        string GenerateSignURL(PreSignatureStruct preSignatureStruct);
    }

    public class CosXmlServer : CosXml
    {
        private readonly CosXmlConfig config;
        private readonly QCloudCredentialProvider credentialProvider;

        public CosXmlServer(CosXmlConfig config, QCloudCredentialProvider qcloudCredentialProvider)
        {
            this.config = config;
            credentialProvider = qcloudCredentialProvider;
        }

        public string GenerateSignURL(PreSignatureStruct request)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            if (credentialProvider.secretId == null || long.Parse(credentialProvider.keyTime.Split(';')[1]) <= now)
            {
                credentialProvider.Refresh();
            }
            string host = request.bucket + ".cos." + (request.region ?? config.region) + "." + config.endpointSuffix;
            string baseUrl = (request.isHttps ? "https://" : "http://") + host;
            // The COS SDK reads no such variable. In this stub, a non-empty COSXML_ENDPOINT
            // replaces the scheme and host of the URL, and the signed host is taken from it.
            string endpoint = Environment.GetEnvironmentVariable("COSXML_ENDPOINT");
            if (!string.IsNullOrEmpty(endpoint))
            {
                baseUrl = endpoint.TrimEnd('/');
                host = new Uri(endpoint).Authority;
            }
            string path = "/" + request.key;
            string keyTime = now + ";" + (now + request.signDurationSecond);
            string headers = request.signHost ? "host=" + Uri.EscapeDataString(host).ToLowerInvariant() : "";
            // In this stub the request's headers, queryParameters and appid are ignored, so only
            // host can be signed and the parameter list stays empty; the COS SDK also signs the
            // headers and parameters it is given.
            string httpString = request.httpMethod.ToLowerInvariant() + "\n" + path + "\n\n" + headers + "\n";
            string stringToSign;
            using (SHA1 sha1 = SHA1.Create())
            {
                stringToSign = "sha1\n" + keyTime + "\n" + Hex(sha1.ComputeHash(Encoding.UTF8.GetBytes(httpString))) + "\n";
            }
            string signature = HmacSha1(HmacSha1(credentialProvider.secretKey, keyTime), stringToSign);
            if (config.debugLog)
            {
                Console.WriteLine("COSXML sign " + request.httpMethod + " " + path);
            }
            return baseUrl + string.Join("/", path.Split('/').Select(Uri.EscapeDataString))
                + "?q-sign-algorithm=sha1&q-ak=" + Uri.EscapeDataString(credentialProvider.secretId)
                + "&q-sign-time=" + Uri.EscapeDataString(keyTime) + "&q-key-time=" + Uri.EscapeDataString(keyTime)
                + "&q-header-list=" + (request.signHost ? "host" : "") + "&q-url-param-list=&q-signature=" + signature
                + (credentialProvider.token == null ? "" : "&x-cos-security-token=" + Uri.EscapeDataString(credentialProvider.token));
        }

        private static string HmacSha1(string key, string data)
        {
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(key)))
            {
                return Hex(hmac.ComputeHash(Encoding.UTF8.GetBytes(data)));
            }
        }

        private static string Hex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }
    }
}

namespace COSXML.Auth
{
    public abstract class QCloudCredentialProvider
    {
        internal string secretId;
        internal string secretKey;
        internal string keyTime;
        internal string token;

        public virtual void Refresh()
        {
        }
    }

    public class DefaultSessionQCloudCredentialProvider : QCloudCredentialProvider
    {
        public DefaultSessionQCloudCredentialProvider(string tmpSecretId, string tmpSecretKey, long tmpExpiredTime, string sessionToken)
        {
            SetQCloudCredential(tmpSecretId, tmpSecretKey, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ";" + tmpExpiredTime, sessionToken);
        }

        public void SetQCloudCredential(string tmpSecretId, string tmpSecretKey, string tmpKeyTime, string sessionToken)
        {
            secretId = tmpSecretId;
            secretKey = tmpSecretKey;
            keyTime = tmpKeyTime;
            token = sessionToken;
        }
    }
}

namespace COSXML.Model.Tag
{
    public class PreSignatureStruct
    {
        public string appid;
        public string region;
        public string bucket;
        public string key;
        public string httpMethod;
        public bool isHttps;
        public long signDurationSecond;
        public Dictionary<string, string> headers;
        public Dictionary<string, string> queryParameters;
        public bool signHost;
    }
}
