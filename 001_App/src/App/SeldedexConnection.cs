namespace App
{
    /// <summary>
    /// A signed-in session with the document service and the workspace, folder and document
    /// clients that work through it. Connect must succeed before the clients are used; they stay
    /// null until then.
    /// </summary>
    internal sealed class SeldedexConnection
    {
        /// <summary>
        /// The account the connection signs in with.
        /// </summary>
        internal sealed class LoginInfo
        {
            public string UserName { get; set; }

            public string Password { get; set; }
        }

        public LoginInfo Login { get; set; }

        public UserSession Session { get; private set; }

        public WorkspaceService Workspaces { get; private set; }

        public FolderService Folders { get; private set; }

        public SeldedexDocumentClient Documents { get; private set; }

        /// <summary>
        /// Signs in; only when the service accepts the account are the clients made for the
        /// session. A refused login leaves them null and returns false.
        /// </summary>
        public bool Connect()
        {
            Session = new UserSession(Login?.UserName, Login?.Password);
            if (Session.User == null)
            {
                return false;
            }
            Workspaces = new WorkspaceService(Session.User);
            Folders = new FolderService(Session.User.SessionId);
            Documents = new SeldedexDocumentClient(Session.User.SessionId);
            return true;
        }

        public bool IsValid() => Session?.User != null;

        /// <summary>
        /// Ends the session at the end of a run; false when there is none to end.
        /// </summary>
        public bool HasChanges()
        {
            if (!IsValid())
            {
                return false;
            }
            new SeldedexAuthService().Logout(Session.User.SessionId);
            return true;
        }
    }
}
