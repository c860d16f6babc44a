namespace App
{
    /// <summary>
    /// Marks the service-call contracts that run with a signed-in account.
    /// </summary>
    internal interface IAuthContract
    {
    }
}
