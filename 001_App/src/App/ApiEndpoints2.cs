/*
 * Groups fixed API route strings with static builders that turn a path, id or key into a request
 * URL. The user and auth routes are literal constants. The file builders take their fixed text
 * from StringTable2 and join it with the caller's value through ThreeValueFormatter or
 * SingletonHolder0849. Builders that take a path first pass it, with a character array built from
 * FeatureFlags values, through StringCharOperation. No builder keeps state, so they can be called
 * in any order.
 */
namespace App;
internal struct ApiEndpoints2 {
  // ReSharper disable once InconsistentNaming
  public struct UserEndpoints {
    public const string UserInfoRoute = "/pubapi/v1/userinfo";
    /// <summary>
    /// {0} fills the segment after user/ and {1} the folder query value; callers must supply both
    /// to a composite formatter such as string.Format, and nothing here escapes them.
    /// </summary>
    public const string UserPermsRoute = "/pubapi/v1/perms/user/{0}?folder={1}";
  }
  // ReSharper disable once InconsistentNaming
  public struct AuthEndpoints {
    public const string TokenRoute = "/puboauth/token";
    public const string RevokeRoute = "/pubapi/v1/tokens/revoke";
  }
  // ReSharper disable once InconsistentNaming
  public struct FileEndpoints {
    private const string FsRoute = "/pubapi/v1/fs";
    private const string FsIdsRoute = "/pubapi/v1/fs/ids";

    public static string BuildSignedFileUrl(string path, bool flag = true) {
      // The array length, the index written and the char stored there each come from a separate
      // FeatureFlags key; the index must be below the length or the assignment throws
      // IndexOutOfRangeException.
      char[] chars = CharArrayFactory.CreateArray(FeatureFlags.Get(89736));
      chars[FeatureFlags.Get(89740)] = (char)FeatureFlags.Get(89744);
      // flag is passed unchanged to ThreeValueFormatter.Build and defaults to true.
      return ThreeValueFormatter.Build(StringTable2.Get(338716), StringTable2.Get(338765), StringCharOperation.Invoke(path, chars), flag);
    }
    public static string PostFileRequest(string key, bool flag = true) {
      return ThreeValueFormatter.Build(StringTable2.Get(338792), StringTable2.Get(338855), key, flag);
    }
    public static string ResolveFolderPath(string path) {
      char[] chars = CharArrayFactory.CreateArray(FeatureFlags.Get(89748));
      chars[FeatureFlags.Get(89752)] = (char)FeatureFlags.Get(89756);
      return SingletonHolder0849.Invoke(StringTable2.Get(338890), StringCharOperation.Invoke(path, chars));
    }
    public static string JoinFileUrl(string id) {
      return SingletonHolder0849.Invoke(StringTable2.Get(338919), id);
    }
    public static string ResolveFilePath(string path) {
      char[] chars = CharArrayFactory.CreateArray(FeatureFlags.Get(89760));
      chars[FeatureFlags.Get(89764)] = (char)FeatureFlags.Get(89768);
      // Uses the same StringTable2 entry as ResolveFolderPath; only the FeatureFlags keys behind
      // the character array differ.
      return SingletonHolder0849.Invoke(StringTable2.Get(338890), StringCharOperation.Invoke(path, chars));
    }
    public static string ResolveUserPath(string path) {
      char[] chars = CharArrayFactory.CreateArray(FeatureFlags.Get(89772));
      chars[FeatureFlags.Get(89776)] = (char)FeatureFlags.Get(89780);
      return SingletonHolder0849.Invoke(StringTable2.Get(338966), StringCharOperation.Invoke(path, chars));
    }
    public static string ResolveShareLink(string path) {
      char[] chars = CharArrayFactory.CreateArray(FeatureFlags.Get(89784));
      chars[FeatureFlags.Get(89788)] = (char)FeatureFlags.Get(89792);
      return SingletonHolder0849.Invoke(StringTable2.Get(339011), StringCharOperation.Invoke(path, chars));
    }
    public static string JoinFileIdsUrl(string id) {
      // Returns the same value as JoinFileUrl for the same id, since both pass the same
      // StringTable2 key.
      return SingletonHolder0849.Invoke(StringTable2.Get(338919), id);
    }
    public static string JoinFolderUrl(string key) {
      return SingletonHolder0849.Invoke(StringTable2.Get(339072), key);
    }
    public static string ResolveDownloadPath(string path) {
      char[] chars = CharArrayFactory.CreateArray(FeatureFlags.Get(89796));
      chars[FeatureFlags.Get(89800)] = (char)FeatureFlags.Get(89804);
      return SingletonHolder0849.Invoke(StringTable2.Get(338966), StringCharOperation.Invoke(path, chars));
    }
    public static string JoinUserInfoUrl(string id) {
      return SingletonHolder0849.Invoke(StringTable2.Get(339123), id);
    }
  }
}
