/*
 * Resolves attachment details for a handler: it finds where a file name exists on a drive, derives
 * display text and id paths from submittals and project files, turns error responses into
 * messages, and builds dated metadata entries for issues and submittals. The name check probes up
 * to three candidate paths in turn, logging each miss. The two metadata builders run the same
 * steps: pick a date, format the entry name from it, then set the create time, creator and
 * last-modified time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using System.Collections.Concurrent;
using RalnoTo;
using System.ServiceModel;
using System.Net;

namespace App
{
	internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
	{
#pragma warning restore 1591

		/// <summary>
		/// Probes three paths in order: the bare file name, then folderPath\fileName, then
		/// folderPath\fileName\subFolderName. The first hit becomes resolvedPath and returns true.
		/// For example, with folderPath "A", fileName "b" and subFolderName "c", the probes are
		/// "b", "A\b" and "A\b\c".
		/// </summary>
		bool TrySendReport(string folderPath, string driveId, string fileName, string subFolderName, out string resolvedPath, out string existingName)
		{
			existingName = string.Empty;

			if (TryGetPropertyValue(fileName, driveId, out existingName))
			{
				resolvedPath = fileName;
				return true;
			}
			else
			{
				ObjectWarningLogger.Log(AttachmentHandlerLogReader.GetLogger(this), string.Format("Conflict in file name at destination folder: {0} file: {1}", fileName, existingName));
				string alternativePath = ThreeStringConcatenator.Concat(folderPath, "\\", fileName);
				string foundName;
				if (TryGetPropertyValue(alternativePath, driveId, out foundName))
				{
					resolvedPath = alternativePath;
					InfoLogger.Log(AttachmentHandlerLogReader.GetLogger(this), string.Format("File found in alternative location: {0} from original location: {1}", alternativePath, folderPath));
					return true;
				}
				// Here foundName holds the name from the failed second probe; the third probe
				// overwrites it.
				WarningLogger.Log(AttachmentHandlerLogReader.GetLogger(this), string.Format("Conflict resolved with file: {0} from original file: {1} with new file: {2}", folderPath, foundName, alternativePath));

				alternativePath = StringConcatenator.Concat(new string[] { folderPath, "\\", fileName, "\\", subFolderName });
				if (TryGetPropertyValue(alternativePath, driveId, out foundName))
				{
					resolvedPath = alternativePath;
					InfoLogger.Log(AttachmentHandlerLogReader.GetLogger(this), string.Format("File found in alternative location: {0} from original location: {1}", alternativePath, folderPath));
					return true;

				}
				WarningLogger.Log(AttachmentHandlerLogReader.GetLogger(this), string.Format("Conflict resolved with file: {0} from original file: {1} with new file: {2}", folderPath, foundName, alternativePath));

				// On a full miss the caller gets no path. existingName keeps the first probe's
				// name when StringNullOrWhiteSpaceChecker.IsEmpty reports the third probe's name
				// as empty; otherwise it takes that name.
				resolvedPath = null;
				existingName = StringNullOrWhiteSpaceChecker.IsEmpty(foundName) ? existingName : foundName;
				return false;
			}
		}

		/// <summary>
		/// Reads the entry's id object and tries it as a Submittal2 first, returning its name.
		/// Failing that, it tries it as a ProjectFile and returns the formatted id of its parent
		/// Submittal. It returns null when neither cast applies or the parent is not a Submittal.
		/// </summary>
		string ResolveValueText(FileEntry4 entry)
		{
			Submittal2 submittal = LoadResultCast.As(FileIdReader.Read(entry));
			if (submittal != null)
			{
				return Submittal2IdReader.GetName(submittal);
			}
			else
			{
				ProjectFile projectFile = RendererCast.AsRenderer(FileIdReader.Read(entry));
				if (projectFile != null)
				{
					Submittal thread = ThreadRecordCast.AsThreadRecord(ProjectFileSourceDataReader.GetParent(projectFile));
					if (thread == null)
					{
						return null;
					}
					long id = SubmittalIdAccessor.GetId(thread);
					return ExpiryWrapper.FormatId(ref id);
				}
				return null;
			}
		}
		/// <summary>
		/// Succeeds only when the user list loads and some user matches the profile. On success
		/// idPath becomes "id:&lt;profile id&gt;:/". On failure it stays empty.
		/// </summary>
		bool TryValidateEntry(Submittal2 submittal, AccessProfile profile, out string idPath)
		{
			#region anon class
			// The context carries the profile so that its MatchesTerm method can serve as the
			// predicate for FirstOrDefault below.
			AttachmentHandlerBase.FilterContext filterContext = new AttachmentHandlerBase.FilterContext();
			filterContext.Term = profile;
			#endregion
			idPath = string.Empty;
			List<UserIdentity> users = IssueQueryBuilder.GetStore(this).ListProjects(AttachmentHandlerProjectReader.GetQuery(this));
			if (users != null)
			{
				UserIdentity match = users.FirstOrDefault(filterContext.MatchesTerm);
				if (match != null)
				{
					idPath = ThreeStringConcatenator.Concat("id:", profile?.Id, ":/");
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Picks the first rule that applies. A code passing the suffix test gives the code, with
		/// the detail message appended when present. Otherwise, any details give the joined keys of
		/// the details that pass the file-type filter. Otherwise, an empty message gives a fixed
		/// table text. Otherwise, the message itself is returned. A null error falls through to the
		/// fixed text.
		/// </summary>
		string FormatSourceList(ErrorResponse error)
		{
			if (!StringNullOrEmptyChecker.IsNullOrEmpty(error != null ? ErrorResponseTitleReader.GetCode(error) : DefaultPath.Empty))
			{
				if (SuffixMatcher.EndsWith(StringConverter.Convert(ErrorResponseTitleReader.ReadCode(error)), StringTable2.Get(10663)))
				{
					string message = ErrorResponseTitleReader.ReadCode(error);
					if (!StringNullOrEmptyChecker.IsNullOrEmpty(ErrorResponseDetailReader.ReadMessage(error))) message = ThreeStringConcatenator.Concat(message, StringTable2.Get(18526), ErrorResponseDetailReader.ReadMessage(error));
					return SingletonHolder0849.Format(StringTable2.Get(81498), message);
				}
			}
			// The == true comparison makes a null details collection count the same as an empty
			// one.
			if (error != null && ErrorDetailsAccessor.GetDetails(error)?.Any() == true)
			{
				// The filter and selector delegates are created on first use, stored in static
				// fields on Selectors and reused on later calls.
				IEnumerable<string> itemKeys = ErrorDetailsAccessor.ReadDetails(error).Where(AttachmentHandlerBase.Selectors.fileTypeFilter ?? (AttachmentHandlerBase.Selectors.fileTypeFilter = new Func<ErrorDetail, bool>(AttachmentHandlerBase.Selectors.Instance.IsFileType))).Select(AttachmentHandlerBase.Selectors.itemKeySelector ?? (AttachmentHandlerBase.Selectors.itemKeySelector = new Func<ErrorDetail, string>(AttachmentHandlerBase.Selectors.Instance.BuildItemKey)));
				return SingletonHolder0849.Format(StringTable2.Get(81498), StringSequenceJoiner.Join(StringTable2.Get(50836), itemKeys));
			}
			if (StringNullOrEmptyChecker.IsNullOrEmpty(error != null ? ErrorResponseDetailReader.GetMessage(error) : DefaultPath.Empty))
			{
				return StringTable2.Get(81575);
			}
			return ErrorResponseDetailReader.ReadMessage(error);
		}

		#region Format exception
		string DescribeWebException(WebException exception)
		{
			return SingletonHolder0849.Format(StringTable2.Get(80691), ExceptionMessageGetter.ReadResponse(exception));
		}
		#endregion

		/// <summary>
		/// The name is first set to key and then replaced at the formatted-name step. The date used
		/// is the issue date when present, else the created date, converted to local time.
		/// </summary>
		FileMetadata2 BuildDateEntry(Issue5 issue, string key)
		{
			FileMetadata2 newItem = new FileMetadata2();
			MetadataNameSetter.Set(newItem, key);

			string formatDateString = StringTable2.Get(42499);
			string strDateTimeCreated = Issue5IdReader.Get(issue);
			DateTime? dtLastModified = IssueDateReader.Get(issue);
			DateTime dtCreated;
			if (!NullablePresenceChecker.HasValue(ref dtLastModified))
			{
				dtCreated = IssueCreatedReader.GetCreated(issue);
			}
			else
				dtCreated = DateValue.GetValue(ref dtLastModified);
			DateTime? dt = new DateTime?(LocalTimeConverter.Convert(dtCreated));
			// dtLastModified is passed by ref to the reset call, so it is read again from the
			// issue before the last-modified time is set.
			NullableDateTimeResetter.Clear(ref dtLastModified);
			MetadataNameSetter.Set(newItem, InstanceHolder1332.Format(formatDateString, strDateTimeCreated, NullableDateCombiner.Combine(dt, dtLastModified)));
			FileMetadata2CreateTimeSetter.Set(newItem, IssueCreatedReader.GetCreated(issue));
			CreateUserNameSetter.Set(newItem, Issue5AssignedToReader.Get(issue));
			dtLastModified = IssueDateReader.Get(issue);
			// With no issue date, the last-modified time falls back to the created time.
			FileMetadata2LastModifiedTimeSetter.Set(newItem, NullablePresenceChecker.HasValue(ref dtLastModified) ? DateValue.GetValue(ref dtLastModified) : IssueCreatedReader.GetCreated(issue));

			return newItem;
		}
		/// <summary>
		/// Mirrors BuildDateEntry for submittals, but the chosen date is not converted to local
		/// time.
		/// </summary>
		FileMetadata2 BuildDateEntryFromValue(Submittal2 submittal, string key)
		{
			FileMetadata2 newItem = new FileMetadata2();
			MetadataNameSetter.Set(newItem, key);

			string formatDateString = StringTable2.Get(42499);
			string strDateTimeCreated = Submittal2IdReader.GetName(submittal);
			DateTime? dtCreatedDate = SubmittalDateReader.Get(submittal);
			DateTime dtLastModified;
			if (!NullablePresenceChecker.HasValue(ref dtCreatedDate))
			{
				dtLastModified = Submittal2CreatedAtReader.Read(submittal);
			}
			else
				dtLastModified = DateValue.GetValue(ref dtCreatedDate);
			DateTime? dt = new DateTime?(dtLastModified);
			NullableDateTimeResetter.Clear(ref dtCreatedDate);
			MetadataNameSetter.Set(newItem, InstanceHolder1332.Format(formatDateString, strDateTimeCreated, NullableDateCombiner.Combine(dt, dtCreatedDate)));
			FileMetadata2CreateTimeSetter.Set(newItem, Submittal2CreatedAtReader.Read(submittal));
			CreateUserNameSetter.Set(newItem, SubmittalCreatorReader.Get(submittal));
			// Re-read because the reset call took dtCreatedDate by ref; with no submittal date,
			// the created time is used instead.
			dtCreatedDate = SubmittalDateReader.Get(submittal);
			FileMetadata2LastModifiedTimeSetter.Set(newItem, NullablePresenceChecker.HasValue(ref dtCreatedDate) ? DateValue.GetValue(ref dtCreatedDate) : Submittal2CreatedAtReader.Read(submittal));

			return newItem;
		}
	}
}
