/*
 * Checks the launch entries behind the Run menu. Settings with ExecuteName-n, ExecuteApplication-n
 * and ExecuteArg-n keys are applied to MainForm, and DoExecute(n) starts that program for the
 * current project.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using com.ZensaRo.MIDPBuilder2;
using Xunit;

namespace MIDPBuilder2.Tests
{
	public class RunTests
	{
		[Fact]
		public void LaunchEntryRunsWithProjectVariablesAndItsOutputIsShown()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				MainForm form = new MainForm();
				SortedList settings = new SortedList();
				settings["ExecuteName-0"] = "show jad";
				settings["ExecuteApplication-0"] = "cat";
				// %PROJ-BIN% and %PROJ-NAME% expand to the project's bin folder and name, so cat
				// prints bin/Hello.jad.
				settings["ExecuteArg-0"] = "%PROJ-BIN%/%PROJ-NAME%.jad";
				form.ApplySettings(settings);
				form.CreateProject("Hello", "HelloMIDlet");

				form.DoExecute(0);

				// The program's output reaches outputTextBox asynchronously, so it is polled for
				// up to 10 seconds; the assertion then fails if it never arrived.
				Stopwatch watch = Stopwatch.StartNew();
				while (!TestEnvironment.Output(form).Contains("MIDlet-Name: Hello") && watch.ElapsedMilliseconds < 10000) {
					System.Threading.Thread.Sleep(10);
				}
				Assert.Contains("MIDlet-Jar-URL: Hello.jar", TestEnvironment.Output(form));
			}
		}

		[Fact]
		public void MissingApplicationIsReportedWithAWarning()
		{
			using (TestEnvironment env = new TestEnvironment()) {
				MainForm form = new MainForm();
				SortedList settings = new SortedList();
				settings["ExecuteName-0"] = "missing";
				settings["ExecuteApplication-0"] = "/no/such/program";
				settings["ExecuteArg-0"] = "";
				form.ApplySettings(settings);
				form.CreateProject("Hello", "HelloMIDlet");

				// A program path that does not exist is reported in a message box rather than
				// thrown, and the box's caption is checked.
				Assert.Equal("警告", TestEnvironment.AnswerMessageBoxes(DialogResult.OK, () => form.DoExecute(0)));
			}
		}
	}
}
