/*
 * A FileItem that also carries its child FileEntry items as a sequence, which the setter stores
 * unchanged.
 */
#nullable enable
namespace App
{
  internal sealed class RootFolder : FileItem
  {
    private System.Collections.Generic.IEnumerable<FileEntry> children;

    public System.Collections.Generic.IEnumerable<FileEntry> Children
    {
      get => this.children;
      set => this.children = value;
    }
  }
}
