/*
 * Runs full builds through MainForm.DoBuild with the tools from TestEnvironment.BuildSettings and
 * inspects the jar, JAD, KJX and build log. Each test makes a project named Hello in a fresh
 * TestEnvironment, writes one source and one resource, turns on optional steps through settings
 * keys, and checks the files produced and which steps were skipped after a failure or cancel.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using com.ZensaRo.MIDPBuilder2;
using Xunit;

namespace MIDPBuilder2.Tests
{
	public class BuildTests
	{
		/// <summary>
		/// The class's closing brace sits alone on the sixth and last line; other tests edit this
		/// text by exact substrings, so changing its layout shifts their expected line numbers.
		/// </summary>
		private const string MIDLET_SOURCE =
			"import javax.microedition.midlet.MIDlet;\n" +
			"public class HelloMIDlet extends MIDlet {\n" +
			"    protected void startApp() { for (int i = 0; i < 3; i++) { Thread.yield(); } }\n" +
			"    protected void pauseApp() {}\n" +
			"    protected void destroyApp(boolean unconditional) {}\n" +
			"}\n";

		private static MainForm CreateProject(TestEnvironment env, SortedList settings, string source)
		{
			MainForm form = new MainForm();
			// Settings must be applied before CreateProject, and the files are written after it
			// into the project's src and res folders.
			form.ApplySettings(settings);
			form.CreateProject("Hello", "HelloMIDlet");
			TestEnvironment.WriteFile(env.ProjectPath("Hello", "src", "HelloMIDlet.java"), source);
			TestEnvironment.WriteFile(env.ProjectPath("Hello", "res", "data.txt"), "data");
			return form;
		}

		private static string[] JarEntries(string jarPath)
		{
			using (ZipArchive jar = new ZipArchive(File.OpenRead(jarPath))) {
				return jar.Entries.Select(entry => entry.FullName).ToArray();
			}
		}

		/// <summary>
		/// Whether the class's constant pool names the CLDC "StackMap" attribute (javac writes
		/// only "StackMapTable").
		/// </summary>
		private static bool HasStackMap(string jarPath, string entryName)
		{
			using (ZipArchive jar = new ZipArchive(File.OpenRead(jarPath)))
			using (MemoryStream classBytes = new MemoryStream()) {
				jar.GetEntry(entryName).Open().CopyTo(classBytes);
				// Latin-1 maps each byte to one char, so the class can be searched as text; the
				// prefix is a UTF-8 constant-pool tag 1 with two-byte length 8, so a
				// "StackMapTable" entry (length 13) does not match.
				string classText = Encoding.GetEncoding("iso-8859-1").GetString(classBytes.ToArray());
				return classText.Contains("\u0001\u0000\u0008StackMap");
			}
		}

		private static string JadSizeLine(TestEnvironment env)
		{
			// The expected line uses the jar's real byte length with CRLF, so the JAD must be
			// written after the jar is final.
			return "MIDlet-Jar-Size: " + new FileInfo(env.ProjectPath("Hello", "bin", "Hello.jar")).Length + "\r\n";
		}

		[Fact]
		public void BuildPacksClassesAndResourcesAndWritesJarSizeToJad()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				MainForm form = CreateProject(env, TestEnvironment.BuildSettings(), MIDLET_SOURCE);

				Assert.True(form.DoBuild(), TestEnvironment.Output(form));

				string[] entries = JarEntries(env.ProjectPath("Hello", "bin", "Hello.jar"));
				Assert.Contains("HelloMIDlet.class", entries);
				Assert.Contains("data.txt", entries);
				Assert.True(HasStackMap(env.ProjectPath("Hello", "bin", "Hello.jar"), "HelloMIDlet.class"));
				Assert.Contains(JadSizeLine(env), File.ReadAllText(env.ProjectPath("Hello", "bin", "Hello.jad")));
				Assert.EndsWith("ビルドが完了しました。" + Environment.NewLine, TestEnvironment.Output(form));
			}
		}

		[Fact]
		public void CompileErrorStopsBuildBeforeJarWithJavacMessage()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				MainForm form = CreateProject(env, TestEnvironment.BuildSettings(), MIDLET_SOURCE.Replace("{}\n}", "{ int x = ; }\n}"));

				Assert.False(form.DoBuild());

				string output = TestEnvironment.Output(form);
				Assert.Contains("HelloMIDlet.java:5:", output);
				Assert.Contains("javacに失敗しました。", output);
				Assert.DoesNotContain("preverify", output.Substring(output.IndexOf("javacに失敗しました。")));
				Assert.False(File.Exists(env.ProjectPath("Hello", "bin", "Hello.jar")));
			}
		}

		[Fact]
		public void ProGuardKeepsTheMIDletWithItsStackMapAndShrinksTheRest()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				SortedList settings = TestEnvironment.BuildSettings();
				settings["UseRetroGuard"] = bool.TrueString;
				settings["RetroGuardJarPath"] = "/usr/share/java/proguard.jar";
				MainForm form = CreateProject(env, settings, MIDLET_SOURCE);
				// Nothing references Unused, so the shrinker drops it while the MIDlet keeps its
				// StackMap.
				TestEnvironment.WriteFile(env.ProjectPath("Hello", "src", "Unused.java"), "public class Unused {}\n");

				Assert.True(form.DoBuild(), TestEnvironment.Output(form));

				string[] entries = JarEntries(env.ProjectPath("Hello", "bin", "Hello.jar"));
				Assert.Contains("HelloMIDlet.class", entries);
				Assert.DoesNotContain("Unused.class", entries);
				Assert.True(HasStackMap(env.ProjectPath("Hello", "bin", "Hello.jar"), "HelloMIDlet.class"));
				Assert.Contains(JadSizeLine(env), File.ReadAllText(env.ProjectPath("Hello", "bin", "Hello.jad")));
			}
		}

		[Fact]
		public void KJXHoldsJadAndJarWithCRCAndJadGetsProfileAttributes()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				SortedList settings = TestEnvironment.BuildSettings();
				settings["MakeKJX"] = bool.TrueString;
				settings["KJXJarPath"] = TestEnvironment.StubPath("kjxtool.jar");
				settings["CRC4KJX"] = bool.TrueString;
				settings["Attribute2JAD4KJX"] = bool.TrueString;
				MainForm form = CreateProject(env, settings, MIDLET_SOURCE);

				Assert.True(form.DoBuild(), TestEnvironment.Output(form));

				byte[] jad = File.ReadAllBytes(env.ProjectPath("Hello", "bin", "Hello.jad"));
				byte[] jar = File.ReadAllBytes(env.ProjectPath("Hello", "bin", "Hello.jar"));
				byte[] kjx = File.ReadAllBytes(env.ProjectPath("Hello", "bin", "Hello.kjx"));
				// KJX layout is this ASCII header, the JAD bytes, the jar bytes, then a 4-byte
				// CRC; a 300-byte JAD and a 1200-byte jar give a 33-byte header and a 1537-byte
				// file.
				string header = "KJX\nHello.jad " + jad.Length + "\nHello.jar " + jar.Length + "\n";
				Assert.Equal(header, Encoding.ASCII.GetString(kjx, 0, header.Length));
				Assert.Equal(header.Length + jad.Length + jar.Length + 4, kjx.Length);
				uint crc = Crc32(kjx, kjx.Length - 4);
				// The CRC covers every earlier byte and is stored most significant byte first.
				Assert.Equal(new byte[] {(byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc}, kjx.Skip(kjx.Length - 4).ToArray());
				Assert.Contains("MicroEdition-Profile: MIDP-1.0", Encoding.ASCII.GetString(jad));
			}
		}

		/// <summary>
		/// Bit-at-a-time reflected CRC-32: start at all ones, shift each byte through eight steps,
		/// complement at the end; the length argument leaves out the stored trailing CRC.
		/// </summary>
		private static uint Crc32(byte[] data, int length)
		{
			uint crc = 0xFFFFFFFF;
			for (int i = 0; i < length; i++) {
				crc ^= data[i];
				for (int bit = 0; bit < 8; bit++) {
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			return ~crc;
		}

		[Fact]
		public void PreprocessorStepCompilesTheChosenBranch()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				SortedList settings = TestEnvironment.BuildSettings();
				settings["UsePreprocessor"] = bool.TrueString;
				settings["PreprocessorUseCommentSyntax"] = bool.TrueString;
				// The define makes DEBUG true, so the "!(DEBUG)" branch is inactive; the block
				// goes before the only newline followed by a closing brace, which is the class's
				// end.
				string source = "//#define DEBUG\n" + MIDLET_SOURCE.Replace("\n}", "\n//#if !(DEBUG)\n    int mode = 0;\n//#else\n    int mode = 1;\n//#endif\n}");
				MainForm form = CreateProject(env, settings, source);

				Assert.True(form.DoBuild(), TestEnvironment.Output(form));

				// With comment syntax the inactive line is kept but prefixed with //, while the
				// active line stays plain in the tmpsrc copy.
				string preprocessed = File.ReadAllText(env.ProjectPath("Hello", "tmpsrc", "HelloMIDlet.java"), Encoding.Default);
				Assert.Contains("//    int mode = 0;", preprocessed);
				Assert.Contains("\n    int mode = 1;", preprocessed);
				Assert.Contains("HelloMIDlet.class", JarEntries(env.ProjectPath("Hello", "bin", "Hello.jar")));
			}
		}

		[Fact]
		public void PreprocessorErrorStopsBuildWithFileAndLine()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				SortedList settings = TestEnvironment.BuildSettings();
				settings["UsePreprocessor"] = bool.TrueString;
				MainForm form = CreateProject(env, settings, MIDLET_SOURCE + "#endif\n");

				Assert.False(form.DoBuild());

				Assert.Contains("HelloMIDlet.java:(Line 7) ペアになる\"#if\"がありません", TestEnvironment.Output(form));
				Assert.DoesNotContain("javac", TestEnvironment.Output(form));
			}
		}

		[Fact]
		public void CancelEndsTheRunningToolAndSkipsTheRest()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				MainForm form = CreateProject(env, TestEnvironment.BuildSettings(), MIDLET_SOURCE);
				bool result = true;
				// DoBuild blocks, so it runs on another thread while this one waits for "javac" in
				// the log, which means compiling has started, and then cancels.
				Thread buildThread = new Thread(() => result = form.DoBuild());
				buildThread.Start();
				while (!TestEnvironment.Output(form).Contains("javac")) {
					Thread.Sleep(10);
				}

				form.doBuildCancel();
				buildThread.Join();

				Assert.False(result);
				Assert.EndsWith("ビルドをキャンセルしました。" + Environment.NewLine, TestEnvironment.Output(form));
				Assert.False(File.Exists(env.ProjectPath("Hello", "bin", "Hello.jar")));
			}
		}
	}
}
