/*
 * Gives the tests shared helpers. TestEnvironment points MainForm's static apps folder and
 * settings file into a fresh temporary folder for a using block and deletes the folder on Dispose.
 * Because those paths are static, parallel test runs are disabled. The static helpers reach
 * private members by reflection, answer modal message boxes from a timer, and find the local JDK
 * and the stubs folder for BuildSettings.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using com.ZensaRo.MIDPBuilder2;
using Xunit;

// The program keeps its current project and folders in static members.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MIDPBuilder2.Tests
{
	/// <summary>
	/// A temporary folder that stands beside the program: MainForm's apps folder and settings
	/// file point into it while a test runs.
	/// </summary>
	internal class TestEnvironment : IDisposable
	{
		internal readonly string DirPath = Path.Combine(Path.GetTempPath(), "midpbuilder2-" + Guid.NewGuid().ToString("N"));

		internal TestEnvironment()
		{
			Directory.CreateDirectory(DirPath);
			// Set before any MainForm is created in a test, since the forms use these static
			// paths; Dispose does not reset them, so each test sets them again.
			MainForm.appsDirInfo = new DirectoryInfo(Path.Combine(DirPath, "apps"));
			MainForm.settingFilePath = Path.Combine(DirPath, "MIDPBuilder2.ini");
		}

		public void Dispose()
		{
			Directory.Delete(DirPath, true);
		}

		internal string ProjectPath(params string[] parts)
		{
			return Path.Combine(MainForm.appsDirInfo.FullName, Path.Combine(parts));
		}

		internal static void WriteFile(string path, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text, Encoding.Default);
		}

		internal static object GetField(object target, string name)
		{
			// Only non-public instance fields are found; a wrong name makes GetField return null
			// and the call throw.
			return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		internal static void Invoke(object target, string name, params object[] args)
		{
			// Errors thrown by the invoked handler arrive wrapped in a TargetInvocationException.
			target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
		}

		internal static string Output(MainForm form)
		{
			return ((TextBox)GetField(form, "outputTextBox")).Text;
		}

		/// <summary>
		/// Runs action while message boxes that come up are answered; returns their captions.
		/// </summary>
		internal static string AnswerMessageBoxes(DialogResult answer, Action action)
		{
			StringBuilder captions = new StringBuilder();
			Timer timer = new Timer();
			timer.Interval = 100;
			// A Windows Forms timer ticks through the message loop, which a modal message box
			// keeps running, so the tick can answer the box while action is still blocked inside
			// it. Boxes are matched by the type name MessageBoxForm.
			timer.Tick += delegate {
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) {
					if (form.GetType().Name == "MessageBoxForm") {
						captions.Append(form.Text);
						form.DialogResult = answer;
					}
				}
			};
			timer.Start();
			try {
				action();
			} finally {
				// Stopped in finally so that boxes raised after action returns, or after it
				// throws, are not answered.
				timer.Stop();
				timer.Dispose();
			}
			return captions.ToString();
		}

		internal static string StubPath(string fileName)
		{
			DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			// Walks up from the test binaries' folder to the first ancestor that holds a "stubs"
			// folder.
			while (!Directory.Exists(Path.Combine(dir.FullName, "stubs"))) {
				dir = dir.Parent;
			}
			return Path.Combine(dir.FullName, "stubs", "bin", fileName);
		}

		internal static string J2SDKRootPath()
		{
			// javac is resolved through symlinks, and the JDK root is two levels above it:
			// .../jdk/bin/javac gives .../jdk.
			ProcessStartInfo info = new ProcessStartInfo("sh", "-c \"readlink -f $(which javac)\"");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			Process process = Process.Start(info);
			string javacPath = process.StandardOutput.ReadToEnd().Trim();
			process.WaitForExit();
			return Path.GetDirectoryName(Path.GetDirectoryName(javacPath));
		}

		/// <summary>
		/// The settings this machine's build needs, with the stand-ins of stubs/bin.
		/// </summary>
		internal static SortedList BuildSettings()
		{
			SortedList settings = new SortedList();
			settings["J2SDKRootPath"] = J2SDKRootPath();
			settings["PreverifyToolPath"] = StubPath("preverify.exe");
			settings["ClassPath"] = StubPath("midpapi.jar");
			settings["UseJavacOption"] = bool.TrueString;
			settings["JavacOption"] = "--release 8";
			return settings;
		}
	}
}
