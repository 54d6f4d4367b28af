/*
 * Collects an attribute name and value in a modal form, and OK closes it only when the name is
 * non-empty and, while the name box is enabled, AttributeManager.DuplicationCheck does not report
 * a clash. Callers prefill Key and Value, may lock the name with IsKeyFieldEnabled, show the form,
 * then read IsOKButtonClicked before using the two properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.ZensaRo.MIDPBuilder2
{
	/// <summary>
	/// 属性の名前と値を入力するダイアログボックスクラスです。
	/// </summary>
	public class NewAttributeDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label keyLabel;
		private System.Windows.Forms.TextBox keyTextBox;
		private System.Windows.Forms.Label valueLabel;
		private System.Windows.Forms.TextBox valueTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Consulted only by the duplicate-name check when OK is pressed.
		/// </summary>
		private AttributeManager attManager;
		/// <summary>
		/// The key the dialog was opened with. Keeping it while editing is not a duplicate.
		/// </summary>
		private string preKey = "";
		/// <summary>
		/// Set only by a validated OK; the cancel button and the window close box leave it false.
		/// </summary>
		private bool isOKButtonClicked = false;

		internal bool IsOKButtonClicked
		{
			get
			{
				return this.isOKButtonClicked;
			}
		}

		/// <summary>
		/// Disabling the name box also turns off the duplicate check in okButton_Click, so a locked
		/// name is accepted as it is.
		/// </summary>
		internal bool IsKeyFieldEnabled
		{
			set
			{
				this.keyTextBox.Enabled = value;
			}
		}

		internal string Key
		{
			get
			{
				return this.keyTextBox.Text;
			}
			set
			{
				this.keyTextBox.Text = value;
				// Remembering the starting name lets an edit that keeps it pass the duplicate
				// check, so Key must be set before the form is shown.
				this.preKey = value;
			}
		}

		internal string Value
		{
			get
			{
				return this.valueTextBox.Text;
			}
			set
			{
				this.valueTextBox.Text = value;
			}
		}

		public NewAttributeDialog(AttributeManager attManager)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			this.attManager = attManager;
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
			this.keyLabel = new System.Windows.Forms.Label();
			this.keyTextBox = new System.Windows.Forms.TextBox();
			this.valueLabel = new System.Windows.Forms.Label();
			this.valueTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// keyLabel
			// 
			this.keyLabel.Location = new System.Drawing.Point(8, 16);
			this.keyLabel.Name = "keyLabel";
			this.keyLabel.Size = new System.Drawing.Size(64, 16);
			this.keyLabel.TabIndex = 4;
			this.keyLabel.Text = "名前";
			// 
			// keyTextBox
			// 
			this.keyTextBox.Location = new System.Drawing.Point(72, 14);
			this.keyTextBox.Name = "keyTextBox";
			this.keyTextBox.Size = new System.Drawing.Size(280, 19);
			this.keyTextBox.TabIndex = 0;
			this.keyTextBox.Text = "";
			// 
			// valueLabel
			// 
			this.valueLabel.Location = new System.Drawing.Point(8, 48);
			this.valueLabel.Name = "valueLabel";
			this.valueLabel.Size = new System.Drawing.Size(64, 16);
			this.valueLabel.TabIndex = 5;
			this.valueLabel.Text = "値";
			// 
			// valueTextBox
			// 
			this.valueTextBox.Location = new System.Drawing.Point(72, 46);
			this.valueTextBox.Name = "valueTextBox";
			this.valueTextBox.Size = new System.Drawing.Size(280, 19);
			this.valueTextBox.TabIndex = 1;
			this.valueTextBox.Text = "";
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
			// NewAttributeDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(362, 111);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.valueTextBox);
			this.Controls.Add(this.valueLabel);
			this.Controls.Add(this.keyTextBox);
			this.Controls.Add(this.keyLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewAttributeDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "属性";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// An empty name is refused, and so is a name that another attribute already has; the
		/// latter only while the name can be edited.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Only the empty string is refused here; a name made of spaces passes this check.
			if (this.keyTextBox.Text.Length == 0)
			{
				this.ShowWarningDialog("名前が入力されていません。");
				return;
			}

			if (this.keyTextBox.Enabled && this.attManager.DuplicationCheck(this.keyTextBox.Text, this.preKey))
			{
				this.ShowWarningDialog("属性 \"" + this.keyTextBox.Text + "\" は既に登録されています。");
				return;
			}

			this.isOKButtonClicked = true;
			// Close runs without setting a DialogResult, so callers learn that OK was accepted
			// only through IsOKButtonClicked.
			this.Close();
		}

		private void ShowWarningDialog(string message)
		{
			MessageBox.Show(this, message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
