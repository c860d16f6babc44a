/*
 * Holds a release's version, download link and release notes as three settable strings with no
 * checks, so each stays null until assigned.
 */
namespace Talnelia._360Sync.Platform
{
    public class AppReleaseDTO
    {
        #region Private Fields

        private string appVersion;
        private string downloadLink;
        private string releaseNotes;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// The empty public constructor sets no field; any code that builds an instance without
        /// arguments depends on it.
        /// </summary>
        public AppReleaseDTO()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public string AppVersion
        {
            get { return appVersion; }
            set { appVersion = value; }
        }

        public string DownloadLink
        {
            get { return downloadLink; }
            set { downloadLink = value; }
        }

        public string ReleaseNotes
        {
            get { return releaseNotes; }
            set { releaseNotes = value; }
        }

        #endregion Public Properties
    }
}
