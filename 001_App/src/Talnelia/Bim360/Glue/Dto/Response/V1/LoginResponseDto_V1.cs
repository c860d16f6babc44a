/*
 * Holds a login reply: the auth token, plus the user, account and account host it belongs to.
 */
using System;

namespace Talnelia.Bim360.Glue.Dto.Response.V1
{
    [Serializable]
    internal sealed class LoginResponseDto_V1
    {
        public LoginResponseDto_V1()
        {
        }
        public string auth_token { get; set; }
        public string user_id { get; set; }
        public string account_id { get; set; }
        public string account_hostname { get; set; }
    }
}
