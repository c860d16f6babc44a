/*
 * Wraps a Windows account as a comparable, disposable value keyed by its security identifier, and
 * adds a Regex subclass built from wildcard patterns. The UserIdentity2 constructor resolves a SID
 * string or account name in one of three ways: through a logon-session token, through a direct
 * WindowsIdentity lookup, or, failing both, by keeping only a SID translated from an NTAccount.
 * Equality and hashing use only the stored SID, so instances built from different spellings of one
 * account compare equal. GlobRegex passes its pattern through ConvertWildcard before the base
 * Regex constructor sees it.
 */
using System;
using System.Security.Principal;

namespace App
{
    sealed partial class UserIdentity2 : IEquatable<UserIdentity2>, IDisposable
    {
        #region Properties.
        SecurityIdentifier _sid;
        WindowsIdentity _identity;

    /// <summary>
    /// Null and empty input are treated alike and yield the shared anonymous identity. Exceptions
    /// in the token path and the NTAccount path are swallowed, leaving Identity, and possibly _sid,
    /// null instead of failing construction.
    /// </summary>
    public UserIdentity2(
            String sidOrAccountName = null)
        {
            if (string.IsNullOrEmpty(sidOrAccountName))
            {
                sidOrAccountName = null;
            }

           // Anonymous is matched either by its bare name, compared invariant-culture
           // case-insensitively, or by the GetQualifiedName form, compared ordinally.
           if (sidOrAccountName == null || string.Equals(AnonymousIdentity.Name, sidOrAccountName, StringComparison.InvariantCultureIgnoreCase) ||
            string.Equals(GetQualifiedName(AnonymousIdentity.Name), sidOrAccountName, StringComparison.OrdinalIgnoreCase))
            {
                // This shares the static anonymous identity, so Dispose on this instance leaves
                // that object intact for every other anonymous instance.
                Identity = AnonymousIdentity;
                _sid = Identity.User;
            }
           else if (sidOrAccountName.StartsWith(StringTable2.Get(47612)))
            {
               // Input carrying the first prefix and also the second one skips the logon-token
               // attempt and falls through to the checks below.
               if (!sidOrAccountName.StartsWith(StringTable2.Get(202591)))
                {
                    try
                    {
                        using (LogonNative.LogonSession logon = new LogonNative.LogonSession(null, IntPtr.Zero))
                        {   
                            Identity = new WindowsIdentity(logon.GetUserToken(sidOrAccountName));
                            _sid = Identity.User;
                        }
                    }
                    catch { }
                }
           }

           // Reached whenever no branch above set Identity, including when the token attempt
           // threw.
           if (Identity == null)
            {
               if (sidOrAccountName != null)
                {
                   if (sidOrAccountName.StartsWith(StringTable2.Get(112904)))
                    {
                        Identity = new WindowsIdentity(sidOrAccountName);
                        _sid = Identity.User;
   }
                }

                // In this last resort only _sid is filled, so IsAdministrator and IsAnonymous
                // report false, while SidString, IsSystem, AccountName and equality still work
                // from the SID.
                if (Identity == null && sidOrAccountName != null)
                {
                    var ntAccount = new NTAccount(sidOrAccountName);

                   try
                    {
                        _sid = (SecurityIdentifier)ntAccount.Translate(
                                typeof(SecurityIdentifier));
                    }
                    catch
                    {
                    }
               }
            }
        }

        /// <summary>
        /// identity must be non-null, because _sid is read from identity.User.
        /// </summary>
        internal UserIdentity2(WindowsIdentity identity)
        {
            Identity = identity;
            _sid = identity.User;
        }

        static readonly WindowsIdentity AnonymousIdentity = WindowsIdentity.GetAnonymous();
        /// <summary>
        /// Each read creates a new wrapper around the same static identity, which Dispose skips.
        /// </summary>
        public static UserIdentity2 Anonymous => new UserIdentity2(AnonymousIdentity);

       public WindowsIdentity Identity
        {
            get => _identity;
           private set => _identity = value;
        }

        public Boolean IsSystem
        {
            get
            {
               if (_sid != null)
                {
                   return _sid.IsWellKnown(WellKnownSidType.LocalSystemSid);
               }

                return false;
            }
        }

