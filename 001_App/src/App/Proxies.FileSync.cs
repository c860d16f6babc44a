using System;
using App;
using System.Collections.Generic;
using System.IO;
using Talnelia._360Sync.WindowsSync;

namespace App
{
    /// <summary>Source of a synced folder.</summary>
    internal sealed class ItemRef2
    {
        internal static IIntegrationSource Invoke(FileSync.FolderInfo folder) => folder.Source;
        internal static IIntegrationSource GetHandler(FileSync.FolderInfo folder) => folder.Source;
    }

    /// <summary>The sync index kept for a folder of a mapping.</summary>
    internal sealed class SyncIndexLoader
    {
        internal static SyncIndex Call(FileSync owner, string folder, string name, bool refresh, bool isTarget) => owner.LoadSyncIndex(Path.Combine(folder, name));
    }

    /// <summary>WBS code of a commitment line item.</summary>
    internal sealed class PayAppLineItemWbsCodeReader
    {
        internal static WbsCodeDetail Invoke(PayAppLineItem item) => item.WbsCode;
        internal static WbsCodeDetail Call(PayAppLineItem item) => item.WbsCode;
    }

    /// <summary>Code of a WBS code.</summary>
    internal sealed class WbsCodeReader
    {
        internal static string Call(WbsCodeDetail detail) => detail.Code;
    }

    /// <summary>Full name of a WBS code.</summary>
    internal sealed class WbsCodeDetailFullNameReader
    {
        internal static string Call(WbsCodeDetail detail) => detail.FullName;
    }

    /// <summary>Cost code of a commitment line item.</summary>
    internal sealed class LineItemCostCodeReader
    {
        internal static CostCodeDetail Invoke(PayAppLineItem item) => item.CostCode;
        internal static CostCodeDetail Call(PayAppLineItem item) => item.CostCode;
    }

    /// <summary>Description of a commitment line item.</summary>
    internal sealed class DescriptionReader
    {
        internal static string Invoke(PayAppLineItem item) => item.Description;
    }

    /// <summary>Amount of a commitment line item.</summary>
    internal sealed class LineItemAmountReader
    {
        internal static string Invoke(PayAppLineItem item) => item.Amount;
    }

    /// <summary>Quantity of a commitment line item.</summary>
    internal sealed class PayAppLineItemQuantityReader
    {
        internal static string Invoke(PayAppLineItem item) => item.Quantity;
    }

    /// <summary>Unit cost of a commitment line item.</summary>
    internal sealed class PayAppLineItemUnitCostReader
    {
        internal static string Invoke(PayAppLineItem item) => item.UnitCost;
    }

    /// <summary>Unit of a commitment line item.</summary>
    internal sealed class PayAppLineItemUomReader
    {
        internal static string Invoke(PayAppLineItem item) => item.Uom;
    }

    /// <summary>Position of a commitment line item.</summary>
    internal sealed class PayAppLineItemPositionReader
    {
        internal static int Invoke(PayAppLineItem item) => item.Position;
    }

    /// <summary>Code of a cost budget item.</summary>
    internal sealed class BudgetItemCodeReader
    {
        internal static string Invoke(BudgetItem2 item) => item.Code;
    }

    /// <summary>Name of a cost budget item.</summary>
    internal sealed class BudgetItemNameReader
    {
        internal static string Invoke(BudgetItem2 item) => item.Name;
        internal static string Call(BudgetItem2 item) => item.Name;
    }

    /// <summary>Position of a cost budget item.</summary>
    internal sealed class BudgetPositionReader
    {
        internal static int? Invoke(BudgetItem2 item) => item.Position;
    }

    /// <summary>Sets the name of a cost item.</summary>
    internal sealed class CostItemNameSetter
    {
        internal static void Invoke(CostItem item, string name) => item.Name = name;
    }

    /// <summary>WBS code of a budget line.</summary>
    internal sealed class BudgetLineItemWbsCodeReader
    {
        internal static IssueCustomField Invoke(BudgetLineItem item) => item.WbsCode;
        internal static IssueCustomField Call(BudgetLineItem item) => item.WbsCode;
    }

    /// <summary>Name of a WBS code.</summary>
    internal sealed class IssueCustomFieldNameReader
    {
        internal static string Invoke(IssueCustomField field) => field.Name;
        internal static string Apply(IssueCustomField field) => field.Name;
        internal static string Call(IssueCustomField field) => field.Name;
    }

    /// <summary>Segment items a WBS code is made of.</summary>
    internal sealed class SegmentItemsReader
    {
        internal static List<TrackInfo> Invoke(IssueCustomField field) => field.SegmentItems;
        internal static List<TrackInfo> Call(IssueCustomField field) => field.SegmentItems;
    }

    /// <summary>Id of a segment item of a WBS code.</summary>
    internal sealed class TrackInfoIdReader
    {
        internal static long Invoke(TrackInfo item) => item.Id;
    }

    /// <summary>Id of a WBS code as a number.</summary>
    internal sealed class WbsCodeDetailIdReader
    {
        internal static int? Apply(WbsCodeDetail detail) => (int?)detail.Id;
    }

