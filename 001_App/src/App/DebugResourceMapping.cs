/*
 * Plain data holders for project tasks, line items, access profiles with their workflow actions
 * and state transitions, field definitions and document query results, with no behaviour beyond
 * storing values. Each property is a public getter and setter over a private field, and every
 * constructor is empty, so all lists and dictionaries start as null, strings start as null and
 * numbers and dates start at their defaults until a caller or deserializer fills them. The classes
 * nest: an access profile holds actions, an action holds transitions, a transition points at two
 * states, and a document result wraps records that carry attributes and a status option. Only
 * ProjectTask and LineItem carry Newtonsoft JSON attributes that fix their JSON property names.
 */
namespace App
{
    /// <summary>
    /// Every date here is kept as a string, so no parsing or validation happens and the format
    /// stays exactly as it was supplied.
    /// </summary>
    public sealed class ProjectTask
    {

        public ProjectTask()
        {

        }

        private string name;
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get { return name; } set { this.name = value; } }

        private string status;
        [Newtonsoft.Json.JsonProperty("status")]
        public string Status { get { return status; } set { this.status = value; } }

        private string startDate;
        [Newtonsoft.Json.JsonProperty("startDate")]
        public string StartDate { get { return startDate; } set { this.startDate = value; } }

        private string executedDate;
        [Newtonsoft.Json.JsonProperty("executedDate")]
        public string ExecutedDate { get { return executedDate; } set { this.executedDate = value; } }

        private string plannedCompletionDate;
        [Newtonsoft.Json.JsonProperty("plannedCompletionDate")]
        public string PlannedCompletionDate { get { return plannedCompletionDate; } set { this.plannedCompletionDate = value; } }

        private string actualCompletionDate;
        [Newtonsoft.Json.JsonProperty("actualCompletionDate")]
        public string ActualCompletionDate { get { return actualCompletionDate; } set { this.actualCompletionDate = value; } }

