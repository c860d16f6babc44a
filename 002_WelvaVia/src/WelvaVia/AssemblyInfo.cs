namespace WelvaVia
{
    using System;
    using System.Dynamic;
    using System.Linq;
    using System.Reflection;
    using System.Resources;

    internal class AssemblyInfo
    {
        private Assembly Assembly { get; }

        public AssemblyInfo(Assembly assembly = null)
        {
            this.Assembly = assembly ?? Assembly.GetCallingAssembly();
        }

        public string Title => this.GetAttributes<AssemblyTitleAttribute>(x => x.Title);

        public string Version => this.Assembly.GetName().Version.ToString();
        public Version VersionParts => this.Assembly.GetName().Version;

        public string Description => this.GetAttributes<AssemblyDescriptionAttribute>(x => x.Description);

        public string Product => this.GetAttributes<AssemblyProductAttribute>(x => x.Product);

        public string Copyright => this.GetAttributes<AssemblyCopyrightAttribute>(x => x.Copyright);

        public string Company => this.GetAttributes<AssemblyCompanyAttribute>(x => x.Company);

        public string Trademark => this.GetAttributes<AssemblyTrademarkAttribute>(x => x.Trademark);

        private string GetAttributes<T>(Func<T, string> propertyExtract) where T : Attribute
        {
            var attributes = this.Assembly.GetCustomAttributes(typeof(T), false);
            if (!attributes.Any()) return "";
            return propertyExtract((T) attributes.First());
        }
    }
}
