/*
 * Models one page of a project listing. ProjectListResponseDto_V1 carries the page number, the
 * page size, the total result count, a more_pages value and project_list. Each element of
 * project_list is a GlueProjectListResponseDto_V1 describing one project.
 */
using System;
using System.Collections.Generic;

namespace Talnelia.Bim360.Glue.Dto.Response.V1
{
    [Serializable]
    internal sealed class GlueProjectListResponseDto_V1
    {
        public GlueProjectListResponseDto_V1()
        {
        }

        /// <summary>
        /// recent_model_info and permissions are lists of object, so their items stay untyped.
        /// </summary>
        public List<object> recent_model_info { get; set; }
        public string project_id { get; set; }
        public string project_name { get; set; }
        public string company_id { get; set; }
        public string created_date { get; set; }
        public string modify_date { get; set; }
        public string cmic_company_code { get; set; }
        public string cmic_project_code { get; set; }
        public string cw_project_code { get; set; }
        public string start_date { get; set; }
        public string end_date { get; set; }
        public string status { get; set; }
        public string thumbnail_modified_date { get; set; }
        public int value_number { get; set; }
        public string value_currency { get; set; }
        public bool has_views { get; set; }
        public bool has_markups { get; set; }
        public bool has_clashes { get; set; }
        public bool has_points { get; set; }
        public int total_member_count { get; set; }
        public int total_project_admin_count { get; set; }
        public int total_views_count { get; set; }
        public int total_markups_count { get; set; }
        public string last_activity_date { get; set; }
        public List<object> permissions { get; set; }

        /// <summary>
        /// This read-only view replaces every 'â' (U+00E2) in project_name with 'a', so "Grâce"
        /// becomes "Grace". It throws NullReferenceException when project_name is null.
        /// </summary>
        public string ProjectName { get { return ((String)project_name).Replace('\u00E2', 'a'); } }
        public string navisworks_version { get; set; }
    }

    [Serializable]
    internal sealed class ProjectListResponseDto_V1
    {
        public ProjectListResponseDto_V1()
        {
        }

        public List<GlueProjectListResponseDto_V1> project_list { get; set; }
        public int page { get; set; }
        public int page_size { get; set; }
        public int total_result_size { get; set; }
        /// <summary>
        /// more_pages is an int rather than a bool.
        /// </summary>
        public int more_pages { get; set; }
    }
}
