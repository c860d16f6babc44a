/*
 * Groups helper types nested in Program: a delegate that builds BasicCredentials from a login,
 * password, company id and server location plus this struct's fixed key and secret, a default
 * configuration string, and a mutable holder for a connection's id and validity.
 */
using App;
using Talnelia.Bim360.Glue.Enumerations;
using System;
namespace Talnelia._360Sync.Platform
{
    public static partial class Program
        {
            internal struct ClientFactories
            {
                private static readonly string EndpointName = "YOUR_API_KEY";
                private static readonly string CredentialName = "YOUR_API_SECRET";

                /// <summary>
                /// Callers pass only the four user values; the lambda reads EndpointName and
                /// CredentialName each time it is invoked.
                /// </summary>
                internal static Func<string, string, string, ApiServerLocation, BasicCredentials> CreateClient =
                    (loginName, password, companyId, serverLocation) => new AuthenticationRequest()
                        .WithLoginName(loginName)
                        .WithPassword(password)
                        .WithCompanyId(companyId)
                        .ApplyServerLocation(serverLocation)
                        .WithApiKey(EndpointName)
                        .WithApiSecret(CredentialName);
            }

            internal struct ConfigStrings
            {
                internal static readonly string DefaultValue = "DEFAULT_VALUE";
            }

            public class ConnectionResult
            {
                public string ConnectionId { get; set; }
                /// <summary>
                /// Stays false until a caller sets it.
                /// </summary>
                public bool IsValid { get; set; }
            }


        }
    }
