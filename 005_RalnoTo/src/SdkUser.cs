using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using RalnoTo.UserService;

namespace RalnoTo
{
	/// <summary>
	/// Provides a managed wrapper for calls to the Low-Level API user methods
	/// </summary>
    public class SdkUser
    {

		private static UserClient _proxy = SdkUtilities.GetUserProxy();

		private static UserClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetUserProxy);

	    /// <summary>
		/// Retrieve a generic list of workspace user ids where the user is the owner of the provided context id
		/// </summary>
		/// <param name="context">Guid ID of the context in which to retrieve the workspace users</param>
		/// <param name="token">Authorisation token</param>
		/// <returns>Generic list of results</returns>
		public static List<SdkResult> RetrieveInContext(Guid context, string token)
		{
			List<SdkResult> results = new List<SdkResult>();
			UserItem[] users;

			var r = Proxy().RetrieveInContext(token, context, out users);

			// Only the first operation result is examined; it reports the whole call.
			if(!r[0].Success)
			{
				// Failed overarching operation
				results.Add(new SdkResult
				{
					ID = r[0].ID,
					IndexInBatch = 0,
					Message = r[0].Message,
					ObjectID = r[0].ObjectID,
					ResultObject = null,
					Success = r[0].Success
				});
            
			}else
			{
                //passed
			    var itemList = new List<UserItem>();
                // A null users array with Success true would throw here.
                foreach (var item in users)
                {
                    itemList.Add(item);
                }
                
                results.Add(new SdkResult { ID = r[0].ID, IndexInBatch = 0, Message = r[0].Message, ObjectID = r[0].ObjectID, ResultObject = itemList, Success = r[0].Success });  
            }
			return results;
		}

		/// <summary>
		/// Convert an SdkResult holding the results of RetrieveInContext to an XML string
		/// </summary>
		/// <param name="results">SdkResult holding the results of RetrieveInContext to be converted</param>
		/// <returns>XML string</returns>
		public static string SuccessfulResultsToXML(SdkResult results)
		{
			List<UserItem> users = new List<UserItem>();

			if (results.Success)
			{
				foreach (UserItem info in (List<UserItem>)results.ResultObject)
				{
					users.Add(info);
				}
			}

			XElement rootElement = new XElement("UserItems",
					new XAttribute("TotalUsers", users.Count.ToString()),
					from info in users
					select new XElement("UserItem",
										new XElement("ID", info.ID),
										new XElement("Name", info.Name),
										new XElement("ProfileName", info.ProfileName),
										new XElement("JobTitle", info.JobTitle),
										new XElement("Organisation", info.Organisation),
										new XElement("Timestamp", info.TimeStamp.ToString("s")) // 'Sortable' format - http://msdn.microsoft.com/en-us/library/dd465121.aspx
                        ));

			string xmlText = rootElement.ToString();
			return xmlText;
		}

		/// <summary>
		/// Convert an UserItem objector passed to method into an XML string
		/// </summary>
		/// <param name="info">UserItem instance to convert to an XML string</param>
		/// <param name="toTextSaveOptions">SaveOptions enumeration value, either DisableFormatting or None</param>
		/// <returns>XML string of the passed UserItem object</returns>
		public static string UserItemToXML(UserItem info, SaveOptions toTextSaveOptions)
		{
			XElement userItemElement = new XElement("UserItem",
				new XElement("ID", info.ID),
				new XElement("Name", info.Name),
				new XElement("ProfileName", info.ProfileName),
				new XElement("JobTitle", info.JobTitle),
				new XElement("Organisation", info.Organisation), 
												new XElement("Timestamp", info.TimeStamp.ToString("s"))); // 'Sortable' format - http://msdn.microsoft.com/en-us/library/dd465121.aspx

			return userItemElement.ToString(toTextSaveOptions);
		}

	    /// <summary>
		/// Convert an UserItem objector passed to method into an XML string, formatting disabled
		/// </summary>
		/// <param name="info">UserItem instance to convert to an XML string</param>
		/// <returns>XML string of the passed UserItem object</returns>
        public static string UserItemToXML(UserItem info)
		{
			return UserItemToXML(info, SaveOptions.DisableFormatting);
		}
    }
}
