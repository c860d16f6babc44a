/*
 * Defines three small immutable generic holders, for a user's license details, a user's
 * daily-summary preference and an update-availability flag, plus a helper that cuts a string at a
 * marker character. Each holder takes every value in its constructor and exposes it through a
 * read-only property. Each also compares, hashes and prints itself field by field, using the
 * default equality comparer for each type argument. The numeric constants, array slots and format
 * strings are read from ConstantTable and StringTable, so the same lookup pattern repeats across
 * all three holders.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace App
{
    /// <summary>
    /// Holds five values of independent type arguments. Two instances are equal when all five
    /// fields match under their default comparers, so instances with identical contents are
    /// interchangeable as dictionary keys.
    /// </summary>
    internal sealed class UserLicense<TUserId, TUserName, TCompanyId, TLicenseCustomData, TVersionUsed>
    {
        /// <summary>
        /// The backing fields are hidden from the debugger, so a debugger shows only the public
        /// properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TUserId userId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TUserName userName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TCompanyId companyId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TLicenseCustomData licenseCustomData;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TVersionUsed versionUsed;

        [DebuggerHidden]
        public UserLicense(TUserId UserId, TUserName UserName, TCompanyId CompanyId, TLicenseCustomData LicenseCustomData, TVersionUsed VersionUsed)
        {
            userId = UserId;
            userName = UserName;
            companyId = CompanyId;
            licenseCustomData = LicenseCustomData;
            versionUsed = VersionUsed;
        }

        public TUserId UserId
        {
            get
            {
                return userId;
            }
        }

        public TUserName UserName
        {
            get
            {
                return userName;
            }
        }

        public TCompanyId CompanyId
        {
            get
            {
                return companyId;
            }
        }

        public TLicenseCustomData LicenseCustomData
        {
            get
            {
                return licenseCustomData;
            }
        }

        public TVersionUsed VersionUsed
        {
            get
            {
                return versionUsed;
            }
        }

        [DebuggerHidden]
        public override bool Equals(object value)
        {
            // The `as` cast yields null when value is null or of another type, including a
            // UserLicense closed over different type arguments.
            UserLicense<TUserId, TUserName, TCompanyId, TLicenseCustomData, TVersionUsed> other = value as UserLicense<TUserId, TUserName, TCompanyId, TLicenseCustomData, TVersionUsed>;
            // The casts to object make this a reference comparison. Comparing an instance with
            // itself therefore returns the ConstantTable.Get(156) result without checking any
            // field.
            if ((object)this != (object)other)
            {
                if (other != null)
                {
                    // Fields are checked in declaration order, and the first mismatch drops to the
                    // shared result below. Only when the first four match does the version
                    // comparison decide the outcome.
                    if (EqualityComparer<TUserId>.Default.Equals(userId, other.userId))
                    {
                        if (EqualityComparer<TUserName>.Default.Equals(userName, other.userName) && EqualityComparer<TCompanyId>.Default.Equals(companyId, other.companyId))
                        {
                            if (EqualityComparer<TLicenseCustomData>.Default.Equals(licenseCustomData, other.licenseCustomData))
                            {
                                return EqualityComparer<TVersionUsed>.Default.Equals(versionUsed, other.versionUsed);
                            }
                        }
                    }
                }
                // A null argument, a wrong type and any field mismatch all land here.
                return ConstantTable.Get(152) != 0;
            }
            return ConstantTable.Get(156) != 0;
        }

        [DebuggerHidden]
        public override int GetHashCode()
        {
            // The hash starts from the product of two table constants. For each field in
            // declaration order, the running value is multiplied by a table constant and the
            // field's hash is added. With seed s, multiplier m and field hashes a and b, the first
            // two steps give (s·m + a)·m′ + b. Because field order changes the result, equal
            // fields in different positions rarely collide.
            return ((((ConstantTable.Get(160) * ConstantTable.Get(164) + EqualityComparer<TUserId>.Default.GetHashCode(userId)) * ConstantTable.Get(168) + EqualityComparer<TUserName>.Default.GetHashCode(userName)) * ConstantTable.Get(172) + EqualityComparer<TCompanyId>.Default.GetHashCode(companyId)) * ConstantTable.Get(176) + EqualityComparer<TLicenseCustomData>.Default.GetHashCode(licenseCustomData)) * ConstantTable.Get(180) + EqualityComparer<TVersionUsed>.Default.GetHashCode(versionUsed);
        }

        [DebuggerHidden]
        public override string ToString()
        {
            string format = StringTable.Get(534);
            // The array size and the five slot indices all come from the table, one slot per
            // field.
            object[] values = ArrayFactory.Create(ConstantTable.Get(184));
            TUserId currentUserId = userId;
            // Each field is copied to a local before the null check. A null field is stored as
            // null instead of calling ToString on it, which would throw.
            values[ConstantTable.Get(188)] = (object)currentUserId != null ? currentUserId.ToString() : null;
            TUserName currentUserName = userName;
            values[ConstantTable.Get(192)] = (object)currentUserName != null ? currentUserName.ToString() : null;
            TCompanyId currentCompanyId = companyId;
            values[ConstantTable.Get(196)] = (object)currentCompanyId != null ? currentCompanyId.ToString() : null;
            TLicenseCustomData currentLicenseCustomData = licenseCustomData;
            values[ConstantTable.Get(200)] = (object)currentLicenseCustomData != null ? currentLicenseCustomData.ToString() : null;
            TVersionUsed currentVersionUsed = versionUsed;
            values[ConstantTable.Get(204)] = (object)currentVersionUsed != null ? currentVersionUsed.ToString() : null;
            // The null first argument is passed as the formatter's provider. The format string
            // from StringTable decides how the slots appear.
            return ProviderTextFormatter.Format(null, format, values);
        }
    }

    /// <summary>
    /// Holds two static hashtables, built once when the type is first used, and a private trimming
    /// helper.
    /// </summary>
    internal sealed class StringTruncator
    {
        public StringTruncator()
        {
        }

        private static readonly Hashtable primaryTable = HashtableFactory.CreateHashtable();
        private static readonly Hashtable secondaryTable = HashtableFactory.CreateHashtable();

        /// <summary>
        /// Searches for a marker character taken from the table. If the index reaches the table
        /// threshold, the name is cut using that index; otherwise the name is returned unchanged.
        /// </summary>
        private static string TrimGenericSuffix(string name)
        {
            int index = StringSearcher.IndexOf(name, (char)ConstantTable.Get(91644));
            if (index >= ConstantTable.Get(91648))
            {
                // The found index is passed as the cut point, so the marker and anything after it
                // are not kept in the result.
                name = InstanceHolder0688.Substring(name, ConstantTable.Get(91652), index);
            }
            return name;
        }
    }

    /// <summary>
    /// Holds a user id, a user name and a daily-summary setting, with the same field-wise equality,
    /// hashing and formatting scheme as UserLicense.
    /// </summary>
    internal sealed class DailySummaryPreference<TUserId, TUserName, TSendDailySummary>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TUserId userId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TUserName userName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TSendDailySummary sendDailySummary;

        [DebuggerHidden]
        public DailySummaryPreference(TUserId UserId, TUserName UserName, TSendDailySummary SendDailySummary)
        {
            userId = UserId;
            userName = UserName;
            sendDailySummary = SendDailySummary;
        }

        public TUserId UserId
        {
            get
            {
                return userId;
            }
        }

        public TUserName UserName
        {
            get
            {
                return userName;
            }
        }

        public TSendDailySummary SendDailySummary
        {
            get
            {
                return sendDailySummary;
            }
        }

        [DebuggerHidden]
        public override bool Equals(object value)
        {
            DailySummaryPreference<TUserId, TUserName, TSendDailySummary> other = value as DailySummaryPreference<TUserId, TUserName, TSendDailySummary>;
            // The class defines no == operator, so this compares references, and an instance
            // equals itself without a field check.
            if (this != other)
            {
                // The && chain stops at the first null or mismatched field, so later comparers are
                // not called.
                if (other != null && EqualityComparer<TUserId>.Default.Equals(userId, other.userId) && EqualityComparer<TUserName>.Default.Equals(userName, other.userName))
                {
                    return EqualityComparer<TSendDailySummary>.Default.Equals(sendDailySummary, other.sendDailySummary);
                }
                return ConstantTable.Get(208) != 0;
            }
            return ConstantTable.Get(212) != 0;
        }

        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Uses the same multiply-and-add chain as UserLicense, over three fields.
            return ((ConstantTable.Get(216) * ConstantTable.Get(220) + EqualityComparer<TUserId>.Default.GetHashCode(userId)) * ConstantTable.Get(224) + EqualityComparer<TUserName>.Default.GetHashCode(userName)) * ConstantTable.Get(228) + EqualityComparer<TSendDailySummary>.Default.GetHashCode(sendDailySummary);
        }

        [DebuggerHidden]
        public override string ToString()
        {
            string format = StringTable.Get(726);
            object[] values = ArrayFactory.Create(ConstantTable.Get(232));
            // Null fields become null slots instead of throwing from ToString.
            values[ConstantTable.Get(236)] = userId != null ? userId.ToString() : null;
            values[ConstantTable.Get(240)] = userName != null ? userName.ToString() : null;
            values[ConstantTable.Get(244)] = sendDailySummary != null ? sendDailySummary.ToString() : null;
            return ProviderTextFormatter.Format(null, format, values);
        }
    }

    /// <summary>
    /// Wraps a single update-availability value so that it gets value equality and a formatted
    /// string form.
    /// </summary>
    internal sealed class UpdateNotice<TIsNewVersionAvailable>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TIsNewVersionAvailable isNewVersionAvailable;

        [DebuggerHidden]
        public UpdateNotice(TIsNewVersionAvailable IsNewVersionAvailable)
        {
            isNewVersionAvailable = IsNewVersionAvailable;
        }

        public TIsNewVersionAvailable IsNewVersionAvailable
        {
            get
            {
                return isNewVersionAvailable;
            }
        }

        [DebuggerHidden]
        public override bool Equals(object value)
        {
            UpdateNotice<TIsNewVersionAvailable> other = value as UpdateNotice<TIsNewVersionAvailable>;
            if (this != other)
            {
                if (other != null)
                {
                    // With one field, equality reduces to the default comparer's verdict on that
                    // field.
                    return EqualityComparer<TIsNewVersionAvailable>.Default.Equals(isNewVersionAvailable, other.isNewVersionAvailable);
                }
                return ConstantTable.Get(248) != 0;
            }
            return ConstantTable.Get(252) != 0;
        }

        [DebuggerHidden]
        public override int GetHashCode()
        {
            // The single-field hash is the seed product plus the field's hash, so it changes only
            // when the field's hash changes.
            return ConstantTable.Get(256) * ConstantTable.Get(260) + EqualityComparer<TIsNewVersionAvailable>.Default.GetHashCode(isNewVersionAvailable);
        }

        [DebuggerHidden]
        public override string ToString()
        {
            string format = StringTable.Get(843);
            object[] values = ArrayFactory.Create(ConstantTable.Get(264));
            // The one value goes into the table-given slot, or null when the field is null.
            values[ConstantTable.Get(268)] = isNewVersionAvailable != null ? isNewVersionAvailable.ToString() : null;
            return ProviderTextFormatter.Format(null, format, values);
        }
    }
}
