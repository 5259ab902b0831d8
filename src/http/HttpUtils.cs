/*
 * Sends form-style GET and POST requests to the application's API and unpacks the JSON envelope
 * into typed callbacks. Get and Post both go to doRequest. doRequest adds device fields through
 * generateParamsStr, attaches the stored access token and reads the response synchronously. The
 * envelope's status then decides the path: success passes data to onSuccess, and code 10004 starts
 * goRefreshToken. goRefreshToken posts the refresh token, stores the new tokens in SystemConfig
 * and replays the original request. A failed refresh logs out and shows LoginForm. Callbacks run
 * on the calling thread before Get or Post returns.
 */
using Newtonsoft.Json;
using printtransfer.utils;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Net;
using System.Text;


namespace printtransfer.http
{
    /// <summary>
    /// Negative codes are produced on the client inside doRequest. The other codes are compared
    /// with the status field returned by the server.
    /// </summary>
    public class ResultCode
    {
        //网络失败
        public const int NETWORK_ERROR = -1;
        //服务报错
        public const int SERVICE_ERROR = -2;
        public const int STATUS_ERROR = 1;
        public const int NO_PERMISSION = 10003;
        public const int CODE_INVALID_TOKEN = 10004;
        public const int CODE_INVALID_REFRESH_TOKEN = 10005;
        public const int STATUS_SUCCESS = 0;
    }

    /// <summary>
    /// Every URL is concatenated once, when the type is first used. A PRINTTRANSFER_BASE_URL
    /// environment variable set later does not change them.
    /// </summary>
    internal class API
    {
        public static String BASE_URL = Environment.GetEnvironmentVariable("PRINTTRANSFER_BASE_URL") ?? "https://api.dranoro.example";
        public static String refreshtoken = BASE_URL + "/login/refreshtoken";
        public static String request_scan_login = BASE_URL + "/login/request_scan_login";
        public static String check_scan_login_status = BASE_URL + "/login/check_scan_login_status";
        public static String get_my_target_files = BASE_URL + "/file/get_my_target_files";
        public static String get_qcloud_config = BASE_URL + "/public/get_qcloud_config";
        public static String latest_version = BASE_URL + "/public/latest_version";

        public static String get_my_qr_code = BASE_URL + "/file/get_my_qr_code";




    }

    /// <summary>
    /// Envelope that every JSON response body is deserialized into. data reaches onSuccess only
    /// when status is 0.
    /// </summary>
    public class Result<T>
    {
        public int status { get; set; }
        public string msg { get; set; }
        public T data { get; set; }

    }



    /// <summary>
    /// Fluent builder where adding an existing key replaces its value. build returns the builder's
    /// own dictionary, so later add calls also change a dictionary that was already returned.
    /// </summary>
    public class ParamsBuilder
    {
        Dictionary<string, string> dict;

        public ParamsBuilder()
        {
            dict = new Dictionary<string, string>();
        }
        public ParamsBuilder add(String key, String value)
        {
            tryAdd(key, value);
            return this;

        }
        public Dictionary<string, string> build()
        {
            return dict;

        }
        private void tryAdd(string key, string value)
        {
            if (dict != null)
            {
                if (dict.ContainsKey(key))
                    dict[key] = value;
                else
                    dict.Add(key, value);

            }
        }
    }




    /// <summary>
    /// Holds no per-request state. The singleton only groups the request helpers.
    /// </summary>
    public class HttpUtils
    {
        private static HttpUtils _instance;
        private const string GET = "GET";
        private const string POST = "POST";

        private HttpUtils()
        {
        }

