/*
 * Exercises AttributeManager without the UI: renumbering and swapping of MIDlet-n rows, which keys
 * go to the JAD or the manifest and with which line ends, how DoParse merges the two files, and
 * DuplicationCheck.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using com.ZensaRo.MIDPBuilder2;
using Xunit;

namespace MIDPBuilder2.Tests
{
	public class AttributeManagerTests
	{
		private static AttributeManager CreateManager(params string[] midletNames)
		{
			// These statics are shared with every other test and must be set before
			// CreateLists4InitValue, which builds MIDlet-1 from them and gives the Hello row seen
			// in the assertions.
			MainForm.PROJECT_NAME = "Hello";
			MainForm.CLASS_NAME = "HelloMIDlet";
			AttributeManager manager = new AttributeManager();
			manager.CreateLists4InitValue();
			foreach (string name in midletNames) {
				manager.AddMIDletsAttribute(name, "/" + name + ".png", name + "MIDlet");
			}
			return manager;
		}

		private static string[] Rows(AttributeManager manager)
		{
			SortedList list = manager.MIDletsAttributeList;
			// Flattens the rows in the SortedList's key order as "MIDlet-n=name", so a renumbering
			// or swap shows up as a changed pairing.
			return Enumerable.Range(0, list.Count).Select(i => list.GetKey(i) + "=" + ((MIDletsAttribute)list.GetByIndex(i)).name).ToArray();
		}

		[Fact]
		public void MIDletRowsAreRenumberedOnRemoveAndSwappedOnMove()
		{
			AttributeManager manager = CreateManager("B", "C", "D");

			// Start is Hello, B, C, D at MIDlet-1 to MIDlet-4; removing index 1 drops B and shifts
			// C and D down to MIDlet-2 and MIDlet-3.
			manager.RemoveMIDletsAttribute(1);
			Assert.Equal(new[] {"MIDlet-1=Hello", "MIDlet-2=C", "MIDlet-3=D"}, Rows(manager));

			// Passing true moves the row at index 2 up, swapping its content with index 1 while
			// the keys stay in place; false moves a row down.
			manager.ColumnMoveMIDletsAttribute(2, true);
			Assert.Equal(new[] {"MIDlet-1=Hello", "MIDlet-2=D", "MIDlet-3=C"}, Rows(manager));

			manager.ColumnMoveMIDletsAttribute(0, false);
			Assert.Equal(new[] {"MIDlet-1=D", "MIDlet-2=Hello", "MIDlet-3=C"}, Rows(manager));
			// Three rows remain, so the next added row is numbered MIDlet-4.
			Assert.Equal("MIDlet-4", manager.AddMIDletsAttribute("E", "", "EMIDlet"));
		}

		[Fact]
		public void JadAndManifestEachGetTheirOwnAttributes()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				AttributeManager manager = CreateManager();
				manager.AddUserAttribute("User-Key", "u");
				manager.EditMayAttribute("MIDlet-Icon", "/icon.png");
				string jadPath = Path.Combine(env.DirPath, "Hello.jad");
				string manifestPath = Path.Combine(env.DirPath, "MANIFEST.MF");

				// With the flags false both files use CRLF line ends, the JAD leaves out
				// MicroEdition-Profile, and the manifest leaves out the MIDlet-Jar keys and the
				// user attribute.
				manager.DoJADWrite(jadPath, false, false);
				manager.DoMANIFESTWrite(manifestPath, false, false, false);
				string jad = File.ReadAllText(jadPath);
				string manifest = File.ReadAllText(manifestPath);
				Assert.Contains("MIDlet-Jar-URL: Hello.jar\r\n", jad);
				Assert.DoesNotContain("MicroEdition-Profile", jad);
				Assert.DoesNotContain("MIDlet-Jar-", manifest);
				Assert.Contains("MicroEdition-Configuration: CLDC-1.0\r\n", manifest);
				Assert.Contains("User-Key: u\r\n", jad);
				Assert.DoesNotContain("User-Key", manifest);
				Assert.Contains("MIDlet-Icon: /icon.png\r\n", manifest);
				Assert.DoesNotContain("MIDlet-Info-URL", manifest);

				manager.EditUserAttribute("User-Key", "User-Key", "値");
				// With the flags true the JAD starts directly with 'M' (no byte-order mark), uses
				// LF only and carries the MicroEdition lines, and the manifest holds the user
				// attribute encoded as UTF-8.
				manager.DoJADWrite(jadPath, true, true, true);
				manager.DoMANIFESTWrite(manifestPath, true, true, true);
				byte[] jadBytes = File.ReadAllBytes(jadPath);
				Assert.Equal((byte)'M', jadBytes[0]);
				Assert.Contains("MicroEdition-Profile: MIDP-1.0\nMicroEdition-Configuration: CLDC-1.0\n", Encoding.UTF8.GetString(jadBytes));
				Assert.Contains("User-Key: 値\n", Encoding.UTF8.GetString(File.ReadAllBytes(manifestPath)));
				Assert.DoesNotContain("\r", Encoding.UTF8.GetString(jadBytes));
			}
		}

		[Fact]
		public void ParseTakesJadValuesFirstAndDropsMalformedMIDletRows()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				string jadPath = Path.Combine(env.DirPath, "Hello.jad");
				string manifestPath = Path.Combine(env.DirPath, "MANIFEST.MF");
				// MIDlet-2 has only two comma fields, so it is dropped; MIDlet-Name and User-Key
				// occur in both files and the JAD value wins, while keys found only in the
				// manifest are still taken.
				File.WriteAllText(jadPath, "MIDlet-1: A, /a.png, AMIDlet\r\nMIDlet-2: B, BMIDlet\r\nMIDlet-Name: FromJad\r\nUser-Key: jad\r\n");
				File.WriteAllText(manifestPath, "MIDlet-Name: FromManifest\r\nMicroEdition-Profile: MIDP-2.0\r\nUser-Key: manifest\r\nOther-Key: other\r\n");

				AttributeManager manager = new AttributeManager();
				manager.DoParse(jadPath, manifestPath);

				Assert.Equal("FromJad", manager.MustAttributeList["MIDlet-Name"]);
				Assert.Equal("MIDP-2.0", manager.MustAttributeList["MicroEdition-Profile"]);
				Assert.Equal("jad", manager.UserAttributeList["User-Key"]);
				Assert.Equal("other", manager.UserAttributeList["Other-Key"]);
				Assert.Equal(new[] {"MIDlet-1=A"}, Rows(manager));
				Assert.False(manager.DoMustAttributeCheck());
			}
		}

		[Fact]
		public void DuplicationCheckIgnoresTheKeyBeingEdited()
		{
			AttributeManager manager = CreateManager();
			manager.AddUserAttribute("User-Key", "u");

			// Any existing key clashes unless it equals the preKey argument; MIDlet-n keys are not
			// reported even when such a row exists.
			Assert.True(manager.DuplicationCheck("User-Key", ""));
			Assert.True(manager.DuplicationCheck("MIDlet-Name", "User-Key"));
			Assert.False(manager.DuplicationCheck("User-Key", "User-Key"));
			Assert.False(manager.DuplicationCheck("MIDlet-1", ""));
		}
	}
}
