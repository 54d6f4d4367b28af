// Stand-in for the MIDP preverifier, which cannot be had on this machine. It takes the tool's
// command line (-classpath, -d and the input folders) and hands each input folder on to ProGuard's
// Micro Edition preverifier (the proguard.jar of Debian's proguard-cli, run by the java on the
// PATH), which writes its classes to the -d folder, in their package folders, with the CLDC
// StackMap attributes. It prints what it runs, and passes on ProGuard's output and exit code.
using System;
using System.Diagnostics;
using System.IO;

class Preverify
{
	const string PROGUARD_JAR_PATH = "/usr/share/java/proguard.jar";

	static int Main(string[] args)
	{
		string outputDirPath = "output";
		string classPath = null;
		int inputCount = 0;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "-d") {
				outputDirPath = args[++i];
			} else if (args[i] == "-classpath") {
				classPath = args[++i];
			} else {
				inputCount++;
			}
		}
		if (inputCount == 0) {
			Console.Error.WriteLine("usage: preverify [-classpath path] [-d dir] folder...");
			return 1;
		}
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "-d" || args[i] == "-classpath") {
				i++;
				continue;
			}
			if (!Directory.Exists(args[i])) {
				Console.Error.WriteLine("preverify: " + args[i] + " not found");
				return 1;
			}
			string arguments = "-jar \"" + PROGUARD_JAR_PATH + "\" -injars \"" + args[i] + "\" -outjars \"" + outputDirPath + "\"";
			if (classPath != null) {
				arguments += " -libraryjars \"" + classPath + "\"";
			}
			arguments += " -microedition -dontshrink -dontoptimize -dontobfuscate -dontwarn";
			Console.WriteLine("java " + arguments);
			ProcessStartInfo info = new ProcessStartInfo("java", arguments);
			info.UseShellExecute = false;
			Process proguard = Process.Start(info);
			proguard.WaitForExit();
			if (proguard.ExitCode != 0) {
				return proguard.ExitCode;
			}
		}
		return 0;
	}
}
