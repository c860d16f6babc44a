namespace Talnelia.Bim360.Forge.Dto.ApiObjects
{
    /// <summary>
    /// Media types a listing is filtered on; a filter sends each value's name. The values come from
    /// the constant table.
    /// </summary>
    public enum MediaTypes
    {
    }
}
