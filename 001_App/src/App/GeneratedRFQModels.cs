/*
 * Plain data classes that Newtonsoft.Json fills from JSON and writes back; they hold no logic.
 * Approval is the only one with explicit JsonProperty names, which map its snake_case keys. The
 * other properties rely on Newtonsoft's default case-insensitive name match when reading. Approval
 * nests a LoginCredential and a list of FileAttachment objects, and it also carries the login's id
 * and name as flat fields.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace App
{
    public sealed class Organization
    {
        public int Id { get; set; }

        public bool Active { get; set; }

        public string Name { get; set; }

        public System.DateTime UpdatedAt { get; set; }
    }

    public sealed class Approval
    {
        public int Id { get; set; }

        public bool Approved { get; set; }

        [Newtonsoft.Json.JsonProperty("attachments")]
        public List<FileAttachment> Attachments { get; set; }

        public string Comment { get; set; }

        [Newtonsoft.Json.JsonProperty("login_information")]
        public LoginCredential LoginInformation { get; set; }

        /// <summary>
        /// This is not nullable, so a JSON null here makes Newtonsoft throw, while a missing key
        /// leaves 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("login_information_id")]
        public int LoginInformationId { get; set; }

        [Newtonsoft.Json.JsonProperty("login_information_name")]
        public string LoginInformationName { get; set; }

        [Newtonsoft.Json.JsonProperty("manager_accepted_at")]
        public System.DateTime? ManagerAcceptedAt { get; set; }

        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("notified_at")]
        public System.DateTime? NotifiedAt { get; set; }

        [Newtonsoft.Json.JsonProperty("responded_at")]
        public System.DateTime? RespondedAt { get; set; }

        public string Status { get; set; }

        [Newtonsoft.Json.JsonProperty("updated_at")]
        public System.DateTime UpdatedAt { get; set; }

        [Newtonsoft.Json.JsonProperty("user_name")]
        public string UserName { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft stores whatever JSON token appears (a JObject for an
        /// object, null for null) without mapping it to a class.
        /// </summary>
        public object Vendor { get; set; }
    }

    public sealed class UserAccount
    {
        public int Id { get; set; }

        public string Locale { get; set; }

        public string Login { get; set; }

        public string Name { get; set; }
    }

    public sealed class LoginCredential
    {
        public int Id { get; set; }

        public string Login { get; set; }

        public string Name { get; set; }
    }
}
