namespace Talnelia.Bim360.Glue.Enumerations
{
    /// <summary>
    /// How the post parameters of an upload are written into the request body; the values come
    /// from the constant table.
    /// </summary>
    public enum PostDataParamType
    {
    }
}
