using System.Collections.Generic;
using System.Linq;

namespace App
{
    public sealed partial class ApiClient5
    {
        /// <summary>
        /// Carries the filter values into the match on the active records.
        /// </summary>
        private sealed class SelectContext
        {
            public List<string> filterValues;

            internal bool Matches(CustomField2 field)
            {
                return filterValues.Contains(FieldNameAccessor.Invoke(field));
            }
        }

        /// <summary>
        /// Runs the two id lookups of a record query.
        /// </summary>
        private sealed class FetchContext
        {
            public ApiClient5 Owner;
            public long recordId;

            internal List<string> LoadActiveIds()
            {
                return Owner.SelectActiveIds(recordId);
            }

            internal List<string> LoadRelatedIds()
            {
                return Owner.GetPendingRecords(recordId)
                    .Where(DelegateCache.Instance.IsSupportedFile)
                    .Select(DelegateCache.Instance.GetContentLength)
                    .ToList()
                    .Select(DelegateCache.Instance.FormatCount)
                    .ToList();
            }
        }

        /// <summary>
        /// One record of a report and the display name its files are built under.
        /// </summary>
        private sealed class RowState
        {
            public ExportState State;
            public Submittal Record;
            public string Label;
            public string DisplayName;

            internal ProjectFile CreateFile(Attachment2 attachment)
            {
                return State.Owner.CreateRecord(State.MaxSize, Label, DisplayName, attachment);
            }
        }

        private sealed partial class FolderContext
        {
            /// <summary>
            /// The folder of one record of a group, holding that record's own file.
            /// </summary>
            internal FolderItem CreateChild(Submittal record)
            {
                ExportState state = Filter.Context;
                string prefix = state.Owner.ComposeFileName(record, state.ForceUpdate, state.Folder);
                List<ProjectFile> files = new List<ProjectFile> { state.Owner.BuildRecord(state.MaxSize, record, prefix, state.ForceUpdate, state.Folder) };
                return state.Owner.BuildSubmittal(files, prefix, Title, record);
            }
        }

        internal sealed partial class DelegateCache
        {
            internal bool IsEntryIncluded(FolderItem item)
            {
                return item.id != 0;
            }
        }
    }
}
