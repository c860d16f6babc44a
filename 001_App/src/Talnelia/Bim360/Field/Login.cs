using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// Reply to a ticket login.
    /// </summary>
    [Serializable]
    internal sealed class Login
    {
        public string apiTicket { get; set; }
        public string UserId { get; set; }
    }
}
