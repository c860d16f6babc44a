using System.Collections.Generic;
using Newtonsoft.Json;

namespace alleBex.Licensing.Responses
{
    /// <summary>
    /// Key and secret the licence server signs in with.
    /// </summary>
    public class AuthenticationCredentials
    {
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("secret")]
        public string Secret { get; set; }
    }

    /// <summary>
    /// The licence server's sign-in reply.
    /// </summary>
    public class Authentication
    {
        [JsonProperty("accessToken")]
        public string AccessToken { get; set; }

        [JsonProperty("accountId")]
        public string AccountId { get; set; }
    }

    public class User
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }

    /// <summary>
    /// The entitlements of a user for one product on one machine.
    /// </summary>
    public class Entitlement
    {
        [JsonProperty("items")]
        public List<EntitlementInfo> Items { get; set; }
    }

    /// <summary>
    /// One entitlement: its data (encoded EntitlementData), the server's signature of the data,
    /// and the product pool it is drawn from.
    /// </summary>
    public class EntitlementInfo
    {
        [JsonProperty("data")]
        public string Data { get; set; }

        [JsonProperty("signature")]
        public string Signature { get; set; }

        [JsonProperty("productPool")]
        public ProductPool ProductPool { get; set; }
    }

    public class ProductPool
    {
        [JsonProperty("expirationDate")]
        public string ExpirationDate { get; set; }
    }

    /// <summary>
    /// What an entitlement grants: the machine, the expiry and the licence key.
    /// </summary>
    public class EntitlementData
    {
        [JsonProperty("machineKey")]
        public string MachineKey { get; set; }

        [JsonProperty("expirationDate")]
        public string ExpirationDate { get; set; }

        [JsonProperty("licenseKey")]
        public string LicenseKey { get; set; }
    }
}
