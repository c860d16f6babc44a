namespace App
{
    internal sealed class SessionTokenCast
    {
        /// <summary>
        /// Hard cast: throws InvalidCastException if the object is not a SessionToken.
        /// </summary>
        internal static SessionToken Cast(object value) => (SessionToken)value;
    }
}
