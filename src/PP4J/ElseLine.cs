namespace com.ZensaRo.PP4J
{
	/// <summary>
	/// Summary description for ElseLine.
	/// </summary>
	internal class ElseLine : IfLine
	{
		protected static readonly string KEYWORD = "#else";

		/// <summary>
		/// #else has no condition, so there is nothing to check.
		/// </summary>
		internal override void SyntaxCheck(int lineNo) 
		{
			
		}
	}
}
