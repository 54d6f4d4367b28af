/*
 * Evaluates a symbol token: true and false are literals, and any other name is true only if
 * defined.
 */
namespace com.ZensaRo.PP4J
{
	/// <summary>
	/// シンボルを解析するクラス
	/// </summary>
	internal class SymbolSyntax:SyntaxBase	{
		//トークンを評価する
		internal override bool DoEstimate() {
			if(text.Equals("true")) {
				return true;
			}
			else if(text.Equals("false")) {
				return false;
			}
			return defineList.Contains(text);
		}

	}
}
