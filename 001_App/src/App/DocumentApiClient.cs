using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Client of a project's cost management: budgets, budget codes, payment applications,
    /// contract items and their attachments. Lists are read page by page.
    /// </summary>
    internal sealed class DocumentApiClient : ForgeClientBase
    {
        public DocumentApiClient(ForgeSession session) : base(session)
        {
        }

        /// <summary>
        /// Files attached to one cost item.
        /// </summary>
        public List<StorageFile> ListItems(string containerId, string itemId)
        {
            return GetAllPages<StorageFile>(ForgeEndpoints.Url(ForgeEndpoints.Attachments, containerId) + "?filter[associationId]=" + Uri.EscapeDataString(itemId ?? ""));
        }

        /// <summary>
        /// Removes the attachment with the name from one cost item.
        /// </summary>
        public void DeleteEntry(string containerId, string itemId, string fileName)
        {
            StorageFile file = ListItems(containerId, itemId).FirstOrDefault(f => string.Equals(f.Name, fileName, StringComparison.OrdinalIgnoreCase));
            if (file != null)
            {
                Send("DELETE", ForgeEndpoints.Url(ForgeEndpoints.Attachments, containerId) + "/" + file.Id, null);
            }
        }

        /// <summary>
        /// Adds an attachment record with the name and content type to one cost item.
        /// </summary>
        public StorageFile AddItem(string containerId, string itemId, string fileName, string contentType)
        {
            var body = new Dictionary<string, object> { { "associationId", itemId }, { "name", fileName }, { "contentType", contentType } };
            return Send<StorageFile>("POST", ForgeEndpoints.Url(ForgeEndpoints.Attachments, containerId), body);
        }

        /// <summary>
        /// Sets the description of the attachment with the name on one cost item.
        /// </summary>
        public bool UpdateEntry(string containerId, string itemId, string fileName, string description)
        {
            StorageFile file = ListItems(containerId, itemId).FirstOrDefault(f => string.Equals(f.Name, fileName, StringComparison.OrdinalIgnoreCase));
            if (file == null)
            {
                return false;
            }
            Send("PATCH", ForgeEndpoints.Url(ForgeEndpoints.Attachments, containerId) + "/" + file.Id, new Dictionary<string, object> { { "description", description } });
            return true;
        }

        public List<BudgetItem> ListEntries2(string containerId)
        {
            return GetAllPages<BudgetItem>(ForgeEndpoints.Url(ForgeEndpoints.Budgets, containerId));
        }

        /// <summary>
        /// Segment values of the budget code template.
        /// </summary>
        public List<CostCode> GetHistory(string containerId)
        {
            return GetAllPages<CostCode>(ForgeEndpoints.Url(ForgeEndpoints.Templates, containerId));
        }

        /// <summary>
        /// Adds a budget line and returns it as the service stored it.
        /// </summary>
        public BudgetItem FindEntry(string containerId, ContractLineItem item)
        {
            return Send<BudgetItem>("POST", ForgeEndpoints.Url(ForgeEndpoints.Budgets, containerId), item);
        }

        /// <summary>
        /// Changes the given fields of one budget line and returns it.
        /// </summary>
        public BudgetItem FindEntryByKey(string containerId, string budgetId, EstimateItem changes)
        {
            return Send<BudgetItem>("PATCH", ForgeEndpoints.Url(ForgeEndpoints.Budgets, containerId) + "/" + budgetId, changes);
        }

        public List<PaymentApplication> ListFolders(string containerId, bool includeDeleted = false)
        {
            return GetAllPages<PaymentApplication>(ForgeEndpoints.Url(ForgeEndpoints.Payments, containerId) + (includeDeleted ? "?includeDeleted=true" : ""));
        }

        /// <summary>
        /// Items of one contract.
        /// </summary>
        public List<BudgetItem2> ListFiles(string containerId, string contractId)
        {
            return GetAllPages<BudgetItem2>(ForgeEndpoints.Url(ForgeEndpoints.CostItems, containerId) + "?filter[contractId]=" + Uri.EscapeDataString(contractId ?? ""));
        }

        public PaymentApplication GetFolder(string containerId, Milestone payment)
        {
            return Send<PaymentApplication>("POST", ForgeEndpoints.Url(ForgeEndpoints.Payments, containerId), payment);
        }

        public PaymentApplication GetFileInfo(string containerId, string paymentId, ProjectTask changes)
        {
            return Send<PaymentApplication>("PATCH", ForgeEndpoints.Url(ForgeEndpoints.Payments, containerId) + "/" + paymentId, changes);
        }

        public BudgetItem2 GetFileItem(string containerId, string contractId, CostItem item)
        {
            return Send<BudgetItem2>("POST", ForgeEndpoints.Url(ForgeEndpoints.Contracts, containerId) + "/" + contractId + "/items", item);
        }

        public BudgetItem2 GetFileItemByVersion(string containerId, string contractId, string itemId, LineItem changes)
        {
            return Send<BudgetItem2>("PATCH", ForgeEndpoints.Url(ForgeEndpoints.Contracts, containerId) + "/" + contractId + "/items/" + itemId, changes);
        }
    }
}
