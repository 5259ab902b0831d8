/*
 * Carries the user record and the access and refresh token pair returned by a login call.
 */
namespace printtransfer.http.bean
{
    public class LoginResultData
    {

        public UserInfo user_info { get; set; }
        public string access_token { get; set; } = "";
        public string refresh_token { get; set; } = "";
    }
}
