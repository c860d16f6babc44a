namespace App
{
	internal interface ISessionGateway : IAuthContract
	{
		/// <summary>
		/// The login request is password-signed, while logout below uses a SignedRequest2; both are
		/// settable.
		/// </summary>
		PasswordSignedRequest LoginCallDto
		{
			get;
			set;
		}

		SignedRequest2 LogoutCallDto
		{
			get;
			set;
		}

		Talnelia.Bim360.Glue.Dto.Response.V1.LoginResponseDto_V1 LoginResponse
		{
			get;
			set;
		}

		/// <summary>
		/// Login takes BasicCredentials, whereas Logout takes any IApiCredentials; both return
		/// ApiResponse2.
		/// </summary>
		ApiResponse2 Login(BasicCredentials credentials);

		ApiResponse2 Logout(IApiCredentials credentials);
	}
}
