/*
 * Fetches the keywords for one context from a keyword web service and presents them to .NET
 * callers as a single SdkResult or XML, and to COM callers as a ComSdkResult holding
 * ComSdkKeywordItem wrappers. SdkKeyword.RetrieveInContext calls the shared proxy, reads only the
 * first OperationResult and returns a one-element list whose ResultObject is a List<KeywordItem>
 * on success or null on failure. ComSdkKeyword parses the context ID text, calls that method and
 * wraps each item; ComSdkKeywordItem's XML property reuses KeywordItemToXML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using RalnoTo.KeywordService;
using System.Runtime.InteropServices;

namespace RalnoTo
{
  public class SdkKeyword
  {
    /// <summary>
    /// One proxy is shared by all calls, created on first use of the type and renewed after a fault.
    /// </summary>
    private static KeywordClient _proxy = SdkUtilities.GetKeywordProxy();

    /// <summary>
    /// Passing the field by reference lets a replacement proxy be written back, so every later call
    /// through this accessor uses it.
    /// </summary>
    private static KeywordClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetKeywordProxy);

    /// <summary>
    /// Retrieves all Keywords associated with the given context
    /// </summary>
    public static List<SdkResult> RetrieveInContext(Guid context, string token)
    {
      List<SdkResult> results = new List<SdkResult>();

      KeywordItem[] info;
      // Only presults[0] decides the outcome; further operation results are ignored, and an empty
      // array makes presults[0] throw.
      OperationResult[] presults = Proxy().RetrieveInContext(token, context, out info);
      // On failure ResultObject stays null, so consumers must test Success before casting.
      if (!presults[0].Success)
        results.Add(new SdkResult {
          ID          = presults[0].ID, 
          IndexInBatch = 0, 
          Message     = presults[0].Message,
          ObjectID    = presults[0].ObjectID,
          ResultObject= null,
          Success     = presults[0].Success});
      else
      {
        // On success the items are copied into a List<KeywordItem>, the type that
        // SuccessfulResultsToXML and ComSdkKeyword cast ResultObject to.
        List<KeywordItem> klist = new List<KeywordItem>();
        foreach (KeywordItem ki in info)
        {
          klist.Add(ki);
        }

        results.Add(new SdkResult
        {
          ID = presults[0].ID,
          IndexInBatch = 0,
          Message = presults[0].Message,
          ObjectID = presults[0].ObjectID,
          ResultObject = klist,
          Success = presults[0].Success
        });
      }
      
      return results;
    }

    /// <summary>
    /// Takes the single result from RetrieveInContext: a failed one yields an empty KeywordItems
    /// root with TotalKeywords="0", while a successful one with three items gives TotalKeywords="3"
    /// and three children.
    /// </summary>
    public static string SuccessfulResultsToXML(SdkResult results)
    {
      List<KeywordItem> successfuls = new List<KeywordItem>();
      if (results.Success)
      {
        foreach (KeywordItem ki in (List<KeywordItem>)results.ResultObject)
        {
          successfuls.Add(ki);
        }
      }

      IEnumerable<KeywordItem> result = from KeywordItem info in successfuls
                                        select info;

      XElement data = new XElement("KeywordItems",
         new XAttribute("TotalKeywords", successfuls.Count.ToString()),
      from KeywordItem info in result
      select new XElement("KeywordItem",
         new XElement("ID", info.ID),
         new XElement("Name", info.Name),
         new XElement("ContextID", info.ContextID),
         new XElement("Selected", info.Selected.ToString()),
         new XElement("Timestamp", info.TimeStamp.ToString("s"))
         )
     ); // end of root element

      return data.ToString();
    }

    /// <summary>
    /// Produces the same KeywordItem element as SuccessfulResultsToXML, without a root or count.
    /// </summary>
    public static string KeywordItemToXML(KeywordItem info, SaveOptions toTextSaveOptions)
    {
      XElement data =
         new XElement("KeywordItem",
         new XElement("ID", info.ID),
         new XElement("Name", info.Name),
         new XElement("ContextID", info.ContextID),
         new XElement("Selected", info.Selected.ToString()),
         new XElement("Timestamp", info.TimeStamp.ToString("s"))
         ); // end of root element

      return data.ToString(toTextSaveOptions);
    }

    public static string KeywordItemToXML(KeywordItem info)
    {
      return KeywordItemToXML(info, SaveOptions.DisableFormatting);
    }
  }

  // **************************************** COM BRIDGE *************************************

  [ClassInterface(ClassInterfaceType.None)]
  [Guid("131B05BB-055F-44f6-9879-9F291F5EDB8F")]
  [ProgId("RalnoTo.ComSdkKeyword")]
  public class ComSdkKeyword : ISdkKeyword
  {
    /// <summary>
    /// Retrieves all keywords associated with the given context
    /// </summary>
    /// <param name="Token">The login token to use - generated from a recent successful report</param>
    /// <param name="ContextID">ID in string</param>
    /// <param name="Results">The results</param>
    /// <returns>Number of Keywords Found, or -1 if an error occurred</returns>
    public int RetrieveInContext(string Token, string ContextID, out ComSdkResult Results)
    {
      Guid cguid;
      try
      {
        // Unparseable context text returns -1 with a failed Results before any service call; the
        // Guid constructor's exceptions for null and bad format are both caught.
        cguid = new Guid(ContextID);
      }
      catch (Exception)
      {
        Results = new ComSdkResult
        {
          Message = string.Format("Supplied Context ID '{0}' is not a valid GUID", ContextID),
          Success = false
        };
        return -1;
      }

      List<SdkResult> results = SdkKeyword.RetrieveInContext(cguid, Token);
      ComSdkResult result = new ComSdkResult();
      List<ComSdkKeywordItem> com_infos = new List<ComSdkKeywordItem>();


      if (results.Count != 1)
      {
        Results = new ComSdkResult
        {
          Message = string.Format("Only expecting one result to be returned when only one Context ID supplied, {0} actually returned! Please contact calteFen Support.", results.Count),
          Success = false
        };
        return -1;
      }

      // When the service reports failure no items are wrapped, so the method returns 0 rather than
      // -1, and the caller reads the outcome from Results.Success and Message.
      if ( results[0].Success)
        foreach (KeywordItem ki in (List<KeywordItem>)results[0].ResultObject)
          com_infos.Add(new ComSdkKeywordItem(ki));

      // A successful but empty keyword list is exposed as a null ResultObject rather than an empty
      // array; Success tells it apart from a failure.
      Results = new ComSdkResult
      {
        ID = results[0].ID,
        IndexInBatch = results[0].IndexInBatch,
        Message = results[0].Message,
        ObjectChildID = results[0].ObjectChildID.ToString(),
        ObjectID = results[0].ObjectID.ToString(),
        Reference = results[0].Reference,
        ResultObject = (com_infos.Count > 0) ? com_infos.ToArray() : null,
        Success = results[0].Success
      };
      return com_infos.Count;
    }

  }

  [ClassInterface(ClassInterfaceType.None)]
  [Guid("8A325E2D-291F-4487-8931-8B7CC4D8629F")]
  [ProgId("RalnoTo.ComSdkKeywordItem")]
  public class ComSdkKeywordItem : ISdkKeywordItem
  {
    private KeywordItem _info;

    /// <summary>
    /// COM activation needs this parameterless constructor; it starts from an empty KeywordItem so
    /// _info is set.
    /// </summary>
    public ComSdkKeywordItem()
    {
      _info = new KeywordItem();
    }

    /// <summary>
    /// Stores the caller's KeywordItem itself; a null argument leaves _info null, which only XML
    /// handles, by returning "null".
    /// </summary>
    public ComSdkKeywordItem(KeywordItem info)
    {
      if (_info == null)  _info = new KeywordItem();
      _info = info;
    }

    public string ID
    { 
      get { return _info.ID.ToString(); } 
    }

    public string Name
    {
      get { return _info.Name; }
    }

    public string ContextID
    {
      get { return _info.ContextID.ToString(); }
    }

    public bool Selected
    {
      get { return _info.Selected; }
    }

    public DateTime TimeStamp    
    {
      get { return _info.TimeStamp; }
    }

    public string XML
    {
      get
      {
        return (_info == null) ? "null" : SdkKeyword.KeywordItemToXML(_info);
      }
    }
  }
}
