/*
 * Helpers for budget sync: FormatAmount picks the amount string to send, ParseNullableDecimal and
 * CompareAmounts read such strings as invariant-culture decimals, and DetermineBudgetStatus maps
 * success and failure counts to a terminal folder status. The methods share no state, and each
 * reads only its arguments.
 */
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        internal string FormatAmount(BudgetSyncEntry budgetInfo)
        {
            // A last-modified budget wins outright, and its FolderPriceValue is returned without
            // any currency conversion.
            if (budgetInfo.LastModifiedApaBudget != null)
            {
                return budgetInfo.LastModifiedApaBudget.FolderPriceValue;
            }

            if (budgetInfo.ApaBudget != null)
            {
                var apaBudget = budgetInfo.ApaBudget;
                if (!string.IsNullOrWhiteSpace(apaBudget.FolderPrice))
                {
                    decimal? currencyRate = apaBudget.CurrencyRate;
                    if (currencyRate.HasValue && currencyRate.Value != decimal.Zero)
                    {
                        bool targetHasValue = decimal.TryParse(apaBudget.FolderPrice, System.Globalization.NumberStyles.Any | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out decimal targetFolderPrice);
                        // Conversion happens only when the price parses and the rate is neither 1
                        // nor 0, e.g. "100" with rate 1.5 gives "150.00". Otherwise control falls
                        // through to the raw string.
                        if (targetHasValue && currencyRate.Value != decimal.One)
                        {
                            decimal convertedFolderPrice = targetFolderPrice * currencyRate.Value;
                            return convertedFolderPrice.ToString(".00", System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                }

                // FolderPrice is returned unconverted when it is not null, even if it is
                // whitespace. BudgetTotalAmount is used only when FolderPrice is null.
                return apaBudget.FolderPrice ?? apaBudget.BudgetTotalAmount;
            }

            return null;
        }

        internal decimal? ParseNullableDecimal(string targetValueToUpdate)
        {
            decimal? targetFolderPrice = null;
            if (string.IsNullOrWhiteSpace(targetValueToUpdate))
            {
                return targetFolderPrice;
            }

            // NumberStyles.Number accepts thousands separators and a decimal point, so "1,234.50"
            // parses to 1234.50. Unparsable text yields null, the same as blank input.
            bool targetHasValue = decimal.TryParse(targetValueToUpdate, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimal localFolderPrice);
            if (!targetHasValue)
            {
                return targetFolderPrice;
            }
            return localFolderPrice;
        }

        internal bool CompareAmounts(string vaultBudgetValue, string apaBudgetValue)
        {
            bool vaultHasValue = decimal.TryParse(vaultBudgetValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimal vaultBudgetNumeric);
            bool apaHasValue = decimal.TryParse(apaBudgetValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimal apaBudgetNumeric);
            // Comparing the parsed values ignores formatting, so "1,000.0" equals "1000".
            if (vaultHasValue && apaHasValue)
            {
                return vaultBudgetNumeric == apaBudgetNumeric;
            }
            // Once either value fails to parse, only two blank values count as equal. Blank
            // against non-blank, or any unparsable text, is unequal.
            if (string.IsNullOrWhiteSpace(vaultBudgetValue))
            {
                return string.IsNullOrWhiteSpace(apaBudgetValue);
            }

            return false;
        }

        internal FileSyncFolderTerminalStatus DetermineBudgetStatus(BudgetResult result)
        {
            if (result.Total == 0)
            {
                return FileSyncFolderTerminalStatus.Completed;
            }

            // A nonzero Total with no successes and no failures is still Completed.
            if (result.Successful == 0 && result.Failed == 0)
            {
                return FileSyncFolderTerminalStatus.Completed;
            }

            if (result.Successful >= 1 && result.Failed == 0)
            {
                return FileSyncFolderTerminalStatus.Success;
            }

            // Successes mixed with failures give PartialSuccess, while failures alone fall through
            // to Completed.
            if (result.Successful >= 1)
            {
                return FileSyncFolderTerminalStatus.PartialSuccess;
            }

            return FileSyncFolderTerminalStatus.Completed;
        }
    }
}
