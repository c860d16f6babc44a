using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// The RFI lookups of the selected portfolio and project: the RFI statuses (the project's
    /// record categories) and the companies with their users.
    /// </summary>
    internal sealed class PageCatalog : TransferHandlerBase
    {
        public PageCatalog(ProjectSightClient context) : base(context)
        {
        }

        /// <summary>
        /// Status id to status name.
        /// </summary>
        public Dictionary<int, string> GetRFIStatuses()
        {
            return context.ApiClient.SendRequest<List<RecordCategory>>(StringTable.Get(218757), RfiUrl("statuses"), null, null, null, null)
                .ToDictionary(status => status.RecordId, status => status.Name);
        }

        public List<RfiCompany> GetUsersCompanies()
        {
            return context.ApiClient.SendRequest<List<RfiCompany>>(StringTable.Get(218757), RfiUrl("companies"), null, null, null, null);
        }

        /// <summary>
        /// The RFI address of the selected portfolio and project, in the portfolio layout.
        /// </summary>
        private string RfiUrl(string list)
        {
            return Endpoints.PortfolioEndpoints.PortfolioChildUrl(context.CurrentPortfolio?.ResolvedId, context.CurrentProject?.Id) + "/rfi/" + list;
        }
    }

    /// <summary>
    /// A company of the project with the users who can be assigned RFIs.
    /// </summary>
    internal sealed class RfiCompany
    {
        [JsonProperty("users")]
        public List<RfiCompanyUser> Users { get; set; }
    }

    internal sealed class RfiCompanyUser
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
    }
}
