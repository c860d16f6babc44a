/*
 * Plain data types for folders, files, uploads, batch responses and collaborations, plus one
 * exception type. None has logic beyond one default value and the exception constructor. Every
 * property is a public auto-property, so reference-type members, including each list, stay null
 * until something assigns them.
 */
using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// Carries only a message string; no inner exception can be attached through this constructor.
    /// </summary>
    internal sealed class ApiException : Exception
    {
        public ApiException(string message) : base(message) { }
    }

    internal sealed class FolderInfo4
    {
        public string uid { get; set; }
        public string name { get; set; }
        public string folder { get; set; }
        public string url { get; set; }
        public DateTime created_at { get; set; }
        /// <summary>
        /// The same UserSummary2 type is reused here and in FileInfo2.
        /// </summary>
        public UserSummary2 created_by { get; set; }
        public bool deleted { get; set; }
        public string parentFolderId { get; set; }
        public string folderId { get; set; }
    }

    internal sealed class UserSummary2
    {
        /// <summary>
        /// Typed as object rather than string, so any value type or a null can be stored here.
        /// </summary>
        public object uid { get; set; }
        public object url { get; set; }
        public string email { get; set; }
    }

    internal sealed class FolderPage
    {
        /// <summary>
        /// Null unless assigned, so code that loops over it must handle null as well as an empty
        /// list.
        /// </summary>
        public List<FolderInfo4> data { get; set; }
        public string next_page_url { get; set; }
        /// <summary>
        /// An int, so counts above 2,147,483,647 cannot be held.
        /// </summary>
        public int total_count { get; set; }
    }

    internal sealed class FolderRef2
    {
        public string Uid { get; set; }
        public string Name { get; set; }
        public string FolderId { get; set; }
        public string ParentFolderId { get; set; }
    }

    internal sealed class ApiEndpoint
    {
        /// <summary>
        /// Defaults to "upload" whenever no other value is set, while path starts as null.
        /// </summary>
        public string method { get; set; } = "upload";
        public string path { get; set; }
    }

    internal sealed class BatchResponse
    {
        public List<ResponseEntry> data { get; set; }
    }

    internal sealed class ResponseEntry
    {
        public int status_code { get; set; }
        /// <summary>
        /// Kept as a raw string; nothing here parses it according to status_code.
        /// </summary>
        public string body { get; set; }
    }

    internal sealed class FormArguments
    {
        public string action { get; set; }
        /// <summary>
        /// A List keeps fields in insertion order and allows duplicate names.
        /// </summary>
        public List<FormField> fields { get; set; }
    }

    internal sealed class FormField
    {
        public string name { get; set; }
        public string value { get; set; }
    }

    internal sealed class UploadTarget2
    {
        public string uid { get; set; }
        public string webhook_url { get; set; }
        public FormArguments aws_post_form_arguments { get; set; }
    }

    internal sealed class FileInfo2
    {
        public DateTime created_at { get; set; }
        public UserSummary2 created_by { get; set; }
        public bool deleted { get; set; }
        public string folder { get; set; }
        public string name { get; set; }
        public string uid { get; set; }
        public string url { get; set; }
    }

    internal sealed class UploadOptions
    {
        public string name { get; set; }
        public string folder { get; set; }
        public string content_type { get; set; }
        /// <summary>
        /// False by default, since bool properties start at false.
        /// </summary>
        public bool auto_version { get; set; }
    }

    internal sealed class Collaboration
    {
        public string uid { get; set; }
        public string name { get; set; }
        public string custom_id { get; set; }
        public string type { get; set; }
        public string status { get; set; }
        public string owner { get; set; }
        public string start_date { get; set; }
        public string end_date { get; set; }
        public string street_1 { get; set; }
        /// <summary>
        /// Unlike street_1 and the other address parts, this is object, so non-string values fit.
        /// </summary>
        public object street_2 { get; set; }
        public string city { get; set; }
        public string region { get; set; }
        public string postal_code { get; set; }
        public string country { get; set; }
    }

    internal sealed class CollaborationPage
    {
        public List<Collaboration> data { get; set; }
        public int total_count { get; set; }
    }

    internal sealed class FileUploadRequest
    {
        public string file_type { get; set; }
        public string name { get; set; }
        public string document { get; set; }
        public string email { get; set; }
        public string s3_key { get; set; }
        /// <summary>
        /// A signed int caps size at 2,147,483,647 and permits negative values.
        /// </summary>
        public int size { get; set; }
    }
}