        public Boolean IsAdministrator
        {
            get
            {
                WindowsIdentity windowsIdentity = Identity;
                if (windowsIdentity == null)
                    return false;
               return new WindowsPrincipal(windowsIdentity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        public Boolean IsAnonymous
        {
            get
            {
               WindowsIdentity windowsIdentity = Identity;
               // Compares by SID, so a separate WindowsIdentity for the anonymous account also
               // counts.
               if (windowsIdentity != null)
                    return Equals(windowsIdentity.User, AnonymousIdentity.User);
               return false;
            }
        }

        public String SidString
        {
            get
            {
                SecurityIdentifier securityIdentifier = _sid;
                return securityIdentifier?.Value;
            }
        }

        /// <summary>
        /// Prefers the identity's Name. Without one, it translates the stored SID to an account,
        /// and returns null when there is no SID.
        /// </summary>
        public String AccountName
        {
            get
            {
                WindowsIdentity windowsIdentity = Identity;
                String name = windowsIdentity != null ? windowsIdentity.Name : null;
                if (name == null)
                {
                   SecurityIdentifier securityIdentifier = _sid;
                   NTAccount account = ((securityIdentifier != null) ? securityIdentifier.Translate(typeof(NTAccount)) : null) as NTAccount;
                   if (account == null)
                    {
                        return null;
                   }

                    name = account.Value;
                }

                return name;
            }
        }

       /// <summary>
       /// Translates the SID to an account name first, then resolves that name through the string
       /// constructor, so an unmapped SID makes Translate throw here.
       /// </summary>
       public static UserIdentity2 FromSidString(String sidString)
        {
            return new UserIdentity2(((NTAccount)new SecurityIdentifier(sidString).Translate(typeof(NTAccount))).Value);
        }

        public void Dispose()
        {
            if (Identity == null || ReferenceEquals(Identity, AnonymousIdentity))
            {
               return;
            }

           Identity.Dispose();
        }
        #endregion

        #region Overrides.
        /// <summary>
        /// Accepts another UserIdentity2, a WindowsIdentity compared by SID, or a string resolved
        /// through the constructor. Anything else, a SID-less instance or a failed string
        /// resolution falls back to reference equality.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            var securityOwner = obj as UserIdentity2;

            if (securityOwner != null)
            {
                return Equals(securityOwner);
            }

            var windowsIdentity = obj as WindowsIdentity;

            if (windowsIdentity != null)
            {
                if (_sid != null)
                {
                    return Equals(_sid, windowsIdentity.User);
                }
            }

            try
            {
                var accountName = obj as String;

                if (accountName != null)
                {
                    return Equals(new UserIdentity2(accountName));
                }
            }
            catch { }

            return base.Equals(obj);
        }

        public Boolean Equals(UserIdentity2 other)
        {
           // An instance with no SID compares unequal to every UserIdentity2, itself included.
           if (other == null || _sid == null)
            {
               return false;
            }

            return Equals(_sid, other._sid);
        }

        public override Int32 GetHashCode()
        {
            if (_sid == null)
            {
                return 0;
            }

            return _sid.GetHashCode();
        }
        #endregion
    }
}


namespace App
{
   using System.Text.RegularExpressions;

    sealed class GlobRegex : Regex
    {
       public GlobRegex([RegularExpression] String pattern, RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace)
          : base(ConvertWildcard(pattern), options)
        {
        }

        /// <summary>
        /// Escape first neutralizes every regex metacharacter, so only the escaped sequences
        /// replaced below regain a meaning. The replacements run in this fixed order, and the
        /// result is wrapped between two fixed table strings.
        /// </summary>
        public static string ConvertWildcard([RegularExpression] String pattern)
        {
            String converted = Escape(pattern);
            converted = converted.Replace(StringTable2.Get(202618), StringTable2.Get(129066));
            converted = converted.Replace(StringTable2.Get(202641), StringTable2.Get(129061));
            converted = converted.Replace(StringTable2.Get(202658), StringTable2.Get(10361));

            converted = converted.Replace(StringTable2.Get(202681), StringTable2.Get(129071));

            return string.Concat(StringTable2.Get(42189), converted.Replace(StringTable2.Get(202698), StringTable2.Get(62819)), StringTable2.Get(202715));

        }

    }

}
