/*
 * Screen-space button drawn with the attached GUITexture that returns to the menu scene: pressing
 * plays its sound and whitens it, releasing restores the color and loads "menu".
 */
using UnityEngine;

[System.Serializable]
public class backbutton : MonoBehaviour {
    public int guiScale;
    private Color normalColor;
    public backbutton() { guiScale = 1; }

    public virtual void Start () {
        // Integer scale per 240 pixels of the shorter side, e.g. 480 gives 2 and a 64 by 64 inset.
        guiScale = (int)(Mathf.Min (Screen.width, Screen.height) / 240f);
        normalColor = guiTexture.color;
        var inset = guiTexture.pixelInset;
        inset.width = 32 * guiScale;
        inset.height = 32 * guiScale;
        guiTexture.pixelInset = inset;
    }

    public virtual void Update () {
        if (Input.GetButtonDown ("Fire1") && guiTexture.HitTest (Input.mousePosition)) {
            OnMouseDown ();
        }
        if (Input.GetButtonUp ("Fire1") && guiTexture.HitTest (Input.mousePosition)) {
            OnMouseUp ();
        }
    }

    public virtual void OnMouseDown () {
        audio.Play ();
        guiTexture.color = Color.white;
    }

    public virtual void OnMouseUp () {
        guiTexture.color = normalColor;
        Application.LoadLevel ("menu");
    }
}
