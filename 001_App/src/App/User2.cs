/*
 * Stores one user record parsed from JSON: identity and contact text, job and company data, a
 * status string, three untyped lists, and the record's own JSON. UsersResponse.Load builds each
 * instance from one dictionary in a response and assigns every property except CompanyName. The
 * public property names are lower camel case and differ from the field names behind them, so a
 * search by field name will not find the public members.
 */
namespace App
{
    public sealed class User2
    {
        /// <summary>
        /// JSON text of this one user object, not of the whole response that held it.
        /// </summary>
        private string rawJsonResponse;
        private string userId;
        private string userEmail;
        private string userName;
        private string userFirstName;
        private string userLastName;
        private string userAutodeskId;
        private string userAnalyticsId;
        private string userJobTitle;
        private string userCompanyId;
        private string userStatus;
        /// <summary>
        /// The three list fields are non-generic ArrayList, so elements come out as object and
        /// callers must cast them, and this class fixes no element type.
        /// </summary>
        private System.Collections.ArrayList userServices;
        private System.Collections.ArrayList userRoleIds;
        private System.Collections.ArrayList userProducts;
        /// <summary>
        /// CompanyName breaks the lower-case naming of the other properties and is the one value
        /// UsersResponse.Load does not assign, so it stays null until set directly.
        /// </summary>
        private string companyName;

        /// <summary>
        /// The constructor has no logic: strings and lists start null, and the object is filled
        /// through setters, as the object initializer in UsersResponse.Load does.
        /// </summary>
        public User2()
        {
        }


        public string RawJsonResponse
        {
            get
            {
                string result = this.rawJsonResponse;
                return result;
            }
            set
            {
                this.rawJsonResponse = value;
            }
        }

        /// <summary>
        /// Backed by userId, and each lower-case property below likewise reads and writes the field
        /// whose name is the user prefix plus the property name.
        /// </summary>
        public string id
        {
            get
            {
                string result = this.userId;
                return result;
            }
            set
            {
                this.userId = value;
            }
        }

        public string email
        {
            get
            {
                string result = this.userEmail;
                return result;
            }
            set
            {
                this.userEmail = value;
            }
        }

        public string name
        {
            get
            {
                string result = this.userName;
                return result;
            }
            set
            {
                this.userName = value;
            }
        }

        public string firstName
        {
            get
            {
                string result = this.userFirstName;
                return result;
            }
            set
            {
                this.userFirstName = value;
            }
        }

        public string lastName
        {
            get
            {
                string result = this.userLastName;
                return result;
            }
            set
            {
                this.userLastName = value;
            }
        }

        public string autodeskId
        {
            get
            {
                string result = this.userAutodeskId;
                return result;
            }
            set
            {
                this.userAutodeskId = value;
            }
        }

        public string analyticsId
        {
            get
            {
                string result = this.userAnalyticsId;
                return result;
            }
            set
            {
                this.userAnalyticsId = value;
            }
        }

        public string jobTitle
        {
            get
            {
                string result = this.userJobTitle;
                return result;
            }
            set
            {
                this.userJobTitle = value;
            }
        }

        public string companyId
        {
            get
            {
                string result = this.userCompanyId;
                return result;
            }
            set
            {
                this.userCompanyId = value;
            }
        }

        public string status
        {
            get
            {
                string result = this.userStatus;
                return result;
            }
            set
            {
                this.userStatus = value;
            }
        }

        /// <summary>
        /// Null until assigned, so check it before enumerating.
        /// </summary>
        public System.Collections.ArrayList services
        {
            get
            {
                System.Collections.ArrayList result = this.userServices;
                return result;
            }
            set
            {
                this.userServices = value;
            }
        }

        public System.Collections.ArrayList roleIds
        {
            get
            {
                System.Collections.ArrayList result = this.userRoleIds;
                return result;
            }
            set
            {
                this.userRoleIds = value;
            }
        }

        /// <summary>
        /// Unlike UserProducts.Products, which is a typed List of ProductAccess, this list has no
        /// fixed element type.
        /// </summary>
        public System.Collections.ArrayList products
        {
            get
            {
                System.Collections.ArrayList result = this.userProducts;
                return result;
            }
            set
            {
                this.userProducts = value;
            }
        }

        public string CompanyName
        {
            get
            {
                string result = this.companyName;
                return result;
            }
            set
            {
                this.companyName = value;
            }
        }
    }
}
