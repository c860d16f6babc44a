namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// Which name of a connection's settings is missing.
    /// </summary>
    public enum NameValidationError
    {
        None,
        MissingConnectionId,
        MissingDisplayName
    }

    /// <summary>
    /// Outcome of checking a connection's names.
    /// </summary>
    public sealed class NameValidationResult
    {
        public bool IsValid => ErrorCode == NameValidationError.None;

        public NameValidationError ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Checks the names a bridge keeps a connection under before it connects.
    /// </summary>
    public static class ValidationHelper
    {
        /// <summary>
        /// The connection id is checked first, then the display name; the first one missing is
        /// reported.
        /// </summary>
        public static NameValidationResult ValidateNames(PlatformConnectionSettings settings)
        {
            if (string.IsNullOrWhiteSpace(settings.ConnectionId))
            {
                return new NameValidationResult { ErrorCode = NameValidationError.MissingConnectionId, ErrorMessage = "The connection has no id." };
            }
            if (string.IsNullOrWhiteSpace(settings.DisplayName))
            {
                return new NameValidationResult { ErrorCode = NameValidationError.MissingDisplayName, ErrorMessage = "The connection has no name." };
            }
            return new NameValidationResult();
        }
    }
}
