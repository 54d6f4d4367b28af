/*
 * Preprocesses one text file with C-style directives and writes the result. DoParse reads the
 * file, splices in #include files and validates #define and #undef. It builds a tree under
 * rootLine in which each #if, #elif and #else node owns the lines of its branch, and every other
 * line is a TextLine with a snapshot of the symbols defined at its position. DoWrite writes the
 * text the root produces, so DoParse must run first, and IsUseCommentSyntax must be set before
 * parsing.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;

namespace com.ZensaRo.PP4J
{
	//If文など
	class PP4J
	{


		#region 定数

		internal static readonly string COMMENT_ST = "//";
		internal static readonly string NEW_LINE_ST = System.Environment.NewLine;
		private const string DEFINE = "#define";
		private const string UNDEF = "#undef";
		private const string IF = "#if";
		private const string ELIF = "#elif";
		private const string ELSE = "#else";
		private const string ENDIF = "#endif";
		private const string INCLUDE = "#include";

		#endregion

		#region 変数

		private Source rootLine = null;
		private bool isUseCommentSyntax = false;

		#endregion

		#region プロパティなど

		/// <summary>
		/// When true, directives are recognised only in the form //#name, and a line with a bare #
		/// is ordinary text.
		/// </summary>
		public bool IsUseCommentSyntax
		{
			get {
				return isUseCommentSyntax;
			}
			set {
				isUseCommentSyntax = value;
			}
		}
		#endregion

		#region メソッド

		//処理を行います
		public void DoParse(string path)
		{
			// defineList holds every defined name, both flags and replacements, while definePPHash
			// maps replacement names to their text. Lines receive clones of these, so each line
			// keeps the state at its own position.
			ArrayList defineList = new ArrayList();
			Hashtable definePPHash = new Hashtable();
			Hashtable defineSPHash = new Hashtable();
			rootLine = new Source();
			LineBase currentLine = rootLine;
			// n is the 1-based line number used in error messages. It also counts lines spliced in
			// by #include, so after an include it runs ahead of the file's own numbering.
			int n = 1;

			try {
				System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
				string readSt = this.doRead(path);
				int start = 0;
				int end = 0;
				// ifCount is the #if nesting depth, and #define and #undef are rejected while it
				// is above zero.
				int ifCount = 0;
				string strTmp = this.IsUseCommentSyntax ? COMMENT_ST + "#" : "#";

				// doRead ends every line with NEW_LINE_ST, including the last, so this loop sees
				// each line. start is the first character of the current line.
				while ((end = readSt.IndexOf(NEW_LINE_ST, start)) > -1) {
					//プリプロセッサ
					string buffSt = readSt.Substring(start, end - start);
					// A line that contains the marker is trimmed even if it turns out not to be a
					// directive, so it loses its indentation in the output.
					if (buffSt.IndexOf(strTmp) > -1) {
						//前後のWhite Spaceを削除
						buffSt = buffSt.Trim();

						//#で始まるかを調べる
						if (buffSt.IndexOf(strTmp) == 0) {

							//ディレクティブ名を取得する
							int spaceIndex = buffSt.IndexOf(" ");
							// The directive name runs up to the first space, minus the // prefix
							// in comment mode. For example, //#define DEBUG has its space at 9,
							// which gives Substring(2, 7) = #define. A tab is not a separator, so
							// #define followed by a tab matches no directive and stays as text.
							string tmp = buffSt;
							if (spaceIndex > -1) {
								if (this.isUseCommentSyntax) {
									tmp = buffSt.Substring(COMMENT_ST.Length, spaceIndex - COMMENT_ST.Length);
								} else {
									tmp = buffSt.Substring(0, spaceIndex);
								}
							} else if (this.isUseCommentSyntax) {
								tmp = buffSt.Substring(COMMENT_ST.Length);
							}

							// String.IsInterned returns either null or the pooled string, and ==
							// compares string values, so each test holds exactly when tmp equals
							// that directive literal.
							if (String.IsInterned(tmp) == INCLUDE) {
								//#includeの場合
								if (spaceIndex < 0) {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") パスが指定されていません(" + buffSt + ")");
								}

								//パスを取得
								string buffStTmp = buffSt.Substring(spaceIndex).Trim();
								System.IO.FileInfo includeFileInfo = new System.IO.FileInfo(fileInfo.DirectoryName + System.IO.Path.DirectorySeparatorChar + buffStTmp);
								if (!includeFileInfo.Exists) {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") \"" + includeFileInfo.FullName + "\"にファイルが存在しません(" + buffSt + ")");
								}

								//読み込みフォルダのパスからファイルを読み込んで差し込む
								string strTmp2 = this.doRead(includeFileInfo.FullName);

								// The #include line and its newline are replaced by the file's
								// text, and end is set so the next start equals this start. For
								// example, start 40 with a two-character newline gives end 38,
								// then start 40 again. The first included line, which may itself
								// be an #include, is parsed next, and n-- offsets the n++ below.
								readSt = readSt.Remove(start, end + NEW_LINE_ST.Length - start);
								readSt = readSt.Insert(start, strTmp2);
								end = start - NEW_LINE_ST.Length;
								n--;

							} else if (String.IsInterned(tmp) == DEFINE) {
								//#defineの場合
								if (ifCount > 0) {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") \"#define\"の場所が不正です(" + buffSt + ")");
								}
								if (spaceIndex < 0) {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") シンボルがありません(" + buffSt + ")");
								}

								//記号を取得する
								string buffStTmp = buffSt.Substring(spaceIndex, buffSt.Length - spaceIndex).Trim();
								char[] charArray = buffStTmp.ToCharArray();
								if (charArray[0] >= '0' && charArray[0] <= '9') {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") シンボルの先頭に数字を使うことはできません(" + buffSt + ")");
								}

								if (buffStTmp.IndexOf(" ") > -1) {
									//文字列置き換えの場合
									string[] strTmp3 = buffStTmp.Split(' ');
									if (strTmp3[0].IndexOf("\t") > -1) {
										throw new InvalidSyntaxException(path + ":(Line " + n + ") シンボルにタブは使用できません(" + buffSt + ")");
									}
									charArray = strTmp3[0].ToCharArray();
									for (int i = 0; i < charArray.Length; i++) {
										if (charArray[i] >= '0' && charArray[i] <= '9') { ;
										} else if (charArray[i] >= 'A' && charArray[i] <= 'Z') { ;
										} else if (charArray[i] >= 'a' && charArray[i] <= 'z') { ;
										} else if (charArray[i] == '_' || charArray[i] == ' ' || charArray[i] == '.') { ;
										} else {
											throw new InvalidSyntaxException(path + ":(Line " + n + ") シンボルに使用できない文字が含まれています(" + buffSt + ")");
										}
									}
									if (defineList.Contains(strTmp3[0])
										|| definePPHash.Contains(strTmp3[0])
										|| defineSPHash.Contains(strTmp3[0])) {
										//記法が重複している場合
										throw new InvalidSyntaxException(path + ":(Line " + n + ") 同名のシンボルは定義済みです(" + buffSt + ")");
									}
									// The replacement is everything after the name and one
									// separator. For VER 1.0 beta, delimitIndex = 0 + 3 + 1 = 4
									// and the text is 1.0 beta; with two spaces after VER, the
									// text keeps one leading space.
									int delimitIndex = buffStTmp.IndexOf(strTmp3[0]) + strTmp3[0].Length + 1;
									strTmp3[1] = buffStTmp.Substring(delimitIndex);
									if (defineList.Contains(strTmp3[1])
										|| definePPHash.Contains(strTmp3[1])
										|| defineSPHash.Contains(strTmp3[1])) {
										//置き換え文字列はdefineされている場合
										throw new InvalidSyntaxException(path + ":(Line " + n + ") 置き換え文字列がシンボルとして定義済みです(" + buffSt + ")");
									}
									defineList.Add(strTmp3[0]);
									definePPHash.Add(strTmp3[0], strTmp3[1]);
								} else {
									//処理フラグ変数の場合
									if (buffStTmp.IndexOf("\t") > -1) {
										throw new InvalidSyntaxException(path + ":(Line " + n + ") シンボルにタブは使用できません(" + buffSt + ")");
									}
									// charArray still holds the whole symbol taken above, and a
									// flag may contain only letters, digits and underscore.
									for (int i = 0; i < charArray.Length; i++) {
										if (charArray[i] >= '0' && charArray[i] <= '9') { ;
										} else if (charArray[i] >= 'A' && charArray[i] <= 'Z') { ;
										} else if (charArray[i] >= 'a' && charArray[i] <= 'z') { ;
										} else if (charArray[i] == '_') { ;
											/* do nothing */
										} else {
											throw new InvalidSyntaxException(path + ":(Line " + n + ") シンボルに使用できない文字が含まれています(" + buffSt + ")");
										}
									}
									if (defineList.Contains(buffStTmp)
										|| definePPHash.Contains(buffStTmp)
										|| defineSPHash.Contains(buffStTmp)) {
										//記法が重複している場合
										throw new InvalidSyntaxException(path + ":(Line " + n + ") 同名のシンボルは定義済みです(" + buffSt + ")");
									}
									defineList.Add(buffStTmp);
								}
								//#defineの場合
								// 消さずにコメントに変換する
								this.DoCreateTextLine(currentLine, COMMENT_ST + buffSt);

							} else if (String.IsInterned(tmp) == UNDEF) {
								//#undefの場合
								if (ifCount > 0) {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") \"#undef\"の場所が不正です(" + buffSt + ")");
								}
								if (spaceIndex < 0) {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") シンボルがありません(" + buffSt + ")");
								}

								//記号を取得する
								string buffStTmp = buffSt.Substring(spaceIndex, buffSt.Length - spaceIndex).Trim();
								if (buffStTmp.IndexOf(" ") > -1 || buffStTmp.IndexOf("\t") > -1) {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") シンボルが無効です(" + buffSt + ")");
								}
								char[] charArray = buffStTmp.ToCharArray();
								if (charArray[0] >= '0' && charArray[0] <= '9') {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") シンボルの先頭に数字を使うことはできません(" + buffSt + ")");
								}
								for (int i = 0; i < charArray.Length; i++) {
									if (charArray[i] >= '0' && charArray[i] <= '9') { ;
									} else if (charArray[i] >= 'A' && charArray[i] <= 'Z') { ;
									} else if (charArray[i] >= 'a' && charArray[i] <= 'z') { ;
									} else if (charArray[i] == '_' || charArray[i] == '.') { ;
									} else {
										throw new InvalidSyntaxException(path + ":(Line " + n + ") シンボルに使用できない文字が含まれています(" + buffSt + ")");
									}
								}
								// Undefining a name that was never defined is accepted silently.
								// The name is removed from each table that has it.
								if (defineList.Contains(buffStTmp)) {
									defineList.Remove(buffStTmp);
								}
								if (definePPHash.Contains(buffStTmp)) {
									definePPHash.Remove(buffStTmp);
								}
								if (defineSPHash.Contains(buffStTmp)) {
									defineSPHash.Remove(buffStTmp);
								}
								//#undefの場合
								// 消さずにコメントに変換する
								this.DoCreateTextLine(currentLine, COMMENT_ST + buffSt);

							} else if (String.IsInterned(tmp) == IF) {
								//#ifの場合
								if (spaceIndex < 0) {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") シンボルがありません(" + buffSt + ")");
								}

								// The #if node becomes current, so the lines that follow are added
								// as its children until the next #elif, #else or #endif.
								IfLine ifLine = new IfLine();
								ifLine.ParentLine = currentLine;
								ifLine.Text = buffSt;
								ifLine.DefineList = (ArrayList)defineList.Clone();
								ifLine.DefineReplaceHash = (Hashtable)definePPHash.Clone();
								ifCount++;
								ifLine.SyntaxCheck(n);
								currentLine.AddChildLine(ifLine);
								currentLine = ifLine;

							} else if (String.IsInterned(tmp) == ELSE) {
								//#elseの場合
								if (currentLine == rootLine || currentLine is ElseLine) {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") ペアになる\"#if\"がありません(" + buffSt + ")");
								}

								ElseLine elseLine = new ElseLine();
								// #else is added as a sibling of the branch it ends, under the
								// same parent, and becomes the current node. ifCount stays the
								// same because the depth does not change.
								elseLine.ParentLine = currentLine.ParentLine;
								elseLine.Text = buffSt;
								elseLine.DefineList = (ArrayList)defineList.Clone();
								elseLine.DefineReplaceHash = (Hashtable)definePPHash.Clone();
								elseLine.SyntaxCheck(n);
								currentLine.ParentLine.AddChildLine(elseLine);
								currentLine = elseLine;

							} else if (String.IsInterned(tmp) == ELIF) {
								//#elifの場合
								if (currentLine == rootLine || currentLine is ElseLine) {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") ペアになる\"#if\"がありません(" + buffSt + ")");
								}
								if (spaceIndex < 0) {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") シンボルがありません(" + buffSt + ")");
								}

								// #elif must follow an open #if or #elif, never #else, and it
								// joins the chain as a sibling in the same way as #else.
								ElifLine elifLine = new ElifLine();
								elifLine.ParentLine = currentLine.ParentLine;
								elifLine.Text = buffSt;
								elifLine.DefineList = (ArrayList)defineList.Clone();
								elifLine.DefineReplaceHash = (Hashtable)definePPHash.Clone();
								elifLine.SyntaxCheck(n);
								currentLine.ParentLine.AddChildLine(elifLine);
								currentLine = elifLine;

							} else if (String.IsInterned(tmp) == ENDIF) {
								//#endifの場合
								if (currentLine == rootLine) {
									throw new InvalidSyntaxException(path + ":(Line " + n + ") ペアになる\"#if\"がありません(" + buffSt + ")");
								}

								EndifLine endifLine = new EndifLine();
								// Stepping to the parent closes the chain, and the EndifLine is
								// added after it. For example, #if A, x, #else, y, #endif at top
								// level gives the root the children IfLine(x), ElseLine(y) and
								// EndifLine.
								currentLine = currentLine.ParentLine;
								endifLine.ParentLine = currentLine;
								endifLine.Text = buffSt;
								endifLine.SyntaxCheck(n);
								currentLine.AddChildLine(endifLine);
								ifCount--;
							} else {
								//#で始まるが変換対象外
								TextLine tlTmp = this.DoCreateTextLine(currentLine, buffSt);
								tlTmp.DefineList = (ArrayList)defineList.Clone();
								tlTmp.DefineReplaceHash = (Hashtable)definePPHash.Clone();
							}

						} else {
							//#で始まらない
							TextLine tlTmp = this.DoCreateTextLine(currentLine, buffSt);
							tlTmp.DefineList = (ArrayList)defineList.Clone();
							tlTmp.DefineReplaceHash = (Hashtable)definePPHash.Clone();
						}
					} else {
						//プリプロセッサではない
						TextLine tlTmp = this.DoCreateTextLine(currentLine, buffSt);
						tlTmp.DefineList = (ArrayList)defineList.Clone();
						tlTmp.DefineReplaceHash = (Hashtable)definePPHash.Clone();
					}

					n++;
					start = end + NEW_LINE_ST.Length;
				}
				// A node still open at the end of input means an #if without an #endif, and n - 1
				// is the last line read.
				if (currentLine != rootLine) {
					throw new InvalidSyntaxException(path + ":(Line " + (n - 1) + ") \"#if\"と\"#endif\"の数が正しくありません");
				}
			} catch (Exception) {
				throw;
			}
		}

		//テキストの行を作成し一行追加します
		private TextLine DoCreateTextLine(LineBase parentLine, string readSt)
		{
			// Appends a TextLine under parentLine in reading order and returns it so the caller
			// can attach define snapshots.
			TextLine tl = new TextLine();
			tl.ParentLine = parentLine;
			tl.Text = readSt;
			parentLine.AddChildLine(tl);

			return tl;
		}

		//テキストに出力
		public void DoWrite(string path)
		{
			System.IO.StreamWriter sw = null;
			// Encoding.Default, the system ANSI code page, matches the encoding doRead uses, and
			// FileMode.Create replaces any existing file.
			try {
				//出力するストリーム
				sw = new System.IO.StreamWriter(new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Write), System.Text.Encoding.Default);

				sw.Write(rootLine.GetProcessedText());
			} finally {
				//Close
				if (sw != null) {
					sw.Close();
				}
			}
		}

		//ファイル一つ分を読み込みます
		private string doRead(string path)
		{
			StreamReader sr = null;
			try {
				sr = new StreamReader(File.OpenRead(path), Encoding.Default);
				string buffSt;
				StringBuilder inputSb = new StringBuilder();

				// ReadLine strips \r\n, \n or \r, and each line is rejoined with NEW_LINE_ST, so
				// line endings are normalised and a final line without a newline gets one. An
				// empty file gives an empty string and an empty tree.
				while ((buffSt = sr.ReadLine()) != null) {
					inputSb.Append(buffSt + NEW_LINE_ST);
				}

				return inputSb.ToString();
			} catch (Exception) {
				throw;
			} finally {
				if (sr != null) {
					sr.Close();
				}
			}
		}
		#endregion
	}
}
