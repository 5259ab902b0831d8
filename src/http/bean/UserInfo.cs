/*
 * Holds one user's account record: id, admin flag, status code, names, contact details, avatar,
 * description and a password field. String members start empty, so a partly filled record reads as
 * empty text rather than null.
 */
namespace printtransfer.http.bean
{
    public class UserInfo
    {
        //用户ID
        public int user_id { get; set; }

        //是否管理员
        public bool is_admin { get; set; }

        //用户状态
        public int status { get; set; }

        //用户名
        public string user_name { get; set; } = "";

        //微信唯一标识
        public string wx_openid { get; set; } = "";

        //手机号
        public string user_mobile { get; set; } = "";

        //用户密码
        public string user_pwd { get; set; } = "";

        //用户昵称
        public string user_nick_name { get; set; } = "";

        //用户头像
        public string user_head { get; set; } = "";

        //邮箱对象
        public string email { get; set; } = "";

        //用户描述
        public string user_desc { get; set; } = "";



    }
}
