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
		/// Syncs one mapping in whichever direction its connections allow and fills issueSummary.
		/// It returns the diff flag, which is false for every export path and for a locked file. A
		/// cancellation sets the mapping status and is then rethrown.
		/// </summary>
		private bool SyncMapping(ConfigIssueManagementMapping mapping, List<FilterCriteria> allFilterCriteria, FileSyncMappingLogWriter mappingLogWriter, out IssueSummary issueSummary)
		{


			try
			{
				bool foundDiffs = false;

				// Created before any branch so the out parameter is set on every return path. The
				// import branch replaces it with the summary from the retry call.
				issueSummary = new IssueSummary();


				// The export direction is checked first. If the source is issue management but the
				// target is not file storage, control falls through to the import check and then
				// to the warning.
				if (mapping.Source.ConnectionName.SatisfiesRequirements(IntegrationExtensions.Requirements.ISSUE_MANAGEMENT))
				{
					if (FlagChecker.IsSatisfied(mapping.Target.ConnectionName, RequirementConverter.Convert(IntegrationExtensions.Requirements.FILE_STORAGE)))
					{
						string[] exportPathParts = new string[]
						{
							mapping.Target.FolderPath,
							mapping.Target.FileName
						};

						string exportPath = Path.Combine(exportPathParts);
						logger.Info(StringTable2.Get(46171), exportPath);

						DocumentClient3 sourceClient = ResultInfoCast.CastToResultInfo(Context.SourceIntegration).DocumentClient;
						string projectId = mapping.Source.ProjectId;
						string containerId = mapping.Source.ContainerId;
						logger.Debug(StringTable2.Get(7364), mapping.Source.ConnectionName, mapping.Source.ProjectId);
						logger.Debug(StringTable2.Get(7393), mapping.Source.ConnectionName, mapping.Source.ContainerId);


						Dictionary<string, string> destinationExtensionMappings = new Dictionary<string, string>();

						if (allFilterCriteria != null)
						{
							foreach (FilterCriteria filterCriteria in allFilterCriteria)
							{
								if (!string.IsNullOrWhiteSpace(filterCriteria.IncludeExtension))
								{
									if (!string.IsNullOrWhiteSpace(filterCriteria.ReplaceExtension))
									{
										// Dictionary.Add throws on a repeated IncludeExtension.
										// Two criteria with the same include extension and a
										// replacement each therefore fail the whole mapping.
										// Criteria without a replacement are skipped.
										destinationExtensionMappings.Add(filterCriteria.IncludeExtension, filterCriteria.ReplaceExtension);
										logger.Info(StringTable2.Get(46250), filterCriteria.IncludeExtension, filterCriteria.ReplaceExtension);
									}
								}
							}
						}

						// Called before the item fetch and again once issues are known to exist,
						// so the log is advanced at both stages.
						CompleteMappingLog();
						ForgeImportData importData = sourceClient.CreateItem(projectId, containerId, destinationExtensionMappings);
						logger.Trace(StringTable2.Get(7430));

						// A null or empty issue list skips the file write, leaves the counts at
						// zero and ends at the message after this block.
						if (importData.Issues != null)
						{
							if (importData.Issues.Count > 0)
							{
								CompleteMappingLog();

								// The workbook is written only when IsFileAccessible returns
								// false. Otherwise the mapping ends with DESTINATION_FILE_LOCKED.
								if (!WindowsSyncIntegration.IsFileAccessible(exportPath))
								{
									IssueCatalog catalog = new IssueCatalog();
									catalog.Columns = new Dictionary<string, PropertyDefinition>();

									// Letters are handed out only to columns that have options, in
									// enumeration order. For example, if the first and third
									// columns have options, they get "A" and "B", and the second
									// column gets "".
									int listColumn = 'A';

									foreach (KeyValuePair<string, FormColumn> column in importData.Columns)
									{
										string listColumnName = "";

										if (column.Value.Options != null)
										{
											if (column.Value.Options.Count > 0)
											{
												char listColumnLetter = (char)listColumn;
												listColumnName = listColumnLetter.ToString();
												listColumn += 1;
											}
										}

										Dictionary<string, PropertyDefinition> columns = catalog.Columns;
										string key = column.Key;
										PropertyDefinition definition = new PropertyDefinition();
										definition.Name = column.Value.Name;
										definition.Key = column.Key;
										definition.Type = column.Value.Type;
										definition.Required = column.Value.Required;
										definition.Options = column.Value.Options;
										definition.Format = column.Value.Format;
										definition.Group = column.Value.Group;
										definition.ListColumn = listColumnName;
										// A repeated column key would throw here, but keys come
										// from a dictionary, so each appears once.
										columns.Add(key, definition);
									}

									catalog.Rows = new List<IssueMap>();

									foreach (Dictionary<string, FieldOption2> issue in importData.Issues)
									{
										IssueMap row = new IssueMap();
										row.Fields = new Dictionary<string, DropdownValue>();

										foreach (KeyValuePair<string, FieldOption2> field in issue)
										{
											Dictionary<string, DropdownValue> fields = row.Fields;
											string fieldKey = field.Key;
											DropdownValue value = new DropdownValue();
											value.Value = field.Value.Value;
											value.DisplayValue = field.Value.DisplayValue;
											value.Id = field.Value.Id;
											fields.Add(fieldKey, value);
										}

										catalog.Rows.Add(row);
									}

									logger.Debug(StringTable2.Get(46327), mapping.Source.ConnectionName, importData.ProjectName);
									logger.Debug(StringTable2.Get(46380), mapping.Source.ConnectionName, (object)importData.IssueTypes.Count);
									logger.Debug(StringTable2.Get(46455), mapping.Source.ConnectionName, (object)importData.Users.Count);
									logger.Debug(StringTable2.Get(46528), mapping.Source.ConnectionName, (object)importData.Companies.Count);
									logger.Debug(StringTable2.Get(46599), mapping.Source.ConnectionName, (object)importData.Locations.Count);
									logger.Debug(StringTable2.Get(46674), mapping.Source.ConnectionName, (object)importData.Columns.Count);
									logger.Debug(StringTable2.Get(46761), mapping.Source.ConnectionName, (object)importData.RootCauses.Count);
									logger.Debug(StringTable2.Get(46897), mapping.Source.ConnectionName, exportPath);

									WindowsSyncIntegration.WriteWorksheet(exportPath, catalog);
									logger.Info(StringTable2.Get(8325), mapping.Source.ConnectionName);

									// Every exported row counts as processed, so Processed and
									// Total are equal.
									issueSummary.SuccessfulIssues = catalog.Rows.Count;
									issueSummary.TotalIssues = catalog.Rows.Count;
									processedFiles.Add(new FileInfo(Path.GetFullPath(exportPath)));

									return foundDiffs;
								}

								logger.Error(StringTable2.Get(46956), exportPath);
								mappingLogWriter.SetStatus(FileSyncMappingTerminalStatus.DESTINATION_FILE_LOCKED);
								return false;
							}
						}

						logger.Info(StringTable2.Get(47126), mapping.Source.ConnectionName);
						return foundDiffs;
					}
				}

				if (FlagChecker.IsSatisfied(mapping.Source.ConnectionName, RequirementConverter.Convert(IntegrationExtensions.Requirements.FILE_STORAGE)))
				{
					if (mapping.Target.ConnectionName.SatisfiesRequirements(IntegrationExtensions.Requirements.ISSUE_MANAGEMENT))
					{
						string[] importPathParts = new string[]
						{
							mapping.Source.FolderPath,
							mapping.Source.FileName
						};

						string importPath = Path.Combine(importPathParts);

						// As on export, the import proceeds only when IsFileAccessible returns
						// false. Otherwise the mapping ends with SOURCE_FILE_LOCKED.
						if (!WindowsSyncIntegration.IsFileAccessible(importPath))
						{
							logger.Info(StringTable2.Get(47276), importPath);

							DocumentClient3 targetClient = ResultInfoCast.CastToResultInfo(Context.TargetIntegration).DocumentClient;
							string projectId = mapping.Target.ProjectId;
							string containerId = mapping.Target.ContainerId;
							logger.Debug(StringTable2.Get(7364), mapping.Target.ConnectionName, mapping.Target.ProjectId);
							logger.Debug(StringTable2.Get(7393), mapping.Target.ConnectionName, mapping.Target.ContainerId);

							List<Dictionary<string, string>> rows = WindowsSyncIntegration.ReadWorksheetRows(importPath);
							logger.Info(StringTable2.Get(47351), (object)rows.Count);
							logger.Debug(StringTable2.Get(47430), mapping.Source.ConnectionName, mapping.Target.ConnectionName);

							(bool, IssueSummary) result = targetClient.RunWithRetry(projectId, containerId, rows, new Action(CompleteMappingLog));
							foundDiffs = result.Item1;
							issueSummary = result.Item2;

							logger.Info(StringTable2.Get(8284), mapping.Source.ConnectionName);
							// Set after the retry result is taken, so Total is always the number
							// of sheet rows, whatever the returned summary held.
							issueSummary.TotalIssues = rows.Count;
							processedFiles.Add(new FileInfo(Path.GetFullPath(importPath)));

							return foundDiffs;
						}

						logger.Error(StringTable2.Get(46956), importPath);
						mappingLogWriter.SetStatus(FileSyncMappingTerminalStatus.SOURCE_FILE_LOCKED);
						return false;
					}
				}

				// Reached when neither direction matches both connections. Nothing is read or
				// written, and the empty summary is returned.
				logger.Warn(StringTable2.Get(8940));

				return foundDiffs;

			}
			catch (CancellationRequestedException er)
			{
				// The status is recorded before rethrowing, so the mapping log shows the
				// cancellation even though the caller handles the exception.
				mappingLogWriter.SetStatus(FileSyncMappingTerminalStatus.FRAMEWORK_EXCEPTION);
				logger.Warn(StringTable2.Get(47517));
				throw er;
			}


		}




	}
}
