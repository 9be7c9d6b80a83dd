/*
 * Plays the title screen and the level menu. The checks cover translated title texts, a single
 * music object kept across scene loads, and menu items whose stars or padlock come from saved
 * progress. They also cover taps that open levels or switch pages, and camera dragging and
 * flinging that settle on pages at x 0 and x -20.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
    /// <summary>
    /// The two menu pages are told apart only by the camera's x.
    /// </summary>
    private static float CameraX => Camera.main.transform.position.x;

    [Fact]
    public void TitleScreenIsTranslatedKeepsOneMusicAndATapOpensTheMenu () {
        Run ("load startscreen");
        Assert.Equal ("Engrenages", Text ("COGS"));
        Assert.Equal ("Engrenages", Text ("COGSshadow"));
        Assert.Equal ("Touchez pour commencer", Text ("TapText"));
        Assert.Equal (new Color (0.2f, 0.2f, 0.2f, 1), Find ("TapText").renderer.material.color);
        Assert.Equal (11.25f + 1, Find ("cogintro").transform.eulerAngles.y);
        Run ("down 100 100", "up 100 100");
        Assert.Equal ("menu", Engine.loadedLevel);
        Run ("load startscreen");
        // After going to the menu and back, there must still be one music object, playing; Single
        // fails if a second copy was created.
        var music = ((GameObject[]) Object.FindObjectsOfType (typeof (GameObject))).Where (o => o.name == "music");
        Assert.True (music.Single ().audio.isPlaying);
    }

    [Fact]
    public void ItemsUpToTheNextLevelAreOpenWithTheirStars () {
        // Two levels completed, with 3 stars for level 1 and 1 star for level 2, so item 3 is the
        // next level: open, but with no stars.
        Progress (2, 3, 1);
        // Arriving at the menu through the title screen and a level checks that the music plays in
        // the menu.
        Run ("load startscreen", "load level1", "load menu");
        Assert.True (Find ("music").audio.isPlaying);
        Assert.Equal (new[] { "Menu Item 1", "Text", "star1", "star2", "star3" }, Parts ("Menu Item 1"));
        Assert.Equal (new[] { "Menu Item 2", "Text", "star1" }, Parts ("Menu Item 2"));
        Assert.Equal (new[] { "Menu Item 3", "Text" }, Parts ("Menu Item 3"));
        Assert.Equal ("3", Find ("Menu Item 3").GetComponentsInChildren (typeof (TextMesh)).Cast<TextMesh> ().Single ().text);
        // Item 15 lies beyond the next level, so it shows only its padlock.
        Assert.Equal (new[] { "Menu Item 15", "Padlock" }, Parts ("Menu Item 15"));
    }

    [Fact]
    public void AnOpenItemOpensItsLevelAndALockedOneNothing () {
        // One completed level leaves items 1 and 2 open and item 3 locked.
        Progress (1);
        // Item 3 is locked: tapped on its padlock, and by its edge beside the padlock.
        Run ("load menu", "down 385 525", "up 385 525", "down 385 459", "up 385 459");
        Assert.Equal ("menu", Engine.loadedLevel);
        // Pressing an open item tints it yellow and plays the click; only the release loads the
        // level and sets LEVEL.
        Run ("down 220 525");
        Assert.Equal (Color.yellow, Find ("Menu Item 2").renderer.material.color);
        Assert.True (Find ("clickSound").audio.isPlaying);
        Run ("up 220 525");
        Assert.Equal ("level2", Engine.loadedLevel);
        Assert.Equal (2, Globals.LEVEL);
    }

    [Fact]
    public void CloseItemAndEscapeGoBackToTheTitle () {
        // On the first page, the close button at (40, 60) leaves for the title screen.
        Run ("load menu", "down 40 60", "up 40 60");
        Assert.Equal ("startscreen", Engine.loadedLevel);
        Run ("load menu", "key Escape");
        Assert.Equal ("startscreen", Engine.loadedLevel);
    }

    [Fact]
    public void SecondPageSaysMoreIsComingAndWinsOrResetsAllLevels () {
        Progress (0);
        // The button at (760, 60) moves to the second page, where MoreText is read after the
        // camera settles.
        Run ("load menu", "down 760 60", "up 760 60", "wait 20");
        Assert.Equal ("Bientôt plus de niveaux...", Text ("MoreText"));
        // Pressed on the second page, the same spot opens every level, so item 15 shows its text
        // on reload.
        Run ("down 760 60", "up 760 60", "load menu");
        Assert.Equal (new[] { "Menu Item 15", "Text" }, Parts ("Menu Item 15"));
        // The button at (400, 60) on the second page resets progress, so item 2 is locked again.
        Run ("down 760 60", "up 760 60", "wait 20", "down 400 60", "up 400 60", "load menu");
        Assert.Equal (new[] { "Menu Item 2", "Padlock" }, Parts ("Menu Item 2"));
    }

    [Fact]
    public void TheCameraFollowsADragIsFlungAndStopsAtThePages () {
        Run ("load menu", "down 600 300", "move 595 300", "up 595 300", "wait 10");
        Assert.Equal (-0.05f, CameraX, 3);
        // A later flick is measured from its own start alone.
        Run ("wait 60", "down 600 300", "move 500 300", "up 500 300", "wait 10");
        // The result is the earlier -0.05 shifted by a further 5 from this flick.
        Assert.Equal (-5.05f, CameraX, 3);
        Run ("load menu", "down 600 300", "move 400 300");
        Assert.Equal (-2, CameraX, 3);
        // Releasing after the 200-pixel drag flings the camera all the way to the second page.
        Run ("up 400 300", "wait 30");
        Assert.Equal (-20, CameraX);
        // On the second page, the close button returns to the first page instead of leaving the
        // menu.
        Run ("down 40 60", "up 40 60", "wait 20");
        Assert.Equal (0, CameraX);
        Run ("down 760 60", "up 760 60", "wait 20");
        Assert.Equal (-20, CameraX);
    }

    [Fact]
    public void TopButtonsTurnGravityOverAndRestart () {
        // Kept so the flip can be checked as an exact sign change.
        var gravity = Physics.gravity.y;
        Run ("load menu", "down 5 595", "up 5 595");
        Assert.Equal (-gravity, Physics.gravity.y);
        Run ("down 790 590", "up 790 590");
        Assert.Equal ("startscreen", Engine.loadedLevel);
    }
}
