/*
 * Sets up the title screen: loads the language, creates persistent music if absent, starts it,
 * fills three text meshes with translated strings, and opens the menu level when Fire1 is
 * released.
 */
using UnityEngine;
public class startscreen : MonoBehaviour
{
    public GameObject music;
    public void Start()
    {
        Globals.LoadLanguage();		
        if (!GameObject.Find("music"))
        {
            GameObject sound = (GameObject)Instantiate(music);
            sound.audio.Play();
            DontDestroyOnLoad(sound);
            // The name "music" lets the Find check above skip creating a duplicate when this scene
            // loads again.
            sound.name = "music";
        }
        Globals.startMusic();
        GameObject textObject = GameObject.Find("COGS");
        textObject.GetComponent<TextMesh>().text = T("Cogs");
        textObject = GameObject.Find("COGSshadow");
        textObject.GetComponent<TextMesh>().text = T("Cogs");
        textObject = GameObject.Find("TapText");
        textObject.GetComponent<TextMesh>().text = T("Tap to start");
    }
    public string T(string s)
    { return Globals.T(s); }
    public void Update()
    {
        if (Input.GetButtonUp("Fire1"))
            Application.LoadLevel("menu");
    }
}