        public static HttpUtils Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HttpUtils();
                }
                return _instance;
            }
        }


        public void Get<T>(string url, Dictionary<string, string> _params, Action<T> onSuccess, Action<int, string> onError)
        {
            doRequest<T>(GET, url, _params, onSuccess, onError);
        }

        public void Post<T>(string url, Dictionary<string, string> _params, Action<T> onSuccess, Action<int, string> onError)
        {
            doRequest<T>(POST, url, _params, onSuccess, onError);

        }



        /// <summary>
        /// Keeps originalUrl because the GET branch appends a query string to url. A replay after a
        /// token refresh must start from the bare URL, or the query would be appended twice. Any
        /// exception thrown inside onSuccess is also caught below and reported to onError as a
        /// network error.
        /// </summary>
        private void doRequest<T>(string method, string url, Dictionary<string, string> _params, Action<T> onSuccess, Action<int, string> onError)
        {
            string originalUrl = url;
            try
            {
                Console.WriteLine("doRequest 开始  Method = " + method);
                //设置https，否则会出现403问题
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                HttpWebRequest request;

                if (method == GET)
                {

                    //url的参数都带在r上
                    string paramStr = generateParamsStr(_params, true);
                    // There are always at least the five device fields, so the "?" is always
                    // followed by parameters, as in "...?device_id=X&device_brand=Y...".
                    url = url + "?" + paramStr;
                    Console.WriteLine("doRequest \nGET 请求URL及参数 =  " + url);

                }
                request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                // The timeout is in milliseconds, so 300000 here.
                request.Timeout = 5 * 60 * 1000; // 300 秒超时
                request.UserAgent = "MyApp/1.0"; // 自定义User-Agent头部字段
                                                 //添加tokens到请求的Header【Authorization:Bear +空格 +accessToken】
                request.Headers.Set("Authorization", "Bearer " + SystemConfig.getAccessToken());



                if (method == POST)
                {
                    // 设置请求的超时时间和参数等
                    request.ContentType = "application/x-www-form-urlencoded";
                    // The body uses the same escaped key=value format as the GET query string and
                    // includes the same device fields.
                    string paramStr = generateParamsStr(_params, true);

                    Console.WriteLine("doRequest \nPOST 请求URL =  " + url + "\n参数：" + paramStr);
                    // 将请求参数转换为字节流
                    byte[] data = Encoding.UTF8.GetBytes(paramStr);

                    // 设置请求参数的总长度（改为 POST 请求时的设置）
                    request.ContentLength = data.Length;

                    // 写入请求参数的数据
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(data, 0, data.Length);
                    }


                }

                // GetResponse throws WebException for 4xx and 5xx statuses. This means the non-OK
                // branch below sees only other successful or redirect codes.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                if (response != null)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        string result;
                        using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                            result = reader.ReadToEnd();
                        Console.WriteLine("result = " + result);
                        // Only a body whose first character is "{" is parsed. Leading whitespace,
                        // a JSON array or an empty body is reported as SERVICE_ERROR.
                        if (result != null && result.Length > 0 && result.StartsWith("{"))
                        {
                            Result<T> r = JsonUtil.toObj<Result<T>>(result);
                            if (r.status == ResultCode.STATUS_SUCCESS)
                            {
                                Console.WriteLine("成功 url = " + request.RequestUri + "\n result = " + result);

                                //这里可以根据成功失败进行处理，如果调用者需要处理失败的情况，下面无法很好的处理data泛型不同的情况，所还是让外部统一处理
                                onSuccess?.Invoke(r.data);

                            }
                            else if (r.status == ResultCode.CODE_INVALID_TOKEN)
                            {
                                Console.WriteLine("Token失效 url = " + request.RequestUri);
                                //token失效,去刷新一下
                                goRefreshToken(() =>
                                {
                                    Console.WriteLine("Token刷新成功 重新去请求");
                                    //刷新成功,去重新请求原来的数据
                                    doRequest(method, originalUrl, _params, onSuccess, onError);
                                }, () =>
                                {

                                    if (onError != null)
                                        onError(ResultCode.CODE_INVALID_REFRESH_TOKEN, "Token刷新失败");
                                    //刷新失败，退出到登录界面
                                    Console.WriteLine("Token刷新失败，重新去登录");
                                    SystemConfig.logout();
                                    LoginForm.Instance.Show();
                                });
                            }
                            else if (r.status == ResultCode.CODE_INVALID_REFRESH_TOKEN)
                            {
                                if (onError != null)
                                    onError(ResultCode.CODE_INVALID_REFRESH_TOKEN, "RefreshToken失败,重新登录");
                                Console.WriteLine("RefreshToken过期，刷新失败，重新去登录");
                                SystemConfig.logout();
                                LoginForm.Instance.Show();
                            }
                            else
                            {
                                //如果调用者注册了错误回调，则通过回调来传递错误
                                if (onError != null)
                                    onError(r.status, r.msg);

                            }

                        }
                        else
                        {
                            if (onError != null)
                                onError(ResultCode.SERVICE_ERROR, "服务端报错，数返回失败");
                        }

                    }
                    else
                    {
                        if (onError != null)
                            onError(ResultCode.SERVICE_ERROR, "服务端报错，StatusCode = " + response.StatusCode);
                    }

                }
                else
                {
                    if (onError != null)
                        onError(ResultCode.SERVICE_ERROR, "response==null");
                }
            }
            catch (WebException e)
            {
                // 处理网络异常
                using (HttpWebResponse httpResponse = e.Response as HttpWebResponse)
                if (httpResponse != null)
                {
                    Console.WriteLine(string.Format("错误状态码: {0}", httpResponse.StatusCode));
                }

                Console.WriteLine("请求失败: " + e.Message);
                if (onError != null)
                    onError(ResultCode.NETWORK_ERROR, "客户端网络异常");
            }
            catch (System.Exception e)
            {
                // 处理网络异常
                Console.WriteLine("发生异常: " + e.Message);
                if (onError != null)
                    onError(ResultCode.NETWORK_ERROR, "客户端网络异常");
            }


        }

        //刷新Token
        private void goRefreshToken(Action onRefreshSuccess, Action onRefreshError)
        {
            Console.WriteLine("goRefreshToken 开始刷新Token");
            Dictionary<string, string> ps = new Dictionary<string, string>();
            ps.Add("refresh_token", SystemConfig.getRefreshToken());
            HttpUtils.Instance.Post<bean.LoginResultData>(API.refreshtoken, ps, (bean.LoginResultData data) =>
           {
               Console.WriteLine("goRefreshToken 成功");
               // The new tokens are stored before onRefreshSuccess runs, so the replayed request
               // sends the new access token.
               SystemConfig.setAccessToken(data.access_token);
               SystemConfig.setRefreshToken(data.refresh_token);
               //传递刷新成功事件
               if (onRefreshSuccess != null)
                   onRefreshSuccess();

           }, (int status, string msg) =>
           {
               Console.WriteLine("goRefreshToken 失败");
               //传递刷新失败事件
               if (onRefreshError != null)
                   onRefreshError();

           });

        }

        /// <summary>
        /// Adds the device fields to the caller's dictionary itself, so the caller's map is changed
        /// and any same-named keys are overwritten. Only values are escaped, not keys. For example,
        /// {"name":"a b"} becomes "name=a%20b&amp;device_id=...". A null value makes
        /// Uri.EscapeDataString throw, which doRequest reports as a network error.
        /// </summary>
        string generateParamsStr(Dictionary<string, string> _params, Boolean encode)
        {
            //所有请求附加通用信息
            if (_params == null)
                _params = new Dictionary<string, string>();
            //设备ID
            tryAdd(_params, "device_id", SystemConfig.getDeviceId());
            //设备类型及系统
            tryAdd(_params, "device_brand", SystemConfig.getDeviceBrand());
            tryAdd(_params, "device_model", SystemConfig.getDeviceModel());
            tryAdd(_params, "device_system", SystemConfig.getDeviceSystem());
            tryAdd(_params, "device_platform", SystemConfig.getDevicePlatform());


            String paramStr = "";
            foreach (KeyValuePair<string, string> p in _params)
            {
                if (paramStr.Length == 0)
                    paramStr = p.Key + "=" + ((encode) ? Uri.EscapeDataString(p.Value) : p.Value);
                else
                    paramStr = paramStr + "&" + p.Key + "=" + ((encode) ? Uri.EscapeDataString(p.Value) : p.Value);
            }
            return paramStr;
        }


        /// <summary>
        /// Puts a value in, or replaces an existing one, so adding the same key twice never throws.
        /// </summary>
        void tryAdd(Dictionary<string, string> dict, string key, string value)
        {
            if (dict != null)
            {
                if (dict.ContainsKey(key))
                    dict[key] = value;
                else
                    dict.Add(key, value);

            }
        }

    }
}
