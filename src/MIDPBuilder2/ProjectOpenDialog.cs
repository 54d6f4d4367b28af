/*
 * Lists the buildable projects under MainForm.appsDirInfo as a flat tree and lets the user pick
 * one. The constructor fills the tree once. The OK button, a double-click on a selected node, or
 * Enter each set the confirmation flag and close the form, and every selection change records the
 * node's text. Callers read IsOKButtonClicked and SelectedProjectName after the dialog closes.
 * Cancel and Esc leave the flag false.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.ZensaRo.MIDPBuilder2
{
	public class ProjectOpenDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		///  必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TreeView projectTreeView;
		/// <summary>
		/// The OK path closes with Close() and sets no DialogResult, so callers must check this
		/// flag to tell a confirmation from a cancel.
		/// </summary>
		private bool isOKButtonClicked = false;
		internal bool IsOKButtonClicked {
			get {
				return isOKButtonClicked;
			}
		}
		private string selectedProjectName = null;
		internal string SelectedProjectName {
			get {
				// This returns only the last selected node's text, which is the project directory
				// name, kept because the tree lets go of its selection once the dialog closes.
				return selectedProjectName;
			}
		}

		public ProjectOpenDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			this.CreateTreeNodes();
			// With no valid project, OK is disabled, and Enter does nothing either because its
			// handler checks the node count.
			if (this.projectTreeView.Nodes.Count == 0) {
				this.okButton.Enabled = false;
			}
		}

		/// <summary>
		///  使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		///  デザイナ サポートに必要なメソッドです。このメソッドの内容を
		///  コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProjectOpenDialog));
			this.projectTreeView = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// projectTreeView
			//
			this.projectTreeView.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.projectTreeView.HideSelection = false;
			this.projectTreeView.ImageList = this.imageList1;
			this.projectTreeView.Location = new System.Drawing.Point(0, 0);
			this.projectTreeView.Name = "projectTreeView";
			this.projectTreeView.ShowRootLines = false;
			this.projectTreeView.Size = new System.Drawing.Size(214, 238);
			this.projectTreeView.TabIndex = 0;
			this.projectTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.projectTreeView_KeyDown);
			this.projectTreeView.DoubleClick += new System.EventHandler(this.projectTreeView_DoubleClick);
			this.projectTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.projectTreeView_AfterSelect);
			//
			// imageList1
			//
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Teal;
			//
			// okButton
			//
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.okButton.Location = new System.Drawing.Point(15, 246);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(88, 24);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "確認(&O)";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			//
			// cancelButton
			//
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(111, 246);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(88, 24);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "キャンセル(&C)";
			//
			// ProjectOpenDialog
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(216, 277);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.projectTreeView);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProjectOpenDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "プロジェクト選択";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// A subfolder becomes a node only if its bin folder holds both &lt;folder&gt;.jad and
		/// MANIFEST.MF. For example, with appsDirInfo at C:\apps, folder Foo and projBinDirPath
		/// "bin", the files checked are C:\apps\Foo\bin\Foo.jad and C:\apps\Foo\bin\MANIFEST.MF.
		/// </summary>
		private void CreateTreeNodes()
		{
			System.IO.DirectoryInfo[] projDirInfos = MainForm.appsDirInfo.GetDirectories();
			for (int i = 0; i < projDirInfos.Length; i++) {
				string binDirPath
					= MainForm.appsDirInfo.FullName + System.IO.Path.DirectorySeparatorChar
					+ projDirInfos[i].Name + System.IO.Path.DirectorySeparatorChar
					+ MainForm.projBinDirPath + System.IO.Path.DirectorySeparatorChar;
				System.IO.FileInfo jadFileInfo = new System.IO.FileInfo(binDirPath + projDirInfos[i].Name + ".jad");
				System.IO.FileInfo manifestFileInfo = new System.IO.FileInfo(binDirPath + "MANIFEST.MF");
				if (jadFileInfo.Exists && manifestFileInfo.Exists) {
					TreeNode tn = new TreeNode(projDirInfos[i].Name);
					this.projectTreeView.Nodes.Add(tn);
				}
			}
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			this.isOKButtonClicked = true;
			this.Close();
		}

		private void projectTreeView_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click on a project counts as confirmation, the same as pressing OK.
			if (this.projectTreeView.SelectedNode != null) {
				this.isOKButtonClicked = true;
				this.Close();
			}
		}

		private void projectTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			this.selectedProjectName = e.Node.Text;
		}

		private void projectTreeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode) {
				// Enter confirms whenever the tree has any node, even with none selected, and in
				// that case SelectedProjectName is still null.
				case Keys.Enter:
					if (this.projectTreeView.Nodes.Count > 0) {
						this.okButton_Click(sender, e);
					}
					break;
			}
		}
	}
}
