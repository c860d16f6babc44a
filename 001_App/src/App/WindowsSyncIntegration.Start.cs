using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace App
{
    internal sealed partial class WindowsSyncIntegration
    {
        /// <summary>
        /// A local path needs no download: it is there when the file or folder exists.
        /// </summary>
        private bool SourceHasBeenDownloaded(string path)
        {
            return File.Exists(path) || Directory.Exists(path);
        }

        /// <summary>
        /// Starts a folder's sync: clears the download of the last one and records which side this
        /// endpoint is.
        /// </summary>
        private void ResetState(bool isSource)
        {
            DownloadFile_ToCleanup = null;
            IsSource = isSource;
        }

        /// <summary>
        /// Writes an issue export as the workbook ReadWorksheetRows reads back: the sheet of the
        /// same name, the column titles in its header row and each issue's values below from the
        /// same first data row.
        /// </summary>
        internal static void WriteWorksheet(string fileName, IssueCatalog catalog)
        {
            using (XLWorkbook workbook = new XLWorkbook())
            {
                IXLWorksheet worksheet = workbook.AddWorksheet(StringTable2.Get(93758));
                List<PropertyDefinition> columns = catalog.IssuesPropertyDefinitions.Values.ToList();
                for (int column = 0; column < columns.Count; column++)
                {
                    worksheet.Cell(FeatureFlags.Get(17316), column + 1).Value = columns[column].Title;
                    for (int row = 0; row < catalog.IssuesList.Count; row++)
                    {
                        if (catalog.IssuesList[row].Issue.TryGetValue(columns[column].Key, out DropdownValue value))
                        {
                            worksheet.Cell(FeatureFlags.Get(17308) + row, column + 1).Value = value.Value;
                        }
                    }
                }
                workbook.SaveAs(fileName);
            }
        }
    }
}
