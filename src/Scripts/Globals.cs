/*
 * Holds game-wide static state shared across scenes: level progress and per-level stars saved in
 * PlayerPrefs, the background music object, and a translation table built from a CSV text
 * resource. The menu calls loadData before it reads COMPLETED or stars, and the level script
 * updates them and calls saveData. Both scenes call LoadLanguage before any text passes through T.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Globals : MonoBehaviour {
    [System.NonSerialized]
    public static int COMPLETED;
    [System.NonSerialized]
    public static int LEVEL = 1;
    [System.NonSerialized]
    public static int[] stars = new int[100];
    [System.NonSerialized]
    private static string language = "English";
    [System.NonSerialized]
    private static string localLanguage = "English";
    [System.NonSerialized]
    private static int ENGLISH = 1;
    [System.NonSerialized]
    private static Dictionary<string,string> translate;
    [System.NonSerialized]
    public static bool asian;
    [System.NonSerialized]
    private static bool languageLoaded;
    [System.NonSerialized]
    private static bool showEnglish;
    public static void saveData () {
        // Keys are "Completed" and "STARS1" through "STARS20".
        PlayerPrefs.SetInt ("Completed", COMPLETED);
        for (var i = 1; i <= 20; i++) {
            PlayerPrefs.SetInt ("STARS" + i, stars[i]);
        }
    }

    public static bool loadData () {
        Debug.Log ("LOAD DATA");
        COMPLETED = PlayerPrefs.GetInt ("Completed", 0);
        for (var i = 1; i <= 20; i++) {
            // Missing keys read as 0, so a fresh install starts with nothing completed and no
            // stars.
            stars[i] = PlayerPrefs.GetInt ("STARS" + i, 0);
        }
        Debug.Log ("Data loaded Completed=" + COMPLETED);
        return true;

    }


    public static void resetData () {
        // Clears every PlayerPrefs key, then reloads so the static fields drop back to 0.
        PlayerPrefs.DeleteAll ();
        loadData ();

    }




    public static void stopMusic () {
        var music = GameObject.Find ("music");
        if (music) {
            music.audio.Stop ();
        }
    }

    public static void startMusic () {
        var music = GameObject.Find ("music");
        if (music) {
            if (!music.audio.isPlaying) {
                music.audio.Play ();

            }
        }
    }
    public static bool nonEuropean (object s) {

        return object.Equals (s, SystemLanguage.Chinese.ToString ())
        || object.Equals (s, SystemLanguage.Korean.ToString ())
        || object.Equals (s, SystemLanguage.Japanese.ToString ())
        || object.Equals (s, SystemLanguage.Arabic.ToString ())
        || object.Equals (s, SystemLanguage.Hebrew.ToString ())
        || object.Equals (s, SystemLanguage.Thai.ToString ())
        || object.Equals (s, SystemLanguage.Vietnamese.ToString ());
    }

    public static void LoadLanguage () {

        // The resource is parsed only once per run; later calls keep the first table.
        if (languageLoaded) {

            return;
        }

        languageLoaded = true;
        language = Application.systemLanguage.ToString ();
        if (nonEuropean (language)) {
            // An empty name matches no header column, so these languages fall back to column 0.
            language = "";
            asian = true;
        }
        Debug.Log ("Local language = " + language);

        var localization = Resources.Load ("Localization", typeof (TextAsset)) as TextAsset;
        var data = localization.text;
        // Row 0 holds full language names, row 1 short codes, row 2 another header, then one
        // phrase per row; cells split on plain commas, so a cell cannot contain a comma.
        var lines = data.Split ('\n');
        var languages = lines[0].Split (',');
        var shortLanguage = lines[1].Split (',');

        var translations = lines[2].Split (',');
        int column = 0;

        // Column 0 is skipped; with no match column stays 0, and a repeated name makes the last
        // column win.
        for (var i = 1; i < languages.Length; i++) {
            if (language == languages[i]) {
                column = i;
            }
        }
        localLanguage = shortLanguage[column];
        translate = new Dictionary<string,string> ();
        for (var i = 3; i < lines.Length; i++) {
            var words = lines[i].Split (',');
            // Rows too short for either column are skipped; a repeated English phrase makes
            // Dictionary.Add throw.
            if (column < words.Length && ENGLISH < words.Length) {
                translate.Add (words[ENGLISH], words[column]);
                Debug.Log (words[ENGLISH] + "--->" + words[column]);
            }
        }


    }

    public static string T (string sentence) {

        // translate is only created in LoadLanguage, so that must run before this branch is
        // reached.
        if (showEnglish) {
            return sentence;
        } else {
            string translation;
            translate.TryGetValue (sentence, out translation);
            // A missing or empty translation falls back to the English text, so an unknown key
            // comes back unchanged.
            return string.IsNullOrEmpty (translation) ? sentence : translation;
        }

    }
}
