/*
 * Helpers for the file-sync integration, plus the small holders its budget, contract and folder
 * passes fill in. The static helpers choose path or label text, log failures, and compare
 * timestamps after bringing both to a common form. Several of their choices depend on FeatureFlags
 * integers and StringTable2 text rather than on literals. BudgetSyncEntry and ContractSyncEntry
 * pair one item from each side by name and id, and the count classes hold the totals.
 * SyncStatistics.Combine merges two runs' statistics into a new instance and leaves both inputs
 * unchanged.
 */
using System;
using System.Globalization;
using App;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        internal static string ResolveText(IIntegrationSource endpoint, string targetPath)
        {
            // GetType returns the exact runtime type, so a subclass of the type behind
            // DialogOwnerTypeHandle does not match and gets targetPath back. Only an instance of
            // exactly that type gets the StringTable2 text instead.
            return endpoint.GetType() != Type.GetTypeFromHandle(DialogOwnerTypeHandle.GetTypeHandle())
                ? targetPath
                : StringTable2.GetString(28435);
        }

        /// <summary>
        /// Nothing happens when the source file exists. Otherwise the file name, integration name
        /// and path are logged, and SecondaryFlag is set from a flag. Because result is passed by
        /// ref, that assignment reaches the caller's variable.
        /// </summary>
        private static void LogFailureAndFlag(string fileName, IIntegrationSource endpoint, string sourcePath, ref ItemSyncResult result)
        {
            // FileExists receives the result's PrimaryFlag and a boolean taken from a flag, so the
            // same path can be judged differently per item.
            if (endpoint.FileExists(sourcePath, result.PrimaryFlag, FeatureFlags.GetInt(9328) != 0)) return;

            ThreeValueErrorLogger.Invoke(logger, StringTable2.GetString(49374), fileName,
                endpoint.IntegrationName, sourcePath);
            result.SecondaryFlag = FeatureFlags.GetInt(9332) != 0;
        }

        /// <summary>
        /// ConvertPrimary, ConvertSecondary and ConvertTertiary all return GetFilePath(entry), so
        /// for the same entry all three give the same string.
        /// </summary>
        private string ConvertPrimary(FileEntry4 entry)
        {
            return GetFilePath(entry);
        }

        private string ConvertSecondary(FileEntry4 entry)
        {
            return GetFilePath(entry);
        }

        private string ConvertTertiary(FileEntry4 entry)
        {
            return GetFilePath(entry);
        }

        internal static void LogMessage(string message)
        {
            // The first two arguments come from StringTable2 and the caller's message comes last,
            // so every call goes out under the same two texts.
            DebugLog.Invoke(logger, StringTable2.GetString(48968), StringTable2.GetString(6810), message);
        }

        /// <summary>
        /// Each argument is normalized only when its Kind differs from a configured value. The two
        /// values are then compared. An argument already of that Kind is compared as given.
        /// </summary>
        internal static bool CompareDates(DateTime t1, DateTime t2)
        {
            DateTime date;
            if ((int)t1.Kind != FeatureFlags.GetInt(9336))
            {
                // The round trip goes through ToString() and Parse with the current culture. The
                // default format has no fractional seconds, so the sub-second ticks are added back
                // after parsing.
                date = DateTime.Parse(t1.ToString(), null, (DateTimeStyles)FeatureFlags.GetInt(9340)).AddTicks(t1.Ticks % TimeSpan.TicksPerSecond);
                // The parsed value, with its sub-second ticks restored, is replaced by
                // UniversalTimeConverter's result. For example, t1.Ticks ending in 1234567 gives
                // 1234567 % 10,000,000 = 1234567 ticks added back. The text form alone would drop
                // those ticks.
                t1 = UniversalTimeConverter.Invoke(ref date);
            }

            // t2 goes through the same round trip, but under its own pair of flags, 9344 and 9348.
            // The two sides can therefore be normalized under different settings.
            if ((int)t2.Kind != FeatureFlags.GetInt(9344))
            {
                date = DateTime.Parse(t2.ToString(), null, (DateTimeStyles)FeatureFlags.GetInt(9348)).AddTicks(t2.Ticks % TimeSpan.TicksPerSecond);
                t2 = UniversalTimeConverter.Invoke(ref date);
            }

            // DateTime.Equals compares Ticks only and ignores Kind. Two values that differ only in
            // Kind are therefore equal, which is why any conversion has to happen first.
            return DateTime.Equals(t1, t2);
        }

        internal static string FormatLabel(FileEntry4 entry)
        {
            // The Unix-style branch comes before the null check, so a null entry reaches
            // ToUnixPath when UnixStylePathChecker returns true. It reaches the null return only
            // otherwise.
            if (UnixStylePathChecker.Invoke())
            {
                return ToUnixPath(entry);
            }
            if (entry == null)
            {
                return null;
            }
            return FileEntry4FileNameReader.Invoke(entry);
        }

        internal static string JoinWithSourceLabel(string value)
        {
            // The array length and both slot indexes come from flags. Any slot not filled here
            // stays null when the array is handed to PathPartsCombiner.
            string[] objTmp = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(9352));
            objTmp[FeatureFlags.GetInt(9356)] = value;
            objTmp[FeatureFlags.GetInt(9360)] = SourceLabel;

            // The order of value and SourceLabel in the combined result depends on which indexes
            // the flags give.
            return PathPartsCombiner.Invoke(objTmp);
        }

        /// <summary>
        /// BudgetSyncEntry holds one budget match: the name, code and id shared by both sides, the
        /// platform BudgetItem and the BudgetLineItem row, plus price text read from either budget.
        /// </summary>
        internal sealed class BudgetSyncEntry
        {
            private string itemName;
            private string itemCode;
            private string itemId;
            private BudgetItem forgeBudget;
            private BudgetLineItem procoreBudgetRow;

            public BudgetSyncEntry()
            {
            }

            public string Name
            {
                get { return itemName; }
                set { itemName = value; }
            }

            public string Code
            {
                get { return itemCode; }
                set { itemCode = value; }
            }

            public string Id
            {
                get { return itemId; }
                set { itemId = value; }
            }

            public BudgetItem ForgeBudget
            {
                get { return forgeBudget; }
                set { forgeBudget = value; }
            }

            public BudgetLineItem ProcoreBudgetRow
            {
                get { return procoreBudgetRow; }
                set { procoreBudgetRow = value; }
            }

            // The names below are the ones the budget readers and writers use for the same two
            // sides: Item and Budget are the platform budget, LineItem the Procore row.
            public BudgetItem Item
            {
                get { return forgeBudget; }
                set { forgeBudget = value; }
            }

            /// <summary>
            /// Budget, Item and ForgeBudget all read and write the single forgeBudget field, so
            /// setting any one of them changes what the other two return.
            /// </summary>
            public BudgetItem Budget
            {
                get { return forgeBudget; }
                set { forgeBudget = value; }
            }

            /// <summary>
            /// LineItem and ProcoreBudgetRow share procoreBudgetRow in the same way.
            /// </summary>
            public BudgetLineItem LineItem
            {
                get { return procoreBudgetRow; }
                set { procoreBudgetRow = value; }
            }

            public string Description { get; set; }

            /// <summary>The amount as text, as read from either side.</summary>
            public string Amount { get; set; }

            /// <summary>Folder the entry belongs to; blank matches any folder.</summary>
            public string Directory { get; set; }

            /// <summary>Price read from the budget last changed on the platform; wins over ApaBudget.</summary>
            public BudgetPriceInfo LastModifiedApaBudget { get; set; }

            /// <summary>Price read from the project budget, with its currency rate.</summary>
            public BudgetPriceInfo ApaBudget { get; set; }
        }

        /// <summary>
        /// The price fields of one budget as text, with the rate that converts FolderPrice.
        /// </summary>
        internal sealed class BudgetPriceInfo
        {
            /// <summary>
            /// Both price fields are kept as text as read, and CurrencyRate is nullable, so an
            /// absent rate stays distinct from a rate of zero.
            /// </summary>
            public string FolderPriceValue { get; set; }
            public string FolderPrice { get; set; }
            public decimal? CurrencyRate { get; set; }
            public string BudgetTotalAmount { get; set; }
        }

        /// <summary>
        /// These counters are plain settable fields, and nothing here keeps Total equal to
        /// Successful plus Failed plus Skipped. The code that fills them decides how they relate.
        /// </summary>
        internal sealed class BudgetResult
        {
            private int totalCount;
            private int successfulCount;
            private int failedCount;
            private int skippedCount;

            public BudgetResult()
            {
            }

            public int Total
            {
                get { return totalCount; }
                set { totalCount = value; }
            }

            public int Successful
            {
                get { return successfulCount; }
                set { successfulCount = value; }
            }

            public int Failed
            {
                get { return failedCount; }
                set { failedCount = value; }
            }

            public int Skipped
            {
                get { return skippedCount; }
                set { skippedCount = value; }
            }
        }

        /// <summary>
        /// ContractSyncEntry pairs a PaymentApplication from one side with a Contract from the
        /// other, matched under one name and id.
        /// </summary>
        private sealed class ContractSyncEntry
        {
            private string itemName;
            private string itemId;
            private PaymentApplication forgeContract;
            private Contract procoreContract;

            public ContractSyncEntry()
            {
            }

            public string Name
            {
                get { return itemName; }
                set { itemName = value; }
            }

            public string Id
            {
                get { return itemId; }
                set { itemId = value; }
            }

            public PaymentApplication ForgeContract
            {
                get { return forgeContract; }
                set { forgeContract = value; }
            }

            public Contract ProcoreContract
            {
                get { return procoreContract; }
                set { procoreContract = value; }
            }
        }

        /// <summary>
        /// ContractSyncCounts has the same four counters as BudgetResult and is kept as a separate
        /// type for contract runs.
        /// </summary>
        internal sealed class ContractSyncCounts
        {
            private int totalCount;
            private int successfulCount;
            private int failedCount;
            private int skippedCount;

            public ContractSyncCounts()
            {
            }

            public int Total
            {
                get { return totalCount; }
                set { totalCount = value; }
            }

            public int Successful
            {
                get { return successfulCount; }
                set { successfulCount = value; }
            }

            public int Failed
            {
                get { return failedCount; }
                set { failedCount = value; }
            }

            public int Skipped
            {
                get { return skippedCount; }
                set { skippedCount = value; }
            }
        }

        /// <summary>
        /// BasicSyncCounts has no Skipped counter, so runs that use it record only totals,
        /// successes and failures.
        /// </summary>
        private sealed class BasicSyncCounts
        {
            private int totalCount;
            private int successfulCount;
            private int failedCount;

            public BasicSyncCounts()
            {
            }

            public int Total
            {
                get { return totalCount; }
                set { totalCount = value; }
            }

            public int Successful
            {
                get { return successfulCount; }
                set { successfulCount = value; }
            }

            public int Failed
            {
                get { return failedCount; }
                set { failedCount = value; }
            }
        }

        /// <summary>
        /// FolderInfo ties one source endpoint and one destination endpoint to a sync id and the
        /// statistics gathered for that run.
        /// </summary>
        internal sealed class FolderInfo
        {
            private IIntegrationSource source;
            private IIntegrationSource destination;
            private string syncId;
            private SyncStatistics stats;

            public FolderInfo()
            {
            }

            public IIntegrationSource Source
            {
                get { return source; }
                set { source = value; }
            }

            public IIntegrationSource Destination
            {
                get { return destination; }
                set { destination = value; }
            }

            public string SyncId
            {
                get { return syncId; }
                set { syncId = value; }
            }

            public SyncStatistics Stats
            {
                get { return stats; }
                set { stats = value; }
            }
        }

        internal sealed partial class SyncStatistics
        {
            /// <summary>
            /// label, executionStart and executionFinish describe one run. The remaining fields are
            /// durations, counts and byte totals that Combine adds together.
            /// </summary>
            private string label;
            private DateTime executionStart;
            private DateTime executionFinish;
            private TimeSpan elapsedTime;
            private TimeSpan downloadTransferTime;
            private long downloadFiles;
            private long succeededCount;
            private TimeSpan cumulativeDuration;
            private long failedCount;
            private long skippedCount;
            private long retryCount;
            private long createdCount;
            private long updatedCount;
            private long deletedCount;
            private long bytesSent;
            private long bytesReceived;

            public SyncStatistics()
            {
            }

            /// <summary>
            /// Both arguments are dereferenced directly, so a null for either one throws. The label
            /// and the start and finish times come from first only. All durations and counts are
            /// summed: elapsed times of 2 s and 3 s give 5 s, while second's start and finish are
            /// dropped.
            /// </summary>
            public static SyncStatistics Combine(SyncStatistics first, SyncStatistics second)
            {
                SyncStatistics combined = new SyncStatistics();
                combined.label = first.label;
                combined.executionStart = first.executionStart;
                combined.executionFinish = first.executionFinish;
                // TimeSpan.Add returns a new value, so first and second keep their own durations.
                combined.elapsedTime = first.elapsedTime.Add(second.elapsedTime);
                combined.downloadTransferTime = first.downloadTransferTime.Add(second.downloadTransferTime);
                combined.downloadFiles = first.downloadFiles + second.downloadFiles;
                combined.succeededCount = first.succeededCount + second.succeededCount;
                combined.cumulativeDuration = first.cumulativeDuration.Add(second.cumulativeDuration);
                combined.failedCount = first.failedCount + second.failedCount;
                combined.skippedCount = first.skippedCount + second.skippedCount;
                combined.retryCount = first.retryCount + second.retryCount;
                combined.createdCount = first.createdCount + second.createdCount;
                combined.updatedCount = first.updatedCount + second.updatedCount;
                combined.deletedCount = first.deletedCount + second.deletedCount;
                combined.bytesSent = first.bytesSent + second.bytesSent;
                combined.bytesReceived = first.bytesReceived + second.bytesReceived;
                return combined;
            }
        }
    }
}
