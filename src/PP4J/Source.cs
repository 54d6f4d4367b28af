/*
 * Joins the processed text of the child lines and decides which branch of each if/elif/else chain
 * is accepted. Once a branch accepts, later elif and else lines in that chain are marked not
 * acceptable, and all other lines take this block's acceptability.
 */
using System.Text;

namespace com.ZensaRo.PP4J
{
	/// <summary>
	/// アノテーションを行管理するクラス
	/// </summary>
	internal class Source:LineBase
	{
		internal override string GetProcessedText() 
		{
			StringBuilder _buffer = new StringBuilder();
			bool acceptableFlag = false;
			for(int i = 0, n = chileList.Count;i<n;i++ ) {
				if(this[i] is ElifLine) {
					ElifLine elifLine = (ElifLine)this[i];
					// acceptableFlag carries across siblings, so an elif is only evaluated when no
					// earlier branch in the chain accepted.
					if(acceptableFlag)
						elifLine.IsAcceptable = false;
					else {
						acceptableFlag = elifLine.AcceptableCheck();
						elifLine.IsAcceptable = acceptableFlag;
					}
					_buffer.Append(this[i].GetProcessedText());
				}
				else if(this[i] is ElseLine) {
					ElseLine elseline = (ElseLine)this[i];
					// If no branch accepted, the else keeps whatever IsAcceptable it already had.
					if(acceptableFlag)
						elseline.IsAcceptable = false;
					_buffer.Append(this[i].GetProcessedText());
				}
				else if(this[i] is IfLine) {
					IfLine ifLine = (IfLine)this[i];
					// Each if starts a new chain, so the flag is reset to this if's own result.
					acceptableFlag = ifLine.AcceptableCheck();
					ifLine.IsAcceptable = acceptableFlag;
					_buffer.Append(this[i].GetProcessedText());
				}
				else {
					this[i].IsAcceptable = this.isAcceptable;
					_buffer.Append(this[i].GetProcessedText());
				}
			}
			return _buffer.ToString();
		}
		internal override void SyntaxCheck(int lineNo) {
		}
	}
}
