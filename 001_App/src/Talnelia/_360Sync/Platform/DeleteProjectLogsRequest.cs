/*
 * Carries two strings, a configuration id and a display name, through plain get/set properties
 * with no checks.
 */
namespace Talnelia._360Sync.Platform
{
    public class DeleteProjectLogsRequest
    {
        #region Private Fields

        private string ConfigId;
        private string displayName;

        #endregion Private Fields

        #region Public Constructors

        public DeleteProjectLogsRequest()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// ConfigurationId reads and writes the field named ConfigId, so the property and field
        /// names differ; rename them together.
        /// </summary>
        public string ConfigurationId
        {
            get { return ConfigId; }
            set { ConfigId = value; }
        }

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        #endregion Public Properties
    }
}
