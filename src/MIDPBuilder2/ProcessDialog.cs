/*
 * Shows a fixed-size progress window while a build runs. The owner pushes progress through
 * ProcessValue and status text through Message, and polls IsCancel to learn that the user wants to
 * stop. The cancel button both sets that flag and tells the owning MainForm through doBuildCancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.ZensaRo.MIDPBuilder2
{
	public class ProcessDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar progressBar;
		/// <summary>
		///  必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label messageLabel;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// With no Minimum or Maximum set, the bar keeps its 0 to 100 range, and ProgressBar
		/// rejects values outside it.
		/// </summary>
		internal int ProcessValue {
			set {
				progressBar.Value = value;
			}
		}
		internal string Message {
			set {
				this.messageLabel.Text = value;
			}
		}
		private bool isCancel = false;
		internal bool IsCancel {
			get {
				return this.isCancel;
			}
			set {
				this.isCancel = value;
			}
		}

		public ProcessDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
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
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.messageLabel = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// progressBar
			//
			this.progressBar.Location = new System.Drawing.Point(8, 32);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(200, 16);
			this.progressBar.TabIndex = 0;
			this.progressBar.Value = 100;
			//
			// messageLabel
			//
			this.messageLabel.Location = new System.Drawing.Point(8, 8);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(200, 16);
			this.messageLabel.TabIndex = 1;
			//
			// cancelButton
			//
			this.cancelButton.Location = new System.Drawing.Point(64, 56);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(88, 24);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "キャンセル";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			//
			// ProcessDialog
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(218, 87);
			this.ControlBox = false;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProcessDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Build...";
			this.VisibleChanged += new System.EventHandler(this.ProcessDialog_VisibleChanged);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The button is disabled so the cancel cannot run twice. Any exception from casting Owner
		/// to MainForm or from doBuildCancel is ignored, which leaves only the flag set.
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.isCancel = true;
			this.cancelButton.Enabled = false;
			try {
				MainForm mf = (MainForm)this.Owner;
				mf.doBuildCancel();
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Whenever the dialog is shown again, this re-enables a button that an earlier cancel left
		/// disabled.
		/// </summary>
		private void ProcessDialog_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible) {
				this.cancelButton.Enabled = true;
			}
		}
	}
}
