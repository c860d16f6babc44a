/*
 * Holds one member of a project roster: identity and contact fields, account state, session and
 * activity data, and icon values for four sizes.
 */
using System;
using System.Collections.Generic;

namespace Talnelia.Bim360.Glue.Dto.Response.V1
{
    [Serializable]
    internal sealed class ProjectRoster
    {
        public ProjectRoster()
        {
        }

        public string user_id { get; set; }
        public string login_name { get; set; }
        public string autodesk_internal_id { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string email { get; set; }
        public string company { get; set; }
        public string created_date { get; set; }
        public int num_sessions { get; set; }
        /// <summary>
        /// disabled, deleted and password_change_required are ints rather than bools.
        /// </summary>
        public int disabled { get; set; }
        public int deleted { get; set; }
        public int password_change_required { get; set; }
        public int user_color { get; set; }
        public string user_company_name { get; set; }
        public string user_type { get; set; }
        public string last_activity_date { get; set; }
        public string icon_20x20 { get; set; }
        public string icon_50x50 { get; set; }
        public string icon_58x58 { get; set; }
        public string icon_176x176 { get; set; }
        /// <summary>
        /// Here permissions is a list of strings, while the project listing types its permissions
        /// as List&lt;object&gt;.
        /// </summary>
        public List<string> permissions { get; set; }
    }
}
