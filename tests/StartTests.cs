/*
 * Checks the consent gate at launch: agreeing moves from scene Start to SampleScene and stores
 * consentagree as "1", so a relaunch passes straight through, while disagreeing quits the app.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void ConsentGate()
    {
        using (var s = new Session())
        {
            Assert.Equal("scene Start\n", s.Run());
            Assert.True(s.Shown("PrivacyPanel"));
            Assert.Contains("scene SampleScene", s.Run("click AgreeButton"));
            Assert.Equal("1", s.Pref("consentagree"));
            s.Restart();
            Assert.Equal("scene Start\nscene SampleScene\n", s.Run());
        }
        using (var s = new Session())
        {
            Assert.Contains("Quit", s.Run("click DisagreeButton"));
            Assert.True(s.App.Quit);
        }
    }
}
