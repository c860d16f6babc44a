namespace App
{
    /// <summary>
    /// Marks the helper that sends a plain signed call.
    /// </summary>
    internal interface IServiceCall
    {
    }
}
