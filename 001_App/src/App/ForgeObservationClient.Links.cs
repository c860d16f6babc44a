using System.Collections.Generic;
using System.Linq;

namespace App
{
    /// <summary>
    /// Links between document issues and the punch items or observations issue sync keeps in step
    /// with them, and the user lookups it needs.
    /// </summary>
    public sealed partial class ForgeObservationClient
    {
        /// <summary>
        /// The punch item a document issue is linked to: the one whose reference is the issue's
        /// id; null when there is none.
        /// </summary>
        internal PunchItem GetIssueLink(Issue2 issue, long containerId)
        {
            return QueryRootCauses(containerId).FirstOrDefault(item => item.Reference == issue.Id);
        }

        /// <summary>
        /// The observation a document issue is linked to: the one whose number is the issue's id;
        /// null when there is none.
        /// </summary>
        internal Issue4 GetRfiLink(Issue2 issue, long containerId)
        {
            return QueryObservations(containerId).FirstOrDefault(item => item.Number == issue.Id);
        }

        /// <summary>
        /// Links a document issue to a punch item by tagging the item with the issue's id, and
        /// returns the item as it stands then.
        /// </summary>
        internal PunchItem SetIssueLink(Issue2 issue, int itemId, long containerId)
        {
            AddTagToItem(containerId, itemId, issue.Id);
            return GetRootCause(containerId, itemId);
        }

        /// <summary>
        /// Links a document issue to an observation by tagging it with the issue's id, and returns
        /// the observation as it stands then.
        /// </summary>
        internal Issue4 SetRfiLink(Issue2 issue, int observationId, long containerId)
        {
            AddTagToObservation(containerId, observationId, issue.Id);
            return GetObservation(containerId, observationId);
        }

        /// <summary>
        /// The key of the user map entry that names the user; null when none does.
        /// </summary>
        internal string FindUserId(UserRef user, Dictionary<string, string> userMap)
        {
            return user == null ? null : userMap.FirstOrDefault(entry => entry.Value == user.Name).Key;
        }

        /// <summary>
        /// A user id of the map as a number; 0 when it is not one.
        /// </summary>
        internal int GetUserId(string userId)
        {
            return int.TryParse(userId, out int id) ? id : 0;
        }
    }
}
