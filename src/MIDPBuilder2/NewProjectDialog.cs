/*
 * Asks for a new project's name and MIDlet class name; OK closes the form only when both are
 * non-empty, and otherwise a warning box appears while the form stays open. The properties have no
 * setters, so the form always opens blank, and callers read ProjectName and ClassName only once
 * IsOKButtonClicked is true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.ZensaRo.MIDPBuilder2
{
	/// <summary>
	/// 新規プロジェクトの名前とMIDletクラス名を入力するダイアログボックスクラスです。
	/// </summary>
	public class NewProjectDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label projectLabel;
		private System.Windows.Forms.TextBox projectTextBox;
		private System.Windows.Forms.Label classLabel;
		private System.Windows.Forms.TextBox classTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Stays false on cancel or window close, since only the end of okButton_Click sets it.
		/// </summary>
		private bool isOKButtonClicked = false;

		internal bool IsOKButtonClicked
		{
			get
			{
				return this.isOKButtonClicked;
			}
		}

		internal string ProjectName
		{
			get
			{
				return this.projectTextBox.Text;
			}
		}

		internal string ClassName
		{
			get
			{
				return this.classTextBox.Text;
			}
		}

		public NewProjectDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.projectLabel = new System.Windows.Forms.Label();
			this.projectTextBox = new System.Windows.Forms.TextBox();
			this.classLabel = new System.Windows.Forms.Label();
			this.classTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// projectLabel
			// 
			this.projectLabel.Location = new System.Drawing.Point(8, 16);
			this.projectLabel.Name = "projectLabel";
			this.projectLabel.Size = new System.Drawing.Size(96, 16);
			this.projectLabel.TabIndex = 4;
			this.projectLabel.Text = "プロジェクト名";
			// 
			// projectTextBox
			// 
			this.projectTextBox.Location = new System.Drawing.Point(104, 14);
			this.projectTextBox.Name = "projectTextBox";
			this.projectTextBox.Size = new System.Drawing.Size(248, 19);
			this.projectTextBox.TabIndex = 0;
			this.projectTextBox.Text = "";
			// 
			// classLabel
			// 
			this.classLabel.Location = new System.Drawing.Point(8, 48);
			this.classLabel.Name = "classLabel";
			this.classLabel.Size = new System.Drawing.Size(96, 16);
			this.classLabel.TabIndex = 5;
			this.classLabel.Text = "MIDletクラス名";
			// 
			// classTextBox
			// 
			this.classTextBox.Location = new System.Drawing.Point(104, 46);
			this.classTextBox.Name = "classTextBox";
			this.classTextBox.Size = new System.Drawing.Size(248, 19);
			this.classTextBox.TabIndex = 1;
			this.classTextBox.Text = "";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(88, 80);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(88, 24);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "確認(&O)";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(184, 80);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(88, 24);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "キャンセル(&C)";
			// 
			// NewProjectDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(362, 111);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.classTextBox);
			this.Controls.Add(this.classLabel);
			this.Controls.Add(this.projectTextBox);
			this.Controls.Add(this.projectLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewProjectDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "新規プロジェクト";
			this.ResumeLayout(false);

		}
		#endregion

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Project name is checked first, so with both boxes empty only the project warning
			// shows.
			if (this.projectTextBox.Text.Length == 0)
			{
				this.ShowWarningDialog("プロジェクト名が入力されていません。");
				return;
			}

			if (this.classTextBox.Text.Length == 0)
			{
				this.ShowWarningDialog("MIDletクラス名が入力されていません。");
				return;
			}

			// The flag is set before Close so it already holds when the caller regains control.
			this.isOKButtonClicked = true;
			this.Close();
		}

		private void ShowWarningDialog(string message)
		{
			MessageBox.Show(this, message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
