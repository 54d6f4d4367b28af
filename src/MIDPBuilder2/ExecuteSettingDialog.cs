/*
 * Lets the user edit one command setting: a name, the path of an application to run and an
 * argument string, each held only in a text box that the internal properties read and write. The
 * caller fills the properties, shows the form, and after it closes reads IsOKButtonClicked. That
 * flag is true only when the name and the application were both non-empty. The "..." button fills
 * the application box from a file picker. The button beside the argument box opens a menu whose
 * items splice a placeholder token into the argument text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace com.ZensaRo.MIDPBuilder2 
{
	/// <summary>
	/// Summary description for ExecuteSettingDialog.
	/// </summary>
	public class ExecuteSettingDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label argLabel;
		private System.Windows.Forms.TextBox argTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		/// <summary>
		/// Set to true only by okButton_Click after validation, and never reset, so a form shown
		/// again after a successful OK still reports true.
		/// </summary>
		private bool isOKButtonClicked = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label emuLabel;
		private System.Windows.Forms.TextBox emuTextBox;
		private System.Windows.Forms.Button emuButton;
		private System.Windows.Forms.Button argButton;
		private System.Windows.Forms.ContextMenu argContextMenu;
		private System.Windows.Forms.MenuItem projBinMenuItem;
		private System.Windows.Forms.MenuItem projNameMenuItem;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.MenuItem projDirMenuItem;

		/// <summary>
		/// Callers read this instead of DialogResult, because okButton has no DialogResult and
		/// closes the form with Close(), which under ShowDialog leaves DialogResult at Cancel.
		/// </summary>
		internal bool IsOKButtonClicked
		{
			get
			{
				return isOKButtonClicked;
			}
		}

		internal string SettingName
		{
			get
			{
				return this.nameTextBox.Text;
			}
			set
			{
				this.nameTextBox.Text = value;
			}
		}

		internal string Application
		{
			get
			{
				return this.emuTextBox.Text;
			}
			set
			{
				this.emuTextBox.Text = value;
			}
		}

		internal string Arg
		{
			get
			{
				return this.argTextBox.Text;
			}
			set
			{
				this.argTextBox.Text = value;
			}
		}

		public ExecuteSettingDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ResourceManager resources = new System.Resources.ResourceManager(typeof(ExecuteSettingDialog));
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.emuLabel = new System.Windows.Forms.Label();
			this.emuTextBox = new System.Windows.Forms.TextBox();
			this.emuButton = new System.Windows.Forms.Button();
			this.argLabel = new System.Windows.Forms.Label();
			this.argTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.argButton = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.argContextMenu = new System.Windows.Forms.ContextMenu();
			this.projBinMenuItem = new System.Windows.Forms.MenuItem();
			this.projDirMenuItem = new System.Windows.Forms.MenuItem();
			this.projNameMenuItem = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(8, 16);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(64, 16);
			this.nameLabel.TabIndex = 0;
			this.nameLabel.Text = "設定名";
			// 
			// nameTextBox
			// 
			this.nameTextBox.Location = new System.Drawing.Point(88, 14);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(248, 19);
			this.nameTextBox.TabIndex = 0;
			this.nameTextBox.Text = "";
			// 
			// emuLabel
			// 
			this.emuLabel.Location = new System.Drawing.Point(8, 48);
			this.emuLabel.Name = "emuLabel";
			this.emuLabel.Size = new System.Drawing.Size(80, 16);
			this.emuLabel.TabIndex = 2;
			this.emuLabel.Text = "アプリケーション";
			// 
			// emuTextBox
			// 
			this.emuTextBox.Location = new System.Drawing.Point(88, 46);
			this.emuTextBox.Name = "emuTextBox";
			this.emuTextBox.Size = new System.Drawing.Size(248, 19);
			this.emuTextBox.TabIndex = 1;
			this.emuTextBox.Text = "";
			// 
			// emuButton
			// 
			this.emuButton.Location = new System.Drawing.Point(344, 44);
			this.emuButton.Name = "emuButton";
			this.emuButton.Size = new System.Drawing.Size(24, 24);
			this.emuButton.TabIndex = 2;
			this.emuButton.Text = "...";
			this.emuButton.Click += new System.EventHandler(this.appButton_Click);
			// 
			// argLabel
			// 
			this.argLabel.Location = new System.Drawing.Point(8, 80);
			this.argLabel.Name = "argLabel";
			this.argLabel.Size = new System.Drawing.Size(64, 16);
			this.argLabel.TabIndex = 5;
			this.argLabel.Text = "引数";
			// 
			// argTextBox
			// 
			this.argTextBox.Location = new System.Drawing.Point(88, 78);
			this.argTextBox.Name = "argTextBox";
			this.argTextBox.Size = new System.Drawing.Size(248, 19);
			this.argTextBox.TabIndex = 3;
			this.argTextBox.Text = "";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(96, 112);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(88, 24);
			this.okButton.TabIndex = 5;
			this.okButton.Text = "確認(&O)";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(192, 112);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(88, 24);
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = "キャンセル（&C）";
			// 
			// argButton
			// 
			this.argButton.ImageIndex = 0;
			this.argButton.ImageList = this.imageList1;
			this.argButton.Location = new System.Drawing.Point(344, 78);
			this.argButton.Name = "argButton";
			this.argButton.Size = new System.Drawing.Size(16, 19);
			this.argButton.TabIndex = 9;
			this.argButton.Click += new System.EventHandler(this.argButton_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Teal;
			// 
			// argContextMenu
			// 
			this.argContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.projBinMenuItem,
																							this.projDirMenuItem,
																							this.projNameMenuItem});
			// 
			// projBinMenuItem
			// 
			this.projBinMenuItem.Index = 0;
			this.projBinMenuItem.Text = "%PROJ_BIN%";
			this.projBinMenuItem.Click += new System.EventHandler(this.projBinMenuItem_Click);
			// 
			// projDirMenuItem
			// 
			this.projDirMenuItem.Index = 1;
			this.projDirMenuItem.Text = "%PROJ_DIR%";
			this.projDirMenuItem.Click += new System.EventHandler(this.projDirMenuItem_Click);
			// 
			// projNameMenuItem
			// 
			this.projNameMenuItem.Index = 2;
			this.projNameMenuItem.Text = "%PROJ-NAME%";
			this.projNameMenuItem.Click += new System.EventHandler(this.projNameMenuItem_Click);
			// 
			// ExecuteSettingDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(378, 143);
			this.Controls.Add(this.argButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.argTextBox);
			this.Controls.Add(this.argLabel);
			this.Controls.Add(this.emuButton);
			this.Controls.Add(this.emuTextBox);
			this.Controls.Add(this.emuLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.nameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExecuteSettingDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "コマンド設定";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only a confirmed pick replaces the application path; cancelling the file dialog keeps
		/// the existing text.
		/// </summary>
		private void appButton_Click(object sender, System.EventArgs e)
		{
			DialogResult dr = this.openFileDialog.ShowDialog(this);

			if (dr == DialogResult.OK)
			{
				this.emuTextBox.Text = this.openFileDialog.FileName;
			}
		}

		/// <summary>
		/// Checks the name first and then the application, warns about the first empty one and
		/// keeps the form open; the argument may be empty, and text is not trimmed, so a value of
		/// spaces passes.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			if (this.nameTextBox.Text.Length == 0)
			{
				this.ShowWarningDialog("設定名が入力されていません。");
				return;
			}

			if (this.emuTextBox.Text.Length == 0)
			{
				this.ShowWarningDialog("アプリケーションが入力されていません。");
				return;
			}

			this.isOKButtonClicked = true;
			this.Close();
		}

		private void ShowWarningDialog(string message)
		{
			MessageBox.Show(this, message, "警告" 
				, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Opens the placeholder menu with its top-left corner at the top-left of argButton.
		/// </summary>
		private void argButton_Click(object sender, System.EventArgs e)
		{
			this.argContextMenu.Show(this.argButton, new Point(0,0));
		}

		/// <summary>
		/// Replaces the selected range of the argument text with the token, or inserts it at the
		/// caret when nothing is selected: with text "-jar x", SelectionStart 5 and SelectionLength
		/// 1, pre is "-jar ", post is "" and the result is "-jar %PROJ-BIN%".
		/// </summary>
		private void projBinMenuItem_Click(object sender, System.EventArgs e)
		{
			int startIndex = this.argTextBox.SelectionStart;
			int endIndex = startIndex + this.argTextBox.SelectionLength;

			string str = this.argTextBox.Text;

			string pre = str.Substring(0, startIndex);
			string post = str.Substring(endIndex, str.Length-endIndex);

			this.argTextBox.Text = pre + "%" + "PROJ-BIN" + "%" + post;
		}

		/// <summary>
		/// Same splice as projBinMenuItem_Click, with the PROJ-NAME token.
		/// </summary>
		private void projNameMenuItem_Click(object sender, System.EventArgs e)
		{
			int startIndex = this.argTextBox.SelectionStart;
			int endIndex = startIndex + this.argTextBox.SelectionLength;

			string str = this.argTextBox.Text;

			string pre = str.Substring(0, startIndex);
			string post = str.Substring(endIndex, str.Length-endIndex);

			this.argTextBox.Text = pre + "%" + "PROJ-NAME" + "%" + post;
		}

		/// <summary>
		/// Same splice as projBinMenuItem_Click, with the PROJ-DIR token.
		/// </summary>
		private void projDirMenuItem_Click(object sender, System.EventArgs e)
		{
			int startIndex = this.argTextBox.SelectionStart;
			int endIndex = startIndex + this.argTextBox.SelectionLength;

			string str = this.argTextBox.Text;

			string pre = str.Substring(0, startIndex);
			string post = str.Substring(endIndex, str.Length-endIndex);

			this.argTextBox.Text = pre + "%" + "PROJ-DIR" + "%" + post;
		}

	}
}
