/*
 * Collects a MIDlet row's name, icon and class in a modal form that OK closes only when the name
 * and class are non-empty; the icon may stay blank. Callers may prefill all three fields, show the
 * form, then check IsOKButtonClicked before reading MIDletName, MIDletIcon and Class back from the
 * text boxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.ZensaRo.MIDPBuilder2
{
	/// <summary>
	/// MIDlet-n属性の名前、アイコン、クラスを入力するダイアログボックスクラスです。
	/// </summary>
	public class NewMIDletAttributeDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label iconLabel;
		private System.Windows.Forms.TextBox iconTextBox;
		private System.Windows.Forms.Label classLabel;
		private System.Windows.Forms.TextBox classTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set only by a validated OK; cancelling or closing the window leaves it false, which
		/// tells callers to ignore the fields.
		/// </summary>
		private bool isOKButtonClicked = false;

		internal bool IsOKButtonClicked
		{
			get
			{
				return this.isOKButtonClicked;
			}
		}

		internal string MIDletName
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

		internal string MIDletIcon
		{
			get
			{
				return this.iconTextBox.Text;
			}
			set
			{
				this.iconTextBox.Text = value;
			}
		}

		internal string Class
		{
			get
			{
				return this.classTextBox.Text;
			}
			set
			{
				this.classTextBox.Text = value;
			}
		}

		public NewMIDletAttributeDialog()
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
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.iconLabel = new System.Windows.Forms.Label();
			this.iconTextBox = new System.Windows.Forms.TextBox();
			this.classLabel = new System.Windows.Forms.Label();
			this.classTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(8, 16);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(64, 16);
			this.nameLabel.TabIndex = 5;
			this.nameLabel.Text = "名前";
			// 
			// nameTextBox
			// 
			this.nameTextBox.Location = new System.Drawing.Point(72, 14);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(280, 19);
			this.nameTextBox.TabIndex = 0;
			this.nameTextBox.Text = "";
			// 
			// iconLabel
			// 
			this.iconLabel.Location = new System.Drawing.Point(8, 48);
			this.iconLabel.Name = "iconLabel";
			this.iconLabel.Size = new System.Drawing.Size(64, 16);
			this.iconLabel.TabIndex = 6;
			this.iconLabel.Text = "アイコン";
			// 
			// iconTextBox
			// 
			this.iconTextBox.Location = new System.Drawing.Point(72, 46);
			this.iconTextBox.Name = "iconTextBox";
			this.iconTextBox.Size = new System.Drawing.Size(280, 19);
			this.iconTextBox.TabIndex = 1;
			this.iconTextBox.Text = "";
			// 
			// classLabel
			// 
			this.classLabel.Location = new System.Drawing.Point(8, 80);
			this.classLabel.Name = "classLabel";
			this.classLabel.Size = new System.Drawing.Size(64, 16);
			this.classLabel.TabIndex = 7;
			this.classLabel.Text = "クラス";
			// 
			// classTextBox
			// 
			this.classTextBox.Location = new System.Drawing.Point(72, 78);
			this.classTextBox.Name = "classTextBox";
			this.classTextBox.Size = new System.Drawing.Size(280, 19);
			this.classTextBox.TabIndex = 2;
			this.classTextBox.Text = "";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(88, 112);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(88, 24);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "確認(&O)";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(184, 112);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(88, 24);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "キャンセル(&C)";
			// 
			// NewMIDletAttributeDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(362, 143);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.classTextBox);
			this.Controls.Add(this.classLabel);
			this.Controls.Add(this.iconTextBox);
			this.Controls.Add(this.iconLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.nameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewMIDletAttributeDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "MIDlet属性";
			this.ResumeLayout(false);

		}
		#endregion

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Name is checked before class, so with both empty only the name warning appears and
			// the user fixes one field per try.
			if (this.nameTextBox.Text.Length == 0)
			{
				this.ShowWarningDialog("名前が入力されていません。");
				return;
			}

			if (this.classTextBox.Text.Length == 0)
			{
				this.ShowWarningDialog("クラスが入力されていません。");
				return;
			}

			// The icon is never checked, so an empty icon is accepted.
			this.isOKButtonClicked = true;
			this.Close();
		}

		private void ShowWarningDialog(string message)
		{
			MessageBox.Show(this, message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