    /// <summary>Budget of a budget sync entry.</summary>
    internal sealed class BudgetEntryBudgetReader
    {
        internal static BudgetItem Invoke(FileSync.BudgetSyncEntry entry) => entry.Budget;
    }

    /// <summary>Enumerator of the segment items of a WBS code.</summary>
    internal sealed class TrackInfoEnumeratorSource
    {
        internal static List<TrackInfo>.Enumerator Invoke(List<TrackInfo> items) => items.GetEnumerator();
    }

    /// <summary>Current segment item of an enumeration.</summary>
    internal sealed class TrackInfoEnumeratorCurrentReader
    {
        internal static TrackInfo Call(ref List<TrackInfo>.Enumerator enumerator) => enumerator.Current;
    }

    /// <summary>Segment a segment item belongs to.</summary>
    internal sealed class TrackInfoSegmentReader
    {
        internal static AlbumInfo Invoke(TrackInfo item) => item.Segment;
    }

    /// <summary>Code of a segment item of a WBS code.</summary>
    internal sealed class TrackInfoCodeReader
    {
        internal static string Invoke(TrackInfo item) => item.Code;
    }

    /// <summary>Name of a segment item of a WBS code.</summary>
    internal sealed class TrackInfoNameReader
    {
        internal static string Invoke(TrackInfo item) => item.Name;
    }

    /// <summary>Segment items used when a budget line has no WBS code.</summary>
    internal sealed class BatchListHolder
    {
        internal static List<TrackInfo> Batches;
    }

    /// <summary>Id of a segment item.</summary>
    internal sealed class CodeEntryIdReader
    {
        internal static long Invoke(CodeEntry entry) => entry.Id;
    }

    /// <summary>Sets the description of a new WBS code.</summary>
    internal sealed class SegmentGroupNameSetter
    {
        internal static void Invoke(SegmentGroup group, string name) => group.Name = name;
    }

    /// <summary>Sets the segment of a segment item reference.</summary>
    internal sealed class RecordIdSetter
    {
        internal static void Invoke(SegmentItemRef item, long segmentId) => item.SegmentId = segmentId;
    }

    /// <summary>Sets the segment item of a segment item reference.</summary>
    internal sealed class SegmentItemIdSetter
    {
        internal static void Invoke(SegmentItemRef item, long itemId) => item.ItemId = itemId;
    }

    /// <summary>Sets the segment items of a new WBS code.</summary>
    internal sealed class SegmentGroupItemsSetter
    {
        internal static void Invoke(SegmentGroup group, List<SegmentItemRef> items) => group.Items = items;
    }

    /// <summary>Flat name of a WBS code.</summary>
    internal sealed class IssueCustomFieldDisplayValueReader
    {
        internal static string Call(IssueCustomField field) => field.DisplayValue;
    }

    /// <summary>Name of a budget sync entry.</summary>
    internal sealed class FallbackNameProvider
    {
        internal static string Invoke(FileSync.BudgetSyncEntry entry) => entry.Name;
    }

    /// <summary>Name of a budget item.</summary>
    internal sealed class BudgetItemNameGetter
    {
        internal static string Invoke(BudgetItem item) => item.Name;
    }

    /// <summary>Revised budget of a budget line.</summary>
    internal sealed class BudgetLineItemRevisedBudgetReader
    {
        internal static string Invoke(BudgetLineItem item) => item.RevisedBudget;
    }

    /// <summary>Original budget amount of a budget line.</summary>
    internal sealed class BudgetLineItemOriginalBudgetAmountReader
    {
        internal static string Invoke(BudgetLineItem item) => item.OriginalBudgetAmount;
    }

    /// <summary>Start date of a payment application.</summary>
    internal sealed class PaymentStartDateReader
    {
        internal static string Invoke(PaymentApplication payment) => payment.StartDate;
    }

    /// <summary>Executed date of a payment application.</summary>
    internal sealed class PaymentDateProxy
    {
        internal static string Invoke(PaymentApplication payment) => payment.ExecutedDate;
    }

    /// <summary>Contract date of a Procore contract.</summary>
    internal sealed class ContractDateReader
    {
        internal static DateTime? Invoke(Contract contract) => contract.ContractDate;
    }

    /// <summary>Sets the estimated completion date of a commitment update.</summary>
    internal sealed class SyncReportEstimatedCompletionDateSetter
    {
        internal static void Invoke(SyncReport report, string date) => report.EstimatedCompletionDate = date;
    }

    /// <summary>Sets the actual completion date of a commitment update.</summary>
    internal sealed class SyncReportActualCompletionDateSetter
    {
        internal static void Invoke(SyncReport report, string date) => report.ActualCompletionDate = date;
    }

    /// <summary>Sets the start date of a commitment update.</summary>
    internal sealed class SyncReportStartDateSetter
    {
        internal static void Invoke(SyncReport report, string date) => report.StartDate = date;
    }

    /// <summary>Sets the number of a new commitment.</summary>
    internal sealed class SubcontractNumberSetter
    {
        internal static void Invoke(Subcontract subcontract, string number) => subcontract.Number = number;
    }

