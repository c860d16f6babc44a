/*
 * Turns spreadsheet rows from a ForgeImportData into Issue2 objects, checking each cell against
 * the project's lookup lists. LoadSheets walks IssuesFromExcel in order and builds one issue per
 * row inside a SheetRowContext. FindFirstValue resolves text cells to ids against statusMapping,
 * subtypes, users, locations, categories, root causes and custom attribute options. Problems are
 * gathered per row. A row whose error count passes the threshold is kept out of the result and
 * reported in errors, while warnings never keep a row out. Each message starts with the row's
 * title, when it has one, and its running row number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Talnelia.Bim360.Forge;

namespace App
{
    internal sealed partial class ForgeProjectSync : ForgeClientBase
    {
        /// <summary>
        /// Returns only the rows that passed, in sheet order, and each affected row adds at most
        /// one joined message to errors or warnings.
        /// </summary>
        public List<Issue2> LoadSheets(ForgeImportData importData, ProjectPlatform platform,
            out List<string> errors, out List<string> warnings)
        {
            // These receive TryGetValue results and are reused across rows; when a column is
            // absent, TryGetValue sets them to null.
            string description;
            string statusText;
            string subtypeText;
            string assigneeText;
            string locationText;
            string categoryText;
            string rootCauseText;

            errors = new List<string>();
            warnings = new List<string>();
            var issues = new List<Issue2>();

            var columns = importData.PropertyMappings;
            // The status mapping depends only on the platform, so it is built once before the loop
            // rather than per row.
            var statusMapping = this.GetFieldMapping(platform, ConstantTable.Get(70904) != 0);
            // Starting value of the row counter that appears in every message for this row.
            int rowNumber = ConstantTable.Get(70908);

            foreach (Dictionary<string, string> row in importData.IssuesFromExcel)
            {
                // The context carries the issue being built in Operand because its MatchesOperand,
                // MatchesLower and MatchesUpper predicates are passed to Where further down.
                var rowContext = new SheetRowContext();
                rowContext.Operand = new Issue2();
                rowContext.Operand.TempRowIndes = rowNumber;
                var rowErrors = new List<string>();
                var rowWarnings = new List<string>();

                // Read with the dictionary indexer, so a row without this column throws
                // KeyNotFoundException; a blank title is accepted and only changes the message
                // prefix chosen at the end.
                rowContext.Operand.Title = row[columns[StringTable.Get(105681)].Title];

                if (row.TryGetValue(columns[StringTable.Get(183989)].Title, out description) && !string.IsNullOrEmpty(description))
                {
                    rowContext.Operand.Description = description;
                }
                else rowErrors.Add(StringTable.Get(270949));

                // Only a missing or empty status cell is reported here; the outcome of the mapping
                // lookup is not checked.
                if (row.TryGetValue(columns[StringTable.Get(57559)].Title, out statusText) && !string.IsNullOrEmpty(statusText))
                {
                    rowContext.Operand.Status = FindFirstValue(statusText, statusMapping);
                }
                else rowErrors.Add(StringTable.Get(271006));

                // Subtype is checked twice: once that the text resolves to a subtype id, and then
                // that some issue type matches the built issue.
                if (row.TryGetValue(columns[StringTable.Get(270763)].Title, out subtypeText) && !string.IsNullOrEmpty(subtypeText))
                {
                    rowContext.Operand.IssueSubtypeId = FindFirstValue(subtypeText, importData.IssueSubTypes);
                    // The type id comes from the subtype id, so it has to be set after the subtype
                    // lookup.
                    rowContext.Operand.IssueTypeId = GetValueOrEmpty(rowContext.Operand.IssueSubtypeId, importData.IssueSubTypeToTypeMapping);

                    if (string.IsNullOrEmpty(rowContext.Operand.IssueSubtypeId))
                    {
                        rowErrors.Add(string.Format(StringTable.Get(271065), subtypeText));
                    }
                    else
                    {
                        // Reports an error when no entry of IssueTypes satisfies the context's
                        // MatchesOperand predicate for the issue built so far.
                        if (Enumerable.FirstOrDefault(Enumerable.Where(importData.IssueTypes, rowContext.MatchesOperand)) == null)
                        {
                            rowErrors.Add(string.Format(StringTable.Get(271124), subtypeText));
                        }
                    }
                }
                else rowErrors.Add(StringTable.Get(271207));

                rowContext.Operand.LocationDetails = row[columns[StringTable.Get(73811)].Title];
                rowContext.Operand.DueDate = this.SerializeDateValue(row[columns[StringTable.Get(93815)].Title]);

                // The lookup runs even for blank text, but only non-blank text that resolves to
                // nothing counts as an error; if the column is absent, AssignedTo is left unset.
                if (row.TryGetValue(columns[StringTable.Get(270792)].Title, out assigneeText))
                {
                    rowContext.Operand.AssignedTo = FindFirstValue(assigneeText, importData.ProjectUsers);
                    if (!string.IsNullOrEmpty(assigneeText))
                    {
                        if (string.IsNullOrEmpty(rowContext.Operand.AssignedTo))
                        {
                            rowErrors.Add(string.Format(StringTable.Get(271262), assigneeText));
                        }
                    }
                }

                rowContext.Operand.AssignedToType = row[columns[StringTable.Get(270815)].Title];

                // Same pattern as the assignee: blank location text is accepted and unresolved
                // non-blank text is an error.
                if (row.TryGetValue(columns[StringTable.Get(270854)].Title, out locationText))
                {
                    rowContext.Operand.LbsLocation = FindFirstValue(locationText, importData.Locations);
                    if (!string.IsNullOrEmpty(locationText))
                    {
                        if (string.IsNullOrEmpty(rowContext.Operand.LbsLocation))
                        {
                            rowErrors.Add(string.Format(StringTable.Get(271329), locationText));
                        }
                    }
                }

                // Location description and category are read only on BIM360, and here any category
                // text that fails to resolve is an error, blank included.
                if (platform == ProjectPlatform.BIM360)
                {
                    rowContext.Operand.LocationDescription = row[columns[StringTable.Get(270877)].Title];
                    if (row.TryGetValue(columns[StringTable.Get(93572)].Title, out categoryText))
                    {
                        rowContext.Operand.CategoryId = FindFirstValue(categoryText, importData.Categories);

                        if (string.IsNullOrEmpty(rowContext.Operand.CategoryId))
                        {
                            rowErrors.Add(string.Format(StringTable.Get(271400), categoryText));
                        }
                    }
                }

                // Same blank-tolerant pattern as location; CategoryName is then looked up from the
                // resolved root cause id in the Categories table.
                if (row.TryGetValue(columns[StringTable.Get(270890)].Title, out rootCauseText))
                {
                    rowContext.Operand.RootCauseId = FindFirstValue(rootCauseText, importData.RootCauses);

                    rowContext.Operand.CategoryName = GetValueOrFallbackText(rowContext.Operand.RootCauseId, importData.Categories);
                    if (!string.IsNullOrEmpty(rootCauseText))
                    {
                        if (string.IsNullOrEmpty(rowContext.Operand.RootCauseId))
                        {
                            rowErrors.Add(string.Format(StringTable.Get(271461), rootCauseText));
                        }
                    }
                }

                rowContext.Operand.Answer = row[columns[StringTable.Get(93830)].Title];
                rowContext.Operand.Priority = row[columns[StringTable.Get(270911)].Title];
                rowContext.Operand.StartDate = row[columns[StringTable.Get(93849)].Title];
                rowContext.Operand.ExternalId = row[columns[StringTable.Get(270930)].Title];
                // Each row gets its own attribute list, filled by the loop below.
                rowContext.Operand.CustomAttributes = new List<CustomAttribute2>();

                int duplicateIndex = ConstantTable.Get(70912);
                // Both the suffix counter and the set of seen headers start fresh for every row.
                var headerIds = new Dictionary<string, string>();
                for (int index = ConstantTable.Get(70916); index < importData.ForgeCustomAttributeDefinitions.Count; index += ConstantTable.Get(70940))
                {
                    var fieldContext = new SheetFieldContext();
                    fieldContext.Selector = importData.ForgeCustomAttributeDefinitions[index];
                    // Example: for two definitions titled Zone, the first registers Zone; the
                    // second is renamed to Zone plus duplicateIndex, the counter advances, and its
                    // cell is looked up under that suffixed header.
                    if (headerIds.ContainsKey(fieldContext.Selector.Title))
                    {
                        fieldContext.Selector.Title = fieldContext.Selector.Title + duplicateIndex.ToString();
                        duplicateIndex += ConstantTable.Get(70920);
                    }
                    headerIds[fieldContext.Selector.Title] = importData.ForgeCustomAttributeDefinitions[index].Id;
                    // A definition without a matching column in this row adds no attribute at all.
                    if (row.TryGetValue(fieldContext.Selector.Title, out fieldContext.Text))
                    {
                        string cellValue = fieldContext.Text;
                        // For this data type the stored value becomes the matching option's id, or
                        // an empty string when no option matches; a blank cell is not an error.
                        if (fieldContext.Selector.DataType == StringTable.Get(156764))
                        {
                            FieldOption option = Enumerable.FirstOrDefault(fieldContext.Selector.Metadata.List.Options, fieldContext.MatchesText);
                            string optionId = option?.Id;
                            fieldContext.Text = optionId ?? "";
                            if (!string.IsNullOrEmpty(cellValue))
                            {
                                if (string.IsNullOrEmpty(optionId))
                                {
                                    rowErrors.Add(string.Format(StringTable.Get(271534), fieldContext.Selector.Title, cellValue));
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(cellValue))
                        {
                            // For this data type the cell is split by a pattern, and more pieces
                            // than the limit is reported with the same message format as an
                            // unknown option.
                            if (fieldContext.Selector.DataType == StringTable.Get(271591))
                            {
                                if (Regex.Split(cellValue, StringTable.Get(271606)).Length > ConstantTable.Get(70924))
                                {
                                    rowErrors.Add(string.Format(StringTable.Get(271534), fieldContext.Selector.Title, cellValue));
                                }
                            }
                        }
                        // The attribute is added even when errors were recorded above, because
                        // accepting or rejecting happens only once per row at the end.
                        var attributes = rowContext.Operand.CustomAttributes;
                        var attribute = new CustomAttribute2();
                        attribute.AttributeDefinitionId = fieldContext.Selector.Id;
                        attribute.Value = fieldContext.Text;
                        attributes.Add(attribute);
                        // The mapping warning is checked only for non-blank cells.
                        if (!string.IsNullOrEmpty(cellValue))
                        {
                            var mappings = Enumerable.ToList(Enumerable.Where(importData.ForgeCustomAttributeMappings, fieldContext.MatchesSelector));
                            if (mappings != null)
                            {
                                if (mappings.Count > ConstantTable.Get(70928))
                                {
                                    // A warning is raised when this definition has more mappings
                                    // than the threshold and both the MatchesLower and
                                    // MatchesUpper counts stay under their limits; it names the
                                    // definition title and the raw subtype text.
                                    if (Enumerable.ToList(Enumerable.Where(mappings, rowContext.MatchesLower)).Count < ConstantTable.Get(70932))
                                    {
                                        if (Enumerable.ToList(Enumerable.Where(mappings, rowContext.MatchesUpper)).Count < ConstantTable.Get(70936))
                                        {
                                            rowWarnings.Add(string.Format(StringTable.Get(271623), fieldContext.Selector.Title, subtypeText));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Past the error threshold the issue is dropped from the result; otherwise it is
                // accepted.
                if (rowErrors.Count > ConstantTable.Get(70944))
                {
                    string message = "";
                    if (!string.IsNullOrEmpty(rowContext.Operand.Title))
                    {
                        message = string.Format(StringTable.Get(271722), rowContext.Operand.Title, rowNumber);
                    }
                    else
                    {
                        message = string.Format(StringTable.Get(271811), rowNumber);
                    }
                    // The prefix and the row's error texts are joined with one separator into a
                    // single entry.
                    errors.Add(message + string.Join(StringTable.Get(6883), rowErrors));
                }
                else issues.Add(rowContext.Operand);

                // Warnings are reported whether or not the row was accepted.
                if (rowWarnings.Count > ConstantTable.Get(70948))
                {
                    string message = "";
                    if (!string.IsNullOrEmpty(rowContext.Operand.Title))
                    {
                        message = string.Format(StringTable.Get(271916), rowContext.Operand.Title, rowNumber);
                    }
                    else
                    {
                        message = string.Format(StringTable.Get(272015), rowNumber);
                    }
                    warnings.Add(message + string.Join(StringTable.Get(6883), rowWarnings));
                }

                // The counter advances for every row, rejected ones included, so numbers in
                // messages follow the row's position in IssuesFromExcel.
                rowNumber += ConstantTable.Get(70952);
            }

            return issues;
        }
    }
}
