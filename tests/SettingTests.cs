/*
 * Tests the settings dialog, the folder picker and the way settings are saved and applied.
 * Settings travel as a SortedList. SetValues fills a SettingDialog, okButton_Click validates it,
 * getSortedList reads the result back, and MainForm.ApplySettings takes it so that a new MainForm
 * exposes it through settingList. Launch entries use keys numbered from 0, and the tests check
 * that the numbering follows screen order after deletes, moves and adds.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.ZensaRo.MIDPBuilder2;
using Xunit;

namespace MIDPBuilder2.Tests
{
	public class SettingTests
	{
		private static SortedList SettingsWithEntries(params string[] names)
		{
			// Each name adds one launch entry on top of the build settings; "cat" at index 0 gives
			// ExecuteApplication-0 = "/usr/bin/cat" and ExecuteArg-0 = "%PROJ-BIN%/cat".
			SortedList settings = TestEnvironment.BuildSettings();
			for (int i = 0; i < names.Length; i++) {
				settings["ExecuteName-" + i] = names[i];
				settings["ExecuteApplication-" + i] = "/usr/bin/" + names[i];
				settings["ExecuteArg-" + i] = "%PROJ-BIN%/" + names[i];
			}
			return settings;
		}

		private static string ClickOK(SettingDialog dialog)
		{
			return TestEnvironment.AnswerMessageBoxes(DialogResult.OK, () => TestEnvironment.Invoke(dialog, "okButton_Click", null, EventArgs.Empty));
		}

		private static string[] Pairs(SortedList list)
		{
			// SortedList keeps its keys sorted, so two lists with the same content give the same
			// array of "key=value" pairs.
			return Enumerable.Range(0, list.Count).Select(i => list.GetKey(i) + "=" + list.GetByIndex(i)).ToArray();
		}

		[Fact]
		public void SettingsSurviveTheDialogASaveAndARestart()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				SortedList settings = SettingsWithEntries("cat", "ls");
				settings["UseRetroGuard"] = bool.TrueString;
				settings["RetroGuardJarPath"] = "/usr/share/java/proguard.jar";
				settings["LINEBREAK2LF4JPHONE"] = bool.TrueString;
				SettingDialog dialog = new SettingDialog();
				dialog.SetValues(settings);
				Assert.Equal("", ClickOK(dialog));
				// The settings can reach the restarted form only through what ApplySettings saved,
				// since the two MainForm instances are separate.
				new MainForm().ApplySettings(dialog.getSortedList());

				MainForm restarted = new MainForm();
				SettingDialog again = new SettingDialog();
				again.SetValues(restarted.settingList);
				Assert.Equal("", ClickOK(again));

				Assert.Equal(Pairs(dialog.getSortedList()), Pairs(again.getSortedList()));
				// JavacOption comes from BuildSettings and must pass through the dialog and the
				// restart unchanged.
				Assert.Equal("--release 8", again.getSortedList()["JavacOption"]);
				Assert.Equal(bool.TrueString, again.getSortedList()["LINEBREAK2LF4JPHONE"]);
				MenuItem runMenuItem = (MenuItem)TestEnvironment.GetField(restarted, "runMenuItem");
				// The Run menu gets one item per launch entry, named by ExecuteName, in index
				// order.
				Assert.Equal(new[] {"cat", "ls"}, runMenuItem.MenuItems.Cast<MenuItem>().Select(item => item.Text));
			}
		}

		[Fact]
		public void DirectoryDialogReturnsTheChosenFolderAfterItCloses()
		{
			DirectorySelectDialog dialog = new DirectorySelectDialog();
			dialog.SelectedPath = TestEnvironment.J2SDKRootPath();
			dialog.Show();
			dialog.Close();

			Assert.Equal(TestEnvironment.J2SDKRootPath(), dialog.SelectedPath);

			// Opening /proc/1 loads the subfolders of its children; its map_files denies access even to root.
			dialog = new DirectorySelectDialog();
			dialog.SelectedPath = "/proc/1";
			dialog.Show();
			Assert.True(((TreeView)TestEnvironment.GetField(dialog, "dirTreeView")).SelectedNode.IsExpanded);
			dialog.Close();

			// A grandchild listed when the folder opened and deleted before its parent expands.
			using (TestEnvironment env = new TestEnvironment()) {
				Directory.CreateDirectory(Path.Combine(env.DirPath, "gone", "sub"));
				dialog = new DirectorySelectDialog();
				dialog.SelectedPath = env.DirPath;
				dialog.Show();
				// sub was listed when the dialog opened but is gone now; expanding its parent must
				// leave the dialog open and the node expanded.
				Directory.Delete(Path.Combine(env.DirPath, "gone", "sub"));
				TreeNode child = ((TreeView)TestEnvironment.GetField(dialog, "dirTreeView")).SelectedNode.Nodes[0];
				child.Expand();
				Assert.True(dialog.Visible && child.IsExpanded);
				dialog.Close();
			}
		}

		[Fact]
		public void LaunchEntriesKeepContiguousKeysInScreenOrderAfterDeleteAndMove()
		{
			SettingDialog dialog = new SettingDialog();
			dialog.SetValues(SettingsWithEntries("a", "b", "c", "d"));
			ListView listView = (ListView)TestEnvironment.GetField(dialog, "executeListView");
			dialog.Show();
			((TabControl)TestEnvironment.GetField(dialog, "mainTabControl")).SelectedIndex = 2;

			// Deleting "b", confirmed with Yes, leaves a, c, d; selecting index 2 ("d") and moving
			// it up gives a, d, c.
			listView.Items[1].Selected = true;
			TestEnvironment.AnswerMessageBoxes(DialogResult.Yes, () => TestEnvironment.Invoke(dialog, "executeDelButton_Click", null, EventArgs.Empty));
			listView.Items[2].Selected = true;
			TestEnvironment.Invoke(dialog, "executeUpButton_Click", null, EventArgs.Empty);
			ClickOK(dialog);

			SortedList saved = dialog.getSortedList();
			Assert.Equal(new[] {"a", "d", "c"}, listView.Items.Cast<ListViewItem>().Select(item => item.Text));
			// After OK the keys are renumbered 0 to 2 in screen order, each name keeps its own
			// application and argument, and the fourth entry's keys are gone.
			Assert.Equal(new[] {"a", "d", "c"}, Enumerable.Range(0, 3).Select(i => saved["ExecuteName-" + i]));
			Assert.Equal("/usr/bin/d", saved["ExecuteApplication-1"]);
			Assert.Equal("%PROJ-BIN%/c", saved["ExecuteArg-2"]);
			Assert.False(saved.ContainsKey("ExecuteName-3"));

			dialog = new SettingDialog();
			dialog.SetValues(SettingsWithEntries("a", "b"));
			listView = (ListView)TestEnvironment.GetField(dialog, "executeListView");
			dialog.Show();
			((TabControl)TestEnvironment.GetField(dialog, "mainTabControl")).SelectedIndex = 2;
			listView.Items[0].Selected = true;
			listView.Items[1].Selected = true;
			// executeAddButton_Click opens an ExecuteSettingDialog modally and returns only once
			// it closes, so the timer fills in and confirms that dialog.
			Timer timer = new Timer();
			timer.Tick += delegate {
				foreach (ExecuteSettingDialog open in Application.OpenForms.OfType<ExecuteSettingDialog>().ToArray()) {
					open.SettingName = "e";
					open.Application = "/usr/bin/e";
					TestEnvironment.Invoke(open, "okButton_Click", null, EventArgs.Empty);
				}
			};
			timer.Start();
			TestEnvironment.Invoke(dialog, "executeAddButton_Click", null, EventArgs.Empty);
			timer.Dispose();
			// With two rows selected before the add, the new entry "e" is appended at index 2 and
			// becomes the only selection.
			Assert.Equal(new[] {2}, listView.SelectedIndices.Cast<int>());
			dialog.Close();
		}

		[Fact]
		public void EmptyJ2SDKPathAndWrongPreverifyNameAreRefused()
		{
			SortedList settings = TestEnvironment.BuildSettings();
			settings["J2SDKRootPath"] = "";
			SettingDialog dialog = new SettingDialog();
			dialog.SetValues(settings);
			Assert.Equal("警告", ClickOK(dialog));
			Assert.False(dialog.IsOKButtonClicked);

			settings = TestEnvironment.BuildSettings();
			// A preverify path whose file is preverify.pdb instead of preverify.exe is refused, as
			// is the empty root path above.
			settings["PreverifyToolPath"] = TestEnvironment.StubPath("preverify.pdb");
			dialog = new SettingDialog();
			dialog.SetValues(settings);
			Assert.Equal("警告", ClickOK(dialog));
			Assert.False(dialog.IsOKButtonClicked);
		}
	}
}
