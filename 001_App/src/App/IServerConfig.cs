using Talnelia.Bim360.Glue.Enumerations;

namespace App
{
    /// <summary>
    /// Server-region part of the fluent builders: the location is kept and ApplyServerLocation
    /// returns the builder so calls can be chained.
    /// </summary>
    internal interface IServerConfig<T>
    {
        ApiServerLocation ServerLocation { get; set; }

        T ApplyServerLocation(ApiServerLocation serverLocation);
    }
}
