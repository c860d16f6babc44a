/*
 * A Windows Forms dialog for choosing a folder in a site's document libraries. A combo box lists
 * sites, and picking one calls SetWeb on the shared Connection and rebuilds a tree of visible
 * library root folders. Each folder node stores its Folder in Tag and its UniqueId as Name, and
 * gets a placeholder child; selecting a node whose first child is that placeholder loads its
 * subfolders on demand. OK closes with DialogResult.OK only when a site and a real folder node are
 * both selected, and the Selected* properties read the choice back.
 */
using Microsoft.SharePoint.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Linq.Expressions;

namespace Talnelia.Microsoft.SharePoint
{
    public class LibraryBrowser : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used as both Name and Text of the root tree node; handle_required_selection rejects a
        /// node with this Name and SelectedFolderFullPath strips it from the path.
        /// </summary>
        private const string SharePointSiteNodeKey = "<SharePoint Site>";
        /// <summary>
        /// Shared by every handler for switching sites, loading webs and folders, and creating
        /// folders.
        /// </summary>
        private Connection sharepoint;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Button btnCancel;
        private Button btnOK;
        private TreeView tvSharePointDocLibrary;
        public Label DescriptionLabel;
        private GroupBox grpSharePointSite;
        private ComboBox cmbSharePointSite;
        private Button btnNewFolder;

        /// <summary>
        /// websiteLookup maps site URLs (combo values) to display text; when null the connection's
        /// GetWebsites supplies it. The handlers are attached only after the combo is bound, so
        /// binding its data source does not load a site.
        /// </summary>
        public LibraryBrowser(Connection sharepoint, Dictionary<string, string> websiteLookup = null)
        {
            InitializeComponent();
            this.sharepoint = sharepoint;
            InitializeWebsitesCombo(cmbSharePointSite, websiteLookup);
            cmbSharePointSite.SelectedIndexChanged += new EventHandler(handle_cmbSharePointSite_SelectedIndexChanged);
            tvSharePointDocLibrary.AfterSelect += new TreeViewEventHandler(handle_tvSharePointDocLibrary_AfterSelect);



        }

        /// <summary>
        /// btnOK has no DialogResult of its own, so the form stays open unless both checks pass;
        /// the site check runs first, so at most one message is shown.
        /// </summary>
        private void handle_btnOK_Click(object sender, EventArgs e)
        {
            if (handle_required_web_site_url_selection())
            {
                if (handle_required_selection())
                {
                    this.DialogResult = DialogResult.OK;
                }

            }
        }

        /// <summary>
        /// SelectedValue is the dictionary key, the site URL; the whole tree is rebuilt for each
        /// selection and the root node is expanded.
        /// </summary>
        private void handle_cmbSharePointSite_SelectedIndexChanged(object sender, EventArgs e)
        {
            string url = (string)cmbSharePointSite.SelectedValue;
            sharepoint.SetWeb(url);
            BuildTreeStructure(tvSharePointDocLibrary, sharepoint.Web);
            cmbSharePointSite.Text = url;
            if (tvSharePointDocLibrary.Nodes.Count > 0)
            {
                tvSharePointDocLibrary.Nodes[0].Expand();
                tvSharePointDocLibrary.Focus();
            }
        }

        /// <summary>
        /// Lazy loading: subfolders are fetched only the first time a node that still holds its
        /// placeholder child is selected.
        /// </summary>
        private void handle_tvSharePointDocLibrary_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Compares the first child's Name with that of a freshly built placeholder; folder
            // nodes are named by their UniqueId, so only a placeholder matches.
            bool handle_before_node_selected()
            {
                if (e.Node.Nodes.Count > 0)
                {
                    return e.Node.Nodes[0].Name == FolderToTreeNode(null).Name;
                }
                return false;
            }

