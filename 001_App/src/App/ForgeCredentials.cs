/*
 * Holds one set of credentials: a client identity, a secret kept as a SecureString, the current
 * session, and granted permission flags, and it turns those flags into a scope string. GetScope
 * tests four fixed PermissionScope values against the permissions read from this instance. It
 * collects the name paired with each granted value and joins the names with a single separator.
 */
namespace App
{
    internal sealed class ForgeCredentials
    {
        private string clientId;
        private System.Security.SecureString clientSecret;
        private AuthSession token;

        public string ClientId
        {
            get
            {
                return clientId;
            }
            internal set
            {
                clientId = value;
            }
        }

        internal System.Security.SecureString ClientSecret
        {
            get
            {
                return clientSecret;
            }
            set
            {
                clientSecret = value;
            }
        }

        public AuthSession Token
        {
            get
            {
                return token;
            }
            set
            {
                token = value;
            }
        }

        public Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope Permissions { get; internal set; }
        public Talnelia.Bim360.Forge.Dto.Credentials.AuthenticationType AuthType { get; internal set; }

        public string GetScope()
        {
            // The order of the calls below fixes the order of names in the result. A scope that is
            // not granted adds nothing, so with no grants the join gets an empty list.
            var scopes = StringListFactory.Invoke();
            AddScopeIfGranted((Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope)FeatureFlags.Get(66736),
                StringTable2.Get(251555), ref scopes);
            AddScopeIfGranted((Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope)FeatureFlags.Get(66740),
                StringTable2.Get(251578), ref scopes);
            AddScopeIfGranted((Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope)FeatureFlags.Get(66744),
                StringTable2.Get(251599), ref scopes);
            AddScopeIfGranted((Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope)FeatureFlags.Get(66748), StringTable2.Get(251624), ref scopes);
            // The separator is passed through ValueEncoder before joining. If only the first and
            // third scopes are granted, the result is those two names with one separator between
            // them.
            return StringSequenceJoiner.Invoke(ValueEncoder.Invoke(StringTable2.Get(23353)), scopes);
        }

        /// <summary>
        /// The list is taken by ref but is only appended to; the list object itself is never
        /// replaced here.
        /// </summary>
        private void AddScopeIfGranted(Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope scope, string scopeName, ref System.Collections.Generic.List<string> scopes)
        {
            // A scope counts as granted when EnumFlagChecker reports it set in the permissions
            // read from this instance.
            if (EnumFlagChecker.Invoke(ForgePermissionsReader.Invoke(this), scope))
            {
                ListAdder.Invoke(scopes, scopeName);
            }
        }
    }
}
