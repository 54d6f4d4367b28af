/*
 * Groups a name, icon and class string under a key that only SetKey changes. The other three have
 * public properties and internal fields that code in the same assembly can write directly. All
 * four start as empty strings.
 */
namespace com.ZensaRo.MIDPBuilder2 
{
	/// <summary>
	/// Summary description for MIDletsAttribute.
	/// </summary>
	public class MIDletsAttribute
	{
		private string key = "";
		internal string name = "";
		internal string icon = "";
		internal string cla = "";

		public MIDletsAttribute()
		{
		}

		/// <summary>
		/// The key stays empty here, so SetKey must be called separately.
		/// </summary>
		public MIDletsAttribute(string name, string icon, string cls)
		{
			this.name = name;
			this.icon = icon;
			this.cla = cls;
		}

		public string Key 
		{
			get 
			{
				return this.key;
			}
		}

		public string Name
		{
			set
			{
				this.name = value;
			}
			get
			{
				return this.name;
			}
		}

		public string Icon
		{
			set
			{
				this.icon = value;
			}
			get
			{
				return this.icon;
			}
		}

		public string Class
		{
			set
			{
				this.cla = value;
			}
			get
			{
				return this.cla;
			}
		}

		public void SetKey(string key)
		{
			this.key = key;
		}
	}
}
