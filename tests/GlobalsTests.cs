using System.Globalization;
using Xunit;

// The scripts keep static state: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GlobalsTests {
    public GlobalsTests () {
        CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo ("fr-FR");
    }

    [Fact]
    public void SentencesFollowTheSystemLanguage () {
        Globals.LoadLanguage ();
        Assert.Equal ("Touchez pour commencer", Globals.T ("Tap to start"));
        Assert.Equal ("Not in the file", Globals.T ("Not in the file"));
    }

    [Fact]
    public void ProgressIsSavedLoadedAndReset () {
        Globals.COMPLETED = 4;
        Globals.stars[2] = 2;
        Globals.saveData ();
        Globals.COMPLETED = 0;
        Globals.stars[2] = 0;
        Globals.loadData ();
        Assert.Equal (4, Globals.COMPLETED);
        Assert.Equal (2, Globals.stars[2]);
        Globals.resetData ();
        Globals.loadData ();
        Assert.Equal (0, Globals.COMPLETED);
        Assert.Equal (0, Globals.stars[2]);
    }
}
