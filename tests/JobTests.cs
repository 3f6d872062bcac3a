using Xunit;
using static Play;

// Job 1: the starts: the preloader, the logo and the web preloader, each through the example program.
public class StartTests
{
    [Fact]
    public void thePreloaderTheLogoAndTheWebPreloaderLeadThroughTheLoadingTransitionToTheirTitleScreens()
    {
        string[] s = of(Play.run("wait 2", "show", "wait 0.15", "show", "wait 4", "show"));
        // The intro has played its frames, and the loading label's dots cycle every 0.15 s.
        Assert.Contains("sprite /UI Root/Animation: intro_09\n", s[0]);
        Assert.Contains("label /Transition(Clone)/Load: loading ...\n", s[0]);
        Assert.Contains("label /Transition(Clone)/Load: loading \n", s[1]);
        // On mobile the title shows the platform's more-games button and no cobrand.
        Assert.Contains("sprite " + menu + "Play: play", s[2]);
        Assert.Contains("sprite " + menu + "MoreGamesPlatform: more_games", s[2]);
        Assert.DoesNotContain("Cobrand", s[2]);
        Assert.DoesNotContain("Transition(Clone)", s[2]);
        string logo = Play.runWith("Logo", Play.newPrefs(), null, "show", "wait 8", "show");
        Assert.Contains("> show\nsprite /UI Root/Logo: logo", logo);
        Assert.Contains("sprite " + menu + "Play: play", Play.after(logo, "wait 8"));
        string web = Play.runWith("--platform web WebPreloader", Play.newPrefs(), null, "show", "wait 8", "show");
        Assert.Contains("> show\nsprite /UI Root/Intro: intro", web);
        Assert.Contains("sprite " + menu + "Cobrand: logo_Y8", Play.after(web, "wait 8"));
    }
}