    /// <summary>Sets the description of a new commitment.</summary>
    internal sealed class SubcontractDescriptionSetter
    {
        internal static void Invoke(Subcontract subcontract, string description) => subcontract.Description = description;
    }

    /// <summary>Sets the retainage percent of a new commitment.</summary>
    internal sealed class RetainagePercentSetter
    {
        internal static void Invoke(Subcontract subcontract, string percent) => subcontract.RetainagePercent = percent;
    }

    /// <summary>Retainage percent of a Procore contract.</summary>
    internal sealed class ContractRetainagePercentReader
    {
        internal static string Invoke(Contract contract) => contract.RetainagePercent;
    }

    /// <summary>Sets the vendor of a new commitment.</summary>
    internal sealed class SubcontractVendorSetter
    {
        internal static void Invoke(Subcontract subcontract, long? vendor) => subcontract.Vendor = vendor;
    }

    /// <summary>Sets the contractor of a new commitment.</summary>
    internal sealed class SubcontractContractorSetter
    {
        internal static void Invoke(Subcontract subcontract, long? contractor) => subcontract.Contractor = contractor;
    }

    /// <summary>Sets whether a new commitment is private.</summary>
    internal sealed class SubcontractIsPrivateSetter
    {
        internal static void Invoke(Subcontract subcontract, bool value) => subcontract.IsPrivate = value;
    }

    /// <summary>Sets whether a new commitment is executed.</summary>
    internal sealed class SubcontractIsExecutedSetter
    {
        internal static void Invoke(Subcontract subcontract, bool value) => subcontract.IsExecuted = value;
    }

    /// <summary>Sets whether a new commitment shows its line items to non-admins.</summary>
    internal sealed class SubcontractShowLineItemsToNonAdminsSetter
    {
        internal static void Invoke(Subcontract subcontract, bool value) => subcontract.ShowLineItemsToNonAdmins = value;
    }

    /// <summary>Sets whether a new commitment allows comments.</summary>
    internal sealed class SubcontractAllowCommentsSetter
    {
        internal static void Invoke(Subcontract subcontract, bool value) => subcontract.AllowComments = value;
    }

    /// <summary>Sets whether a new commitment allows markups.</summary>
    internal sealed class SubcontractAllowMarkupsSetter
    {
        internal static void Invoke(Subcontract subcontract, bool value) => subcontract.AllowMarkups = value;
    }

    /// <summary>Sets whether a new commitment allows payments.</summary>
    internal sealed class SubcontractAllowPaymentsSetter
    {
        internal static void Invoke(Subcontract subcontract, bool value) => subcontract.AllowPayments = value;
    }

    /// <summary>Sets whether a new commitment allows payment applications.</summary>
    internal sealed class SubcontractAllowPaymentApplicationsSetter
    {
        internal static void Invoke(Subcontract subcontract, bool value) => subcontract.AllowPaymentApplications = value;
    }

    /// <summary>Sets whether a new commitment shows materials retainage.</summary>
    internal sealed class SubcontractDisplayMaterialsRetainageSetter
    {
        internal static void Invoke(Subcontract subcontract, bool value) => subcontract.DisplayMaterialsRetainage = value;
    }

    /// <summary>Sets the contract date of a new commitment.</summary>
    internal sealed class ContractDateSetter
    {
        internal static void Invoke(Subcontract subcontract, string date) => subcontract.ContractDate = date;
    }

    /// <summary>Sets the start date of a new commitment.</summary>
    internal sealed class SubcontractDateSetter
    {
        internal static void Invoke(Subcontract subcontract, string date) => subcontract.StartDate = date;
    }

    /// <summary>Sets the actual completion date of a new commitment.</summary>
    internal sealed class SubcontractActualCompletionDateSetter
    {
        internal static void Invoke(Subcontract subcontract, string date) => subcontract.ActualCompletionDate = date;
    }

    /// <summary>Sets the payment terms of a new commitment.</summary>
    internal sealed class PaymentTermsSetter
    {
        internal static void Invoke(Subcontract subcontract, string terms) => subcontract.PaymentTerms = terms;
    }

    /// <summary>An endpoint as the attachment handler it is.</summary>
    internal sealed class ResultInfoCast
    {
        internal static AttachmentHandlerBase CastToResultInfo(IIntegrationSource source) => (AttachmentHandlerBase)source;
    }

    /// <summary>An issue of the other side as a document issue.</summary>
    internal sealed class Issue2Caster
    {
        internal static Issue2 Cast(object value) => (Issue2)value;
    }

    /// <summary>Status filter of a punch item query; none by default.</summary>
    internal sealed class UploadJobHolder
    {
        internal static StatusList Job;
    }

    /// <summary>Status filter of an observation query; none by default.</summary>
    internal sealed class IssueJobHolder
    {
        internal static StatusFilter Job;
    }
}

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync
    {
        /// <summary>Procore contract of a contract sync entry.</summary>
        private sealed class ContractSyncEntryProcoreContractReader
        {
            internal static Contract Invoke(ContractSyncEntry entry) => entry.ProcoreContract;
        }
    }
}
