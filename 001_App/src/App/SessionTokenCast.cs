namespace App
{
    internal sealed class SessionTokenCast
    {
        /// <summary>
        /// Hard cast: throws InvalidCastException if the object is not an AuthSession.
        /// </summary>
        internal static AuthSession Cast(object value) => (AuthSession)value;
    }
}
