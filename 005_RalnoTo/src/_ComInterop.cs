using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using RalnoTo.UserService;

namespace RalnoTo
{
	// ISdkUser is declared in ISdkUser.cs; this second declaration stays out of the build.
#if false
	/// <summary>
	/// Public interface for ComSdkUser
	/// </summary>
	[Guid("0E28AE1E-D49A-4b76-A60C-B5DE2DF8F025")]
	public interface ISdkUser
	{
		/// <summary>
		/// DispId fixes the late-bound COM member id; changing it breaks existing script callers.
		/// </summary>
		[DispId(1)]
		int RetrieveInContext(string Token, string ContextID, out ComSdkResult Results);
	}
#endif

	/// <summary>
	/// Provides a managed wrapper for calls to the Low-Level API SdkUser.RetrieveInContext method
	/// </summary>
	[Guid("0E28AE1E-D49A-4b76-A60C-B5DE2DF8F025")]
	[ProgId("RalnoTo.ComSdkUser")]
	[ClassInterface(ClassInterfaceType.None)]
	public class ComSdkUser : ISdkUser
	{
		/// <summary>
		/// Retrieve a generic list of workspace user ids where the user is the owner of the provided context id
		/// </summary>
		/// <param name="Token">Authorisation token</param>
		/// <param name="ContextID">GUID ID of the context where the users are owners</param>
		/// <param name="Results">ComSdkResult holding any forthcoming results</param>
        /// <returns>Returns an int value holding the number of results in the results object</returns>
        public int RetrieveInContext(string Token, string ContextID, out ComSdkResult Results)
		{
            System.Guid cId = Guid.Empty;
            try
            {
                // The Guid constructor throws FormatException on bad text and
                // ArgumentNullException on null; both are caught.
                cId = new Guid(ContextID);
            }
            // Probably failed to parse GUID string due to incorrect format
            catch (Exception)
            {
                Results = new ComSdkResult
                {
                    Message = string.Format("Supplied Context ID '{0}' is not a valid GUID", ContextID),
                    Success = false
                };
                return -1;
            }

			var results = SdkUser.RetrieveInContext(cId, Token);

            var r = new ComSdkResult();
            var users = new List<ComSdkUserItem>();

            // SdkUser.RetrieveInContext always adds one result, so this guards against that
            // changing.
            if (results.Count != 1)
            {
                Results = new ComSdkResult
                {
                    Message = string.Format("Only expecting one result to be returned when only one Context ID supplied, {0} actually returned! Please contact Contoso Support.", results.Count),
                    Success = false
                };
                return -1;
            }

            if(results[0].Success)
            {
                // Safe cast only when Success is true, because a failed result's ResultObject is
                // null.
                foreach(var item in (List<UserItem>)results[0].ResultObject)
                {
                    users.Add(new ComSdkUserItem(item));
                }
            }

            Results = new ComSdkResult
            {
                ID = results[0].ID,
                IndexInBatch = results[0].IndexInBatch,
                Message = results[0].Message,
                ObjectChildID = results[0].ObjectChildID.ToString(),
                ObjectID = results[0].ObjectID.ToString(),
                Reference = results[0].Reference,
                ResultObject = users.Count > 0 ? users.ToArray() : null,
                Success = results[0].Success
            };

            return users.Count;
		}
	}
}
