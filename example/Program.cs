// The example, the start: does the host's part for Cogs on the Unity stand-in; builds the scenes in code, feeds typed input, shows the scene.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
    /// <summary>
    /// Loads the start screen at once, since no frame is running yet, and runs one frame so its
    /// scripts get Start; each input line then becomes a command until input ends.
    /// </summary>
    public static void Main () {
        Register ();
        Application.LoadLevel ("startscreen");
        Engine.Frame ();
        string line;
        while ((line = Console.ReadLine ()) != null) {
            Command (line);
        }
    }

    /// <summary>
    /// Maps each level name to the method that builds it; level1 to level15 all share Level, so
    /// each of them holds the same four cogs.
    /// </summary>
    public static void Register () {
        Engine.levels["startscreen"] = StartScreen;
        Engine.levels["menu"] = Menu;
        for (var i = 1; i <= 15; i++) {
            Engine.levels["level" + i] = Level;
        }
        Engine.levels["thing"] = Thing;
    }

    /// <summary>
    /// Words are split on spaces with empty ones dropped and read by position, so a missing or
    /// unparsable argument throws out of Main.
    /// </summary>
    public static void Command (string line) {
        var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault ()) {
            case "down":
            case "move":
            case "up":
                Input.mousePosition = new Vector3 (Number (words[1]), Number (words[2]), 0);
                // Only down and up raise a Fire1 event, so move just shifts the mouse; the frame
                // clears both flags when it ends.
                Input.fire1Down = words[0] == "down";
                Input.fire1Up = words[0] == "up";
                Engine.Frame ();
                break;
            case "touch":
                var position = new Vector2 (Number (words[2]), Number (words[3]));
                // The touch also moves the mouse, so code that reads mousePosition sees the same
                // point; the phase is parsed ignoring case, so began matches Began.
                Input.mousePosition = position;
                Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase> (words[1], true), position = position } };
                Engine.Frame ();
                break;
            case "key":
                // Parsed with case, so Escape is accepted and escape throws.
                Input.keyDown = Enum.Parse<KeyCode> (words[1]);
                Engine.Frame ();
                break;
            case "wait":
                // Runs N frames of 1/60 s each, so wait 60 advances Time.time by one second; zero
                // or less runs none.
                for (var i = int.Parse (words[1]); i > 0; i--) {
                    Engine.Frame ();
                }
                break;
            case "load":
                // Outside a frame the level loads at once, and the frame that follows gives its
                // new scripts Start.
                Application.LoadLevel (words[1]);
                Engine.Frame ();
                break;
            case "show":
                Show ();
                break;
            case null:
                break;
            default:
                Console.WriteLine ("commands: down|move|up X Y, touch began|moved|ended X Y, key NAME, wait N, load NAME, show");
                break;
        }
    }

    /// <summary>
    /// Invariant culture, so 1.5 parses the same in any locale.
    /// </summary>
    private static float Number (string word) => float.Parse (word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Each value gets at most two decimals and no trailing zeros: Format (2, 1.5f, 0.333f) gives
    /// (2, 1.5, 0.33).
    /// </summary>
    private static string Format (params float[] values) => "(" + string.Join (", ", values.Select (v => v.ToString ("0.##", CultureInfo.InvariantCulture))) + ")";

    private static void Show () {
        Console.WriteLine ("scene " + Engine.loadedLevel);
        // Only objects active in their hierarchy are listed, so the inactive menuItem template and
        // its children are left out.
        foreach (GameObject o in GameObject.FindObjectsOfType (typeof (GameObject))) {
            var p = o.transform.position;
            var e = o.transform.eulerAngles;
            var line = o.name + " " + Format (p.x, p.y, p.z) + " " + Format (e.x, e.y, e.z);
            var textMesh = o.GetComponent<TextMesh> ();
            if (textMesh) {
                line += " \"" + textMesh.text + "\"";
            }
            if (o.renderer) {
                var c = o.renderer.material.color;
                line += c.Equals (Color.white) ? "" : " colour " + Format (c.r, c.g, c.b, c.a);
                line += o.renderer.enabled ? "" : " hidden";
            }
            if (o.audio && o.audio.isPlaying) {
                line += " playing";
            }
            Console.WriteLine (line);
        }
        Console.WriteLine ("drawn: " + string.Join (" | ", Engine.drawn));
    }

    private static GameObject Make (string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
        var o = new GameObject (name);
        o.transform.parent = parent ? parent.transform : null;
        o.transform.localPosition = new Vector3 (x, y, z);
        return o;
    }

    private static GameObject Sphere (string name, float radius, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
        var o = Make (name, x, y, z, parent);
        o.AddComponent<Collider> ().radius = radius;
        return o;
    }

    // Every camera stands at (0, 0, 10) turned 180 degrees about y, looking toward -z.
    private static T MakeCamera<T> () where T : MonoBehaviour, new () {
        var camera = Make ("Main Camera", 0, 0, 10);
        // The turn flips screen x: the mouse at (460, 300) maps to world x -1, because the
        // one-unit offset is multiplied by cos 180 = -1.
        camera.transform.eulerAngles = new Vector3 (0, 180, 0);
        camera.AddComponent<Camera> ();
        return camera.AddComponent<T> ();
    }

    private static void StartScreen () {
        var screen = MakeCamera<startscreen> ();
        screen.music = Make ("music prefab");
        screen.music.AddComponent<AudioSource> ();
        // While inactive, the prefab stays out of finds and raycasts; Instantiate gives an active
        // copy.
        screen.music.active = false;
        Make ("COGS", 0, 2).AddComponent<TextMesh> ();
        Make ("COGSshadow", 0.1f, 1.9f).AddComponent<TextMesh> ();
        var tap = Make ("TapText", 0, -3);
        tap.AddComponent<TextMesh> ();
        tap.AddComponent<Renderer> ();
        tap.AddComponent<textmeshcolor> ().newColor = new Color (0.2f, 0.2f, 0.2f, 0);
        Make ("cogintro").AddComponent<cogscript> ().angle = 1;
    }

    private static void Menu () {
        // movecamera first, so that its clamp comes before the menu's raycast in each frame.
        var mover = MakeCamera<movecamera> ();
        var menuScript = mover.gameObject.AddComponent<menu> ();
        mover.maxX = 0;
        mover.btnTexture = new Texture { name = "restart" };
        mover.gavBtnTexture = new Texture { name = "gravity" };
        mover.gameObject.AddComponent<Rigidbody> ();
        mover.gameObject.AddComponent<AudioSource> ();
        var item = Sphere ("menuItem", 1.2f);
        item.AddComponent<Renderer> ();
        // While inactive, the template hides its children too, since they check their parent's
        // activity; an Instantiate copy is active and includes the children.
        item.active = false;
        Make ("Text", 0, 0, 0, item).AddComponent<TextMesh> ();
        Sphere ("Padlock", 1, 0, 0, 0.5f, item).AddComponent<Renderer> ();
        for (var i = 1; i <= 3; i++) {
            Make ("star" + i, 0, 0, 0, item).AddComponent<Renderer> ();
        }
        menuScript.menuItem = item;
        menuScript.clickSound = Make ("clickSound");
        menuScript.clickSound.AddComponent<AudioSource> ();
        foreach (var (name, x) in new[] { ("Close Item", 6f), ("Next Item", -6f), ("Previous Item", -14f), ("ResetData", -20f), ("WinAll", -26f) }) {
            // Close Item at x 6, y -4 shows at screen (40, 60): x is 400 + 60 × -6 after the
            // camera's flip, and y is 300 + 60 × -4.
            Sphere (name, 0.8f, x, -4, -6.25f).AddComponent<Renderer> ();
        }
        Make ("MoreText", -20, 2, -6.25f).AddComponent<TextMesh> ();
    }

    private static void Level () {
        var camera = MakeCamera<level> ();
        camera.clunkSound = Make ("clunk");
        camera.clunkSound.AddComponent<AudioSource> ();
        camera.starImage = new Texture { name = "star" };
        camera.bwStarImage = new Texture { name = "bwstar" };
        camera.gameObject.AddComponent<AudioSource> ();
        camera.gameObject.AddComponent<TouchRaycaster> ();
        Make ("Origin");
        Make ("Particle System").AddComponent<Renderer> ();
        Make ("Message");
        var back = Make ("backbutton");
        // The inset counts from position (0, 0), so HitTest is true for mouse points from (0, 0)
        // up to but not including (32, 32).
        back.AddComponent<GUITexture> ().pixelInset = new Rect (0, 0, 32, 32);
        back.AddComponent<AudioSource> ();
        back.AddComponent<backbutton> ();
        Cog ("cog", 5, 0, 8, 1000, 2, 1.5f);
        Cog ("cog", -3.5f, 0, 8, -1000, 0, 1.5f);
        Cog ("cog2", 2, -3.5f, 16, 0, 0, 2);
        Cog ("cog", -5.5f, -4, 8, 0, 0, 1.5f);
    }

    /// <summary>
    /// Each cog is a cogscript on a sphere collider at (x, y, 0) so it can be clicked; spokes, rank
    /// and angle reach the script unchanged.
    /// </summary>
    private static void Cog (string name, float x, float y, int spokes, int rank, float angle, float radius) {
        var cog = Sphere (name, radius, x, y).AddComponent<cogscript> ();
        cog.spokes = spokes;
        cog.rank = rank;
        cog.angle = angle;
    }

    private static void Thing () {
        var thing = Make ("thing");
        thing.AddComponent<Rigidbody> ();
        MakeCamera<ThingRotator> ().thing = thing;
    }
}
