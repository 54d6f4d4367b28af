/*
 * Edits the build tool settings in a modal form. The caller passes a SortedList of string settings
 * to SetValues, which fills the four tabs. When the user presses OK, okButton_Click checks the
 * paths and rebuilds the output list that getSortedList returns. IsOKButtonClicked tells the
 * caller whether that output is fresh, because Cancel closes without touching it. Run-tool entries
 * are held apart in executeList under the keys Execute-0, Execute-1 and so on, kept in step with
 * the rows of executeListView, and turned into three flat keys per entry only when OK is accepted.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace com.ZensaRo.MIDPBuilder2
{
	/// <summary>
	/// SettingDialog の概要の説明です。
	/// </summary>
	public class SettingDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Flat keys for run-tool entries are built as EXECUTE_SETTING_KEY, then one of the three
		/// prefixes below, then the zero-based position. So entry 0's name is stored under
		/// ExecuteName-0 and its arguments under ExecuteArg-0.
		/// </summary>
		internal const string EXECUTE_SETTING_KEY = "Execute";
		internal const string EXECUTE_NAME = "Name-";
		internal const string EXECUTE_APPLICATION = "Application-";
		internal const string EXECUTE_ARG = "Arg-";

		private System.Windows.Forms.TabControl mainTabControl;
		private System.Windows.Forms.TabPage basicTabPage;
		private System.Windows.Forms.TabPage buildTabPage;
		private System.Windows.Forms.TabPage executeTabPage;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.TextBox classpathTextBox;
		private System.Windows.Forms.TextBox preverifyTextBox;
		private System.Windows.Forms.TextBox j2sdkTextBox;
		private System.Windows.Forms.CheckBox preproCheckBox;
		private System.Windows.Forms.CheckBox javacOptCheckBox;
		private System.Windows.Forms.TextBox retroTextBox;
		private System.Windows.Forms.CheckBox retroCheckBox;
		private System.Windows.Forms.TextBox javacOptTextBox;
		private System.Windows.Forms.Button preverifyPathButton;
		private System.Windows.Forms.Button j2sdkPathButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Button retroPathButton;
		private System.Windows.Forms.Label javacOptLabel;
		private System.Windows.Forms.Label retroGuardPathLabel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.CheckBox att2JadCheckBox;
		private System.Windows.Forms.CheckBox crcCheckBox;
		private System.Windows.Forms.CheckBox kjxCheckBox;
		private System.Windows.Forms.Label kjxPathLabel;
		private System.Windows.Forms.TextBox kjxTextBox;
		private System.Windows.Forms.Button kjxPathButton;
		private System.Windows.Forms.Button executeEditButton;
		private System.Windows.Forms.Button executeDownButton;
		private System.Windows.Forms.Button executeUpButton;
		private System.Windows.Forms.Button executeAddButton;
		private System.Windows.Forms.Button executeDelButton;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TabPage extensionTabPage;
		private System.Windows.Forms.CheckBox uft84JPhoneCheckBox;
		private System.Windows.Forms.ColumnHeader nameColumnHeader;
		private System.Windows.Forms.ListView executeListView;
		private System.Windows.Forms.CheckBox preproCommentCheckBox;
		private System.Windows.Forms.CheckBox manifestJPhoneCheckBox;
		private System.Windows.Forms.CheckBox lfJPhoneCheckBox;
		private System.Windows.Forms.Label label6;

		/// <summary>
		/// Output of the dialog. It is cleared and refilled only when OK passes every check, so
		/// after Cancel it still holds what the last accepted OK left, or nothing on a new
		/// instance.
		/// </summary>
		private SortedList sortedList = new SortedList();
		/// <summary>
		/// Set to true only just before a successful close in okButton_Click. It is reset to false
		/// on each Load, so a reused dialog does not report an earlier OK.
		/// </summary>
		private bool isOKButtonClicked = false;

		internal bool IsOKButtonClicked
		{
			get{ return isOKButtonClicked; }
		}

		/// <summary>
		/// Returns the live list rather than a copy, so the caller sees the values written by the
		/// last accepted OK.
		/// </summary>
		internal SortedList getSortedList()
		{
			return sortedList;
		}

		public SettingDialog()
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
			// The container owns the image list created with it in InitializeComponent.
			if( disposing )
			{
				if (components != null) 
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SettingDialog));
			this.mainTabControl = new System.Windows.Forms.TabControl();
			this.basicTabPage = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.classpathTextBox = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.preverifyPathButton = new System.Windows.Forms.Button();
			this.preverifyTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.j2sdkPathButton = new System.Windows.Forms.Button();
			this.j2sdkTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buildTabPage = new System.Windows.Forms.TabPage();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.retroPathButton = new System.Windows.Forms.Button();
			this.retroGuardPathLabel = new System.Windows.Forms.Label();
			this.retroTextBox = new System.Windows.Forms.TextBox();
			this.retroCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.preproCommentCheckBox = new System.Windows.Forms.CheckBox();
			this.preproCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.javacOptLabel = new System.Windows.Forms.Label();
			this.javacOptCheckBox = new System.Windows.Forms.CheckBox();
			this.javacOptTextBox = new System.Windows.Forms.TextBox();
			this.executeTabPage = new System.Windows.Forms.TabPage();
			this.label6 = new System.Windows.Forms.Label();
			this.executeListView = new System.Windows.Forms.ListView();
			this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.executeDownButton = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.executeUpButton = new System.Windows.Forms.Button();
			this.executeAddButton = new System.Windows.Forms.Button();
			this.executeDelButton = new System.Windows.Forms.Button();
			this.executeEditButton = new System.Windows.Forms.Button();
			this.extensionTabPage = new System.Windows.Forms.TabPage();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.lfJPhoneCheckBox = new System.Windows.Forms.CheckBox();
			this.manifestJPhoneCheckBox = new System.Windows.Forms.CheckBox();
			this.uft84JPhoneCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.att2JadCheckBox = new System.Windows.Forms.CheckBox();
			this.crcCheckBox = new System.Windows.Forms.CheckBox();
			this.kjxCheckBox = new System.Windows.Forms.CheckBox();
			this.kjxPathLabel = new System.Windows.Forms.Label();
			this.kjxTextBox = new System.Windows.Forms.TextBox();
			this.kjxPathButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.mainTabControl.SuspendLayout();
			this.basicTabPage.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.buildTabPage.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.executeTabPage.SuspendLayout();
			this.extensionTabPage.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainTabControl
			// 
			this.mainTabControl.Controls.Add(this.basicTabPage);
			this.mainTabControl.Controls.Add(this.buildTabPage);
			this.mainTabControl.Controls.Add(this.executeTabPage);
			this.mainTabControl.Controls.Add(this.extensionTabPage);
			this.mainTabControl.Location = new System.Drawing.Point(8, 8);
			this.mainTabControl.Name = "mainTabControl";
			this.mainTabControl.SelectedIndex = 0;
			this.mainTabControl.Size = new System.Drawing.Size(392, 344);
			this.mainTabControl.TabIndex = 0;
			// 
			// basicTabPage
			// 
			this.basicTabPage.Controls.Add(this.groupBox4);
			this.basicTabPage.Controls.Add(this.groupBox2);
			this.basicTabPage.Controls.Add(this.groupBox1);
			this.basicTabPage.Location = new System.Drawing.Point(4, 21);
			this.basicTabPage.Name = "basicTabPage";
			this.basicTabPage.Size = new System.Drawing.Size(384, 319);
			this.basicTabPage.TabIndex = 0;
			this.basicTabPage.Text = "基本設定";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.classpathTextBox);
			this.groupBox4.Location = new System.Drawing.Point(8, 216);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(368, 88);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "CLASSPATH";
			// 
			// classpathTextBox
			// 
			this.classpathTextBox.Location = new System.Drawing.Point(8, 40);
			this.classpathTextBox.Name = "classpathTextBox";
			this.classpathTextBox.Size = new System.Drawing.Size(352, 19);
			this.classpathTextBox.TabIndex = 5;
			this.classpathTextBox.Text = "";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.preverifyPathButton);
			this.groupBox2.Controls.Add(this.preverifyTextBox);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Location = new System.Drawing.Point(8, 112);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(368, 88);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Preverify";
			// 
			// preverifyPathButton
			// 
			this.preverifyPathButton.Location = new System.Drawing.Point(336, 37);
			this.preverifyPathButton.Name = "preverifyPathButton";
			this.preverifyPathButton.Size = new System.Drawing.Size(24, 23);
			this.preverifyPathButton.TabIndex = 4;
			this.preverifyPathButton.Text = "...";
			this.preverifyPathButton.Click += new System.EventHandler(this.preverifyPathButton_Click);
			// 
			// preverifyTextBox
			// 
			this.preverifyTextBox.Location = new System.Drawing.Point(64, 38);
			this.preverifyTextBox.Name = "preverifyTextBox";
			this.preverifyTextBox.Size = new System.Drawing.Size(264, 19);
			this.preverifyTextBox.TabIndex = 3;
			this.preverifyTextBox.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "ツールパス";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.j2sdkPathButton);
			this.groupBox1.Controls.Add(this.j2sdkTextBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(368, 88);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "J2SDK";
			// 
			// j2sdkPathButton
			// 
			this.j2sdkPathButton.Location = new System.Drawing.Point(336, 37);
			this.j2sdkPathButton.Name = "j2sdkPathButton";
			this.j2sdkPathButton.Size = new System.Drawing.Size(24, 22);
			this.j2sdkPathButton.TabIndex = 2;
			this.j2sdkPathButton.Text = "...";
			this.j2sdkPathButton.Click += new System.EventHandler(this.j2sdkPathButton_Click);
			// 
			// j2sdkTextBox
			// 
			this.j2sdkTextBox.Location = new System.Drawing.Point(64, 38);
			this.j2sdkTextBox.Name = "j2sdkTextBox";
			this.j2sdkTextBox.Size = new System.Drawing.Size(264, 19);
			this.j2sdkTextBox.TabIndex = 1;
			this.j2sdkTextBox.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "ルートパス";
			// 
			// buildTabPage
			// 
			this.buildTabPage.Controls.Add(this.groupBox6);
			this.buildTabPage.Controls.Add(this.groupBox5);
			this.buildTabPage.Controls.Add(this.groupBox3);
			this.buildTabPage.Location = new System.Drawing.Point(4, 21);
			this.buildTabPage.Name = "buildTabPage";
			this.buildTabPage.Size = new System.Drawing.Size(384, 319);
			this.buildTabPage.TabIndex = 1;
			this.buildTabPage.Text = "ビルド設定";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.retroPathButton);
			this.groupBox6.Controls.Add(this.retroGuardPathLabel);
			this.groupBox6.Controls.Add(this.retroTextBox);
			this.groupBox6.Controls.Add(this.retroCheckBox);
			this.groupBox6.Location = new System.Drawing.Point(8, 216);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(368, 88);
			this.groupBox6.TabIndex = 2;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "ProGuard";
			// 
			// retroPathButton
			// 
			this.retroPathButton.Location = new System.Drawing.Point(336, 53);
			this.retroPathButton.Name = "retroPathButton";
			this.retroPathButton.Size = new System.Drawing.Size(24, 23);
			this.retroPathButton.TabIndex = 7;
			this.retroPathButton.Text = "...";
			this.retroPathButton.Click += new System.EventHandler(this.retroPathButton_Click);
			// 
			// retroGuardPathLabel
			// 
			this.retroGuardPathLabel.Location = new System.Drawing.Point(8, 56);
			this.retroGuardPathLabel.Name = "retroGuardPathLabel";
			this.retroGuardPathLabel.Size = new System.Drawing.Size(56, 16);
			this.retroGuardPathLabel.TabIndex = 1;
			this.retroGuardPathLabel.Text = "ツールパス";
			// 
			// retroTextBox
			// 
			this.retroTextBox.Location = new System.Drawing.Point(64, 54);
			this.retroTextBox.Name = "retroTextBox";
			this.retroTextBox.Size = new System.Drawing.Size(264, 19);
			this.retroTextBox.TabIndex = 6;
			this.retroTextBox.Text = "";
			// 
			// retroCheckBox
			// 
			this.retroCheckBox.Location = new System.Drawing.Point(8, 16);
			this.retroCheckBox.Name = "retroCheckBox";
			this.retroCheckBox.Size = new System.Drawing.Size(352, 24);
			this.retroCheckBox.TabIndex = 5;
			this.retroCheckBox.Text = "ProGuardを使用する";
			this.retroCheckBox.CheckedChanged += new System.EventHandler(this.retroCheckBox_CheckedChanged);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.preproCommentCheckBox);
			this.groupBox5.Controls.Add(this.preproCheckBox);
			this.groupBox5.Location = new System.Drawing.Point(8, 8);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(368, 88);
			this.groupBox5.TabIndex = 0;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "プリプロセッサ";
			// 
			// preproCommentCheckBox
			// 
			this.preproCommentCheckBox.Enabled = false;
			this.preproCommentCheckBox.Location = new System.Drawing.Point(32, 56);
			this.preproCommentCheckBox.Name = "preproCommentCheckBox";
			this.preproCommentCheckBox.Size = new System.Drawing.Size(328, 16);
			this.preproCommentCheckBox.TabIndex = 2;
			this.preproCommentCheckBox.Text = "コメント行指定付き構文(//#)のみを有効にする";
			// 
			// preproCheckBox
			// 
			this.preproCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.preproCheckBox.Location = new System.Drawing.Point(8, 24);
			this.preproCheckBox.Name = "preproCheckBox";
			this.preproCheckBox.Size = new System.Drawing.Size(352, 16);
			this.preproCheckBox.TabIndex = 1;
			this.preproCheckBox.Text = "ビルド時にソースファイルをプリプロセッサで処理をする";
			this.preproCheckBox.CheckedChanged += new System.EventHandler(this.preproCheckBox_CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.javacOptLabel);
			this.groupBox3.Controls.Add(this.javacOptCheckBox);
			this.groupBox3.Controls.Add(this.javacOptTextBox);
			this.groupBox3.Location = new System.Drawing.Point(8, 112);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(368, 88);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "コンパイル";
			// 
			// javacOptLabel
			// 
			this.javacOptLabel.Location = new System.Drawing.Point(8, 48);
			this.javacOptLabel.Name = "javacOptLabel";
			this.javacOptLabel.Size = new System.Drawing.Size(56, 16);
			this.javacOptLabel.TabIndex = 0;
			this.javacOptLabel.Text = "オプション";
			// 
			// javacOptCheckBox
			// 
			this.javacOptCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.javacOptCheckBox.Location = new System.Drawing.Point(8, 16);
			this.javacOptCheckBox.Name = "javacOptCheckBox";
			this.javacOptCheckBox.Size = new System.Drawing.Size(352, 24);
			this.javacOptCheckBox.TabIndex = 3;
			this.javacOptCheckBox.Text = "javacオプションを使用する";
			this.javacOptCheckBox.CheckedChanged += new System.EventHandler(this.javacOptCheckBox_CheckedChanged);
			// 
			// javacOptTextBox
			// 
			this.javacOptTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.javacOptTextBox.Location = new System.Drawing.Point(64, 46);
			this.javacOptTextBox.Name = "javacOptTextBox";
			this.javacOptTextBox.Size = new System.Drawing.Size(296, 19);
			this.javacOptTextBox.TabIndex = 4;
			this.javacOptTextBox.Text = "";
			// 
			// executeTabPage
			// 
			this.executeTabPage.Controls.Add(this.label6);
			this.executeTabPage.Controls.Add(this.executeListView);
			this.executeTabPage.Controls.Add(this.executeDownButton);
			this.executeTabPage.Controls.Add(this.executeUpButton);
			this.executeTabPage.Controls.Add(this.executeAddButton);
			this.executeTabPage.Controls.Add(this.executeDelButton);
			this.executeTabPage.Controls.Add(this.executeEditButton);
			this.executeTabPage.Location = new System.Drawing.Point(4, 21);
			this.executeTabPage.Name = "executeTabPage";
			this.executeTabPage.Size = new System.Drawing.Size(384, 319);
			this.executeTabPage.TabIndex = 2;
			this.executeTabPage.Text = "実行設定";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 8);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(344, 16);
			this.label6.TabIndex = 0;
			this.label6.Text = "登録されている設定";
			// 
			// executeListView
			// 
			this.executeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.nameColumnHeader});
			this.executeListView.FullRowSelect = true;
			this.executeListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.executeListView.HideSelection = false;
			this.executeListView.Location = new System.Drawing.Point(8, 24);
			this.executeListView.Name = "executeListView";
			this.executeListView.Size = new System.Drawing.Size(336, 160);
			this.executeListView.TabIndex = 1;
			this.executeListView.View = System.Windows.Forms.View.Details;
			this.executeListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.executeListView_KeyDown);
			this.executeListView.DoubleClick += new System.EventHandler(this.executeListView_DoubleClick);
			this.executeListView.SelectedIndexChanged += new System.EventHandler(this.executeListView_SelectedIndexChanged);
			// 
			// nameColumnHeader
			// 
			this.nameColumnHeader.Text = "設定名";
			this.nameColumnHeader.Width = 325;
			// 
			// executeDownButton
			// 
			this.executeDownButton.Enabled = false;
			this.executeDownButton.ImageIndex = 1;
			this.executeDownButton.ImageList = this.imageList1;
			this.executeDownButton.Location = new System.Drawing.Point(352, 48);
			this.executeDownButton.Name = "executeDownButton";
			this.executeDownButton.Size = new System.Drawing.Size(24, 23);
			this.executeDownButton.TabIndex = 3;
			this.executeDownButton.Click += new System.EventHandler(this.executeDownButton_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Teal;
			// 
			// executeUpButton
			// 
			this.executeUpButton.Enabled = false;
			this.executeUpButton.ImageIndex = 0;
			this.executeUpButton.ImageList = this.imageList1;
			this.executeUpButton.Location = new System.Drawing.Point(352, 24);
			this.executeUpButton.Name = "executeUpButton";
			this.executeUpButton.Size = new System.Drawing.Size(24, 23);
			this.executeUpButton.TabIndex = 2;
			this.executeUpButton.Click += new System.EventHandler(this.executeUpButton_Click);
			// 
			// executeAddButton
			// 
			this.executeAddButton.Location = new System.Drawing.Point(48, 200);
			this.executeAddButton.Name = "executeAddButton";
			this.executeAddButton.Size = new System.Drawing.Size(88, 23);
			this.executeAddButton.TabIndex = 4;
			this.executeAddButton.Text = "追加";
			this.executeAddButton.Click += new System.EventHandler(this.executeAddButton_Click);
			// 
			// executeDelButton
			// 
			this.executeDelButton.Enabled = false;
			this.executeDelButton.Location = new System.Drawing.Point(240, 200);
			this.executeDelButton.Name = "executeDelButton";
			this.executeDelButton.Size = new System.Drawing.Size(88, 23);
			this.executeDelButton.TabIndex = 6;
			this.executeDelButton.Text = "削除";
			this.executeDelButton.Click += new System.EventHandler(this.executeDelButton_Click);
			// 
			// executeEditButton
			// 
			this.executeEditButton.Enabled = false;
			this.executeEditButton.Location = new System.Drawing.Point(144, 200);
			this.executeEditButton.Name = "executeEditButton";
			this.executeEditButton.Size = new System.Drawing.Size(88, 23);
			this.executeEditButton.TabIndex = 5;
			this.executeEditButton.Text = "編集";
			this.executeEditButton.Click += new System.EventHandler(this.executeEditButton_Click);
			// 
			// extensionTabPage
			// 
			this.extensionTabPage.Controls.Add(this.groupBox8);
			this.extensionTabPage.Controls.Add(this.groupBox7);
			this.extensionTabPage.Location = new System.Drawing.Point(4, 21);
			this.extensionTabPage.Name = "extensionTabPage";
			this.extensionTabPage.Size = new System.Drawing.Size(384, 319);
			this.extensionTabPage.TabIndex = 3;
			this.extensionTabPage.Text = "キャリア拡張設定";
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.lfJPhoneCheckBox);
			this.groupBox8.Controls.Add(this.manifestJPhoneCheckBox);
			this.groupBox8.Controls.Add(this.uft84JPhoneCheckBox);
			this.groupBox8.Location = new System.Drawing.Point(8, 8);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(368, 144);
			this.groupBox8.TabIndex = 0;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "ボーダフォン設定";
			// 
			// lfJPhoneCheckBox
			// 
			this.lfJPhoneCheckBox.Location = new System.Drawing.Point(8, 72);
			this.lfJPhoneCheckBox.Name = "lfJPhoneCheckBox";
			this.lfJPhoneCheckBox.Size = new System.Drawing.Size(352, 16);
			this.lfJPhoneCheckBox.TabIndex = 3;
			this.lfJPhoneCheckBox.Text = "JAD、MANIFESTファイルの改行コードをLF(\\n)にする";
			// 
			// manifestJPhoneCheckBox
			// 
			this.manifestJPhoneCheckBox.Location = new System.Drawing.Point(8, 48);
			this.manifestJPhoneCheckBox.Name = "manifestJPhoneCheckBox";
			this.manifestJPhoneCheckBox.Size = new System.Drawing.Size(352, 16);
			this.manifestJPhoneCheckBox.TabIndex = 2;
			this.manifestJPhoneCheckBox.Text = "MANIFESTファイルにユーザー定義属性を追加する";
			// 
			// uft84JPhoneCheckBox
			// 
			this.uft84JPhoneCheckBox.Location = new System.Drawing.Point(8, 24);
			this.uft84JPhoneCheckBox.Name = "uft84JPhoneCheckBox";
			this.uft84JPhoneCheckBox.Size = new System.Drawing.Size(352, 16);
			this.uft84JPhoneCheckBox.TabIndex = 1;
			this.uft84JPhoneCheckBox.Text = "ビルド時にJAD、MANIFESTファイルをUTF-8に変換する";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.att2JadCheckBox);
			this.groupBox7.Controls.Add(this.crcCheckBox);
			this.groupBox7.Controls.Add(this.kjxCheckBox);
			this.groupBox7.Controls.Add(this.kjxPathLabel);
			this.groupBox7.Controls.Add(this.kjxTextBox);
			this.groupBox7.Controls.Add(this.kjxPathButton);
			this.groupBox7.Location = new System.Drawing.Point(8, 168);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(368, 144);
			this.groupBox7.TabIndex = 1;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "KDDI設定";
			// 
			// att2JadCheckBox
			// 
			this.att2JadCheckBox.Location = new System.Drawing.Point(8, 88);
			this.att2JadCheckBox.Name = "att2JadCheckBox";
			this.att2JadCheckBox.Size = new System.Drawing.Size(352, 24);
			this.att2JadCheckBox.TabIndex = 5;
			this.att2JadCheckBox.Text = "ビルド時にJADファイルに属性を追加する";
			// 
			// crcCheckBox
			// 
			this.crcCheckBox.Location = new System.Drawing.Point(8, 112);
			this.crcCheckBox.Name = "crcCheckBox";
			this.crcCheckBox.Size = new System.Drawing.Size(352, 24);
			this.crcCheckBox.TabIndex = 6;
			this.crcCheckBox.Text = "ビルドしたKJXファイルにCRCチェックバリューを付加する";
			// 
			// kjxCheckBox
			// 
			this.kjxCheckBox.Location = new System.Drawing.Point(8, 24);
			this.kjxCheckBox.Name = "kjxCheckBox";
			this.kjxCheckBox.Size = new System.Drawing.Size(352, 16);
			this.kjxCheckBox.TabIndex = 2;
			this.kjxCheckBox.Text = "ビルド時にKJXファイルを作成する";
			this.kjxCheckBox.CheckedChanged += new System.EventHandler(this.kjxCheckBox_CheckedChanged);
			// 
			// kjxPathLabel
			// 
			this.kjxPathLabel.Location = new System.Drawing.Point(8, 56);
			this.kjxPathLabel.Name = "kjxPathLabel";
			this.kjxPathLabel.Size = new System.Drawing.Size(56, 23);
			this.kjxPathLabel.TabIndex = 3;
			this.kjxPathLabel.Text = "ツールパス";
			// 
			// kjxTextBox
			// 
			this.kjxTextBox.Location = new System.Drawing.Point(64, 54);
			this.kjxTextBox.Name = "kjxTextBox";
			this.kjxTextBox.Size = new System.Drawing.Size(264, 19);
			this.kjxTextBox.TabIndex = 3;
			this.kjxTextBox.Text = "";
			// 
			// kjxPathButton
			// 
			this.kjxPathButton.Location = new System.Drawing.Point(336, 53);
			this.kjxPathButton.Name = "kjxPathButton";
			this.kjxPathButton.Size = new System.Drawing.Size(24, 23);
			this.kjxPathButton.TabIndex = 4;
			this.kjxPathButton.Text = "...";
			this.kjxPathButton.Click += new System.EventHandler(this.kjxPathButton_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(192, 360);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(96, 23);
			this.okButton.TabIndex = 10;
			this.okButton.Text = "確認(&O)";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(296, 360);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(96, 23);
			this.cancelButton.TabIndex = 11;
			this.cancelButton.Text = "キャンセル(&C)";
			// 
			// SettingDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(410, 391);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.mainTabControl);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "環境設定";
			this.Load += new System.EventHandler(this.SettingDialog_Load);
			this.mainTabControl.ResumeLayout(false);
			this.basicTabPage.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.buildTabPage.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.executeTabPage.ResumeLayout(false);
			this.extensionTabPage.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Working copy of the run-tool entries, stored as ExecuteSettingValues under keys of the
		/// form Execute-&lt;row&gt;. The add, delete and move handlers keep the number in each key
		/// equal to the row of the matching list view item, which lets a handler turn
		/// SelectedIndices[0] into a key.
		/// </summary>
		private SortedList executeList = new SortedList();

		/// <summary>
		/// Copies each known key from the caller's list into its control; a missing key resets the
		/// control to empty or unchecked. Flags are compared with bool.TrueString, which matches
		/// the Checked.ToString() text written by okButton_Click, so any other text, even "true" in
		/// lower case, reads as false.
		/// </summary>
		internal void SetValues(SortedList sortedList)
		{
			if(sortedList.Contains("J2SDKRootPath"))
			{
				j2sdkTextBox.Text = (string)sortedList["J2SDKRootPath"];
			}
			else
			{
				j2sdkTextBox.Text = "";
			}

			if(sortedList.Contains("PreverifyToolPath"))
			{
				preverifyTextBox.Text = (string)sortedList["PreverifyToolPath"];
			}
			else
			{
				preverifyTextBox.Text = "";
			}

			if(sortedList.Contains("ClassPath"))
			{
				classpathTextBox.Text = (string)sortedList["ClassPath"];
			}
			else
			{
				classpathTextBox.Text = "";
			}

			// Checking preproCheckBox fires its CheckedChanged handler only when the state
			// changes, and that handler is what enables the comment-syntax box; SetValues never
			// sets that box's Enabled itself.
			if(sortedList.Contains("UsePreprocessor"))
			{
				if(bool.TrueString.Equals(sortedList["UsePreprocessor"].ToString()))
				{
					preproCheckBox.Checked = true;
				}
				else
				{
					preproCheckBox.Checked = false;
				}
			}
			else
			{
				preproCheckBox.Checked = false;
			}

			if(sortedList.Contains("PreprocessorUseCommentSyntax"))
			{
				if(bool.TrueString.Equals(sortedList["PreprocessorUseCommentSyntax"].ToString()))
				{
					preproCommentCheckBox.Checked = true;
				}
				else
				{
					preproCommentCheckBox.Checked = false;
				}
			}
			else
			{
				preproCommentCheckBox.Checked = false;
			}

			// Unlike the preprocessor box, the dependent controls are enabled here directly,
			// because CheckedChanged does not fire when the box already holds the value being
			// assigned.
			if(sortedList.Contains("UseJavacOption"))
			{
				if(bool.TrueString.Equals(sortedList["UseJavacOption"].ToString()))
				{
					javacOptCheckBox.Checked = true;
					javacOptTextBox.Enabled = javacOptCheckBox.Checked;
					javacOptLabel.Enabled = javacOptCheckBox.Checked;
				}
				else
				{
					javacOptCheckBox.Checked = false;
					javacOptTextBox.Enabled = false;
					javacOptLabel.Enabled = false;
				}
			}
			else
			{
				javacOptCheckBox.Checked = false;
				javacOptTextBox.Enabled = false;
				javacOptLabel.Enabled = false;
			}

			if(sortedList.Contains("JavacOption"))
			{
				javacOptTextBox.Text = (string)sortedList["JavacOption"];
			}
			else
			{
				javacOptTextBox.Text = "";
			}

			// The ProGuard path controls follow the flag directly, for the same reason as the
			// javac controls.
			if(sortedList.Contains("UseRetroGuard"))
			{
				bool tempUseRetro = bool.TrueString.Equals(sortedList["UseRetroGuard"].ToString());
				retroCheckBox.Checked = tempUseRetro;
				retroGuardPathLabel.Enabled = tempUseRetro;
				retroPathButton.Enabled = tempUseRetro;
				retroTextBox.Enabled = tempUseRetro;
			}
			else
			{
				retroCheckBox.Checked = false;
				retroGuardPathLabel.Enabled = false;
				retroTextBox.Enabled = false;
				retroPathButton.Enabled = false;
			}

			if(sortedList.Contains("RetroGuardJarPath"))
			{
				retroTextBox.Text = (string)sortedList["RetroGuardJarPath"];
			}
			else
			{
				retroTextBox.Text = "";
			}

			//ソートに使用する番号用
			int index = 0;
			// Entries are read from index 0 upward, and loading stops at the first missing name
			// key, so with names at 0, 1 and 3 only two entries load. Application and Arg are read
			// with the same index; a missing one comes back as null from the SortedList indexer.
			executeList.Clear();

			while(sortedList.Contains(EXECUTE_SETTING_KEY + EXECUTE_NAME + index.ToString()))
			{
				ExecuteSettingValues executeValues = new ExecuteSettingValues();
				executeValues.Name = (string)sortedList[EXECUTE_SETTING_KEY + EXECUTE_NAME + index.ToString()];
				executeValues.Application = (string)sortedList[EXECUTE_SETTING_KEY + EXECUTE_APPLICATION + index.ToString()];
				executeValues.Arg = (string)sortedList[EXECUTE_SETTING_KEY + EXECUTE_ARG + index.ToString()];

				// The entry is stored under the Execute-<n> form that every handler below uses,
				// and its row is appended in the same order, so row n matches key n.
				executeList.Add(EXECUTE_SETTING_KEY + "-" + index.ToString(), executeValues);
				executeListView.Items.Add(executeValues.Name);
				index++;
			}

			if(sortedList.Contains("UTF84JPHONE"))
			{
				if(bool.TrueString.Equals(sortedList["UTF84JPHONE"].ToString()))
				{
					uft84JPhoneCheckBox.Checked = true;
				}
				else
				{
					uft84JPhoneCheckBox.Checked = false;
				}
			}
			else
			{
				uft84JPhoneCheckBox.Checked = false;
			}

			if(sortedList.Contains("USERATTR2MANIFEST4JPHONE"))
			{
				if(bool.TrueString.Equals(sortedList["USERATTR2MANIFEST4JPHONE"].ToString()))
				{
					manifestJPhoneCheckBox.Checked = true;
				}
				else
				{
					manifestJPhoneCheckBox.Checked = false;
				}
			}
			else
			{
				manifestJPhoneCheckBox.Checked = false;
			}

			if(sortedList.Contains("LINEBREAK2LF4JPHONE"))
			{
				if(bool.TrueString.Equals(sortedList["LINEBREAK2LF4JPHONE"].ToString()))
				{
					lfJPhoneCheckBox.Checked = true;
				}
				else
				{
					lfJPhoneCheckBox.Checked = false;
				}
			}
			else
			{
				lfJPhoneCheckBox.Checked = false;
			}

			// The KJX flag controls the path controls and both KDDI option boxes, which are set
			// directly for the same reason as the javac controls.
			if(sortedList.Contains("MakeKJX"))
			{
				bool tempMakeKJX = bool.TrueString.Equals(sortedList["MakeKJX"].ToString());
				kjxCheckBox.Checked = tempMakeKJX;
				kjxPathButton.Enabled = tempMakeKJX;
				kjxPathLabel.Enabled = tempMakeKJX;
				kjxTextBox.Enabled = tempMakeKJX;
				att2JadCheckBox.Enabled = tempMakeKJX;
				crcCheckBox.Enabled = tempMakeKJX;
			}
			else
			{
				kjxCheckBox.Checked = false;
				kjxPathButton.Enabled = false;
				kjxPathLabel.Enabled = false;
				kjxTextBox.Enabled = false;
				att2JadCheckBox.Enabled = false;
				crcCheckBox.Enabled = false;
			}

			if(sortedList.Contains("KJXJarPath"))
			{
				kjxTextBox.Text = (string)sortedList["KJXJarPath"];
			}
			else
			{
				kjxTextBox.Text = "";
			}

			if(sortedList.Contains("Attribute2JAD4KJX"))
			{
				if(bool.TrueString.Equals(sortedList["Attribute2JAD4KJX"].ToString()))
				{
					att2JadCheckBox.Checked = true;
				}
				else
				{
					att2JadCheckBox.Checked = false;
				}
			}
			else
			{
				att2JadCheckBox.Checked = false;
			}

			if(sortedList.Contains("CRC4KJX"))
			{
				if(bool.TrueString.Equals(sortedList["CRC4KJX"].ToString()))
				{
					crcCheckBox.Checked = true;
				}
				else
				{
					crcCheckBox.Checked = false;
				}
			}
			else
			{
				crcCheckBox.Checked = false;
			}
		}

		/// <summary>
		/// The picker starts at the current root only if one has been entered, and the text is
		/// replaced only on OK. The picker is disposed here because ShowDialog does not dispose a
		/// form when it closes.
		/// </summary>
		private void j2sdkPathButton_Click(object sender, System.EventArgs e)
		{
			DirectorySelectDialog directorySelect = new DirectorySelectDialog();

			if(j2sdkTextBox.Text.Length > 0)
			{
				directorySelect.SelectedPath = j2sdkTextBox.Text;
			}

			if(directorySelect.ShowDialog(this) == DialogResult.OK)
			{
				j2sdkTextBox.Text = directorySelect.SelectedPath;
			}

			directorySelect.Dispose();
		}

		/// <summary>
		/// openFileDialog is shared by three path buttons, so each one sets its own filter before
		/// showing it; the chosen file is copied only on OK.
		/// </summary>
		private void preverifyPathButton_Click(object sender, System.EventArgs e)
		{
			openFileDialog.Filter = "実行ファイル (*.exe)|*.exe|すべてのファイル (*.*)|*.*";

			if(openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				preverifyTextBox.Text = openFileDialog.FileName;
			}
		}

		private void retroPathButton_Click(object sender, System.EventArgs e)
		{
			openFileDialog.Filter = "JARファイル (*.jar)|*.jar|すべてのファイル (*.*)|*.*";

			if(openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				retroTextBox.Text = openFileDialog.FileName;
			}
		}

		private void kjxPathButton_Click(object sender, System.EventArgs e)
		{
			openFileDialog.Filter = "JARファイル (*.jar)|*.jar|すべてのファイル (*.*)|*.*";

			if(openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				kjxTextBox.Text = openFileDialog.FileName;
			}
		}

		/// <summary>
		/// Keeps the option text box and label enabled exactly when the box is checked, which is
		/// the only state in which okButton_Click checks that text.
		/// </summary>
		private void javacOptCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			javacOptTextBox.Enabled = javacOptCheckBox.Checked;
			javacOptLabel.Enabled = javacOptCheckBox.Checked;
		}

		private void retroCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			retroGuardPathLabel.Enabled = retroCheckBox.Checked;
			retroTextBox.Enabled = retroCheckBox.Checked;
			retroPathButton.Enabled = retroCheckBox.Checked;
		}

		private void kjxCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			kjxPathLabel.Enabled = kjxCheckBox.Checked;
			kjxTextBox.Enabled = kjxCheckBox.Checked;
			kjxPathButton.Enabled = kjxCheckBox.Checked;
			att2JadCheckBox.Enabled = kjxCheckBox.Checked;
			crcCheckBox.Enabled = kjxCheckBox.Checked;
		}

		/// <summary>
		/// The checks run top to bottom and stop at the first problem. Each one warns, switches to
		/// the tab that holds the field (0 basic, 1 build, 3 carrier), focuses the field and
		/// returns without closing. Only when every check passes is sortedList rebuilt and the
		/// dialog closed.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			if(j2sdkTextBox.Text.Length < 1)
			{
				ShowWarningDialog("J2SDKのパスが指定されていません。");
				mainTabControl.SelectedIndex = 0;
				j2sdkTextBox.Focus();
				return;
			}

			// The J2SDK root is accepted only if the subdirectory named MainForm.j2SDKToolDirName
			// exists under it; the root existing on its own is not enough.
			DirectoryInfo j2sdkRootDir = new DirectoryInfo(j2sdkTextBox.Text + Path.DirectorySeparatorChar + MainForm.j2SDKToolDirName);
			if(j2sdkRootDir.Exists == false)
			{
				ShowWarningDialog("J2SDKのパスが無効です。");
				mainTabControl.SelectedIndex = 0;
				j2sdkTextBox.Focus();
				j2sdkTextBox.SelectAll();
				return;
			}

			if(preverifyTextBox.Text.Length < 1)
			{
				ShowWarningDialog("Preverifyツールのパスが指定されていません。");
				mainTabControl.SelectedIndex = 0;
				preverifyTextBox.Focus();
				return;
			}

			// Requires the path to end with MainForm.preverifyToolName: its last occurrence must
			// start exactly name-length characters before the end. For a 30-character path and a
			// 12-character name, the match must start at 18; a copy of the name earlier in the
			// path does not count.
			if(!(preverifyTextBox.Text.LastIndexOf(MainForm.preverifyToolName) == preverifyTextBox.Text.Length - MainForm.preverifyToolName.Length))
			{
				ShowWarningDialog("Preverifyツールのファイル名は\"" + MainForm.preverifyToolName + "\"です。");
				mainTabControl.SelectedIndex = 0;
				preverifyTextBox.Focus();
				preverifyTextBox.SelectAll();
				return;
			}

			// The existence check comes after the name check, so a wrong file name is reported
			// even when that file exists.
			FileInfo preverifyTool = new FileInfo(preverifyTextBox.Text);
			if(preverifyTool.Exists == false)
			{
				ShowWarningDialog("Preverifyツールのパスが無効です。");
				mainTabControl.SelectedIndex = 0;
				preverifyTextBox.Focus();
				preverifyTextBox.SelectAll();
				return;
			}

			if(classpathTextBox.Text.Length < 1)
			{
				ShowWarningDialog("クラスパスが指定されていません。\nMIDPのクラスライブラリへのクラスパスは必須です。");
				mainTabControl.SelectedIndex = 0;
				classpathTextBox.Focus();
				return;
			}

			// javac options, ProGuard and KJX are checked only when their boxes are on. When a box
			// is off, whatever text its field holds is still saved below without any check.
			if(javacOptCheckBox.Checked && javacOptTextBox.Text.Length < 1)
			{
				ShowWarningDialog("javacオプションが指定されていません。");
				mainTabControl.SelectedIndex = 1;
				javacOptTextBox.Focus();
				return;
			}

			if(retroCheckBox.Checked)
			{
				if(retroTextBox.Text.Length < 1)
				{
					ShowWarningDialog("ProGuardのパスが指定されていません。");
					mainTabControl.SelectedIndex = 1;
					retroTextBox.Focus();
					return;
				}

				if(!(retroTextBox.Text.LastIndexOf(MainForm.retroGuardJARName) == retroTextBox.Text.Length - MainForm.retroGuardJARName.Length))
				{
					ShowWarningDialog("ProGuardのファイル名は\"" + MainForm.retroGuardJARName + "\"です。");
					mainTabControl.SelectedIndex = 1;
					retroTextBox.Focus();
					retroTextBox.SelectAll();
					return;
				}

				FileInfo retroTool = new FileInfo(retroTextBox.Text);
				if(retroTool.Exists == false)
				{
					ShowWarningDialog("ProGuardのパスが無効です。");
					mainTabControl.SelectedIndex = 1;
					retroTextBox.Focus();
					retroTextBox.SelectAll();
					return;
				}
			}

			if(kjxCheckBox.Checked)
			{
				if(kjxTextBox.Text.Length < 1)
				{
					ShowWarningDialog("KJXツールのパスが指定されていません。");
					mainTabControl.SelectedIndex = 3;
					kjxTextBox.Focus();
					return;
				}

				if(!(kjxTextBox.Text.LastIndexOf(MainForm.kjxToolJARName) == kjxTextBox.Text.Length - MainForm.kjxToolJARName.Length))
				{
					ShowWarningDialog("KJXツールのファイル名は\"" + MainForm.kjxToolJARName + "\"です。");
					mainTabControl.SelectedIndex = 3;
					kjxTextBox.Focus();
					kjxTextBox.SelectAll();
					return;
				}

				FileInfo kjxTool = new FileInfo(kjxTextBox.Text);
				if(kjxTool.Exists == false)
				{
					ShowWarningDialog("KJXツールのパスが無効です。");
					mainTabControl.SelectedIndex = 3;
					kjxTextBox.Focus();
					kjxTextBox.SelectAll();
					return;
				}
			}

			// Cleared first because SortedList.Add throws on a key that is already present, and an
			// earlier accepted OK on the same instance leaves its keys here.
			sortedList.Clear();
			sortedList.Add("J2SDKRootPath", j2sdkTextBox.Text);
			sortedList.Add("PreverifyToolPath", preverifyTextBox.Text);
			sortedList.Add("ClassPath", classpathTextBox.Text);

			sortedList.Add("UsePreprocessor", preproCheckBox.Checked.ToString());
			sortedList.Add("PreprocessorUseCommentSyntax", preproCommentCheckBox.Checked.ToString());

			sortedList.Add("UseJavacOption", javacOptCheckBox.Checked.ToString());
			sortedList.Add("JavacOption", javacOptTextBox.Text);

			sortedList.Add("UseRetroGuard", retroCheckBox.Checked.ToString());
			sortedList.Add("RetroGuardJarPath", retroTextBox.Text);

			// Turns each entry into three keys numbered by its position. It reads Execute-0 to
			// Execute-(Count-1) by number rather than by SortedList order, which matters because
			// string keys sort Execute-10 before Execute-2.
			int count = executeList.Count;
			for(int i= 0; i < count; i++)
			{
				ExecuteSettingValues executeValues = (ExecuteSettingValues)executeList[EXECUTE_SETTING_KEY + "-" + i.ToString()];

				sortedList.Add(EXECUTE_SETTING_KEY + EXECUTE_NAME + i.ToString(), executeValues.Name);
				sortedList.Add(EXECUTE_SETTING_KEY + EXECUTE_APPLICATION + i.ToString(), executeValues.Application);
				sortedList.Add(EXECUTE_SETTING_KEY + EXECUTE_ARG + i.ToString(), executeValues.Arg);
			}

			sortedList.Add("UTF84JPHONE", uft84JPhoneCheckBox.Checked.ToString());
			sortedList.Add("USERATTR2MANIFEST4JPHONE", manifestJPhoneCheckBox.Checked.ToString());
			sortedList.Add("LINEBREAK2LF4JPHONE", lfJPhoneCheckBox.Checked.ToString());

			sortedList.Add("MakeKJX", kjxCheckBox.Checked.ToString());
			sortedList.Add("KJXJarPath", kjxTextBox.Text);
			sortedList.Add("Attribute2JAD4KJX", att2JadCheckBox.Checked.ToString());
			sortedList.Add("CRC4KJX", crcCheckBox.Checked.ToString());

			// The flag is set before Close, so the caller sees true after ShowDialog returns only
			// when this path was taken.
			isOKButtonClicked = true;
			this.Close();
		}

		/// <summary>
		/// Every check failure goes through this modal warning, which the user must dismiss before
		/// focus moves to the field.
		/// </summary>
		private void ShowWarningDialog(string message)
		{
			MessageBox.Show(this, message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Runs each time the form is shown, so a reused instance opens on the first tab with the
		/// OK flag cleared.
		/// </summary>
		private void SettingDialog_Load(object sender, System.EventArgs e)
		{
			mainTabControl.SelectedIndex = 0;
			isOKButtonClicked = false;
		}

		/// <summary>
		/// The new entry gets the key Execute-&lt;Count&gt;, which is the next free number because
		/// delete renumbers the later keys so they stay in sequence. With three entries, the new
		/// one is Execute-3 and becomes row 3.
		/// </summary>
		private void executeAddButton_Click(object sender, System.EventArgs e)
		{
			ExecuteSettingDialog executeSettingDialog = new ExecuteSettingDialog();

			executeSettingDialog.ShowDialog(this);

			if(executeSettingDialog.IsOKButtonClicked)
			{
				ExecuteSettingValues executeValue = new ExecuteSettingValues();

				executeValue.Name = executeSettingDialog.SettingName;
				executeValue.Application = executeSettingDialog.Application;
				executeValue.Arg = executeSettingDialog.Arg;

				executeList.Add(EXECUTE_SETTING_KEY + "-" + executeList.Count.ToString(), executeValue);
				executeListView.Items.Add(executeSettingDialog.SettingName);

				// Index 0 is cleared on each pass because SelectedIndices shrinks as items are
				// deselected. The new last row is then selected, which updates the buttons through
				// SelectedIndexChanged.
				int count = executeListView.SelectedIndices.Count;
				for(int i=0; i < count; i++)
				{
					executeListView.Items[executeListView.SelectedIndices[0]].Selected = false;
				}
				executeListView.Items[executeListView.Items.Count - 1].Selected = true;
			}
			executeSettingDialog.Dispose();
		}

		/// <summary>
		/// Turns the first selected row into its key and fills the sub-dialog from that entry. On
		/// OK, it copies the edited fields back and renames the row.
		/// </summary>
		private void executeEditButton_Click(object sender, System.EventArgs e)
		{
			ExecuteSettingDialog executeSettingDialog = new ExecuteSettingDialog();

			string no = EXECUTE_SETTING_KEY + "-" + executeListView.SelectedIndices[0].ToString();
			ExecuteSettingValues editValue = (ExecuteSettingValues)executeList[no];

			executeSettingDialog.SettingName = editValue.Name;
			executeSettingDialog.Application = editValue.Application;
			executeSettingDialog.Arg = editValue.Arg;
			
			executeSettingDialog.ShowDialog(this);

			if(executeSettingDialog.IsOKButtonClicked)
			{
				editValue.Name = executeSettingDialog.SettingName;
				editValue.Application = executeSettingDialog.Application;
				editValue.Arg = executeSettingDialog.Arg;

				// Stores editValue back under the same key, so the entry's key and its position in
				// the list stay the same.
				executeList.SetByIndex(executeList.IndexOfKey(no), editValue);
				executeListView.Items[executeListView.SelectedIndices[0]].Text = executeSettingDialog.SettingName;
			}
			executeSettingDialog.Dispose();
		}

		/// <summary>
		/// Removes the entry and its row, then moves each later key down by one so the keys match
		/// the rows again. Deleting row 1 of four moves Execute-2 to Execute-1 and Execute-3 to
		/// Execute-2.
		/// </summary>
		private void executeDelButton_Click(object sender, System.EventArgs e)
		{
			if(ShowConfirmDialog("削除してもよろしいですか？") == DialogResult.Yes)
			{
				int selectIndex = executeListView.SelectedIndices[0];
				executeList.Remove(EXECUTE_SETTING_KEY + "-" + selectIndex.ToString());

				executeListView.Items.RemoveAt(selectIndex);

				//削除した項目が末尾以外の場合、削除した項目以降の項目のキーを再振り分けする
				if(executeListView.Items.Count > selectIndex)
				{
					// Runs after RemoveAt, so Items.Count is already the new count and the loop
					// ends once the old last key has been moved.
					for(int i=selectIndex; i < executeListView.Items.Count; i++)
					{
						string deleteKey = EXECUTE_SETTING_KEY + "-" + (i+1).ToString();
						string newKey = EXECUTE_SETTING_KEY + "-" + i.ToString();

						// Remove comes before Add because Add throws if newKey still exists;
						// newKey was freed by the previous pass or by the removal above.
						ExecuteSettingValues values = (ExecuteSettingValues)executeList[deleteKey];
						executeList.Remove(deleteKey);
						executeList.Add(newKey, values);
					}
				}
			}
		}

		/// <summary>
		/// Edit and delete need a selection. Up is enabled unless the first selected row is row 0,
		/// and down unless it is the last row, so the move handlers are not reachable at either
		/// end.
		/// </summary>
		private void executeListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(executeListView.SelectedItems.Count > 0)
			{
				executeEditButton.Enabled = true;
				executeDelButton.Enabled = true;

				int selectIndex = executeListView.SelectedIndices[0];
				if(selectIndex != 0)
				{
					executeUpButton.Enabled = true;
				}
				else
				{
					executeUpButton.Enabled = false;
				}

				if(selectIndex != executeListView.Items.Count - 1)
				{
					executeDownButton.Enabled = true;
				}
				else
				{
					executeDownButton.Enabled = false;
				}

			}
			else
			{
				executeEditButton.Enabled = false;
				executeDelButton.Enabled = false;
				executeUpButton.Enabled = false;
				executeDownButton.Enabled = false;
			}
		}

		/// <summary>
		/// Double-click opens the same edit flow as the Edit button.
		/// </summary>
		private void executeListView_DoubleClick(object sender, System.EventArgs e)
		{
			executeEditButton_Click(sender, e);
		}

		private void executeListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter opens the editor only when a row is selected.
			if(e.KeyCode == Keys.Enter)
			{
				if(executeListView.SelectedItems.Count > 0)
				{
					executeEditButton_Click(sender, e);
				}
			}
		}

		/// <summary>
		/// Moves the selected entry up by swapping the two row texts and the values stored under
		/// their keys. The keys themselves stay put, so key n still matches row n. Selecting the
		/// new row before clearing the old one fires SelectedIndexChanged, which re-evaluates the
		/// up and down buttons for row upIndex-1.
		/// </summary>
		private void executeUpButton_Click(object sender, System.EventArgs e)
		{
			int upIndex = executeListView.SelectedIndices[0];

			string temp = executeListView.Items[upIndex].Text;
			string temp2 = executeListView.Items[upIndex - 1].Text;

			executeListView.Items[upIndex].Text = temp2;
			executeListView.Items[upIndex - 1].Text = temp;

			executeListView.Items[upIndex - 1].Selected = true;
			executeListView.Items[upIndex].Selected = false;

			string key1 = EXECUTE_SETTING_KEY + "-" + upIndex.ToString();
			string key2 = EXECUTE_SETTING_KEY + "-" + (upIndex - 1).ToString();

			ExecuteSettingValues val1 = (ExecuteSettingValues)executeList[key1];
			ExecuteSettingValues val2 = (ExecuteSettingValues)executeList[key2];

			executeList.SetByIndex(executeList.IndexOfKey(key1), val2);
			executeList.SetByIndex(executeList.IndexOfKey(key2), val1);
		}

		/// <summary>
		/// Mirror of the up handler using downIndex+1. The down button is disabled on the last row,
		/// so that row exists when this runs.
		/// </summary>
		private void executeDownButton_Click(object sender, System.EventArgs e)
		{
			int downIndex = executeListView.SelectedIndices[0];

			string temp = executeListView.Items[downIndex].Text;
			string temp2 = executeListView.Items[downIndex + 1].Text;

			executeListView.Items[downIndex].Text = temp2;
			executeListView.Items[downIndex + 1].Text = temp;

			executeListView.Items[downIndex + 1].Selected = true;
			executeListView.Items[downIndex].Selected = false;

			string key1 = EXECUTE_SETTING_KEY + "-" + downIndex.ToString();
			string key2 = EXECUTE_SETTING_KEY + "-" + (downIndex + 1).ToString();

			ExecuteSettingValues val1 = (ExecuteSettingValues)executeList[key1];
			ExecuteSettingValues val2 = (ExecuteSettingValues)executeList[key2];

			executeList.SetByIndex(executeList.IndexOfKey(key1), val2);
			executeList.SetByIndex(executeList.IndexOfKey(key2), val1);
		}

		/// <summary>
		/// Returns the user's Yes or No, so the caller acts only on Yes.
		/// </summary>
		private DialogResult ShowConfirmDialog(string message)
		{
			return MessageBox.Show(this, message, "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		/// <summary>
		/// The comment-only syntax option applies only while the preprocessor is on, so its box is
		/// enabled exactly when preproCheckBox is checked. Its checked state is kept, and still
		/// saved, while it is disabled.
		/// </summary>
		private void preproCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(preproCheckBox.Checked)
			{
				preproCommentCheckBox.Enabled = true;
			}
			else
			{
				preproCommentCheckBox.Enabled = false;
			}
		}
	}
}
