/*
 * Edits the JAD attributes of an AttributeManager on four tabs: required, optional, user-defined
 * and MIDlet entries. The constructor copies each of the manager's lists into its ListView. After
 * that, each add, edit, delete or move is written to the manager and to the matching ListView,
 * either by changing the row in place or by rebuilding the MIDlet list from the manager. Values
 * are entered in NewAttributeDialog or NewMIDletAttributeDialog and are applied only when that
 * child dialog reports OK. Because changes reach the manager as soon as a child dialog confirms
 * them, IsOKButtonClicked tells the caller only whether this dialog was closed through OK with
 * every required value filled.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.ZensaRo.MIDPBuilder2
{
	/// <summary>
	/// JADのRoot Attributeを割りあてるダイアログボックスクラスです。
	/// </summary>
	public partial class AttributeDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage mustTabPage;
		private System.Windows.Forms.TabPage mayAttTabPage;
		private System.Windows.Forms.TabPage userAttTabPage;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button userDelButton;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TabPage midletsAttTabPage;
		/// <summary>
		/// The caller's manager, written to directly by every edit handler.
		/// </summary>
		private AttributeManager attManager;
		private System.Collections.ArrayList mustAttList = new ArrayList();
		private System.Collections.ArrayList mayAttList = new ArrayList();
		private System.Windows.Forms.Button userEditButton;
		private System.Windows.Forms.ColumnHeader mustKeyColumHeader;
		private System.Windows.Forms.ColumnHeader mustValueColumHeader;
		private System.Windows.Forms.ColumnHeader mayKeyColumHeader;
		private System.Windows.Forms.ColumnHeader mayValueColumHeader;
		private System.Windows.Forms.ColumnHeader midletsKeyColumHeader;
		private System.Windows.Forms.ListView userListView;
		private System.Windows.Forms.ColumnHeader userKeyColumHeader;
		private System.Windows.Forms.ColumnHeader userValueColumHeader;
		private System.Windows.Forms.ColumnHeader midletsNameColumHeader;
		private System.Windows.Forms.ColumnHeader midletsIconColumHeader;
		private System.Windows.Forms.ColumnHeader midletsClassColumHeader;
		private System.Windows.Forms.ListView mustListView;
		private System.Windows.Forms.ListView mayListView;
		private System.Windows.Forms.ListView midletsListView;
		private System.Windows.Forms.Button mustEditButton;
		private System.Windows.Forms.Button mayEditButton;
		private System.Windows.Forms.Button midletsEditButton;
		private System.Windows.Forms.Button midletsAddButton;
		private System.Windows.Forms.Button midletsDelButton;
		private System.Windows.Forms.Button midletsDownButton;
		private System.Windows.Forms.Button midletsUpButton;
		private System.Windows.Forms.Button userAddButton;
		/// <summary>
		/// Cleared on load and set only after okButton_Click finds no empty required value.
		/// </summary>
		private bool isOKButtonClicked = false;
		internal bool IsOKButtonClicked {
			get {
				return isOKButtonClicked;
			}
		}

		/// <summary>
		/// Fills the four ListViews from the given manager, so it must be called with a manager
		/// whose lists are already populated.
		/// </summary>
		public AttributeDialog(AttributeManager attManager)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			this.attManager = attManager;
			CreateMustList();
			CreateMayList();
			CreateUserList();
			CreateMIDletsList();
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

		private void AttributeDialog_Load(object sender, System.EventArgs e)
		{
			isOKButtonClicked = false;
		}

		/// <summary>
		/// Checks the required rows in order and stops at the first whose value column is empty. It
		/// warns with that key, switches to the first tab, selects the row and returns, leaving the
		/// dialog open and the flag false. For example, if the second of three required rows is
		/// empty, the warning names the second key and the third row is never checked.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			int end = mustListView.Items.Count;
			//MustTabのアイテムに未入力がないかチェック
			for (int i = 0; i < end; i++) {
				ListViewItem item = mustListView.Items[i];
				if (item.SubItems[1].Text.Length < 1) {
					ShowWarningDialog("必須属性 \"" + item.SubItems[0].Text + "\" の値が入力されていません。");
					tabControl.SelectedIndex = 0;
					item.Selected = true;
					return;
				}
			}
			isOKButtonClicked = true;
			Close();
		}

		/// <summary>
		/// Rows follow the order of MUST_TOTAL_ATTRIBUTES, not the SortedList's key order, and each
		/// value is looked up by key. Every listed key must exist in MustAttributeList: IndexOfKey
		/// returns -1 for a missing key, and GetByIndex then throws.
		/// </summary>
		private void CreateMustList() {
			mustListView.Items.Clear();
			SortedList attList = attManager.MustAttributeList;
			for (int i = 0; i < AttributeManager.MUST_TOTAL_ATTRIBUTES.Length; i++) {
				mustListView.Items.Add(new ListViewItem(new string[] {AttributeManager.MUST_TOTAL_ATTRIBUTES[i], (string)attList.GetByIndex(attList.IndexOfKey(AttributeManager.MUST_TOTAL_ATTRIBUTES[i]))}));
			}
		}

		/// <summary>
		/// Same as the required list, keyed by MAY_TOTAL_ATTRIBUTES and read from MayAttributeList,
		/// with the same need for every key to exist.
		/// </summary>
		private void CreateMayList() {
			mayListView.Items.Clear();
			SortedList attList = attManager.MayAttributeList;
			for (int i = 0; i < AttributeManager.MAY_TOTAL_ATTRIBUTES.Length; i++) {
				mayListView.Items.Add(new ListViewItem(new string[] {AttributeManager.MAY_TOTAL_ATTRIBUTES[i], (string)attList.GetByIndex(attList.IndexOfKey(AttributeManager.MAY_TOTAL_ATTRIBUTES[i]))}));
			}
		}

		/// <summary>
		/// Walks the SortedList by index, so rows appear in key order; the IndexOfKey lookup gives
		/// back the same index i.
		/// </summary>
		private void CreateUserList() {
			userListView.Items.Clear();
			SortedList attList = attManager.UserAttributeList;
			int end = attList.Count;
			for (int i = 0; i < end; i++) {
				string key = (string)attList.GetKey(i);
				userListView.Items.Add(new ListViewItem(new string[] { key, (string)attList.GetByIndex(attList.IndexOfKey(key))}));
			}
		}

		/// <summary>
		/// Row positions match the SortedList's key order. The edit, delete and move handlers pass
		/// these row positions to the manager as indices.
		/// </summary>
		private void CreateMIDletsList() {
			midletsListView.Items.Clear();
			SortedList attList = attManager.MIDletsAttributeList;
			int end = attList.Count;
			for (int i = 0; i < end; i++) {
				string key = (string)attList.GetKey(i);
				MIDletsAttribute att = (MIDletsAttribute)attList.GetByIndex(attList.IndexOfKey(key));
				midletsListView.Items.Add(new ListViewItem(new string[] {key, att.name, att.icon, att.cla }));
			}
		}

		/// <summary>
		/// Rebuilds the list, then selects the row at selectedIndex, which must lie inside the
		/// rebuilt list or the indexer throws.
		/// </summary>
		private void CreateMIDletsList(int selectedIndex) {
			CreateMIDletsList();
			midletsListView.Items[selectedIndex].Selected = true;
		}

		private void ShowWarningDialog(string message) {
			MessageBox.Show(this, message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private DialogResult ShowConfirmDialog(string message) {
			return MessageBox.Show(this, message, "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		private void mustListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (mustListView.SelectedItems.Count > 0) {
				mustEditButton.Enabled = true;
			} else {
				mustEditButton.Enabled = false;
			}
		}

		private void mustListView_DoubleClick(object sender, System.EventArgs e)
		{
			mustEditButton_Click(sender, e);
		}

		/// <summary>
		/// The key field is locked because required keys are fixed, so only the value can change.
		/// The row and the manager are updated only when the child dialog reports OK, and the child
		/// dialog is disposed either way.
		/// </summary>
		private void mustEditButton_Click(object sender, System.EventArgs e)
		{
			NewAttributeDialog dialog = new NewAttributeDialog(attManager);
			dialog.IsKeyFieldEnabled = false;

			ListViewItem item = mustListView.SelectedItems[0];
			dialog.Key = item.SubItems[0].Text;
			dialog.Value = item.SubItems[1].Text;
			dialog.ShowDialog(this);
			if (dialog.IsOKButtonClicked) {
				item.SubItems[1].Text = dialog.Value;
				attManager.EditMustAttribute(dialog.Key, dialog.Value);
			}
			dialog.Dispose();
		}

		/// <summary>
		/// Enter opens the editor only when a row is selected.
		/// </summary>
		private void mustListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && mustListView.SelectedItems.Count > 0) {
				mustEditButton_Click(sender, e);
			}		
		}

		private void mayListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (mayListView.SelectedItems.Count > 0) {
				mayEditButton.Enabled = true;
			} else {
				mayEditButton.Enabled = false;
			}
		}

		private void mayListView_DoubleClick(object sender, System.EventArgs e)
		{
			mayEditButton_Click(sender, e);
		}

		private void mayListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && mayListView.SelectedItems.Count > 0) {
				mayEditButton_Click(sender, e);
			}		
		}

		/// <summary>
		/// Same flow as the required tab, written to the manager through EditMayAttribute.
		/// </summary>
		private void mayEditButton_Click(object sender, System.EventArgs e)
		{
			NewAttributeDialog dialog = new NewAttributeDialog(attManager);
			dialog.IsKeyFieldEnabled = false;

			ListViewItem item = mayListView.SelectedItems[0];
			dialog.Key = item.SubItems[0].Text;
			dialog.Value = item.SubItems[1].Text;
			dialog.ShowDialog(this);
			if (dialog.IsOKButtonClicked) {
				item.SubItems[1].Text = dialog.Value;
				attManager.EditMayAttribute(dialog.Key, dialog.Value);
			}
			dialog.Dispose();		
		}

		private void userListView_DoubleClick(object sender, System.EventArgs e)
		{
			userEditButton_Click(sender, e);
		}

		private void userListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (userListView.SelectedItems.Count > 0) {
				userEditButton.Enabled = true;
				userDelButton.Enabled = true;
			} else {
				userEditButton.Enabled = false;
				userDelButton.Enabled = false;
			}
		}

		private void userListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && userListView.SelectedItems.Count > 0) {
				userEditButton_Click(sender, e);
			}			
		}

		/// <summary>
		/// The key field is editable for a new entry. The row is added at the end and selected, but
		/// CreateUserList would place it in key order on a rebuild.
		/// </summary>
		private void userAddButton_Click(object sender, System.EventArgs e)
		{
			NewAttributeDialog dialog = new NewAttributeDialog(attManager);
			dialog.IsKeyFieldEnabled = true;
			dialog.ShowDialog(this);
			if (dialog.IsOKButtonClicked) {
				attManager.AddUserAttribute(dialog.Key, dialog.Value);

				userListView.Items.Add(new ListViewItem(new string[] { dialog.Key, dialog.Value }));  
				userListView.Items[userListView.Items.Count - 1].Selected = true;
			}
			dialog.Dispose();
		}

		/// <summary>
		/// The key field keeps whatever enabled state the child dialog sets. The old key is read
		/// before the dialog is shown, so the manager can find the entry even if the user renamed
		/// it.
		/// </summary>
		private void userEditButton_Click(object sender, System.EventArgs e)
		{
			NewAttributeDialog dialog = new NewAttributeDialog(attManager);
			ListViewItem item = userListView.SelectedItems[0];
			string oldKey = item.SubItems[0].Text;
			dialog.Key = item.SubItems[0].Text;
			dialog.Value = item.SubItems[1].Text;
			dialog.ShowDialog(this);
			if (dialog.IsOKButtonClicked) {
				item.SubItems[0].Text = dialog.Key;
				item.SubItems[1].Text = dialog.Value;
				attManager.EditUserAttribute(oldKey, dialog.Key, dialog.Value);
			}
			dialog.Dispose();
		}

		/// <summary>
		/// Runs only after Yes. It removes the entry from the manager by the row's key, then
		/// removes the row.
		/// </summary>
		private void userDelButton_Click(object sender, System.EventArgs e)
		{
			if (ShowConfirmDialog("削除してもよろしいですか？") == DialogResult.Yes) {
				ListViewItem item = userListView.SelectedItems[0];
				attManager.RemoveUserAttribute(item.SubItems[0].Text);
				userListView.Items.Remove(item);
			}
		}

		/// <summary>
		/// Up is enabled unless the first row is selected, and Down unless the last is. With a
		/// single row, both stay disabled while Edit and Delete are enabled.
		/// </summary>
		private void midletsListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (midletsListView.SelectedItems.Count > 0) {
				midletsEditButton.Enabled = true;
				midletsDelButton.Enabled = true;

				int selectedIndex = midletsListView.SelectedIndices[0];
				if (selectedIndex > 0) {
					midletsUpButton.Enabled = true;
				} else {
					midletsUpButton.Enabled = false;
				}
				if (selectedIndex != midletsListView.Items.Count - 1) {
					midletsDownButton.Enabled = true;
				} else {
					midletsDownButton.Enabled = false;
				}
			} else {
				midletsEditButton.Enabled = false;
				midletsDelButton.Enabled = false;
				midletsUpButton.Enabled = false;
				midletsDownButton.Enabled = false;
			}
		}

		/// <summary>
		/// The manager returns the key it stores for the new entry, and that key fills the first
		/// column. The new row is added at the end and is not selected.
		/// </summary>
		private void midletsAddButton_Click(object sender, System.EventArgs e)
		{
			NewMIDletAttributeDialog dialog = new NewMIDletAttributeDialog();
			dialog.ShowDialog(this);
			if (dialog.IsOKButtonClicked) {
				string key = attManager.AddMIDletsAttribute(dialog.MIDletName, dialog.MIDletIcon, dialog.Class);

				midletsListView.Items.Add(new ListViewItem(new string[] {key, dialog.MIDletName, dialog.MIDletIcon, dialog.Class}));  
			}
			dialog.Dispose();
		}

		/// <summary>
		/// The key column is neither shown in nor changed by the child dialog. The manager finds
		/// the entry by the selected row's position.
		/// </summary>
		private void midletsEditButton_Click(object sender, System.EventArgs e)
		{
			NewMIDletAttributeDialog dialog = new NewMIDletAttributeDialog();
			ListViewItem item = midletsListView.SelectedItems[0];
			dialog.MIDletName = item.SubItems[1].Text;
			dialog.MIDletIcon = item.SubItems[2].Text;
			dialog.Class = item.SubItems[3].Text;
			dialog.ShowDialog(this);
			if (dialog.IsOKButtonClicked) {
				item.SubItems[1].Text = dialog.MIDletName;
				item.SubItems[2].Text = dialog.MIDletIcon;
				item.SubItems[3].Text = dialog.Class;
				attManager.EditMIDletsAttribute(midletsListView.SelectedIndices[0], dialog.MIDletName, dialog.MIDletIcon, dialog.Class);
			}
			dialog.Dispose();
		}

		private void midletsListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && midletsListView.SelectedItems.Count > 0) {
				midletsEditButton_Click(sender, e);
			}
		}

		private void midletsListView_DoubleClick(object sender, System.EventArgs e)
		{
			midletsEditButton_Click(sender, e);
		}

		/// <summary>
		/// After the removal the list is rebuilt from the manager, so the keys shown are whatever
		/// the manager now holds.
		/// </summary>
		private void midletsDelButton_Click(object sender, System.EventArgs e)
		{
			if (ShowConfirmDialog("削除してもよろしいですか？") == DialogResult.Yes) {
				attManager.RemoveMIDletsAttribute(midletsListView.SelectedIndices[0]);
				CreateMIDletsList();
			}
		}

		/// <summary>
		/// SelectedIndices is read again after the move but before the rebuild, so it still gives
		/// the old position. For example, moving row 2 up rebuilds the list and selects row 1. The
		/// button is enabled only when the first row is not selected, so the new index is at least
		/// 0.
		/// </summary>
		private void midletsUpButton_Click(object sender, System.EventArgs e)
		{
			attManager.ColumnMoveMIDletsAttribute(midletsListView.SelectedIndices[0], true);
			CreateMIDletsList(midletsListView.SelectedIndices[0] - 1);
		}

		/// <summary>
		/// Mirror of the up move: moving row 1 down selects row 2. The button is enabled only when
		/// the last row is not selected, so the new index stays inside the list.
		/// </summary>
		private void midletsDownButton_Click(object sender, System.EventArgs e)
		{
			attManager.ColumnMoveMIDletsAttribute(midletsListView.SelectedIndices[0], false);
			CreateMIDletsList(midletsListView.SelectedIndices[0] + 1);
		}
	} //AttributeDialog
}