        private string description;
        [Newtonsoft.Json.JsonProperty("description")]
        public string Description { get { return description; } set { this.description = value; } }
    }

    /// <summary>
    /// Prices, quantities and amounts are strings with no arithmetic, so setting Quantity to "2"
    /// and UnitPrice to "3.50" leaves Amount untouched; whoever fills the item must set it.
    /// </summary>
    public sealed class LineItem
    {

        public LineItem()
        {

        }

        private string name;
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get { return name; } set { this.name = value; } }

        private string description;
        [Newtonsoft.Json.JsonProperty("description")]
        public string Description { get { return description; } set { this.description = value; } }

        private string unit;
        [Newtonsoft.Json.JsonProperty("unit")]
        public string Unit { get { return unit; } set { this.unit = value; } }

        private string unitPrice;
        [Newtonsoft.Json.JsonProperty("unitPrice")]
        public string UnitPrice { get { return unitPrice; } set { this.unitPrice = value; } }

        private string quantity;
        [Newtonsoft.Json.JsonProperty("quantity")]
        public string Quantity { get { return quantity; } set { this.quantity = value; } }

        private string amount;
        [Newtonsoft.Json.JsonProperty("amount")]
        public string Amount { get { return amount; } set { this.amount = value; } }
    }

    /// <summary>
    /// Unlike the two classes above, no JSON attribute is used here, so any JSON mapping relies on
    /// the serializer matching property names.
    /// </summary>
    public sealed class AccessProfile
    {

        public AccessProfile()
        {

        }

        private string id;
        public string Id { get { return id; } set { this.id = value; } }

        private System.Collections.Generic.List<string> roles;
        public System.Collections.Generic.List<string> Roles { get { return roles; } set { this.roles = value; } }

        /// <summary>
        /// Starts null; assign a list before adding actions.
        /// </summary>
        private System.Collections.Generic.List<WorkflowAction> permittedActions;
        public System.Collections.Generic.List<WorkflowAction> PermittedActions { get { return permittedActions; } set { this.permittedActions = value; } }
    }

    /// <summary>
    /// One action a profile may perform, with the field values it carries and the transitions it
    /// can trigger.
    /// </summary>
    public sealed class WorkflowAction
    {

        public WorkflowAction()
        {

        }

        private string id;
        public string Id { get { return id; } set { this.id = value; } }

        /// <summary>
        /// Each field name maps to a list of untyped values, so readers must cast elements to the
        /// type they expect; when filled by Newtonsoft, complex values arrive as JSON token objects
        /// rather than domain types.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<object>> fields;
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<object>> Fields { get { return fields; } set { this.fields = value; } }

        /// <summary>
        /// Plain field names with nothing linking them to the keys of Fields; any check that
        /// mandatory fields are present must be done by the caller.
        /// </summary>
        private System.Collections.Generic.List<string> mandatoryFields;
        public System.Collections.Generic.List<string> MandatoryFields { get { return mandatoryFields; } set { this.mandatoryFields = value; } }

        /// <summary>
        /// Null until assigned, like every collection in this namespace.
        /// </summary>
        private System.Collections.Generic.List<StateTransition2> transitions;
        public System.Collections.Generic.List<StateTransition2> Transitions { get { return transitions; } set { this.transitions = value; } }
    }

    /// <summary>
    /// A move from one state to another, holding the states by reference rather than by id.
    /// </summary>
    public sealed class StateTransition2
    {

        public StateTransition2()
        {

        }

        private string id;
        public string Id { get { return id; } set { this.id = value; } }

        private string name;
        public string Name { get { return name; } set { this.name = value; } }

        /// <summary>
        /// StateFrom and StateTo are separate objects; nothing here requires them to differ or to
        /// be non-null.
        /// </summary>
        private App.WorkflowState stateFrom;
        public App.WorkflowState StateFrom { get { return stateFrom; } set { this.stateFrom = value; } }

        private App.WorkflowState stateTo;
        public App.WorkflowState StateTo { get { return stateTo; } set { this.stateTo = value; } }

        private System.Collections.Generic.List<string> transitionFields;
        public System.Collections.Generic.List<string> TransitionFields { get { return transitionFields; } set { this.transitionFields = value; } }

        private System.Collections.Generic.List<string> mandatoryFields;
        public System.Collections.Generic.List<string> MandatoryFields { get { return mandatoryFields; } set { this.mandatoryFields = value; } }

        /// <summary>
        /// Kept as a bare string; nothing in this class ties it to the Id of the action whose
        /// Transitions list holds it.
        /// </summary>
        private string actionId;
        public string ActionId { get { return actionId; } set { this.actionId = value; } }
    }

    /// <summary>
    /// A state is only an id and a display name, so two instances with the same id are still
    /// distinct objects, since equality is not overridden.
    /// </summary>
    public sealed class WorkflowState
    {

        public WorkflowState()
        {

        }

        private string id;
        public string Id { get { return id; } set { this.id = value; } }

        private string name;
        public string Name { get { return name; } set { this.name = value; } }
    }

    /// <summary>
    /// Describes one field by id, name and a free-form type string.
    /// </summary>
    public sealed class FieldDefinition2
    {

        public FieldDefinition2()
        {

        }

        private string id;
        public string Id { get { return id; } set { this.id = value; } }

        private string name;
        public string Name { get { return name; } set { this.name = value; } }

        private string type;
        public string Type { get { return type; } set { this.type = value; } }
    }

    /// <summary>
    /// Wrapper whose Results list matches a JSON shape with a top-level results array.
    /// </summary>
    public sealed class FieldQueryResult
    {

        public FieldQueryResult()
        {

        }

        private System.Collections.Generic.List<App.FieldDefinition2> results;
        public System.Collections.Generic.List<App.FieldDefinition2> Results { get { return results; } set { this.results = value; } }
    }


    /// <summary>
    /// Declared without an access modifier, so it is internal to the assembly, like
    /// DocumentQueryResult, DocumentRecord2 and StatusOption.
    /// </summary>
    sealed class IdValuePair2
    {

        public IdValuePair2()
        {

        }

        private string id;
        public string Id { get { return id; } set { this.id = value; } }

        private string itemValue;
        /// <summary>
        /// The public name is Value while the backing field is itemValue; serializers see only the
        /// property name.
        /// </summary>
        public string Value { get { return itemValue; } set { this.itemValue = value; } }
    }


    /// <summary>
    /// Same results-wrapper shape as FieldQueryResult, but for document records.
    /// </summary>
    sealed class DocumentQueryResult
    {

        public DocumentQueryResult()
        {

        }

        private System.Collections.Generic.List<DocumentRecord2> results;
        public System.Collections.Generic.List<DocumentRecord2> Results { get { return results; } set { this.results = value; } }
    }

    public sealed class CustomAttribute3
    {

        public CustomAttribute3()
        {

        }

        /// <summary>
        /// The id is an int here while every other class uses string ids, so a missing value reads
        /// as 0 rather than null.
        /// </summary>
        private int id;
        public int Id { get { return id; } set { this.id = value; } }

        private string type;
        public string Type { get { return type; } set { this.type = value; } }

        private string name;
        public string Name { get { return name; } set { this.name = value; } }

        private string itemValue;
        public string Value { get { return itemValue; } set { this.itemValue = value; } }
    }


    /// <summary>
    /// One document entry with creation and modification audit data, workflow state, custom
    /// attributes and an approval status.
    /// </summary>
    sealed class DocumentRecord2
    {

        public DocumentRecord2()
        {

        }

        private string urn;
        public string Urn { get { return urn; } set { this.urn = value; } }

        private string itemUrn;
        public string ItemUrn { get { return itemUrn; } set { this.itemUrn = value; } }

        private string name;
        public string Name { get { return name; } set { this.name = value; } }

        private string title;
        public string Title { get { return title; } set { this.title = value; } }

        /// <summary>
        /// CreateTime and LastModifiedTime are non-nullable DateTime values, so an absent value
        /// shows up as DateTime.MinValue rather than null.
        /// </summary>
        private System.DateTime createTime;
        public System.DateTime CreateTime { get { return createTime; } set { this.createTime = value; } }

        private string createUserId;
        public string CreateUserId { get { return createUserId; } set { this.createUserId = value; } }

        private string createUserName;
        public string CreateUserName { get { return createUserName; } set { this.createUserName = value; } }

        private System.DateTime lastModifiedTime;
        public System.DateTime LastModifiedTime { get { return lastModifiedTime; } set { this.lastModifiedTime = value; } }

        private string lastModifiedUserId;
        public string LastModifiedUserId { get { return lastModifiedUserId; } set { this.lastModifiedUserId = value; } }

        private string lastModifiedUserName;
        public string LastModifiedUserName { get { return lastModifiedUserName; } set { this.lastModifiedUserName = value; } }

        private string entityType;
        public string EntityType { get { return entityType; } set { this.entityType = value; } }

        /// <summary>
        /// Defaults to 0 when never set, which cannot be told apart from a real revision 0.
        /// </summary>
        private int revisionNumber;
        public int RevisionNumber { get { return revisionNumber; } set { this.revisionNumber = value; } }

        private string processState;
        public string ProcessState { get { return processState; } set { this.processState = value; } }

        /// <summary>
        /// Attributes are held in a list rather than keyed by name, so lookups must scan it and
        /// duplicates are allowed.
        /// </summary>
        private System.Collections.Generic.List<CustomAttribute3> customAttributes;
        public System.Collections.Generic.List<CustomAttribute3> CustomAttributes { get { return customAttributes; } set { this.customAttributes = value; } }

        /// <summary>
        /// Null until assigned; readers must check before using Label or Value.
        /// </summary>
        private App.StatusOption approvalStatus;
        public App.StatusOption ApprovalStatus { get { return approvalStatus; } set { this.approvalStatus = value; } }
    }


    /// <summary>
    /// A label and value pair describing one approval status choice.
    /// </summary>
    sealed class StatusOption
    {

        public StatusOption()
        {

        }

        private string label;
        public string Label { get { return label; } set { this.label = value; } }

        private string itemValue;
        public string Value { get { return itemValue; } set { this.itemValue = value; } }
    }
}
