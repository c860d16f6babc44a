/*
 * Shows a modal-style folder picker whose tree is filled from the service one level at a time, and
 * lets the user create subfolders under the selected node. The constructor picks a fetch delegate,
 * a create delegate and a root folder depending on whether a project id was passed. Each node
 * carries its folder id in Tag and gets a placeholder child so it can be expanded before its
 * children are known. SelectedFolderId and SelectedFolderPath read the current selection, and the
 * closing handler can cancel closing while no tagged node is selected.
 */
#nullable disable
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace App
{
  public sealed partial class FolderBrowserForm : Form
  {
    private ApiClient2 service;
    /// <summary>
    /// Set once in the constructor. Both are used later by the Shown handler, LoadChildFolders and
    /// newFolderButton_Click, so every later fetch and create goes through whichever branch was
    /// chosen.
    /// </summary>
    private FolderBrowserForm.FolderFinder getFolder;
    private FolderBrowserForm.FolderCreator createFolder;
    private IContainer components;
    private TreeView treeFolders;
    private GroupBox groupBox;
    private TextBox pathTextBox;
    public Label StatusLabel;
    private ImageList imageList;
    private Button newFolderButton;
    private Button okButton;
    private Button cancelButton;

    public FolderBrowserForm(ApiClient2 service,
                             long? projectId = null,
                             long? initialFolderId = null)
    {
      this.InitializeComponent();
      this.service = service;

      FolderItem rootFolder = ConfigHolder2.Value;
      // If neither branch below matches, both delegates stay null and the root comes from
      // ConfigHolder2.Value.
      ProcoreFolderType folderType = projectId.HasValue ? (ProcoreFolderType)ConstantTable.Get(63168) : (ProcoreFolderType)ConstantTable.Get(63172);
      if (folderType == ProcoreFolderType.Company)
      {
        this.getFolder = new FolderBrowserForm.FolderFinder(
            folderId => this.service.Executor.FetchRecord(
                folderId, ConstantTable.Get(87076) != 0, ConstantTable.Get(87080) != 0));
        this.createFolder = new FolderBrowserForm.FolderCreator(
            (parentFolderId, newFolderName) => this.service.Executor.FetchRecordByName(
                newFolderName, parentFolderId, ConstantTable.Get(87084) != 0, ConstantTable.Get(87088) != 0));
        rootFolder = this.service.ExportReport(ConstantTable.Get(63180) != 0, ConstantTable.Get(63184) != 0);
      }
      else if ((int)folderType == ConstantTable.Get(63176))
      {
        // These lambdas capture projectId and read projectId.Value on each call, not just when
        // they are created.
        this.getFolder = new FolderBrowserForm.FolderFinder(
            folderId => this.service.Executor.FetchChildRecords(
                projectId.Value, folderId, ConstantTable.Get(87092) != 0, ConstantTable.Get(87096) != 0));
        this.createFolder = new FolderBrowserForm.FolderCreator(
            (parentFolderId, newFolderName) => this.service.Executor.FetchRecordInFolder(
                projectId.Value, newFolderName, parentFolderId, ConstantTable.Get(87100) != 0, ConstantTable.Get(87104) != 0));
        rootFolder = this.service.FetchStream(projectId.Value, ConstantTable.Get(63188) != 0, ConstantTable.Get(63192) != 0);
      }
      TreeNode rootNode = this.CreateNode(rootFolder);

      this.treeFolders.Nodes.Add(rootNode);

      // FullPath joins the Text of every ancestor with this separator, so SelectedFolderPath is
      // built from node names rather than from the service.
      this.treeFolders.PathSeparator = StringTable.Get(33653);

      this.FormClosing += new FormClosingEventHandler(this.FolderBrowserForm_FormClosing);
      this.treeFolders.AfterExpand += new TreeViewEventHandler(this.treeFolders_AfterExpand);
      if (!initialFolderId.HasValue)
        return;
      // Runs once the form is visible. It fetches the initial folder's name_with_path, splits it
      // into segments and gives up if the first segment is not the root's text. It then walks down
      // one segment at a time, calling Expand, which raises AfterExpand, before searching a node's
      // children. First throws InvalidOperationException if no child's Text matches a segment.
      this.Shown += (EventHandler) ((sender, args) =>
      {
        string path = this.getFolder(initialFolderId.Value).name_with_path;
        char[] separators = new char[ConstantTable.Get(87108)];
        separators[ConstantTable.Get(87112)] = (char)ConstantTable.Get(87116);
        string[] source = path.Split(separators);
        if (rootNode.Text != source.First())
          return;
        TreeNode targetNode = rootNode;
        foreach (string segment in source.Skip(ConstantTable.Get(87120)))
        {
          targetNode.Expand();
          TreeNode childNode = targetNode.Nodes.Cast<TreeNode>().First(node => node.Text == segment);
          childNode.Expand();
          targetNode = childNode;
        }
        this.treeFolders.SelectedNode = targetNode;
      });
    }

    private FolderBrowserForm.FolderListLoader ChildLoader => new FolderBrowserForm.FolderListLoader(this.LoadChildFolders);

    private void FolderBrowserForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      TreeNode treeNode = this.treeFolders.SelectedNode;
      // Tag is null when nothing is selected or the selected node has no folder id.
      object tag = treeNode == null ? null : treeNode.Tag;
      if (tag == null)
      {
        if (this.DialogResult == (DialogResult)ConstantTable.Get(62868))
        {
          MessageDialog.Show(StringTable.Get(211962), StringTable.Get(86208));
          e.Cancel = ConstantTable.Get(62872) != 0;
        }
      }
    }

    /// <summary>
    /// Only nodes with a Tag update the path box, so selecting an untagged node leaves the previous
    /// path shown.
    /// </summary>
    private void treeFolders_AfterSelect(object sender, TreeViewEventArgs e)
    {
      if (e.Node.Tag == null)
        return;
      this.pathTextBox.Text = this.SelectedFolderPath;
    }

    private TreeNode CreateNode(FolderItem folder)
    {
      TreeNode node = new TreeNode();
      node.Name = folder.name;
      node.Text = folder.name;
      // SelectedFolderId unboxes this value as a long.
      node.Tag = folder.id;

      TreeNodeCollection nodes = node.Nodes;
      // With this placeholder child the tree draws an expand glyph before the folder's real
      // children have been fetched.
      TreeNode loadingNode = new TreeNode();
      loadingNode.Text = StringTable.Get(216675);
      loadingNode.Tag = ObjectHolder.Value;
      loadingNode.ImageKey = StringTable.Get(216696);
      nodes.Add(loadingNode);

      return node;
    }

    /// <summary>
    /// Throws if nothing is selected, and unboxing throws InvalidCastException unless Tag holds a
    /// boxed long.
    /// </summary>
    public long SelectedFolderId => (long)this.treeFolders.SelectedNode.Tag;

    public string SelectedFolderPath => this.treeFolders.SelectedNode.FullPath;

    private void newFolderButton_Click(object sender, System.EventArgs e)
    {
      TreeNode selectedNode = this.treeFolders.SelectedNode;
      if (selectedNode == null || selectedNode.Tag == null)
      {
        MessageDialog.Show(StringTable.Get(211962), StringTable.Get(86208));
      }
      else
      {
        string input = InputDialog.Show(string.Concat(StringTable.Get(212009), this.SelectedFolderPath), StringTable.Get(212147), "");
        // A cancelled or blank prompt returns here, so nothing is created.
        if (string.IsNullOrEmpty(input))
          return;
        // The new folder is created under the selected folder's id. Its node is appended to the
        // selected node without refetching that node's children.
        FolderItem folder = this.createFolder(this.SelectedFolderId, input);
        if (folder == null)
          throw new Exception(StringTable.Get(212245));
        this.treeFolders.SelectedNode.Nodes.Add(this.CreateNode(folder));
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && this.components != null)
        this.components.Dispose();

      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof (FolderBrowserForm));
      this.treeFolders = new TreeView();
      this.imageList = new ImageList(this.components);
      this.groupBox = new GroupBox();
      this.pathTextBox = new TextBox();
      this.StatusLabel = new Label();
      this.newFolderButton = new Button();
      this.okButton = new Button();
      this.cancelButton = new Button();
      this.groupBox.SuspendLayout();
      this.SuspendLayout();
      this.treeFolders.Anchor = (AnchorStyles)ConstantTable.Get(62884);
      this.treeFolders.ImageKey = StringTable.Get(216711);
      this.treeFolders.ImageList = this.imageList;
      this.treeFolders.Location = new Point(ConstantTable.Get(62888), ConstantTable.Get(62892));
      this.treeFolders.Margin = new Padding(ConstantTable.Get(62896));
      this.treeFolders.Name = StringTable.Get(226547);
      this.treeFolders.SelectedImageKey = StringTable.Get(216711);
      this.treeFolders.Size = new Size(ConstantTable.Get(62900), ConstantTable.Get(62904));
      this.treeFolders.TabIndex = ConstantTable.Get(62908);
      this.treeFolders.AfterSelect += new TreeViewEventHandler(this.treeFolders_AfterSelect);
      this.imageList.ImageStream = (ImageListStreamer) resources.GetObject(StringTable.Get(216759));
      this.imageList.TransparentColor = Color.Transparent;
      this.imageList.Images.SetKeyName(ConstantTable.Get(62912), StringTable.Get(216802));
      this.imageList.Images.SetKeyName(ConstantTable.Get(62916), StringTable.Get(216711));
      this.imageList.Images.SetKeyName(ConstantTable.Get(62920), StringTable.Get(216823));
      this.imageList.Images.SetKeyName(ConstantTable.Get(62924), StringTable.Get(216696));
      this.groupBox.Anchor = (AnchorStyles)ConstantTable.Get(62928);
      this.groupBox.Controls.Add(this.pathTextBox);
      this.groupBox.Location = new Point(ConstantTable.Get(62932), ConstantTable.Get(62936));
      this.groupBox.Name = StringTable.Get(216862);
      this.groupBox.Padding = new Padding(ConstantTable.Get(62940));
      this.groupBox.Size = new Size(ConstantTable.Get(62944), ConstantTable.Get(62948));
      this.groupBox.TabIndex = ConstantTable.Get(62952);
      this.groupBox.TabStop = ConstantTable.Get(62956) != 0;
      this.groupBox.Text = StringTable.Get(216903);
      this.pathTextBox.BackColor = Color.FromArgb(
          ConstantTable.Get(62960),
          ConstantTable.Get(62964),
          ConstantTable.Get(62968));
      this.pathTextBox.Dock = (DockStyle)ConstantTable.Get(62972);
      this.pathTextBox.Location = new Point(ConstantTable.Get(62976), ConstantTable.Get(62980));
      this.pathTextBox.Name = StringTable.Get(216930);
      this.pathTextBox.ReadOnly = ConstantTable.Get(62984) != 0;
      this.pathTextBox.Size = new Size(ConstantTable.Get(62988), ConstantTable.Get(62992));
      this.pathTextBox.TabIndex = ConstantTable.Get(62996);
      this.StatusLabel.AutoSize = ConstantTable.Get(63000) != 0;
      this.StatusLabel.ImeMode = (ImeMode)ConstantTable.Get(63004);
      this.StatusLabel.Location = new Point(ConstantTable.Get(63008), ConstantTable.Get(63012));
      this.StatusLabel.Margin = new Padding(ConstantTable.Get(63016));
      this.StatusLabel.Name = StringTable.Get(212428);
      this.StatusLabel.Size = new Size(ConstantTable.Get(63020), ConstantTable.Get(63024));
      this.StatusLabel.TabIndex = ConstantTable.Get(63028);
      this.StatusLabel.Text = StringTable.Get(216969);
      this.newFolderButton.Anchor = (AnchorStyles)ConstantTable.Get(63032);
      this.newFolderButton.ImeMode = (ImeMode)ConstantTable.Get(63036);
      this.newFolderButton.Location = new Point(ConstantTable.Get(63040), ConstantTable.Get(63044));
      this.newFolderButton.Name = StringTable.Get(217002);
      this.newFolderButton.Size = new Size(ConstantTable.Get(63048), ConstantTable.Get(63052));
      this.newFolderButton.TabIndex = ConstantTable.Get(63056);
      this.newFolderButton.Text = StringTable.Get(217045);
      this.newFolderButton.UseVisualStyleBackColor = ConstantTable.Get(63060) != 0;
      this.newFolderButton.Click += new EventHandler(this.newFolderButton_Click);
      this.okButton.Anchor = (AnchorStyles)ConstantTable.Get(63064);
      this.okButton.DialogResult = (DialogResult)ConstantTable.Get(63068);
      this.okButton.ImeMode = (ImeMode)ConstantTable.Get(63072);
      this.okButton.Location = new Point(ConstantTable.Get(63076), ConstantTable.Get(63080));
      this.okButton.Name = StringTable.Get(212364);
      this.okButton.Size = new Size(ConstantTable.Get(63084), ConstantTable.Get(63088));
      this.okButton.TabIndex = ConstantTable.Get(63092);
      this.okButton.Text = StringTable.Get(212391);
      this.okButton.UseVisualStyleBackColor = ConstantTable.Get(63096) != 0;
      this.cancelButton.Anchor = (AnchorStyles)ConstantTable.Get(63100);
      this.cancelButton.DialogResult = (DialogResult)ConstantTable.Get(63104);
      this.cancelButton.ImeMode = (ImeMode)ConstantTable.Get(63108);
      this.cancelButton.Location = new Point(ConstantTable.Get(63112), ConstantTable.Get(63116));
      this.cancelButton.Name = StringTable.Get(217066);
      this.cancelButton.Size = new Size(ConstantTable.Get(63120), ConstantTable.Get(63124));
      this.cancelButton.TabIndex = ConstantTable.Get(63128);
      this.cancelButton.Text = StringTable.Get(212423);
      this.cancelButton.UseVisualStyleBackColor = ConstantTable.Get(63132) != 0;
      this.AutoScaleDimensions = new SizeF(ConstantTable.GetFloat(63136), ConstantTable.GetFloat(63140));
      this.AutoScaleMode = (AutoScaleMode)ConstantTable.Get(63144);
      this.ClientSize = new Size(ConstantTable.Get(63148), ConstantTable.Get(63152));
      this.Controls.Add(this.newFolderButton);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.treeFolders);
      this.Controls.Add(this.groupBox);
      this.Controls.Add(this.StatusLabel);
      this.FormBorderStyle = (FormBorderStyle)ConstantTable.Get(63156);
      this.Name = StringTable.Get(217083);
      this.Text = StringTable.Get(226578);
      this.groupBox.ResumeLayout(ConstantTable.Get(63160) != 0);
      this.groupBox.PerformLayout();
      this.ResumeLayout(ConstantTable.Get(63164) != 0);
      this.PerformLayout();
    }

    private FolderItem[] LoadChildFolders(long parentFolderId)
        => this.getFolder(parentFolderId).folders ?? Array.Empty<FolderItem>();

    private delegate FolderItem FolderFinder(
      long folderId);

    private delegate FolderItem[] FolderListLoader(
      long parentFolderId);

    private delegate FolderItem FolderCreator(
      long parentFolderId,
      string newFolderName);

    public enum ProcoreFolderType
    {
      Company,
      Project,
    }

    public enum DownloadBehavior
    {
      PublicAndPrivate,
      OnlyPublic,
    }

    public enum UploadBehavior
    {
      AsPublic,
      AsPrivate,
    }

    public enum ConnectionType
    {
      Documents,
      Drawings,
      RFIs,
      Submittals,
      Photos,
      Issues,
    }

    public enum ProcoreIssues
    {
      PunchList,
      Observation,
      Issues,
      RFIs,
      Launch,
      AsBuilt,
    }
  }
}
