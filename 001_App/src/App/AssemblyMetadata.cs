/*
 * Reads descriptive attributes and the version number of an assembly through reflection, using the
 * executing assembly when the constructor gets none. Each text property hands a selector lambda to
 * one generic helper, which fetches the first attribute of the requested type. The helper returns
 * an empty string when that attribute is absent. Version values are read from the assembly name on
 * every access, and nothing is cached.
 */
using System;
using System.Linq;
using System.Reflection;

namespace App
{
    internal sealed class AssemblyMetadata
    {
        public string AssemblyTitle
        {
            get
            {
                return GetAssemblyAttribute<AssemblyTitleAttribute>(ad => ad.Title);
            }
        }
        public string AssemblyDescription
        {
            get
            {
                return GetAssemblyAttribute<AssemblyDescriptionAttribute>(ad => ad.Description);
            }
        }
        public string AssemblyProduct
        {
            get
            {
                return GetAssemblyAttribute<AssemblyProductAttribute>(ad => ad.Product);
            }
        }
        public string AssemblyCopyright
        {
            get
            {
                return GetAssemblyAttribute<AssemblyCopyrightAttribute>(ad => ad.Copyright);
            }
        }
        public string AssemblyCompany
        {
            get
            {
                return GetAssemblyAttribute<AssemblyCompanyAttribute>(ad => ad.Company);
            }
        }
        public string AssemblyTrademark
        {
            get
            {
                return GetAssemblyAttribute<AssemblyTrademarkAttribute>(ad => ad.Trademark);
            }
        }
        
        #region internal magic

        private readonly Assembly Assembly;

        public AssemblyMetadata(Assembly ExternalAssembly = null)
        {
            // GetExecutingAssembly returns the assembly that contains this class, so a
            // parameterless instance reports on the app itself.
            this.Assembly = ExternalAssembly ?? System.Reflection.Assembly.GetExecutingAssembly();
        }
        
        public string AssemblyVersionText
        {
            get
            {
                return Assembly.GetName().Version.ToString();
            }
        }
        public Version AssemblyVersion
        {
            get
            {
                return Assembly.GetName().Version;
            }
        }

        private string GetAssemblyAttribute<T>(Func<T, string> value) where T : Attribute
        {
            // If the assembly carries several attributes of type T, only the first returned is
            // used below.
            var neededAttributes = Assembly.GetCustomAttributes(typeof(T), false);
            if (!neededAttributes.Any())
            {
                // A missing attribute yields an empty string rather than null, so callers can
                // display the value without checking it.
                return "";
            }
            return value((T)neededAttributes.First());
        }
        #endregion internal magic
    }
}
