/*
 * Defines the payload shapes for a stats tracking request: a Track event that carries a Properties
 * block. Both classes are mutable property bags whose defaults are set by field initializers when
 * an instance is created. The initializers read the current user from LicenseManager, identifiers
 * from StatsReporter, and the product name and version from SingletonHolder0716. The outer static
 * class is marked ComVisible, so its public nested types are exposed to COM clients.
 */
using System.Runtime.InteropServices;
using App;
// ReSharper disable InconsistentNaming
namespace alleBex.Licensing;
[ComVisible(true)]
#pragma warning disable IDE1006 // Naming Styles
public static class StatsRequestMessages {
#pragma warning restore IDE1006 // Naming Styles
  #region class Track
  public sealed class Track {
    public Track() {
    }

    public string type {
      get {
        return this._type;
      }
      set {
        this._type = value;
      }
    }
    public string @event {
      get {
        return this._event;
      }
      set {
        this._event = value;
      }
    }
    public string visitorId {
      get {
        return this._visitorId;
      }
      set {
        this._visitorId = value;
      }
    }
    public string accountId {
      get {
        return this._accountId;
      }
      set {
        this._accountId = value;
      }
    }
    /// <summary>
    /// No initializer, so timestamp stays 0 until a caller sets it.
    /// </summary>
    public long timestamp {
      get {
        return this._timestamp;
      }
      set {
        this._timestamp = value;
      }
    }
    public StatsRequestMessages.Properties properties {
      get {
        return this._properties;
      }
      set {
        this._properties = value;
      }
    }
    /// <summary>
    /// Typed as object, so any value can be attached; it is null unless set.
    /// </summary>
    public object context {
      get {
        return this._context;
      }
      set {
        this._context = value;
      }
    }

    private string _event;
    private long _timestamp;
    private StatsRequestMessages.Properties _properties;
    private object _context;
    private string _type = StringTable2.Get(325961);
    /// <summary>
    /// Read once at construction; a later change in LicenseManager does not update an existing
    /// Track.
    /// </summary>
    private string _visitorId = LicenseManager.UserId;
    private string _accountId = LicenseManager.UserEmail;
  }
  #endregion

  #region class Properties
  public class Properties {
    public Properties() {
    }

    public string environmentId {
      get {
        return this._environmentId;
      }
      set {
        this._environmentId = value;
      }
    }
    public string sessionId {
      get {
        return this._sessionId;
      }
      set {
        this._sessionId = value;
      }
    }
    public string productName {
      get {
        return this._productName;
      }
      set {
        this._productName = value;
      }
    }
    public string productVersion {
      get {
        return this._productVersion;
      }
      set {
        this._productVersion = value;
      }
    }

    private string _environmentId = StatsReporter.HashedId;
    /// <summary>
    /// sessionId is seeded from MachineId, not from a per-session value.
    /// </summary>
    private string _sessionId = StatsReporter.MachineId;
    /// <summary>
    /// SingletonHolder0716.Invoke() is called separately for the name and the version.
    /// </summary>
    private string _productName = ProductNameProvider.Get(SingletonHolder0716.Invoke());
    private string _productVersion = ProductVersionProvider.Get(SingletonHolder0716.Invoke());
  }
  #endregion
}
