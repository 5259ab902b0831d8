namespace printtransfer.http.bean
{
    //扫码数据结构
    public class ScanInfo
    {
        //扫码对象
        public int scan_id { get; set; }

        //扫码设备标识
        public string device_id { get; set; } = "";

        //扫码UUID
        public string scan_uuid { get; set; } = "";

        //扫码链接
        public string scan_code_url { get; set; } = "";

        //过期时间
        public string expired_time { get; set; } = "";

        //生成时间
        public string create_time { get; set; } = "";


        //扫码后的授权用户名
        public string user_name { get; set; } = "";

        //扫码授权状态
        public string scan_login_status { get; set; } = "";

        //授权时间
        public string auth_time { get; set; } = "";


    }
}
