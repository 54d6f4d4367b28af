// Stand-in for the MIDP preverifier, which cannot be had on this machine. It takes the tool's
// command line (-classpath, -d and the input folders) and copies the class files of each input
// folder to the -d folder, keeping their package folders; it adds no stack maps.
using System;
using System.IO;

class Preverify
{
	static int Main(string[] args)
	{
		string outputDirPath = "output";
		int inputCount = 0;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "-d") {
				outputDirPath = args[++i];
			} else if (args[i] == "-classpath") {
				i++;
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
			string inputDirPath = Path.GetFullPath(args[i]);
			foreach (string classPath in Directory.GetFiles(inputDirPath, "*.class", SearchOption.AllDirectories)) {
				string outputPath = Path.Combine(outputDirPath, classPath.Substring(inputDirPath.Length).TrimStart(Path.DirectorySeparatorChar));
				Directory.CreateDirectory(Path.GetDirectoryName(outputPath));
				File.Copy(classPath, outputPath, true);
			}
		}
		return 0;
	}
}
