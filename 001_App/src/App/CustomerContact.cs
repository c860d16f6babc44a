/*
 * Immutable six-field value holder whose equality, hash code and text form all come from its
 * fields. The constructor stores each argument as given, and the getters return them unchanged.
 * Equals and GetHashCode both use EqualityComparer<T>.Default for each field, so instances that
 * compare equal produce the same hash and can serve as keys in sets and dictionaries. ToString
 * turns each field into text and passes the values to a format string read from the string table.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace App
{
    internal sealed class CustomerContact<TName, TTrade, TAddress, TCity, TPhone, TAccountId>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TName _name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TTrade _trade;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TAddress _address;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TCity _city;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TPhone _phone;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TAccountId _accountId;
        [DebuggerHidden]
        public CustomerContact(TName name, TTrade trade, TAddress address, TCity city, TPhone phone, TAccountId accountId)
        {
            _name = name;
            _trade = trade;
            _address = address;
            _city = city;
            _phone = phone;
            _accountId = accountId;
        }

        public TName Name
        {
            get { return _name; }
        }

        public TTrade trade
        {
            get { return _trade; }
        }

        public TAddress Address
        {
            get { return _address; }
        }

        public TCity City
        {
            get { return _city; }
        }

        public TPhone Phone
        {
            get { return _phone; }
        }

        public TAccountId AccountId
        {
            get { return _accountId; }
        }

        [DebuggerHidden]
        public override bool Equals(object value)
        {
            // The as cast yields null for null input or for any other type, including a
            // CustomerContact with different type arguments.
            CustomerContact<TName, TTrade, TAddress, TCity, TPhone, TAccountId> other = value as CustomerContact<TName, TTrade, TAddress, TCity, TPhone, TAccountId>;
            // No == operator is declared here, so this tests reference identity and skips the
            // field checks for the same instance.
            if (this == other)
            {
                return ConstantTable.Get(2084) != 0;
            }

            // Fields are compared in declaration order and the chain stops at the first mismatch;
            // two null fields count as equal under the default comparer.
            if (other != null && EqualityComparer<TName>.Default.Equals(_name, other._name) && EqualityComparer<TTrade>.Default.Equals(_trade, other._trade) && EqualityComparer<TAddress>.Default.Equals(_address, other._address) && EqualityComparer<TCity>.Default.Equals(_city, other._city) && EqualityComparer<TPhone>.Default.Equals(_phone, other._phone))
            {
                return EqualityComparer<TAccountId>.Default.Equals(_accountId, other._accountId);
            }

            return ConstantTable.Get(2080) != 0;
        }

        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Multiply-add chain: with seed s and factors m1..m7 from the table it computes ((s*m1
            // + h(name))*m2 + h(trade))*m3 ... + h(accountId), so field order affects the result;
            // null fields hash through the default comparer without throwing.
            return (((((ConstantTable.Get(2088) * ConstantTable.Get(2092) + EqualityComparer<TName>.Default.GetHashCode(_name)) * ConstantTable.Get(2096) + EqualityComparer<TTrade>.Default.GetHashCode(_trade)) * ConstantTable.Get(2100) + EqualityComparer<TAddress>.Default.GetHashCode(_address)) * ConstantTable.Get(2104) + EqualityComparer<TCity>.Default.GetHashCode(_city)) * ConstantTable.Get(2108) + EqualityComparer<TPhone>.Default.GetHashCode(_phone)) * ConstantTable.Get(2112) + EqualityComparer<TAccountId>.Default.GetHashCode(_accountId);
        }

        [DebuggerHidden]
        public override string ToString()
        {
            string format = StringTable.Get(5349);
            object[] values = ArrayFactory.Create(ConstantTable.Get(2116));
            // Each field is converted to text before formatting, and a null field is stored as a
            // null entry so ToString is never called on it.
            values[ConstantTable.Get(2120)] = _name != null ? _name.ToString() : null;
            values[ConstantTable.Get(2124)] = _trade != null ? _trade.ToString() : null;
            values[ConstantTable.Get(2128)] = _address != null ? _address.ToString() : null;
            values[ConstantTable.Get(2132)] = _city != null ? _city.ToString() : null;
            values[ConstantTable.Get(2136)] = _phone != null ? _phone.ToString() : null;
            values[ConstantTable.Get(2140)] = _accountId != null ? _accountId.ToString() : null;
            return ProviderTextFormatter.Format(null, format, values);
        }
    }
}
