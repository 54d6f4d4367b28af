/*
 * A node of a parsed #if condition, holding an ordered list of symbols, operators and nested
 * expressions. It is evaluated left to right with no operator precedence. DoEstimate hands its
 * define list to each symbol or sub-expression before evaluating it. Each operator is held until
 * the next operand, whose result it combines with the running result through
 * OperatorSyntax.Compare.
 */
using System.Collections;

namespace com.ZensaRo.PP4J
{
	/// <summary>
	/// Summary description for ExpressionSyntax.
	/// </summary>
	internal class ExpressionSyntax : SyntaxBase
	{
		internal const string LEFT_BRANCKET = "(";
		internal const string RIGHT_BRANCKET = ")";

		private ArrayList childList = new ArrayList();

		private ExpressionSyntax parent = null;

		internal ExpressionSyntax Parent
		{
			get
			{
				return parent;
			}
			set
			{
				this.parent = value;
			}
		}

		public ExpressionSyntax()
			: base()
		{
		}

		internal SyntaxBase this[int index]
		{
			get
			{
				return (SyntaxBase)this.childList[index];
			}
		}

		internal int ChildCount
		{
			get
			{
				return this.childList.Count;
			}
		}
		
		internal void Add(SyntaxBase child)
		{
			this.childList.Add(child);
		}

		/// <summary>
		/// In a "!" node built by IfLine the operator is the first child, so its operand reaches
		/// Compare with false as the running value; an operator with nothing after it is dropped,
		/// and an empty list yields false.
		/// </summary>
		internal override bool DoEstimate()
		{
			int childListCount = childList.Count;
			bool estimateResult = false;

			OperatorSyntax opSyntax = null;

			for (int i=0;i<childListCount;i++)
			{
				if (childList[i] is SymbolSyntax)
				{
					SymbolSyntax symbol = (SymbolSyntax)childList[i];
					symbol.DefineList = this.defineList;

					if (opSyntax != null)
					{
						estimateResult = opSyntax.Compare(estimateResult, symbol.DoEstimate());
						opSyntax = null;
					} 
					else 
					{
						estimateResult = symbol.DoEstimate();
					}
				}
				else if (childList[i] is OperatorSyntax)
				{
					opSyntax = (OperatorSyntax)childList[i];
				}
				else if (childList[i] is ExpressionSyntax)
				{	
					ExpressionSyntax exp = (ExpressionSyntax)childList[i];
					exp.DefineList = this.defineList;

					if (opSyntax != null)
					{
						estimateResult = opSyntax.Compare(estimateResult, exp.DoEstimate());
						opSyntax = null;
					} 
					else 
					{
						estimateResult = exp.DoEstimate();
					}
				}
			}

			return estimateResult;
		}

	}
}
