/*
 * Describes one cloud-held file: its id, size, name, download URL, the notes and user names of
 * sender and receiver, and its expiry and upload times. Every string field starts empty, so a
 * fresh object holds no null text.
 */
namespace printtransfer.http.bean
{
    /**
     * 文件的相关信息
     */
    public class MyFileInfo
    {


        public int file_id { get; set; }

        public long file_size { get; set; }


        //文件名字
        public string file_name { get; set; } = "";

        //文件在云端的访问地址
        public string file_url { get; set; } = "";

        //文件的接受者附言
        public string file_target_desc { get; set; } = "";

        //文件的上传者附言
        public string file_upload_desc { get; set; } = "";

        //文件的接受者用户名
        public string target_user_name { get; set; } = "";

        //文件的上传者用户名
        public string upload_user_name { get; set; } = "";

        //过期时间
        public string expired_time { get; set; } = "";

        //上传时间
        public string create_time { get; set; } = "";

    }
}
