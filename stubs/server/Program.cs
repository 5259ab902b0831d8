// Stand-in for the printtransfer backend (API.BASE_URL), for Tencent COS object storage
// and for the MQTT broker, all on this machine. Every answer is the envelope Result<T>
// of src/http/HttpUtils.cs ({status, msg, data}), computed from the request and the
// server's state. Options: --port (8080), --token-lifetime seconds (7200), --version (1.0.0.0).
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Http.Features;
using MQTTnet;
using MQTTnet.Protocol;
using MQTTnet.Server;
using QRCoder;

string Option(string name, string value) => Array.IndexOf(args, "--" + name) is int i && i >= 0 ? args[i + 1] : value;
int port = int.Parse(Option("port", "8080"));
int tokenLifetime = int.Parse(Option("token-lifetime", "7200"));
string version = Option("version", "1.0.0.0");
string baseUrl = "http://127.0.0.1:" + port;
const string COS_HEAD = "https://YOUR_BUCKET.cos.ap-chengdu.myqcloud.com/";
byte[] aesKey = Encoding.UTF8.GetBytes("YOUR_AES_KEY_16B"); // AesUtil's key

var scans = new ConcurrentDictionary<string, Scan>();
var accessTokens = new ConcurrentDictionary<string, DateTime>();
var refreshTokens = new ConcurrentDictionary<string, string>(); // refresh token -> device
var devices = new ConcurrentDictionary<string, bool>();
var cosCredentials = new ConcurrentDictionary<string, (string key, string token, long expired)>();
var files = new ConcurrentDictionary<string, (int id, byte[] bytes, DateTime time)>();

var mqtt = new MqttServerFactory().CreateMqttServer(new MqttServerOptionsBuilder()
    .WithDefaultEndpoint().WithDefaultEndpointBoundIPAddress(IPAddress.Loopback).WithDefaultEndpointPort(1883).Build());
await mqtt.StartAsync();

var builder = WebApplication.CreateBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();

object Ok(object data) => new { status = 0, msg = "success", data };
object Fail(int status, string msg) => new { status, msg, data = (object)null };
string Param(HttpContext c, string key) => c.Request.Query.ContainsKey(key) ? c.Request.Query[key].ToString()
    : c.Request.HasFormContentType ? c.Request.Form[key].ToString() : "";
string Time(DateTime t) => t.ToString("yyyy-MM-dd HH:mm:ss");
string NewId() => Guid.NewGuid().ToString("N");
string Encrypt(string text) => Convert.ToBase64String(CreateAes().EncryptEcb(Encoding.UTF8.GetBytes(text), PaddingMode.PKCS7));
Aes CreateAes() { var aes = Aes.Create(); aes.Key = aesKey; return aes; }
string Hmac(string key, string data) => Convert.ToHexStringLower(HMACSHA1.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(data)));

object IssueTokens(string deviceId)
{
    string access = NewId(), refresh = NewId();
    accessTokens[access] = DateTime.Now.AddSeconds(tokenLifetime);
    refreshTokens[refresh] = deviceId;
    devices[deviceId] = true;
    return new { user_info = new { user_id = 1, user_name = "print_shop", user_nick_name = "打印店" }, access_token = access, refresh_token = refresh };
}

// every /file and /public call needs an access token this server issued that has not expired
app.Use(async (ctx, next) =>
{
    string path = ctx.Request.Path;
    string auth = ctx.Request.Headers.Authorization.ToString();
    if ((path.StartsWith("/file/") || path.StartsWith("/public/"))
        && !(auth.StartsWith("Bearer ") && accessTokens.TryGetValue(auth.Substring(7), out DateTime expired) && expired > DateTime.Now))
    {
        await ctx.Response.WriteAsJsonAsync(Fail(10004, "token已失效"));
        return;
    }
    await next();
});

app.Map("/login/request_scan_login", (HttpContext c) =>
{
    var scan = new Scan { uuid = NewId(), device_id = Param(c, "device_id"), expired = DateTime.Now.AddMinutes(3) };
    scans[scan.uuid] = scan;
    string url = baseUrl + "/login/scan?scan_uuid=" + scan.uuid;
    Console.WriteLine("scan link: " + url);
    return Ok(new { scan_id = scans.Count, scan.device_id, scan_uuid = scan.uuid, scan_code_url = url, expired_time = Time(scan.expired), create_time = Time(DateTime.Now), scan_login_status = "waiting" });
});

// stands in for the shop owner's phone scanning the code
app.Map("/login/scan", (HttpContext c) =>
{
    if (!scans.TryGetValue(Param(c, "scan_uuid"), out Scan scan) || scan.expired < DateTime.Now)
        return "二维码已过期或不存在";
    scan.authorized = true;
    return "已授权登录：打印店";
});

app.Map("/login/check_scan_login_status", (HttpContext c) =>
{
    if (!scans.TryGetValue(Param(c, "scan_uuid"), out Scan scan))
        return Fail(1, "二维码不存在");
    if (scan.expired < DateTime.Now)
        return Fail(1, "二维码已过期");
    if (!scan.authorized)
        return Fail(1, "等待扫码中......");
    scans.TryRemove(scan.uuid, out _);
    return Ok(IssueTokens(Param(c, "device_id")));
});

