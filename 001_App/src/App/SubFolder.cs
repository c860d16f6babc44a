/*
 * Same shape as RootFolder: a FileItem whose Children property stores and returns the given
 * FileEntry sequence as is.
 */
using System.Collections.Generic;

#nullable enable
namespace App
{
  internal sealed class SubFolder : FileItem
  {
    private System.Collections.Generic.IEnumerable<FileEntry> children;

    public System.Collections.Generic.IEnumerable<FileEntry> Children
    {
      get => this.children;
      set => this.children = value;
    }
  }
}
