using Xunit;

public class GlobalsTests : Play {
    [Fact]
    public void SentencesFollowTheSystemLanguage () {
        Globals.LoadLanguage ();
        Assert.Equal ("Touchez pour commencer", Globals.T ("Tap to start"));
        Assert.Equal ("Not in the file", Globals.T ("Not in the file"));
    }

    [Fact]
    public void ProgressIsSavedLoadedAndReset () {
        Progress (4, 3, 2);
        Globals.COMPLETED = 0;
        Globals.stars[2] = 0;
        Globals.loadData ();
        Assert.Equal (4, Globals.COMPLETED);
        Assert.Equal (2, Globals.stars[2]);
        Globals.resetData ();
        Globals.loadData ();
        Assert.Equal (0, Globals.COMPLETED);
        Assert.Equal (0, Globals.stars[1]);
    }
}
