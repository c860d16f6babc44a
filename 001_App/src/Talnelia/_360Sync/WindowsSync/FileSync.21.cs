/*
 * Synchronises one configured mapping between an issue-management endpoint and a local workbook
 * file, in whichever direction the mapping's source and destination names allow. When the source
 * is issue management and the destination is file storage, issues fetched through the source
 * connection become an IssueCatalog written to the worksheet at FolderId combined with FileId. In
 * the reverse case the worksheet rows are read and sent to the destination connection with retry.
 * Each successful direction adds the file to the shared processedFiles list and fills an
 * IssueSummary, while cancellation marks the mapping log Cancelled and is rethrown.
 */
using Talnelia._360Sync;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync.EndPoints;
using App;
using System;
using System.Collections.Generic;
using System.IO;
namespace Talnelia._360Sync.WindowsSync
{
	public partial class FileSync : IIntegration
	{


		/// <summary>
		/// Returns whether differences were found, which only the import direction can set to true.
		/// The export branch, the lock failures and the unmatched case all return false.
		/// </summary>
		private bool SyncMapping(ConfigIssueManagementMapping mapping, List<FilterCriteria> allFilterCriteria, FileSyncMappingLogWriter mappingLogWriter, out IssueSummary issueSummary)
		{


			try
			{
				bool foundDiffs = false;

				// Assigned first so the out parameter holds an empty summary on every return path,
				// including the lock-failure and no-issue returns.
				issueSummary = new IssueSummary();


				// If the source passes but the destination check fails, control falls through to
				// the import checks below rather than returning here.
				if (mapping.Source.Name.SatisfiesRequirements(IntegrationExtensions.Requirements.ISSUE_MANAGEMENT))
				{
					if (FlagChecker.IsSatisfied(mapping.Destination.Name, RequirementConverter.Convert(IntegrationExtensions.Requirements.FILE_STORAGE)))
					{
						string[] exportPathParts = new string[]
						{
							mapping.Destination.FolderId,
							mapping.Destination.FileId
						};

						// Path.Combine throws on a null part, and when FileId is rooted it returns
						// FileId alone, ignoring FolderId.
						string exportPath = Path.Combine(exportPathParts);
						logger.Info(StringTable2.Get(46171), exportPath);

						DocumentClient3 sourceClient = ResultInfoCast.CastToResultInfo(Context.Source).Connection;
						string projectId = mapping.Source.ProjectId;
						string containerId = mapping.Source.HubId;
						logger.Debug(StringTable2.Get(7364), mapping.Source.Name, mapping.Source.ProjectId);
						logger.Debug(StringTable2.Get(7393), mapping.Source.Name, mapping.Source.HubId);


						// Only criteria whose IncludeExtension and ReplaceExtension are both
						// non-blank contribute an entry.
						Dictionary<string, string> destinationExtensionMappings = new Dictionary<string, string>();

						if (allFilterCriteria != null)
						{
							foreach (FilterCriteria filterCriteria in allFilterCriteria)
							{
								if (!string.IsNullOrWhiteSpace(filterCriteria.IncludeExtension))
								{
									if (!string.IsNullOrWhiteSpace(filterCriteria.ReplaceExtension))
									{
										// Dictionary.Add throws ArgumentException if two criteria
										// share an IncludeExtension, and the catch below handles
										// only cancellation.
										destinationExtensionMappings.Add(filterCriteria.IncludeExtension, filterCriteria.ReplaceExtension);
										logger.Info(StringTable2.Get(46250), filterCriteria.IncludeExtension, filterCriteria.ReplaceExtension);
									}
								}
							}
						}

						CompleteMappingLog();
						// The result supplies both the column definitions and the issue rows used
						// below.
						ForgeImportData importData = sourceClient.CreateItem(projectId, containerId, destinationExtensionMappings);
						logger.Trace(StringTable2.Get(7430));

						// A null or empty issue list skips writing entirely and ends at the info
						// log below with false, adding nothing to processedFiles.
						if (importData.IssuesListForDownload != null)
						{
							if (importData.IssuesListForDownload.Count > 0)
							{
								CompleteMappingLog();

								// The workbook is written only when IsFileAccessible returns
								// false. Otherwise the mapping ends with LockFailed.
								if (!WindowsSyncIntegration.IsFileAccessible(exportPath))
								{
									IssueCatalog catalog = new IssueCatalog();
									catalog.IssuesPropertyDefinitions = new Dictionary<string, PropertyDefinition>();

									// Dropdown columns are lettered from 'A' in PropertyMappings
									// order, and only properties with a non-empty DropdownList
									// take a letter. Example: if the second and fourth properties
									// have lists, they get "A" and "B", and the rest get an empty
									// DropdownsColumnIndex.
									int listColumn = 'A';

									foreach (KeyValuePair<string, FormColumn> column in importData.PropertyMappings)
									{
										string listColumnName = "";

										if (column.Value.DropdownList != null)
										{
											if (column.Value.DropdownList.Count > 0)
											{
												char listColumnLetter = (char)listColumn;
												listColumnName = listColumnLetter.ToString();
												listColumn += 1;
											}
										}

										Dictionary<string, PropertyDefinition> columns = catalog.IssuesPropertyDefinitions;
										string key = column.Key;
										PropertyDefinition definition = new PropertyDefinition();
										definition.Title = column.Value.Title;
										definition.Key = column.Key;
										definition.Position = column.Value.Position;
										definition.IsRequired = column.Value.IsRequired;
										definition.DropdownsList = column.Value.DropdownList;
										definition.IsEditable = column.Value.IsEditable;
										definition.IsDropdownRecordSpecific = column.Value.IsDropdownRecordSpecific;
										definition.DropdownsColumnIndex = listColumnName;
										// columns is the same dictionary as
										// catalog.IssuesPropertyDefinitions, so this adds to the
										// catalog.
										columns.Add(key, definition);
									}

									catalog.IssuesList = new List<IssueMap>();

									// Each downloaded issue becomes one IssueMap row, copying
									// every field's value, dropdown list and range under its key.
									foreach (Dictionary<string, FieldOption2> issue in importData.IssuesListForDownload)
									{
										IssueMap row = new IssueMap();
										row.Issue = new Dictionary<string, DropdownValue>();

										foreach (KeyValuePair<string, FieldOption2> field in issue)
										{
											Dictionary<string, DropdownValue> fields = row.Issue;
											string fieldKey = field.Key;
											DropdownValue value = new DropdownValue();
											value.Value = field.Value.Value;
											value.DropdownList = field.Value.DropdownList;
											value.DropdownRange = field.Value.DropdownRange;
											fields.Add(fieldKey, value);
										}

										catalog.IssuesList.Add(row);
									}

									logger.Debug(StringTable2.Get(46327), mapping.Source.Name, importData.ContainerId?.IssueContainerId);
									logger.Debug(StringTable2.Get(46380), mapping.Source.Name, importData.IssueTypes.Count);
									logger.Debug(StringTable2.Get(46455), mapping.Source.Name, importData.ProjectUsers.Count);
									logger.Debug(StringTable2.Get(46528), mapping.Source.Name, importData.Categories.Count);
									logger.Debug(StringTable2.Get(46599), mapping.Source.Name, importData.Locations.Count);
									logger.Debug(StringTable2.Get(46674), mapping.Source.Name, importData.PropertyMappings.Count);
									logger.Debug(StringTable2.Get(46761), mapping.Source.Name, importData.RootCauses.Count);
									logger.Debug(StringTable2.Get(46897), mapping.Source.Name, exportPath);

									// The summary and processedFiles are updated only if
									// WriteWorksheet returns without throwing.
									WindowsSyncIntegration.WriteWorksheet(exportPath, catalog);
									logger.Info(StringTable2.Get(8325), mapping.Source.Name);

									// Every exported row counts as processed, so
									// SuccessfulIssues and TotalIssues are equal.
									issueSummary.SuccessfulIssues = catalog.IssuesList.Count;
									issueSummary.TotalIssues = catalog.IssuesList.Count;
									// GetFullPath resolves a relative path against the current
									// directory, so the entry added to the shared list is
									// absolute.
									processedFiles.Add(new FileInfo(Path.GetFullPath(exportPath)));

									// foundDiffs is never set in this branch, so a successful
									// export returns false.
									return foundDiffs;
								}

								// The summary stays empty on this path.
								logger.Error(StringTable2.Get(46956), exportPath);
								mappingLogWriter.MarkTerminalStatus(FileSyncMappingTerminalStatus.LockFailed);
								return false;
							}
						}

						logger.Info(StringTable2.Get(47126), mapping.Source.Name);
						return foundDiffs;
					}
				}

				if (FlagChecker.IsSatisfied(mapping.Source.Name, RequirementConverter.Convert(IntegrationExtensions.Requirements.FILE_STORAGE)))
				{
					if (mapping.Destination.Name.SatisfiesRequirements(IntegrationExtensions.Requirements.ISSUE_MANAGEMENT))
					{
						string[] importPathParts = new string[]
						{
							mapping.Source.FolderId,
							mapping.Source.FileId
						};

						string importPath = Path.Combine(importPathParts);

						// As on export, the import proceeds only when IsFileAccessible returns
						// false. Otherwise the mapping ends with LockFailed.
						if (!WindowsSyncIntegration.IsFileAccessible(importPath))
						{
							logger.Info(StringTable2.Get(47276), importPath);

							DocumentClient3 targetClient = ResultInfoCast.CastToResultInfo(Context.Destination).Connection;
							string projectId = mapping.Destination.ProjectId;
							string containerId = mapping.Destination.HubId;
							logger.Debug(StringTable2.Get(7364), mapping.Destination.Name, mapping.Destination.ProjectId);
							logger.Debug(StringTable2.Get(7393), mapping.Destination.Name, mapping.Destination.HubId);

							List<Dictionary<string, string>> rows = WindowsSyncIntegration.ReadWorksheetRows(importPath);
							logger.Info(StringTable2.Get(47351), rows.Count.ToString());
							logger.Debug(StringTable2.Get(47430), mapping.Source.Name, mapping.Destination.Name);

							(bool, IssueSummary) result = targetClient.RunWithRetry(projectId, containerId, rows, new Action(CompleteMappingLog));
							// RunWithRetry returns both the diff flag and the summary, and it
							// receives CompleteMappingLog as a callback instead of the direct
							// calls the export branch makes.
							foundDiffs = result.Item1;
							issueSummary = result.Item2;

							logger.Info(StringTable2.Get(8284), mapping.Source.Name);
							// Set after the retry result is taken, so TotalIssues is always the number
							// of sheet rows, whatever the returned summary held.
							issueSummary.TotalIssues = rows.Count;
							processedFiles.Add(new FileInfo(Path.GetFullPath(importPath)));

							return foundDiffs;
						}

						logger.Error(StringTable2.Get(46956), importPath);
						mappingLogWriter.MarkTerminalStatus(FileSyncMappingTerminalStatus.LockFailed);
						return false;
					}
				}

				// Neither direction matched the endpoints' requirements, so nothing is read or
				// written, and false is returned with an empty summary.
				logger.Warn(StringTable2.Get(8940));

				return foundDiffs;

			}
			catch (CancellationRequestedException er)
			{
				// The log is marked Cancelled before rethrowing, so the mapping's outcome is
				// recorded even though the caller receives the exception.
				mappingLogWriter.MarkTerminalStatus(FileSyncMappingTerminalStatus.Cancelled);
				logger.Warn(StringTable2.Get(47517));
				throw er;
			}


		}




	}
}
