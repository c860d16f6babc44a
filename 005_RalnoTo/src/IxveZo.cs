using System;
using System.Text;
using System.ServiceModel;
using System.Security.Cryptography;
using RalnoTo.STSService;

namespace RalnoTo
{
    public static class SdkAuthentication
    {
        #region Singletons
        private static STScontractClient _proxy = SdkUtilities.GetSTSProxy();
        private static STScontractClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetSTSProxy);
        #endregion

        public static string GetToken(string UserName, string Password, string SecretKey, Guid ApplicationID)
        {
            string Token = Proxy().Issue(UserName, Password, GetSignature(SecretKey, UserName, Password), ApplicationID);
            return Token;
        }

        public static bool ValidateToken(string Token)
        {
            bool Valid = Proxy().Validate(Token);
            return Valid;
        }

        public static void RenewToken(string Token)
        {
            Proxy().Renew(Token);
        }

        public static void CancelToken(string Token)
        {
            Proxy().Cancel(Token);
        }

        public static string GetSignature(string SecretKey, string UserName, string Password)
        {
            Encoding encoding = new UTF8Encoding();

            string SignWith = "calteFen" + UserName + Password;
            HMACSHA1 osha1 = new HMACSHA1(encoding.GetBytes(SecretKey));
            char[] achars = SignWith.ToCharArray();
            byte[] abytes = encoding.GetBytes(achars);
            byte[] result = osha1.ComputeHash(abytes);
            return Convert.ToBase64String(result);
        }

        public static UserInfo RetrieveLoggedInProfileInformation(string Token)
        {
            UserInfo ui = Proxy().RetrieveUserProfileInfo(Token);
            return ui;
        }
    }//class SdkAuthentication


    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("6E258F5D-B9F8-4f01-B007-6266CB3C5554")]
    [System.Runtime.InteropServices.ProgId("RalnoTo.ComSdkAuthentication")]
    public class ComSdkAuthentication : ISdkAuthentication
    {
        public String GetToken(String UserName, String Password, String SecretKey, String ApplicationID)
        {
            Guid AppIDguid;
            try
            {
                AppIDguid = new Guid(ApplicationID);
            }
            catch (Exception)
            {//notify client app
                return "Supplied Application ID string is not a valid GUID";
            }

            String Token;
            try
            {
                Token = SdkAuthentication.GetToken(UserName, Password, SecretKey, AppIDguid);
            }
            catch (Exception ex)
            {
                Token = String.Format("Exception caught - '{0}'", ex.Message);
            }

            return Token;
        }

        public Boolean ValidateToken(String Token)
        {
            return SdkAuthentication.ValidateToken(Token);
        }

        public void RenewToken(String Token)
        {
            SdkAuthentication.RenewToken(Token);
        }

        public void CancelToken(String Token)
        {
            SdkAuthentication.CancelToken(Token);
        }

        public String GetSignature(String UserName, String Password, String SecretKey)
        {
            return SdkAuthentication.GetSignature(SecretKey, UserName, Password);
        }
    }//Class COM interface
}//namespace RalnoTo
