/*
 * Emits a plain text line after substituting defined names, and prefixes the comment marker when
 * the line is not accepted.
 */
using System;

namespace com.ZensaRo.PP4J
{
	/// <summary>
	/// テキストを処理する行のクラス
	/// </summary>	
	internal class TextLine:LineBase {
		internal override string GetProcessedText() {
			if(defineReplaceHash != null) {
				for(int i=0;i<defineList.Count;i++) {
					String key = defineList[i].ToString();
					if(defineReplaceHash.ContainsKey(key)) {
						String replaceText = defineReplaceHash[key].ToString();
						// Keys apply in defineList order, so later keys also match text from
						// earlier replacements.
						text = text.Replace(key, replaceText);
					}				
				}				
			}

			if(isAcceptable) {
				return text + PP4J.NEW_LINE_ST;
			}
			else { 
				return PP4J.COMMENT_ST + text + PP4J.NEW_LINE_ST;
			}
		}
		internal override void SyntaxCheck(int lineNo) {
		}
	}
}
