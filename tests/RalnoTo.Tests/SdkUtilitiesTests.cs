using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml.Linq;
using Xunit;

namespace RalnoTo.Tests
{
    /// <summary>
    /// The address every service call goes to: SdkUtilities' Get*Proxy factories build it from the
    /// BaseURI app setting, or take a named client endpoint from the config file.
    /// </summary>
    public class SdkUtilitiesTests
    {
        [Theory]
        [InlineData(true, "https://127.0.0.1:8443/sdk/")]
        [InlineData(false, "http://127.0.0.1:8080/sdk/")]
        public void FactoriesJoinTheServiceFileToBaseUri(bool https, string baseUri)
        {
            using (SdkDomain sdk = new SdkDomain("BaseURI", baseUri))
                sdk.Run(CheckEveryFactory, https, baseUri);
        }

        private static void CheckEveryFactory()
        {
            SdkUtilities.UseHTTPSForServices = (bool)SdkDomain.Args[0];
            string baseUri = (string)SdkDomain.Args[1];
            foreach (MethodInfo factory in typeof(SdkUtilities).GetMethods().Where(m => m.Name.StartsWith("Get") && m.Name.EndsWith("Proxy")))
            {
                string service = factory.Name.Substring(3, factory.Name.Length - 8);
                object client = factory.Invoke(null, null);
                ServiceEndpoint endpoint = (ServiceEndpoint)client.GetType().GetProperty("Endpoint").GetValue(client);

                Assert.Equal(baseUri + (service == "STS" ? "STS/STS.svc" : "API/" + service + ".svc"), endpoint.Address.Uri.AbsoluteUri);
                Assert.Equal(SdkUtilities.UseHTTPSForServices ? "https" : "http", endpoint.Binding.Scheme);
            }
        }

        [Fact]
        public void ConfigFileBranchTakesTheEndpointNamedForTheScheme()
        {
            using (SdkDomain sdk = new SdkDomain("UseEndpointsFromConfigFile", "true"))
                sdk.Run(CheckConfigFileBranch);
        }

        private static void CheckConfigFileBranch()
        {
            Assert.Equal("https://127.0.0.1:8002/configured/Enterprise.svc", SdkUtilities.GetEnterpriseProxy().Endpoint.Address.Uri.AbsoluteUri);
            SdkUtilities.UseHTTPSForServices = false;
            Assert.Equal("http://127.0.0.1:8001/configured/Enterprise.svc", SdkUtilities.GetEnterpriseProxy().Endpoint.Address.Uri.AbsoluteUri);
            // A service the config file names no endpoint for fails when its client is built.
            Assert.Throws<InvalidOperationException>(() => SdkUtilities.GetSiteProxy());
        }
    }

    /// <summary>
    /// An AppDomain whose config file is this assembly's plus the given app settings: the SDK
    /// reads BaseURI and UseEndpointsFromConfigFile from the application config, which is read
    /// once per AppDomain, and keeps its clients and settings in statics.
    /// </summary>
    public sealed class SdkDomain : IDisposable
    {
        private readonly AppDomain _domain;
        private readonly string _configFile = Path.GetTempFileName();

        public SdkDomain(params string[] keysAndValues)
        {
            XDocument config = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            for (int i = 0; i < keysAndValues.Length; i += 2)
                config.Root.Element("appSettings").Add(new XElement("add", new XAttribute("key", keysAndValues[i]), new XAttribute("value", keysAndValues[i + 1])));
            config.Save(_configFile);
            _domain = AppDomain.CreateDomain("SDK", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = _configFile });
        }

        /// <summary>The arguments Run passed, read inside the domain.</summary>
        public static object[] Args
        {
            get { return (object[])AppDomain.CurrentDomain.GetData("args"); }
        }

        /// <summary>
        /// Runs a test body (a static method or a lambda capturing nothing) in the domain; what
        /// fails there (assertion exceptions cannot cross domains) fails the test with its text.
        /// </summary>
        public void Run(Action body, params object[] args)
        {
            _domain.SetData("args", args);
            _domain.SetData("body", body.Method);
            _domain.DoCallBack(Invoke);
            string failure = (string)_domain.GetData("failure");
            if (failure != null)
                throw new Xunit.Sdk.XunitException(failure);
        }

        private static void Invoke()
        {
            try
            {
                MethodInfo body = (MethodInfo)AppDomain.CurrentDomain.GetData("body");
                body.Invoke(body.IsStatic ? null : Activator.CreateInstance(body.DeclaringType, true), null);
            }
            catch (TargetInvocationException e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.InnerException.ToString());
            }
        }

        public void Dispose()
        {
            AppDomain.Unload(_domain);
            File.Delete(_configFile);
        }
    }
}
