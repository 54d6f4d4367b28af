namespace com.ZensaRo.MIDPBuilder2
{
	public partial class AttributeDialog
	{
		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.mustTabPage = new System.Windows.Forms.TabPage();
			this.mustListView = new System.Windows.Forms.ListView();
			this.mustKeyColumHeader = new System.Windows.Forms.ColumnHeader();
			this.mustValueColumHeader = new System.Windows.Forms.ColumnHeader();
			this.mustEditButton = new System.Windows.Forms.Button();
			this.mayAttTabPage = new System.Windows.Forms.TabPage();
			this.mayListView = new System.Windows.Forms.ListView();
			this.mayKeyColumHeader = new System.Windows.Forms.ColumnHeader();
			this.mayValueColumHeader = new System.Windows.Forms.ColumnHeader();
			this.mayEditButton = new System.Windows.Forms.Button();
			this.userAttTabPage = new System.Windows.Forms.TabPage();
			this.userListView = new System.Windows.Forms.ListView();
			this.userKeyColumHeader = new System.Windows.Forms.ColumnHeader();
			this.userValueColumHeader = new System.Windows.Forms.ColumnHeader();
			this.userAddButton = new System.Windows.Forms.Button();
			this.userEditButton = new System.Windows.Forms.Button();
			this.userDelButton = new System.Windows.Forms.Button();
			this.midletsAttTabPage = new System.Windows.Forms.TabPage();
			this.midletsListView = new System.Windows.Forms.ListView();
			this.midletsKeyColumHeader = new System.Windows.Forms.ColumnHeader();
			this.midletsNameColumHeader = new System.Windows.Forms.ColumnHeader();
			this.midletsIconColumHeader = new System.Windows.Forms.ColumnHeader();
			this.midletsClassColumHeader = new System.Windows.Forms.ColumnHeader();
			this.midletsAddButton = new System.Windows.Forms.Button();
			this.midletsEditButton = new System.Windows.Forms.Button();
			this.midletsDelButton = new System.Windows.Forms.Button();
			this.midletsUpButton = new System.Windows.Forms.Button();
			this.midletsDownButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tabControl.SuspendLayout();
			this.mustTabPage.SuspendLayout();
			this.mayAttTabPage.SuspendLayout();
			this.userAttTabPage.SuspendLayout();
			this.midletsAttTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.mustTabPage);
			this.tabControl.Controls.Add(this.mayAttTabPage);
			this.tabControl.Controls.Add(this.userAttTabPage);
			this.tabControl.Controls.Add(this.midletsAttTabPage);
			this.tabControl.Location = new System.Drawing.Point(8, 8);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(464, 288);
			this.tabControl.TabIndex = 0;
			// 
			// mustTabPage
			// 
			this.mustTabPage.Controls.Add(this.mustListView);
			this.mustTabPage.Controls.Add(this.mustEditButton);
			this.mustTabPage.Location = new System.Drawing.Point(4, 21);
			this.mustTabPage.Name = "mustTabPage";
			this.mustTabPage.Size = new System.Drawing.Size(456, 263);
			this.mustTabPage.TabIndex = 0;
			this.mustTabPage.Text = "必須属性";
			// 
			// mustListView
			// 
			this.mustListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.mustKeyColumHeader,
				this.mustValueColumHeader});
			this.mustListView.FullRowSelect = true;
			this.mustListView.HideSelection = false;
			this.mustListView.Location = new System.Drawing.Point(8, 8);
			this.mustListView.MultiSelect = false;
			this.mustListView.Name = "mustListView";
			this.mustListView.Size = new System.Drawing.Size(440, 216);
			this.mustListView.TabIndex = 0;
			this.mustListView.View = System.Windows.Forms.View.Details;
			this.mustListView.SelectedIndexChanged += new System.EventHandler(this.mustListView_SelectedIndexChanged);
			this.mustListView.DoubleClick += new System.EventHandler(this.mustListView_DoubleClick);
			this.mustListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mustListView_KeyDown);
			// 
			// mustKeyColumHeader
			// 
			this.mustKeyColumHeader.Text = "名前";
			this.mustKeyColumHeader.Width = 160;
			// 
			// mustValueColumHeader
			// 
			this.mustValueColumHeader.Text = "値";
			this.mustValueColumHeader.Width = 260;
			// 
			// mustEditButton
			// 
			this.mustEditButton.Enabled = false;
			this.mustEditButton.Location = new System.Drawing.Point(8, 232);
			this.mustEditButton.Name = "mustEditButton";
			this.mustEditButton.Size = new System.Drawing.Size(80, 24);
			this.mustEditButton.TabIndex = 1;
			this.mustEditButton.Text = "編集";
			this.mustEditButton.Click += new System.EventHandler(this.mustEditButton_Click);
			// 
			// mayAttTabPage
			// 
			this.mayAttTabPage.Controls.Add(this.mayListView);
			this.mayAttTabPage.Controls.Add(this.mayEditButton);
			this.mayAttTabPage.Location = new System.Drawing.Point(4, 21);
			this.mayAttTabPage.Name = "mayAttTabPage";
			this.mayAttTabPage.Size = new System.Drawing.Size(456, 263);
			this.mayAttTabPage.TabIndex = 1;
			this.mayAttTabPage.Text = "任意属性";
			// 
			// mayListView
			// 
			this.mayListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.mayKeyColumHeader,
				this.mayValueColumHeader});
			this.mayListView.FullRowSelect = true;
			this.mayListView.HideSelection = false;
			this.mayListView.Location = new System.Drawing.Point(8, 8);
			this.mayListView.MultiSelect = false;
			this.mayListView.Name = "mayListView";
			this.mayListView.Size = new System.Drawing.Size(440, 216);
			this.mayListView.TabIndex = 0;
			this.mayListView.View = System.Windows.Forms.View.Details;
			this.mayListView.SelectedIndexChanged += new System.EventHandler(this.mayListView_SelectedIndexChanged);
			this.mayListView.DoubleClick += new System.EventHandler(this.mayListView_DoubleClick);
			this.mayListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mayListView_KeyDown);
			// 
			// mayKeyColumHeader
			// 
			this.mayKeyColumHeader.Text = "名前";
			this.mayKeyColumHeader.Width = 160;
			// 
			// mayValueColumHeader
			// 
			this.mayValueColumHeader.Text = "値";
			this.mayValueColumHeader.Width = 260;
			// 
			// mayEditButton
			// 
			this.mayEditButton.Enabled = false;
			this.mayEditButton.Location = new System.Drawing.Point(8, 232);
			this.mayEditButton.Name = "mayEditButton";
			this.mayEditButton.Size = new System.Drawing.Size(80, 24);
			this.mayEditButton.TabIndex = 1;
			this.mayEditButton.Text = "編集";
			this.mayEditButton.Click += new System.EventHandler(this.mayEditButton_Click);
			// 
			// userAttTabPage
			// 
			this.userAttTabPage.Controls.Add(this.userListView);
			this.userAttTabPage.Controls.Add(this.userAddButton);
			this.userAttTabPage.Controls.Add(this.userEditButton);
			this.userAttTabPage.Controls.Add(this.userDelButton);
			this.userAttTabPage.Location = new System.Drawing.Point(4, 21);
			this.userAttTabPage.Name = "userAttTabPage";
			this.userAttTabPage.Size = new System.Drawing.Size(456, 263);
			this.userAttTabPage.TabIndex = 2;
			this.userAttTabPage.Text = "ユーザー定義属性";
			// 
			// userListView
			// 
			this.userListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.userKeyColumHeader,
				this.userValueColumHeader});
			this.userListView.FullRowSelect = true;
			this.userListView.HideSelection = false;
			this.userListView.Location = new System.Drawing.Point(8, 8);
			this.userListView.MultiSelect = false;
			this.userListView.Name = "userListView";
			this.userListView.Size = new System.Drawing.Size(440, 216);
			this.userListView.TabIndex = 0;
			this.userListView.View = System.Windows.Forms.View.Details;
			this.userListView.SelectedIndexChanged += new System.EventHandler(this.userListView_SelectedIndexChanged);
			this.userListView.DoubleClick += new System.EventHandler(this.userListView_DoubleClick);
			this.userListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userListView_KeyDown);
			// 
			// userKeyColumHeader
			// 
			this.userKeyColumHeader.Text = "名前";
			this.userKeyColumHeader.Width = 160;
			// 
			// userValueColumHeader
			// 
			this.userValueColumHeader.Text = "値";
			this.userValueColumHeader.Width = 260;
			// 
			// userAddButton
			// 
			this.userAddButton.Location = new System.Drawing.Point(8, 232);
			this.userAddButton.Name = "userAddButton";
			this.userAddButton.Size = new System.Drawing.Size(80, 24);
			this.userAddButton.TabIndex = 1;
			this.userAddButton.Text = "追加";
			this.userAddButton.Click += new System.EventHandler(this.userAddButton_Click);
			// 
			// userEditButton
			// 
			this.userEditButton.Enabled = false;
			this.userEditButton.Location = new System.Drawing.Point(96, 232);
			this.userEditButton.Name = "userEditButton";
			this.userEditButton.Size = new System.Drawing.Size(80, 24);
			this.userEditButton.TabIndex = 2;
			this.userEditButton.Text = "編集";
			this.userEditButton.Click += new System.EventHandler(this.userEditButton_Click);
			// 
			// userDelButton
			// 
			this.userDelButton.Enabled = false;
			this.userDelButton.Location = new System.Drawing.Point(184, 232);
			this.userDelButton.Name = "userDelButton";
			this.userDelButton.Size = new System.Drawing.Size(80, 24);
			this.userDelButton.TabIndex = 3;
			this.userDelButton.Text = "削除";
			this.userDelButton.Click += new System.EventHandler(this.userDelButton_Click);
			// 
			// midletsAttTabPage
			// 
			this.midletsAttTabPage.Controls.Add(this.midletsListView);
			this.midletsAttTabPage.Controls.Add(this.midletsAddButton);
			this.midletsAttTabPage.Controls.Add(this.midletsEditButton);
			this.midletsAttTabPage.Controls.Add(this.midletsDelButton);
			this.midletsAttTabPage.Controls.Add(this.midletsUpButton);
			this.midletsAttTabPage.Controls.Add(this.midletsDownButton);
			this.midletsAttTabPage.Location = new System.Drawing.Point(4, 21);
			this.midletsAttTabPage.Name = "midletsAttTabPage";
			this.midletsAttTabPage.Size = new System.Drawing.Size(456, 263);
			this.midletsAttTabPage.TabIndex = 3;
			this.midletsAttTabPage.Text = "MIDlet属性";
			// 
			// midletsListView
			// 
			this.midletsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.midletsKeyColumHeader,
				this.midletsNameColumHeader,
				this.midletsIconColumHeader,
				this.midletsClassColumHeader});
			this.midletsListView.FullRowSelect = true;
			this.midletsListView.HideSelection = false;
			this.midletsListView.Location = new System.Drawing.Point(8, 8);
			this.midletsListView.MultiSelect = false;
			this.midletsListView.Name = "midletsListView";
			this.midletsListView.Size = new System.Drawing.Size(440, 216);
			this.midletsListView.TabIndex = 0;
			this.midletsListView.View = System.Windows.Forms.View.Details;
			this.midletsListView.SelectedIndexChanged += new System.EventHandler(this.midletsListView_SelectedIndexChanged);
			this.midletsListView.DoubleClick += new System.EventHandler(this.midletsListView_DoubleClick);
			this.midletsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.midletsListView_KeyDown);
			// 
			// midletsKeyColumHeader
			// 
			this.midletsKeyColumHeader.Text = "キー";
			this.midletsKeyColumHeader.Width = 72;
			// 
			// midletsNameColumHeader
			// 
			this.midletsNameColumHeader.Text = "名前";
			this.midletsNameColumHeader.Width = 104;
			// 
			// midletsIconColumHeader
			// 
			this.midletsIconColumHeader.Text = "アイコン";
			this.midletsIconColumHeader.Width = 104;
			// 
			// midletsClassColumHeader
			// 
			this.midletsClassColumHeader.Text = "クラス";
			this.midletsClassColumHeader.Width = 140;
			// 
			// midletsAddButton
			// 
			this.midletsAddButton.Location = new System.Drawing.Point(8, 232);
			this.midletsAddButton.Name = "midletsAddButton";
			this.midletsAddButton.Size = new System.Drawing.Size(80, 24);
			this.midletsAddButton.TabIndex = 1;
			this.midletsAddButton.Text = "追加";
			this.midletsAddButton.Click += new System.EventHandler(this.midletsAddButton_Click);
			// 
			// midletsEditButton
			// 
			this.midletsEditButton.Enabled = false;
			this.midletsEditButton.Location = new System.Drawing.Point(96, 232);
			this.midletsEditButton.Name = "midletsEditButton";
			this.midletsEditButton.Size = new System.Drawing.Size(80, 24);
			this.midletsEditButton.TabIndex = 2;
			this.midletsEditButton.Text = "編集";
			this.midletsEditButton.Click += new System.EventHandler(this.midletsEditButton_Click);
			// 
			// midletsDelButton
			// 
			this.midletsDelButton.Enabled = false;
			this.midletsDelButton.Location = new System.Drawing.Point(184, 232);
			this.midletsDelButton.Name = "midletsDelButton";
			this.midletsDelButton.Size = new System.Drawing.Size(80, 24);
			this.midletsDelButton.TabIndex = 3;
			this.midletsDelButton.Text = "削除";
			this.midletsDelButton.Click += new System.EventHandler(this.midletsDelButton_Click);
			// 
			// midletsUpButton
			// 
			this.midletsUpButton.Enabled = false;
			this.midletsUpButton.Location = new System.Drawing.Point(272, 232);
			this.midletsUpButton.Name = "midletsUpButton";
			this.midletsUpButton.Size = new System.Drawing.Size(80, 24);
			this.midletsUpButton.TabIndex = 4;
			this.midletsUpButton.Text = "上へ";
			this.midletsUpButton.Click += new System.EventHandler(this.midletsUpButton_Click);
			// 
			// midletsDownButton
			// 
			this.midletsDownButton.Enabled = false;
			this.midletsDownButton.Location = new System.Drawing.Point(360, 232);
			this.midletsDownButton.Name = "midletsDownButton";
			this.midletsDownButton.Size = new System.Drawing.Size(80, 24);
			this.midletsDownButton.TabIndex = 5;
			this.midletsDownButton.Text = "下へ";
			this.midletsDownButton.Click += new System.EventHandler(this.midletsDownButton_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(288, 304);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(88, 24);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "確認(&O)";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(384, 304);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(88, 24);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "キャンセル(&C)";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// AttributeDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(480, 335);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AttributeDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "属性";
			this.Load += new System.EventHandler(this.AttributeDialog_Load);
			this.tabControl.ResumeLayout(false);
			this.mustTabPage.ResumeLayout(false);
			this.mayAttTabPage.ResumeLayout(false);
			this.userAttTabPage.ResumeLayout(false);
			this.midletsAttTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
