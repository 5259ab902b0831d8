/*
 * Data holder for a version record read from JSON. String fields default to empty rather than
 * null; numbers default to zero and is_force to false.
 */
namespace printtransfer.http.bean
{

    public class MyVersionInfo
    {
        public int version_id { get; set; }
        public string version_name { get; set; } = "";
        public int version_code { get; set; }
        public string version_desc { get; set; } = "";
        public bool is_force { get; set; }
        public string download_link { get; set; } = "";
        public string create_time { get; set; } = "";

    }
}
