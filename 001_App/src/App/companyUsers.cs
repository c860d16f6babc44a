/*
 * Holds user and member data as plain string fields. UserListResponse wraps a list of ProjectUser
 * records. ProjectUser only stores values that other code assigns to it. MemberInfo2 fills itself:
 * PopulateFromJson parses one JSON object into a string-keyed dictionary and copies selected keys
 * into its fields. It also keeps the original text in RawJsonResponse.
 */
using System.Collections.Generic;

namespace App
{
  /// <summary>
  /// Wraps the users list in one object and adds no logic. Users stays null until something assigns
  /// it.
  /// </summary>
  internal sealed class UserListResponse
  {
    private List<ProjectUser> users;

    public List<ProjectUser> Users
    {
      get
      {
        return users;
      }
      set
      {
        users = value;
      }
    }
  }

  /// <summary>
  /// Each user field is a plain string and is stored without any checks. Permissions is a single
  /// string rather than a collection, so any splitting or parsing of it is left to the caller.
  /// </summary>
  internal sealed class ProjectUser
  {
        private string email;

        private string firstName;

        private string lastName;

        private string companyId;

        private string role;

        private string permissions;

    public string Email
    {
      get
      {
        return email;
      }
      set
      {
        email = value;
      }
    }

    public string FirstName
    {
      get
      {
        return firstName;
      }
      set
      {
        firstName = value;
      }
    }

    public string LastName
    {
      get
      {
        return lastName;
      }
      set
      {
        lastName = value;
      }
    }

    public string CompanyId
    {
      get
      {
        return companyId;
      }
      set
      {
        companyId = value;
      }
    }

    public string Role
    {
      get
      {
        return role;
      }
      set
      {
        role = value;
      }
    }

    public string Permissions
    {
      get
      {
        return permissions;
      }
      set
      {
        permissions = value;
      }
    }
  }

  internal sealed class MemberInfo2
  {
    /// <summary>
    /// Raw JSON response from the API for this member.
    /// </summary>
    private string rawJsonResponse;

        /// <summary>
        /// BIM360 member ID. Stored as a string for easier manipulation.
        /// </summary>
        private string id;

        /// <summary>
        /// Email of the company user.
        /// </summary>
        private string email;

        /// <summary>
        /// BIM360 Company ID.
        /// </summary>
        private string companyId;

        /// <summary>
        /// Role of the company user.
        /// </summary>
        private string role;

        /// <summary>
        /// Status of the company user.
        /// </summary>
        private string status;

    public string RawJsonResponse
    {
      get
      {
        return rawJsonResponse;
      }
      set
      {
        rawJsonResponse = value;
      }
    }

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        public string CompanyId
        {
            get
            {
                return companyId;
            }
            set
            {
                companyId = value;
            }
        }

        public string Role
        {
            get
            {
                return role;
            }
            set
            {
                role = value;
            }
        }

        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        /// <summary>
        /// Fills this instance from one JSON object. Each field is read from its own key,
        /// independently of the others, so the order of the assignments below carries no meaning.
        /// </summary>
        internal void PopulateFromJson(string rawJson)
        {
            // Null, empty or whitespace-only input, such as "  ", returns at once and leaves every
            // field as it was, RawJsonResponse included.
            if (string.IsNullOrWhiteSpace(rawJson))
                return;

            // The raw text is stored before parsing. If deserialization throws, RawJsonResponse
            // holds the new input while the other fields keep their earlier values.
            RawJsonResponse = rawJson;

            var json = JsonHelper.Deserialize<Dictionary<string, object>>(RawJsonResponse);

            // Each property is read from a camelCase key; for example, "companyId" fills
            // CompanyId.
            Id = HttpRequestExtensions.GetValueOrDefault<string>(json, "id");
            Email = HttpRequestExtensions.GetValueOrDefault<string>(json, "email");
            CompanyId = HttpRequestExtensions.GetValueOrDefault<string>(json, "companyId");
            Role = HttpRequestExtensions.GetValueOrDefault<string>(json, "role");
            // Status is filled from the "status" key.
            Status = HttpRequestExtensions.GetValueOrDefault<string>(json, "status");
        }
    }
}
