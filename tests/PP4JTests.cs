/*
 * Runs the PP4J preprocessor end to end and compares its written text. Each case writes source
 * into a fresh temporary folder, calls DoParse and then DoWrite, and reads the result back. The
 * expected outputs show the rules under test. Directive lines and lines of branches not taken come
 * back behind "//", kept lines come back unchanged, and defined symbols with a value are replaced
 * in the text. Malformed input is checked through the InvalidSyntaxException message.
 */
using System;
using System.IO;
using System.Text;
using com.ZensaRo.PP4J;
using Xunit;

namespace MIDPBuilder2.Tests
{
	public class PP4JTests
	{
		/// <summary>
		/// Runs the preprocessor on source written to Main.java (with include.txt beside it) and
		/// returns what it wrote.
		/// </summary>
		private static string Preprocess(string source, bool isUseCommentSyntax = false)
		{
			// A GUID-named folder per call keeps runs from sharing Main.java, and the finally
			// block removes it even when parsing throws.
			string dirPath = Path.Combine(Path.GetTempPath(), "pp4j-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dirPath);
			try {
				File.WriteAllText(Path.Combine(dirPath, "Main.java"), source, Encoding.Default);
				// include.txt always sits beside Main.java, so "#include include.txt" in a test
				// resolves next to the parsed file and brings in both a define and a plain line.
				File.WriteAllText(Path.Combine(dirPath, "include.txt"), "#define INCLUDED\nincluded line\n", Encoding.Default);
				PP4J pp4j = new PP4J();
				pp4j.IsUseCommentSyntax = isUseCommentSyntax;
				pp4j.DoParse(Path.Combine(dirPath, "Main.java"));
				pp4j.DoWrite(Path.Combine(dirPath, "Main.out"));
				// The output is read with the same Encoding.Default used to write the inputs, so
				// plain ASCII expectations compare directly.
				return File.ReadAllText(Path.Combine(dirPath, "Main.out"), Encoding.Default);
			} finally {
				Directory.Delete(dirPath, true);
			}
		}

		[Theory]
		[InlineData("", "in")]
		[InlineData("#define A\n", "in")]
		[InlineData("#define B\n", "out")]
		[InlineData("#define A\n#define B\n", "out")]
		public void NotOfAGroupIsTheOperandOfTheNot(string defines, string keptBranch)
		{
			string output = Preprocess(defines + "#if A && !(B)\nin\n#else\nout\n#endif\n");

			// The keptBranch column matters only when A is defined; without A the && is false, so
			// "out" is kept and "in" is commented whatever the column says.
			bool isA = defines.Contains("A");
			Assert.Contains("\n" + (isA ? keptBranch : "out") + "\n", output);
			Assert.Contains("\n//" + (isA && keptBranch == "in" ? "out" : "in") + "\n", output);
		}

		[Fact]
		public void NestedIfElifElseKeepOneBranchPerLevel()
		{
			// Trace: Y is undefined and X is defined, so the "#elif X" branch is kept. Inside it Z
			// is undefined, so "notz" is kept, and the inner "#elif X" is skipped although X is
			// true because a branch was already taken.
			string output = Preprocess("#define X\n#if Y\ny\n#elif X\nx\n#if !Z\nnotz\n#elif X\nx2\n#else\nz\n#endif\n#else\nnone\n#endif\nafter\n");

			Assert.Equal("//#define X\n//#if Y\n//y\n//#elif X\nx\n//#if !Z\nnotz\n//#elif X\n//x2\n//#else\n//z\n//#endif\n//#else\n//none\n//#endif\nafter\n", output);
		}

		[Fact]
		public void OperatorsEvaluateLeftToRightWithoutPrecedence()
		{
			// With A defined and B, C not, "A == B" is false and "A != B" true. "A || B && C" is
			// read left to right as (A || B) && C, which is false. Parentheses group with or
			// without inner spaces, even when doubled.
			string output = Preprocess("#define A\n#if A == B\neq\n#endif\n#if A != B\nne\n#endif\n#if A || B && C\nor-and\n#endif\n#if (A || B) && !(C)\ngroup\n#endif\n#if ( A || B ) && !((C))\nspaced\n#endif\n");

			Assert.Contains("\n//eq\n", output);
			Assert.Contains("\nne\n", output);
			Assert.Contains("\n//or-and\n", output);
			Assert.Contains("\ngroup\n", output);
			Assert.Contains("\nspaced\n", output);
		}

		[Fact]
		public void DefineReplacesTextUntilUndefAndIncludeInsertsTheFileBeside()
		{
			// NAME is replaced by World until "#undef NAME"; afterwards it is left as written. The
			// included lines appear in place of the directive, and INCLUDED, defined there, is
			// visible to the "#if" after it.
			string output = Preprocess("#define NAME World\n#define NAMED\nHello NAME\n#if NAMED\nnamed\n#endif\n#undef NAME\nHello NAME\n#include include.txt\n#if INCLUDED\nyes\n#endif\n");

			Assert.Equal("//#define NAME World\n//#define NAMED\nHello World\n//#if NAMED\nnamed\n//#endif\n//#undef NAME\nHello NAME\n//#define INCLUDED\nincluded line\n//#if INCLUDED\nyes\n//#endif\n", output);
		}

		[Fact]
		public void CommentSyntaxTakesOnlyDirectivesBehindSlashes()
		{
			// In comment syntax only "//#..." lines are directives and get a further "//", skipped
			// lines get one "//", and the bare "#if B" passes through as text without raising an
			// unclosed-#if error.
			string output = Preprocess("//#define A\n//#if A\na\n//#else\nnot a\n//#endif\n#if B\n", true);

			Assert.Equal("////#define A\n////#if A\na\n////#else\n//not a\n////#endif\n#if B\n", output);
		}

		[Theory]
		[InlineData("a\n#endif\n", ":(Line 2) ペアになる\"#if\"がありません")]
		[InlineData("#if A\n#define B\n#endif\n", ":(Line 2) \"#define\"の場所が不正です")]
		[InlineData("#define 1A\n", ":(Line 1) シンボルの先頭に数字を使うことはできません")]
		[InlineData("a\n#include missing.txt\n", "missing.txt\"にファイルが存在しません")]
		[InlineData("#if A\na\n", ":(Line 2) \"#if\"と\"#endif\"の数が正しくありません")]
		[InlineData("a\n#if (A\n#endif\n", "構文が終了していません : Line 2")]
		public void SyntaxErrorsNameTheirLine(string source, string message)
		{
			InvalidSyntaxException exception = Assert.Throws<InvalidSyntaxException>(() => Preprocess(source));

			Assert.Contains(message, exception.Message);
		}
	}
}