            if (handle_before_node_selected())
            {
                Cursor.Show();
                // The placeholder is captured before real children are appended after it, then
                // removed so a later reselect neither reloads nor adds duplicate children.
                TreeNode node = handle_before_node_selected() ? e.Node.Nodes[0] : null;
                Folder f = (Folder)e.Node.Tag;
                // Loads the folder's subfolders before BuildSubTreeStructure reads f.Folders;
                // showEmpty is true, so empty subfolders are listed below library roots.
                sharepoint.LoadFolder(f, sharepoint.TreeBrowserFolderCollection(), true, true);
                BuildSubTreeStructure(e.Node, f.Folders, true);
                if (node != null)
                {
                    e.Node.Nodes.Remove(node);
                }
            }
        }

        /// <summary>
        /// The value of the selected SharePoint Site URL
        /// </summary>
        public string SelectedWebSiteUrl
        {
            get
            {
                if (handle_required_web_site_url_selection(false))
                {
                    return (string)cmbSharePointSite.SelectedValue;
                }
                return null;
            }
            set
            {
                // Null becomes empty and the value is trimmed before the key lookup, so a URL with
                // surrounding spaces still matches its key; an unknown URL sets SelectedValue to
                // an empty string. The cast expects the BindingSource set up by
                // InitializeWebsitesCombo.
                string selectedValue = value ?? string.Empty;
                string urlTrimmed = selectedValue.Trim();
                string comboBoxItem = null;
                Dictionary<string, string> websites = (Dictionary<string, string>)((BindingSource)cmbSharePointSite.DataSource).DataSource;
                if (!websites.TryGetValue(urlTrimmed, out comboBoxItem))
                {
                    comboBoxItem = null;
                }

                cmbSharePointSite.SelectedValue = comboBoxItem != null ? urlTrimmed : string.Empty;
            }
        }

        /// <summary>
        /// The value of the selected SharePoint Library Folder ID
        /// </summary>
        public string SelectedFolderId
        {
            get
            {
                if (handle_required_selection(false))
                {
                    // The node Name is the folder's UniqueId string set in FolderToTreeNode.
                    return tvSharePointDocLibrary.SelectedNode.Name;
                }
                return null;
            }
            set
            {
                string selectedValue = value ?? string.Empty;
                string idTrimmed = selectedValue.Trim();
                // Find searches all levels by node Name, but only nodes already loaded exist, so a
                // folder under a never-expanded node is not found and a miss keeps the current
                // selection.
                var hasMatch = idTrimmed.Length == 0 ? null : tvSharePointDocLibrary.Nodes.Find(idTrimmed, true).FirstOrDefault();
                if (hasMatch != null)
                {
                    tvSharePointDocLibrary.SelectedNode = hasMatch;
                }
            }
        }

        /// <summary>
        /// The value of the selected SharePoint Library Folder relative Url that which the Selected Library 
        /// is stored
        /// </summary>
        public string SelectedFolderRelativeUrl
        {
            get
            {
                if (handle_required_selection(false))
                {
                    return ((Folder)tvSharePointDocLibrary.SelectedNode.Tag).ServerRelativeUrl;
                }
                return null;
            }
        }

        /// <summary>
        /// The value of the selected SharePoint Library Folder full path that which the Selected Library 
        /// is stored
        /// </summary>
        public string SelectedFolderFullPath
        {
            get
            {
                if (handle_required_selection(false))
                {
                    // With a "/" separator, "<SharePoint Site>/Docs/Sub" becomes "/Docs/Sub", then
                    // the first character is dropped to give "Docs/Sub".
                    string expectedResult = tvSharePointDocLibrary.SelectedNode.FullPath.Replace(SharePointSiteNodeKey, string.Empty).Trim();
                    if (expectedResult.StartsWith(tvSharePointDocLibrary.PathSeparator))
                    {
                        expectedResult = expectedResult.Substring(1).Trim();
                    }
                    return expectedResult;
                }
                return null;
            }
        }

        /// <summary>
        /// The property getters pass false to validate silently; the OK handler uses the default
        /// and shows a message.
        /// </summary>
        private bool handle_required_web_site_url_selection(bool showMessage = true)
        {
            if (string.IsNullOrEmpty((string)cmbSharePointSite.SelectedValue))
            {
                if (showMessage)
                {
                    MessageBox.Show(string.Format(Default.RequiredWebsiteSelectionMessage, grpSharePointSite.Text), Default.RequiredSelectionHeader);
                }
                return false;
            }
            return true;

        }

        /// <summary>
        /// Checks in order: nothing selected, the root node, then a node with no Folder in Tag,
        /// such as a placeholder or an error-message node.
        /// </summary>
        private bool handle_required_selection(bool showMessage = true)
        {
            if (tvSharePointDocLibrary.SelectedNode == null)
            {
                if (showMessage)
                {
                    MessageBox.Show(Default.RequiredSelectionMessage, Default.RequiredSelectionHeader);
                }
                return false;
            }
            if (tvSharePointDocLibrary.SelectedNode.Name == SharePointSiteNodeKey)
            {
                if (showMessage)
                {
                    MessageBox.Show(Default.RootNodeSelectionMessage, Default.RequiredSelectionHeader);
                }


                return false;
            }
            if (tvSharePointDocLibrary.SelectedNode.Tag == null)
            {
                if (showMessage)
                {
                    MessageBox.Show(Default.NullTreeNodeSelectionMessage, Default.RequiredSelectionHeader);
                }

                return false;
            }
            return true;
        }

        private void InitializeWebsitesCombo(ComboBox cmb, Dictionary<string, string> sharePointWebsiteLookup = null)
        {
            cmb.Items.Clear();
            // Keys become ValueMember (the URL) and values the DisplayMember text.
            Dictionary<string, string> _websiteLookup = sharePointWebsiteLookup ?? sharepoint.GetWebsites();
            cmb.DataSource = new BindingSource(_websiteLookup, null);
            cmb.DisplayMember = nameof(KeyValuePair<string, string>.Value);
            cmb.ValueMember = nameof(KeyValuePair<string, string>.Key);
        }

        /// <summary>
        /// A null web leaves the tree empty. Otherwise the root and a loading node are added, and
        /// the web is loaded. Non-hidden lists whose BaseType text equals
        /// Default.DocumentLibraryBaseType give their root folders, kept only where IsLibraryFolder
        /// returns true.
        /// </summary>
        public void BuildTreeStructure(TreeView treeView, Web web)
        {
            treeView.Nodes.Clear();
            if (web == null) return;

            var lblRootNode = treeView.Nodes.Add(SharePointSiteNodeKey, SharePointSiteNodeKey);
            var lblPlacehlderNode = treeView.Nodes.Add(Default.LoadPlaceHolderText);

            Cursor.Show();

            try
            {
                sharepoint.LoadWeb(web, true, true);
                Predicate<Folder> belongsToALibrary = IsLibraryFolder;

                // The predicate is wrapped in an expression so it can be passed to Where on the
                // query built from web.Lists.
                Expression<Func<Folder, bool>> isLibrary =
                       f => belongsToALibrary(f);
                var libraries = web.Lists.Where(l => !l.Hidden && l.BaseType.ToString() == Default.DocumentLibraryBaseType)
                    .Select(lib => lib.RootFolder);

                // showEmpty is false here, so a library is listed only if its root folder reports
                // content.
                BuildSubTreeStructure(lblRootNode, libraries.Where(isLibrary), false);


            }
            catch (Exception ex)
            {
                // A failure leaves the root node and adds the exception message as a top-level
                // node with no Tag, which the selection checks reject.
                treeView.Nodes.Add(ex.Message);
            }
            // Runs after success or a caught failure, so the loading text never stays.
            lblPlacehlderNode.Remove();
        }

        /// <summary>
        /// Folders are sorted by name. Empty folders are skipped unless showEmpty is set, and
        /// system folders are always skipped. Every added node gets a placeholder child so it shows
        /// an expander and triggers lazy loading on selection.
        /// </summary>
        private void BuildSubTreeStructure(TreeNode node, IEnumerable<Folder> fs, bool showEmpty)
        {
            fs.LoadFolders(sharepoint.TreeBrowserFolderCollection());

            foreach (Folder f in fs.OrderBy(folder => folder.Name))
            {
                if (!(showEmpty || f.HasContent()))
                    continue;


                if (f.IsSystemFolder())
                {
                    continue;
                }
                TreeNode tn = FolderToTreeNode(f);
                tn.Nodes.Add(FolderToTreeNode(null));
                node.Nodes.Add(tn);
            }
        }

        /// <summary>
        /// A null folder yields the placeholder: labelled Default.RootFolderLabel, with no Name set
        /// and no Tag.
        /// </summary>
        private TreeNode FolderToTreeNode(Folder f)
        {
            if (f == null)
                return new TreeNode(Default.RootFolderLabel);

            TreeNode tn = new TreeNode(f.Name);

            tn.Name = f.UniqueId.ToString();

            // Add the SharePoint Folder to the
            // TN so we don't have to store it in memory again
            tn.Tag = f;

            return tn;
        }

        private void handle_btnNewFolder_Click(object sender, EventArgs e)
        {
            // Requires a node carrying a Folder; the root, placeholder and error nodes have a null
            // Tag.
            if (tvSharePointDocLibrary.SelectedNode == null || tvSharePointDocLibrary.SelectedNode.Tag == null)
            {
                MessageBox.Show(Default.FolderSelectionRequiredMessage, Default.RequiredSelectionHeader);
                return;
            }

            // The form's title is formatted into the prompt; an empty or cancelled input ends
            // without creating anything.
            string newFolderName = global::Microsoft.VisualBasic.Interaction.InputBox(
                string.Format(Default.FolderListRequest, Text),
                Default.FolderListing, string.Empty);

            if (string.IsNullOrEmpty(newFolderName))
            {
                return;
            }
            Folder parent = (Folder)tvSharePointDocLibrary.SelectedNode.Tag;
            Folder f = null;
            try
            {
                f = sharepoint.CreateFolder(parent, newFolderName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Default.NewFolderErrorHeader);
                return;
            }

            // A thrown create error only shows a message, but a null result raises an exception
            // out of the click handler.
            if (f == null)
            {
                throw new Exception(Default.NoFoldersCreatedMessage);
            }
            // The new node gets no placeholder child, so selecting it does not trigger a load.
            tvSharePointDocLibrary.SelectedNode.Nodes.Add(FolderToTreeNode(f));
        }

        /// <summary>
        /// The result of loading the folder with both flags false decides whether a library root is
        /// shown.
        /// </summary>
        private bool IsLibraryFolder(Folder f)
        {
            return sharepoint.LoadFolder(f, sharepoint.TreeBrowserFolderCollection(), false, false);
        }

        /// <summary>
        /// Disposes the designer component container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Four rows: description (40), site group (55), tree filling the rest, and buttons (40).
        /// Cancel closes through its DialogResult without checks, while OK is the AcceptButton, so
        /// Enter also runs the validation.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.DescriptionLabel = new Label();
            this.tvSharePointDocLibrary = new TreeView();
            this.grpSharePointSite = new GroupBox();
            this.cmbSharePointSite = new ComboBox();
            this.btnNewFolder = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpSharePointSite.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.DescriptionLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tvSharePointDocLibrary, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.grpSharePointSite, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0, 0, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 55F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(384, 461);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnNewFolder);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 424);
            this.panel1.Margin = new Padding(3, 3, 3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(378, 34);
            this.panel1.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(300, 5);
            this.btnCancel.Margin = new Padding(3, 3, 3, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = Default.CancelButtonText;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(219, 5);
            this.btnOK.Margin = new Padding(3, 3, 3, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = Default.OkButtonText;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.handle_btnOK_Click);
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Dock = DockStyle.Fill;
            this.DescriptionLabel.Location = new System.Drawing.Point(3, 0);
            this.DescriptionLabel.Margin = new Padding(3, 0, 3, 0);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(378, 40);
            this.DescriptionLabel.TabIndex = 0;
            // 
            // tvSharePointDocLibrary
            // 
            this.tvSharePointDocLibrary.Dock = DockStyle.Fill;
            this.tvSharePointDocLibrary.Location = new System.Drawing.Point(3, 98);
            this.tvSharePointDocLibrary.Margin = new Padding(3, 3, 3, 3);
            this.tvSharePointDocLibrary.Name = "tvSharePointDocLibrary";
            this.tvSharePointDocLibrary.PathSeparator = Default.FolderPathSeparator;
            this.tvSharePointDocLibrary.Size = new System.Drawing.Size(378, 320);
            this.tvSharePointDocLibrary.TabIndex = 2;
            // 
            // grpSharePointSite
            // 
            this.grpSharePointSite.Controls.Add(this.cmbSharePointSite);
            this.grpSharePointSite.Dock = DockStyle.Fill;
            this.grpSharePointSite.Location = new System.Drawing.Point(3, 43);
            this.grpSharePointSite.Margin = new Padding(3, 3, 3, 3);
            this.grpSharePointSite.Name = "grpSharePointSite";
            this.grpSharePointSite.Padding = new Padding(6, 6, 6, 6);
            this.grpSharePointSite.Size = new System.Drawing.Size(378, 49);
            this.grpSharePointSite.TabIndex = 1;
            this.grpSharePointSite.TabStop = false;
            this.grpSharePointSite.Text = Default.SharePointSiteGroupText;
            // 
            // cmbSharePointSite
            // 
            this.cmbSharePointSite.Dock = DockStyle.Fill;
            this.cmbSharePointSite.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSharePointSite.FormattingEnabled = true;
            this.cmbSharePointSite.Location = new System.Drawing.Point(6, 19);
            this.cmbSharePointSite.Margin = new Padding(3, 3, 3, 3);
            this.cmbSharePointSite.MaxDropDownItems = 20;
            this.cmbSharePointSite.Name = "cmbSharePointSite";
            this.cmbSharePointSite.Size = new System.Drawing.Size(366, 21);
            this.cmbSharePointSite.TabIndex = 0;
            // 
            // btnNewFolder
            // 
            this.btnNewFolder.Location = new System.Drawing.Point(3, 5);
            this.btnNewFolder.Margin = new Padding(3, 3, 3, 3);
            this.btnNewFolder.Name = "btnNewFolder";
            this.btnNewFolder.Size = new System.Drawing.Size(90, 23);
            this.btnNewFolder.TabIndex = 0;
            this.btnNewFolder.Text = Default.NewFolderButtonText;
            this.btnNewFolder.UseVisualStyleBackColor = true;
            this.btnNewFolder.Click += new EventHandler(this.handle_btnNewFolder_Click);
            // 
            // LibraryBrowser
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 461);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Margin = new Padding(3, 3, 3, 3);
            this.MinimumSize = new System.Drawing.Size(400, 500);
            this.Name = "LibraryBrowser";
            this.Padding = new Padding(0, 0, 0, 0);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Default.LibraryBrowserTitle;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.grpSharePointSite.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
