using System;
using System.Collections.Generic;
using System.ServiceModel;
using RalnoTo.CustomFieldService;



namespace RalnoTo
{
    public class SdkCustomField
    {
        #region Singletons
        private static CustomFieldClient _proxy = SdkUtilities.GetCustomFieldProxy();
        private static CustomFieldClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetCustomFieldProxy);
        #endregion


        public static List<SdkResult> RetrieveInContext(Guid context, CustomFieldApplicableObjectType type, string token)
        {
            List<SdkResult> results = new List<SdkResult>();

            CustomFieldRequestInfo inf = new CustomFieldRequestInfo()
            {
                ID = context,
                ObjectType = type
            };
            CustomFieldInfo defs;
            OperationResult[] retrieveResults =  Proxy().RetrieveInContext(token, inf, out defs);

            //single call so we know it's the first op result with an index of 0
            results.Add(new SdkResult()
            {
                ID = retrieveResults[0].ID,
                IndexInBatch = 0,
                Message = retrieveResults[0].Message,
                ObjectID = retrieveResults[0].ObjectID,
                ResultObject = retrieveResults[0].Success ? defs : null,
                Success = retrieveResults[0].Success
            });

            return results;
        }//RetrieveInContext

        public static List<KeyValuePair<Guid,string>> ParseCustomFieldSelections(CustomFieldDetail cfd)
        {
            List<KeyValuePair<Guid, string>> ocodes = new List<KeyValuePair<Guid, string>>();


            if (String.IsNullOrEmpty(cfd.Selections))
            {
                return ocodes;
            }

            string[] CFlist = cfd.Selections.Trim().Split(new string[] { cfd.SelectionEndMarker }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string op in CFlist)
            {
                string[] tokens = op.Split(new string[] { cfd.SelectionStringGuidSeparator }, StringSplitOptions.None);
                ocodes.Add(new KeyValuePair<Guid, string>(new Guid(tokens[1]), tokens[0].Substring(cfd.SelectionStartMarker.Length)));
            }

            return ocodes;
        }
    }//class SdkCustomField
}//namespace API
