using System;
using System.Collections.Generic;
using Talnelia.Bim360.Forge;

namespace App
{
  /// <summary>
  /// Shared cache for one import or export run, filled from the platform and the spreadsheet and
  /// then read by later steps. Every property is a plain field wrapper, so nothing here validates,
  /// copies or clears the collections it holds; a null stays null until a caller assigns one.
  /// </summary>
  public sealed class ForgeImportData
  {
    private IssueLocationLink containerId;

        private List<FieldDefinition> forgeCustomAttributeDefinitions;

        private Dictionary<string, string> rootCauses;

        private List<IssueType2> issueTypes;

        private Dictionary<string, string> issueSubTypes;

        /// <summary>
        /// Keys here should match the keys of IssueSubTypes, since both are keyed by subtype GUID.
        /// </summary>
        private Dictionary<string, string> issueSubTypeToTypeMapping;

        /// <summary>
        /// Each value holds a start and an end index into the subtype list for one type GUID, so it
        /// must be rebuilt whenever IssueSubTypes or IssueTypes change or the ranges point at the
        /// wrong subtypes.
        /// </summary>
        private Dictionary<string, int[]> issueTypeToSubTypeRangeMapping;

        private Dictionary<string, string> locations;

        /// <summary>
        /// Keyed by email because spreadsheet rows name users by email, and the platform needs the
        /// user id.
        /// </summary>
        private Dictionary<string, string> projectUsers;

        /// <summary>
        /// Entries are not in the same order as the issue list, so look them up by name rather than
        /// by position.
        /// </summary>
        private Dictionary<string, string> assignees;

        private List<Dictionary<string, FieldOption2>> issuesListForDownload;

        /// <summary>
        /// One dictionary per spreadsheet row, keyed by column.
        /// </summary>
        private List<Dictionary<string, string>> issuesFromExcel;

        private List<Issue2> formattedForgeIssues;

        private Dictionary<string, FormColumn> propertyMappings;

        private List<CustomAttributeMapping> forgeCustomAttributeMappings;

        public IssueLocationLink ContainerId
    {
      get
      {
        return containerId;
      }
      set
      {
        containerId = value;
      }
    }

    /// <summary>
    /// Cached Forge custom attribute definitions.
    /// </summary>
    public List<FieldDefinition> ForgeCustomAttributeDefinitions
    {
      get
      {
        return forgeCustomAttributeDefinitions;
      }
      set
      {
        forgeCustomAttributeDefinitions = value;
      }
    }

    /// <summary>
    /// All root causes for the project. List of name-id pairs
    /// </summary>
    public Dictionary<string, string> RootCauses
    {
      get
      {
        return rootCauses;
      }
      set
      {
        rootCauses = value;
      }
    }

    /// <summary>
    /// All issue types for the project.
    /// </summary>
    public List<IssueType2> IssueTypes
    {
      get
      {
        return issueTypes;
      }
      set
      {
        issueTypes = value;
      }
    }

    /// <summary>
    /// Subtype GUID -> subtype title mapping
    /// </summary>
    public Dictionary<string, string> IssueSubTypes
    {
      get
      {
        return issueSubTypes;
      }
      set
      {
        issueSubTypes = value;
      }
    }

    /// <summary>
    /// Subtype GUID -> type GUID mapping
    /// </summary>
    public Dictionary<string, string> IssueSubTypeToTypeMapping
    {
      get
      {
        return issueSubTypeToTypeMapping;
      }
      set
      {
        issueSubTypeToTypeMapping = value;
      }
    }

    /// <summary>
    /// Type GUID -> start and end indexes of its subtypes
    /// </summary>
    public Dictionary<string, int[]> IssueTypeToSubTypeRangeMapping
    {
      get
      {
        return issueTypeToSubTypeRangeMapping;
      }
      set
      {
        issueTypeToSubTypeRangeMapping = value;
      }
    }

    /// <summary>
    /// This is folder path -> folder guid mapping
    /// </summary>
    public Dictionary<string, string> Locations
    {
      get
      {
        return locations;
      }
      set
      {
        locations = value;
      }
    }

    /// <summary>
    /// This is a collection of email -> forge user id as we use email to look up to forge user id
    /// </summary>
    public Dictionary<string, string> ProjectUsers
    {
      get
      {
        return projectUsers;
      }
      set
      {
        projectUsers = value;
      }
    }

    /// <summary>
    /// This is a mapping of username to id for assignees requested in a CSV file. Order of things between this and the issue list is not the same.
    /// </summary>
    public Dictionary<string, string> Assignees
    {
      get
      {
        return assignees;
      }
      set
      {
        assignees = value;
      }
    }

    public List<Dictionary<string, FieldOption2>> IssuesListForDownload
    {
      get
      {
        return issuesListForDownload;
      }
      set
      {
        issuesListForDownload = value;
      }
    }

    public List<Dictionary<string, string>> IssuesFromExcel
    {
      get
      {
        return issuesFromExcel;
      }
      set
      {
        issuesFromExcel = value;
      }
    }

    public List<Issue2> FormattedForgeIssues
    {
      get
      {
        return formattedForgeIssues;
      }
      set
      {
        formattedForgeIssues = value;
      }
    }

        /// <summary>
        /// Auto-property, unlike the rest, so it has no backing field to set directly.
        /// </summary>
        public Talnelia.Bim360.Forge.ProjectPlatform ProjectPlatform { get; set; }

        /// <summary>
        /// The user issues are assigned to when a row names none.
        /// </summary>
        public string DefaultAssigneeId { get; set; }

    public Dictionary<string, FormColumn> PropertyMappings
    {
      get
      {
        return propertyMappings;
      }
      set
      {
        propertyMappings = value;
      }
    }

    /// <summary>
    /// Category (issue category) name -> id mapping.
    /// </summary>
    public Dictionary<string, string> Categories { get; set; }

    public List<CustomAttributeMapping> ForgeCustomAttributeMappings
    {
      get
      {
        return forgeCustomAttributeMappings;
      }
      set
      {
        forgeCustomAttributeMappings = value;
      }
    }
  }
}
