/*
 * Spins the cog each frame by angle, lets the player drag it in the camera plane, and on press and
 * release hands the cog to the level script so meshing is recomputed. Dragging only works while
 * the level is in NORMAL mode.
 */
using UnityEngine;

[System.Serializable]
public class cogscript : MonoBehaviour {
    public cogscript() { spokes = 8; }

    public float angle;
    public int spokes;
    private Vector3 offset;
    /// <summary>
    /// Running total of degrees turned, which CheckCogs reads to phase a newly meshed cog's teeth.
    /// </summary>
    public float thisRotation;
    public int rank;
    public float rotOffset;
    public level levelScript;
    public bool drag;

    public virtual void Start () {
        levelScript = (level) Camera.main.GetComponent (typeof (level));

        if (this.name == "cog2") {
            rotOffset = 22.5f;
        }

        if (this.name == "cogintro") {
            this.transform.Rotate (Vector3.up * 11.25f);
        }
    }

    public virtual void Update () {
        this.transform.Rotate (Vector3.up * angle);
        thisRotation += angle;
        if (drag) {
            Vector3 v3 = getMousePosition ();
            var position = this.transform.position;
            position.x = v3.x + offset.x;
            position.y = v3.y + offset.y;
            this.transform.position = position;
        }
    }

    public virtual Vector3 getMousePosition () {
        var v3 = Input.mousePosition;
        // Uses the camera's z as the depth argument of ScreenToWorldPoint.
        v3.z = Camera.main.transform.position.z;
        return Camera.main.ScreenToWorldPoint (v3);
    }

    public virtual void OnMouseDown () {
        if (((level) Camera.main.GetComponent (typeof (level))).gameMode != "NORMAL") {
            return;
        }
        Debug.Log ("MouseDown");
        // Cogs with rank 1000 or -1000 stay fixed and cannot be picked up.
        if (rank == 1000 || rank == -1000) {
            return;
        }
        drag = true;
        angle = 0;
        Vector3 v3 = getMousePosition ();
        offset = this.transform.position - v3;
        Debug.Log ("DOWN");
        // false tells CheckCogs the cog is being lifted, so cogs it was driving stop.
        levelScript.CheckCogs (this.gameObject, false);
    }

    public virtual void OnMouseUp () {
        if (((level) Camera.main.GetComponent (typeof (level))).gameMode != "NORMAL") {
            return;
        }

        Debug.Log ("UP");
        // Only a cog whose drag began here is re-meshed and triggers the win check.
        if (drag) {
            levelScript.CheckCogs (this.gameObject, true);
            levelScript.CheckWin ();
        }
        drag = false;
    }
}
