/*
 * Holds the web API's relative request paths as string constants, grouped by area, with {0} and
 * {1} composite-format slots for ids and paging offsets.
 */
namespace App
{
	internal struct ApiEndpoints
	{
		public struct CurrentUserEndpoints
		{
			public const string CurrentUserPath = "/me";
		}

		public struct AuthEndpoints
		{
			public const string TokenPath = "oauth/token";

			public const string AuthorizePath = "oauth/authorize";

			public const string RevokePath = "oauth/revoke";
		}

		public struct ProjectEndpoints
		{
			/// <summary>
			/// {0} is the skip offset and the page size is fixed at 50, so a value of 100 gives
			/// "/projects?limit=50&amp;skip=100", the third page.
			/// </summary>
			public const string ProjectsPath = "/projects?limit=50&skip={0}";

			public const string ProjectUsersPath = "projects/{0}/users/{1}";

			public const string ProjectAttachmentsPath = "/projects/{0}/attachments";

			/// <summary>
			/// {0} takes the project and {1} the skip offset, paged by 50 as in ProjectsPath.
			/// </summary>
			public const string ProjectAttachmentsPagePath = "/projects/{0}/attachments?limit=50&skip={1}";

			public const string ProjectAttachmentsRootPath = "/projects/{0}/attachments";

			public const string AttachmentUploadsPath = "projects/{0}/attachments/uploads";

			public const string AttachmentPath = "projects/{0}/attachments/{1}";

			public const string BatchPath = "/batch";
		}
	}
}
