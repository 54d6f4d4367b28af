/*
 * Base of the condition-tree nodes: each holds write-only text and a define list that starts
 * empty, and evaluates itself to a bool through DoEstimate.
 */
using System.Collections;

namespace com.ZensaRo.PP4J
{
	/// <summary>
	/// Summary description for SyntaxBase.
	/// </summary>
	internal abstract class SyntaxBase
	{
		protected string text;
		protected ArrayList defineList = new ArrayList();

		abstract internal bool DoEstimate();
		
		internal string Text
		{
			set
			{
				this.text=value;
			}
		}

		internal ArrayList DefineList
		{
			set
			{
				this.defineList=value;
			}
		}
	}
}
