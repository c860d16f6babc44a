/*
 * Wraps a remote REST service that lists, fetches, creates, updates and deletes items and their
 * attachments for a company or project. Each network method builds a URL from
 * ApiConstants.FileEndpoints, resets a nullable timeout, asks ApiGateway for a new client from the
 * inherited Log, Transport, Endpoints and isValidated state, sends one request through the shared
 * serializer, and on failure logs the exception as JSON and rethrows it. GetFiles lists items and,
 * unless told to skip details, calls GetFile for each one to filter it and fill in its display
 * name and path. BuildFolder, CreateDocument and CreateAttachmentDocument turn those fetched items
 * and their question and answer attachments into FolderItem trees that hold ProjectFile entries.
 * Write calls serialize their payloads with Newtonsoft.Json settings built fresh on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
namespace App
{
	public sealed partial class ProcoreDocumentClient : ApiClientBase4
	{
		/// <summary>
		/// Passes the shared ApiClient2 to the base, which supplies the transport and logging state
		/// used by every request below.
		/// </summary>
		public ProcoreDocumentClient(ApiClient2 apiClient) : base(apiClient)
		{
		}

		/// <summary>
		/// Builds a filtered list in two stages. First it adds optional query parameters, then it
		/// runs a per-item pass that can call GetFile and replace each listed item with its
		/// detailed copy. With skipDetails set, items are kept as listed, receive no display name
		/// or path, and the include default is never revised.
		/// </summary>
		public List<Rfi> GetFiles(long companyId, RfiFilter filter = null, bool skipDetails = false)
		{
			// Starts as null on purpose. TimeSpanResetter fills it by ref just before the client
			// is created.
			TimeSpan? timeout = null;
			// Shared placeholder used whenever a filter list is null. It yields a count with no
			// value, so the matching check is skipped.
			int? missingCount = null;
			try
			{
				string url = OneValueFormatter.Call(ApiConstants.FileEndpoints.FileUrl, companyId);
				// A null filter sends no query string and leaves the include default untouched for
				// every item.
				if (filter != null)
				{
					var queryParts = StringListFactory.Call();
					if (IncludeFilter.Call(filter) != null)
					{
						// A server-side parameter is added only when the list has exactly the
						// configured count, and only its first value is URL-encoded and sent.
						// Lists of any other size are handled by the per-item check further down.
						if (ListCountReader.Invoke(IncludeFilter.Invoke(filter)) == FeatureFlags.Get(64880))
						{
							ListAdder.Invoke(queryParts, SingletonHolder0849.Call(StringTable2.Get(232379), UrlEncoder.Call(IncludeFilter.Invoke(filter).FirstOrDefault())));
						}
					}
					if (NameFilter.Call(filter) != null)
					{
						if (ListCountReader.Invoke(NameFilter.Invoke(filter)) == FeatureFlags.Get(64884))
						{
							ListAdder.Invoke(queryParts, SingletonHolder0849.Call(StringTable2.Get(243639), UrlEncoder.Call(NameFilter.Invoke(filter).FirstOrDefault())));
						}
					}
					// With no parts the URL is left unchanged, so no separator is appended.
					if (queryParts.Any())
					{
						// Appends the query separator entry and then all parts joined by the
						// joiner entry. Two parts therefore become url + separator + part1 +
						// joiner + part2.
						url = ThreeStringConcatenator.Call(url, StringTable2.Get(135008), StringSequenceJoiner.Call(StringTable2.Get(79750), queryParts));
					}
				}

				TimeSpanResetter.ResetTimeout(ref timeout);
				var client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(64888) != 0, timeout);
				// This call passes EnsureSuccess as the response action, while the other requests
				// in this class pass HttpResponseMessageActionHolder.Value.
				var items = serializer.SendRequest<List<Rfi>>(client, StringTable2.Get(218757), url, null, null, null, EnsureSuccess);

				var result = RfiListFactory.Call();
				// Walks the list with a manual enumerator. The finally block below disposes it
				// even when an item error is rethrown.
				var enumerator = EnumeratorProvider.Invoke(items);
				try
				{
					while (ListEnumeratorStepper.Call(ref enumerator))
					{
						var item = EnumeratorCurrent.Call(ref enumerator);
						// Items whose status string matches this string-table entry are dropped
						// outright. They are never fetched in detail and never added to the
						// result.
						if (!FlagChecker.Call(StringConverter.Invoke(ProcoreRfiStatusReader.Invoke(item)), StringTable2.Get(9834)))
						{
							// The listed item is kept apart from current, so error flags and
							// messages below are written to the list entry even after current has
							// been replaced.
							var current = item;
							// Each filter check that applies assigns include again, so when
							// several checks apply, the last one to assign decides.
							var include = FeatureFlags.Get(64892) != 0;
							if (!skipDetails)
							{
								try
								{
									// Every kept item costs one more request. Any failure here
									// lands in the catch block below.
									current = GetFile(companyId, RfiId.Invoke(item));
									if (filter != null)
									{
										var includeList = IncludeFilter.Call(filter);
										int? includeCount;
										// A null include list goes through missingCount and gives
										// a count with no value, which makes the test below false.
										if (includeList == null)
										{
											NullableResetter.Reset(ref missingCount);
											includeCount = missingCount;
										}
										else
										{
											includeCount = ListCountReader.Call(includeList);
										}
										// Both sides are evaluated because the operator is the
										// non-short-circuit &. The check applies only when a count
										// is present and above the configured threshold.
										if (NullableValue.Call(ref includeCount) > FeatureFlags.Get(64896) & NullableHasValue.Call(ref includeCount))
										{
											// The status compared here comes from the detailed
											// item, not from the summary that came back in the
											// list.
											include = ListContains.Invoke(IncludeFilter.Invoke(filter), ProcoreRfiStatusReader.Invoke(current));
										}
									}
									if (filter != null)
									{
										var nameList = NameFilter.Call(filter);
										int? nameCount;
										if (nameList == null)
										{
											NullableResetter.Reset(ref missingCount);
											nameCount = missingCount;
										}
										else
										{
											nameCount = ListCountReader.Call(nameList);
										}
										if (NullableValue.Call(ref nameCount) > FeatureFlags.Get(64900) & NullableHasValue.Call(ref nameCount))
										{
											var names = NameFilter.Invoke(filter);
											string loginId;
											// When there is no detailed item, or it has no
											// ball-in-court login, DefaultPath.Value stands in as
											// the value tested against the name list.
											if (current == null)
											{
												loginId = DefaultPath.Value;
											}
											else
											{
												var login = BallInCourtReader.Call(current);
												if (login == null)
												{
													loginId = DefaultPath.Value;
												}
												else
												{
													// The login's numeric id is passed through
													// ExpiryWrapper by ref to get the string that the
													// name list is searched for.
													long id = LoginCredentialIdReader.Call(login);
													loginId = ExpiryWrapper.Call(ref id);
												}
											}
											include = ListContains.Invoke(names, loginId);
										}
									}
									if (filter != null)
									{
										// When this flag is set, include becomes true when at
										// least one question has an answer count above the
										// configured threshold. A null question returns a
										// configured flag instead of being inspected.
										if (FilterFlag.Call(filter))
										{
											include = RfiQuestionsReader.Invoke(current).Any(question =>
											{
												if (question == null)
												{
													return FeatureFlags.Get(88172) != 0;
												}
												var answers = QuestionAnswers.Call(question);
												int? missing = null;
												int? answerCount;
												if (answers == null)
												{
													NullableResetter.Reset(ref missing);
													answerCount = missing;
												}
												else
												{
													answerCount = CountReader.Invoke(answers);
												}
												return NullableValue.Call(ref answerCount) > FeatureFlags.Get(88176) & NullableHasValue.Call(ref answerCount);
											});
										}
									}
									// The display name and the item path are written only here, on
									// items that were fetched in detail.
									PathSetter.Invoke(current, InstanceHolder10610.Invoke(BuildDisplayName(current)));
									RfiPathSetter.Invoke(current, BuildItemPath(current, FeatureFlags.Get(64904) != 0));
								}
								catch (Exception exception)
								{
									// For these two messages the item is flagged and given a
									// formatted message, and the exception is absorbed. The loop
									// goes on, and the flagged item still reaches the include
									// check below.
									if (ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(exception), StringTable2.Get(243692)) ||
										 ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(exception), StringTable2.Get(243699)))
									{
										RfiHasErrorSetter.Invoke(item, FeatureFlags.Get(64908) != 0);
										RfiErrorMessageSetter.Invoke(item, ThreeValueFormatter.Call(StringTable2.Get(243758), RfiId.Invoke(item), RfiDisplayNameReader.Invoke(item), RfiNameReader.Invoke(item)));
									}
									else
									{
										// For any other error the item is flagged and the
										// exception is rethrown. The outer catch then logs it
										// again and rethrows, which ends the whole listing.
										RfiHasErrorSetter.Invoke(item, FeatureFlags.Get(64912) != 0);
										// The message arguments go into an array of configured
										// length at configured slots, then are formatted against
										// one string-table template.
										var messageArgs = ArrayFactory.CreateArray(FeatureFlags.Get(64916));
										messageArgs[FeatureFlags.Get(64920)] = RfiId.Invoke(item);
										messageArgs[FeatureFlags.Get(64924)] = RfiDisplayNameReader.Invoke(item);
										messageArgs[FeatureFlags.Get(64928)] = RfiNameReader.Invoke(item);
										messageArgs[FeatureFlags.Get(64932)] = ExceptionMessageGetter.Invoke(exception);
										RfiErrorMessageSetter.Invoke(item, MessageFormatter.Call(StringTable2.Get(244126), messageArgs));
										throw;
									}
								}
							}
							if (include)
							{
								ListAdder.Invoke(result, current);
							}
						}
					}
				}
				finally
				{
					enumerator.Dispose();
				}
				// An empty result is only logged. The empty list is still returned, not null.
				if (CountReader.Invoke(result) == 0)
				{
					InfoLogger.Invoke(Log, StringTable2.Get(244256));
				}
				return result;
			}
			catch (Exception exception)
			{
				// Serializes the whole exception to JSON for the log, and `throw;` keeps the
				// original stack trace.
				InfoLogger.Invoke(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(244331), JsonSerializer3.Call(exception)));
				throw;
			}
		}

		/// <summary>
		/// Fetches one item by company and item id. GetFiles calls it once per listed item that it
		/// keeps.
		/// </summary>
		public Rfi GetFile(long companyId, long rfiId)
		{
			string url;
			TimeSpan? timeout = null;
			try
			{
				url = InstanceHolder1332.Format(ApiConstants.FileEndpoints.FileContentsUrl, companyId, rfiId);
				TimeSpanResetter.ResetTimeout(ref timeout);
				var client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(64936) != 0, timeout);
				return serializer.SendRequest<Rfi>(
					client,
					StringTable2.Get(218757),
					url, null, null, null, HttpResponseMessageActionHolder.Value);
			}
			catch (Exception exception)
			{
				InfoLogger.Invoke(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(244348), JsonSerializer3.Call(exception)));
				throw;
			}
		}

		/// <summary>
		/// Returns only those entries from the upload-status endpoint that pass the value check
		/// below.
		/// </summary>
		public List<MetadataEntry> ListActiveItems(long companyId)
		{
			string url;
			TimeSpan? timeout = null;
			try
			{
				url = OneValueFormatter.Call(ApiConstants.FileEndpoints.FileUploadStatusUrl, companyId);
				TimeSpanResetter.ResetTimeout(ref timeout);
				var client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(64940) != 0, timeout);
				var entries = serializer.SendRequest<List<MetadataEntry>>(
					client,
					StringTable2.Get(218757),
					url, null, null, null, HttpResponseMessageActionHolder.Value);

				// Each entry's value is converted to a string and tested with SuffixMatcher
				// against the same string-table entry GetFiles uses to skip statuses.
				return entries.Where(entry => SuffixMatcher.Call(StringConverter.Invoke(MetadataEntryValueReader.Invoke(entry)), StringTable2.Get(9834))).ToList();
			}
			catch (Exception exception)
			{
				InfoLogger.Invoke(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(244361), JsonSerializer3.Call(exception)));
				throw;
			}
		}

		/// <summary>
		/// Returns the commit endpoint's list exactly as the server sent it, with no filtering.
		/// </summary>
		public List<MetadataEntry> ListRecords(long companyId)
		{
			string url;
			TimeSpan? timeout = null;
			try
			{
				url = OneValueFormatter.Call(ApiConstants.FileEndpoints.FileUploadCommitUrl, companyId);
				TimeSpanResetter.ResetTimeout(ref timeout);
				var client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(64944) != 0, timeout);
				return serializer.SendRequest<List<MetadataEntry>>(
					client,
					StringTable2.Get(218757),
					url, null, null, null, HttpResponseMessageActionHolder.Value);
			}
			catch (Exception exception)
			{
				InfoLogger.Invoke(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(244390), JsonSerializer3.Call(exception)));
				throw;
			}
		}

		/// <summary>
		/// Maps one item to a ProjectFile with a single version. The item itself is stored as
		/// Source so callers can return to it later.
		/// </summary>
		public ProjectFile CreateDocument(long companyId, Rfi rfi, bool includeDetails = false)
		{
			var document = new ProjectFile();
			ProjectFileIdSetter.Invoke(document, RfiId.Invoke(rfi));
			// includeDetails chooses which of BuildItemPath's two formats becomes the file name.
			ProjectFileNameSetter.Invoke(document, BuildItemPath(rfi, includeDetails));
			ProjectFileParentIdSetter.Invoke(document, companyId);
			FileAttachmentTypeSetter.Invoke(document, FeatureFlags.Get(64948));
			ProjectFileDescriptionSetter.Invoke(document, RfiNameReader.Invoke(rfi));
			ProjectFileCreatedAtSetter.Invoke(document, RfiCreatedAtReader.Invoke(rfi));
			ModifiedSetter.Invoke(document, RfiUpdatedAtReader.Invoke(rfi));
			// The path is the prefix entry, then the display name, the separator entry and the
			// item name.
			ProjectFileNameWithPathSetter.Invoke(document, FourStringConcatenator.Call(StringTable2.Get(97699), RfiDisplayNameReader.Invoke(rfi), StringTable2.Get(9379), RfiNameReader.Invoke(rfi)));
			ProjectFilePrivateSetter.Invoke(document, FeatureFlags.Get(64952) != 0);
			ProjectFileIsTrackedSetter.Invoke(document, FeatureFlags.Get(64956) != 0);
			ProjectFileIsDeletedSetter.Invoke(document, FeatureFlags.Get(64960) != 0);
			// Creates an array of configured length and stores the one version at a configured
			// index. Both numbers must agree, or the assignment goes out of range.
			var versions = FileVersionArrayFactory.CreateArray(FeatureFlags.Get(64964));
			var versionIndex = FeatureFlags.Get(64968);
			var version = new FileVersion2();
			FileVersion2IdSetter.Invoke(version, RfiId.Invoke(rfi));
			// The version date uses the item's updated-at time, while the version's updated-at
			// field takes the created-at time.
			VersionDateSetter.Invoke(version, RfiUpdatedAtReader.Invoke(rfi));
			FileVersion2NumberSetter.Invoke(version, FeatureFlags.Get(64972));
			FileVersion2UpdatedAtSetter.Invoke(version, RfiCreatedAtReader.Invoke(rfi));
			versions[versionIndex] = version;
			ProjectFileFileVersionsSetter.Invoke(document, versions);
			ProjectFileIsAttachmentSetter.Invoke(document, FeatureFlags.Get(64976) != 0);
			ProjectFileRfiSubjectSetter.Invoke(document, RfiNameReader.Invoke(rfi));
			SourceSetter.Invoke(document, rfi);
			return document;
		}

		/// <summary>
		/// Maps one attachment to a ProjectFile. BuildFolder passes the owning item's id as
		/// projectId and the item's name as token, and that name ends up in the subject field.
		/// </summary>
		public ProjectFile CreateAttachmentDocument(long projectId, string token, Attachment2 attachment)
		{
			var document = new ProjectFile();
			ProjectFileIdSetter.Invoke(document, AttachmentId.Invoke(attachment));
			ProjectFileNameSetter.Invoke(document, Attachment2NameReader.Invoke(attachment));
			ProjectFileParentIdSetter.Invoke(document, projectId);
			FileAttachmentTypeSetter.Invoke(document, FeatureFlags.Get(64980));
			ProjectFileCreatedAtSetter.Invoke(document, Attachment2AttachedAtReader.Invoke(attachment));
			ModifiedSetter.Invoke(document, AttachmentModified.Invoke(attachment));
			// The attachment URL serves as both the path and the selected revision URL below.
			ProjectFileNameWithPathSetter.Invoke(document, Attachment2UrlReader.Invoke(attachment));
			ProjectFilePrivateSetter.Invoke(document, FeatureFlags.Get(64984) != 0);
			ProjectFileIsTrackedSetter.Invoke(document, FeatureFlags.Get(64988) != 0);
			ProjectFileIsDeletedSetter.Invoke(document, FeatureFlags.Get(64992) != 0);
			var versions = FileVersionArrayFactory.CreateArray(FeatureFlags.Get(64996));
			var versionIndex = FeatureFlags.Get(65000);
			var version = new FileVersion2();
			FileVersion2IdSetter.Invoke(version, AttachmentId.Invoke(attachment));
			VersionDateSetter.Invoke(version, AttachmentModified.Invoke(attachment));
			FileVersion2NumberSetter.Invoke(version, FeatureFlags.Get(65004));
			FileVersion2UpdatedAtSetter.Invoke(version, Attachment2AttachedAtReader.Invoke(attachment));
			versions[versionIndex] = version;
			ProjectFileFileVersionsSetter.Invoke(document, versions);
			ProjectFileIsAttachmentSetter.Invoke(document, FeatureFlags.Get(65008) != 0);
			ProjectFileRfiSubjectSetter.Invoke(document, token);
			SourceSetter.Invoke(document, attachment);
			ProjectFileSelectedRevisionUrlSetter.Invoke(document, Attachment2UrlReader.Invoke(attachment));
			return document;
		}

		/// <summary>
		/// Has two outcomes. When the parent has a non-blank title and enough items share its name,
		/// it returns a group folder with one child node per matching item, or null if the parent
		/// does not lead that group. In every other case it returns one flat folder holding the
		/// parent's documents and attachments.
		/// </summary>
		public FolderItem BuildFolder(Rfi parent, long vaultFolderId, List<Rfi> items, long projectId, bool filterByExtension = false, bool useLegacyPaths = false, bool includeFiles = false)
		{
			if (!StringNullOrWhiteSpaceChecker.Call(RfiTitle.Invoke(parent)))
			{
				// Items are grouped by display name, with the title used when the display name is
				// empty. The same fallback is applied to each candidate below.
				var fallbackName = !StringNullOrEmptyChecker.Call(RfiDisplayNameReader.Invoke(parent))
					? RfiDisplayNameReader.Invoke(parent)
					: RfiTitle.Invoke(parent);

				// Candidates are ordered by their name parsed as an integer. Names that do not
				// parse all share one configured sort key, and the stable OrderBy keeps them in
				// their original order.
				var matches = items.Where(candidate =>
					FlagChecker.Call(!StringNullOrEmptyChecker.Call(RfiDisplayNameReader.Invoke(candidate)) ? RfiDisplayNameReader.Invoke(candidate) : RfiTitle.Invoke(candidate),
					fallbackName))
					.OrderBy(candidate =>
					{
						int order = default;
						if (!IntTryParser.Call(RfiNameReader.Invoke(candidate), ref order))
						{
							return FeatureFlags.Get(88180);
						}
						return order;
					}).ToList();

				// When the group has no more than the threshold number of matches, control falls
				// through to the flat folder built below.
				if (CountReader.Invoke(matches) > FeatureFlags.Get(65012))
				{
					// Only the first match in sorted order builds the group. Calls for every other
					// member return null, so each shared name produces one group folder.
					if (RfiId.Invoke(ElementAtReader.Invoke(matches, FeatureFlags.Get(65016))) == RfiId.Invoke(parent))
					{
						// The group name is the parent's title, the separator entry and the
						// parent's name. Its path adds the prefix entry in front.
						var folderName = ThreeStringConcatenator.Call(RfiTitle.Invoke(parent), StringTable2.Get(12706), RfiNameReader.Invoke(parent));
						var folderPath = SingletonHolder0849.Call(StringTable2.Get(97699), folderName);
						var children = matches.Select(match =>
						{
							// Child names always come from BuildFolderName, with useCustomPath
							// fixed to a configured value.
							var nodeName = BuildFolderName(match, useLegacyPaths, FeatureFlags.Get(88228) != 0);
							var nodePath = ThreeStringConcatenator.Call(folderPath, StringTable2.Get(33653), nodeName);
							// Every item sharing the match's id is collected, so duplicate entries
							// in items each add their own document.
							var sameItems = items.Where(other => RfiId.Invoke(other) == RfiId.Invoke(match)).ToList();
							var nodeDocuments = sameItems.Select(other => CreateDocument(projectId, other, useLegacyPaths)).ToList();
							var nodeEnumerator = EnumeratorProvider.Invoke(sameItems);
							try
							{
								while (ListEnumeratorStepper.Call(ref nodeEnumerator))
								{
									var sameItem = EnumeratorCurrent.Call(ref nodeEnumerator);
									// Adds a second document in the other path format when
									// useLegacyPaths equals the configured value and includeFiles
									// is true. Both sides are evaluated.
									if ((useLegacyPaths ? 1 : 0) == FeatureFlags.Get(88232) & includeFiles)
									{
										ListItemAppender.Invoke(nodeDocuments, CreateDocument(projectId, sameItem, FeatureFlags.Get(88236) != 0));
									}
									// Question attachments are tagged with one attachment type,
									// and answer attachments below with another. The tag is
									// written onto the attachment objects themselves, and only
									// when the sequence is enumerated by ToList.
									var linkedAttachments = RfiQuestionsReader.Invoke(sameItem)
										?.SelectMany(question => RfiQuestionAttachmentsReader.Invoke(question) ?? AttachmentListFactory.Call())
										?.Select(attachment =>
										{
											AttachmentTypeSetter.Invoke(attachment, (ProcoreEnums.ProcoreAttachmentType)FeatureFlags.Get(88184));
											return attachment;
										});
									var nestedAttachments = RfiQuestionsReader.Invoke(sameItem)
										?.SelectMany(question => QuestionAnswers.Invoke(question) ?? RfiAnswerListFactory.Call())
										?.SelectMany(answer => RfiAnswerAttachmentsReader.Invoke(answer) ?? AttachmentListFactory.Call())
										?.Select(attachment =>
										{
											AttachmentTypeSetter.Invoke(attachment, (ProcoreEnums.ProcoreAttachmentType)FeatureFlags.Get(88188));
											return attachment;
										}) ?? ContentEnumerableHolder.Contents;
									// Keeps one attachment per name, the one with the highest id.
									// Two attachments named "a.pdf" with ids 10 and 12 leave only
									// id 12.
									var latestAttachments = (linkedAttachments ?? Enumerable.Empty<Attachment2>())
										.Concat(nestedAttachments ?? Enumerable.Empty<Attachment2>())
										.GroupBy(attachment => Attachment2NameReader.Invoke(attachment))
										.Select(group => group.OrderByDescending(attachment => AttachmentId.Invoke(attachment)).First())
										.ToList();
									ListRangeAppender.Invoke(nodeDocuments, latestAttachments.Where(attachment =>
									{
										// An attachment with a null or empty name is logged by id,
										// and a configured flag decides whether it is kept.
										if (StringNullOrEmptyChecker.Call(Attachment2NameReader.Invoke(attachment)))
										{
											InfoLogger.Invoke(Log, OneValueFormatter.Call(StringTable2.Get(334273), AttachmentId.Invoke(attachment)));
											return FeatureFlags.Get(88200) != 0;
										}
										// The extension value is taken by ValueHolder92 from the
										// name after HttpHelpers.NormalizePath.
										var extension = ValueHolder92.Call(HttpHelpers.NormalizePath(Attachment2NameReader.Invoke(attachment)));
										// With filtering on, names that match any of the first
										// three entries return the flag at 396. All other names
										// are kept only when matching the fourth entry equals the
										// configured value. With filtering off, the flag at 398
										// decides.
										if (filterByExtension)
										{
											if (!FlagChecker.Call(extension, StringTable2.Get(57932)))
											{
												if (!FlagChecker.Call(extension, StringTable2.Get(67837)) && !FlagChecker.Call(extension, StringTable2.Get(67826)))
												{
													return (FlagChecker.Call(extension, StringTable2.Get(67846)) ? 1 : 0) == FeatureFlags.Get(88204);
												}
											}
											return FeatureFlags.Get(88208) != 0;
										}
										return FeatureFlags.Get(88212) != 0;
									}).Select(attachment => CreateAttachmentDocument(RfiId.Invoke(sameItem), RfiNameReader.Invoke(sameItem), attachment)));
								}
							}
							finally
							{
								nodeEnumerator.Dispose();
							}
							var node = new FolderItem();
							FolderItemIdSetter.Invoke(node, RfiId.Invoke(match));
							NameSetter.Invoke(node, nodeName);
							FolderItemNameWithPathSetter.Invoke(node, nodePath);
							// Each child points at the group folder through the negated parent id
							// that the group itself uses as its id.
							FolderIdSetter.Invoke(node, -RfiId.Invoke(parent));
							// An empty document list becomes Array.Empty, so files is never null.
							FolderItemFilesSetter.Invoke(node, nodeDocuments.Any() ? ArrayConverter.Invoke(nodeDocuments) : Array.Empty<ProjectFile>());
							ChildrenSetter.Invoke(node, Array.Empty<FolderItem>());
							return node;
						}).ToArray();

						var folder = new FolderItem();
						// The group id is negated so it differs from the first child, which
						// carries the parent's own id.
						FolderItemIdSetter.Invoke(folder, -RfiId.Invoke(parent));
						NameSetter.Invoke(folder, folderName);
						FolderItemNameWithPathSetter.Invoke(folder, folderPath);
						FolderIdSetter.Invoke(folder, vaultFolderId);
						FolderItemFilesSetter.Invoke(folder, Array.Empty<ProjectFile>());
						// Children with no files and no subfolders are dropped.
						ChildrenSetter.Invoke(folder, children.Where(IsNonEmptyNode).ToArray());
						return folder;
					}
					return null;
				}
			}

			// Flat case: all items with the parent's id, each turned into a document in the format
			// chosen by useLegacyPaths.
			var related = items.Where(candidate => RfiId.Invoke(candidate) == RfiId.Invoke(parent)).ToList();
			var documents = related.Select(candidate => CreateDocument(projectId, candidate, useLegacyPaths)).ToList();
			var enumerator = EnumeratorProvider.Invoke(related);
			try
			{
				while (ListEnumeratorStepper.Call(ref enumerator))
				{
					var relatedItem = EnumeratorCurrent.Call(ref enumerator);
					if ((useLegacyPaths ? 1 : 0) == FeatureFlags.Get(65020) & includeFiles)
					{
						ListItemAppender.Invoke(documents, CreateDocument(projectId, relatedItem, FeatureFlags.Get(65024) != 0));
					}
					var linkedAttachments = RfiQuestionsReader.Invoke(relatedItem)
						?.SelectMany(question => RfiQuestionAttachmentsReader.Invoke(question) ?? AttachmentListFactory.Call())
						?.Select(attachment =>
						{
							AttachmentTypeSetter.Invoke(attachment, (ProcoreEnums.ProcoreAttachmentType)FeatureFlags.Get(88192));
							return attachment;
						});
					var nestedAttachments = RfiQuestionsReader.Invoke(relatedItem)
						?.SelectMany(question => QuestionAnswers.Invoke(question) ?? RfiAnswerListFactory.Call())
						?.SelectMany(answer => RfiAnswerAttachmentsReader.Invoke(answer) ?? AttachmentListFactory.Call())
						?.Select(attachment =>
						{
							AttachmentTypeSetter.Invoke(attachment, (ProcoreEnums.ProcoreAttachmentType)FeatureFlags.Get(88196));
							return attachment;
						}) ?? ContentEnumerableHolder.Contents;
					var latestAttachments = (linkedAttachments ?? Enumerable.Empty<Attachment2>())
						.Concat(nestedAttachments ?? Enumerable.Empty<Attachment2>())
						.GroupBy(attachment => Attachment2NameReader.Invoke(attachment))
						.Select(group => group.OrderByDescending(attachment => AttachmentId.Invoke(attachment)).First())
						.ToList();
					ListRangeAppender.Invoke(documents, latestAttachments.Where(attachment =>
					{
						// This path differs from the grouped one. A null name is logged and
						// decided by a flag, an empty name still reaches the extension check, and
						// with filtering on a match against any of the four entries returns the
						// flag at 471.
						if (Attachment2NameReader.Invoke(attachment) != null)
						{
							var extension = ValueHolder92.Call(HttpHelpers.NormalizePath(Attachment2NameReader.Invoke(attachment)));
							if (filterByExtension && (FlagChecker.Call(extension, StringTable2.Get(57932)) ||
													   FlagChecker.Call(extension, StringTable2.Get(67837)) ||
													   FlagChecker.Call(extension, StringTable2.Get(67826)) ||
													   FlagChecker.Call(extension, StringTable2.Get(67846))))
							{
								return FeatureFlags.Get(88216) != 0;
							}
							return FeatureFlags.Get(88220) != 0;
						}
						InfoLogger.Invoke(Log, OneValueFormatter.Call(StringTable2.Get(334380), AttachmentId.Invoke(attachment)));
						return FeatureFlags.Get(88224) != 0;
					}).Select(attachment => CreateAttachmentDocument(RfiId.Invoke(relatedItem), RfiNameReader.Invoke(relatedItem), attachment)));
				}
			}
			finally
			{
				enumerator.Dispose();
			}

			// The parent's name is normalized by InstanceHolder10610 and trimmed of one configured
			// character. A null name becomes an empty string.
			var token = RfiNameReader.Invoke(parent);
			string trimmedToken;
			if (token == null)
			{
				trimmedToken = null;
			}
			else
			{
				var normalizedToken = InstanceHolder10610.Call(token);
				// Builds a trim array with a configured length and slot, holding one configured
				// character.
				var trimChars = CharArrayFactory.CreateArray(FeatureFlags.Get(65028));
				trimChars[FeatureFlags.Get(65032)] = (char)FeatureFlags.Get(65036);
				trimmedToken = CharTrimmer.Invoke(normalizedToken, trimChars);
			}
			if (trimmedToken == null)
			{
				trimmedToken = string.Empty;
			}

			// The legacy name is the display name, the separator entry and the trimmed token, or
			// the token alone when there is no display name. Otherwise the name comes from
			// BuildDisplayName passed through InstanceHolder10610.
			var resultName = useLegacyPaths
				? (StringNullOrEmptyChecker.Call(RfiDisplayNameReader.Invoke(parent)) ? trimmedToken : ThreeStringConcatenator.Call(RfiDisplayNameReader.Invoke(parent), StringTable2.Get(12706), trimmedToken))
				: InstanceHolder10610.Invoke(BuildDisplayName(parent));
			var result = new FolderItem();
			FolderItemIdSetter.Invoke(result, RfiId.Invoke(parent));
			NameSetter.Invoke(result, resultName);
			// The legacy path prefixes the built name. The other path is the prefix entry, the
			// display name, the separator entry and the raw item name, matching CreateDocument.
			FolderItemNameWithPathSetter.Invoke(result, useLegacyPaths
				? SingletonHolder0849.Call(StringTable2.Get(97699), resultName)
				: FourStringConcatenator.Call(StringTable2.Get(97699), RfiDisplayNameReader.Invoke(parent), StringTable2.Get(9379), RfiNameReader.Invoke(parent)));
			FolderIdSetter.Invoke(result, vaultFolderId);
			FolderItemFilesSetter.Invoke(result, documents.Any() ? ArrayConverter.Invoke(documents) : Array.Empty<ProjectFile>());
			ChildrenSetter.Invoke(result, Array.Empty<FolderItem>());
			return result;
		}

		/// <summary>
		/// Chooses among three naming modes. Legacy joins the name or title with the trimmed token
		/// and an optional prefix. The custom mode appends GetPathPrefix to the display name when
		/// that prefix is non-blank. The default returns the display name alone.
		/// </summary>
		private string BuildFolderName(Rfi rfi, bool useLegacyPaths, bool useCustomPath = false)
		{
			if (useLegacyPaths)
			{
				var pathPrefix = GetPathPrefix(rfi);
				// The suffix is added only when the prefix is non-blank and does not match the
				// excluded string-table entry. Otherwise it is an empty string.
				var suffix = !StringNullOrWhiteSpaceChecker.Call(pathPrefix) && !FlagChecker.Call(pathPrefix, StringTable2.Get(244431))
					? SingletonHolder0849.Call(StringTable2.Get(12706), pathPrefix) : "";

				var token = RfiNameReader.Invoke(rfi);
				string trimmedToken;
				if (token == null)
				{
					trimmedToken = null;
				}
				else
				{
					var normalizedToken = InstanceHolder10610.Call(token);
					var trimChars = CharArrayFactory.CreateArray(FeatureFlags.Get(65040));
					trimChars[FeatureFlags.Get(65044)] = (char)FeatureFlags.Get(65048);
					trimmedToken = CharTrimmer.Invoke(normalizedToken, trimChars);
				}
				if (trimmedToken == null)
				{
					trimmedToken = string.Empty;
				}
				// The trimmed token comes first and the suffix after. The whole result is prefixed
				// with the name only when that name is non-empty.
				var combined = SingletonHolder0849.Call(trimmedToken, suffix);
				var name = !StringNullOrEmptyChecker.Call(RfiDisplayNameReader.Invoke(rfi)) ? RfiDisplayNameReader.Invoke(rfi) : RfiTitle.Invoke(rfi);
				if (!StringNullOrEmptyChecker.Call(name))
				{
					return ThreeStringConcatenator.Call(name, StringTable2.Get(12706), combined);
				}
				return combined;
			}
			if (useCustomPath)
			{
				var portalPath = InstanceHolder10610.Invoke(BuildDisplayName(rfi));
				var apiPath = GetPathPrefix(rfi);

				if (!StringNullOrWhiteSpaceChecker.Call(apiPath))
				{
					return ThreeStringConcatenator.Call(portalPath, StringTable2.Get(12706), apiPath);
				}
				return portalPath;
			}
			return InstanceHolder10610.Invoke(BuildDisplayName(rfi));
		}

		/// <summary>
		/// Returns an empty string for a blank name. Otherwise it returns the prefix entry followed
		/// by the name.
		/// </summary>
		private static string GetPathPrefix(Rfi rfi)
		{
			if (StringNullOrWhiteSpaceChecker.Call(RfiNameReader.Invoke(rfi)))
				return "";

			var UniqueIdentifier = RfiNameReader.Invoke(rfi);
			var ResultFolderPath = SingletonHolder0849.Call(StringTable2.Get(244442), UniqueIdentifier);
			return ResultFolderPath;
		}

		/// <summary>
		/// Builds a display label from the item's display name and name. If the display name parses
		/// as an integer, a range-specific prefix and the separator entry are added. Values in none
		/// of the ranges stay unchanged. Non-numeric names get only the separator appended, and a
		/// null display name is left null.
		/// </summary>
		private static string BuildDisplayName(Rfi rfi)
		{
			var displayName = RfiDisplayNameReader.Invoke(rfi);
			int leadingNumber = default;

			if (displayName != null)
			{
				if (IntTryParser.Call(displayName, ref leadingNumber))
				{
					// The first range includes its lower bound. The next two exclude both of their
					// bounds, and the last one is open-ended from its bound upward.
					if (leadingNumber >= FeatureFlags.Get(65052) && leadingNumber < FeatureFlags.Get(65056))
					{
						displayName = ThreeStringConcatenator.Call(StringTable2.Get(56427), displayName, StringTable2.Get(9379));
					}
					else if (leadingNumber > FeatureFlags.Get(65060) && leadingNumber < FeatureFlags.Get(65064))
					{
						displayName = ThreeStringConcatenator.Call(StringTable2.Get(139370), displayName, StringTable2.Get(9379));
					}
					else if (leadingNumber > FeatureFlags.Get(65068) && leadingNumber < FeatureFlags.Get(65072))
					{
						displayName = ThreeStringConcatenator.Call(StringTable2.Get(41405), displayName, StringTable2.Get(9379));
					}
					else if (leadingNumber >= FeatureFlags.Get(65076))
					{
						displayName = SingletonHolder0849.Call(displayName, StringTable2.Get(9379));
					}
				}
				else
				{
					displayName = SingletonHolder0849.Call(displayName, StringTable2.Get(9379));
				}
			}

			var projectNumber = RfiNameReader.Invoke(rfi);
			// When the name passes SuffixMatcher, it is split at the first configured separator
			// character and rebuilt from the pieces InstanceHolder0688 and ConfigReader take
			// around that index, joined by the separator entry.
			if (SuffixMatcher.Invoke(RfiNameReader.Invoke(rfi), StringTable2.Get(10361)))
			{
				int separatorIndex = StringSearcher.IndexOf(RfiNameReader.Invoke(rfi), (char)FeatureFlags.Get(65080));

				// Compared with a configured sentinel, so the name is rebuilt only when the
				// character was actually found.
				if (separatorIndex != FeatureFlags.Get(65084))
				{
					projectNumber = ThreeStringConcatenator.Call(InstanceHolder0688.Invoke(projectNumber, FeatureFlags.Get(65088), separatorIndex), StringTable2.Get(9379), ConfigReader.Invoke(RfiNameReader.Invoke(rfi), separatorIndex + FeatureFlags.Get(65092)));
				}
			}

			// Joins the label and the name, then replaces every occurrence of one string-table
			// entry with the separator entry.
			return StringReplacer.Call(SingletonHolder0849.Call(displayName, projectNumber), StringTable2.Get(226499), StringTable2.Get(9379));
		}

		/// <summary>
		/// Returns expectedId when it appears among the collaborators. Otherwise, only when the
		/// base is validated, it returns the first collaborator whose login matches the configured
		/// entry. If neither applies it throws, and the catch below logs and rethrows that
		/// exception.
		/// </summary>
		public long GetVersionId(long companyId, long expectedId)
		{
			string url;
			TimeSpan? timeout = null;
			try
			{
				url = OneValueFormatter.Call(ApiConstants.FileEndpoints.FileVersionsUrl, companyId);
				TimeSpanResetter.ResetTimeout(ref timeout);
				var client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(65096) != 0, timeout);
				var collaborators = serializer.SendRequest<List<CollaboratorInfo>>(
					client,
					StringTable2.Get(218757),
					url, null, null, null, HttpResponseMessageActionHolder.Value);
				if (collaborators.FirstOrDefault(collaborator => CollaboratorId.Invoke(collaborator) == expectedId) != null)
				{
					return expectedId;
				}

				if (isValidated)
				{
					var fallback = collaborators.FirstOrDefault(collaborator =>
						IntegrationBuilder.Matches(CollaboratorInfoLoginReader.Invoke(collaborator), StringTable2.Get(333190)));
					if (fallback != null)
					{
						return CollaboratorId.Invoke(fallback);
					}
				}

				throw ExceptionFactory.Call(StringTable2.Get(244451));
			}
			catch (Exception exception)
			{
				InfoLogger.Invoke(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(233242), JsonSerializer3.Call(exception)));
				throw;
			}
		}

		/// <summary>
		/// Serializes the detail with a naming strategy and a configured NullValueHandling, then
		/// sends it to the list URL. The method entry is the same one ListProjectResources uses.
		/// </summary>
		public Rfi PostFolder(RfiDetail detail, long companyId)
		{
			string url;
			TimeSpan? timeout = null;
			try
			{
				url = OneValueFormatter.Call(ApiConstants.FileEndpoints.FileListUrl, companyId);
				TimeSpanResetter.ResetTimeout(ref timeout);
				var client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(65100) != 0, timeout);
				var settings = SerializerSettingsFactory.Call();
				var resolver = DefaultContractResolverFactory.Call();
				DefaultContractResolverNamingStrategySetter.Invoke(resolver, NamingStrategyFactory.Call());
				ContractResolverSetter.Invoke(settings, resolver);
				NullValueHandlingSetter.Invoke(settings, (Newtonsoft.Json.NullValueHandling)FeatureFlags.Get(65104));

				var content = InstanceHolder0162.Call(JsonSettingsSerializer.Call(detail, settings), InstanceHolder04311.Call(), StringTable2.Get(113697));
				return serializer.SendRequest<Rfi>(client,
					StringTable2.Get(133338),
					url, null, content, null, HttpResponseMessageActionHolder.Value);
			}
			catch (Exception exception)
			{
				InfoLogger.Invoke(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(244500), JsonSerializer3.Call(exception)));
				throw;
			}
		}

		/// <summary>
		/// Uses the same serializer settings as PostFolder but a different method entry and a URL
		/// built from company and project ids. Failures are logged with the same message entry as
		/// PostFolder.
		/// </summary>
		public Rfi UpdateFolder(RfiDetail detail, long projectId, long companyId)
		{
			string url;
			TimeSpan? timeout = null;
			try
			{
				url = InstanceHolder1332.Format(ApiConstants.FileEndpoints.FileCountUrl, companyId, projectId);
				TimeSpanResetter.ResetTimeout(ref timeout);
				var client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(65108) != 0, timeout);
				var settings = SerializerSettingsFactory.Call();
				var resolver = DefaultContractResolverFactory.Call();
				DefaultContractResolverNamingStrategySetter.Invoke(resolver, NamingStrategyFactory.Call());
				ContractResolverSetter.Invoke(settings, resolver);
				NullValueHandlingSetter.Invoke(settings, (Newtonsoft.Json.NullValueHandling)FeatureFlags.Get(65112));

				var content = InstanceHolder0162.Call(JsonSettingsSerializer.Call(detail, settings), InstanceHolder04311.Call(), StringTable2.Get(113697));
				return serializer.SendRequest<Rfi>(client,
					StringTable2.Get(227406),
					url, null, content, null, HttpResponseMessageActionHolder.Value);
			}
			catch (Exception exception)
			{
				InfoLogger.Invoke(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(244500), JsonSerializer3.Call(exception)));
				throw;
			}
		}

		/// <summary>
		/// Shared sender for replies. The caller chooses the URL and the HTTP method string, and
		/// this method supplies the client, the JSON settings and the log-and-rethrow handling.
		/// </summary>
		private RfiAnswer PostReply(ReplyWithAttachments reply, string url, string method)
		{
			TimeSpan? timeout = null;
			try
			{
				TimeSpanResetter.ResetTimeout(ref timeout);
				var client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(65116) != 0, timeout);
				var settings = SerializerSettingsFactory.Call();
				var resolver = DefaultContractResolverFactory.Call();
				DefaultContractResolverNamingStrategySetter.Invoke(resolver, NamingStrategyFactory.Call());
				ContractResolverSetter.Invoke(settings, resolver);
				NullValueHandlingSetter.Invoke(settings, (Newtonsoft.Json.NullValueHandling)FeatureFlags.Get(65120));

				var content = InstanceHolder0162.Call(JsonSettingsSerializer.Call(reply, settings), InstanceHolder04311.Call(), StringTable2.Get(113697));
				return serializer.SendRequest<RfiAnswer>(client,
					method,
					url, null, content, null, HttpResponseMessageActionHolder.Value);
			}
			catch (Exception exception)
			{
				InfoLogger.Invoke(Log, SingletonHolder0849.Call(StringTable2.Get(244519), JsonSerializer3.Call(exception)));
				throw;
			}
		}

		/// <summary>
		/// Formats the copy URL from company and project ids, then posts the reply through
		/// PostReply.
		/// </summary>
		public RfiAnswer ListProjectResources(ReplyWithAttachments reply, long projectId, long companyId)
		{
			var url = InstanceHolder1332.Format(ApiConstants.FileEndpoints.FileCopyUrl, companyId, projectId);
			return PostReply(reply, url, StringTable2.Get(133338));
		}

		/// <summary>
		/// Formats the move URL from company, project and folder ids, then sends the reply through
		/// PostReply with the other method entry.
		/// </summary>
		public RfiAnswer ListResourcesInScope(ReplyWithAttachments reply, long folderId, long projectId, long companyId)
		{
			var url = ThreeValueFormatter.Call(ApiConstants.FileEndpoints.FileMoveUrl, companyId, projectId, folderId);
			return PostReply(reply, url, StringTable2.Get(227406));
		}

		/// <summary>
		/// Uploads a file as multipart form data to the item's URL. The text part's value comes
		/// from the first question's body, then its title, then its question body, then a
		/// string-table default.
		/// </summary>
		public Rfi UploadFile(string filePath, Rfi rfi, long companyId)
		{
			string url;
			TimeSpan? timeout = null;
			try
			{
				url = InstanceHolder1332.Format(ApiConstants.FileEndpoints.FileCountUrl, companyId, RfiId.Invoke(rfi));
				TimeSpanResetter.ResetTimeout(ref timeout);
				var client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(65124) != 0, timeout);
				var question = RfiQuestionsReader.Invoke(rfi).FirstOrDefault();
				var uploadName = QuestionBody.Invoke(question) ??
				                 QuestionTitle.Invoke(question) ??
				                 RfiQuestionBodyReader.Invoke(question) ??
				                 StringTable2.Get(244628);

				var form = MultipartFormFactory.Call();
				FormPartAdder.Add(form, StringContentFactory.Call(uploadName), StringTable2.Get(244651));

				// A missing file throws MissingFileError, which the catch below logs and rethrows,
				// so no request is sent.
				if (FileChecker.Call(filePath))
				{
					var fileContent = StreamContentFactory.Call(FileOpener.Call(filePath));
					ContentTypeSetter.Invoke(HttpContentHeadersReader.Invoke(fileContent), MediaTypeHeaderFactory.Call(StringTable2.Get(9382)));
					var fileName = FileNameExtractor.Call(filePath);
					// The file name is URL-encoded before it is placed in the content header's
					// value.
					var encodedFileName = SingletonHolder0849.Call(StringTable2.Get(244690), UrlEncoder.Call(fileName));
					ContentHeaderAdder.Invoke(HttpContentHeadersReader.Invoke(fileContent), StringTable2.Get(139133), SingletonHolder0849.Call(StringTable2.Get(244705), encodedFileName));
					MultipartContentAdder.Invoke(form, fileContent);
				}
				else
				{
					throw MissingFileError.Call(StringTable2.Get(244822), filePath);
				}

				return serializer.SendRequest<Rfi>(client,
					StringTable2.Get(227406),
					url, null, form, null, HttpResponseMessageActionHolder.Value);
			}
			catch (Exception exception)
			{
				InfoLogger.Invoke(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(244889), JsonSerializer3.Call(exception)));
				throw;
			}
		}

		/// <summary>
		/// Sends the payload to the move URL with the same naming strategy as the other writes.
		/// This method leaves NullValueHandling as SerializerSettingsFactory provides it.
		/// </summary>
		public Rfi UpdateResource(string filePath, ReplyPayload payload, long folderId, long projectId, long companyId)
		{
			string url;
			TimeSpan? timeout = null;
			try
			{
				url = ThreeValueFormatter.Call(ApiConstants.FileEndpoints.FileMoveUrl, companyId, projectId, folderId);
				TimeSpanResetter.ResetTimeout(ref timeout);
				var client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(65128) != 0, timeout);
				var settings = SerializerSettingsFactory.Call();
				var resolver = DefaultContractResolverFactory.Call();
				DefaultContractResolverNamingStrategySetter.Invoke(resolver, NamingStrategyFactory.Call());
				ContractResolverSetter.Invoke(settings, resolver);

				var content = InstanceHolder0162.Call(JsonSettingsSerializer.Call(payload, settings), InstanceHolder04311.Call(), StringTable2.Get(113697));
				return serializer.SendRequest<Rfi>(client,
					StringTable2.Get(227406),
					url, null, content, null, HttpResponseMessageActionHolder.Value);
			}
			catch (Exception exception)
			{
				InfoLogger.Invoke(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(244889), JsonSerializer3.Call(exception)));
				throw;
			}
		}

		/// <summary>
		/// Reports success as a configured flag and ignores the response body. Every exception is
		/// caught and turned into the other flag without being logged.
		/// </summary>
		public bool TryDelete(long projectId, long companyId)
		{
			string url;
			TimeSpan? timeout = null;
			try
			{
				url = InstanceHolder1332.Format(ApiConstants.FileEndpoints.FileDeleteUrl, companyId, projectId);
				TimeSpanResetter.ResetTimeout(ref timeout);
				var client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(65132) != 0, timeout);
				serializer.SendRequest<Rfi>(
					client,
					StringTable2.Get(227406),
					url, null, null, null, HttpResponseMessageActionHolder.Value);
				return FeatureFlags.Get(65136) != 0;
			}
			catch
			{
				return FeatureFlags.Get(65140) != 0;
			}
		}

		/// <summary>
		/// Hands the item's contents URL and the target path to context.SubmitRequest. There is no
		/// timeout setup or logging here.
		/// </summary>
		public void SaveFileContent(Rfi rfi, long companyId, string filePath)
		{
			context.SubmitRequest(InstanceHolder1332.Format(ApiConstants.FileEndpoints.FileContentsUrl, companyId, RfiId.Invoke(rfi)), filePath);
		}

		/// <summary>
		/// When includeDetails is false, formats the path from the cached project number, the
		/// encoded project name, the display name, the encoded item name and the updated-at time.
		/// Otherwise it returns the encoded item name with a suffix entry appended.
		/// </summary>
		private string BuildItemPath(Rfi rfi, bool? includeDetails = false)
		{
			if (!NullableBoolValueReader.Call(ref includeDetails))
			{
				var format = StringTable2.Get(244938);
				// The five arguments fill configured slots of a configured-length array, so slots
				// and length must stay in step with the template.
				var formatArgs = ArrayFactory.CreateArray(FeatureFlags.Get(65144));
				formatArgs[FeatureFlags.Get(65148)] = Project2ProjectNumberReader.Invoke(Cache);
				formatArgs[FeatureFlags.Get(65152)] = HttpHelpers.UrlEncode(Project2NameReader.Invoke(Cache), FeatureFlags.Get(65156) != 0);
				formatArgs[FeatureFlags.Get(65160)] = RfiDisplayNameReader.Invoke(rfi);
				formatArgs[FeatureFlags.Get(65164)] = HttpHelpers.UrlEncode(RfiNameReader.Invoke(rfi), FeatureFlags.Get(65168) != 0);
				formatArgs[FeatureFlags.Get(65172)] = RfiUpdatedAtReader.Invoke(rfi);
				return MessageFormatter.Call(format, formatArgs);
			}
			return SingletonHolder0849.Call(HttpHelpers.UrlEncode(RfiNameReader.Invoke(rfi), FeatureFlags.Get(65176) != 0), StringTable2.Get(18714));
		}

		/// <summary>
		/// With a non-empty suffix, returns the value framed by three string-table pieces and the
		/// suffix. With a null or empty suffix, returns the value unchanged.
		/// </summary>
		public string BuildQueryParameter(string value, string suffix)
		{
			if (!StringNullOrEmptyChecker.Call(suffix))
			{
				var parts = StringArrayFactory.CreateStringArray(FeatureFlags.Get(65180));
				parts[FeatureFlags.Get(65184)] = StringTable2.Get(245007);
				parts[FeatureFlags.Get(65188)] = value;
				parts[FeatureFlags.Get(65192)] = StringTable2.Get(245014);
				parts[FeatureFlags.Get(65196)] = suffix;
				parts[FeatureFlags.Get(65200)] = StringTable2.Get(245133);
				return StringConcatenator.Call(parts);
			}
			return value;
		}

	    /// <summary>
	    /// A folder is kept when it holds files or subfolders.
	    /// </summary>
	    private static bool IsNonEmptyNode(FolderItem node)
	    {
	        // Null arrays count as empty, so a node whose files and folders are both null is
	        // dropped.
	        return (node.files != null && node.files.Length > 0) || (node.folders != null && node.folders.Length > 0);
	    }
	}
}
