/*
 * Reads the stream one line at a time and passes each line, with a newline added back, to the
 * parent's Append4ReadString. Reader and ReadStreamThreadParent must both be set before
 * DoStreamRead is called.
 */
using System;

namespace com.ZensaRo.MIDPBuilder2
{
	public class StreamReadThread
	{
		private IReadStreamThreadParent parent;
		private System.IO.StreamReader reader;

		public IReadStreamThreadParent ReadStreamThreadParent {
			get {
				return parent;
			}
			set {
				this.parent = value;
			}
		}

		public System.IO.StreamReader Reader {
			get {
				return reader;
			}
			set {
				this.reader = value;
			}
		}

		public StreamReadThread()
		{
		}

		public void DoStreamRead() {
			try {
				string line;
				// ReadLine strips line terminators, so Environment.NewLine restores them; any
				// exception ends reading without being reported.
				while((line = reader.ReadLine()) != null) {
					parent.Append4ReadString(line + System.Environment.NewLine);
				}
			}
			catch(Exception){
			}
		}

	}

	public interface IReadStreamThreadParent {
		void Append4ReadString(string text);
	}
}
