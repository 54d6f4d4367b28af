/*
 * Checks that the about dialog's version text ends with the trial suffix and that its link carries
 * MainForm.APPLICATION_URL.
 */
using System.Windows.Forms;
using com.ZensaRo.MIDPBuilder2;
using Xunit;

namespace MIDPBuilder2.Tests
{
	public class AboutTests
	{
		[Fact]
		public void AboutShowsTheTrialEditionAndTheProductLink()
		{
			AboutDialog dialog = new AboutDialog();

			Assert.EndsWith(" 試用版", ((Label)TestEnvironment.GetField(dialog, "versionLabel")).Text);
			Assert.Equal(MainForm.APPLICATION_URL, ((LinkLabel)TestEnvironment.GetField(dialog, "linkLabel")).Links[0].LinkData);
		}
	}
}
