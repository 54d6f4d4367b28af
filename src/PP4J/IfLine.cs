/*
 * Handles #if lines, and through subclasses #elif and #else lines. SyntaxCheck parses the
 * condition text into a tree of ExpressionSyntax, SymbolSyntax and OperatorSyntax nodes, and
 * AcceptableCheck evaluates that tree against the define list. GetProcessedText then emits the
 * directive and its child lines, deciding for each child whether it is accepted. SyntaxCheck must
 * run before AcceptableCheck, because only SyntaxCheck builds rootExpression.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace com.ZensaRo.PP4J
{
	/// <summary>
	/// Summary description for IfLine.
	/// </summary>
	internal class IfLine : LineBase
	{
		protected static readonly string KEYWORD = "#if";
		private ExpressionSyntax rootExpression;

		public IfLine()
		{
		}

		/// <summary>
		/// When this line is not accepted, no condition is evaluated and every child, #elif and
		/// #else included, is turned off.
		/// </summary>
		internal override string GetProcessedText()
		{
 			StringBuilder returnValue = new StringBuilder(PP4J.COMMENT_ST + text + PP4J.NEW_LINE_ST);
			int size = this.chileList.Count;
			
			if (this.isAcceptable) 
			{
				bool hasAcceptable = false;

				// ElifLine and ElseLine both derive from IfLine, so they must be tested before the
				// IfLine branch, which would otherwise catch them.
				for (int i = 0; i < size; i++) 
				{
					if (this[i] is ElifLine) 
					{
						ElifLine elifLine = (ElifLine)this[i];

						// Once a branch has matched, the conditions of later #elif lines are not
						// evaluated at all, and those lines are turned off.
						if (!hasAcceptable) 
						{
							hasAcceptable = elifLine.AcceptableCheck();
							elifLine.IsAcceptable = hasAcceptable;
						}
						else
						{
							elifLine.IsAcceptable = false;
						}
						returnValue.Append(this[i].GetProcessedText());
					} 
					else if (this[i] is ElseLine) 
					{
						ElseLine elseLine = (ElseLine)this[i];

						// An #else is turned off only after an earlier branch matched; otherwise
						// its flag is left as it was.
						if (hasAcceptable)
						{
							elseLine.IsAcceptable = false;
						}

						returnValue.Append(this[i].GetProcessedText());
					} 
					else if (this[i] is IfLine) 
					{
						IfLine ifLine = (IfLine)this[i];

						// The nested #if's result also becomes hasAcceptable, which later #elif
						// and #else children of this line then see.
						hasAcceptable = ifLine.AcceptableCheck();
						ifLine.IsAcceptable = hasAcceptable;
						returnValue.Append(this[i].GetProcessedText());
					} 
					else 
					{
						this[i].IsAcceptable = this.isAcceptable;
						returnValue.Append(this[i].GetProcessedText());
					}
				}
			} 
			else 
			{
				for (int i = 0; i < size; i++) 
				{
					this[i].IsAcceptable = this.isAcceptable;
					returnValue.Append(this[i].GetProcessedText());
				}
			}

			return returnValue.ToString();
		}

		/// <summary>
		/// Dereferences rootExpression, so it throws unless SyntaxCheck ran first; the result is
		/// kept in isAcceptable for GetProcessedText.
		/// </summary>
		internal bool AcceptableCheck()
		{
			this.rootExpression.DefineList = this.defineList;
			
			this.isAcceptable = this.rootExpression.DoEstimate();
			return this.isAcceptable;
		}

		internal override void SyntaxCheck(int lineNo)
		{
			try 
			{
				SyntaxCheck(KEYWORD, lineNo);
			}
			catch (Exception e) 
			{
				throw e;
			}
		}

		/// <summary>
		/// Example: "#if A &amp;&amp; !(B || C)" splits into "A", "&amp;&amp;", "!(B", "||", "C)"
		/// and builds root [A, &amp;&amp;, N], where N is [!, G] and G is [B, ||, C]; G is a child
		/// of N but its Parent is the root, so the ")" after C returns straight to the root.
		/// </summary>
		internal void SyntaxCheck(string keyword, int lineNo)
		{
			// Defined symbols that have an entry in defineReplaceHash are replaced in the text
			// before it is parsed, as whole words only.
			for (int i = 0; i < defineList.Count; ++i)
			{
				string hashKey = defineList[i].ToString();

				if (defineReplaceHash.ContainsKey(hashKey))
				{
					string hashValue = defineReplaceHash[hashKey].ToString();
					// Regex.Escape keeps the key's characters literal, and doubling "$" stops the
					// value from being read as a substitution pattern.
					text = Regex.Replace(text, @"\b" + Regex.Escape(hashKey) + @"\b", hashValue.Replace("$", "$$"));
				}
			}

			int index = text.IndexOf(keyword); 
			string splitString = text.Substring(
				index+keyword.Length
				, text.Length - (index + keyword.Length)).Trim();
	

			// Operators must stand apart from symbols: "A&&B" is one token and fails the character
			// check, while runs of spaces give empty tokens that add nothing.
			string[] splitedString = splitString.Split(new char[]{' ','\t'});
			
			bool prevIsEstimator = false;

			rootExpression = new ExpressionSyntax();

			ExpressionSyntax curExp = rootExpression;

			// Set after "!" opens its own sub-expression; the next symbol or group then closes
			// that sub-expression.
			bool isUnary = false;

			for (int i=0;i<splitedString.Length;i++)
			{
				switch(splitedString[i])
				{
					case "==":
						if (prevIsEstimator)
						{
							throw new InvalidSyntaxException("演算子が重なっています : Line " + lineNo);
						}
						
						prevIsEstimator = true;

						OperatorSyntax eqOp = new OperatorSyntax();
						eqOp.Text = splitedString[i];

						curExp.Add(eqOp);

						continue;

					case "!=":
						if (prevIsEstimator)
						{
							throw new InvalidSyntaxException("演算子が重なっています : Line " + lineNo);
						}
						
						prevIsEstimator = true;

						OperatorSyntax neqOp = new OperatorSyntax();
						neqOp.Text = splitedString[i];

						curExp.Add(neqOp);

						continue;

					case "&&":
						if (prevIsEstimator)
						{
							throw new InvalidSyntaxException("演算子が重なっています : Line " + lineNo);
						}
						
						prevIsEstimator = true;

						OperatorSyntax andOp = new OperatorSyntax();
						andOp.Text = splitedString[i];

						curExp.Add(andOp);

						continue;

					case "||":
						if (prevIsEstimator)
						{
							throw new InvalidSyntaxException("演算子が重なっています : Line " + lineNo);
						}
						
						prevIsEstimator = true;

						OperatorSyntax orOp = new OperatorSyntax();
						orOp.Text = splitedString[i];

						curExp.Add(orOp);

						continue;

				}

				try 
				{
					decimal.Parse(splitedString[i]);
					throw new InvalidSyntaxException("構文が不正です : Line " + lineNo);
				}
				catch (Exception)
				{
				}
			
				prevIsEstimator = false;

				int startIndex = -1;
				char[] charArray = splitedString[i].ToCharArray();

				bool isFirstStr = true;

				// startIndex marks where the pending symbol began, with -1 meaning none;
				// isFirstStr is true at the token start and right after "(", the only places where
				// "!" may appear.
				for (int j=0;j<splitedString[i].Length;j++)
				{
					if ((charArray[j] >= '0' && charArray[j] <= '9') ||
						(charArray[j] >= 'A' && charArray[j] <= 'Z') ||
						(charArray[j] >= 'a' && charArray[j] <= 'z') ||
						charArray[j] == '!' || charArray[j] == '_' || charArray[j] == '(' || charArray[j] == ')') 
					{
					}
					else 
					{
						throw new InvalidSyntaxException("シンボルに使用できない文字が含まれています : Line " + lineNo);
					}

					switch(splitedString[i].Substring(j,1))
					{
						// Adds a sub-expression that starts with a "!" operator and moves into it,
						// so the next operand lands after the "!".
						case "!":
							if (!isFirstStr)
							{
								throw new InvalidSyntaxException("構文が不正です : Line " + lineNo);
							}

							ExpressionSyntax newUnaryExp = new ExpressionSyntax();
							newUnaryExp.Parent = curExp;
							
							curExp.Add(newUnaryExp);

							curExp = newUnaryExp;

							OperatorSyntax unaryOp = new OperatorSyntax();
							unaryOp.Text = "!";

							curExp.Add(unaryOp);

							startIndex = -1;
							isFirstStr = false;
							isUnary = true;

							continue;
						// A "(" right after symbol characters, as in "A(B", throws.
						case "(":
							if (startIndex >-1) 
							{
								throw new InvalidSyntaxException("構文が不正です : Line " + lineNo);
							}

							// After "!" the group becomes the operand of the "!", and its parent is
							// set above the "!" so that closing the group closes the "!" too.
							ExpressionSyntax newExp = new ExpressionSyntax();
							curExp.Add(newExp);

							if (isUnary)
							{
								curExp = curExp.Parent;
								isUnary = false;
							}

							newExp.Parent = curExp;

							curExp = newExp;

							startIndex = -1;
							isFirstStr = true;

							continue;

						// A pending symbol is added before the group closes; a ")" with no open
						// group throws.
						case ")":
							if (curExp.Parent == null) 
							{
								throw new InvalidSyntaxException("かっこが閉じていません : Line " + lineNo);
							}

							if (startIndex >-1) 
							{
								AddSymbol(curExp, splitedString[i].Substring(startIndex,j-startIndex));

								if (isUnary)
								{
									curExp = curExp.Parent;
									isUnary = false;
								}
							}

							curExp = curExp.Parent;

							startIndex = -1;
							isFirstStr = false;

							continue;

					}
					// A symbol may contain digits but not begin with one, so "2A" throws while
					// "A2" passes.
					if (startIndex < 0)
					{
						if (charArray[j] >= '0' && charArray[j] <= '9') 
						{
							throw new InvalidSyntaxException("シンボルの先頭に数字を使うことはできません : Line " + lineNo);
						}

						startIndex = j;
					}

					isFirstStr = false;
				}

				if (startIndex >-1)
				{
					AddSymbol(curExp, splitedString[i].Substring(startIndex,splitedString[i].Length-startIndex));

					if (isUnary)
					{
						curExp = curExp.Parent;
						isUnary = false;
					}
				}
			}

			// An unclosed group or "!", an empty condition, or a trailing operator all throw.
			if (curExp != rootExpression) 
			{
				throw new InvalidSyntaxException("構文が終了していません : Line " + lineNo);
			} 
			else 
			{
				if (rootExpression.ChildCount == 0 || rootExpression[rootExpression.ChildCount-1] is OperatorSyntax)
				{
					throw new InvalidSyntaxException("構文が終了していません : Line " + lineNo);
				}
			}
		}

		private void AddSymbol(ExpressionSyntax curExp, string text)
		{
			SymbolSyntax newSymbol  = new SymbolSyntax();
			newSymbol.Text = text;

			curExp.Add(newSymbol);
		}
	}
}
