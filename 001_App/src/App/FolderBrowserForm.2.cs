using System.Windows.Forms;

namespace App
{
  public sealed partial class FolderBrowserForm
  {
    /// <summary>
    /// The first time a folder node opens, its placeholder child is replaced with the node's real
    /// subfolders, each again with a placeholder of its own.
    /// </summary>
    private void treeFolders_AfterExpand(object sender, TreeViewEventArgs e)
    {
      if (e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != ObjectHolder.Value)
        return;
      e.Node.Nodes.Clear();
      foreach (FolderItem folder in this.ChildLoader((long) e.Node.Tag))
        e.Node.Nodes.Add(this.CreateNode(folder));
    }
  }
}
