namespace com.ZensaRo.PP4J
{
	/// <summary>
	/// 演算子(==, !=, &amp;&amp;, ||, !)を表すクラス
	/// </summary>
	internal class OperatorSyntax : SyntaxBase
	{
		/// <summary>
		/// An operator has no value of its own; ExpressionSyntax only calls Compare on it.
		/// </summary>
		internal override bool DoEstimate()
		{
			return false;
		}

		/// <summary>
		/// Combines the value so far with the next operand. The unary "!" ignores the value so
		/// far and negates the operand.
		/// </summary>
		internal bool Compare(bool left, bool right)
		{
			switch (text)
			{
				case "==":
					return left == right;
				case "!=":
					return left != right;
				case "&&":
					return left && right;
				case "||":
					return left || right;
				default:
					return !right;
			}
		}
	}
}
