/*
 * Checks an #elif line with IfLine's parser, passing its own keyword because "#if" is not a
 * substring of "#elif".
 */
using System;

namespace com.ZensaRo.PP4J
{
	/// <summary>
	/// Summary description for ElifLine.
	/// </summary>
	internal class ElifLine : IfLine
	{
		protected static readonly string KEYWORD = "#elif";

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
	}
}
