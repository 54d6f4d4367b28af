/*
 * Runs the main window of a MIDlet build tool. It keeps the current project (its name in static
 * fields, its JAD and MANIFEST attributes in an AttributeManager) and the settings from a
 * key=value file beside the program. A build runs on a background thread behind a ProcessDialog
 * and calls external tools one after another: javac, preverify, jar, and optionally ProGuard and a
 * KJX tool. Each tool's standard output and error are read by StreamReadThread workers that call
 * back into Append4ReadString. A cancel from the dialog stops the sequence through a flag and the
 * running Process, both guarded by lock(this).
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using com.ZensaRo.PP4J;

namespace com.ZensaRo.MIDPBuilder2
{
	/// <summary>
	/// メインウィンドウのクラスです。プロジェクトの作成、属性の編集、ビルド、実行を行い、
	/// ツールの出力を出力欄に表示します。
	/// </summary>
	public class MainForm : System.Windows.Forms.Form, IReadStreamThreadParent
	{
		internal static readonly string APPLICATION_URL = "http://www.zensaro.com/";
		/// <summary>
		/// ライセンスの状態です。このプログラムには製品版の鍵がないため、常に試用版です。
		/// </summary>
		internal static readonly bool H_L = false;

		/// <summary>
		/// Joined between the J2SDK root setting and a tool name, as in &lt;root&gt;\bin\javac.
		/// </summary>
		internal static readonly string j2SDKToolDirName = "bin";
		internal static readonly string preverifyToolName = "preverify.exe";
		internal static readonly string retroGuardJARName = "proguard.jar";
		internal static readonly string kjxToolJARName = "kjxtool.jar";

		/// <summary>
		/// Subfolders of every project folder; CreateProject makes all six, and each build empties
		/// and recreates the three work folders.
		/// </summary>
		internal static readonly string projSrcDirPath = "src";
		internal static readonly string projResDirPath = "res";
		internal static readonly string projBinDirPath = "bin";
		// ビルドの作業フォルダ
		internal static readonly string projTmpSrcDirPath = "tmpsrc";
		internal static readonly string projTmpClassesDirPath = "tmpclasses";
		internal static readonly string projClassesDirPath = "classes";

		/// <summary>
		/// The projects and the settings file lie beside the program.
		/// </summary>
		internal static DirectoryInfo appsDirInfo = new DirectoryInfo(Application.StartupPath + Path.DirectorySeparatorChar + "apps");
		internal static string settingFilePath = Application.StartupPath + Path.DirectorySeparatorChar + "MIDPBuilder2.ini";

		/// <summary>
		/// The current project; CLASS_NAME is the MIDlet class given when it was created.
		/// </summary>
		internal static string PROJECT_NAME = "";
		internal static string CLASS_NAME = "";

		/// <summary>
		/// Delegate types used to post output text and progress from worker threads onto the UI
		/// thread with BeginInvoke.
		/// </summary>
		private delegate void AppendTextHandler(string text);
		private delegate void ProcessStatusHandler(int value, string message);

		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem fileMenuItem;
		private System.Windows.Forms.MenuItem newMenuItem;
		private System.Windows.Forms.MenuItem openMenuItem;
		private System.Windows.Forms.MenuItem separatorMenuItem;
		private System.Windows.Forms.MenuItem exitMenuItem;
		private System.Windows.Forms.MenuItem projectMenuItem;
		private System.Windows.Forms.MenuItem attributeMenuItem;
		private System.Windows.Forms.MenuItem buildMenuItem;
		private System.Windows.Forms.MenuItem runMenuItem;
		private System.Windows.Forms.MenuItem toolMenuItem;
		private System.Windows.Forms.MenuItem settingMenuItem;
		private System.Windows.Forms.MenuItem helpMenuItem;
		private System.Windows.Forms.MenuItem aboutMenuItem;
		private System.Windows.Forms.TextBox outputTextBox;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The saved settings, in the form SettingDialog's getSortedList returns them.
		/// </summary>
		internal SortedList settingList = new SortedList();
		/// <summary>
		/// Null until a project is created or opened; IsProjectOpened treats null as no project.
		/// </summary>
		internal AttributeManager attManager = null;
		/// <summary>
		/// Set only while the build's ProcessDialog is shown, so ShowProcessStatus does nothing
		/// outside a build.
		/// </summary>
		private ProcessDialog processDialog = null;
		/// <summary>
		/// The build tool that is running, so that a cancel can end it.
		/// </summary>
		private Process process = null;
		/// <summary>
		/// Set by doBuildCancel and cleared at the start of each DoBuild; read under lock(this)
		/// before each tool starts.
		/// </summary>
		private bool isBuildCancel = false;

		public MainForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// The apps folder is made before anything looks up projects in it.
			if (!appsDirInfo.Exists) {
				appsDirInfo.Create();
			}
			// Settings must be loaded first, because the run menu is built from the launch entries
			// in settingList.
			this.LoadSettings();
			this.CreateRunMenuItems();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.fileMenuItem = new System.Windows.Forms.MenuItem();
			this.newMenuItem = new System.Windows.Forms.MenuItem();
			this.openMenuItem = new System.Windows.Forms.MenuItem();
			this.separatorMenuItem = new System.Windows.Forms.MenuItem();
			this.exitMenuItem = new System.Windows.Forms.MenuItem();
			this.projectMenuItem = new System.Windows.Forms.MenuItem();
			this.attributeMenuItem = new System.Windows.Forms.MenuItem();
			this.buildMenuItem = new System.Windows.Forms.MenuItem();
			this.runMenuItem = new System.Windows.Forms.MenuItem();
			this.toolMenuItem = new System.Windows.Forms.MenuItem();
			this.settingMenuItem = new System.Windows.Forms.MenuItem();
			this.helpMenuItem = new System.Windows.Forms.MenuItem();
			this.aboutMenuItem = new System.Windows.Forms.MenuItem();
			this.outputTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.fileMenuItem,
																					 this.projectMenuItem,
																					 this.toolMenuItem,
																					 this.helpMenuItem});
			// 
			// fileMenuItem
			// 
			this.fileMenuItem.Index = 0;
			this.fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.newMenuItem,
																						 this.openMenuItem,
																						 this.separatorMenuItem,
																						 this.exitMenuItem});
			this.fileMenuItem.Text = "ファイル(&F)";
			// 
			// newMenuItem
			// 
			this.newMenuItem.Index = 0;
			this.newMenuItem.Text = "新規プロジェクト(&N)...";
			this.newMenuItem.Click += new System.EventHandler(this.newMenuItem_Click);
			// 
			// openMenuItem
			// 
			this.openMenuItem.Index = 1;
			this.openMenuItem.Text = "プロジェクトを開く(&O)...";
			this.openMenuItem.Click += new System.EventHandler(this.openMenuItem_Click);
			// 
			// separatorMenuItem
			// 
			this.separatorMenuItem.Index = 2;
			this.separatorMenuItem.Text = "-";
			// 
			// exitMenuItem
			// 
			this.exitMenuItem.Index = 3;
			this.exitMenuItem.Text = "終了(&X)";
			this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
			// 
			// projectMenuItem
			// 
			this.projectMenuItem.Index = 1;
			this.projectMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.attributeMenuItem,
																							this.buildMenuItem,
																							this.runMenuItem});
			this.projectMenuItem.Text = "プロジェクト(&P)";
			// 
			// attributeMenuItem
			// 
			this.attributeMenuItem.Index = 0;
			this.attributeMenuItem.Text = "属性(&A)...";
			this.attributeMenuItem.Click += new System.EventHandler(this.attributeMenuItem_Click);
			// 
			// buildMenuItem
			// 
			this.buildMenuItem.Index = 1;
			this.buildMenuItem.Text = "ビルド(&B)";
			this.buildMenuItem.Click += new System.EventHandler(this.buildMenuItem_Click);
			// 
			// runMenuItem
			// 
			this.runMenuItem.Index = 2;
			this.runMenuItem.Text = "実行(&R)";
			// 
			// toolMenuItem
			// 
			this.toolMenuItem.Index = 2;
			this.toolMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.settingMenuItem});
			this.toolMenuItem.Text = "ツール(&T)";
			// 
			// settingMenuItem
			// 
			this.settingMenuItem.Index = 0;
			this.settingMenuItem.Text = "環境設定(&S)...";
			this.settingMenuItem.Click += new System.EventHandler(this.settingMenuItem_Click);
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.Index = 3;
			this.helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.aboutMenuItem});
			this.helpMenuItem.Text = "ヘルプ(&H)";
			// 
			// aboutMenuItem
			// 
			this.aboutMenuItem.Index = 0;
			this.aboutMenuItem.Text = "バージョン情報(&A)...";
			this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
			// 
			// outputTextBox
			// 
			this.outputTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.outputTextBox.Multiline = true;
			this.outputTextBox.Name = "outputTextBox";
			this.outputTextBox.ReadOnly = true;
			this.outputTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.outputTextBox.TabIndex = 0;
			this.outputTextBox.Text = "";
			this.outputTextBox.WordWrap = false;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(592, 373);
			this.Controls.Add(this.outputTextBox);
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Application.ProductName;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Blocks on the message loop until the main window closes.
			Application.Run(new MainForm());
		}

		#region 出力

		/// <summary>
		/// Called from the threads that read the tools' output, so the text is handed to the
		/// window's own thread once the window exists.
		/// </summary>
		public void Append4ReadString(string text)
		{
			// On a reader thread the call is posted to the UI thread and returns at once, so a
			// reader never waits on the window.
			if (this.InvokeRequired) {
				this.BeginInvoke(new AppendTextHandler(this.Append4ReadString), new object[] {text});
				return;
			}
			lock (this.outputTextBox) {
				this.outputTextBox.AppendText(text);
			}
		}

		private void ShowProcessStatus(int value, string message)
		{
			// Outside a build there is no dialog, so progress is dropped.
			if (this.processDialog == null) {
				return;
			}
			// Progress comes from the build thread, so the values are set on the dialog's own
			// thread.
			if (this.processDialog.InvokeRequired) {
				this.processDialog.BeginInvoke(new ProcessStatusHandler(this.ShowProcessStatus), new object[] {value, message});
				return;
			}
			this.processDialog.ProcessValue = value;
			this.processDialog.Message = message;
		}

		private void ShowWarningDialog(string message)
		{
			MessageBox.Show(this, message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		#endregion

		#region 設定

		/// <summary>
		/// The settings file holds one "key=value" line per entry of the settings list.
		/// </summary>
		private void LoadSettings()
		{
			// Cleared first, so a missing file leaves no settings rather than old ones.
			this.settingList.Clear();
			if (!File.Exists(settingFilePath)) {
				return;
			}
			StreamReader sr = null;
			try {
				// Encoding.Default is the system's ANSI code page, the same one ApplySettings
				// writes with.
				sr = new StreamReader(settingFilePath, Encoding.Default);
				string line;
				while ((line = sr.ReadLine()) != null) {
					// Splits at the first '=', so "a=b=c" gives key "a" and value "b=c". Lines
					// without '=' or starting with '=' (index 0) are skipped, and a repeated key
					// keeps its last value.
					int index = line.IndexOf("=");
					if (index > 0) {
						this.settingList[line.Substring(0, index)] = line.Substring(index + 1);
					}
				}
			} finally {
				if (sr != null) {
					sr.Close();
				}
			}
		}

		/// <summary>
		/// Keeps the list that SettingDialog returned, saves it and rebuilds the run menu.
		/// </summary>
		internal void ApplySettings(SortedList sortedList)
		{
			// Cloned so later changes to the dialog's list do not reach the stored settings.
			this.settingList = (SortedList)sortedList.Clone();
			StreamWriter sw = null;
			try {
				// The file is overwritten, not appended to, with entries in the sorted key order
				// of the list.
				sw = new StreamWriter(settingFilePath, false, Encoding.Default);
				for (int i = 0; i < this.settingList.Count; i++) {
					sw.WriteLine(this.settingList.GetKey(i) + "=" + this.settingList.GetByIndex(i));
				}
			} finally {
				if (sw != null) {
					sw.Close();
				}
			}
			// Rebuilt because launch entries may have been added, removed or renamed.
			this.CreateRunMenuItems();
		}

		private string GetSetting(string key)
		{
			// A missing key yields an empty string, never null, so callers can concatenate and
			// compare without checks.
			if (this.settingList.Contains(key)) {
				return (string)this.settingList[key];
			}
			return "";
		}

		private bool IsSettingOn(string key)
		{
			// Only the exact text "True" (bool.TrueString) counts as on; "true" or an empty value
			// is off.
			return bool.TrueString.Equals(this.GetSetting(key));
		}

		/// <summary>
		/// One item per launch entry, in the order of their numbers.
		/// </summary>
		private void CreateRunMenuItems()
		{
			this.runMenuItem.MenuItems.Clear();
			// Entries are read from number 0 up to the first missing number, so with names for 0,
			// 1 and 3 only 0 and 1 appear. Each item's position therefore equals its entry number,
			// which executeMenuItem_Click relies on.
			int index = 0;
			while (this.settingList.Contains(SettingDialog.EXECUTE_SETTING_KEY + SettingDialog.EXECUTE_NAME + index.ToString())) {
				this.runMenuItem.MenuItems.Add(this.GetSetting(SettingDialog.EXECUTE_SETTING_KEY + SettingDialog.EXECUTE_NAME + index.ToString()), new EventHandler(this.executeMenuItem_Click));
				index++;
			}
			// With no entries the run menu is disabled.
			this.runMenuItem.Enabled = (index > 0);
		}

		#endregion

		#region プロジェクト

		private string GetProjectDirPath()
		{
			// Depends on the static PROJECT_NAME, so every project path follows the project last
			// created or opened.
			return appsDirInfo.FullName + Path.DirectorySeparatorChar + PROJECT_NAME;
		}

		private string GetProjectBinFilePath(string fileName)
		{
			return this.GetProjectDirPath() + Path.DirectorySeparatorChar + projBinDirPath + Path.DirectorySeparatorChar + fileName;
		}

		private bool IsProjectOpened()
		{
			// Shows the warning itself, so callers only need to return when this is false.
			if (this.attManager == null) {
				this.ShowWarningDialog("プロジェクトが開かれていません。");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Creates apps/&lt;project&gt; with its folders and writes the initial JAD and MANIFEST.
		/// </summary>
		internal void CreateProject(string projectName, string className)
		{
			// Set first, because the folder paths below are derived from PROJECT_NAME.
			PROJECT_NAME = projectName;
			CLASS_NAME = className;

			string[] dirNames = new string[] {projSrcDirPath, projResDirPath, projBinDirPath, projTmpSrcDirPath, projTmpClassesDirPath, projClassesDirPath};
			for (int i = 0; i < dirNames.Length; i++) {
				// CreateDirectory also succeeds when the folder already exists, so an existing
				// project folder is reused.
				Directory.CreateDirectory(this.GetProjectDirPath() + Path.DirectorySeparatorChar + dirNames[i]);
			}

			this.attManager = new AttributeManager();
			// The manager is filled with initial values before WriteProjectFiles writes it into
			// bin.
			this.attManager.CreateLists4InitValue();
			this.WriteProjectFiles();
			this.Text = Application.ProductName + " - " + PROJECT_NAME;
		}

		internal void OpenProject(string projectName)
		{
			PROJECT_NAME = projectName;
			this.attManager = new AttributeManager();
			// Attributes are read back from the JAD and MANIFEST that WriteProjectFiles put in
			// bin.
			this.attManager.DoParse(this.GetProjectBinFilePath(PROJECT_NAME + ".jad"), this.GetProjectBinFilePath("MANIFEST.MF"));
			this.Text = Application.ProductName + " - " + PROJECT_NAME;
		}

		/// <summary>
		/// Writes bin's JAD and MANIFEST with the carrier flags of the settings.
		/// </summary>
		internal void WriteProjectFiles()
		{
			// The flags are read at each call, so changed settings take effect at the next write.
			bool isUTF8 = this.IsSettingOn("UTF84JPHONE");
			bool isLineBreak2LF = this.IsSettingOn("LINEBREAK2LF4JPHONE");
			this.attManager.DoJADWrite(this.GetProjectBinFilePath(PROJECT_NAME + ".jad"), isUTF8, isLineBreak2LF);
			this.attManager.DoMANIFESTWrite(this.GetProjectBinFilePath("MANIFEST.MF"), isUTF8, this.IsSettingOn("USERATTR2MANIFEST4JPHONE"), isLineBreak2LF);
		}

		#endregion

		#region ツールの実行

		private Process CreateProcess(string fileName, string arguments)
		{
			Process newProcess = new Process();
			newProcess.StartInfo.FileName = fileName;
			newProcess.StartInfo.Arguments = arguments;
			// Shell execution must be off for standard output and error to be redirected; no
			// console window opens.
			newProcess.StartInfo.UseShellExecute = false;
			newProcess.StartInfo.RedirectStandardOutput = true;
			newProcess.StartInfo.RedirectStandardError = true;
			newProcess.StartInfo.CreateNoWindow = true;
			return newProcess;
		}

		/// <summary>
		/// Starts the process with one StreamReadThread for its standard output and one for its
		/// standard error.
		/// </summary>
		private Thread[] StartProcess(Process startProcess)
		{
			startProcess.Start();
			// Both streams are read at the same time on their own threads, so a tool that fills
			// one pipe is not left waiting while the other is drained.
			return new Thread[] {this.StartStreamReadThread(startProcess.StandardOutput), this.StartStreamReadThread(startProcess.StandardError)};
		}

		private Thread StartStreamReadThread(StreamReader reader)
		{
			StreamReadThread streamReadThread = new StreamReadThread();
			streamReadThread.Reader = reader;
			streamReadThread.ReadStreamThreadParent = this;
			Thread thread = new Thread(new ThreadStart(streamReadThread.DoStreamRead));
			// Background threads do not keep the program alive if the window closes while a tool
			// runs.
			thread.IsBackground = true;
			thread.Start();
			return thread;
		}

		/// <summary>
		/// Runs one build tool to its end. False when it cannot start, fails or is cancelled.
		/// </summary>
		private bool ExecuteBuildTool(string stepName, string fileName, string arguments)
		{
			// The command line is echoed to the output before the tool runs.
			this.Append4ReadString(fileName + " " + arguments + Environment.NewLine);
			Process buildProcess = this.CreateProcess(fileName, arguments);
			Thread[] threads;
			try {
				// The cancel check and publishing the process share doBuildCancel's lock. A cancel
				// before this point stops the tool from starting; one after it finds the process
				// and kills it.
				lock (this) {
					if (this.isBuildCancel) {
						return false;
					}
					threads = this.StartProcess(buildProcess);
					this.process = buildProcess;
				}
			} catch (Exception ex) {
				// A start failure, such as a missing tool file, is reported and counts as a failed
				// step.
				this.Append4ReadString(stepName + "を実行できません : " + ex.Message + Environment.NewLine);
				return false;
			}
			buildProcess.WaitForExit();
			// The readers are joined so all of this tool's output is in the window before the next
			// step begins.
			threads[0].Join();
			threads[1].Join();
			lock (this) {
				this.process = null;
			}
			// A tool ended by doBuildCancel also finishes with a non-zero code; the failure
			// message is then left out because DoBuild reports the cancel.
			if (buildProcess.ExitCode != 0) {
				if (!this.isBuildCancel) {
					this.Append4ReadString(stepName + "に失敗しました。" + Environment.NewLine);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Called by ProcessDialog's cancel: the remaining steps do not run and the running tool
		/// is ended.
		/// </summary>
		internal void doBuildCancel()
		{
			lock (this) {
				this.isBuildCancel = true;
				// HasExited is checked so that a tool that has already ended is not killed.
				if (this.process != null && !this.process.HasExited) {
					this.process.Kill();
				}
			}
		}

		#endregion

		#region ビルド

		/// <summary>
		/// Builds the current project with the saved settings; the steps report to the output.
		/// </summary>
		internal bool DoBuild()
		{
			// Reset before each build, so a cancel of an earlier build does not carry over.
			this.isBuildCancel = false;
			this.Append4ReadString("ビルドを開始します。" + Environment.NewLine);
			bool isSucceeded = false;
			try {
				isSucceeded = this.DoBuildSteps();
			} catch (Exception ex) {
				// Exceptions from the steps, such as file errors, are written to the output
				// instead of ending the build thread.
				this.Append4ReadString(ex.Message + Environment.NewLine);
			}
			// A cancel takes precedence over the step results, since a killed tool shows up only
			// as a failure.
			if (this.isBuildCancel) {
				this.Append4ReadString("ビルドをキャンセルしました。" + Environment.NewLine);
				return false;
			}
			this.Append4ReadString((isSucceeded ? "ビルドが完了しました。" : "ビルドに失敗しました。") + Environment.NewLine);
			return isSucceeded;
		}

		private string CreateWorkDirectory(string dirName)
		{
			DirectoryInfo workDirInfo = new DirectoryInfo(this.GetProjectDirPath() + Path.DirectorySeparatorChar + dirName);
			if (workDirInfo.Exists) {
				// Deleted with its contents and recreated, so files from an earlier build never
				// reach the new JAR.
				workDirInfo.Delete(true);
			}
			workDirInfo.Create();
			return workDirInfo.FullName;
		}

		/// <summary>
		/// preprocess (if on), javac, preverify, jar, ProGuard (if on), JAD, KJX (if on).
		/// </summary>
		private bool DoBuildSteps()
		{
			string separator = Path.DirectorySeparatorChar.ToString();
			string projDirPath = this.GetProjectDirPath();
			string srcDirPath = projDirPath + separator + projSrcDirPath;
			string tmpSrcDirPath = this.CreateWorkDirectory(projTmpSrcDirPath);
			string tmpClassesDirPath = this.CreateWorkDirectory(projTmpClassesDirPath);
			string classesDirPath = this.CreateWorkDirectory(projClassesDirPath);
			string toolDirPath = this.GetSetting("J2SDKRootPath") + separator + j2SDKToolDirName + separator;
			// The whole setting is quoted as one argument, so it reaches each tool as a single
			// classpath value even when it contains spaces.
			string classPath = "\"" + this.GetSetting("ClassPath") + "\"";
			// The JAR's file name in bin comes from attManager.JAD_URL.
			string jarPath = this.GetProjectBinFilePath(this.attManager.JAD_URL);
			string jadPath = this.GetProjectBinFilePath(PROJECT_NAME + ".jad");
			bool isUTF8 = this.IsSettingOn("UTF84JPHONE");
			bool isLineBreak2LF = this.IsSettingOn("LINEBREAK2LF4JPHONE");

			// プリプロセッサ
			if (this.IsSettingOn("UsePreprocessor")) {
				this.ShowProcessStatus(10, "プリプロセッサ処理中...");
				string[] javaFiles = Directory.GetFiles(srcDirPath, "*.java", SearchOption.AllDirectories);
				for (int i = 0; i < javaFiles.Length; i++) {
					// Each file keeps its path below src: src\a\B.java is written as
					// tmpsrc\a\B.java by cutting srcDirPath's length off the front.
					string outputPath = tmpSrcDirPath + javaFiles[i].Substring(srcDirPath.Length);
					Directory.CreateDirectory(Path.GetDirectoryName(outputPath));
					// A fresh PP4J for each file, so no state carries from one file to the next.
					com.ZensaRo.PP4J.PP4J pp4j = new com.ZensaRo.PP4J.PP4J();
					pp4j.IsUseCommentSyntax = this.IsSettingOn("PreprocessorUseCommentSyntax");
					pp4j.DoParse(javaFiles[i]);
					pp4j.DoWrite(outputPath);
				}
				// From here on javac compiles the processed copies, not src.
				srcDirPath = tmpSrcDirPath;
			}

			// コンパイル
			this.ShowProcessStatus(20, "コンパイル中...");
			StringBuilder javacArgs = new StringBuilder("-classpath " + classPath + " -d \"" + tmpClassesDirPath + "\"");
			if (this.IsSettingOn("UseJavacOption")) {
				javacArgs.Append(" " + this.GetSetting("JavacOption"));
			}
			// Every source file is listed on the javac command line, and javac writes its classes
			// into tmpclasses.
			string[] sourceFiles = Directory.GetFiles(srcDirPath, "*.java", SearchOption.AllDirectories);
			for (int i = 0; i < sourceFiles.Length; i++) {
				javacArgs.Append(" \"" + sourceFiles[i] + "\"");
			}
			if (!this.ExecuteBuildTool("javac", toolDirPath + "javac", javacArgs.ToString())) {
				return false;
			}

			// プリベリファイ
			this.ShowProcessStatus(35, "プリベリファイ中...");
			// preverify reads tmpclasses and writes into classes, the folder that goes into the
			// JAR.
			if (!this.ExecuteBuildTool("preverify", this.GetSetting("PreverifyToolPath"), "-classpath " + classPath + " -d \"" + classesDirPath + "\" \"" + tmpClassesDirPath + "\"")) {
				return false;
			}

			// JARファイル
			this.ShowProcessStatus(50, "JARファイル作成中...");
			string manifestPath = this.GetProjectBinFilePath("MANIFEST.MF");
			// The MANIFEST is rewritten just before packing so the JAR carries the current
			// attributes.
			this.attManager.DoMANIFESTWrite(manifestPath, isUTF8, this.IsSettingOn("USERATTR2MANIFEST4JPHONE"), isLineBreak2LF);
			// With cvfm, jar takes the JAR path and then the manifest path in that order. Each "-C
			// dir ." adds that folder's contents at the JAR root, classes first, then res.
			if (!this.ExecuteBuildTool("jar", toolDirPath + "jar", "cvfm \"" + jarPath + "\" \"" + manifestPath + "\" -C \"" + classesDirPath + "\" . -C \"" + projDirPath + separator + projResDirPath + "\" .")) {
				return false;
			}

			// 難読化
			if (this.IsSettingOn("UseRetroGuard")) {
				this.ShowProcessStatus(65, "ProGuard処理中...");
				// The processed JAR is written into tmpclasses and then copied over the JAR in
				// bin, so the later steps use a single JAR path.
				string outJarPath = tmpClassesDirPath + separator + this.attManager.JAD_URL;
				// -keep retains every public MIDlet subclass, so the entry classes named in the
				// attributes are kept.
				if (!this.ExecuteBuildTool("ProGuard", toolDirPath + "java", "-jar \"" + this.GetSetting("RetroGuardJarPath") + "\" -injars \"" + jarPath + "\" -outjars \"" + outJarPath + "\" -libraryjars " + classPath + " -microedition -dontwarn -keep public class * extends javax.microedition.midlet.MIDlet")) {
					return false;
				}
				File.Copy(outJarPath, jarPath, true);
			}

			// JADファイル
			this.ShowProcessStatus(80, "JADファイル作成中...");
			bool isMakeKJX = this.IsSettingOn("MakeKJX");
			// The size is taken from the final JAR, after ProGuard, so the JAD states the size of
			// the file in bin.
			this.attManager.SetMIDletSize4Build(new FileInfo(jarPath).Length);
			// The JAD must be written before the KJX step, which reads it.
			this.attManager.DoJADWrite(jadPath, isUTF8, isMakeKJX && this.IsSettingOn("Attribute2JAD4KJX"), isLineBreak2LF);

			// KJXファイル
			if (isMakeKJX) {
				this.ShowProcessStatus(90, "KJXファイル作成中...");
				// -crc is added only when CRC4KJX is on; the KJX is written to bin as
				// <project>.kjx.
				string crcOption = this.IsSettingOn("CRC4KJX") ? "-crc " : "";
				if (!this.ExecuteBuildTool("KJX", toolDirPath + "java", "-jar \"" + this.GetSetting("KJXJarPath") + "\" " + crcOption + "\"" + jadPath + "\" \"" + jarPath + "\" \"" + this.GetProjectBinFilePath(PROJECT_NAME + ".kjx") + "\"")) {
					return false;
				}
			}
			this.ShowProcessStatus(100, "ビルドが完了しました。");
			return true;
		}

		private void BuildThread()
		{
			this.DoBuild();
			// Runs on the build thread, so the dialog is closed through its own thread; this ends
			// ShowDialog in buildMenuItem_Click.
			this.processDialog.BeginInvoke(new MethodInvoker(this.processDialog.Close));
		}

		#endregion

		#region 実行

		/// <summary>
		/// Runs launch entry number index for the current project, %PROJ-BIN%, %PROJ-DIR% and
		/// %PROJ-NAME% in its arguments replaced.
		/// </summary>
		internal void DoExecute(int index)
		{
			if (!this.IsProjectOpened()) {
				return;
			}
			// An entry with no application setting yields an empty file name, which makes the
			// process start throw and shows the warning below.
			string application = this.GetSetting(SettingDialog.EXECUTE_SETTING_KEY + SettingDialog.EXECUTE_APPLICATION + index.ToString());
			string arg = this.GetSetting(SettingDialog.EXECUTE_SETTING_KEY + SettingDialog.EXECUTE_ARG + index.ToString());
			// Placeholders are replaced in this order: with project Foo,
			// "%PROJ-BIN%\%PROJ-NAME%.jad" becomes <apps>\Foo\bin\Foo.jad.
			arg = arg.Replace("%PROJ-BIN%", this.GetProjectDirPath() + Path.DirectorySeparatorChar + projBinDirPath);
			arg = arg.Replace("%PROJ-DIR%", this.GetProjectDirPath());
			arg = arg.Replace("%PROJ-NAME%", PROJECT_NAME);
			try {
				// The launched program is not waited for; its output still reaches the output box
				// through the reader threads.
				this.StartProcess(this.CreateProcess(application, arg));
			} catch (Exception ex) {
				this.ShowWarningDialog("アプリケーションを実行できません。\n" + application + "\n" + ex.Message);
			}
		}

		#endregion

		#region メニュー

		private void newMenuItem_Click(object sender, System.EventArgs e)
		{
			NewProjectDialog dialog = new NewProjectDialog();
			dialog.ShowDialog(this);
			// Only an OK creates the project, and the dialog is disposed either way.
			if (dialog.IsOKButtonClicked) {
				this.CreateProject(dialog.ProjectName, dialog.ClassName);
			}
			dialog.Dispose();
		}

		private void openMenuItem_Click(object sender, System.EventArgs e)
		{
			ProjectOpenDialog dialog = new ProjectOpenDialog();
			dialog.ShowDialog(this);
			if (dialog.IsOKButtonClicked) {
				this.OpenProject(dialog.SelectedProjectName);
			}
			dialog.Dispose();
		}

		private void exitMenuItem_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void attributeMenuItem_Click(object sender, System.EventArgs e)
		{
			if (!this.IsProjectOpened()) {
				return;
			}
			AttributeDialog dialog = new AttributeDialog(this.attManager);
			dialog.ShowDialog(this);
			// On OK, the JAD and MANIFEST in bin are rewritten from attManager, which the dialog
			// was given.
			if (dialog.IsOKButtonClicked) {
				this.WriteProjectFiles();
			}
			dialog.Dispose();
		}

		/// <summary>
		/// The build runs on its own thread, started once ProcessDialog is shown, and closes the
		/// dialog when it ends.
		/// </summary>
		private void buildMenuItem_Click(object sender, System.EventArgs e)
		{
			if (!this.IsProjectOpened()) {
				return;
			}
			// Checked before the dialog opens, so a build never starts while required attributes
			// are empty.
			if (!this.attManager.DoMustAttributeCheck()) {
				this.ShowWarningDialog("必須属性の値が入力されていません。");
				return;
			}
			// Assigned before ShowDialog because the Load handler starts the build thread, which
			// reports progress through this field right away.
			this.processDialog = new ProcessDialog();
			this.processDialog.Load += new System.EventHandler(this.processDialog_Load);
			// Blocks until BuildThread closes the dialog; clearing the field afterwards turns
			// later progress calls into no-ops.
			this.processDialog.ShowDialog(this);
			this.processDialog.Dispose();
			this.processDialog = null;
		}

		private void processDialog_Load(object sender, System.EventArgs e)
		{
			// Starting from Load ensures the dialog exists to receive the progress updates and the
			// closing call.
			Thread buildThread = new Thread(new ThreadStart(this.BuildThread));
			buildThread.IsBackground = true;
			buildThread.Start();
		}

		private void executeMenuItem_Click(object sender, System.EventArgs e)
		{
			// The item's position in the run menu is its launch entry number, as
			// CreateRunMenuItems built it.
			this.DoExecute(((MenuItem)sender).Index);
		}

		private void settingMenuItem_Click(object sender, System.EventArgs e)
		{
			SettingDialog dialog = new SettingDialog();
			// The dialog starts from the current settings; only OK saves and applies its list.
			dialog.SetValues(this.settingList);
			dialog.ShowDialog(this);
			if (dialog.IsOKButtonClicked) {
				this.ApplySettings(dialog.getSortedList());
			}
			dialog.Dispose();
		}

		private void aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			AboutDialog dialog = new AboutDialog();
			dialog.ShowDialog(this);
			dialog.Dispose();
		}

		#endregion
	}
}
