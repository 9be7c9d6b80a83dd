using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Plays the game through the example's commands, in French.
public abstract class Play {
    protected Play () {
        // French culture makes the translated texts the ones expected.
        CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo ("fr-FR");
        // xUnit builds a new instance for every test, so registration runs before each one.
        Program.Register ();
    }

    protected static void Run (params string[] commands) {
        foreach (var command in commands) {
            Program.Command (command);
        }
    }

    protected static GameObject Find (string name) => GameObject.Find (name);

    protected static string Text (string name) => Find (name).GetComponent<TextMesh> ().text;

    // The active parts of a menu item.
    protected static string[] Parts (string name) => Find (name).GetComponentsInChildren (typeof (Transform)).Select (t => t.name).ToArray ();

    protected static void Progress (int completed, params int[] stars) {
        Globals.COMPLETED = completed;
        // Levels 1 to 20 are all set; levels past the given stars get zero, so no earlier test's
        // stars remain.
        for (var i = 1; i <= 20; i++) {
            Globals.stars[i] = i <= stars.Length ? stars[i - 1] : 0;
        }
        // Saved so that loading scenes reads this progress.
        Globals.saveData ();
    }
}
