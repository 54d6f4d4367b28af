/*
 * Holds one command setting (name, application and argument string) as three string properties
 * that start empty; the setters store whatever they receive without checks, null included.
 */
namespace com.ZensaRo.MIDPBuilder2 
{
	/// <summary>
	/// Summary description for ExecuteSettingValues.
	/// </summary>
	public class ExecuteSettingValues
	{
		private string name = "";
		private string application = "";
		private string arg = "";

		public ExecuteSettingValues()
		{
		}

		public string Name 
		{
			set
			{
				this.name = value;
			}
			get
			{
				return name;
			}
		}

		public string Application 
		{
			set
			{
				this.application = value;
			}
			get
			{
				return application;
			}
		}

		public string Arg 
		{
			set
			{
				this.arg = value;
			}
			get
			{
				return arg;
			}
		}
	}
}
