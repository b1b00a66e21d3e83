// One short test a job of JOBS.md, through the player's scenes and commands.
using Xunit;

public class JobTests
{
    [Fact]
    public void J1_FirstLaunchOpensTutorialThenMain()
    {
        Session s = new Session();
        Assert.Equal("Tutorial", s.Scene);
        s.Launch();
        Assert.Equal("Main", s.Scene);
        Assert.Empty(UnityEngine.Engine.Errors);
    }
}
