using System;

namespace App
{
    sealed partial class UserIdentity2
    {
        /// <summary>The account name with its domain: "DOMAIN\name"; a name that has one is kept.</summary>
        static string GetQualifiedName(string accountName) =>
            accountName.Contains("\\") || accountName.Contains("@") ? accountName : Environment.UserDomainName + "\\" + accountName;
    }

    /// <summary>Marks a parameter that holds a regular expression pattern.</summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class RegularExpressionAttribute : Attribute
    {
    }
}
