/*
 * Modal folder picker built on a TreeView. The constructor lists each existing logical drive with
 * its first level of folders. When a node is about to expand, TreeBeforeExpand loads the next
 * level for each of its children, so a folder with subfolders already shows an expand mark.
 * Choosing a node fills the path label and name box and records its full path in selectedPath,
 * which SelectedPath returns. A path set before the dialog opens is walked part by part in the
 * Load handler to select and expand the matching nodes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace com.ZensaRo.MIDPBuilder2
{
	public class DirectorySelectDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// Empty means no preset path, and the Load handler then selects nothing. Text typed into
        /// dirTextBox is never copied here.
        /// </summary>
        private string selectedPath = "";

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TreeView dirTreeView;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.TextBox dirTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label pathLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The setter seeds the selection made in Load; each selection then replaces the value,
        /// so the getter returns the last selected node's full path, also after the dialog has
        /// closed and the tree has let go of its selection.
        /// </summary>
        public string SelectedPath
        {
            get
            {
                return selectedPath;
            }
            set
            {
                selectedPath = value;
            }
        }

		public DirectorySelectDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The tree is built in the constructor, before Load runs, so the Load handler can find
			// the nodes for a preset path.
			CreateTreeNodes();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DirectorySelectDialog));
            this.dirTreeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.dirTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pathLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // dirTreeView
            // 
            this.dirTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dirTreeView.ImageIndex = 1;
            this.dirTreeView.ImageList = this.imageList;
            this.dirTreeView.Name = "dirTreeView";
            this.dirTreeView.PathSeparator = System.IO.Path.DirectorySeparatorChar.ToString();
            this.dirTreeView.SelectedImageIndex = 2;
            this.dirTreeView.Size = new System.Drawing.Size(352, 256);
            this.dirTreeView.TabIndex = 0;
            this.dirTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeAfterSelect);
            this.dirTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeBeforeExpand);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // dirTextBox
            // 
            this.dirTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dirTextBox.Location = new System.Drawing.Point(72, 294);
            this.dirTextBox.Name = "dirTextBox";
            this.dirTextBox.Size = new System.Drawing.Size(272, 19);
            this.dirTextBox.TabIndex = 1;
            this.dirTextBox.Text = "";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(160, 328);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(88, 24);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "確認(&O)";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(256, 328);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(88, 24);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "キャンセル(&C)";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 296);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "ディレクトリ:";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(8, 264);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "パス:";
            // 
            // pathLabel
            // 
            this.pathLabel.Location = new System.Drawing.Point(72, 264);
            this.pathLabel.Name = "pathLabel";
            this.pathLabel.Size = new System.Drawing.Size(272, 24);
            this.pathLabel.TabIndex = 7;
            // 
            // DirectorySelectDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(352, 357);
            this.Controls.Add(this.pathLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dirTextBox);
            this.Controls.Add(this.dirTreeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DirectorySelectDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ディレクトリ選択";
            this.Load += new System.EventHandler(this.DirectorySelectDialog_Load);
            this.ResumeLayout(false);

        }
		#endregion

        #region TreeNode Build            
            
            /// <summary>
            /// Each drive node gets only its immediate folders here; deeper levels come from
            /// TreeBeforeExpand.
            /// </summary>
            private void CreateTreeNodes()
            {
                string[] logicalDrives = Directory.GetLogicalDrives();

                for (int i = 0; i < logicalDrives.Length; i++)
                {
                    DirectoryInfo di = new DirectoryInfo(logicalDrives[i]);

                    // Only a drive whose attributes are exactly ReadOnly is skipped. A drive that is
                    // not ready, such as an empty optical drive, does not exist and is skipped too.
                    if (di.Exists && di.Attributes != FileAttributes.ReadOnly )
                    {
                        // The separator is stripped so a root reads "C:" ("/" reads ""), and
                        // FullPath then joins parts as "C:\Windows" or "/usr".
                        DirectoryNode driveNode = new DirectoryNode(logicalDrives[i].Replace(dirTreeView.PathSeparator, ""));

                        // Drives use image 0, while other nodes fall back to the tree's defaults
                        // of 1, and 2 when selected.
                        driveNode.ImageIndex = 0;
                        driveNode.SelectedImageIndex = 0;

                        // A drive whose folders raise an IOException or deny access is left out of
                        // the tree.
                        try
                        {
                            AddSubDirectoryNodes(driveNode, logicalDrives[i]);

                            dirTreeView.Nodes.Add(driveNode);
                        }
                        catch (System.IO.IOException)
                        {
                        }
                        catch (UnauthorizedAccessException)
                        {
                        }
                    }
                }                
            }


            /// <summary>
            /// Adds one child per folder whose attributes are exactly Directory or Directory plus
            /// ReadOnly, so a folder that is also Hidden, System or Archive is left out. It never
            /// checks for existing children, so the DirectoryNode flag is what keeps a level from
            /// being added twice. Errors from GetDirectories pass to the caller.
            /// </summary>
            private void AddSubDirectoryNodes(DirectoryNode rootNode, string path)
            {
                DirectoryInfo di = new DirectoryInfo(path);

                DirectoryInfo[] diArr = di.GetDirectories();

                for (int i = 0; i < diArr.Length; i++)
                {
                    if (diArr[i].Attributes == FileAttributes.Directory ||
                        diArr[i].Attributes == (FileAttributes.Directory | FileAttributes.ReadOnly))
                    {
                        DirectoryNode subNode = new DirectoryNode(diArr[i].Name);

                        rootNode.Nodes.Add(subNode);
                        
                    }
                }
            }

            #endregion

            #region TreeView Events

            private void TreeBeforeExpand(object sender, TreeViewCancelEventArgs e)
            {
                // Every node in this tree must be a DirectoryNode, or this cast throws
                // InvalidCastException.
                DirectoryNode dirNode = (DirectoryNode)e.Node;

                    if (!dirNode.IsSubDirectoriesAdded)
                    {
                        IEnumerator subEn = dirNode.Nodes.GetEnumerator();
                        while (subEn.MoveNext())
                        {
                            DirectoryNode subDirNode = (DirectoryNode)subEn.Current;

                            // A child folder that is gone (an IOException) or denies access is shown
                            // without subfolders.
                            try
                            {
                                // This loads one level ahead: expanding C: fills in the children
                                // of each of its folders, so each of them shows whether it can
                                // expand.
                                AddSubDirectoryNodes(subDirNode, subDirNode.FullPath);
                            }
                            catch (System.IO.IOException)
                            {
                            }
                            catch (UnauthorizedAccessException)
                            {
                            }
                           }

                           // The flag is set even when some children failed, so a later expand
                           // neither retries them nor adds any folder twice.
                           dirNode.IsSubDirectoriesAdded = true;
                    }                        
            }

            /// <summary>
            /// Selecting Windows under C: puts "C:" in the label, "Windows" in the box and
            /// "C:\Windows" in the path. A drive gets an empty label and a path without a trailing
            /// separator, such as "C:".
            /// </summary>
            private void TreeAfterSelect(object sender, TreeViewEventArgs e)
            {
                if (e.Node.Parent != null)
                {
                    pathLabel.Text = e.Node.Parent.FullPath;
                    
                }
                else
                {
                    pathLabel.Text = "";
                }
                dirTextBox.Text = e.Node.Text;
                selectedPath = e.Node.FullPath;
            }
            #endregion

        private void DirectorySelectDialog_Load(object sender, System.EventArgs e)
        {
            if (selectedPath.Length > 0)
            {
                // A preset "C:\Windows\System32" splits into C:, Windows and System32. Each part
                // is looked up among the children of the last match, which is selected and
                // expanded before the search goes on.
                string[] pathArray = selectedPath.Split(dirTreeView.PathSeparator.ToCharArray());
                IEnumerator en = dirTreeView.Nodes.GetEnumerator();
                for (int loop = 0; loop < pathArray.Length;loop++)
                {
                    // If a part is not found, the enumerator is used up and no later part can
                    // match, so the selection stays on the deepest match.
                    while (en.MoveNext())
                    {
                        DirectoryNode root = (DirectoryNode)en.Current;
                        if (root.Text.Equals(pathArray[loop]))
                        {
                            dirTreeView.SelectedNode = root;
                            en = root.Nodes.GetEnumerator();
                            root.Expand();
                            break;
                        }
                    }
                }
            }
        }

    }

}
