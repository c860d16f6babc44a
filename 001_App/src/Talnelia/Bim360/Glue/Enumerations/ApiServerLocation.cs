namespace Talnelia.Bim360.Glue.Enumerations
{
    /// <summary>
    /// Data centre of a Glue account.
    /// </summary>
    public enum ApiServerLocation
    {
        US = 0,
        EMEA = 1
    }
}
