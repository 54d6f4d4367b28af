namespace com.ZensaRo.MIDPBuilder2 
{
	/// <summary>
	/// Summary description for FixedAttribute4MIDlet.
	/// </summary>
	public class FixedAttribute4MIDlet
	{
		/// <summary>
		/// Every field starts empty. The key is read-only and can be changed only through SetKey.
		/// </summary>
		private string key = "";
		private string name = "";
		private string icon = "";
		private string cla = "";

		public FixedAttribute4MIDlet()
		{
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
