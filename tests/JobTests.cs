using Xunit;

// One short test a job, through the example program.
public class StartTests
{
    [Fact]
    public void thePreloaderLeadsThroughTheLoadingTransitionToTheTitleScreen()
    {
        string output = Play.run("wait 2", "show", "wait 4", "show");
        Assert.Contains("label /Transition(Clone)/Load: loading", Play.after(output, "wait 2"));
        string title = Play.after(output, "wait 4");
        Assert.Contains("sprite /UI Root/Titlescreen/Menu/Play: play", title);
        Assert.DoesNotContain("Transition(Clone)", title);
    }
}
