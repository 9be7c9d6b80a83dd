/*
 * Applies the inspector color, forced fully opaque, to this renderer's material at start.
 */
using UnityEngine;
public class textmeshcolor : MonoBehaviour
{
    public Color newColor;
    public void Start()
    {
        newColor.a = 1;
        renderer.material.color = newColor;
    }
    public void Update()
    {
    }
}
