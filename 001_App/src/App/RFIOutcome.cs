/*
 * Defines the shape of a JSON payload describing a user's RFI access, for Newtonsoft.Json to
 * deserialize. Each property is bound to a camelCase JSON key through JsonProperty. RfiAccessInfo
 * is the root and holds the user, the permitted actions and the workflow. Permissions nest from
 * the create action down to a list of statuses, each naming the attributes and accepted values
 * needed to create an RFI in that status.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Talnelia.Bim360.Forge.Dto.ApiObjects;

namespace App
{
    public sealed class RfiAccessInfo
    {
        [JsonProperty("user")]
        public RfiUser User { get; set; }

        [JsonProperty("permittedActions")]
        public ActionPermissions PermittedActions { get; set; }

        [JsonProperty("workflow")]
        public RfiWorkflow Workflow { get; set; }
    }

    public sealed class RfiUser
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("role")]
        public RFIRole Role { get; set; }
    }

    public sealed class ActionPermissions
    {
        [JsonProperty("createRfi")]
        public CreateRfiPermission CreateRfi { get; set; }
    }

    public sealed class CreateRfiPermission
    {
        /// <summary>
        /// Left null when the JSON omits this key, because nothing here initializes the list.
        /// </summary>
        [JsonProperty("permittedStatuses")]
        public List<StatusRule> PermittedStatuses { get; set; }
    }

    public sealed class StatusRule
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("requiredAttributes")]
        public List<RequiredAttribute> RequiredAttributes { get; set; }
    }

    public sealed class RequiredAttribute
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("values")]
        public List<AttributeValue> Values { get; set; }
    }

    public sealed class AttributeValue
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Kept as a raw string whatever the JSON value is.
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    public sealed class RfiWorkflow
    {
        [JsonProperty("type")]
        public RFIWorkflowType Type { get; set; }

        [JsonProperty("roles")]
        public string[] Roles { get; set; }
    }
}