app.Map("/login/refreshtoken", (HttpContext c) =>
{
    if (!refreshTokens.TryRemove(Param(c, "refresh_token"), out string deviceId))
        return Fail(10005, "refresh_token无效");
    Console.WriteLine("token refreshed for device " + deviceId);
    return Ok(IssueTokens(deviceId));
});

app.Map("/file/get_my_target_files", () => Ok(files.OrderBy(f => f.Value.id).Select(f => new
{
    file_id = f.Value.id, file_size = f.Value.bytes.Length, file_name = f.Key, file_url = COS_HEAD + Uri.EscapeDataString(f.Key),
    target_user_name = "print_shop", upload_user_name = "customer", create_time = Time(f.Value.time), expired_time = Time(f.Value.time.AddDays(7))
})));

app.Map("/public/get_qcloud_config", () =>
{
    string id = "AKID" + NewId(), key = NewId(), token = NewId();
    long start = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), expired = start + 1800;
    cosCredentials[id] = (key, token, expired);
    return Ok(new { tmpSecretId = Encrypt(id), tmpSecretKey = Encrypt(key), sessionToken = Encrypt(token), startTime = start, expiredTime = expired });
});

app.Map("/public/latest_version", () => Ok(new
{
    version_id = 1, version_name = version, version_code = 1, version_desc = "打印快传 " + version, is_force = false,
    download_link = baseUrl + "/download/DranoRo-install.exe", create_time = Time(DateTime.Now)
}));
app.MapGet("/download/DranoRo-install.exe", () => Results.Bytes(Encoding.UTF8.GetBytes("DranoRo installer " + version), "application/octet-stream"));

app.Map("/file/get_my_qr_code", () => Ok(new { small_qr_code_url = baseUrl + "/shop/qrcode.png", big_qr_code_url = baseUrl + "/shop" }));
app.MapGet("/shop/qrcode.png", () =>
    Results.Bytes(new PngByteQRCode(new QRCodeGenerator().CreateQrCode(baseUrl + "/shop", QRCodeGenerator.ECCLevel.M)).GetGraphic(8), "image/png"));
app.MapGet("/shop", () => "打印快传 - 打印店\n发送文件：PUT " + baseUrl + "/cos/<文件名>\n");

// COS objects: the key is the raw path after /cos/, unescaped
string ObjectKey(HttpContext c) => Uri.UnescapeDataString(c.Features.Get<IHttpRequestFeature>().RawTarget.Split('?')[0].Substring("/cos/".Length));

// stands in for a customer's phone sending a file to the shop
app.MapPut("/cos/{**key}", async (HttpContext c) =>
{
    string key = ObjectKey(c);
    var body = new MemoryStream();
    await c.Request.Body.CopyToAsync(body);
    files[key] = (files.TryGetValue(key, out var old) ? old.id : files.Count + 1, body.ToArray(), DateTime.Now);
    foreach (string device in devices.Keys)
    {
        var message = new MqttApplicationMessageBuilder().WithTopic(device).WithPayload("{\"file_name\":\"" + key + "\"}")
            .WithQualityOfServiceLevel(MqttQualityOfServiceLevel.AtLeastOnce).Build();
        await mqtt.InjectApplicationMessage(new InjectedMqttApplicationMessage(message) { SenderClientId = "server" });
    }
    Console.WriteLine("file received: " + key + ", told " + devices.Count + " device(s)");
    return Results.Ok();
});

// serves an object only to a URL signed with credentials this server issued
app.MapGet("/cos/{**key}", (HttpContext c) =>
{
    string key = ObjectKey(c);
    var q = c.Request.Query;
    string keyTime = q["q-key-time"];
    string[] times = (keyTime ?? "0;0").Split(';');
    if (!files.TryGetValue(key, out var file) || !cosCredentials.TryGetValue(q["q-ak"].ToString(), out var credential)
        || credential.token != q["x-cos-security-token"] || long.Parse(times[1]) < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
        return Results.StatusCode(403);
    string headers = q["q-header-list"] == "host" ? "host=" + Uri.EscapeDataString(c.Request.Host.Value).ToLowerInvariant() : "";
    string httpString = "get\n/" + key + "\n\n" + headers + "\n";
    string stringToSign = "sha1\n" + q["q-sign-time"] + "\n" + Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes(httpString))) + "\n";
    if (Hmac(Hmac(credential.key, keyTime), stringToSign) != q["q-signature"])
        return Results.StatusCode(403);
    return Results.Bytes(file.bytes, "application/octet-stream");
});

Console.WriteLine("printtransfer stand-in server on " + baseUrl + ", MQTT broker on 127.0.0.1:1883");
app.Run(baseUrl);

class Scan
{
    public string uuid;
    public string device_id;
    public DateTime expired;
    public bool authorized;
}
