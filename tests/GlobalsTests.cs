/*
 * Checks the translation and saved-progress behaviour of the static Globals class, on top of the
 * French culture that the Play base sets for each test. One test reads translations directly, and
 * one rewrites the localization file on disk and restores it afterwards. The third round-trips
 * progress through saveData and loadData.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Xunit;

public class GlobalsTests : Play {
    [Fact]
    public void SentencesFollowTheSystemLanguage () {
        Globals.LoadLanguage ();
        Assert.Equal ("Touchez pour commencer", Globals.T ("Tap to start"));
        // A sentence with no entry in the file comes back unchanged.
        Assert.Equal ("Not in the file", Globals.T ("Not in the file"));
    }

    [Fact]
    public void AnUnlistedLanguageGetsEnglishEvenWithAnEmptyLastLine () {
        var file = Path.Combine (AppContext.BaseDirectory, "Resources", "Localization.txt");
        var text = File.ReadAllText (file);
        // The flag is private and static, so it is reset through reflection; the next scene load
        // then rereads the file under the new culture.
        var loaded = typeof (Globals).GetField ("languageLoaded", BindingFlags.NonPublic | BindingFlags.Static);
        CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo ("it-IT");
        try {
            // Appending a newline leaves the file's last line empty, which must not stop the
            // English fallback.
            File.WriteAllText (file, text + "\n");
            loaded.SetValue (null, false);
            Run ("load startscreen");
            Assert.Equal ("Tap to start", Text ("TapText"));
        } finally {
            // Restores the file and clears the flag again, so later tests reload the unchanged
            // translations.
            File.WriteAllText (file, text);
            loaded.SetValue (null, false);
        }
    }

    [Fact]
    public void ProgressIsSavedLoadedAndReset () {
        // Stores 4 completed levels, stars[1] = 3 and stars[2] = 2, with every other star count at
        // 0, then saves them.
        Progress (4, 3, 2);
        // Clearing the in-memory values proves that loadData restores them from storage.
        Globals.COMPLETED = 0;
        Globals.stars[2] = 0;
        Globals.loadData ();
        Assert.Equal (4, Globals.COMPLETED);
        Assert.Equal (2, Globals.stars[2]);
        // The reset is saved before reloading, so the zeros must come back from storage.
        Globals.resetData ();
        Globals.saveData ();
        Globals.loadData ();
        Assert.Equal (0, Globals.COMPLETED);
        Assert.Equal (0, Globals.stars[1]);
    }
}
