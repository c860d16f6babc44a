/*
 * Fetches submittals over HTTP and turns submittals and attachments into ProjectFile objects for a
 * project. FetchRecord formats a URL from the two ids, builds an HttpClient from the logger,
 * transport credentials, a tenant id read from Endpoints and the validation state, then sends the
 * request through the shared serializer. FetchItems sends the same kind of request but on a client
 * and URL the caller supplies. BuildRecord fills a ProjectFile from a submittal and calls
 * ApplyFormatting, which changes that submittal in place before it is stored as the file's Source.
 * CreateRecord fills a ProjectFile from an attachment in much the same field order. FetchRecord
 * and BuildRecord log the failure with the serialized exception and then rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using WelvaVia.Logging;

namespace App
{
    public sealed partial class ApiClient5 : ApiClientBase4
    {
        /// <summary>
        /// Loads the project's records through GetArchivedRecords and logs their names joined into
        /// one line. It returns one formatted string per record's content length, in the same order
        /// as the records.
        /// </summary>
        private System.Collections.Generic.List<System.String> ExportRows(System.Int64 projectId)
        {
            System.Collections.Generic.List<App.CustomField2> fields = GetArchivedRecords(
                projectId);
            // lengths and names are both projected from the same list, so index i in each refers
            // to the same record.
            System.Collections.Generic.List<System.Int64> lengths = fields.Select(DelegateCache.Instance.GetContentLength).ToList();
            System.Collections.Generic.List<System.String> names = fields.Select(DelegateCache.Instance.GetDisplayName).ToList();
            App.InfoLogger.Invoke(
                Log,
                App.SingletonHolder0849.Call(
                    App.StringTable2.Get(245546),
                    App.StringSequenceJoiner.Call(
                        App.StringTable2.Get(6883),
                        names.Select(DelegateCache.Instance.JoinPath)
                    )
                )
            );
            // Only the formatted lengths are returned; the names are used solely for the log line
            // above.
            return lengths.Select(DelegateCache.Instance.FormatCount).ToList();
        }

        /// <summary>
        /// Sends on the caller's client rather than building one as FetchRecord does, and passes
        /// EnsureSuccess as the response callback where FetchRecord passes
        /// HttpResponseMessageActionHolder.Value.
        /// </summary>
        private System.Collections.Generic.List<App.Submittal> FetchItems(
            System.Net.Http.HttpClient client,
            System.String url)
        {
            return serializer
                .SendRequest<System.Collections.Generic.List<App.Submittal>>(
                    client,
                    App.StringTable2.Get(218757),
                    url,
                    null,
                    null,
                    null,
                    EnsureSuccess);
        }

        private System.Collections.Generic.List<App.Submittal> MergeGroups(
            System.Collections.Generic.List<App.Submittal> submittals)
        {
            // Groups by the GetRecordId key and maps each group to one item through
            // GetFirstRecord, so the result has one entry per distinct key. Groups come out in the
            // order in which each key first appears, and an empty input gives an empty list.
            return submittals.GroupBy(DelegateCache.Instance.GetRecordId).Select(
                DelegateCache.Instance.GetFirstRecord).ToList();
        }

        private void LogError2(
            System.String message,
            System.Exception exception)
        {
            // Writes one line made of two string-table pieces, the caller's message and the JSON
            // form of the exception. Nothing is rethrown, so the caller carries on after the log.
            App.InfoLogger.Invoke(
                Log,
                App.FourStringConcatenator.Call(
                    App.StringTable2.Get(228664),
                    message,
                    App.StringTable2.Get(228713),
                    App.JsonSerializer3.Call(exception)
                )
            );
        }

        /// <summary>
        /// Fetches a single submittal, building a new HttpClient on every call.
        /// </summary>
        public App.Submittal FetchRecord(
            System.Int64 projectId,
            System.Int64 submittalId)
        {
            // timeout starts as null and is passed by ref to ResetTimeout, so whatever value that
            // call leaves is what CreateClient receives.
            System.Nullable<System.TimeSpan> timeout = null;
            try
            {
                System.String url = App.InstanceHolder1332.Format(
                    App.ApiConstants.FilterEndpoints.FilterContentsUrl,
                    projectId,
                    submittalId);
                WelvaVia.Logging.Logger logger = Log;
                App.ApiCredentials credentials = Transport;
                // The tenant id is always wrapped as a non-null value here, even though
                // CreateClient accepts a nullable.
                System.Nullable<System.Int64> tenantId = new System.Nullable<System.Int64>(App.AppGroupIdReader.Invoke(Endpoints));
                System.Boolean validated = isValidated;
                // Any non-zero flag value becomes true for CreateClient's boolean argument.
                System.Int32 retryFlag = App.FeatureFlags.Get(65240);
                App.TimeSpanResetter.ResetTimeout(ref timeout);
                System.Net.Http.HttpClient client = App.ApiGateway.CreateClient(
                    logger,
                    credentials,
                    tenantId,
                    validated,
                    retryFlag != 0,
                    timeout
                );
                // Any exception from URL formatting, client creation or the send lands in the
                // catch below.
                return serializer.SendRequest<App.Submittal>(
                    client,
                    App.StringTable2.Get(218757),
                    url,
                    null,
                    null,
                    null,
                    App.HttpResponseMessageActionHolder.Value
                );
            }
            catch (System.Exception ex)
            {
                App.InfoLogger.Invoke(
                    Log,
                    App.InstanceHolder1332.Format(
                        App.StringTable2.Get(227142),
                        App.StringTable2.Get(245710),
                        App.JsonSerializer3.Call(ex)
                    )
                );
                // throw; rethrows the same exception with its original stack trace, so the failure
                // still reaches the caller after it has been logged.
                throw;
            }
        }

        /// <summary>
        /// Maps a submittal to a ProjectFile. It also changes the passed submittal through
        /// ApplyFormatting before storing it as Source.
        /// </summary>
        public App.ProjectFile BuildRecord(
            System.Int64 projectId,
            App.Submittal submittal,
            System.String prefix,
            System.Boolean useDisplayName = false,
            System.String separator = " ",
            System.Boolean skipTitleUpdate = false)
        {
            App.ProjectFile projectFile;
            try
            {
                projectFile = new App.ProjectFile();
                App.ProjectFileIdSetter.Invoke(projectFile, App.SubmittalIdAccessor.Invoke(submittal));
                App.ProjectFileNameSetter.Invoke(projectFile, FormatRecordRow(submittal, useDisplayName, separator));
                App.ProjectFileParentIdSetter.Invoke(projectFile, projectId);
                App.FileAttachmentTypeSetter.Invoke(projectFile, App.FeatureFlags.Get(65244));
                App.ProjectFileDescriptionSetter.Invoke(projectFile, App.ProcoreSubmittalTitleReader.Invoke(submittal));
                App.ProjectFileCreatedAtSetter.Invoke(projectFile, new System.DateTime?(App.SubmittalUpdatedAtReader.Invoke(submittal)));
                App.ModifiedSetter.Invoke(projectFile, new System.DateTime?(App.SubmittalCreatedAtReader.Invoke(submittal)));
                // parts is sized by a flag value and filled at flag-given indexes; any slot not
                // assigned below stays null. The slots receive a string-table entry, the formatted
                // number, the revision text, another entry and the number, and they are then
                // concatenated into NameWithPath.
                System.String[] parts = App.StringArrayFactory.CreateStringArray(App.FeatureFlags.Get(65248));
                parts[App.FeatureFlags.Get(65252)] = App.StringTable2.Get(99145);
                parts[App.FeatureFlags.Get(65256)] = App.SubmittalFormattedNumberReader.Invoke(submittal);
                System.Int32 revisionIndex = App.FeatureFlags.Get(65260);
                System.String revisionText;
                // Revision text is built only when the revision is non-empty and FlagChecker does
                // not match it against the given string-table entry. Otherwise the slot holds "",
                // so the path gains no revision part.
                if (!App.StringNullOrEmptyChecker.Call(
                    App.RevisionReader.Invoke(submittal))
                    && !App.FlagChecker.Call(
                        App.RevisionReader.Invoke(submittal),
                        App.StringTable2.Get(41405)))
                    revisionText = App.SingletonHolder0849.Call(
                        App.StringTable2.Get(10361),
                        App.RevisionReader.Invoke(submittal)
                    );
                else
                    revisionText = "";
                parts[revisionIndex] = revisionText;
                parts[App.FeatureFlags.Get(65264)] = App.StringTable2.Get(9379);
                parts[App.FeatureFlags.Get(65268)] = App.SubmittalNumberReader.Invoke(submittal);
                App.ProjectFileNameWithPathSetter.Invoke(
                    projectFile,
                    App.StringConcatenator.Call(parts)
                );
                App.ProjectFilePrivateSetter.Invoke(
                    projectFile,
                    App.FeatureFlags.Get(65272) != 0
                );
                App.ProjectFileIsTrackedSetter.Invoke(
                    projectFile,
                    App.FeatureFlags.Get(65276) != 0
                );
                App.ProjectFileIsDeletedSetter.Invoke(
                    projectFile,
                    App.FeatureFlags.Get(65280) != 0
                );
                // Only the slot at versionIndex is filled; the version takes the submittal id, its
                // created time as the version date and its updated time as UpdatedAt.
                App.FileVersion2[] versions = App.FileVersionArrayFactory.CreateArray(
                    App.FeatureFlags.Get(65284));
                System.Int32 versionIndex = App.FeatureFlags.Get(65288);
                App.FileVersion2 version = new App.FileVersion2();
                App.FileVersion2IdSetter.Invoke(version, App.SubmittalIdAccessor.Invoke(submittal));
                App.VersionDateSetter.Invoke(
                    version,
                    new System.DateTime?(App.SubmittalCreatedAtReader.Invoke(submittal))
                );
                App.FileVersion2NumberSetter.Invoke(version, App.FeatureFlags.Get(65292));
                App.FileVersion2UpdatedAtSetter.Invoke(
                    version,
                    new System.DateTime?(App.SubmittalUpdatedAtReader.Invoke(submittal))
                );
                versions[versionIndex] = version;
                App.ProjectFileFileVersionsSetter.Invoke(projectFile, versions);
                // ApplyFormatting returns the same instance it was given, so Source points at the
                // caller's submittal after the changes.
                App.SourceSetter.Invoke(projectFile, ApplyFormatting(
                    submittal,
                    prefix,
                    useDisplayName,
                    skipTitleUpdate,
                    separator
                    ));
                App.PanelDock.Invoke(projectFile, App.SubmittalNumberReader.Invoke(submittal));
                // Repeats the revision test from above and pairs the formatted number with the
                // revision text, or "", through SingletonHolder0849.Call. The result becomes the
                // file's Text, while PanelDock receives the plain number.
                var description = App.SingletonHolder0849.Call(
                    App.SubmittalFormattedNumberReader.Invoke(submittal),
                    !App.StringNullOrEmptyChecker.Call(
                        App.RevisionReader.Invoke(submittal))
                    && !App.FlagChecker.Call(
                        App.RevisionReader.Invoke(submittal),
                        App.StringTable2.Get(41405)
                    )
                        ? App.SingletonHolder0849.Call(
                            App.StringTable2.Get(10361),
                            App.RevisionReader.Invoke(submittal)
                        )
                        : ""
                );
                App.TextSetter.Invoke(projectFile, description);
            }
            catch (System.Exception ex)
            {
                App.InfoLogger.Invoke(
                    Log,
                    App.InstanceHolder1332.Format(
                        App.StringTable2.Get(227142),
                        App.StringTable2.Get(245735),
                        App.JsonSerializer3.Call(ex)
                    )
                );
                // The partly filled projectFile is discarded, so callers get the exception and
                // never a half-built object.
                throw;
            }
            return projectFile;
        }

        /// <summary>
        /// Changes the submittal in place and returns it. The title is rewritten only when
        /// useDisplayName is true and skipTitleUpdate is false, whereas the folder path and file
        /// name are set on every call.
        /// </summary>
        private App.Submittal ApplyFormatting(
            App.Submittal submittal,
            System.String prefix,
            System.Boolean useDisplayName = false,
            System.Boolean skipTitleUpdate = false,
            System.String separator = " " )
        {
            if (useDisplayName && !skipTitleUpdate)
            {
                System.String displayName = BuildDisplayName(submittal);
                // If displayName has content and SuffixMatcher does not match it, the title is
                // just the number. Otherwise, for example with a blank displayName, the title is
                // the number, a string-table separator and displayName joined together.
                System.String title = !App.StringNullOrWhiteSpaceChecker.Call(displayName)
                                  && !App.SuffixMatcher.Call(
                                      displayName,
                                      App.StringTable2.Get(244431))
                    ? App.SubmittalNumberReader.Invoke(submittal)
                    : App.ThreeStringConcatenator.Call(
                        App.SubmittalNumberReader.Invoke(submittal),
                        App.StringTable2.Get(12706),
                        displayName);
                App.DisplayTextSetter.Invoke(submittal, title);
            }

            App.SubmittalSubmittalFolderPathSetter.Invoke(submittal, prefix);
            // The file name takes its display-name switch from a flag value instead of the
            // useDisplayName argument, but the caller's separator is still passed on.
            App.SubmittalSubmittalFileNameSetter.Invoke(
                submittal,
                FormatRecordRow(submittal, new System.Nullable<System.Boolean>(
                    App.FeatureFlags.Get(65296) != 0),
                    separator));
            return submittal;
        }

        /// <summary>
        /// Builds a ProjectFile from an attachment with no try/catch, so exceptions reach the
        /// caller without being logged. title and description are used only for PanelDock and Text.
        /// </summary>
        public App.ProjectFile CreateRecord(
            System.Int64 projectId,
            System.String title,
            System.String description,
            App.Attachment2 attachment)
        {
            App.ProjectFile projectFile = new App.ProjectFile();
            App.ProjectFileIdSetter.Invoke(
                projectFile,
                App.AttachmentIdReader.Invoke(attachment));
            App.ProjectFileNameSetter.Invoke(
                projectFile,
                App.Attachment2NameReader.Invoke(attachment));
            App.ProjectFileParentIdSetter.Invoke(projectFile, projectId);
            App.FileAttachmentTypeSetter.Invoke(
                projectFile,
                App.FeatureFlags.Get(65300));
            // Description is always empty here, whereas BuildRecord reads it from the submittal.
            App.ProjectFileDescriptionSetter.Invoke(projectFile, System.String.Empty);
            App.ProjectFileCreatedAtSetter.Invoke(
                projectFile,
                new System.DateTime?(App.Attachment2AttachedAtReader.Invoke(attachment)));
            App.ModifiedSetter.Invoke(
                projectFile,
                new System.DateTime?(App.AttachmentDateGetter.Invoke(attachment)));
            App.ProjectFileNameWithPathSetter.Invoke(
                projectFile,
                App.Attachment2UrlReader.Invoke(attachment));
            App.ProjectFilePrivateSetter.Invoke(
                projectFile,
                App.FeatureFlags.Get(65304) != 0
            );
            App.ProjectFileIsTrackedSetter.Invoke(
                projectFile,
                App.FeatureFlags.Get(65308) != 0
            );
            App.ProjectFileIsDeletedSetter.Invoke(
                projectFile,
                App.FeatureFlags.Get(65312) != 0
            );
            // As in BuildRecord, only the slot at versionIndex is set. The version id comes from a
            // different attachment reader than the file id set above.
            App.FileVersion2[] versions = App.FileVersionArrayFactory.CreateArray(
                App.FeatureFlags.Get(65316));
            System.Int32 versionIndex = App.FeatureFlags.Get(65320);
            App.FileVersion2 version = new App.FileVersion2();
            App.FileVersion2IdSetter.Invoke(version, App.ProcoreAttachmentIdReader.Invoke(attachment));
            App.VersionDateSetter.Invoke(
                version,
                new System.DateTime?(App.AttachmentDateGetter.Invoke(attachment))
            );
            App.FileVersion2NumberSetter.Invoke(version, App.FeatureFlags.Get(65324));
            App.FileVersion2UpdatedAtSetter.Invoke(
                version,
                new System.DateTime?(App.Attachment2AttachedAtReader.Invoke(attachment))
            );
            versions[versionIndex] = version;
            App.ProjectFileFileVersionsSetter.Invoke(projectFile, versions);
            // IsAttachment and SelectedRevisionUrl are set only in this method, and the attachment
            // is stored as Source without any changes.
            App.ProjectFileIsAttachmentSetter.Invoke(
                projectFile,
                App.FeatureFlags.Get(65328) != 0
            );
            App.SourceSetter.Invoke(projectFile, attachment);
            App.ProjectFileSelectedRevisionUrlSetter.Invoke(
                projectFile,
                App.AttachmentFileNameReader.Invoke(attachment));
            App.PanelDock.Invoke(projectFile, title);
            App.TextSetter.Invoke(projectFile, description);
            return projectFile;
        }
    }
}
