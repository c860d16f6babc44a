/*
 * Defines record types shaped for JSON, whose keys Newtonsoft.Json attributes name on several of
 * them: single-object wrappers, a resource list, a paged result, token, file, milestone, cost item
 * and issue template records. Nearly every type is a field-backed property bag with no logic, and
 * some string fields take their starting value from StringTable when an instance is created. The
 * one piece of behavior is ForgeCredentials2.BuildScopeString. It runs five permission checks in a
 * fixed order, collects the names of the scopes that pass into one list, and joins that list with
 * a separator string. The credentials type also holds a client id, a SecureString secret and the
 * current token object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Wraps one ComponentInfo so that, under Newtonsoft.Json's default naming, it is written under
    /// the key extension; the value stays null until something assigns it.
    /// </summary>
    internal sealed class ExtensionHolder
    {
        private ComponentInfo _extension;
        public ComponentInfo extension { get => _extension; set => _extension = value; }
    }

    internal sealed class ComponentInfo
    {
        private string _type;
        public string type { get => _type; set => _type = value; }

        /// <summary>
        /// Every new instance starts with this StringTable value. A caller or a payload that never
        /// sets version therefore keeps it instead of getting null.
        /// </summary>
        private string _version = StringTable.Get(262076);
        public string version { get => _version; set => _version = value; }
    }

    /// <summary>
    /// Nests a ResourceCollection under the key resources, which in turn holds its items under
    /// data; both levels are null until assigned.
    /// </summary>
    internal sealed class ResourceHolder
    {
        private ResourceCollection _resources;
        public ResourceCollection resources { get => _resources; set => _resources = value; }
    }

    internal sealed class ResourceCollection
    {
        private List<ResourceItem> _data;
        public List<ResourceItem> data { get => _data; set => _data = value; }
    }

    internal sealed class ResourceItem
    {
        private string _id;

        /// <summary>
        /// Like ComponentInfo.version, type starts from a StringTable value, so only id normally
        /// has to be filled in by the caller.
        /// </summary>
        private string _type = StringTable.Get(262087);
        public string type { get => _type; set => _type = value; }

        public string id { get => _id; set => _id = value; }
    }

    internal sealed class ForgeCredentials2
    {
        /// <summary>
        /// Carries the list being built, along with the owning credentials, through the scope
        /// checks. Because it is a struct, it is passed by ref so that every check works on the
        /// caller's variable and not on a copy.
        /// </summary>
        private struct ScopeBuilder
        {
            public List<string> Scopes;
            public ForgeCredentials2 Owner;
        }

        private string _clientId;
        /// <summary>
        /// Permissions, ClientId and AuthType have internal setters, so only code in this assembly
        /// can change them after construction.
        /// </summary>
        public Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope Permissions { get; internal set; }

        private System.Security.SecureString _clientSecret;

        public string ClientId { get => _clientId; internal set => _clientId = value; }
        public Talnelia.Bim360.Forge.Dto.Credentials.AuthenticationType AuthType { get; internal set; }

        /// <summary>
        /// The secret is held as a SecureString and exposed only internally.
        /// </summary>
        internal System.Security.SecureString ClientSecret { get => _clientSecret; set => _clientSecret = value; }

        private TokenResponse2 _token;
        public TokenResponse2 Token { get => _token; set => _token = value; }

        /// <summary>
        /// Tries five scope values from ConstantTable in a fixed order and adds each passing
        /// scope's name, so names come out in call order. For example, if only the second and
        /// fourth checks pass, the list holds those two names and the joiner places one separator
        /// between them. Adding, removing or reordering calls changes the returned string.
        /// </summary>
        public string BuildScopeString()
        {
            ScopeBuilder builder;
            builder.Owner = this;
            // Scopes starts from the list StringListFactory returns; each AddScopeIfPermitted call
            // appends to that same list through the by-ref builder.
            builder.Scopes = StringListFactory.Invoke();
            AddScopeIfPermitted((Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope) ConstantTable.Get(69172),
            StringTable.Get(251555), ref builder);
            AddScopeIfPermitted((Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope) ConstantTable.Get(69176), StringTable.Get(251578), ref builder);
            AddScopeIfPermitted((Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope) ConstantTable.Get(69180), StringTable.Get(251599), ref builder);
            AddScopeIfPermitted((Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope) ConstantTable.Get(69184),
                StringTable.Get(251624), ref builder);
            AddScopeIfPermitted((Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope) ConstantTable.Get(69188),
                StringTable.Get(262098), ref builder);
            // The separator is the StringTable entry passed through ValueEncoder, and it is joined
            // between the collected scope names.
            return StringSequenceJoiner.Invoke(ValueEncoder.Invoke(StringTable.Get(23353)), builder.Scopes);
        }

        /// <summary>
        /// Passes the result of ObjectHelper.Invoke on this instance, together with the scope, to
        /// EnumFlagChecker. The name is appended only when that returns true, so a failed check
        /// leaves the list unchanged.
        /// </summary>
        private void AddScopeIfPermitted(Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope scope, string scopeName, ref ScopeBuilder builder)
        {
            if (EnumFlagChecker.Invoke(ObjectHelper.Invoke(this), scope))
            {
                ListAdder.Invoke(builder.Scopes, scopeName);
            }
        }
    }

    /// <summary>
    /// Generic page wrapper whose properties carry no JsonProperty names; Newtonsoft.Json matches
    /// them to JSON keys by property name, ignoring case when reading.
    /// </summary>
    internal sealed class PagedResult<T>
    {
        private List<T> _results;

        private Pagination2 _pagination;

        public List<T> Results { get => _results; set => _results = value; }
        public Pagination2 Pagination { get => _pagination; set => _pagination = value; }
    }

    internal sealed class TokenResponse3
    {
        private string _accessToken;
        private string _refreshToken;
        private string _tokenType;
        /// <summary>
        /// ExpiresIn is a plain int, so a payload without it leaves 0.
        /// </summary>
        private int _expiresIn;
        /// <summary>
        /// CreatedAt is nullable, so an absent or null value stays null and can be told apart from
        /// an actual 0.
        /// </summary>
        private int? _createdAt;

        /// <summary>
        /// JsonProperty fixes the camelCase key, so renaming a property in C# does not change the
        /// JSON it reads or writes.
        /// </summary>
        [JsonProperty("accessToken")]
        public string AccessToken { get => _accessToken; set => _accessToken = value; }

        [JsonProperty("refreshToken")]
        public string RefreshToken { get => _refreshToken; set => _refreshToken = value; }

        [JsonProperty("tokenType")]
        public string TokenType { get => _tokenType; set => _tokenType = value; }

        [JsonProperty("expiresIn")]
        public int ExpiresIn { get => _expiresIn; set => _expiresIn = value; }

        [JsonProperty("createdAt")]
        public int? CreatedAt { get => _createdAt; set => _createdAt = value; }
    }

    /// <summary>
    /// Public file record; each of its fields maps one-to-one to a camelCase JSON key.
    /// </summary>
    public sealed class StorageFile
    {
        private string _id;
        private string _name;
        private string _urn;

        private string _folderId;

        [JsonProperty("id")]
        public string Id { get => _id; set => _id = value; }

        [JsonProperty("name")]
        public string Name { get => _name; set => _name = value; }

        [JsonProperty("urn")]
        public string Urn { get => _urn; set => _urn = value; }

        [JsonProperty("folderId")]
        public string FolderId { get => _folderId; set => _folderId = value; }
    }

    public sealed class Milestone
    {
        private string _code;
        private string _name;
        private string _description;
        /// <summary>
        /// All date fields are plain strings, so values pass through in whatever format the payload
        /// uses, with no parsing or time-zone conversion.
        /// </summary>
        private string _startDate;
        private string _executedDate;
        private string _plannedCompletionDate;
        private string _actualCompletionDate;

        /// <summary>
        /// Status is free text rather than an enum, so any value the payload sends is accepted as
        /// is.
        /// </summary>
        private string _status;

        [JsonProperty("code")]
        public string Code { get => _code; set => _code = value; }

        [JsonProperty("name")]
        public string Name { get => _name; set => _name = value; }

        [JsonProperty("description")]
        public string Description { get => _description; set => _description = value; }

        [JsonProperty("startDate")]
        public string StartDate { get => _startDate; set => _startDate = value; }

        [JsonProperty("executedDate")]
        public string ExecutedDate { get => _executedDate; set => _executedDate = value; }

        [JsonProperty("plannedCompletionDate")]
        public string PlannedCompletionDate { get => _plannedCompletionDate; set => _plannedCompletionDate = value; }

        [JsonProperty("actualCompletionDate")]
        public string ActualCompletionDate { get => _actualCompletionDate; set => _actualCompletionDate = value; }

        [JsonProperty("status")]
        public string Status { get => _status; set => _status = value; }
    }

    public sealed class CostItem
    {
        private string _code;
        private string _name;
        private string _description;
        private string _parentId;
        private string _budgetId;
        private string _unit;
        /// <summary>
        /// Unit price and quantity are kept as text. Any arithmetic on them needs an explicit
        /// parse, and the format the payload uses is preserved unchanged.
        /// </summary>
        private string _unitPrice;
        private string _quantity;
        /// <summary>
        /// Position is nullable, so a missing value stays null rather than becoming 0.
        /// </summary>
        private int? _position;
        private string _externalId;
        private string _externalSystem;
        private string _externalMessage;
        /// <summary>
        /// The sync time is also a string and is not interpreted here.
        /// </summary>
        private string _lastSyncTime;

        private string _integrationState;

        [JsonProperty("code")]
        public string Code { get => _code; set => _code = value; }

        [JsonProperty("name")]
        public string Name { get => _name; set => _name = value; }

        [JsonProperty("description")]
        public string Description { get => _description; set => _description = value; }

        [JsonProperty("parentId")]
        public string ParentId { get => _parentId; set => _parentId = value; }

        [JsonProperty("budgetId")]
        public string BudgetId { get => _budgetId; set => _budgetId = value; }

        [JsonProperty("unit")]
        public string Unit { get => _unit; set => _unit = value; }

        [JsonProperty("unitPrice")]
        public string UnitPrice { get => _unitPrice; set => _unitPrice = value; }

        [JsonProperty("quantity")]
        public string Quantity { get => _quantity; set => _quantity = value; }

        [JsonProperty("position")]
        public int? Position { get => _position; set => _position = value; }

        [JsonProperty("externalId")]
        public string ExternalId { get => _externalId; set => _externalId = value; }

        [JsonProperty("externalSystem")]
        public string ExternalSystem { get => _externalSystem; set => _externalSystem = value; }

        [JsonProperty("externalMessage")]
        public string ExternalMessage { get => _externalMessage; set => _externalMessage = value; }

        [JsonProperty("lastSyncTime")]
        public string LastSyncTime { get => _lastSyncTime; set => _lastSyncTime = value; }

        [JsonProperty("integrationState")]
        public string IntegrationState { get => _integrationState; set => _integrationState = value; }
    }

    /// <summary>
    /// Template record without JsonProperty names; Id, Statuses, Responses and DefaultValues bind
    /// by property name and are null until set.
    /// </summary>
    internal sealed class IssueTemplate
    {
        private string _id;
        private List<IdValuePair> _statuses;
        private List<AttributeOption> _responses;

        private ReviewAssignment _defaultValues;

        public string Id { get => _id; set => _id = value; }
        public List<IdValuePair> Statuses { get => _statuses; set => _statuses = value; }
        public List<AttributeOption> Responses { get => _responses; set => _responses = value; }

        public ReviewAssignment DefaultValues { get => _defaultValues; set => _defaultValues = value; }
    }
}
