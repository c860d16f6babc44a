using System;
using App;
using Talnelia._360Sync.WindowsSync;
using Xunit;

namespace Sync.Tests.Procore
{
    /// <summary>
    /// The budget and contract jobs' rules that need no server: the amount a budget carries over,
    /// the amount comparison that decides a skip, and the folder result from the counts.
    /// </summary>
    public class BudgetTests
    {
        [Fact]
        public void LastModifiedPriceWinsAndIsNotConverted()
        {
            var entry = new FileSync.BudgetSyncEntry
            {
                LastModifiedApaBudget = new FileSync.BudgetPriceInfo { FolderPriceValue = "10" },
                ApaBudget = new FileSync.BudgetPriceInfo { FolderPrice = "100", CurrencyRate = 2m },
            };

            Assert.Equal("10", new FileSync().FormatAmount(entry));
        }

        [Fact]
        public void ProjectPriceIsConvertedByTheRate()
        {
            var sync = new FileSync();

            Assert.Equal("125.00", sync.FormatAmount(new FileSync.BudgetSyncEntry { ApaBudget = new FileSync.BudgetPriceInfo { FolderPrice = "100", CurrencyRate = 1.25m } }));
            Assert.Equal(".60", sync.FormatAmount(new FileSync.BudgetSyncEntry { ApaBudget = new FileSync.BudgetPriceInfo { FolderPrice = "0.5", CurrencyRate = 1.2m } }));
            // A rate of one, or no rate, keeps the text as it is.
            Assert.Equal("100", sync.FormatAmount(new FileSync.BudgetSyncEntry { ApaBudget = new FileSync.BudgetPriceInfo { FolderPrice = "100", CurrencyRate = 1m } }));
            Assert.Equal("abc", sync.FormatAmount(new FileSync.BudgetSyncEntry { ApaBudget = new FileSync.BudgetPriceInfo { FolderPrice = "abc", CurrencyRate = 3m } }));
            // No price falls back to the total; no budget at all gives null.
            Assert.Equal("900", sync.FormatAmount(new FileSync.BudgetSyncEntry { ApaBudget = new FileSync.BudgetPriceInfo { BudgetTotalAmount = "900" } }));
            Assert.Null(sync.FormatAmount(new FileSync.BudgetSyncEntry()));
        }

        [Fact]
        public void AmountsCompareAsNumbersAndBlanksMatchOnlyBlanks()
        {
            var sync = new FileSync();

            Assert.True(sync.CompareAmounts("1,250.50", "1250.5"));
            Assert.False(sync.CompareAmounts("1250.51", "1250.5"));
            Assert.True(sync.CompareAmounts(" ", null));
            Assert.False(sync.CompareAmounts("", "3"));
            Assert.False(sync.CompareAmounts("n/a", "n/a"));
            Assert.Equal(12.5m, sync.ParseNullableDecimal("12.50"));
            Assert.Null(sync.ParseNullableDecimal("twelve"));
        }

        [Fact]
        public void BudgetFolderResultFollowsTheCounts()
        {
            var sync = new FileSync();

            Assert.Equal(FileSyncFolderTerminalStatus.Completed, sync.DetermineBudgetStatus(new FileSync.BudgetResult()));
            Assert.Equal(FileSyncFolderTerminalStatus.Completed, sync.DetermineBudgetStatus(new FileSync.BudgetResult { Total = 3, Skipped = 3 }));
            Assert.Equal(FileSyncFolderTerminalStatus.PartialSuccess, sync.DetermineBudgetStatus(new FileSync.BudgetResult { Total = 3, Successful = 1, Failed = 2 }));
            Assert.Equal(FileSyncFolderTerminalStatus.Completed, sync.DetermineBudgetStatus(new FileSync.BudgetResult { Total = 3, Failed = 3 }));
        }

        [Fact]
        public void ContractFolderResultFollowsTheCounts()
        {
            var sync = new FileSync();

            Assert.Equal(FileSyncFolderTerminalStatus.Completed, sync.DetermineContractStatus(new FileSync.ContractSyncCounts()));
            Assert.Equal(FileSyncFolderTerminalStatus.PartialSuccess, sync.DetermineContractStatus(new FileSync.ContractSyncCounts { Total = 2, Successful = 1, Failed = 1 }));
            Assert.Equal(FileSyncFolderTerminalStatus.Success, sync.DetermineContractStatus(new FileSync.ContractSyncCounts { Total = 3, Successful = 2, Skipped = 1 }));
            Assert.Equal(FileSyncFolderTerminalStatus.Success, sync.DetermineOverallStatus(4, 0, 4));
            Assert.Equal(FileSyncFolderTerminalStatus.PartialSuccess, sync.DetermineOverallStatus(3, 1, 4));
            Assert.Equal(FileSyncFolderTerminalStatus.NotFound, sync.DetermineOverallStatus(0, 4, 4));
        }
    }
}
