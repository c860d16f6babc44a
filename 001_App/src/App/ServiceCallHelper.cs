/*
 * Sends a signed request to a caller-supplied URL with the given credentials and returns the raw
 * response.
 */
using App;
using Talnelia.Bim360.Glue.Enumerations;
using WelvaVia.Logging;
#pragma warning disable CS1591, CS0105, CS0108
namespace App
{
   internal sealed class ServiceCallHelper : ServiceBase, IServiceCall
{
    public ServiceCallHelper(Logger logger)
    :
    base(logger)
    {
}
public static ApiResponse2 ExecuteRequest(IApiCredentials session, string url)
{
    var request =
    new BimRequest(session, url);
request.BuildSignedUrl(StringTable.Get(283063),
"",
StringTable.Get(218757),
ConstantTable.Get(72764) != 0,
ConstantTable.Get(72768) != 0);
// Nothing here checks the status or deserializes, so callers must inspect the returned response
// themselves.
return
ServiceBase.SendRequest(request, ConstantTable.Get(72772),
ConstantTable.Get(72776));
}
}
}
