/*
 * Key/value pair whose key is read-only through the property and changed only by SetKey, while the
 * value is freely settable; both start as empty strings.
 */
namespace com.ZensaRo.MIDPBuilder2 
{
	/// <summary>
	/// Summary description for FixedAttribute.
	/// </summary>
	public class FixedAttribute
	{
		private string key = "";
		private string val = "";

		public FixedAttribute()
		{
		}

		public string Key 
		{
			get 
			{
				return this.key;
			}
		}

		public string Value
		{
			set
			{
				this.val = value;
			}
			get
			{
				return this.val;
			}
		}

		public void SetKey(string key)
		{
			this.key = key;
		}
	}
}
