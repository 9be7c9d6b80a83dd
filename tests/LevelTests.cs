/*
 * Plays level scenes through Program commands such as mouse down, move and up, touches, keys and
 * waits. It then checks cog positions and angles, the level's game mode, earned stars, saved
 * progress, and which scene Engine records as loaded. Cogs are told apart by rank: the final cog
 * is the one with rank -1000. Engine.drawn holds what the win dialog drew.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play {
    /// <summary>
    /// The level component sits on the main camera; its gameMode is read and sometimes set
    /// directly.
    /// </summary>
    private static level Level => (level) Camera.main.GetComponent (typeof (level));
    private static cogscript[] Cogs => (cogscript[]) Object.FindObjectsOfType (typeof (cogscript));
    /// <summary>
    /// Single throws unless exactly one cog has rank -1000.
    /// </summary>
    private static cogscript FinalCog => Cogs.Single (c => c.rank == -1000);

    // cog2 from (2, -3.5) to (0.75, 0), between the driver and the final cog.
    private static readonly string[] PlaceCog2 = { "down 280 90", "move 355 300", "up 355 300" };

    [Fact]
    public void PlacingCog2WinsAndTheDialogOpensTheNextLevel () {
        // No progress at the start, so the stars and completion count saved by this win start from
        // zero; LEVEL 1 makes the dialog lead to level 2.
        Progress (0);
        Globals.LEVEL = 1;
        Run ("load startscreen", "load level1");
        Assert.False (Find ("music").audio.isPlaying);
        Run (PlaceCog2);
        Assert.Equal (0.75f, Find ("cog2").transform.position.x, 3);
        Assert.Equal (-1, Find ("cog2").GetComponent<cogscript> ().angle);
        Assert.Equal (2, FinalCog.angle);
        Assert.True (Find ("Particle System").renderer.enabled);
        // A quick win earns 3 stars, saved under STARS1, and raises the saved completion count to
        // 1.
        Assert.Equal (3, PlayerPrefs.GetInt ("STARS1", 0));
        Assert.Equal (1, PlayerPrefs.GetInt ("Completed", 0));
        // The dialog draws nothing through 178 waits and appears on the 179th, with French labels
        // from the Play culture.
        Run ("wait 178");
        Assert.Empty (Engine.drawn);
        Run ("wait 1");
        Assert.Equal (new[] { "Bravo !", "star", "star", "star", "Niveau suivant" }, Engine.drawn);
        // The tap at (400, 300) hits the next-level button, which loads level2 and advances LEVEL.
        Run ("down 400 300", "up 400 300");
        Assert.Equal ("level2", Engine.loadedLevel);
        Assert.Equal (2, Globals.LEVEL);
    }

    [Fact]
    public void FixedCogsStayAndAFreeCogByTheDriverTurnsButWinsNothing () {
        // Drags that start on the driver at (610, 300) and on the final cog at (100, 300) leave
        // both cogs where they were.
        Run ("load level1", "down 610 300", "move 500 200", "up 500 200", "down 100 300", "move 200 200", "up 200 200");
        Assert.Equal (-3.5f, FinalCog.transform.position.x);
        Assert.Equal (5, Cogs.Single (c => c.rank == 1000).transform.position.x);
        // The small free cog dropped at (5, 3.8), above the driver, snaps 3.5 from it.
        Run ("down 730 60", "move 100 528", "up 100 528");
        var small = Cogs.Single (c => c.transform.position.y > 0);
        Assert.Equal (3.5f, small.transform.position.y, 3);
        Assert.Equal (-2, small.angle);
        // The free cog turns at -2, but the mode stays NORMAL, so it brings no win.
        Assert.Equal ("NORMAL", Level.gameMode);
    }

    [Fact]
    public void ASlowWinEarnsOneStarFreezesTheCogsAndTheLastLevelLeadsToTheMenu () {
        Progress (0);
        Globals.LEVEL = 15;
        // Waiting 600 before placing cog2 makes the win slow: one star here, against three in the
        // quick win.
        Run ("load level15", "wait 600");
        Run (PlaceCog2);
        Assert.Equal (1, Globals.stars[15]);
        // Dragging the placed cog back after the win leaves it at 0.75, because the cogs are
        // frozen.
        Run ("down 355 300", "move 280 90", "up 280 90");
        Assert.Equal (0.75f, Find ("cog2").transform.position.x, 3);
        // Picking up the placed cog stops the final cog, once cogs may move again.
        Level.gameMode = "NORMAL";
        Run ("down 355 300");
        Assert.Equal (0, FinalCog.angle);
        // Setting WINDIALOG lets the tap press the dialog's button at once; level 15 is the last
        // level, so it leads to the menu.
        Level.gameMode = "WINDIALOG";
        Run ("down 400 300", "up 400 300");
        Assert.Equal ("menu", Engine.loadedLevel);
    }

    [Fact]
    public void BackButtonAndEscapeLeaveForTheMenu () {
        // Pressing the back button plays its sound and tints it white; releasing clears the tint
        // to the default all-zero colour and loads the menu.
        Run ("load level1", "down 60 60");
        var back = Find ("backbutton");
        Assert.True (back.audio.isPlaying);
        Assert.Equal (Color.white, back.GetComponent<GUITexture> ().color);
        Run ("up 60 60");
        Assert.Equal (default (Color), back.GetComponent<GUITexture> ().color);
        Assert.Equal ("menu", Engine.loadedLevel);
        Run ("load level1", "key Escape");
        Assert.Equal ("menu", Engine.loadedLevel);
    }

    [Fact]
    public void ALevelIsWonByTouch () {
        // The touch path uses the same points as PlaceCog2 and wins the same way, switching the
        // mode to SPIN.
        Run ("load level1", "touch began 280 90", "touch moved 355 300", "touch ended 355 300");
        Assert.Equal (2, FinalCog.angle);
        Assert.Equal ("SPIN", Level.gameMode);
        // A touch that ends away from the cog it took lets the cog go.
        Run ("load level1", "touch began 280 90", "touch ended 400 540");
        Assert.False (Find ("cog2").GetComponent<cogscript> ().drag);
    }

    [Fact]
    public void RotatorButtonsSpinAndStopTheThing () {
        // Releasing the button at (35, 570) sets a y spin of 5; after 10 waits the thing has
        // turned past 40 degrees, and the button at (35, 370) stops it.
        Run ("load thing", "up 35 570", "wait 10");
        var thing = Find ("thing");
        Assert.Equal (5, thing.rigidbody.angularVelocity.y);
        Assert.True (thing.transform.eulerAngles.y > 40);
        Run ("up 35 370");
        Assert.Equal (0, thing.rigidbody.angularVelocity.magnitude);
    }
}
