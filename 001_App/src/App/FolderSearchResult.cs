/*
 * Wraps a sequence of FileItem results as an ItemBase and exposes it through a property named
 * value.
 */
#nullable enable
namespace App
{
  internal sealed class FolderSearchResult : ItemBase
  {
    private System.Collections.Generic.IEnumerable<FileItem> results;

    public System.Collections.Generic.IEnumerable<FileItem> value
    {
      get => this.results;
      set => this.results = value;
    }
  }
}
