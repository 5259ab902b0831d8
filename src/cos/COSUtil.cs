/*
 * Builds one COS client for the chengdu region and uses it to turn stored object URLs into signed
 * GET links that expire after ten minutes. COSUtil.Instance creates the client on first access.
 * Its credentials come from CustomQCloudCredentialProvider. That provider's Refresh asks the
 * application's own server for temporary keys through HttpUtils, decrypts them with AesUtil and
 * stores them in the SDK's session provider. GeneratePresignedURL then signs links through the
 * same client.
 */
using COSXML;
using COSXML.Auth;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using printtransfer.utils;
using printtransfer.http.bean;
using printtransfer.http;

namespace printtransfer.cos
{
    public class COSUtil
    {
        private static COSUtil _instance;
        private QCloudCredentialProvider cosCredentialProvider;
        //腾讯云SDK配置及客户端
        private CosXml cosXml;

        

        /// <summary>
        /// The region set here must match the region written into the presign struct in
        /// GeneratePresignedURL, which uses the same value.
        /// </summary>
        private COSUtil()
        {
            string region = "ap-chengdu";

            CosXmlConfig config = new CosXmlConfig.Builder()
                .IsHttps(true)  //设置默认 HTTPS 请求
                .SetRegion(region)  //设置一个默认的存储桶地域
                .SetDebugLog(true)
                .SetEndpointSuffix("file.myqcloud.com")
                .Build();

              // The provider starts with no credentials. The SDK can sign requests only after
              // Refresh has stored a key pair.
              cosCredentialProvider = new CustomQCloudCredentialProvider();

            //初始化cosXml服务实例
            cosXml = new CosXmlServer(config, cosCredentialProvider);

        }

        /// <summary>
        /// Creates the instance on first access and reuses it afterwards, so there is only ever one
        /// client and one credential provider.
        /// </summary>
        public static COSUtil Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new COSUtil();
                }
                return _instance;
            }
        }


        /// <summary>
        /// Strips the fixed bucket prefix and percent-decodes the rest to get the object key. For
        /// example, a URL ending in "docs/a%20b.pdf" gives the key "docs/a b.pdf". A URL without
        /// the prefix is used unchanged as the key, and a null url throws.
        /// </summary>
        public string GeneratePresignedURL(string url)
        {
            string head = "https://YOUR_BUCKET.cos.ap-chengdu.myqcloud.com/";
            string objkey = url.Replace(head, "");
            string objkey_de = Uri.UnescapeDataString(objkey);
            Console.WriteLine("objkey : " + objkey);
            Console.WriteLine("objkey_de : " + objkey_de);
            COSXML.Model.Tag.PreSignatureStruct preSignatureStruct = new COSXML.Model.Tag.PreSignatureStruct();
            preSignatureStruct.appid = "YOUR_APPID";
            preSignatureStruct.region = "ap-chengdu";
            preSignatureStruct.bucket = "YOUR_BUCKET";
            preSignatureStruct.key = objkey_de;
            preSignatureStruct.httpMethod = "GET";
            preSignatureStruct.isHttps = true;
            // 600 seconds, so the returned link stops working ten minutes after it is generated.
            preSignatureStruct.signDurationSecond = 600;
            preSignatureStruct.headers = null;
            preSignatureStruct.queryParameters = null;
            preSignatureStruct.signHost = true;
            string rawUrl = cosXml.GenerateSignURL(preSignatureStruct);
            Console.WriteLine("源URL：" + rawUrl);
            return rawUrl;
        }
    }
    class CustomQCloudCredentialProvider : DefaultSessionQCloudCredentialProvider
    {
        /// <summary>
        /// Passes empty credentials and a zero expiry. Real values are supplied only by Refresh
        /// through SetQCloudCredential.
        /// </summary>
        public CustomQCloudCredentialProvider() : base(null, null, 0, null)
        {

        }


        public override void Refresh()
        {
            // Blocks on .Result. HttpUtils runs its request synchronously and calls back before
            // returning, so the task is already complete when it is read here.
            var qcloudConfig = RefreshCOSToken().Result;
            // A null result means the config request failed, and in that case the previously
            // stored credentials are left unchanged.
            if (qcloudConfig != null)
            {
                string tmpSecretId = AesUtil.Decrypt(qcloudConfig.tmpSecretId);
                string tmpSecretKey = AesUtil.Decrypt(qcloudConfig.tmpSecretKey);
                string tmpToken = AesUtil.Decrypt(qcloudConfig.sessionToken);
                long tmpStartTime = qcloudConfig.startTime;
                long tmpExpiredTime = qcloudConfig.expiredTime;
                Console.WriteLine("tmpStartTime    ==  " + tmpStartTime.ToString());
                Console.WriteLine("tmpExpiredTime  ==  " + tmpExpiredTime.ToString());

                // The key time is the start and expiry values joined by a semicolon; a start of
                // 1000 and an expiry of 2800 give "1000;2800".
                SetQCloudCredential(tmpSecretId, tmpSecretKey, string.Format("{0};{1}", tmpStartTime, tmpExpiredTime), tmpToken);
            }
        }

        /// <summary>
        /// Wraps the callback-style HttpUtils.Get in a Task. A failure resolves the task with null
        /// instead of faulting it, so callers must check for null.
        /// </summary>
        public Task<QcloudConfig> RefreshCOSToken()
        {
            TaskCompletionSource<QcloudConfig> tcs = new TaskCompletionSource<QcloudConfig>();

            HttpUtils.Instance.Get<QcloudConfig>(API.get_qcloud_config, null, (QcloudConfig data) =>
            {
                tcs.TrySetResult(data);

            },
            (int status, String msg) =>
            {
                tcs.TrySetResult(null);
            });
            return tcs.Task;


        }

    }
}
