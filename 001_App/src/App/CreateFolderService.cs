/*
 * Builds a signed create-folder request from credentials and three caller strings, sends it
 * through ServiceBase and deserializes the reply into CreateFolderResponseDto, which is also the
 * return value. The last request and reply stay available as properties until the next call
 * changes them.
 */
using App;
using Talnelia.Bim360.Glue.Dto.Response.V1;
using Talnelia.Bim360.Glue.Enumerations;
using WelvaVia.Logging;
#pragma warning disable CS1591, CS0105, CS0108
namespace App
{
   internal sealed class CreateFolderService : ServiceBase, IFolderService
{
    private CreateFolderCall createFolderCallDto;
    private CreateFolderResponseDto_V1 createFolderResponseDto;
    public CreateFolderService(Logger logger)
    : base(logger)
    {
    }
    public CreateFolderCall CreateFolderCallDto
    {
    get
    {
    return createFolderCallDto;
    }
    set
    {
    createFolderCallDto = value;
    }
    }
    public CreateFolderResponseDto_V1 CreateFolderResponseDto
    {
    get
    {
    return createFolderResponseDto;
    }
    set
    {
    createFolderResponseDto = value;
    }
    }
    public CreateFolderResponseDto_V1 CreateFolder(IApiCredentials credentials, string first,
    string second, string third)
    {
    // Null credentials return null before any request is built, and both stored properties keep
    // their values from the previous call.
    if (credentials == null)
    return null;
    CreateFolderCallDto = new CreateFolderCall(credentials);
// The three caller strings go into the signed URL in the order given, after the table strings and
// before the two flag values.
CreateFolderCallDto
.BuildSignedUrl(StringTable.Get(283090),
 "",
 StringTable.Get(133338),
 first,
 second,
 third,
 ConstantTable.Get(72780) != 0,
 ConstantTable.Get(72784) != 0);

var response =
ServiceBase.SendRequest(CreateFolderCallDto, ConstantTable.Get(72788),
ConstantTable.Get(72792));

// Only a matching status code stores a response; otherwise the stored response is cleared and
// null is returned.
if ((int)ApiResponse2StatusCodeReader.Call(response) == ConstantTable.Get(72796))
{
    var serializer =
    RequestHelper.CreateSerializer();
CreateFolderResponseDto =
    serializer.Deserialize<CreateFolderResponseDto_V1>(ResponseContentReader
               .Call(response));
}
else
{
CreateFolderResponseDto = null;
}

return CreateFolderResponseDto;
}
}
}
