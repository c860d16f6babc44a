/*
 * Wraps an enterprise web-service client so that .NET callers get SdkResult lists or XML text and
 * COM callers get ComSdkResult objects. Every lookup goes through the static Retrieve, which calls
 * the shared proxy and pairs each OperationResult with the EnterpriseInfo at its batch index. An
 * SdkEnterprise instance loads one enterprise in its constructor and exposes its fields. The COM
 * classes call Retrieve, keep only successful results and wrap each EnterpriseInfo in
 * ComSdkEnterpriseInfo, whose XML property reuses EnterpriseInfoToXML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using RalnoTo.EnterpriseService;

using System.Runtime.InteropServices;

namespace RalnoTo
{
  public class SdkEnterprise
  {
    /// <summary>
    /// One proxy is shared by every call and instance; Proxy() replaces it if its channel faults.
    /// </summary>
    private static EnterpriseClient _proxy = SdkUtilities.GetEnterpriseProxy();

    /// <summary>
    /// Service calls use this accessor rather than reading _proxy directly; the field is passed by
    /// reference, so a replacement proxy is stored for later calls.
    /// </summary>
    private static EnterpriseClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetEnterpriseProxy);

    /// <summary>
    /// Only a first result whose ID equals 4000 is accepted; any other ID raises
    /// ApplicationException with the ID, a colon and the service message. If the service returns no
    /// results, indexing results[0] throws instead.
    /// </summary>
    public SdkEnterprise(string Token, Guid EnterpriseID)
    {
      _token = Token;
      List<Guid> ilist = new List<Guid> { EnterpriseID };
      List<SdkResult> results = Retrieve(_token, ilist);
      if (results[0].ID == 4000)
        EnterpriseInformation = (EnterpriseInfo)results[0].ResultObject;
      else
        throw new ApplicationException(results[0].ID + " : " + results[0].Message);
    }

    /// <summary>
    /// Every read-only property below dereferences this, so setting it to null makes them throw
    /// NullReferenceException.
    /// </summary>
    public EnterpriseInfo EnterpriseInformation { get; set; }

    public string Name 
    {
      get { return EnterpriseInformation.Name; }
    }

    public string Description
    {
      get { return EnterpriseInformation.Description; }
    }

    public Guid ID
    {
      get { return EnterpriseInformation.ID; }
    }

    public CustomFieldDetail[] CustomFields
    {
      get { return EnterpriseInformation.CustomFields; }
    }
    
    public string ExternalURL
    {
      get { return EnterpriseInformation.ExternalUrl; }
    }

    private string _token;

    /// <summary>
    /// Sends an empty ID array to the service; RetrieveAccessible calls this overload.
    /// </summary>
    public static List<SdkResult> Retrieve(string token)
    {
      return Retrieve(token, new List<Guid>());
    }

    public static List<SdkResult> Retrieve(string token, List<Guid> IDs)
    {
      List<SdkResult> results = new List<SdkResult>();
      EnterpriseInfo[] info;
      OperationResult[] presults = Proxy().Retrieve(token, IDs.ToArray(), out info);
      foreach (OperationResult op in presults)
      {
        // ResultObject is looked up by IndexInBatch rather than by loop position, so a result
        // reporting index 2 receives info[2]; it is filled for failed results too, which is why
        // callers test Success before casting.
        results.Add(new SdkResult { ID = op.ID, IndexInBatch = op.IndexInBatch, Message = op.Message, ObjectID = op.ObjectID, Success = op.Success, ResultObject = info[op.IndexInBatch] });
      }

      return results;
    }

    /// <summary>
    /// Failed results are skipped, so TotalEnterprises counts only successes: five results with two
    /// failures give TotalEnterprises="2" and two EnterpriseInfo children. The text uses XElement's
    /// default indented formatting.
    /// </summary>
    public static string SuccessfulResultsToXML(List<SdkResult> results)
    {
      List<EnterpriseInfo> successfuls = new List<EnterpriseInfo>();
      foreach (SdkResult r in results)
      {
        if (r.Success) successfuls.Add((EnterpriseInfo)r.ResultObject);
      }

      IEnumerable<EnterpriseInfo> result = from EnterpriseInfo info in successfuls
                               select info;

      XElement data = new XElement("EnterpriseInfos",
         new XAttribute("TotalEnterprises", successfuls.Count.ToString()),
      from EnterpriseInfo info in result
      select new XElement("EnterpriseInfo",
         new XElement("ID", info.ID),
         new XElement("Name", info.Name),
         new XElement("Description", info.Description),
         new XElement("ExternalURL", info.ExternalUrl),
         new XElement("GeoTag",
           new XAttribute("Longitude", (info.GeoTag==null)?"":info.GeoTag.Longitude.ToString()),
           new XAttribute("Latitude", (info.GeoTag == null) ? "" : info.GeoTag.Latitude.ToString())
           ),
         new XElement("Timestamp", info.TimeStamp.ToString("s"))
         )
     ); // end of root element

      return data.ToString();
    }

    /// <summary>
    /// Builds the same EnterpriseInfo element as SuccessfulResultsToXML, without the root or count,
    /// so the two must be kept in step when fields change.
    /// </summary>
    public static string EnterpriseInfoToXML(EnterpriseInfo info, SaveOptions toTextSaveOptions)
    {
      XElement data =
         new XElement("EnterpriseInfo",
         new XElement("ID", info.ID),
         new XElement("Name", info.Name),
         new XElement("Description", info.Description),
         new XElement("ExternalURL", info.ExternalUrl),
         new XElement("GeoTag",
           new XAttribute("Longitude", (info.GeoTag == null) ? "" : info.GeoTag.Longitude.ToString()),
           new XAttribute("Latitude", (info.GeoTag == null) ? "" : info.GeoTag.Latitude.ToString())
           ),
         new XElement("Timestamp", info.TimeStamp.ToString("s"))
         ); // end of root element

      return data.ToString(toTextSaveOptions);
    }

    public static string EnterpriseInfoToXML(EnterpriseInfo info)
    {
      return EnterpriseInfoToXML(info, SaveOptions.DisableFormatting);
    }
  }


  // **************************************** COM BRIDGE *************************************

  [ClassInterface(ClassInterfaceType.None)]
  [Guid("3D98CE7C-D798-4c05-A040-0498B814C0AC")]
  [ProgId("RalnoTo.ComSdkEnterprise")]
  public class ComSdkEnterprise : ISdkEnterprise
  {
    /// <summary>
    /// Retrieves all accessible enterprises with full details (including additional descriptions)
    /// </summary>
    /// <param name="Token">The login token to use - generated from a recent successful report</param>
    /// <param name="Results">The results</param>
    /// <returns>Number of Enterprises Found</returns>
    public int RetrieveAccessible(string Token, out ComSdkResult Results)
    {
      // Failed results are dropped, so the return value equals the array length, and ID, Message
      // and Success on Results keep their defaults.
      List<SdkResult> results = SdkEnterprise.Retrieve(Token);
      ComSdkResult result = new ComSdkResult();
      List<ComSdkEnterpriseInfo> com_infos = new List<ComSdkEnterpriseInfo>();

      foreach (SdkResult sr in results)
        if (sr.Success) com_infos.Add(new ComSdkEnterpriseInfo((EnterpriseInfo)sr.ResultObject));

      result.ResultObject = com_infos.ToArray();
      Results = result;
      return com_infos.Count;
    }

    /// <summary>
    /// Retrieves details about the specified enterprise.
    /// </summary>
    /// <param name="EnterpriseID">Enterprise ID in string format</param>
    /// <returns>Enterprise Info result</returns>
    public ComSdkResult RetrieveSpecified(string Token, string EnterpriseID)
    {
      Guid eguid;
      try
      {
        // The Guid constructor throws on null or malformed text; both cases are caught, so a COM
        // caller gets a failed result instead of an exception and the service is never called.
        eguid = new Guid(EnterpriseID);
      }
      catch (Exception)
      {
        return new ComSdkResult
        {
          Message = string.Format("Supplied Enterprise ID '{0}' is not a valid GUID", EnterpriseID),
          Success = false
        };
      }

      List<SdkResult> results = SdkEnterprise.Retrieve(Token, new List<Guid> { eguid });

      // One requested ID should yield one result; any other count is reported as a failure rather
      // than picking one.
      if (results.Count != 1)
      {
        return new ComSdkResult
        {
          Message = string.Format("Only expecting one result to be returned when only one Enterprise ID supplied, {0} actually returned! Please contact calteFen Support.", results.Count),
          Success = false
        };
      }

      // Guid fields become strings for COM, and ResultObject is wrapped only on success, otherwise
      // null.
      return new ComSdkResult
      {
        ID = results[0].ID,
        IndexInBatch = results[0].IndexInBatch,
        Message = results[0].Message,
        ObjectChildID = results[0].ObjectChildID.ToString(),
        ObjectID = results[0].ObjectID.ToString(),
        Reference = results[0].Reference,
        ResultObject = (results[0].Success) ? new ComSdkEnterpriseInfo((EnterpriseInfo)results[0].ResultObject) : null,
        Success = results[0].Success
      };
    }
  }

  [ClassInterface(ClassInterfaceType.None)]
  [Guid("7C5155D2-A851-4e77-8233-A4F94BC6A48B")]
  [ProgId("RalnoTo.ComSdkEnterpriseInfo")]
  public class ComSdkEnterpriseInfo : ISdkEnterpriseInfo
  {
    private EnterpriseInfo _info;

    /// <summary>
    /// The parameterless constructor, which COM activation needs, starts from an empty
    /// EnterpriseInfo so _info is set.
    /// </summary>
    public ComSdkEnterpriseInfo()
    {
      _info = new EnterpriseInfo();
    }

    /// <summary>
    /// Keeps the caller's EnterpriseInfo itself; a null argument leaves _info null, which XML
    /// reports as "null" while the other properties throw.
    /// </summary>
    public ComSdkEnterpriseInfo(EnterpriseInfo info)
    {
      if (_info == null)  _info = new EnterpriseInfo();
      _info = info;
    }

    public string Name 
    { 
      get { return _info.Name; } 
    }

    public string Description 
    { 
      get { return _info.Description; } 
    }

    public string GeoTag
    {
      get
      {
        // Returns the literal text "null" when no tag is set, otherwise text such as
        // "Latitude=1.5,Longitude=-0.25", latitude first, using current-culture number formatting.
        if (_info.GeoTag == null) return "null";
        return string.Format("Latitude={0},Longitude={1}", _info.GeoTag.Latitude.ToString(), _info.GeoTag.Longitude.ToString());
      }
    }

    public string ParentID
    {
      get
      {
        return _info.ParentID.ToString();
      }
    }
    
    public string ExternalUrl   
    { 
      get { return _info.ExternalUrl; } 
    }

    public string ID
    {
      get { return _info.ID.ToString(); }
    }

    public DateTime TimeStamp   
    {
      get { return _info.TimeStamp; }
    }

    public string XML
    {
      get
      {
        return (_info == null) ? "null" : SdkEnterprise.EnterpriseInfoToXML(_info);
      }
    }
  }
}
