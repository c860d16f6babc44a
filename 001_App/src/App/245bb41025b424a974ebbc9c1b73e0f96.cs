/*
 * Holds plain data shapes for cursors, field errors, paged entry lists, submittal types and hub
 * users, plus one routine that turns a JSON array of users into a list. Each class is sealed and
 * exposes each private field through a get/set property that reads or writes it with no checks, so
 * nothing here validates, defaults or copies what callers assign. UserListResponse2.ParseUsers is
 * the only behaviour: it keeps the raw text, passes it to JsonHelper.Deserialize as a HubUserInfo
 * array, and stores the result as a list. PagedResults pairs a list of EntryState records with a
 * Pagination2 value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace App
{
    /// <summary>
    /// Carries a previous and a next identifier as independent strings; both are null until
    /// assigned, and no code here requires either one to be set, so a reader must handle any mix of
    /// present and absent values.
    /// </summary>
    public sealed class PageCursor2
    {
        private string previousCustomIdentifier;
        private string nextCustomIdentifier;

        public string PreviousCustomIdentifier
        {
            get
            {
                return previousCustomIdentifier;
            }
            set
            {
                previousCustomIdentifier = value;
            }
        }

        public string NextCustomIdentifier
        {
            get
            {
                return nextCustomIdentifier;
            }
            set
            {
                nextCustomIdentifier = value;
            }
        }
    }

    /// <summary>
    /// Describes one error by field, title and a list of detail messages; all three stay null until
    /// assigned, so callers must null-check Detail before enumerating it.
    /// </summary>
    public sealed class ErrorDetail
    {
        private string field;
        private string title;
        private List<string> detail;

        public string Field
        {
            get
            {
                return field;
            }
            set
            {
                field = value;
            }
        }

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        public List<string> Detail
        {
            get
            {
                return detail;
            }
            // The setter keeps the caller's list reference rather than a copy, so adding to or
            // clearing that list afterwards changes what this object reports, and the reverse.
            set
            {
                detail = value;
            }
        }
    }

    /// <summary>
    /// Declared internal, so it can be used only inside this assembly even though its element type
    /// EntryState is public.
    /// </summary>
    internal sealed class PagedResults
    {
        private List<EntryState> results;
        private Pagination2 pagination;

        public List<EntryState> Results
        {
            get
            {
                return results;
            }
            set
            {
                results = value;
            }
        }

        public Pagination2 Pagination
        {
            get
            {
                return pagination;
            }
            set
            {
                pagination = value;
            }
        }
    }

    /// <summary>
    /// CreatedAt and UpdatedAt are DateTime, a value type, so when never assigned they read as
    /// default(DateTime), 0001-01-01 00:00:00, not null; callers cannot tell an unset timestamp
    /// from that value.
    /// </summary>
    public sealed class EntryState
    {
        private string id;
        private string title;
        private string identifier;
        private string createdBy;
        private DateTime createdAt;
        private string updatedBy;
        private DateTime updatedAt;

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

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        public string Identifier
        {
            get
            {
                return identifier;
            }
            set
            {
                identifier = value;
            }
        }

        public string CreatedBy
        {
            get
            {
                return createdBy;
            }
            set
            {
                createdBy = value;
            }
        }

        public DateTime CreatedAt
        {
            get
            {
                return createdAt;
            }
            set
            {
                createdAt = value;
            }
        }

        public string UpdatedBy
        {
            get
            {
                return updatedBy;
            }
            set
            {
                updatedBy = value;
            }
        }

        public DateTime UpdatedAt
        {
            get
            {
                return updatedAt;
            }
            set
            {
                updatedAt = value;
            }
        }
    }

    /// <summary>
    /// IsActive and IsInUse are separate booleans that both start as false; nothing here keeps them
    /// consistent with each other, so any of the four combinations can be stored.
    /// </summary>
    public sealed class SubmittalType
    {
        private string id;
        private string value;
        private bool isActive;
        private bool isInUse;
        private string createdBy;
        private DateTime createdAt;
        private string updatedBy;
        private DateTime updatedAt;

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

        public string Value
        {
            get
            {
                return this.value;
            }
            // Inside this property the bare name value means the setter's implicit parameter, so
            // the field has to be reached as this.value; writing value = value in the setter would
            // only assign the parameter to itself and leave the field unchanged.
            set
            {
                this.value = value;
            }
        }

        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
            }
        }

        public bool IsInUse
        {
            get
            {
                return isInUse;
            }
            set
            {
                isInUse = value;
            }
        }

        public string CreatedBy
        {
            get
            {
                return createdBy;
            }
            set
            {
                createdBy = value;
            }
        }

        public DateTime CreatedAt
        {
            get
            {
                return createdAt;
            }
            set
            {
                createdAt = value;
            }
        }

        public string UpdatedBy
        {
            get
            {
                return updatedBy;
            }
            set
            {
                updatedBy = value;
            }
        }

        public DateTime UpdatedAt
        {
            get
            {
                return updatedAt;
            }
            set
            {
                updatedAt = value;
            }
        }
    }

    /// <summary>
    /// Users stays null until ParseUsers has run to completion on non-empty input, so readers must
    /// expect null before that point.
    /// </summary>
    internal sealed class UserListResponse2
    {
        private string rawJsonResponse;
        private List<HubUserInfo> users;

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

        public List<HubUserInfo> Users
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

        /// <summary>
        /// Stores the given text, deserializes it as an array of HubUserInfo and replaces Users
        /// with a list built from that array; it returns nothing, so callers read the outcome from
        /// RawJsonResponse and Users afterwards.
        /// </summary>
        internal void ParseUsers(string json)
        {
            // On null or empty input the method returns before touching either property, so values
            // from an earlier call remain in place; a whitespace-only string such as "  " is not
            // caught by IsNullOrEmpty and goes on to the deserializer.
            if (string.IsNullOrEmpty(json))
                return;

            // The text is stored before deserializing, and the next line reads it back through the
            // property; if Deserialize throws, RawJsonResponse already holds the new text while
            // Users still holds the previous list.
            RawJsonResponse = json;
            HubUserInfo[] parsedUsers = JsonHelper.Deserialize<HubUserInfo[]>(RawJsonResponse);
            // Select with an identity lambda followed by ToList builds a new List in the array's
            // order, for example a JSON array of three user objects yields a three-element list;
            // if the deserializer returns null, Select throws ArgumentNullException and Users is
            // not changed.
            Users = parsedUsers.Select(user => user).ToList();
        }
    }

    /// <summary>
    /// This type is the element type that ParseUsers requests from JsonHelper.Deserialize, so
    /// renaming or retyping a public property here changes which data that call can fill in.
    /// Property names mix PascalCase and snake_case; the lowercase ones such as email and status
    /// are backed by underscore-prefixed fields, because a field and a property in the same class
    /// cannot share a name.
    /// </summary>
    public sealed class HubUserInfo
    {
        private string id;
        private string _email;
        private string name;
        private string _nickname;
        private string firstName;
        private string lastName;
        private string uid;
        private string imageUrl;
        private string addressLine1;
        private string addressLine2;
        private string city;
        private string postalCode;
        /// <summary>
        /// Typed as object rather than string, so whatever value is assigned is stored as is;
        /// readers must test its runtime type before treating it as text.
        /// </summary>
        private object stateOrProvince;
        private string _country;
        private string _phone;
        private string _company;
        private string jobTitle;
        private string _industry;
        private string aboutMe;
        /// <summary>
        /// Creation, update and last-sign-in times are kept as raw strings here, unlike
        /// EntryState's DateTime fields, so no parsing or time-zone handling takes place and any
        /// comparison between them is textual.
        /// </summary>
        private string createdAt;
        private string updatedAt;
        private string accountId;
        private string role;
        private string _status;
        private string companyId;
        private string companyName;
        private string lastSignIn;
        /// <summary>
        /// The access level and the role are stored as free-form strings with no set of allowed
        /// values checked here, so any text assigned is kept unchanged.
        /// </summary>
        private string accessLevel;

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

        public string email
        {
            get
            {
                return this._email;
            }
            set
            {
                this._email = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string nickname
        {
            get
            {
                return this._nickname;
            }
            set
            {
                this._nickname = value;
            }
        }

        public string first_name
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

        public string last_name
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

        public string Uid
        {
            get
            {
                return uid;
            }
            set
            {
                uid = value;
            }
        }

        public string image_url
        {
            get
            {
                return imageUrl;
            }
            set
            {
                imageUrl = value;
            }
        }

        public string address_line_1
        {
            get
            {
                return addressLine1;
            }
            set
            {
                addressLine1 = value;
            }
        }

        public string address_line_2
        {
            get
            {
                return addressLine2;
            }
            set
            {
                addressLine2 = value;
            }
        }

        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
            }
        }

        public string postal_code
        {
            get
            {
                return postalCode;
            }
            set
            {
                postalCode = value;
            }
        }

        public object state_or_province
        {
            get
            {
                return stateOrProvince;
            }
            set
            {
                stateOrProvince = value;
            }
        }

        public string country
        {
            get
            {
                return this._country;
            }
            set
            {
                this._country = value;
            }
        }

        public string phone
        {
            get
            {
                return this._phone;
            }
            set
            {
                this._phone = value;
            }
        }

        public string company
        {
            get
            {
                return this._company;
            }
            set
            {
                this._company = value;
            }
        }

        public string job_title
        {
            get
            {
                return jobTitle;
            }
            set
            {
                jobTitle = value;
            }
        }

        public string industry
        {
            get
            {
                return this._industry;
            }
            set
            {
                this._industry = value;
            }
        }

        public string about_me
        {
            get
            {
                return aboutMe;
            }
            set
            {
                aboutMe = value;
            }
        }

        public string created_at
        {
            get
            {
                return createdAt;
            }
            set
            {
                createdAt = value;
            }
        }

        public string updated_at
        {
            get
            {
                return updatedAt;
            }
            set
            {
                updatedAt = value;
            }
        }

        public string account_id
        {
            get
            {
                return accountId;
            }
            set
            {
                accountId = value;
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

        public string status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }

        public string company_id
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

        public string company_name
        {
            get
            {
                return companyName;
            }
            set
            {
                companyName = value;
            }
        }

        public string last_sign_in
        {
            get
            {
                return lastSignIn;
            }
            set
            {
                lastSignIn = value;
            }
        }

        public string access_level
        {
            get
            {
                return accessLevel;
            }
            set
            {
                accessLevel = value;
            }
        }
    }
}
