/*
 * Carries three strings for a download (a token, a URL and a preparation-status URL) on top of
 * what DownloadBase holds. The setters store values unchecked, so each one stays null until it is
 * assigned.
 */
#nullable enable
namespace App
{
  internal sealed class DownloadInfo : DownloadBase
  {
    private string downloadToken;
    private string downloadUrl;
    private string downloadPrepStatusUrl;

    public string DownloadToken
    {
      get => this.downloadToken;
      set => this.downloadToken = value;
    }

    public string DownloadUrl
    {
      get => this.downloadUrl;
      set => this.downloadUrl = value;
    }

    public string DownloadPrepStatusURL
    {
      get => this.downloadPrepStatusUrl;
      set => this.downloadPrepStatusUrl = value;
    }
  }
}
