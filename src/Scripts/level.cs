/*
 * Runs one puzzle level. Start records cogs with rank -1000 as the cogs that must turn. Each cog
 * press or release calls CheckCogs, which finds cogs within meshing distance, snaps and phases a
 * dropped cog against its driver, and passes rotation down by rank; CheckWin then calls Won once
 * every target cog turns. Won scores stars, saves progress and enters SPIN, Update turns Origin a
 * full circle, and OnGUI shows the dialog whose button calls nextLevel.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class level : MonoBehaviour {
#pragma warning disable 0649
    public GameObject clunkSound;
#pragma warning restore 0649
    public GUISkin guiskin;
    public string gameMode;
    public Texture starImage;
    public Texture bwStarImage;
    public GameObject particles;

    private float guiScale;
    private int textScale;
    private float startTime;
    private float timeOfWin;
    private int spinAngle;
    private int stars;
    public level() {

        gameMode = "NORMAL";
        guiScale = 1;
        textScale = 2;
    }
    [System.NonSerialized]
    public static List<GameObject> finalCogs = new List<GameObject> ();
    [System.NonSerialized]
    public static string menuMode = "";
    public virtual void Start () {
        Globals.stopMusic ();
        Globals.LoadLanguage ();
        startTime = Time.time;
        // GUI units per pixel, e.g. a 480 pixel short side gives 480 / 240 / 2 = 1.
        guiScale = Mathf.Min (Screen.width, Screen.height) / 240f / textScale;

        finalCogs.Clear ();
        var things = (GameObject[]) GameObject.FindObjectsOfType (typeof (GameObject));
        for (var i = 0; i < things.Length; i++) {
            if (things[i].name == "cog" || things[i].name == "cog2") {
                var cc = (cogscript) things[i].GetComponent (typeof (cogscript));
                if (cc.rank == -1000) {
                    finalCogs.Add (things[i]);
                }
            }
        }
        particles = GameObject.Find ("Particle System");
        particles.renderer.enabled = false;
        GameObject.Find ("Message").active = false;
    }

    public virtual void Update () {
        if (gameMode == "SPIN") {
            var origin = GameObject.Find ("Origin");
            // 2 degrees per frame, so the spin lasts 180 frames before the dialog appears.
            spinAngle += 2;
            origin.transform.eulerAngles = new Vector3 (0, spinAngle, 0);
            if (spinAngle >= 360) {
                gameMode = "WINDIALOG";
            }
        }
        if (Input.GetKeyDown (KeyCode.Escape)) {
            Application.LoadLevel ("menu");
        }
    }

    public virtual void OnGUI () {
        GUI.matrix = Matrix4x4.Scale (new Vector3 (guiScale, guiScale, 1));
        GUI.skin = guiskin;
        if (gameMode == "WINDIALOG") {
            var w = 120f;
            var h = 100f;
            // Box inset 120 by 100 units each side in scaled space, e.g. 800 by 480 pixels at
            // scale 1 gives 560 by 280.
            GUILayout.BeginArea (new Rect (w, h, Screen.width / guiScale - w * 2, Screen.height / guiScale - h * 2),"","box");
            GUILayout.BeginVertical ();

            GUILayout.FlexibleSpace ();
            GUILayout.Label (T ("Well done!"));
            GUILayout.BeginHorizontal ();
            GUILayout.FlexibleSpace ();
            for (var i = 1; i <= 3; i++) {
                if (stars >= i) {
                    GUILayout.Label (starImage);
                } else {
                    GUILayout.Label (bwStarImage);
                }
            }
            GUILayout.FlexibleSpace ();
            GUILayout.EndHorizontal ();
            if (GUILayout.Button (T ("Next level"))) {
                nextLevel ();
            }
            GUILayout.FlexibleSpace ();
            GUILayout.EndVertical ();
            GUILayout.EndArea ( );

        }

    }
    public virtual string T (string s) {
        return Globals.T (s);
    }

    public virtual void nextLevel () {
        GameObject.Find ("backbutton").audio.Play ();

        menuMode = "";
        if (Globals.LEVEL < 15) {
            Globals.LEVEL++;
            Debug.Log ("level=" + Globals.LEVEL);
            Application.LoadLevel ("level" + Globals.LEVEL);
        } else {
            Application.LoadLevel ("menu");
        }
    }

    public virtual void playClunk () {
        clunkSound.audio.Play ();
    }

    /// <summary>
    /// cog0 is the cog just picked up (newcog false) or dropped (newcog true); a higher rank drives
    /// a lower one.
    /// </summary>
    public virtual void CheckCogs (GameObject cog0, bool newcog) {
        var CLOCK_ALIGNMENT = 22.5f;
        var AC_ALIGNMENT = 11.25f;
        playClunk ();
        var intouch = false;
        var touchlist = new List<int> ();
        var things = (GameObject[]) GameObject.FindObjectsOfType (typeof (GameObject));
        cogscript cc0 = null;
        for (var f = 0; f < things.Length; f++) {
            if (things[f].name == "cog" || things[f].name == "cog2") {
                cc0 = (cogscript) cog0.GetComponent (typeof (cogscript));
                var cc1 = (cogscript) things[f].GetComponent (typeof (cogscript));

                var diff = cog0.transform.position - things[f].transform.position;
                var diffSqr = diff.sqrMagnitude;

                var diffnorm = diff / diff.magnitude;
                var distance = 0f;
                // Centre spacing by tooth counts: 16 with 16 is 5, 8 with 8 is 3.5, differing
                // counts 4.25; any other equal pair leaves 0.
                if (cc1.spokes == 16 && cc0.spokes == 16) {
                    distance = 5f;
                }

                if (cc1.spokes != cc0.spokes) {
                    distance = 4.25f;
                }

                if (cc1.spokes == 8 && cc0.spokes == 8) {
                    distance = 3.5f;
                }

                // The 0.5 slack accepts roughly placed cogs, and diffSqr > 0 skips the cog itself.
                if (diffSqr > 0 && diffSqr < (distance + 0.5f) * (distance + 0.5f)) {
                    intouch = true;
                    if (newcog && cc0.rank < cc1.rank) {

                        // A 16 tooth driver on an 8 tooth cog gives 2, so the small cog turns
                        // twice as fast the other way.
                        var spokesRatio = 1f * cc1.spokes / cc0.spokes;
                        cc0.angle = -cc1.angle * spokesRatio;
                        Debug.Log ("ANGLE= " + cc1.angle + " " + cc1.spokes + " " + cc0.spokes + " " + spokesRatio);
                        var cogtheta = Mathf.Atan2 (things[f].transform.position.y - cog0.transform.position.y, things[f].transform.position.x - cog0.transform.position.x) * 180 / Mathf.PI;
                        Debug.Log (cogtheta);
                        cog0.transform.eulerAngles = new Vector3 (90, 0, 0);
                        var offsetSize = 0;
                        // The int casts truncate, giving 22 for ratio 2 and 11 for ratio 0.5.
                        if (spokesRatio == 2) {
                            offsetSize = (int) CLOCK_ALIGNMENT;
                        }
                        if (spokesRatio == 0.5f) {
                            offsetSize = (int) AC_ALIGNMENT;
                        }

                        // Aligns teeth: the driver's accumulated turn mirrored by the ratio, plus
                        // the contact angle seen from both cogs, on top of the reset orientation.
                        cc0.thisRotation = -cc1.thisRotation * spokesRatio + cogtheta * (1 + spokesRatio) + offsetSize;
                        cog0.transform.Rotate (Vector3.up * cc0.thisRotation);
                        // Rank -1000 cogs keep their place; others snap to exactly the meshing
                        // distance along the line between centres, on z = 0.
                        if (cc0.rank != -1000) {
                            cog0.transform.position = things[f].transform.position + diffnorm * distance;
                            var position = cog0.transform.position;
                            position.z = 0;
                            cog0.transform.position = position;
                        }
                        if (cc0.angle != 0 && cc0.rank >= 0) {
                            // A driven cog takes the rank one below its driver, so drive only
                            // flows downward.
                            cc0.rank = cc1.rank - 1;
                        }
                    } else {
                        if (newcog && cc1.rank <= 0) {
                            // Idle neighbours are re-checked after this cog's rank is settled.
                            touchlist.Add (f);
                        } else {
                            if (!newcog && cc1.rank < cc0.rank) {
                                // A lower ranked neighbour of a lifted cog was driven by it, so it
                                // stops, and its followers are stopped recursively.
                                cc1.angle = 0;
                                CheckCogs (things[f], false);
                            }
                        }
                    }
                }
            }
        }
        // A lifted cog, or one dropped touching nothing, falls to rank 0.
        if (!newcog && cc0.rank > 0) {
            cc0.rank = 0;
        }
        if (newcog && !intouch && cc0.rank > 0) {
            cc0.rank = 0;
        }
        // Only a driven cog passes drive on; indices refer to this call's things array.
        if (cc0.rank > 0) {
            foreach (var element in touchlist) {
                CheckCogs (things[element], true);
            }
        }

    }

    public virtual void CheckWin () {
        for (var i = 0; i < finalCogs.Count; i++) {
            var cc1 = (cogscript) finalCogs[i].GetComponent (typeof (cogscript));
            // Any still target cog ends the check; with no target cogs Won runs at once.
            if (cc1.angle == 0) {
                return;
            }

        }
        Won ();
    }

    public virtual void Won () {
        particles.renderer.enabled = true;
        gameMode = "SPIN";
        timeOfWin = Time.time - startTime;
        // e.g. 7.2 seconds gives 2 stars; at 15 or more no branch sets stars, so it keeps its
        // prior value.
        if (timeOfWin < 5) {
            stars = 3;
        } else {
            if (timeOfWin < 10) {
                stars = 2;
            } else {
                if (timeOfWin < 15) {
                    stars = 1;
                }
            }
        }
        // Only a better result overwrites saved stars, and COMPLETED only rises.
        if (Globals.stars[Globals.LEVEL] < stars) {
            Globals.stars[Globals.LEVEL] = stars;
        }
        if (Globals.COMPLETED < Globals.LEVEL) {
            Globals.COMPLETED = Globals.LEVEL;
        }
        Globals.saveData ();
        this.audio.Play ();
    }
}
