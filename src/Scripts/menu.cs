/*
 * Builds the level select screen and handles its taps. Start loads saved progress, then places a 5
 * by 3 grid of menuItem copies, numbering each and showing its padlock or earned stars. Update
 * casts a ray from the pointer: a press highlights the hit button and plays the click, a release
 * restores it and acts, loading an unlocked level, leaving, or scrolling the camera.
 */
using UnityEngine;

[System.Serializable]
public class menu : MonoBehaviour {
    public GameObject menuItem;
    public GameObject clickSound;
    public virtual void Start () {
        Globals.LoadLanguage ();
        Globals.loadData ();
        Globals.startMusic ();
        var moretext = GameObject.Find ("MoreText");
        ((TextMesh) moretext.GetComponent (typeof (TextMesh))).text = T ("More coming soon...");
        for (var x = 0; x < 5; x++) {
            for (var y = 0; y < 3; y++) {
        // Numbers run along rows, e.g. x 2, y 1 gives 8; items step 2.75 left per column and 2.5
        // down per row from (5.75, 3.75).
        var num = y * 5 + x + 1;
        var obj = (GameObject) GameObject.Instantiate (menuItem);
        obj.transform.position = new Vector3 (5.75f - 2.75f * x, 3.75f - 2.5f * y, -6.25f);
        obj.name = "Menu Item " + num;

        var comps = obj.GetComponentsInChildren (typeof (Transform));
        foreach (Transform element in comps) {
            var name = element.gameObject.name;
            if (name == "Text") {
                var textMesh = (TextMesh) element.gameObject.GetComponent (typeof (TextMesh));
                textMesh.text = num.ToString ();
                // A level is open when num is at most COMPLETED + 1, e.g. COMPLETED 3 opens 1 to
                // 4; locked items hide number and stars but keep the padlock.
                if (num > Globals.COMPLETED + 1) {
                    element.gameObject.active = false;
                }
            }
            if (num <= Globals.COMPLETED + 1) {
                if (name == "Padlock") {
                    element.gameObject.active = false;
                }
                for (var i = 1; i <= 3; i++) {
                    if (name == "star" + i) {
                        Debug.Log (name + "  " + (Globals.stars[num] >= i));
                        // Star icon i shows only when the level's best is at least i.
                        element.gameObject.active = Globals.stars[num] >= i;
                    }
                }
            } else /*level not attempted but listed*/ {
                if (name == "star1" || name == "star2" || name == "star3") {
                    element.gameObject.active = false;
                }
            }
        }
        }
        }
    }

    public virtual string T (string s) {
        return Globals.T (s);
    }

    public virtual void ButtonDown (GameObject obj) {
        obj.renderer.material.color = Color.yellow;
        clickSound.audio.Play ();
    }

    public virtual void ButtonUp (GameObject obj) {
        obj.renderer.material.color = Color.white;
    }

    public virtual void Update () {
        if (Input.GetKeyDown (KeyCode.Escape)) {
            Application.LoadLevel ("startscreen");
        }
        if (Input.GetButtonDown ("Fire1")) {
            var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            RaycastHit hit = new RaycastHit ();
            if (Physics.Raycast (ray, out hit)) {
                var name = hit.collider.gameObject.name;
                for (var i = 1; i <= 20; i++) {
                    if (name == "Menu Item " + i) {
                        // LEVEL is set on press even for locked items; only the release checks the
                        // lock.
                        Globals.LEVEL = i;
                        ButtonDown (hit.collider.gameObject);
                    }
                }
                if (name == "Close Item") {
                    ButtonDown (hit.collider.gameObject);
                }
                if (name == "Next Item") {
                    ButtonDown (hit.collider.gameObject);
                }
                if (name == "Previous Item") {
                    ButtonDown (hit.collider.gameObject);
                }
                if (name == "ResetData") {
                    Globals.resetData ();
                }
                if (name == "WinAll") {
                    // Marks 15 levels finished and saves.
                    Globals.COMPLETED = 15;
                    Globals.saveData ();
                }
                Debug.Log ("NAME=" + name);
            }
        }
        if (Input.GetButtonUp ("Fire1")) {
            var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast (ray, out hit)) {
                var name = hit.collider.gameObject.name;
                // Every hit object is whitened on release, whether or not it was highlighted.
                ButtonUp (hit.collider.gameObject);
                for (var i = 1; i <= 20; i++) {
                    // The level loaded is the one under the pointer at release, and only when
                    // unlocked.
                    if (name == "Menu Item " + i && i <= Globals.COMPLETED + 1) {
                        Globals.LEVEL = i;
                        Application.LoadLevel ("level" + i);
                    }
                }
                if (name == "Close Item") {
                    Application.LoadLevel ("startscreen");
                }
                if (name == "Next Item") {
                    // A sideways velocity of 90 units per second scrolls between pages.
                    Camera.main.rigidbody.velocity = new Vector3 (-90, 0, 0);
                }
                if (name == "Previous Item") {
                    Camera.main.rigidbody.velocity = new Vector3 (90, 0, 0);
                }
                Debug.Log ("NAME=" + name);
            }
        }
    }
}
