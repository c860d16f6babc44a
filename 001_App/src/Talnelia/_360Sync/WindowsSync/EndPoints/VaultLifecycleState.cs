namespace Talnelia._360Sync.WindowsSync.EndPoints
{
    /// <summary>
    /// Represents a lifecycle state from the vault.
    /// </summary>
    public class VaultLifecycleState
    {
        /// <summary>
        /// The display name of the lifecycle state.
        /// </summary>
        public string DisplayText { get; set; }

        /// <summary>
        /// The lifecycle definition ID this state belongs to.
        /// </summary>
        public long LifecycleDefinitionId { get; set; }

        /// <summary>
        /// The lifecycle state name.
        /// </summary>
        public string LifecycleStateName { get; set; }
    }
}
