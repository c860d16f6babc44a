/*
 * Holds plain data with no logic. FormColumn describes one column through a title, an integer
 * position, several boolean flags and a string-to-string dropdown map, and IssueLocationLink pairs
 * two container id strings. Nothing validates values, so callers must set every property they rely
 * on.
 */
namespace App {
    using System.Collections.Generic;

    public sealed class FormColumn {
        private string title;
        /// <summary>
        /// Not range-checked; it is 0 when never set.
        /// </summary>
        private int position;
        private bool isEditable;
        private bool isRequired;
        private bool isDateFormateRequired;
        private bool isDropDownValidation;
        private bool isDropdownRecordSpecific;
        /// <summary>
        /// The setter stores the caller's dictionary itself, so later changes to that dictionary
        /// show through this column. It stays null until it is assigned.
        /// </summary>
        private Dictionary<string, string> dropdownList;

        public FormColumn() {
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public int Position
        {
            get { return position; }
            set { position = value; }
        }

        public bool IsEditable
        {
            get { return isEditable; }
            set { isEditable = value; }
        }

        public bool IsRequired
        {
            get { return isRequired; }
            set { isRequired = value; }
        }

        public bool IsDateFormateRequired
        {
            get { return isDateFormateRequired; }
            set { isDateFormateRequired = value; }
        }

        public bool IsDropDownValidation
        {
            get { return isDropDownValidation; }
            set { isDropDownValidation = value; }
        }

        public bool IsDropdownRecordSpecific
        {
            get { return isDropdownRecordSpecific; }
            set { isDropdownRecordSpecific = value; }
        }

        public Dictionary<string, string> DropdownList
        {
            get { return dropdownList; }
            set { dropdownList = value; }
        }
    }

    /// <summary>
    /// Links an issue container id to a location container id; both strings stay null until
    /// assigned.
    /// </summary>
    public sealed class IssueLocationLink {
        private string issueContainerId;
        private string locationContainerId;

        public IssueLocationLink() {
        }

        public string IssueContainerId
        {
            get { return issueContainerId; }
            set { issueContainerId = value; }
        }

        public string LocationContainerId
        {
            get { return locationContainerId; }
            set { locationContainerId = value; }
        }
    }
}
