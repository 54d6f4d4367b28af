using System;

namespace com.ZensaRo.PP4J 
{
	/// <summary>
	/// Summary description for InvalidSyntaxException.
	/// </summary>
	public class InvalidSyntaxException : Exception
	{
		/// <summary>
		/// Thrown messages end with the source line number.
		/// </summary>
		public InvalidSyntaxException(string message)
			:base(message)
		{
		}
	}
}
