/*
 * Signs and sends login and logout requests through ServiceBase and keeps the last request objects
 * and the parsed login reply as properties. Login stores the deserialized reply only when the
 * status code matches a table value. Logout sends its request only while that reply is set, so a
 * successful Login must come first. Both run inside RequestHelper.RunSafely.
 */
using App;
using Talnelia.Bim360.Glue.Dto.Response.V1;
using Talnelia.Bim360.Glue.Enumerations;
using WelvaVia.Logging;
#pragma warning disable CS1591, CS0105, CS0108
namespace App
{
   internal sealed class AuthService : ServiceBase, ISessionGateway, IAuthContract
{
    private PasswordSignedRequest loginCallDto;
    private SignedRequest2 logoutCallDto;
    private LoginResponseDto_V1 loginResponse;
    public AuthService(Logger logger)
    : base(logger)
    {
    }
    public PasswordSignedRequest LoginCallDto
    {
    get
    {
    return loginCallDto;
    }
    set
    {
    loginCallDto = value;
    }
    }
    public SignedRequest2 LogoutCallDto
    {
    get
    {
    return logoutCallDto;
    }
    set
    {
    logoutCallDto = value;
    }
    }
    public LoginResponseDto_V1 LoginResponse
    {
    get
    {
    return loginResponse;
    }
    set
    {
    loginResponse = value;
    }
    }
    public ApiResponse2 Login(BasicCredentials session)
    {
    return RequestHelper.RunSafely(() =>
       {
           this.LoginCallDto = new PasswordSignedRequest(session);
           this.LoginCallDto.BuildSignedUrl(StringTable.Get(338527), "",
                   StringTable.Get(133338),
                   ConstantTable.Get(89536) != 0,
                   ConstantTable.Get(89540) != 0);
       var response =
       ServiceBase.SendRequest(this.LoginCallDto, ConstantTable.Get(89544), ConstantTable.Get(89548));

       // The body is deserialized only on the expected status; on any other status LoginResponse
       // keeps whatever it held before, and the raw response is returned either way.
       if ((int)ApiResponse2StatusCodeReader.Call(response) == ConstantTable
       .Get(89552))
       {
       var serializer =
       RequestHelper.CreateSerializer();
       this.LoginResponse = serializer
       .Deserialize<LoginResponseDto_V1>(ResponseContentReader
       .Call(response));
       }

       return response;
       });
}
public ApiResponse2 Logout(IApiCredentials session)
{
    var response =
    RequestHelper.RunSafely(() =>
          {
          LogoutCallDto = new SignedRequest2(session);
          ApiResponse2 result;
                // A null LoginResponse means no successful login is recorded, so nothing is sent
                // and the fallback response below is returned.
                if (LoginResponse != null)
                {
            LogoutCallDto.BuildSignedUrl(
             StringTable.Get(338562),
             "",
             StringTable.Get(133338),
             ConstantTable.Get(89556) != 0, ConstantTable.Get(89560) != 0);
            result = ServiceBase.SendRequest(LogoutCallDto, ConstantTable.Get(89564), ConstantTable
                            .Get(89568));
            if ((int)ApiResponse2StatusCodeReader.Call(result) == ConstantTable.Get(89572))
            {
            // A successful logout resets the stored login reply to LoginResponseHolder.Value, and
            // that value decides whether a later Logout sends anything.
            LoginResponse = LoginResponseHolder.Value;
            return result;
            }
            }

            // Reached when there is no login reply or the logout status did not match; in the
            // second case the server response is dropped and only this message-bearing response is
            // returned.
            var notLoggedIn = new ApiResponse2();
            ApiResponse2MessageSetter.Call(notLoggedIn, StringTable.Get(338599));
result = notLoggedIn;
return result;
});
    return response;
    }
}
}
