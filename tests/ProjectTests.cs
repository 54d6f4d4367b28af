/*
 * Drives MainForm and its dialogs directly, without showing the main window, to check project
 * handling. Creating a project writes its folders and initial JAD and manifest. The open dialog
 * lists only complete projects, and attributes edited through attManager survive a write and a
 * reopen by a fresh MainForm. Each test runs inside a TestEnvironment so the apps folder is
 * temporary, private handlers are reached by reflection, and message boxes are answered from a
 * timer.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.ZensaRo.MIDPBuilder2;
using Xunit;

namespace MIDPBuilder2.Tests
{
	public class ProjectTests
	{
		[Fact]
		public void NewProjectCreatesFoldersAndWritesInitialJadAndManifest()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				MainForm form = new MainForm();
				form.CreateProject("Hello", "HelloMIDlet");

				Assert.True(Directory.Exists(env.ProjectPath("Hello", "src")));
				Assert.True(Directory.Exists(env.ProjectPath("Hello", "res")));
				// The vendor line comes from the logged-in user name, so it is built at run time.
				// Every line ends in CRLF, and Jar-Size starts at 0 before any build.
				string vendor = "MIDlet-Vendor: " + SystemInformation.UserName + "\r\n";
				Assert.Equal("MIDlet-1: Hello, /icon.png, HelloMIDlet\r\nMIDlet-Jar-Size: 0\r\nMIDlet-Jar-URL: Hello.jar\r\nMIDlet-Name: Hello\r\n" + vendor + "MIDlet-Version: 1.0\r\n",
					File.ReadAllText(env.ProjectPath("Hello", "bin", "Hello.jad")));
				Assert.Equal("MIDlet-1: Hello, /icon.png, HelloMIDlet\r\nMIDlet-Name: Hello\r\n" + vendor + "MIDlet-Version: 1.0\r\nMicroEdition-Profile: MIDP-1.0\r\nMicroEdition-Configuration: CLDC-1.0\r\n",
					File.ReadAllText(env.ProjectPath("Hello", "bin", "MANIFEST.MF")));
			}
		}

		[Fact]
		public void OpenDialogListsOnlyProjectsWithJadAndManifest()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				MainForm form = new MainForm();
				ProjectOpenDialog empty = new ProjectOpenDialog();
				// With no projects at all, double-clicking the empty tree must not count as OK.
				TestEnvironment.Invoke(empty, "projectTreeView_DoubleClick", null, EventArgs.Empty);
				Assert.False(empty.IsOKButtonClicked);

				form.CreateProject("Hello", "HelloMIDlet");
				// A folder with a JAD but no MANIFEST.MF is left out, so only "Hello" is listed.
				TestEnvironment.WriteFile(env.ProjectPath("Broken", "bin", "Broken.jad"), "");

				ProjectOpenDialog dialog = new ProjectOpenDialog();
				TreeView tree = (TreeView)TestEnvironment.GetField(dialog, "projectTreeView");

				Assert.Equal(new[] {"Hello"}, tree.Nodes.Cast<TreeNode>().Select(node => node.Text));
				// The node is selected while the dialog is shown, and SelectedProjectName is read
				// only after it closes.
				dialog.Show();
				tree.SelectedNode = tree.Nodes[0];
				dialog.Close();
				Assert.Equal("Hello", dialog.SelectedProjectName);
			}
		}

		[Fact]
		public void EditedAttributesAreReadBackWhenTheProjectIsOpened()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				MainForm form = new MainForm();
				form.CreateProject("Hello", "HelloMIDlet");
				form.attManager.AddUserAttribute("Hello-Key", "値");
				form.attManager.AddMIDletsAttribute("Second", "/second.png", "SecondMIDlet");
				form.attManager.EditMayAttribute("MIDlet-Description", "説明");
				form.WriteProjectFiles();

				// The second form shares only the files written by WriteProjectFiles and the
				// static paths, so every value below is read back from disk.
				MainForm restarted = new MainForm();
				restarted.OpenProject("Hello");

				Assert.Equal("値", restarted.attManager.UserAttributeList["Hello-Key"]);
				Assert.Equal("説明", restarted.attManager.MayAttributeList["MIDlet-Description"]);
				// CreateProject made MIDlet-1, so the added MIDlet is numbered MIDlet-2.
				MIDletsAttribute second = (MIDletsAttribute)restarted.attManager.MIDletsAttributeList["MIDlet-2"];
				Assert.Equal(new[] {"Second", "/second.png", "SecondMIDlet"}, new[] {second.name, second.icon, second.cla});
				Assert.Equal("Hello.jar", restarted.attManager.JAD_URL);
			}
		}

		/// <summary>
		/// Returns the concatenated captions of any message boxes okButton_Click raised, or "" when
		/// none came up.
		/// </summary>
		private static string ClickOK(Form dialog)
		{
			return TestEnvironment.AnswerMessageBoxes(DialogResult.OK, () => TestEnvironment.Invoke(dialog, "okButton_Click", null, EventArgs.Empty));
		}

		[Fact]
		public void NewAttributeDialogRefusesEmptyAndDuplicateKeysButAcceptsAnUnrenamedEdit()
		{
			AttributeManager manager = new AttributeManager();
			manager.AddUserAttribute("Hello-Key", "a");
			manager.AddUserAttribute("Other-Key", "b");
			NewAttributeDialog dialog = new NewAttributeDialog(manager);

			dialog.Key = "";
			Assert.Equal("警告", ClickOK(dialog));
			// Setting Key and then typing another key into keyTextBox is a rename, and renaming
			// onto the existing "Hello-Key" is refused as a duplicate.
			dialog.Key = "Other-Key";
			((TextBox)TestEnvironment.GetField(dialog, "keyTextBox")).Text = "Hello-Key";
			Assert.Equal("警告", ClickOK(dialog));
			Assert.False(dialog.IsOKButtonClicked);

			// With Key and the text both "Hello-Key", the key's own entry does not count as a
			// duplicate, so OK succeeds without a message box.
			dialog.Key = "Hello-Key";
			Assert.Equal("", ClickOK(dialog));
			Assert.True(dialog.IsOKButtonClicked);
		}
	}
}
