/*
 * Immutable five-field record whose equality, hashing and text form come from its fields alone.
 * The constructor keeps each argument as passed, and the lower-case getters return them unchanged.
 * Equals and GetHashCode use the same per-field default comparers, so equal records hash alike and
 * can act as keys in hash-based collections. ToString renders the fields as text into a format
 * string read from StringTable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace App
{
    internal sealed class TaggedRecord<TVersion, TSourceFileName, TDescription, TRevision, TCustomAttributes>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TVersion _version;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TSourceFileName _sourceFileName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TDescription _description;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TRevision _revision;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TCustomAttributes _customAttributes;
        [DebuggerHidden]
        public TaggedRecord(TVersion version, TSourceFileName sourceFileName, TDescription description, TRevision revision, TCustomAttributes customAttributes)
        {
            _version = version;
            _sourceFileName = sourceFileName;
            _description = description;
            _revision = revision;
            _customAttributes = customAttributes;
        }

        public TVersion version
        {
            get { return _version; }
        }

        public TSourceFileName sourceFileName
        {
            get { return _sourceFileName; }
        }

        public TDescription description
        {
            get { return _description; }
        }

        public TRevision revision
        {
            get { return _revision; }
        }

        public TCustomAttributes customAttributes
        {
            get { return _customAttributes; }
        }

        [DebuggerHidden]
        public override bool Equals(object value)
        {
            TaggedRecord<TVersion, TSourceFileName, TDescription, TRevision, TCustomAttributes> other = value as TaggedRecord<TVersion, TSourceFileName, TDescription, TRevision, TCustomAttributes>;
            // The cast to object forces a reference comparison, so the same instance returns at
            // once without comparing any fields.
            if ((object)this == other)
            {
                return ConstantTable.Get(1996) != 0;
            }

            // Fields are compared in the order version, sourceFileName, description, revision,
            // then customAttributes; the first unequal field ends the check, and two null values
            // count as equal.
            if (other != null && EqualityComparer<TVersion>.Default.Equals(_version, other._version) && EqualityComparer<TSourceFileName>.Default.Equals(_sourceFileName, other._sourceFileName) && EqualityComparer<TDescription>.Default.Equals(_description, other._description) && EqualityComparer<TRevision>.Default.Equals(_revision, other._revision))
            {
                return EqualityComparer<TCustomAttributes>.Default.Equals(_customAttributes, other._customAttributes);
            }

            // Reached for null, for an argument of another type or other type arguments, and for
            // any field mismatch.
            return ConstantTable.Get(1992) != 0;
        }

        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Each step multiplies the running value by a table-supplied factor and adds the next
            // field's hash: ((((s*m1 + h(version))*m2 + h(sourceFileName))*m3 ...)*m5 +
            // h(customAttributes)); in C#'s default unchecked context the int products wrap around
            // instead of throwing.
            return ((((ConstantTable.Get(2000) * ConstantTable.Get(2004) + EqualityComparer<TVersion>.Default.GetHashCode(_version)) * ConstantTable.Get(2008) + EqualityComparer<TSourceFileName>.Default.GetHashCode(_sourceFileName)) * ConstantTable.Get(2012) + EqualityComparer<TDescription>.Default.GetHashCode(_description)) * ConstantTable.Get(2016) + EqualityComparer<TRevision>.Default.GetHashCode(_revision)) * ConstantTable.Get(2020) + EqualityComparer<TCustomAttributes>.Default.GetHashCode(_customAttributes);
        }

        [DebuggerHidden]
        public override string ToString()
        {
            string c = StringTable.Get(5090);
            // The array length and the slot indices below come from ConstantTable, so they must
            // stay in step with the placeholders in the format string.
            object[] obj = ArrayFactory.Create(ConstantTable.Get(2024));
            // A null field goes into the array as null, which avoids calling ToString on a null
            // reference.
            obj[ConstantTable.Get(2028)] = _version != null ? _version.ToString() : null;
            obj[ConstantTable.Get(2032)] = _sourceFileName != null ? _sourceFileName.ToString() : null;
            obj[ConstantTable.Get(2036)] = _description != null ? _description.ToString() : null;
            obj[ConstantTable.Get(2040)] = _revision != null ? _revision.ToString() : null;
            obj[ConstantTable.Get(2044)] = _customAttributes != null ? _customAttributes.ToString() : null;
            return ProviderTextFormatter.Format(null, c, obj);
        }
    }
}
