/*
 * Scrolls the object sideways as the pointer drags and flings it with the drag speed on release,
 * keeping x within minX and maxX. Recent pointer samples sit in a ring buffer used to estimate
 * that speed. OnGUI also draws a restart button and a button that flips gravity.
 */
using UnityEngine;

[System.Serializable]
public class POS {
    public float x;
    public float t;
}

[System.Serializable]
public class movecamera : MonoBehaviour {
    public movecamera() {
        scrollFactor = 1f;
        minX = -20;
        maxX = 20;
        ARRAYSIZE = 10;
        positions = new POS[ARRAYSIZE];
    }

    public Texture btnTexture;
    public Texture gavBtnTexture;
    public GUIStyle buttonStyle;
    public AudioClip sound;
    public float scrollFactor;
    public float minX;
    public float maxX;
    private int ARRAYSIZE;
    private int posNum;
    private int lastX;
    private int X0;
    private bool mouseDown;
    private POS[] positions;
    public virtual void Start () {
        for (var i = 0; i < ARRAYSIZE; i++) {
            positions[i] = new POS ();
        }
    }

    public virtual void Update () {
        // Screen scale per 240 pixels of the shorter side, divided by scrollFactor.
        var guiScale = Mathf.Min (Screen.width, Screen.height) / 240f / scrollFactor;
        var mousePos = Input.mousePosition;

        if (Input.GetButtonDown ("Fire1")) {
            X0 = lastX = (int) mousePos.x;
            mouseDown = true;
            posNum = 0;
        }

        if (Input.GetButtonUp ("Fire1")) {
            mouseDown = false;
            // Releases within 10 pixels of the press count as taps and do not fling.
            if (Mathf.Abs (mousePos.x - X0) > 10) {
                var firstPos = 1;
                // Slots start at 1 because posNum is raised before each write; once wrapped, slot
                // (posNum + 1) % 10 holds the oldest sample, e.g. posNum 23 gives newest 3 and
                // oldest 4.
                if (posNum > ARRAYSIZE) {
                    firstPos = (posNum + 1) % ARRAYSIZE;
                }
                var lastX = positions[posNum % ARRAYSIZE].x;
                var firstX = positions[firstPos].x;
                var lastT = positions[posNum % ARRAYSIZE].t;
                var firstT = positions[firstPos].t;
                // Equal times, as with a single sample, would divide by zero, so no fling is set.
                if (lastT != firstT) {
                    var velocity = (lastX - firstX) / (lastT - firstT) * 0.01f / guiScale;
                    this.rigidbody.velocity = new Vector3 (velocity, 0, 0);
                }
            }
        }

        if (mouseDown) {
            var position = this.transform.position;
            // e.g. a 480 pixel short side with scrollFactor 1 gives guiScale 2, so 100 pixels
            // moves 1.25 units.
            position.x += (mousePos.x - lastX) * 0.025f / guiScale;
            this.transform.position = position;
            lastX = (int) mousePos.x;
            posNum++;

            positions[posNum % ARRAYSIZE].x = mousePos.x;
            positions[posNum % ARRAYSIZE].t = Time.time;
        }

        // The negated test also resets a NaN x to minX.
        if (!(this.transform.position.x >= minX)) {
            var clamped = this.transform.position;
            clamped.x = minX;
            this.transform.position = clamped;

        }
        if (!(this.transform.position.x <= maxX)) {
            var clamped = this.transform.position;
            clamped.x = maxX;
            this.transform.position = clamped;

        }

    }

    public virtual void OnGUI () {
        var guiScale = Mathf.Min (Screen.width, Screen.height) / 240f;
        GUI.matrix = Matrix4x4.Scale (new Vector3 (guiScale, guiScale, 1));
        var w = 32;

        var h = 32;

        if (GUI.Button (new Rect (Screen.width / guiScale - w, 0, w, h), btnTexture, buttonStyle)) {
            RestartGame ();
        }
        if (GUI.Button (new Rect (0, 0, w, h), gavBtnTexture, buttonStyle)) {
            var gravity = Physics.gravity;
            // Flipping y reverses gravity; every rigidbody is woken so sleeping ones respond.
            gravity.y = -gravity.y;
            Physics.gravity = gravity;
            var bodies = (Rigidbody[]) GameObject.FindObjectsOfType (typeof (Rigidbody));
            for (var i = 0; i < bodies.Length; i++) {
                bodies[i].WakeUp ();
            }
        }
    }

    public virtual void RestartGame () {
        Application.LoadLevel ("startscreen");
        this.audio.PlayOneShot (sound);
    }
}
