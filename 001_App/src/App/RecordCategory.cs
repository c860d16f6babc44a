/*
 * Describes one record category of a project, holding its display colors and behavior flags, as a
 * Json.NET property bag. Each JsonProperty attribute repeats its property name exactly, so keys
 * keep this PascalCase spelling.
 */
using Newtonsoft.Json;
using System;

namespace App
{
    internal sealed class RecordCategory
    {
        /// <summary>
        /// RecordId and ProjectID are plain int, so absent keys read as 0, and a JSON null for
        /// either makes Json.NET throw.
        /// </summary>
        private int _recordId;
        private string _name;
        /// <summary>
        /// ColorHTML and TextColorHTML are kept as raw strings, and no color format is checked
        /// here.
        /// </summary>
        private string _colorHtml;
        private string _textColorHtml;
        private int _projectId;
        /// <summary>
        /// LastModified is parsed into DateTime, and an absent key leaves DateTime.MinValue.
        /// </summary>
        private System.DateTime _lastModified;
        /// <summary>
        /// The four flags default to false when their keys are missing, so a category is
        /// non-default, hidden from the dashboard, non-locking and silent unless the JSON says
        /// otherwise.
        /// </summary>
        private bool _isDefault;
        private bool _showInDashboard;
        private bool _locksRecords;
        private bool _sendsNotifications;
        private string _type;

        [JsonProperty("RecordId")]
        public int RecordId { get { return _recordId; } set { _recordId = value; } }

        [JsonProperty("Name")]
        public string Name { get { return _name; } set { _name = value; } }
        [JsonProperty("ColorHTML")]
        public string ColorHTML { get { return _colorHtml; } set { _colorHtml = value; } }
        [JsonProperty("TextColorHTML")]
        public string TextColorHTML { get { return _textColorHtml; } set { _textColorHtml = value; } }
        [JsonProperty("ProjectID")]
        public int ProjectID { get { return _projectId; } set { _projectId = value; } }
        [JsonProperty("LastModified")]
        public System.DateTime LastModified { get { return _lastModified; } set { _lastModified = value; } }
        [JsonProperty("IsDefault")]
        public bool IsDefault { get { return _isDefault; } set { _isDefault = value; } }
        [JsonProperty("ShowInDashboard")]
        public bool ShowInDashboard { get { return _showInDashboard; } set { _showInDashboard = value; } }
        [JsonProperty("LocksRecords")]
        public bool LocksRecords { get { return _locksRecords; } set { _locksRecords = value; } }
        [JsonProperty("SendsNotifications")]
        public bool SendsNotifications { get { return _sendsNotifications; } set { _sendsNotifications = value; } }
        [JsonProperty("Type")]
        public string Type { get { return _type; } set { _type = value; } }
    }
}
