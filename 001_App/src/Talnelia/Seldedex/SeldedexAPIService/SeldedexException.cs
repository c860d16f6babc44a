namespace Talnelia.Seldedex.SeldedexAPIService
{
    using System;

    /// <summary>
    /// A request to the document service failed or its reply could not be used.
    /// </summary>
    public class SeldedexException : Exception
    {
        public SeldedexException(string message) : base(message) { }
    }
}
