/*
 * Outputs the #endif text prefixed with PP4J.COMMENT_ST and followed by PP4J.NEW_LINE_ST, and has
 * no syntax to check.
 */
namespace com.ZensaRo.PP4J
{
	/// <summary>
	/// Summary description for EndifLine.
	/// </summary>
	internal class EndifLine : LineBase
	{
		private static readonly string KEYWORD = "#endif";

		internal override string GetProcessedText()
		{
			return PP4J.COMMENT_ST + text + PP4J.NEW_LINE_ST;
		}

		internal override void SyntaxCheck(int lineNo)
		{
			
		}
	}
}
